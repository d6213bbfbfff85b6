/*
 * Computes the statistics panels for a list of Anime and runs the song and singer editor of the
 * main window. The statistics methods rank sequel depth, singers, demographics and genres, and
 * write the values into App.frmStats through AggiornaSequelWindow and AggiornaPannello.
 * AggiornaSongs fills lstSongs with "Tipo | Titolo" items, and every handler below parses that
 * text back to find the Anime_Song of SelectedAnime. chkDBChangeSong decides whether the singer
 * buttons change links on one song or add and delete singers in the whole database. After each
 * change the handlers reload through LoadAnime and restore the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using AnimeVision.Generic;
using System.Windows.Threading;
using System.Linq.Expressions;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmMain.xaml
    /// </summary>
    public partial class frmMain : Window
    {
        /// <summary>
        /// Aggiorna Statistica su Sequel
        /// </summary>
        private static void SequelStatistics(List<Anime> lst)
        {
            // Starts empty; each recursion level appends one Sequel entry, so entry k holds depth
            // k.
            Sequel[] Val = new Sequel[0];
            Val = SequelRicorsivo(lst.AsEnumerable(), Val, 0);
            // Indices are counted from the end of the array. For the result [(0,2),(1,1),(2,1)]
            // traced in SequelRicorsivo, the three calls get indices 2, 1 and 0.
            AggiornaSequelWindow(Val, App.frmStats.lblTwoSequel, App.frmStats.txtTwoSequel, Val.Count() - 1, 0);
            AggiornaSequelWindow(Val, App.frmStats.lblOneSequel, App.frmStats.txtOneSequel, Val.Count() - 2, 1);
            AggiornaSequelWindow(Val, App.frmStats.lblNoSequel, App.frmStats.txtNoSequel, Val.Count() - 3, 2);
        }

        /// <summary>
        /// Splits Actual into anime that are not the sequel of another member, counts them, and
        /// recurses on the rest. Example: A→B, B→C and D with no sequel. The first level finds
        /// {B,C} and stores (0, 4−2=2). Then {B,C} yields {C} and stores (1,1). Then {C} yields
        /// none and stores (2,1).
        /// </summary>
        private static Sequel[] SequelRicorsivo(IEnumerable<Anime> Actual, Sequel[] Val, int ActProf)
        {
            // Keeps each anime whose ID is the Sequel value of some anime in the same set, so the
            // next level only looks at sequels.
            ParallelQuery<Anime> query = (from Anime an in Actual
                                          from m in (from Anime a in Actual
                                                     where a.Sequel.HasValue
                                                     select a.Sequel)
                                          where an.ID == m.Value
                                          select an).ToList().AsParallel();
            // Grows the array by one, copies the earlier levels, and leaves the last slot for this
            // depth.
            Sequel[] Sequel = new Sequel[Val.Count() + 1];
            Val.CopyTo(Sequel, 0);
            int nSequel = query.Count();
            if (nSequel > 0)
            {
                Sequel[Sequel.Count() - 1].Seq = ActProf;
                // N counts the members not reached as a sequel, the roots at this depth.
                Sequel[Sequel.Count() - 1].N = Actual.Count() - nSequel;
                return SequelRicorsivo(query, Sequel, ActProf + 1);
            }
            // No sequel is left, so every remaining anime is counted at the final depth and the
            // recursion ends.
            Sequel[Sequel.Count() - 1].Seq = ActProf;
            Sequel[Sequel.Count() - 1].N = Actual.Count();
            return Sequel;
        }

        /// <summary>
        /// Aggiorna la statistica della singer (Namespace: SpecialList)
        /// </summary>
        /// <remarks>
        /// Possiede il controllo del numero di Singer per richiamo di AggiornaPannello
        /// </remarks>
        private void UpdateSingerStat(List<Anime> lst)
        {
            // Builds one pair per song and author link, groups the pairs by author name and counts
            // the songs per author. Most credited authors come first; ties keep the order in which
            // the names first appear.
            var Val = from q in (from s in lst
                                 from sl in s.Anime_Songs
                                 from sll in sl.Anime_Songs_Authors
                                 select new { sl, sll }).GroupBy(a => a.sll.SongAuthor.Name, a => a.sl)
                      select new { s = q.Key, num = q.Count() } into a
                      orderby a.num descending
                      select a;
            var val = Val.ToArray();
            // The number of distinct singers tells AggiornaPannello how many of the four slots
            // have data. Slots beyond it get an empty string, so the index into val is never read
            // out of range.
            int num = Val.Count();
            AggiornaPannello(App.frmStats.lblUnoSinger, App.frmStats.txtUnoSinger, 0, num > 0 ? val[0].s + " (" + val[0].num + ")" : "", num);
            AggiornaPannello(App.frmStats.lblDueSinger, App.frmStats.txtDueSinger, 1, num > 1 ? val[1].s + " (" + val[1].num + ")" : "", num);
            AggiornaPannello(App.frmStats.lblTreSinger, App.frmStats.txtTreSinger, 2, num > 2 ? val[2].s + " (" + val[2].num + ")" : "", num);
            AggiornaPannello(App.frmStats.lblQuattroSinger, App.frmStats.txtQuattroSinger, 3, num > 3 ? val[3].s + " (" + val[3].num + ")" : "", num);
        }

        /// <summary>
        /// Aggiorna la statistica delle Demographic (Namespace: SpecialList)
        /// </summary>
        private void UpdateDemoStat(List<Anime> lst)
        {
            // Only anime that have a Demographic take part, grouped by the name of Demographic1.
            // Three slots are filled, using the same empty-string guard as the singer panel.
            var Val = from g in (from s in lst
                                 where s.Demographic.HasValue
                                 select s).GroupBy(s => s.Demographic1.Name)
                      select new { Nome = g.Key, Count = g.Count() } into a
                      orderby a.Count descending
                      select a;
            var val = Val.ToArray();
            int n = Val.Count();
            AggiornaPannello(App.frmStats.lblUnoDemo, App.frmStats.txtUnoDemo, 0, n > 0 ? val[0].Nome + " (" + val[0].Count + ")" : "", n);
            AggiornaPannello(App.frmStats.lblDueDemo, App.frmStats.txtDueDemo, 1, n > 1 ? val[1].Nome + " (" + val[1].Count + ")" : "", n);
            AggiornaPannello(App.frmStats.lblTreDemo, App.frmStats.txtTreDemo, 2, n > 2 ? val[2].Nome + " (" + val[2].Count + ")" : "", n);
        }

        /// <summary>
        /// Aggiorna la statistica dei Genres (Namespace: SpecialList)
        /// </summary>
        /// <remarks>
        /// Possiede il controllo del numero di Genres per richiamo di AggiornaPannello
        /// </remarks>
        private void UpdateGenresStat(List<Anime> lst)
        {
            // Counts one entry per anime and genre link, grouped by the Genere text. The top four
            // fill the panels.
            var Val = from q in (from s in lst
                                 from sl in s.Anime_Generis
                                 select new { s, sl }).GroupBy(a => a.sl.Generi.Genere, a => a.sl)
                      select new { s = q.Key, num = q.Count() } into a
                      orderby a.num descending
                      select a;
            var val = Val.ToArray();
            int num = Val.Count();
            AggiornaPannello(App.frmStats.lblUnoGenre, App.frmStats.txtUnoGenre, 0, num > 0 ? val[0].s + " (" + val[0].num + ")" : "", num);
            AggiornaPannello(App.frmStats.lblDueGenre, App.frmStats.txtDueGenre, 1, num > 1 ? val[1].s + " (" + val[1].num + ")" : "", num);
            AggiornaPannello(App.frmStats.lblTreGenre, App.frmStats.txtTreGenre, 2, num > 2 ? val[2].s + " (" + val[2].num + ")" : "", num);
            AggiornaPannello(App.frmStats.lblQuattroGenre, App.frmStats.txtQuattroGenre, 3, num > 3 ? val[3].s + " (" + val[3].num + ")" : "", num);
        }

        /// <summary>
        /// Carica le songs nel lstSongs
        /// </summary>
        private void AggiornaSongs(Anime ris)
        {
            // Sorting by Tipo gives the list order that ReloadStatsAfterSingerMod relies on when
            // it restores a selection by index.
            var Vals = from a in ris.Anime_Songs.OrderBy(a => a.Tipo) select a;
            lstSongs.Items.Clear();
            // One handler instance is shared by all items.
            MouseButtonEventHandler SongBoxClick = new MouseButtonEventHandler(SongDoubleClick);
            // AsOrdered keeps the Tipo order. The foreach takes the results on the calling thread,
            // so the ListBoxItems are built on the UI thread.
            foreach (Anime_Song song in Vals.AsParallel().AsOrdered())
            {
                ListBoxItem item = new ListBoxItem();
                item.MouseDoubleClick += SongBoxClick;
                // This "Tipo | Titolo" text is the only link from an item back to its song; every
                // other handler parses it.
                item.Content = song.Tipo + " | " + song.Titolo;
                // The context menu is built for this item.
                item.ContextMenu = CreaSongContextMenu(item);
                lstSongs.Items.Add(item);
            }
        }

        /// <summary>
        /// Per ogni DoubleClick su una voce di lstSongs filtra per il titolo della song
        /// </summary>
        private void SongDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem item = (ListBoxItem)sender;
            string Nome = item.Content.ToString();
            App.frmFiltri.ClearFiltri();
            // Takes everything after the first "|" and trims it. For "OP01 | Noname", IndexOf is
            // 5, Substring(6, 7) gives " Noname", and Trim gives "Noname". Existing filters are
            // cleared first, so only this filter is active.
            App.frmFiltri.AddFiltro("Song Title", Nome.Substring(Nome.IndexOf("|") + 1, Nome.Length - Nome.IndexOf("|") - 1).Trim(), true, false, true, ConfrontoOperande.EQUAL);
        }

        /// <summary>
        /// Event che gestisce l'enable/disable di cmdAddS a seconda di un cambiamento nello userinput/selection di cmbSinger
        /// </summary>
        private void cmbSinger_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbSinger.SelectedIndex != -1)
                cmdAddS.IsEnabled = true;
            else
            {
                // When the box is checked a new singer name can be typed into the editable combo,
                // so clearing the selection does not disable the add button in that mode.
                if (chkDBChangeSong.IsChecked == null || chkDBChangeSong.IsChecked == false)
                    cmdAddS.IsEnabled = false;
            }
        }

        /// <summary>
        /// Event che gestisce l'enable/disable di cmdDelS a seconda di un cambiamento nello userinput/selection di lstSingers
        /// </summary>
        private void lstSingers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstSingers.SelectedIndex != -1)
                cmdDelS.IsEnabled = true;
            else
                cmdDelS.IsEnabled = false;
        }

        /// <summary>
        /// Gestisce tutte le operazioni alla pressione di cmdAddS
        /// </summary>
        private void cmdAddS_Click(object sender, RoutedEventArgs e)
        {
            // Text covers both a picked name and a typed one.
            if (!String.IsNullOrEmpty(cmbSinger.Text))
            {
                // The name and the checkbox state are read before the save prompt, which may run
                // cmdEditSongs_Click.
                string SingerName = cmbSinger.Text;
                bool NuovoCantante = chkDBChangeSong.IsChecked == true;
                QuestionToSaveBeforeAddDeleteSong();
                // Needs a selected song; the singer controls are only enabled while lstSongs has a
                // selection.
                string SongName = ((ListBoxItem)lstSongs.SelectedItem).Content.ToString().Split(Functions.sepBarra)[1].Trim();
                if (NuovoCantante)
                    App.Cantanti.IfNotPresentAdd(SingerName);
                var SongAuthor = App.Cantanti.Search(SingerName);
                var Song = App.Canzoni.Search(App.Animes.Search(SelectedAnime), SongName);
                App.Cantanti.LinkSongToSongAuthor(SongAuthor, Song);
                // Resets the combo and leaves new-singer mode before the reload.
                cmbSinger.SelectedIndex = -1;
                chkDBChangeSong.IsChecked = false;
                ReloadStatsAfterSingerMod();
            }
            else
            {
                MessageBox.Show("Select or write down a singer before trying to add!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Chiede se salvare la song in modifica per prima dell'esecuzione di una procedura
        /// </summary>
        private void QuestionToSaveBeforeAddDeleteSong()
        {
            // Compares the selected item's title and type with the text boxes. A prompt is shown
            // only when they differ and both boxes have text; an empty box never triggers it.
            string SongName = ((ListBoxItem)lstSongs.SelectedItem).Content.ToString().Split(Functions.sepBarra)[1].Trim();
            string SongType = ((ListBoxItem)lstSongs.SelectedItem).Content.ToString().Split(Functions.sepBarra)[0].Trim();
            bool flag = true;
            if (!(SongName == txtSTitle.Text && SongType == txtSongType.Text))
            {
                if(!(string.IsNullOrEmpty(txtSTitle.Text) || string.IsNullOrEmpty(txtSongType.Text)))
                    flag = false;
            }
            if (!flag)
            {
                flag = MessageBox.Show("Your song is modified. Do you want to save your song before this operation? (Otherwise you'll lose the modify)"
                    , "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;

                if (flag)
                    cmdEditSongs_Click(null, null);
            }
        }

        /// <summary>
        /// Gestisce tutte le operazioni alla pressione di cmdDelS
        /// </summary>
        private void cmdDelS_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected singer; cmdDelS is enabled only while lstSingers has a selection.
            ListBoxItem item = (ListBoxItem)lstSingers.SelectedItem;
            string SingerName = item.Content.ToString();
            bool DaEliminare = chkDBChangeSong.IsChecked == true;
            QuestionToSaveBeforeAddDeleteSong();
            if (DaEliminare)
            {
                var SongAuthor = App.Cantanti.Search(SingerName);
                // With the checkbox on, the singer is deleted from the database itself, not only
                // from this song.
                App.DB.SongAuthors.DeleteOnSubmit(SongAuthor);
                App.DB.SubmitChanges();
                // A new DBDataContext replaces App.DB after the submit, so later queries do not
                // see entities cached by the old context.
                App.DB = new DBDataContext();
                chkDBChangeSong.IsChecked = false;
            }
            else
            {
                // Otherwise only the link between this singer and the selected song is removed.
                var SongAuthor = App.Cantanti.Search(SingerName);
                string SongName = ((ListBoxItem)lstSongs.SelectedItem).Content.ToString().Split(Functions.sepBarra)[1].Trim();
                var Song = App.Canzoni.Search(App.Animes.Search(SelectedAnime), SongName);
                App.Cantanti.UnlinkSongToSongAuthor(SongAuthor, Song);
            }
            // Runs in both branches and clears singers that no longer have any song link.
            App.Cantanti.ClearSingersWithoutLinks();
            ReloadStatsAfterSingerMod();
        }

        /// <summary>
        /// Gestisce tutte le procedure dopo un "add" o un "del" di una singer
        /// </summary>
        private void ReloadStatsAfterSingerMod()
        {
            // The index is saved before LoadAnime and restored afterwards, so the same song is
            // selected again. This holds as long as the reload keeps the song order.
            int selInd = lstSongs.SelectedIndex;
            LoadAnime(false, false, false, false, false, false, false, false, false, false, false, false, true, false, false, false, false);
            lstSongs.SelectedIndex = selInd;
        }

        /// <summary>
        /// Aggiornamento per ogni cambiamento di selection di lstSongs e inizializzazione di tutto il pannello
        /// </summary>
        private void lstSongs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstSongs.SelectedIndex != -1)
            {
                // Uses the item's ToString rather than Content. Only the part after the first
                // separator is used as the title.
                string Titolo = lstSongs.SelectedItem.ToString().Split(Functions.sepBarra)[1].Trim();
                Anime An = App.Animes.Search(SelectedAnime);
                Anime_Song val = App.Canzoni.Search(An, Titolo);

                txtSTitle.Text = val.Titolo;
                txtSongType.Text = val.Tipo;

                lstSingers.Items.Clear();
                foreach (Anime_Songs_Author aut in val.Anime_Songs_Authors)
                {
                    ListBoxItem item = new ListBoxItem();
                    item.Content = aut.SongAuthor.Name;
                    item.MouseDoubleClick += SingerDoubleClick;
                    item.ContextMenu = CreaSingerContextMenu(item);
                    lstSingers.Items.Add(item);
                }
                // The combo offers every singer in the database, sorted by name, except those
                // already linked to this song, so a singer cannot be linked twice.
                var Lst = (from i in App.DB.SongAuthors orderby i.Name select i.Name).ToList();
                var addedSingers = from m in val.Anime_Songs_Authors select m.SongAuthor.Name;
                Lst.RemoveAll(a => addedSingers.Contains(a));
                cmbSinger.ItemsSource = Lst;

                // cmdAddS and cmdDelS are not enabled here; their own selection handlers enable
                // them once the combo or the singer list has a selection.
                txtSTitle.IsEnabled = true;
                txtSongType.IsEnabled = true;
                cmbSinger.IsEnabled = true;
                lstSingers.IsEnabled = true;
                chkDBChangeSong.IsEnabled = true;
                cmdEditSongs.IsEnabled = true;
                cmdDeleteSongs.IsEnabled = true;
            }
            else
            {
                // With no song selected, every song and singer control is disabled and the singer
                // list is emptied.
                txtSTitle.IsEnabled = false;
                txtSongType.IsEnabled = false;
                cmbSinger.IsEnabled = false;
                lstSingers.IsEnabled = false;
                cmdAddS.IsEnabled = false;
                cmdDelS.IsEnabled = false;
                chkDBChangeSong.IsEnabled = false;
                lstSingers.Items.Clear();
                cmdEditSongs.IsEnabled = false;
                cmdDeleteSongs.IsEnabled = false;
            }
        }

        /// <summary>
        /// Per ogni DoubleClick su lstSingers filtra per la singer
        /// </summary>
        private void SingerDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem item = (ListBoxItem)sender;
            string Nome = item.Content.ToString();
            App.frmFiltri.ClearFiltri();
            // Replaces all filters with one exact "Singer" filter.
            App.frmFiltri.AddFiltro("Singer", Nome, true, false, true, ConfrontoOperande.EQUAL);
        }

        /// <summary>
        /// Gestisce tutte le operazioni necesarie per la delete premuto cmdDeleteSongs
        /// </summary>
        private void cmdDeleteSongs_Click(object sender, RoutedEventArgs e)
        {
            // Nothing changes unless the user answers Yes.
            if (MessageBox.Show("Are you sure you want to delete this song?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                string song = ((ListBoxItem)lstSongs.SelectedItem).Content.ToString().Split(Functions.sepBarra)[1].Trim();
                Anime An = App.Animes.Search(SelectedAnime);
                // The song is removed by its title within SelectedAnime.
                App.Canzoni.Remove(An, song);
                AggiornaSongsAfterOp();
                // Runs after the reload and clears singers left without any song.
                App.Cantanti.ClearSingersWithoutLinks();
            }
        }

        /// <summary>
        /// Aggiorna la songs dopo che è stato premuta une delle due funzioni che modificano le songs di Anime (add e remove)
        /// </summary>
        private void AggiornaSongsAfterOp()
        {
            // Reloads, then reopens SelectedAnime. If that fails, SelectAnAnime is shown instead,
            // and the song editor is cleared either way.
            LoadAnime(false, false, false, false, false, false, false, false, false, false, false, false, true, false, false, false, false);
            if (!ApriAnime(SelectedAnime))
                SelectAnAnime();
            PulisciSongControls();
        }

        /// <summary>
        /// Aggiunge una song vuota a un Anime e mantiene il focus sulla stessa
        /// </summary>
        private void cmdAddSongs_Click(object sender, RoutedEventArgs e)
        {
            Anime An = App.Animes.Search(SelectedAnime);
            // A "Noname" song counts as one still being created. Only one can exist per anime, so
            // a second press shows the warning instead.
            Anime_Song val = App.Canzoni.Search(An, "Noname");
            if (val == null)
            {
                // New songs start as title "Noname" with type "OP01".
                App.Canzoni.Add(An, "Noname", "OP01");
                AggiornaSongsAfterOp();
                // Selects the new item by its "OP01 | Noname" text, which opens it for editing; if
                // the text is not found, nothing is selected.
                lstSongs.SelectedItem = lstSongs.Items.Cast<ListBoxItem>().Where(a => a.Content.ToString() == "OP01 | Noname").Count() > 0 ? lstSongs.Items.Cast<ListBoxItem>().First(a => a.Content.ToString() == "OP01 | Noname") : null;
            }
            else
                MessageBox.Show("There is already a song in creation. Complete that to create a new one.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Gestisce gli enabled delle componenti correlate a chkDBChangeSong
        /// </summary>
        private void chkDBChangeSong_Checked(object sender, RoutedEventArgs e)
        {
            // The cast expects IsChecked to hold true or false. The state is read rather than
            // assumed, so checked makes the combo editable, shows the label and enables add, and
            // false turns all three back off.
            cmbSinger.IsEditable = (bool)chkDBChangeSong.IsChecked;
            lblDBChangeV.Visibility = (bool)chkDBChangeSong.IsChecked ? Visibility.Visible : Visibility.Hidden;
            cmdAddS.IsEnabled = (bool)chkDBChangeSong.IsChecked;
        }
    }
}
