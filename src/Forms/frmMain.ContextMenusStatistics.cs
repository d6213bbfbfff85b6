/*
 * Builds the right-click menus and filter handlers for the main window, and fills the statistics
 * window's labels from lists of anime. Each menu builder stores the clicked control in every
 * item's Tag. The click handlers read that Tag back and turn its text into a single filter on
 * App.frmFiltri, after clearing the filters already set. The statistics methods count, sum and
 * group the anime lists, then write text to App.frmStats labels. A separate handler deletes an
 * anime's visions from the database and then reloads the view.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Collections.Generic;
using AnimeVision.Generic;
using AnimeVision.Forms;
using AnimeVision.Entities;
namespace AnimeVision.Forms
{
    public partial class frmMain : Window
    {
          private void DeleteAllVisions(object sender, RoutedEventArgs e)
          {
              // The deletion runs only after the user confirms with Yes; No leaves the database
              // and the view untouched.
              if (MessageBox.Show("Are you sure you want to delete all the visions associated to this anime?", 
                                   "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
              {
                  // The query is deferred, so the selected anime's ID is looked up when
                  // DeleteAllOnSubmit enumerates it.
                  var allVisions = from av in App.DB.Anime_Visionis
                                   where av.IDAnime == App.Animes.Search(this.SelectedAnime).ID
                                   select av;
                  // DeleteAllOnSubmit only queues the rows, and SubmitChanges writes the deletes.
                  // The reload comes after both so it reads the committed state.
                  App.DB.Anime_Visionis.DeleteAllOnSubmit(allVisions);
                  App.DB.SubmitChanges();
                  // Reload the updated records
                  LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
                  // Reload the current anime
                  ApriAnime(SelectedAnime);
              }
          }
        /// <summary>
        /// Builds the cover image menu. Clear and Save are wired here, so this menu is the only
        /// place in this file that reaches the two handlers below.
        /// </summary>
        private ContextMenu ApriSaveMenu()
        {
            MenuItem miClear = new MenuItem(), miSave = new MenuItem();
            miClear.Header = "Clear"; 
            miClear.Click += ClearImage;
            miSave.Header = "Save as...";
            miSave.Click += SalvaImmagine_Click;
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(miClear);
            cm.Items.Add(miSave);
            return cm;
        }
        /// <summary>
        /// Clearing only drops the displayed source. Afterwards the save handler finds a null
        /// Source and writes nothing.
        /// </summary>
        private void ClearImage(object sender, RoutedEventArgs e)
        {
            imgAnime.Source = null;
        }
        /// <summary>
        /// The file is written only when the dialog returns true and an image is shown.
        /// Convert.ToBoolean turns the nullable result of ShowDialog into a plain bool, and a null
        /// result becomes false.
        /// </summary>
        private void SalvaImmagine_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dSave = new SaveFileDialog();
            dSave.Title = "Save the cover image of this anime as...";
            dSave.Filter = "Joint Photographic Experts Group - JPEG (*.JPEG, *.JPG)| *.jpg; *.jpeg";
            bool result = Convert.ToBoolean(dSave.ShowDialog());
            if (result && imgAnime.Source != null)
            {
                // The bytes come from the MemoryStream that backs the BitmapImage, so the original
                // encoded data is copied to disk without re-encoding.
                BitmapImage cover = (BitmapImage)imgAnime.Source;
                MemoryStream img = (MemoryStream)cover.StreamSource;
                // FileMode.Create overwrites any file already at the chosen path.
                FileStream fs = new FileStream(dSave.FileName, FileMode.Create);
                fs.Write(img.ToArray(), 0, Convert.ToInt32(img.Length));
                fs.Close();
            }
        }

        // Context Menus
        private ContextMenu CreaFilterContextMenu(object itm, bool Singer, bool Demo)
        {
            // The control that was clicked goes into Tag so the handler can read its current value
            // later.
            MenuItem mi = new MenuItem();
            mi.Header = "Filter by selection";
            mi.Tag = itm;
            // Singer is checked before Demo, so when both flags are true the singer handler wins.
            // When neither is set, the generic Filter_Click handler is used.
            if (Singer)
                mi.Click += new RoutedEventHandler(FilterSinger);
            else if 
               (Demo)
                mi.Click += new RoutedEventHandler(FilterDemo);
            else
                mi.Click += new RoutedEventHandler(Filter_Click);
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(mi);
            return cm;
        }
        /// <summary>
        /// Singer lists get two items, filter and delete, and both carry the same ListBoxItem in
        /// Tag.
        /// </summary>
        private ContextMenu CreaSingerContextMenu(object itm)
        {
            MenuItem miFilter = new MenuItem(), miDelete = new MenuItem();
            miFilter.Header = "Filter by selection";
            miFilter.Tag = itm;
            miFilter.Click += new RoutedEventHandler(FilterSingerList);
            miDelete.Header = "Delete selection";
            miDelete.Tag = itm;
            miDelete.Click += new RoutedEventHandler(cmdDelS_Click);
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(miFilter);
            cm.Items.Add(miDelete);
            return cm;
        }
        private void FilterSingerList(object sender, RoutedEventArgs e)
        {
            // The Tag must be a ListBoxItem here, which is what CreaSingerContextMenu stores, and
            // its Content text becomes the filter value.
            MenuItem mi = (MenuItem)sender;
            ListBoxItem itm = (ListBoxItem)mi.Tag;
            string val = itm.Content.ToString();
            App.frmFiltri.ClearFiltri();
            App.frmFiltri.AddFiltro("Singer", val, true, false, true);
        }
        /// <summary>
        /// The song menu's filter handler expects a ContentControl in Tag whose text has a "|"
        /// separator.
        /// </summary>
        private ContextMenu CreaSongContextMenu(object itm)
        {
            MenuItem miFilter = new MenuItem(), miDelete = new MenuItem();
            miFilter.Header = "Filter by selection";
            miFilter.Tag = itm;
            miFilter.Click += new RoutedEventHandler(FilterSongs);
            miDelete.Header = "Delete selection";
            miDelete.Tag = itm;
            miDelete.Click += new RoutedEventHandler(cmdDeleteSongs_Click);
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(miFilter);
            cm.Items.Add(miDelete);
            return cm;
        }
        /// <summary>
        /// Genres, directors and studios share Filter_Click for filtering and differ only in their
        /// delete handler.
        /// </summary>
        private ContextMenu CreaGenresContextMenu(object itm)
        {
            MenuItem miFilter = new MenuItem(), miDelete = new MenuItem();
            miFilter.Header = "Filter by selection";
            miFilter.Tag = itm;
            miFilter.Click += new RoutedEventHandler(Filter_Click);
            miDelete.Header = "Delete selection";
            miDelete.Tag = itm;
            miDelete.Click += new RoutedEventHandler(cmdDel_Click);
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(miFilter);
            cm.Items.Add(miDelete);
            return cm;
        }
        private ContextMenu CreaDirectorsContextMenu(object itm)
        {
            MenuItem miFilter = new MenuItem(), miDelete = new MenuItem();
            miFilter.Header = "Filter by selection";
            miFilter.Tag = itm;
            miFilter.Click += new RoutedEventHandler(Filter_Click);
            miDelete.Header = "Delete selection";
            miDelete.Tag = itm;
            miDelete.Click += new RoutedEventHandler(cmdDDel_Click);
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(miFilter);
            cm.Items.Add(miDelete);
            return cm;
        }
        private ContextMenu CreaStudiosContextMenu(object itm)
        {
            MenuItem miFilter = new MenuItem(), miDelete = new MenuItem();
            miFilter.Header = "Filter by selection";
            miFilter.Tag = itm;
            miFilter.Click += new RoutedEventHandler(Filter_Click);
            miDelete.Header = "Delete selection";
            miDelete.Tag = itm;
            miDelete.Click += new RoutedEventHandler(cmdSDel_Click);
            ContextMenu cm = new ContextMenu();
            cm.Items.Add(miFilter);
            cm.Items.Add(miDelete);
            return cm;
        }
        // Filtri
        private void FilterDemo(object sender, RoutedEventArgs e)
        {
            // The Tag must be a ComboBox. When nothing is selected, the typed Text is used
            // instead, so free text can also be filtered.
            MenuItem mnu = (MenuItem)sender;
            ComboBox cmb = (ComboBox)mnu.Tag;
            App.frmFiltri.ClearFiltri();
            string sel = cmb.SelectedItem == null ? cmb.Text : cmb.SelectedItem.ToString();
            App.frmFiltri.AddFiltro("Demographic", sel, true, false, true);
        }
        private void FilterSinger(object sender, RoutedEventArgs e)
        {
            // The existing filters are cleared before the empty check, so a blank selection still
            // leaves no filters, and only a warning is shown.
            MenuItem mnu = (MenuItem)sender;
            ComboBox cmb = (ComboBox)mnu.Tag;
            App.frmFiltri.ClearFiltri();
            string sel = cmb.SelectedItem == null ? cmb.Text : cmb.SelectedItem.ToString();
            // Trim makes a value of only spaces count as empty, so no filter is added for it.
            if (!string.IsNullOrEmpty(sel.Trim()))
                App.frmFiltri.AddFiltro("Singer", sel, true, false, true);
            else
                MessageBox.Show("Please select a singer before trying to filter the database.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        private void FilterSongs(object sender, RoutedEventArgs e)
        {
            MenuItem mnu = (MenuItem)sender;
            ContentControl lbl = (ContentControl)mnu.Tag;
            App.frmFiltri.ClearFiltri();
            // The label text is expected as "something | original title". Only the part after the
            // first "|" is kept.
            string val = lbl.Content.ToString();
            // Mi prendo solo il titolo originale
            string ValoreFiltro = val.Substring(val.IndexOf("|") + 1, val.Length - val.IndexOf("|") - 1).Trim();
              App.frmFiltri.AddFiltro("Song Title", ValoreFiltro, true, false, true);
        }
        /// <summary>
        /// The generic handler passes the Tag control to ApplicaFiltro, which reads the value from
        /// it.
        /// </summary>
        private void Filter_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mnu = (MenuItem)sender;
            ApplicaFiltro(mnu.Tag, null);
        }

        // Statistiche
        private static void YearEpisodeStatistics(List<Anime> lst)
        {
            // The three year buckets are relative to the current clock year. With 2024 they are
            // 2024, 2023 and 2022, and anything earlier falls into "previous". Series with a start
            // year after the current year fall into none of the buckets.
            int Anno = DateTime.Now.Year;
            App.frmStats.lblSerieThisYear.Content = Anno + " Series :";
            App.frmStats.lblSerieLastYear.Content = (Anno - 1) + " Series :";
            App.frmStats.lblSerieTwoYearsAgo.Content = (Anno - 2) + " Series :";
            int nQuestAnno = lst.Count(l => l.StartRun.Year == Anno);
            int nAnnoScorso = lst.Count(l => l.StartRun.Year == Anno - 1);
            int nDueAnniFa = lst.Count(l => l.StartRun.Year == Anno - 2);
            int nPrecedenti = lst.Count(l => l.StartRun.Year < Anno - 2);
            // The episode buckets cover every series: exactly 12, 13, 24 or 26 episodes, and
            // everything else goes into "other".
            int n12 = lst.Count(l => l.PuntateTotali == 12);
            int n13 = lst.Count(l => l.PuntateTotali == 13);
            int n24 = lst.Count(l => l.PuntateTotali == 24);
            int n26 = lst.Count(l => l.PuntateTotali == 26);
            int nAltre = lst.Count(l => l.PuntateTotali != 26 && l.PuntateTotali != 24 && l.PuntateTotali != 13 && l.PuntateTotali != 12);
            // The guard avoids dividing by zero on an empty list. Percentages use integer division
            // and truncate: 1 of 3 gives 100/3 = 33%.
            if (lst.Count != 0)
            {
                App.frmStats.txtThis.Content = nQuestAnno + " (" + (nQuestAnno * 100 / lst.Count) + "% of all)";
                App.frmStats.txtLast.Content = nAnnoScorso + " (" + (nAnnoScorso * 100 / lst.Count) + "% of all)";
                App.frmStats.txtTwoLast.Content = nDueAnniFa + " (" + (nDueAnniFa * 100 / lst.Count) + "% of all)";
                App.frmStats.txtPrevious.Content = nPrecedenti + " (" + (nPrecedenti * 100 / lst.Count) + "% of all)";
                App.frmStats.txt12Episodes.Content = n12 + " (" + (n12 * 100 / lst.Count) + "% of all)";
                App.frmStats.txt13Episodes.Content = n13 + " (" + (n13 * 100 / lst.Count) + "% of all)";
                App.frmStats.txt24Episodes.Content = n24 + " (" + (n24 * 100 / lst.Count) + "% of all)";
                App.frmStats.txt26Episodes.Content = n26 + " (" + (n26 * 100 / lst.Count) + "% of all)";
                App.frmStats.txtOtherEpisodes.Content = nAltre + " (" + (nAltre * 100 / lst.Count) + "% of all)";
            }
            else
            {
                App.frmStats.txtThis.Content = nQuestAnno + " (0% of all)";
                App.frmStats.txtLast.Content = nAnnoScorso + " (0% of all)";
                App.frmStats.txtTwoLast.Content = nDueAnniFa + " (0% of all)";
                App.frmStats.txtPrevious.Content = nPrecedenti + " (0% of all)";
                App.frmStats.txt12Episodes.Content = n12 + " (0% of all)";
                App.frmStats.txt13Episodes.Content = n13 + " (0% of all)";
                App.frmStats.txt24Episodes.Content = n24 + " (0% of all)";
                App.frmStats.txt26Episodes.Content = n26 + " (0% of all)";
                App.frmStats.txtOtherEpisodes.Content = nAltre + " (0% of all)";
            }
        }
        private static void BaseStatistics(List<Anime> lst, List<Anime> AnimeFiniti, List<Anime> AnimeOnGoing, List<Anime> AnimeInVisione, List<Anime> AnimeDaVedere)
        {
            // Sizes are summed and shown in MB. The "in visione" line adds the ongoing list and
            // the in-viewing list together.
            App.frmStats.txtSTotalePuntate.Content = lst.Sum(a => a.PuntateTotali);
            App.frmStats.txtSSerieTotali.Content = lst.Count() + " (" + lst.Sum(a => a.Dimensioni) + " MB)";
            App.frmStats.txtSSerieViste.Content = AnimeFiniti.Count + " (" + AnimeFiniti.Sum(a => a.Dimensioni) + " MB)";
            // Addition runs left to right, so the two counts are added as numbers before the text
            // is joined: 2 and 3 give "5 (".
            App.frmStats.txtSSerieInVisione.Content = AnimeInVisione.Count + AnimeOnGoing.Count + " (" + (AnimeOnGoing.Sum(a => a.Dimensioni) + AnimeInVisione.Sum(a => a.Dimensioni)) + " MB)";
            App.frmStats.txtSSerieDaVedere.Content = AnimeDaVedere.Count + " (" + AnimeDaVedere.Sum(a => a.Dimensioni) + " MB)";
            // Average and Max throw on an empty list, so an empty list gets fixed zero texts
            // instead, and its tooltips are left as they were.
            if (lst.Count > 0)
            {
                // Convert.ToInt32 rounds half to even, so an average of 24.5 shows as 24.
                App.frmStats.txtAvarageDuration.Content = Convert.ToInt32(lst.Average(a => a.Duration)) + " minutes";
                // The tooltip counts the series whose duration exactly equals the rounded average.
                // It can be 0 when no series matches.
                App.frmStats.txtAvarageDuration.ToolTip = lst.FindAll(a => a.Duration == Convert.ToInt32(lst.Average(b => b.Duration))).Count() + " series";
                // Each series adds its duration times its total episodes in minutes, and the sum
                // is divided by 60 for hours. For example, 24 minutes by 12 episodes gives 288
                // minutes.
                App.frmStats.txtTotalDuration.Content = Convert.ToInt32(lst.Sum(a => a.Duration * a.PuntateTotali) / 60) + " hours";
                App.frmStats.txtMaxDuration.Content = lst.Max(a => a.Duration) + " minutes";
                App.frmStats.txtMaxDuration.ToolTip = lst.FindAll(a => a.Duration == lst.Max(b => b.Duration)).Count() + " series";
            }
            else
            {
                App.frmStats.txtAvarageDuration.Content = "0 minutes";
                App.frmStats.txtTotalDuration.Content = "0 hours";
                App.frmStats.txtMaxDuration.Content = "0 minutes";
            }
        }
        private void LoadStudiosStatistics(List<Anime> lst)
        {
            // Every studio link of every anime is counted, so a series with two studios counts
            // once for each studio. The groups are sorted by that count, highest first, and the
            // sort keeps ties in the order they first appear.
            var GruppoStudio =
             from a in lst
             from al in a.Anime_Studios
             group al by al.Studio.Studios into g
             let c = g.Count()
             orderby c descending
             select new { Name = g.Key, Count = c };
            //Studi
            int Studios = GruppoStudio.Count();
            // The array gives indexed access to the top three. A rank past the number of groups
            // gets an empty string instead of an out-of-range index.
            var tmpStudios = GruppoStudio.ToArray();
            // Each panel receives its rank (0, 1, 2), its text and the total group count. With 2
            // studios, the third panel gets "" and 2.
            AggiornaPannello(App.frmStats.lblFirstStudio, App.frmStats.txtFirstStudio, 0, Studios > 0 ? tmpStudios[0].Name + " (" + tmpStudios[0].Count + " Series)" : "", Studios);
            AggiornaPannello(App.frmStats.lblSecondStudio, App.frmStats.txtSecondStudio, 1, Studios > 1 ? tmpStudios[1].Name + " (" + tmpStudios[1].Count + " Series)" : "", Studios);
            AggiornaPannello(App.frmStats.lblThirdStudio, App.frmStats.txtThirdStudio, 2, Studios > 2 ? tmpStudios[2].Name + " (" + tmpStudios[2].Count + " Series)" : "", Studios);
        }
        private void LoadDirectorsStatistics(List<Anime> lst)
        {
            // Directors are grouped and ranked like studios, by how many series link to each
            // director name. Their text omits the "Series" word.
            var GruppoDirector =
             from a in lst
             from al in a.Anime_Directors
             group al by al.Director.Direttore into g
             let c = g.Count()
             orderby c descending
             select new { Name = g.Key, Count = c };
            // Direttori
            var tmpDirectors = GruppoDirector.ToArray();
            int Directors = GruppoDirector.Count();
            AggiornaPannello(App.frmStats.lblFirstDirector, App.frmStats.txtFirstDirector, 0, Directors > 0 ? tmpDirectors[0].Name + " (" + tmpDirectors[0].Count + ")" : "", Directors);
            AggiornaPannello(App.frmStats.lblSecondDirector, App.frmStats.txtSecondDirector, 1, Directors > 1 ? tmpDirectors[1].Name + " (" + tmpDirectors[1].Count + ")" : "", Directors);
            AggiornaPannello(App.frmStats.lblThirdDirector, App.frmStats.txtThirdDirector, 2, Directors > 2 ? tmpDirectors[2].Name + " (" + tmpDirectors[2].Count + ")" : "", Directors);
        }

        // Finestra Sequel
        private static void AggiornaSequelWindow(Sequel[] Val, Label lbl, Label txt, int N, int Conf)
        {
            // The row is filled only when the array holds more than Conf entries. Otherwise the
            // label and text are blanked and the cursor goes back to the arrow.
            if (Val.Count() > Conf)
            {
                lbl.Content = Val[N].Seq + " Sequel :";
                txt.Content = Val[N].N + " Series";
                // The hand cursor is set only on filled rows, so empty rows show the plain arrow.
                lbl.Cursor = Cursors.Hand;
            }
            else
            {
                lbl.Cursor = Cursors.Arrow;
                lbl.Content = "";
                txt.Content = "";
            }
        }
    }
}
