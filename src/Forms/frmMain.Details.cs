/*
 * Loads the main window's state and keeps the anime detail pane in sync with whichever series list
 * holds the selection. At load, a repeating timer starts and runs its first check at once; saved
 * settings are copied into check boxes; fixed combo entries are filled; and context menus are
 * attached. AggiornaDettagli is the central routine: from a title it looks up the anime, fills the
 * detail fields, queries the database for sequel, prequel and last viewing date, calls the
 * per-section loaders, enables editing commands and clears the entry fields. ListSelectionChanged
 * feeds it from the four series lists and clears the other three, so only one list keeps a
 * selection. Each "Delete All" handler empties its list one item at a time through the matching
 * single-item delete handler.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shell;
using AnimeVision.Generic;
using AnimeVision.Properties;
using AnimeVision.Script;
using Timer = System.Timers.Timer;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmMain.xaml
    /// </summary>
    public partial class frmMain
    {
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            #region Update Checks
            //Creo il timer per le segnalazioni automatiche
            CheckUpdates = new Timer { Interval = 450000 };
            CheckUpdates.Elapsed += CheckUpdates_Elapsed;
            CheckUpdates.Enabled = true;
            // Calling the handler directly runs the first check at load instead of waiting a full
            // interval; the handler ignores both arguments, so nulls are fine.
            CheckUpdates_Elapsed(null, null);
            #endregion
            txtTitoloAnime.Focus();
            #region Binding
            // Each check box carries the combo box it relates to in its Tag.
            chkDBChange.Tag = cmbGenere;
            chkDBChangeD.Tag = cmbDirector;
            chkDBChangeS.Tag = cmbStudio;

            #endregion
            #region Settings caricamento

            chkTrayIcon.IsChecked = Settings.Default.Trayicon;
            // Exactly one ordering radio button is set: ID when the saved flag is true, otherwise
            // title.
            if (Settings.Default.IDOrder)
            {
                radID.IsChecked = true;
            }
            else
            {
                radTitle.IsChecked = true;
            }
            chkUpdateCheck.IsChecked = Settings.Default.UpdateCheck;
            chkTooltip.IsChecked = Settings.Default.MainTooltip;
            chkStatistics.IsChecked = Settings.Default.StatisticsVisible;
            chkUseful.IsChecked = Settings.Default.WebVisible;
            chkFilters.IsChecked = Settings.Default.FilterVisible;
            chkScheduler.IsChecked = Settings.Default.SchedulerVisible;

            #endregion
            #region Binding dei form
            ManageFormVisibility();
            #endregion
            #region Binding stato attivazione
            chkStatisticsEn.IsChecked = Settings.Default.StatisticsEnable;
            chkSchedulerEn.IsChecked = Settings.Default.SchedulerEnable;
            #endregion
            #region Popolazione tipi di canzone
            // Clearing first keeps the list to exactly these three song types even if the handler
            // runs again.
            txtSongType.Items.Clear();
            txtSongType.Items.Add("OP");
            txtSongType.Items.Add("ED");
            txtSongType.Items.Add("IN");
            #endregion
            #region Impostazione menu di salvataggio immagine
            imgAnime.ContextMenu = ApriSaveMenu();
            #endregion
            #region Impostazione Filtri
            cmbSinger.ContextMenu = CreaFilterContextMenu(cmbSinger, true, false);
            cmbDemographic.ContextMenu = CreaFilterContextMenu(cmbDemographic, false, true);
            #endregion
            chkLoad.IsChecked = Settings.Default.OnLoad;
            #region Popolazione cmbTipoReport
            cmbTipoReport.Items.Clear();
            cmbTipoReport.Items.Add("Date Viewed");
            cmbTipoReport.Items.Add("Anime Viewing Report");
            cmbTipoReport.Items.Add("Anime By Rating");
            #endregion

            //Aggiunta evento di cancellazione al menu contestuale
            lstGeneri.ContextMenu = CreaContextMenu(DeleteAll);
            lstDirector.ContextMenu = CreaContextMenu(DeleteAllDirectors);
            lstStudio.ContextMenu = CreaContextMenu(DeleteAllStudios);
            lstSingers.ContextMenu = CreaContextMenu(DeleteAllSingers);

            Reports = new List<Generic.Report>();
        }
        /// <summary>
        /// A new menu is built on every call, so no two lists share a ContextMenu instance; the
        /// given handler is subscribed to the item's Click.
        /// </summary>
        private ContextMenu CreaContextMenu(RoutedEventHandler e)
        {
            var cMenu = new ContextMenu();
            var miDelete = new MenuItem { Header = "Delete All" };
            miDelete.Click += e;
            cMenu.Items.Add(miDelete);
            return cMenu;
        }
        /// <summary>
        /// The loop ends only when the list is empty, so it depends on each call to cmdDelS_Click
        /// removing the item just selected at index 0.
        /// </summary>
        private void DeleteAllSingers(object sender, RoutedEventArgs e)
        {
            while (lstSingers.Items.Count != 0)
            {
                lstSingers.SelectedIndex = 0;
                cmdDelS_Click(null, null);
            }
        }
        /// <summary>
        /// Same pattern as for singers, relying on cmdSDel_Click to remove the selected studio.
        /// </summary>
        private void DeleteAllStudios(object sender, RoutedEventArgs e)
        {
            while (lstStudio.Items.Count != 0)
            {
                lstStudio.SelectedIndex = 0;
                cmdSDel_Click(null, null);
            }
        }
        /// <summary>
        /// Same pattern, relying on cmdDDel_Click to remove the selected director.
        /// </summary>
        private void DeleteAllDirectors(object sender, RoutedEventArgs e)
        {
            while (lstDirector.Items.Count != 0)
            {
                lstDirector.SelectedIndex = 0;
                cmdDDel_Click(null, null);
            }
        }
        /// <summary>
        /// Same pattern for genres, relying on cmdDel_Click to remove the selected entry.
        /// </summary>
        private void DeleteAll(object sender, RoutedEventArgs e)
        {
            while (lstGeneri.Items.Count != 0)
            {
                lstGeneri.SelectedIndex = 0;
                cmdDel_Click(null, null);
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, so the work is posted to the
        /// updates window's dispatcher; BeginInvoke returns without waiting for it.
        /// </summary>
        private void CheckUpdates_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            App.frmAggiornamenti.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(delegate
                {
                    // The check is started only while the updates window is not showing.
                    if (App.frmAggiornamenti.Visibility == Visibility.Hidden || App.frmAggiornamenti.Visibility == Visibility.Collapsed)
                        App.frmAggiornamenti.cmdCheck_Click(null, null);
                    // DispatcherOperationCallback must return an object; nothing is needed here.
                    return null;
                }), null);
        }
        /// <summary>
        /// Rebuilds the module list from the names of the loaded scripts and selects the item whose
        /// name equals Script.
        /// </summary>
        private void VisualizzaModuli(string Script)
        {
            var elementi = new List<ListBoxItem>();
            var Moduli = (from s in App.sc.GetScriptLoaded()
                          select s.Name);
            ListBoxItem selected = null;
            ListBoxItem item;
            foreach (string module in Moduli)
            {
                item = new ListBoxItem { Content = module };
                item.ContextMenu = GenerateScriptContextMenu();
                item.MouseDoubleClick += itm_MouseDoubleClick;
                elementi.Add(item);
                if (Script == module)
                {
                    selected = item;
                }
            }
            lstModules.ItemsSource = elementi;
            // With no matching name, selected stays null, IndexOf gives -1 and the selection is
            // cleared. The handler is then called directly so dependent controls refresh even when
            // the index did not change and no event fires.
            lstModules.SelectedIndex = lstModules.Items.IndexOf(selected);
            lstModules_SelectionChanged(null, null);
        }
        /// <summary>
        /// Items appear as Delete, Edit, Execute, the order they are added, not the order they are
        /// created.
        /// </summary>
        private ContextMenu GenerateScriptContextMenu()
        {
            var cMenu = new ContextMenu();
            var miRun = new MenuItem { Header = "Execute" };
            miRun.Click += cmdRunModule_Click;
            var miEdit = new MenuItem { Header = "Edit" };
            miEdit.Click += cmdEditModule_Click;
            var miDelete = new MenuItem { Header = "Delete" };
            miDelete.Click += cmdDeleteModule_Click;
            cMenu.Items.Add(miDelete);
            cMenu.Items.Add(miEdit);
            cMenu.Items.Add(miRun);
            return cMenu;
        }
        /// <summary>
        /// A double-click acts like Execute, passing the clicked ListBoxItem as sender.
        /// </summary>
        private void itm_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            cmdRunModule_Click(sender, e);
        }
        /// <summary>
        /// Selects the first item of the first non-empty list, checked in this order: in viewing,
        /// ongoing, viewed, to view. If all four are empty, nothing is selected.
        /// </summary>
        private void SelectAnAnime()
        {
            if (lstSerieInVisione.Items.Count > 0)
            {
                lstSerieInVisione.SelectedIndex = 0;
            }
            else
            {
                if (lstSerieOngoing.Items.Count > 0)
                {
                    lstSerieOngoing.SelectedIndex = 0;
                }
                else
                {
                    if (lstSerieViste.Items.Count > 0)
                    {
                        lstSerieViste.SelectedIndex = 0;
                    }
                    else
                    {
                        if (lstSerieDaVedere.Items.Count > 0)
                        {
                            lstSerieDaVedere.SelectedIndex = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A null title returns before any field changes.
        /// </summary>
        public void AggiornaDettagli(string Titolo)
        {
            if (Titolo == null)
            {
                return;
            }
            // The search result is used without a null check, so the title is expected to exist.
            var ris = App.Animes.Search(Titolo);
            SelectedAnime = ris.Titolo;
            #region Aggiornamento dettagli
            txtTitoloAnime.Text = ris.Titolo;
            txtTrama.Text = ris.Trama;
            txtPuntateTotali.Text = ris.PuntateTotali.ToString();
            txtDettagliMasterizzazione.Text = ris.NoteMasterizzazione;
            txtDimensioni.Text = ris.Dimensioni.ToString();
            // Dates are shown as day-month-year with two-digit day and month, separated by dashes.
            txtStartRun.Text = ris.StartRun.ToString("dd-MM-yyyy");
            txtEndRun.Text = ris.EndRun.ToString("dd-MM-yyyy");
            txtEpDuration.Text = ris.Duration.ToString();
            chkOngoing.IsChecked = ris.Ongoing;
            chkIncomplete.IsChecked = ris.IncompleteSubs;
            txtWiki.Text = ris.Wikipedia;
            txtRating.Text = ris.Rating.ToString();
            #endregion
            #region Modifica tooltip
            if (Settings.Default.MainTooltip)
            {
                lblWikiLink.ToolTip = ris.Wikipedia;
            }
            else
            {
                lblWikiLink.ToolTip = null;
            }
            #endregion
            ActivateVisione(ris, ris.CurrentVisione, 0);
            #region Visibilita fine trasmissione
            // For an ongoing series the end date and its label are hidden and lblEndRunA is shown
            // in their place; otherwise the reverse.
            if (ris.Ongoing)
            {
                txtEndRun.Visibility = Visibility.Hidden;
                lblEndRun.Visibility = Visibility.Hidden;
                lblEndRunA.Visibility = Visibility.Visible;
            }
            else
            {
                lblEndRunA.Visibility = Visibility.Hidden;
                txtEndRun.Visibility = Visibility.Visible;
                lblEndRun.Visibility = Visibility.Visible;
            }
            #endregion
            #region Aggiornamento sequel
            //Modifica il contenuto del combobox col nome del sequel
            if (ris.Sequel != null)
            {
                // The filter runs in the database, then Single requires exactly one row for the
                // sequel ID and throws otherwise.
                string sequelname = (from a in App.DB.Animes
                                     where a.ID == ris.Sequel
                                     select a.Titolo).AsParallel().Single();
                // This relies on the sequel title being among the combo items.
                cmbSequel.SelectedIndex = cmbSequel.Items.IndexOf(sequelname);
                cmbSequel.ToolTip = cmbSequel.SelectedItem.ToString();
            }
            else
            {
                // Index 0 is the entry used when there is no sequel.
                cmbSequel.SelectedIndex = 0;
                cmbSequel.ToolTip = null;
            }
            #endregion
            #region Aggiornamento demographic
            if (ris.Demographic1 != null)
            {
                // The demographic name is looked up among the combo items; index 0 is used when
                // there is none.
                cmbDemographic.SelectedIndex = cmbDemographic.Items.IndexOf(ris.Demographic1.Name);
                cmbDemographic.ToolTip = cmbDemographic.SelectedItem.ToString();
            }
            else
            {
                cmbDemographic.SelectedIndex = 0;
                cmbDemographic.ToolTip = null;
            }
            #endregion
            #region Aggiornamento prequel
            //Modifica il contenuto della TextBox col nome del prequel

            var prequel = (from a in App.DB.Animes
                        where a.Sequel == ris.ID
                        select a).AsParallel();
            // Count and Single each enumerate the query, so the database is read twice. Single
            // requires that at most one anime names this one as its sequel.
            if (prequel.Count() > 0)
            {
                txtPrequel.Text = prequel.Single().Titolo;
                txtPrequel.ToolTip = txtPrequel.Text;
                cmdViewP.IsEnabled = true;
            }
            else
            {
                txtPrequel.Text = "No Prequel";
                txtPrequel.ToolTip = null;
                cmdViewP.IsEnabled = false;
            }
            #endregion
            // These are the viewing dates of this anime's episodes; the most recent one drives the
            // text, tooltip and colour.
            var dateViste = (from av in App.DB.Anime_Visioni_Puntates
                         where av.IDAnime == ris.ID
                         select av.Data).AsParallel();
            if (dateViste.Count() > 0)
            {
                txtLastDate.Text = dateViste.Max().ToString();
                // The tooltip shows the days, hours and minutes components of the elapsed time,
                // for example "3 days 4 hours 10 minutes".
                var Trascorso = DateTime.Now - dateViste.Max();
                txtLastDate.ToolTip = Trascorso.Days + @" days " + Trascorso.Hours + @" hours " + Trascorso.Minutes + @" minutes";
                // The whole days elapsed fall into exactly one band: 2 or fewer is green, 3 to 9
                // yellow, 10 to 30 red, 31 to 59 dark red, 60 or more light blue. For example, 45
                // days gives RGB 139,26,26. A future date gives negative days and lands in the
                // green band.
                if (Trascorso.Days <= 2)
                {
                    txtLastDate.Background = new SolidColorBrush(Color.FromRgb(0, 255, 0));
                }

                if (Trascorso.Days > 2 && Trascorso.Days <= 9)
                {
                    txtLastDate.Background = new SolidColorBrush(Color.FromRgb(255, 255, 0));
                }

                if (Trascorso.Days > 9 && Trascorso.Days <= 30)
                {
                    txtLastDate.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                }

                if (Trascorso.Days > 30 && Trascorso.Days <= 59)
                {
                    txtLastDate.Background = new SolidColorBrush(Color.FromRgb(139, 26, 26));
                }

                if (Trascorso.Days > 59)
                {
                    txtLastDate.Background = new SolidColorBrush(Color.FromRgb(0, 191, 255));
                }
            }
            else
            {
                // With no viewings, the field shows a fixed text on light grey.
                txtLastDate.Text = "Never viewed";
                txtLastDate.ToolTip = null;
                txtLastDate.Background = new SolidColorBrush(Color.FromRgb(220, 220, 220));
            }
            #region Caricamento dell'immagine
            if (ris.Image != null)
            {
                // The stored binary image is copied to a byte array and decoded through
                // Functions.SetImage; only its Source is kept.
                imgAnime.Source = Functions.SetImage(ris.Image.ToArray(), -1).Source;
            }
            else
            {
                imgAnime.Source = null;
            }
            #endregion

            // These helpers refresh the per-anime sections. Fansubbers are loaded with an empty
            // string argument.
            AggiornaGeneri(ris);
            AggiornaStudios(ris);
            AggiornaLocazioni(ris);
            AggiornaDirectors(ris);
            AggiornaFanSubbers(ris, "");
            AggiornaSongs(ris);
            LoadWebsites(ris);

            #region Manage Visibility
            // With an anime loaded, the commands that edit it or add to its sections are enabled.
            cmdEdit.IsEnabled = true;
            cmdDelete.IsEnabled = true;
            cmdChangeImage.IsEnabled = true;
            cmdAddL.IsEnabled = true;
            cmdCalc.IsEnabled = true;
            cmdPiuEp.IsEnabled = true;
            cmdAddVisione.IsEnabled = true;
            cmdAddSongs.IsEnabled = true;
            cmdAddFan.IsEnabled = true;
            treeLocation.IsEnabled = true;
            lstFansubbers.IsEnabled = true;
            lstSongs.IsEnabled = true;
            cmdAddW.IsEnabled = true;
            lstWebsites.IsEnabled = true;
            // The minus-episode command is enabled only when the episode duration is not zero.
            if (ris.Duration != 0)
            {
                cmdMenoEp.IsEnabled = true;
            }
            else
            {
                cmdMenoEp.IsEnabled = false;
            }

            #endregion
            #region Reset delle liste
            // Section selections are cleared. The songs handler is called directly so its editing
            // controls reflect that nothing is selected.
            treeLocation.SelectedIndex = -1;
            lstFansubbers.SelectedIndex = -1;
            lstSongs.SelectedIndex = -1;
            lstSongs_SelectionChanged(null, null);
            #endregion
            CaricaLockState();
            #region Reset titoli inserimento
            // The entry fields are emptied so text typed for the previous anime does not carry
            // over; the IRC server goes back to its first entry.
            txtDescrizioneLocation.Text = "";
            txtLocazione.Text = "";
            txtSTitle.Text = "";
            txtSongType.Text = "";
            cmbSinger.SelectedIndex = -1;
            txtIRCChannel.Text = "";
            txtTeamName.Text = "";
            txtURLWebsite.Text = "";
            cmbIRCServer.SelectedIndex = 0;
            #endregion
        }

        /// <summary>
        /// Clears and rebuilds the website list from the anime's links. Each item gets its own
        /// Delete menu and a double-click that opens the URL.
        /// </summary>
        public void LoadWebsites(Anime ris)
        {
            var urls = (from a in ris.Anime_Websites
                        select a.Website);
            lstWebsites.Items.Clear();
            ListBoxItem item;
            foreach (string u in urls)
            {
                item = new ListBoxItem { Content = u };
                item.ContextMenu = CreaWebsiteContextMenu();
                item.MouseDoubleClick += DoubleClickWebSite;
                lstWebsites.Items.Add(item);
            }
        }
        private ContextMenu CreaWebsiteContextMenu()
        {
            var miDelete = new MenuItem();
            miDelete.Header = "Delete selection";
            miDelete.Click += cmdDelW_Click;
            var cMenu = new ContextMenu();
            cMenu.Items.Add(miDelete);
            return cMenu;
        }
        /// <summary>
        /// The handler is attached to each ListBoxItem, so sender is the item and its Content is
        /// the URL.
        /// </summary>
        private void DoubleClickWebSite(object sender, MouseButtonEventArgs e)
        {
            var item = (ListBoxItem)sender;
            Functions.OpenWebsite(item.Content.ToString());
        }

        /// <summary>
        /// The label's Tag names the field and its Content supplies the value. Existing filters are
        /// cleared first so only this equality filter applies.
        /// </summary>
        private void ApplicaFiltro(object sender, MouseEventArgs e)
        {
            var lbl = (ContentControl)sender;
            App.frmFiltri.ClearFiltri();
            App.frmFiltri.AddFiltro(lbl.Tag.ToString(), lbl.Content.ToString(), true, false, true, ConfrontoOperande.EQUAL);
        }

        /// <summary>
        /// Index -1 is ignored, which is the state the cross-clearing below leaves the other lists
        /// in. When they share this handler, their SelectionChanged events do nothing.
        /// </summary>
        private void ListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var lista = (ListBox)sender;
            if (lista.SelectedIndex != -1)
            {
                var selezionato = (ListBoxItem)lista.SelectedItem;
                // Details are loaded before the other lists are cleared, so the pane always shows
                // the item just chosen.
                AggiornaDettagli(selezionato.Content.ToString());
                if (lista != lstSerieDaVedere)
                {
                    lstSerieDaVedere.SelectedIndex = -1;
                }

                if (lista != lstSerieOngoing)
                {
                    lstSerieOngoing.SelectedIndex = -1;
                }

                if (lista != lstSerieInVisione)
                {
                    lstSerieInVisione.SelectedIndex = -1;
                }

                if (lista != lstSerieViste)
                {
                    lstSerieViste.SelectedIndex = -1;
                }
            }
        }
    }
}
