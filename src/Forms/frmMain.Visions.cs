/*
 * Drives the main window's lock toggle, a few preference toggles and the panel for an anime's
 * visions, each vision being a list of watched episodes with dates. ActivateVisione loads the
 * selected anime's visions into CurrentVisions, picks one by position or by ID, and fills the
 * label, the pace statistic and the episode list. The other handlers act on that state.
 * CurrentVisions, SelectedVisione (an index into it, -1 when there is none) and SelectedAnime are
 * shared by every handler. Handlers that read CurrentVisions[SelectedVisione] need ActivateVisione
 * to have run first, with at least one vision. After each change they call ActivateVisione again,
 * or reload the anime, so the panel shows the stored data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AnimeVision.Generic;

namespace AnimeVision.Forms
{
    public partial class frmMain : Window
    {
        /// <summary>
        /// Applies the saved Lock setting. When locked, it disables the editing controls and clears
        /// several list selections. When unlocked, it enables the fields again, the per-anime
        /// buttons only when an anime is selected, and the fansubber edit/delete buttons only when
        /// a fansubber row is selected. The unlocked branch does not touch cmdSave, cmdDeleteL, the
        /// director/studio/genre add and delete buttons, cmdEditW, cmdDelW or the song fields.
        /// Those keep whatever state other code gives them.
        /// </summary>
        private void CaricaLockState()
	{
		// Keeps the checkbox in step with the stored value when this runs from anywhere other than
		// chkLock_Checked.
		this.chkLock.IsChecked = Properties.Settings.Default.Lock;
		if (Properties.Settings.Default.Lock)
		{
			this.txtDettagliMasterizzazione.IsEnabled = false;
			this.txtWiki.IsEnabled = false;
			this.txtLocazione.IsEnabled = false;
			this.txtDescrizioneLocation.IsEnabled = false;
			this.chkIncomplete.IsEnabled = false;
			this.cmdAddL.IsEnabled = false;
			this.cmdDeleteL.IsEnabled = false;
			this.cmdSave.IsEnabled = false;
			this.txtTrama.IsEnabled = false;
			this.txtStartRun.IsEnabled = false;
			this.txtEndRun.IsEnabled = false;
			this.lstStudio.IsEnabled = false;
			this.lstDirector.IsEnabled = false;
			this.cmbDirector.IsEnabled = false;
			this.cmbStudio.IsEnabled = false;
			this.cmdDAdd.IsEnabled = false;
			this.cmdDDel.IsEnabled = false;
			this.cmdSAdd.IsEnabled = false;
			this.cmdSDel.IsEnabled = false;
			this.chkDBChange.IsEnabled = false;
			this.chkDBChangeD.IsEnabled = false;
			this.chkDBChangeS.IsEnabled = false;
			this.txtTitoloAnime.IsEnabled = false;
			this.txtPuntateTotali.IsEnabled = false;
			this.txtEpDuration.IsEnabled = false;
			this.txtDimensioni.IsEnabled = false;
			this.cmdMenoEp.IsEnabled = false;
			this.cmdPiuEp.IsEnabled = false;
			this.cmdCalc.IsEnabled = false;
			this.chkOngoing.IsEnabled = false;
			this.cmbSequel.IsEnabled = false;
			this.cmbGenere.IsEnabled = false;
			this.lstGeneri.IsEnabled = false;
			this.cmdAdd.IsEnabled = false;
			this.cmdDel.IsEnabled = false;
			this.txtIRCChannel.IsEnabled = false;
			this.txtTeamName.IsEnabled = false;
			this.txtURLWebsite.IsEnabled = false;
			this.cmbIRCServer.IsEnabled = false;
			this.cmdAddFan.IsEnabled = false;
			this.treeLocation.IsEnabled = false;
			this.lstFansubbers.IsEnabled = false;
			this.lstSongs.IsEnabled = false;
			this.cmdAddSongs.IsEnabled = false;
			this.cmdEdit.IsEnabled = false;
			this.cmdDelete.IsEnabled = false;
			this.cmdAddW.IsEnabled = false;
			this.cmdEditW.IsEnabled = false;
			this.cmdDelW.IsEnabled = false;
			this.cmdEditFan.IsEnabled = false;
			this.cmdDelFan.IsEnabled = false;
			this.txtSongType.IsEnabled = false;
			this.txtSTitle.IsEnabled = false;
			this.cmbSinger.IsEnabled = false;
			this.txtRating.IsEnabled = false;
			this.cmbDemographic.IsEnabled = false;
			this.cmdAddAnime.IsEnabled = false;
			this.chkAddDemo.IsEnabled = false;
			this.txtURLWebsite.IsEnabled = false;
			this.txtURLDescription.IsEnabled = false;
			this.lstWebsites.IsEnabled = false;
			this.cmdReset.IsEnabled = false;
			// Resets these selections so no entry stays selected in a list while it is disabled.
			this.lstSongs.SelectedIndex = -1;
			this.lstStudio.SelectedIndex = -1;
			this.lstDirector.SelectedIndex = -1;
			this.treeLocation.SelectedIndex = -1;
			this.lstWebsites.SelectedIndex = -1;
            cmdChangeImage.IsEnabled = false;
		}
		else
		{
			// A null or empty SelectedAnime means no anime is open, so the buttons that act on the
			// current anime are left as they were.
			if (!string.IsNullOrEmpty(this.SelectedAnime))
			{
				this.treeLocation.IsEnabled = true;
				this.lstFansubbers.IsEnabled = true;
				this.cmdAddL.IsEnabled = true;
				this.cmdAddFan.IsEnabled = true;
				this.cmdAddW.IsEnabled = true;
				this.cmdAddSongs.IsEnabled = true;
				this.cmdEdit.IsEnabled = true;
				this.cmdDelete.IsEnabled = true;
                this.cmdChangeImage.IsEnabled = true;
			}
			// lstFansubbers is not cleared when locking, so a row selected before locking enables
			// its edit/delete buttons again here.
			if (this.lstFansubbers.SelectedIndex != -1)
			{
				this.cmdEditFan.IsEnabled = true;
				this.cmdDelFan.IsEnabled = true;
			}
			this.txtURLWebsite.IsEnabled = true;
			this.txtURLDescription.IsEnabled = true;
			this.lstWebsites.IsEnabled = true;
			this.txtRating.IsEnabled = true;
			this.chkAddDemo.IsEnabled = true;
			this.cmbDemographic.IsEnabled = true;
			this.chkIncomplete.IsEnabled = true;
			this.cmdAddAnime.IsEnabled = true;
			this.txtIRCChannel.IsEnabled = true;
			this.txtTeamName.IsEnabled = true;
			this.txtURLWebsite.IsEnabled = true;
			this.cmbIRCServer.IsEnabled = true;
			this.txtDettagliMasterizzazione.IsEnabled = true;
			this.txtWiki.IsEnabled = true;
			this.txtLocazione.IsEnabled = true;
			this.txtDescrizioneLocation.IsEnabled = true;
			this.txtTrama.IsEnabled = true;
			this.txtStartRun.IsEnabled = true;
			this.txtEndRun.IsEnabled = true;
			this.lstStudio.IsEnabled = true;
			this.lstDirector.IsEnabled = true;
			this.cmbDirector.IsEnabled = true;
			this.cmbStudio.IsEnabled = true;
			this.chkDBChange.IsEnabled = true;
			this.chkDBChangeD.IsEnabled = true;
			this.chkDBChangeS.IsEnabled = true;
			this.txtTitoloAnime.IsEnabled = true;
			this.txtPuntateTotali.IsEnabled = true;
			this.lstSongs.IsEnabled = true;
			this.txtEpDuration.IsEnabled = true;
			this.txtDimensioni.IsEnabled = true;
			this.cmdMenoEp.IsEnabled = true;
			this.cmdPiuEp.IsEnabled = true;
			this.cmdCalc.IsEnabled = true;
			this.chkOngoing.IsEnabled = true;
			this.cmbSequel.IsEnabled = true;
			this.cmbGenere.IsEnabled = true;
			this.lstGeneri.IsEnabled = true;
			this.cmdReset.IsEnabled = true;
		}
	}
        /// <summary>
        /// Saves the checkbox state first, then reapplies it, because CaricaLockState reads the
        /// setting and not the checkbox. IsChecked.Value throws if IsChecked is null.
        /// </summary>
        private void chkLock_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            Functions.CambiaSetting("Lock", this.chkLock.IsChecked.Value);
            this.CaricaLockState();
        }

        /// <summary>
        /// Saves the ordering preference, then reloads the anime list. Of the seventeen LoadAnime
        /// flags, only the last is true.
        /// </summary>
        private void radID_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            Functions.CambiaSetting("IDOrder", true);
            this.LoadAnime(false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);
        }
        private void radTitle_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            Functions.CambiaSetting("IDOrder", false);
            this.LoadAnime(false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);
        }
        /// <summary>
        /// Refreshes the open anime's details so the new tooltip setting takes effect at once.
        /// </summary>
        private void chkTooltip_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            Functions.CambiaSetting("MainTooltip", this.chkTooltip.IsChecked.Value);
            this.AggiornaDettagli(this.SelectedAnime);
        }
        /// <summary>
        /// Only saves the setting. Nothing on screen is refreshed.
        /// </summary>
        private void chkUpdateCheck_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            Functions.CambiaSetting("UpdateCheck", this.chkUpdateCheck.IsChecked.Value);
        }
        /// <summary>
        /// Makes the vision at SelectedVisione the anime's current vision by storing its ID in
        /// CurrentVisione and submitting through App.DB. SelectedVisione must be a valid index.
        /// </summary>
        private void AggiornaCurrentVisioneDB()
        {
            Anime ris = App.Animes.Search(SelectedAnime);
            ris.CurrentVisione = CurrentVisions[SelectedVisione].IDVisione;
            App.DB.SubmitChanges();
        }
        /// <summary>
        /// With Indirizzo null, the vision at index Posizione is shown, which must lie between 0
        /// and Count-1. Otherwise the vision with that ID is looked up, its index is found with
        /// CercaVisione and it is marked as scheduled. When the anime has no visions, the panel is
        /// set to its empty state.
        /// </summary>
        public void ActivateVisione(Anime ris, int? Indirizzo, int Posizione)
        {
            // AsOrdered keeps the source order, so indexes match the order of ris.Anime_Visionis.
            // Navigation by SelectedVisione ± 1 depends on that.
            this.CurrentVisions = (from vis in ris.Anime_Visionis
                                   select vis).AsParallel().AsOrdered().ToArray();
            if (this.CurrentVisions.Count() > 0)
            {
                Anime_Visioni corrente;
                if (!Indirizzo.HasValue)
                {
                    corrente = this.CurrentVisions[Posizione];
                    // SelectedVisione is assigned before IsChecked changes, so any Checked or
                    // Unchecked handler that reads it sees the vision now shown.
                    this.SelectedVisione = Posizione;
                    // The box is checked only when the anime's CurrentVisione holds this vision's
                    // ID.
                    if (ris.CurrentVisione == corrente.IDVisione && ris.CurrentVisione != null)
                    {
                        this.chkScheduled.IsChecked = true;
                    }
                    else
                    {
                        this.chkScheduled.IsChecked = false;
                    }
                }
                else
                {
                    corrente = App.Visioni.Search(ris, Indirizzo.Value);
                    this.SelectedVisione = this.CercaVisione(corrente);
                    this.chkScheduled.IsChecked = true;
                }
                // For example, a vision titled "First" with 3 episodes of a 12-episode anime reads
                // "First Vision (3 on 12)".
                this.lblCurrent.Text = corrente.Titolo + " Vision (" + corrente.Anime_Visioni_Puntates.Count + " on " + ris.PuntateTotali + ")";
                // With no episodes the statistic is blank. A complete vision measures from the
                // first to the last episode date. An unfinished one measures from the first date
                // to now.
                if (corrente.Anime_Visioni_Puntates.Count == 0)
                {
                    this.txtVisionStatistic.Text = "";
                }
                else if (corrente.Anime_Visioni_Puntates.Count == corrente.Anime.PuntateTotali)
                {
                    // Example: 12 episodes whose dates span 4.5 days give "4 days and 12 hours.
                    // (2.6667 episode each day)", since 12 / 4.5 = 2.6667.
                    TimeSpan visZone = corrente.Anime_Visioni_Puntates.Max(a => a.Data) - corrente.Anime_Visioni_Puntates.Min(a => a.Data);
                    double visZoneDays = visZone.TotalDays;
                    // At one day or less, the episode count itself is shown as the daily rate.
                    // Dividing by a zero span would give Infinity, and dividing by a short one
                    // would give more episodes per day than were watched. Example: 12 over 0.5
                    // days would read 24, while this branch shows "12.0000".
                    if (visZoneDays > 1.0)
                    {
                        this.txtVisionStatistic.Text = visZone.Days.ToString() + " days and " + visZone.Hours.ToString() + " hours. (" + (corrente.Anime_Visioni_Puntates.Count / visZoneDays).ToString("F4") + " episode each day)";
                    }
                    else
                    {
                        this.txtVisionStatistic.Text = visZone.Days.ToString() + " days and " + visZone.Hours.ToString() + " hours. (" + corrente.Anime_Visioni_Puntates.Count.ToString("F4") + " episode each day)";
                    }
                }
                else
                {
                    // Example: 3 episodes, the first watched 6 days ago, give a rate of 0.5000.
                    // Days and Hours are the whole parts of the span.
                    TimeSpan visZone = DateTime.Now - corrente.Anime_Visioni_Puntates.Min(a => a.Data);
                    double visZoneDays = visZone.TotalDays;
                    this.txtVisionStatistic.Text = visZone.Days.ToString() + " days and " + visZone.Hours.ToString() + " hours. (" + (corrente.Anime_Visioni_Puntates.Count / visZoneDays).ToString("F4") + " episode each day)";
                }
                // One context menu and one double-click handler are shared by every item. The menu
                // actions therefore read lstPuntate.SelectedItem rather than the item that was
                // clicked.
                ListBoxItem ultimo = null;
                MenuItem mi = new MenuItem();
                mi.Header = "Modify...";
                mi.Click += this.mi_Click;
                MenuItem miReport = new MenuItem();
                miReport.Header = "Generate Report...";
                miReport.Click += this.ReportDateViewed;
                ContextMenu cm = new ContextMenu();
                cm.Items.Add(mi);
                cm.Items.Add(miReport);
                MouseButtonEventHandler handler = new MouseButtonEventHandler(this.PuntataEditClick);
                List<ListBoxItem> Items = new List<ListBoxItem>();
                foreach (Anime_Visioni_Puntate vis in corrente.Anime_Visioni_Puntates)
                {
                    ultimo = new ListBoxItem();
                    // The "ID - date" text is parsed back by mi_Click, PuntataEditClick and
                    // ReportDateViewed, which expect the number, one space, then '-'. Changing
                    // this format breaks them.
                    ultimo.Content = vis.IDPuntata.ToString() + " - " + vis.Data.ToString();
                    ultimo.MouseDoubleClick += handler;
                    ultimo.ContextMenu = cm;
                    Items.Add(ultimo);
                }
                this.lstPuntate.ItemsSource = Items;
                // ultimo holds the last item built, so the list scrolls to the latest episode.
                this.lstPuntate.ScrollIntoView(ultimo);
                // Runs after SelectedVisione and CurrentVisions are set, because the button states
                // are derived from both.
                this.ControllaStatoNavigazione();
                this.cmdEditVision.IsEnabled = true;
                this.cmdDeleteVision.IsEnabled = true;
                this.chkScheduled.IsEnabled = true;
                return;
            }
            // With no visions, the -1 index makes ControllaStatoNavigazione disable all navigation
            // and episode buttons, and the controls that need a vision are disabled.
            this.chkScheduled.IsEnabled = false;
            this.cmdDeleteVision.IsEnabled = false;
            this.cmdEditVision.IsEnabled = false;
            this.SelectedVisione = -1;
            this.ControllaStatoNavigazione();
            this.lblCurrent.Text = "No Vision!!!";
            this.txtVisionStatistic.Text = "No Vision Active!!!";
            this.lstPuntate.ItemsSource = null;
        }
        /// <summary>
        /// Builds a DateViewed report from the selected episode's date up to the day after now. It
        /// needs a selected item, since SelectedItem is cast and used without a check.
        /// </summary>
        private void ReportDateViewed(object sender, System.Windows.RoutedEventArgs e)
        {
            ListBoxItem selezione = (ListBoxItem)this.lstPuntate.SelectedItem;
            Report DateReport = new Report();
            DateReport.Tipo = ReportType.DateViewed;
            string data = selezione.Content.ToString();
            // For "5 - <date>", IndexOf gives 2 and the first 3 characters are removed, leaving "
            // <date>" to parse. In the format string, '/' is replaced by the current culture's
            // date separator.
            DateReport.Param1 = Functions.ParseDateTime(data.Remove(0, data.IndexOf("-") + 1)).ToString("dd/MM/yyyy HH.mm.ss");
            // The end bound is one day ahead of now, so the range reaches past the present moment.
            DateReport.Param2 = DateTime.Now.AddDays(1.0).ToString("dd/MM/yyyy HH.mm.ss");
            this.PublishReport(DateReport, App.AppPath + "Reports\\report.html");
        }
        private void mi_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ListBoxItem selezione = (ListBoxItem)this.lstPuntate.SelectedItem;
            // The episode number is the text before the first '-', minus the space. For "5 -
            // <date>", IndexOf gives 2 and Substring(0, 1) is "5". For "12 - <date>" it is "12".
            int puntata = System.Convert.ToInt32(selezione.Content.ToString().Substring(0, selezione.Content.ToString().IndexOf('-') - 1).Trim());
            this.EditEpisode(puntata);
        }
        /// <summary>
        /// Looks up the anime, the vision at SelectedVisione and the episode with this ID. It
        /// reuses the vision dialog to edit the date, prefilled with the current one. On confirm it
        /// parses the text, stores the new date and redraws the same vision.
        /// </summary>
        private void EditEpisode(int ID)
        {
            Anime AnimeCorrente = App.Animes.Search(SelectedAnime);
            Anime_Visioni Visione = App.Visioni.Search(AnimeCorrente, this.CurrentVisions[this.SelectedVisione].IDVisione);
            Anime_Visioni_Puntate Puntata = App.Visioni.SearchEpisode(Visione, ID);
            frmAddEditVision frmAddVisione = new frmAddEditVision();
            frmAddVisione.Icon = App.icona;
            frmAddVisione.Title = "Edit Date";
            frmAddVisione.lblTitoloVisione.Content = "Date";
            frmAddVisione.txtTitoloVisione.Text = Puntata.Data.ToString();
            frmAddVisione.ShowDialog();
            if (frmAddVisione.Action)
            {
                App.Visioni.UpdateVisionEpisode(Puntata, Functions.ParseDateTime(frmAddVisione.txtTitoloVisione.Text));
                this.ActivateVisione(AnimeCorrente, null, this.SelectedVisione);
            }
        }
        /// <summary>
        /// Next is enabled unless the last vision is shown, and Prev unless the first is shown. For
        /// example, with 3 visions at index 2, Next is off and Prev is on. Plus is enabled while
        /// fewer episodes are recorded than the anime's total, and Minus while any are recorded.
        /// </summary>
        private void ControllaStatoNavigazione()
        {
            if (this.SelectedVisione != -1)
            {
                if (this.SelectedVisione < this.CurrentVisions.Count() - 1)
                {
                    this.cmdNextVisione.IsEnabled = true;
                }
                else
                {
                    this.cmdNextVisione.IsEnabled = false;
                }
                if (this.SelectedVisione > 0)
                {
                    this.cmdPrevVisione.IsEnabled = true;
                }
                else
                {
                    this.cmdPrevVisione.IsEnabled = false;
                }
                if (this.CurrentVisions[this.SelectedVisione].Anime_Visioni_Puntates.Count < App.Animes.Search(this.SelectedAnime).PuntateTotali)
                {
                    this.cmdpiu.IsEnabled = true;
                }
                else
                {
                    this.cmdpiu.IsEnabled = false;
                }
                if (this.CurrentVisions[this.SelectedVisione].Anime_Visioni_Puntates.Count > 0)
                {
                    this.cmdMeno.IsEnabled = true;
                    return;
                }
                this.cmdMeno.IsEnabled = false;
                return;
            }
            else
            {
                this.cmdpiu.IsEnabled = false;
                this.cmdMeno.IsEnabled = false;
                this.cmdPrevVisione.IsEnabled = false;
                this.cmdNextVisione.IsEnabled = false;
            }
        }
        /// <summary>
        /// Walks CurrentVisions comparing with ==, and returns the first matching index or -1. A -1
        /// result leaves SelectedVisione at -1, so navigation turns off.
        /// </summary>
        private int CercaVisione(Anime_Visioni r)
        {
            int i = 0;
            while (i < this.CurrentVisions.Count())
            {
                if (this.CurrentVisions[i] == r)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }
        /// <summary>
        /// Double-click on an episode item: sender is the item itself, parsed the same way as in
        /// mi_Click.
        /// </summary>
        private void PuntataEditClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem selezione = (ListBoxItem)sender;
            int puntata = System.Convert.ToInt32(selezione.Content.ToString().Substring(0, selezione.Content.ToString().IndexOf('-') - 1).Trim());
            this.EditEpisode(puntata);
        }
        /// <summary>
        /// No bounds check here. ControllaStatoNavigazione keeps Prev disabled at index 0, so -1 is
        /// never passed.
        /// </summary>
        private void cmdPrevVisione_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var ris = App.Animes.Search(SelectedAnime);
            this.ActivateVisione(ris, null, SelectedVisione - 1);
        }
        /// <summary>
        /// Next is disabled on the last vision, which keeps the index within CurrentVisions.
        /// </summary>
        private void cmdNextVisione_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var ris = App.Animes.Search(SelectedAnime);
            this.ActivateVisione(ris, null, SelectedVisione + 1);
        }
        /// <summary>
        /// Deletes the episode with the highest ID, not necessarily the latest date. Max throws on
        /// an empty set, which the Minus button state prevents by being off at zero episodes.
        /// </summary>
        private void cmdMeno_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Anime AnimeCorrente = App.Animes.Search(SelectedAnime);
            Anime_Visioni Visione = App.Visioni.Search(AnimeCorrente, this.CurrentVisions[SelectedVisione].IDVisione);
            App.Visioni.DeleteEpisode(Visione, Visione.Anime_Visioni_Puntates.Max(a => a.IDPuntata));
            ReloadVisioniPiuMeno(AnimeCorrente, Visione);
        }
        /// <summary>
        /// Reloads the anime list, setting the eleventh LoadAnime flag too when the changed vision
        /// is the anime's current one. It then reopens the anime and shows the same vision index
        /// again so the episode change is visible.
        /// </summary>
        public void ReloadVisioniPiuMeno(Anime ris, Anime_Visioni visione)
        {
            if (visione.IDVisione == ris.CurrentVisione && ris.CurrentVisione != null)
            {
                App.frmBase.LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
            }
            else
            {
                App.frmBase.LoadAnime(false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);
            }
            if (this.SelectedAnime != null)
            {
                this.ApriAnime(this.SelectedAnime);
                this.ActivateVisione(App.Animes.Search(this.SelectedAnime), null, this.SelectedVisione);
            }
        }
        private void cmdpiu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Anime AnimeCorrente = App.Animes.Search(SelectedAnime);
            Anime_Visioni Visione = App.Visioni.Search(AnimeCorrente, this.CurrentVisions[SelectedVisione].IDVisione);
            // The next episode ID is the highest plus one, or 1 when there are none. For example,
            // IDs 1 to 4 give 5. Gaps left by earlier deletions are not refilled.
            App.Visioni.AddEpisode(Visione, (Visione.Anime_Visioni_Puntates.Count > 0) ? Visione.Anime_Visioni_Puntates.Max(a => a.IDPuntata) + 1 : 1);
            this.ReloadVisioniPiuMeno(AnimeCorrente, Visione);
        }
        /// <summary>
        /// After confirmation it deletes the selected vision and keeps CurrentVisione valid, then
        /// submits and refreshes the details and the list.
        /// </summary>
        private void cmdDeleteVision_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this vision? The action is PERMANENT.", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Anime AnimeCorrente = App.Animes.Search(this.SelectedAnime);
                Anime_Visioni Visione = App.Visioni.Search(AnimeCorrente, this.CurrentVisions[this.SelectedVisione].IDVisione);
                App.Visioni.Delete(Visione);
                if (AnimeCorrente.Anime_Visionis.Count > 0)
                {
                    // If the deleted vision was not current, CurrentVisione is kept. If it was
                    // current, the first remaining vision becomes current. For example, deleting
                    // current vision 7 from {3, 7} makes 3 current.
                    AnimeCorrente.CurrentVisione = AnimeCorrente.Anime_Visionis.Any(v => v.IDVisione == AnimeCorrente.CurrentVisione) ? AnimeCorrente.CurrentVisione : AnimeCorrente.Anime_Visionis.First().IDVisione;
                }
                else
                {
                    // With no visions left, the anime has no current vision.
                    AnimeCorrente.CurrentVisione = null;
                }
                App.DB.SubmitChanges();
                this.AggiornaDettagli(this.SelectedAnime);
                this.LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
            }
        }
        /// <summary>
        /// Edits the title of the vision at SelectedVisione through the same dialog. On confirm it
        /// saves the title and redraws the same vision.
        /// </summary>
        private void cmdEditVision_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            frmAddEditVision frmAddVisione = new frmAddEditVision();
            frmAddVisione.Icon = App.icona;
            frmAddVisione.Title = "Edit Vision";
            frmAddVisione.cmdEditAdd.Content = "Edit";
            frmAddVisione.txtTitoloVisione.Text = this.CurrentVisions[this.SelectedVisione].Titolo;
            frmAddVisione.ShowDialog();
            if (frmAddVisione.Action)
            {
                Anime AnimeCorrente = App.Animes.Search(SelectedAnime);
                Anime_Visioni Visione = App.Visioni.Search(AnimeCorrente, this.CurrentVisions[SelectedVisione].IDVisione);
                Visione.Titolo = frmAddVisione.txtTitoloVisione.Text;
                App.DB.SubmitChanges();
                this.ActivateVisione(AnimeCorrente, null, this.SelectedVisione);
            }
        }
        private void cmdAddVisione_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            frmAddEditVision frmAddVisione = new frmAddEditVision();
            frmAddVisione.Icon = App.icona;
            frmAddVisione.Title = "Add Vision";
            frmAddVisione.cmdEditAdd.Content = "Add";
            Anime AnimeCorrente = App.Animes.Search(SelectedAnime);
            string title;
            // The proposed title follows the number of existing visions: 0 gives "First" and 4
            // gives "Fifth". Five or more give "Normal".
            switch (AnimeCorrente.Anime_Visionis.Count)
            {
                case 0:
                    title = "First";
                    break;
                case 1:
                    title = "Second";
                    break;
                case 2:
                    title = "Third";
                    break;
                case 3:
                    title = "Fourth";
                    break;
                case 4:
                    title = "Fifth";
                    break;
                default:
                    title = "Normal";
                    break;
            }
            frmAddVisione.txtTitoloVisione.Text = title;
            frmAddVisione.ShowDialog();
            if (frmAddVisione.Action)
            {
                AnimeCorrente = App.Animes.Search(SelectedAnime);
                // start is true only when the anime has no current vision yet, and is passed to
                // App.Visioni.Add as its third argument.
                bool start = AnimeCorrente.CurrentVisione == null;
                App.Visioni.Add(AnimeCorrente, frmAddVisione.txtTitoloVisione.Text, start);
                this.LoadAnime(false, false, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
                // The count taken before ActivateVisione rebuilds CurrentVisions equals the new
                // vision's index when the new vision appears last. For example, 2 visions before
                // adding give index 2, the third vision.
                this.ActivateVisione(AnimeCorrente, null, this.CurrentVisions.Count());
            }
        }
        /// <summary>
        /// Makes the shown vision current only when it is not already. Setting IsChecked for an
        /// already current vision therefore writes nothing and does not reload the scheduler.
        /// </summary>
        private void chkScheduled_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            int? schedulata = App.Animes.Search(SelectedAnime).CurrentVisione;
            if (schedulata != CurrentVisions[SelectedVisione].IDVisione)
            {
                this.AggiornaCurrentVisioneDB();
                App.frmSchedule.CaricaScheduler(true, true);
                this.LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
            }
        }
        /// <summary>
        /// Unchecking the current vision is undone by checking it again. The current vision can
        /// only be changed by checking another one.
        /// </summary>
        private void chkScheduled_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            int? schedulata = App.Animes.Search(SelectedAnime).CurrentVisione;
            if (schedulata == CurrentVisions[SelectedVisione].IDVisione)
            {
                this.chkScheduled.IsChecked = true;
            }
        }
    }
}
