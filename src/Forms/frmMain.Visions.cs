using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AnimeVision.Generic;

namespace AnimeVision.Forms
{
    public partial class frmMain : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        private void CaricaLockState()
	{
		this.chkLock.IsChecked = new bool?(global::AnimeVision.Properties.Settings.Default.Lock);
		bool lock_ = global::AnimeVision.Properties.Settings.Default.Lock;
		if (lock_)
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
			this.lstSongs.SelectedIndex = -1;
			this.lstStudio.SelectedIndex = -1;
			this.lstDirector.SelectedIndex = -1;
			this.treeLocation.SelectedIndex = -1;
			this.lstWebsites.SelectedIndex = -1;
            cmdChangeImage.IsEnabled = false;
		}
		else
		{
			bool flag = !string.IsNullOrEmpty(this.SelectedAnime);
			if (flag)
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
			bool flag2 = this.lstFansubbers.SelectedIndex != -1;
			if (flag2)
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
        private void chkLock_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            AnimeVision.Generic.Functions.CambiaSetting("Lock", this.chkLock.IsChecked.Value);
            this.CaricaLockState();
        }

        private void radID_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            AnimeVision.Generic.Functions.CambiaSetting("IDOrder", true);
            this.LoadAnime(false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);
        }
        private void radTitle_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            AnimeVision.Generic.Functions.CambiaSetting("IDOrder", false);
            this.LoadAnime(false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);
        }
        private void chkTooltip_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            AnimeVision.Generic.Functions.CambiaSetting("MainTooltip", this.chkTooltip.IsChecked.Value);
            this.AggiornaDettagli(this.SelectedAnime);
        }
        private void chkUpdateCheck_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            AnimeVision.Generic.Functions.CambiaSetting("UpdateCheck", this.chkUpdateCheck.IsChecked.Value);
        }
        private void AggiornaCurrentVisioneDB()
        {
            Anime ris = AnimeVision.App.Animes.Search(SelectedAnime);
            ris.CurrentVisione = CurrentVisions[SelectedVisione].IDVisione;
            AnimeVision.App.DB.SubmitChanges();
        }
        public void ActivateVisione(Anime ris, int? Indirizzo, int Posizione)
        {
            this.CurrentVisions = (from vis in ris.Anime_Visionis
                                   select vis).AsParallel().ToArray();
            if (this.CurrentVisions.Count() > 0)
            {
                Anime_Visioni corrente;
                if (!Indirizzo.HasValue)
                {
                    corrente = this.CurrentVisions[Posizione];
                    this.SelectedVisione = Posizione;
                    if (ris.CurrentVisione == corrente.IDVisione && ris.CurrentVisione != null)
                    {
                        this.chkScheduled.IsChecked = new bool?(true);
                    }
                    else
                    {
                        this.chkScheduled.IsChecked = new bool?(false);
                    }
                }
                else
                {
                    corrente = AnimeVision.App.Visioni.Search(ris, Indirizzo.Value);
                    this.SelectedVisione = this.CercaVisione(corrente);
                    this.chkScheduled.IsChecked = new bool?(true);
                }
                this.lblCurrent.Text = string.Concat(new object[]
                {
                    corrente.Titolo,
                    " Vision (",
                    corrente.Anime_Visioni_Puntates.Count<Anime_Visioni_Puntate>(),
                    " on ",
                    ris.PuntateTotali,
                    ")"
                });
                if (corrente.Anime_Visioni_Puntates.Count<Anime_Visioni_Puntate>() == 0)
                {
                    this.txtVisionStatistic.Text = "";
                }
                else if (corrente.Anime_Visioni_Puntates.Count<Anime_Visioni_Puntate>() == corrente.Anime.PuntateTotali)
                {
                    TimeSpan visZone = (from a in corrente.Anime_Visioni_Puntates
                                        select a.Data).Max<System.DateTime>() - (from a in corrente.Anime_Visioni_Puntates
                                                                       select a.Data).Min<System.DateTime>();
                    double visZoneDays = visZone.TotalDays;
                    if (visZoneDays > 1.0)
                    {
                        this.txtVisionStatistic.Text = string.Concat(new string[]
                        {
                            visZone.Days.ToString(),
                            " days and ",
                            visZone.Hours.ToString(),
                            " hours. (",
                            (corrente.Anime_Visioni_Puntates.Count / visZoneDays).ToString("F4"),
                            " episode each day)"
                        });
                    }
                    else
                    {
                        this.txtVisionStatistic.Text = string.Concat(new string[]
                        {
                            visZone.Days.ToString(),
                            " days and ",
                            visZone.Hours.ToString(),
                            " hours. (",
                            corrente.Anime_Visioni_Puntates.Count.ToString("F4"),
                            " episode each day)"
                        });
                    }
                }
                else
                {
                    TimeSpan visZone = DateTime.Now - (from a in corrente.Anime_Visioni_Puntates
                                             select a.Data).Min<System.DateTime>();
                    double visZoneDays = visZone.TotalDays;
                    this.txtVisionStatistic.Text = string.Concat(new string[]
                    {
                        visZone.Days.ToString(),
                        " days and ",
                        visZone.Hours.ToString(),
                        " hours. (",
                        (corrente.Anime_Visioni_Puntates.Count / visZoneDays).ToString("F4"),
                        " episode each day)"
                    });
                }
                ListBoxItem ultimo = null;
                RoutedEventHandler r = new RoutedEventHandler(this.mi_Click);
                MenuItem mi = new MenuItem();
                mi.Header = "Modify...";
                mi.Click += r;
                MenuItem vi = new MenuItem();
                vi.Header = "Generate Report...";
                vi.Click += this.ReportDateViewed;
                ContextMenu cm = new ContextMenu();
                cm.Items.Add(mi);
                cm.Items.Add(vi);
                MouseButtonEventHandler handler = new MouseButtonEventHandler(this.PuntataEditClick);
                List<ListBoxItem> Items = new List<ListBoxItem>();
                foreach (Anime_Visioni_Puntate vis in corrente.Anime_Visioni_Puntates)
                {
                    ultimo = new ListBoxItem();
                    ultimo.Content = vis.IDPuntata.ToString() + " - " + vis.Data.ToString();
                    ultimo.MouseDoubleClick += handler;
                    ultimo.ContextMenu = cm;
                    Items.Add(ultimo);
                }
                this.lstPuntate.ItemsSource = Items;
                this.lstPuntate.ScrollIntoView(ultimo);
                this.ControllaStatoNavigazione();
                this.cmdEditVision.IsEnabled = true;
                this.cmdDeleteVision.IsEnabled = true;
                this.chkScheduled.IsEnabled = true;
                return;
            }
            this.chkScheduled.IsEnabled = false;
            this.cmdDeleteVision.IsEnabled = false;
            this.cmdEditVision.IsEnabled = false;
            this.SelectedVisione = -1;
            this.ControllaStatoNavigazione();
            this.lblCurrent.Text = "No Vision!!!";
            this.txtVisionStatistic.Text = "No Vision Active!!!";
            this.lstPuntate.ItemsSource = null;
        }
        private void ReportDateViewed(object sender, System.Windows.RoutedEventArgs e)
        {
            ListBoxItem selezione = (ListBoxItem)this.lstPuntate.SelectedItem;
            Report PeopleReport = new Report();
            PeopleReport.Tipo = ReportType.DateViewed;
            string data = selezione.Content.ToString();
            PeopleReport.Param1 = Functions.ParseDateTime(data.Remove(0, data.IndexOf("-") + 1)).ToString("dd/MM/yyyy HH.mm.ss");
            PeopleReport.Param2 = DateTime.Now.AddDays(1.0).ToString("dd/MM/yyyy HH.mm.ss");
            this.PublishReport(PeopleReport, AnimeVision.App.AppPath + "Reports\\report.html");
        }
        private void mi_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ListBoxItem selezione = (ListBoxItem)this.lstPuntate.SelectedItem;
            int num = System.Convert.ToInt32(selezione.Content.ToString().Substring(0, selezione.Content.ToString().IndexOf('-') - 1).Trim());
            this.EditEpisode(num);
        }
        private void EditEpisode(int ID)
        {
            Anime AnimeCorrente = AnimeVision.App.Animes.Search(SelectedAnime);
            Anime_Visioni Visione = AnimeVision.App.Visioni.Search(AnimeCorrente, this.CurrentVisions[this.SelectedVisione].IDVisione);
            Anime_Visioni_Puntate Puntata = AnimeVision.App.Visioni.SearchEpisode(Visione, ID);
            frmAddEditVision frmAddVisione = new frmAddEditVision();
            frmAddVisione.Icon = AnimeVision.App.icona;
            frmAddVisione.Title = "Edit Date";
            frmAddVisione.lblTitoloVisione.Content = "Date";
            frmAddVisione.txtTitoloVisione.Text = Puntata.Data.ToString();
            frmAddVisione.ShowDialog();
            if (frmAddVisione.Action)
            {
                AnimeVision.App.Visioni.UpdateVisionEpisode(Puntata, AnimeVision.Generic.Functions.ParseDateTime(frmAddVisione.txtTitoloVisione.Text));
                this.ActivateVisione(AnimeCorrente, null, this.SelectedVisione);
            }
        }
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
                if (this.CurrentVisions[this.SelectedVisione].Anime_Visioni_Puntates.Count < AnimeVision.App.Animes.Search(this.SelectedAnime).PuntateTotali)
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
        private int CercaVisione(Anime_Visioni r)
        {
            int num = 0;
            int result;
            while (num < this.CurrentVisions.Count())
            {
                if (this.CurrentVisions[num] == r)
                {
                    result = num;
                    return result;
                }
                num++;
            }
            result = -1;
            return result;
        }
        private void PuntataEditClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem selezione = (ListBoxItem)sender;
            int num = System.Convert.ToInt32(selezione.Content.ToString().Substring(0, selezione.Content.ToString().IndexOf('-') - 1).Trim());
            this.EditEpisode(num);
        }
        private void cmdPrevVisione_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var ris = AnimeVision.App.Animes.Search(SelectedAnime);
            this.ActivateVisione(ris, null, SelectedVisione - 1);
        }
        private void cmdNextVisione_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var ris = AnimeVision.App.Animes.Search(SelectedAnime);
            this.ActivateVisione(ris, null, SelectedVisione + 1);
        }
        private void cmdMeno_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Anime AnimeCorrente = AnimeVision.App.Animes.Search(SelectedAnime);
            Anime_Visioni Visione = AnimeVision.App.Visioni.Search(AnimeCorrente, this.CurrentVisions[SelectedVisione].IDVisione);
            AnimeVision.App.Visioni.DeleteEpisode(Visione, Visione.Anime_Visioni_Puntates.Max((Anime_Visioni_Puntate a) => a.IDPuntata));
            ReloadVisioniPiuMeno(AnimeCorrente, Visione);
        }
        public void ReloadVisioniPiuMeno(Anime ris, Anime_Visioni visione)
        {
            if (visione.IDVisione == ris.CurrentVisione && ris.CurrentVisione != null)
            {
                AnimeVision.App.frmBase.LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
            }
            else
            {
                AnimeVision.App.frmBase.LoadAnime(false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, true);
            }
            if (this.SelectedAnime != null)
            {
                this.ApriAnime(this.SelectedAnime);
                this.ActivateVisione(AnimeVision.App.Animes.Search(this.SelectedAnime), null, this.SelectedVisione);
            }
        }
        private void cmdpiu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Anime AnimeCorrente = AnimeVision.App.Animes.Search(SelectedAnime);
            Anime_Visioni Visione = AnimeVision.App.Visioni.Search(AnimeCorrente, this.CurrentVisions[SelectedVisione].IDVisione);
            AnimeVision.App.Visioni.AddEpisode(Visione, (Visione.Anime_Visioni_Puntates.Count > 0) ? Visione.Anime_Visioni_Puntates.Max((Anime_Visioni_Puntate a) => a.IDPuntata) + 1 : 1);
            this.ReloadVisioniPiuMeno(AnimeCorrente, Visione);
        }
        private void cmdDeleteVision_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this vision? The action is PERMANENT.", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Anime AnimeCorrente = AnimeVision.App.Animes.Search(this.SelectedAnime);
                Anime_Visioni Visione = AnimeVision.App.Visioni.Search(AnimeCorrente, this.CurrentVisions[this.SelectedVisione].IDVisione);
                AnimeVision.App.Visioni.Delete(Visione);
                if (AnimeCorrente.Anime_Visionis.Count > 0)
                {
                    AnimeCorrente.CurrentVisione = AnimeCorrente.Anime_Visionis.Any(v => v.IDVisione == AnimeCorrente.CurrentVisione) ? AnimeCorrente.CurrentVisione : AnimeCorrente.Anime_Visionis.First().IDVisione;
                }
                else
                {
                    AnimeCorrente.CurrentVisione = null;
                }
                AnimeVision.App.DB.SubmitChanges();
                this.AggiornaDettagli(this.SelectedAnime);
                this.LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
            }
        }
        private void cmdEditVision_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            frmAddEditVision frmAddVisione = new frmAddEditVision();
            frmAddVisione.Icon = AnimeVision.App.icona;
            frmAddVisione.Title = "Edit Vision";
            frmAddVisione.cmdEditAdd.Content = "Edit";
            frmAddVisione.txtTitoloVisione.Text = this.CurrentVisions[this.SelectedVisione].Titolo;
            frmAddVisione.ShowDialog();
            if (frmAddVisione.Action)
            {
                Anime AnimeCorrente = AnimeVision.App.Animes.Search(SelectedAnime);
                Anime_Visioni Visione = AnimeVision.App.Visioni.Search(AnimeCorrente, this.CurrentVisions[SelectedVisione].IDVisione);
                Visione.Titolo = frmAddVisione.txtTitoloVisione.Text;
                AnimeVision.App.DB.SubmitChanges();
                this.ActivateVisione(AnimeCorrente, null, this.SelectedVisione);
            }
        }
        private void cmdAddVisione_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            frmAddEditVision frmAddVisione = new frmAddEditVision();
            frmAddVisione.Icon = AnimeVision.App.icona;
            frmAddVisione.Title = "Add Vision";
            frmAddVisione.cmdEditAdd.Content = "Add";
            Anime AnimeCorrente = AnimeVision.App.Animes.Search(SelectedAnime);
            int num = AnimeCorrente.Anime_Visionis.Count;
            string title;
            switch (num)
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
                AnimeCorrente = AnimeVision.App.Animes.Search(SelectedAnime);
                bool start;
                if (AnimeCorrente.CurrentVisione == null)
                {
                    start = true;
                }
                else
                {
                    start = false;
                }
                AnimeVision.App.Visioni.Add(AnimeCorrente, frmAddVisione.txtTitoloVisione.Text, start);
                this.LoadAnime(false, false, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
                this.ActivateVisione(AnimeCorrente, null, this.CurrentVisions.Count());
            }
        }
        private void chkScheduled_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            int? num = AnimeVision.App.Animes.Search(SelectedAnime).CurrentVisione;
            int iDVisione = CurrentVisions[SelectedVisione].IDVisione;
            if (!((num.GetValueOrDefault() == iDVisione) & num.HasValue))
            {
                this.AggiornaCurrentVisioneDB();
                AnimeVision.App.frmSchedule.CaricaScheduler(true, true);
                this.LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
            }
        }
        private void chkScheduled_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            int iDVisione = CurrentVisions[SelectedVisione].IDVisione;
            int? num = AnimeVision.App.Animes.Search(SelectedAnime).CurrentVisione;
            if (iDVisione == num.GetValueOrDefault() & num.HasValue)
            {
                this.chkScheduled.IsChecked = new bool?(true);
            }
        }
    }
}
