/*
 * Rebuilds the main window's four anime lists and the statistics window from the database.
 * LoadAnime loads every anime and applies the filter window's filters. It then sorts the result
 * and counts the episode rows in each anime's current viewing. Those counts split the anime into
 * finished, ongoing, in-progress and not-started groups. The boolean flags choose which combos,
 * statistics, text export, list refreshes and reselection run afterwards. PopolaList turns one
 * group into list items, each shaded by how recently its episodes were logged.
 */
namespace AnimeVision.Forms
{
  using AnimeVision.Generic;
    using AnimeVision.Properties;
    using ICSharpCode.SharpZipLib.Zip;
	using System;
	using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Linq;
  using System.IO;
  using System.Linq;
  using System.Linq.Expressions;
	using System.Net.NetworkInformation;
	using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Threading;

	public partial class frmMain : Window
	{
		public void LoadAnime(bool Export, bool AggiornaBaseStats, bool UpdateSequels, bool UpdateIRCServers, bool UpdateLocazioni, bool UpdateFanSubbers, bool UpdateSequelStats, bool UpdateDirectorStats, bool UpdateStudioStats, bool UpdateYearStats, bool UpdateScheduler, bool UpdateDemo, bool UpdateSingerStats, bool UpdateDemoStats, bool UpdateGenreStats, bool SelectAnAnimeOk, bool ReloadAnime)
		{
			List<Anime> AllAnime = (from a in App.DB.Animes select a).AsParallel().ToList();
			List<AppFilter> ANDFilters = App.frmFiltri.Filtri.FindAll(delegate(AppFilter a)
			{
				return a.AND;
			});
			List<AppFilter> ORFilters = App.frmFiltri.Filtri.FindAll(delegate(AppFilter a)
			{
				return !a.AND;
			});
			// The OR pass runs first, so the AND pass receives only what the OR pass returned.
			if (ORFilters.Count > 0)
			{
				AllAnime = Filtri.ApplyFilters(AllAnime, ORFilters, true);
			}
			if (ANDFilters.Count > 0)
			{
				AllAnime = Filtri.ApplyFilters(AllAnime, ANDFilters, false);
			}
			// Distinct removes duplicates before sorting, so each anime appears at most once in
			// the lists filled from this order.
			AllAnime = (from a in AllAnime.Distinct()
      select a).ToList();
      if (Properties.Settings.Default.IDOrder)
			{
				AllAnime = (from a in AllAnime
        orderby a.ID
             select a).ToList();
      }
			else
			{
				AllAnime = (from a in AllAnime
        orderby a.Titolo
					select a).ToList();
			}
			// For each anime, punt counts the episode rows of the viewing whose IDVisione equals
			// CurrentVisione; rows in other viewings are not counted.
			var conteggi = (from anime in AllAnime
			select new
			{
				punt = (from aniv in anime.Anime_Visionis
				from anivv in aniv.Anime_Visioni_Puntates
				where aniv.IDVisione == anime.CurrentVisione
				select anivv).Count(),
				anime = anime
			}).Distinct().AsParallel().ToList();
			// Example with PuntateTotali 12 and a non-ongoing anime: 12 rows goes to Vista, 5 rows
			// to Incorso, and 0 rows to DaVedere. Ongoing anime go to OnGoing whatever their
			// count. A non-ongoing anime with more rows than PuntateTotali lands in no group.
			List<Anime> Vista = (from a in conteggi
			where a.punt == a.anime.PuntateTotali && !a.anime.Ongoing
			select a.anime).AsParallel().ToList();
			List<Anime> OnGoing = (from a in conteggi
			where a.anime.Ongoing
			select a.anime).AsParallel().ToList();
			List<Anime> Incorso = (from a in conteggi
			where a.punt < a.anime.PuntateTotali && !a.anime.Ongoing && a.punt > 0
			select a.anime).AsParallel().ToList();
			List<Anime> DaVedere = (from a in conteggi
			where a.punt == 0 && !a.anime.Ongoing
			select a.anime).AsParallel().ToList();
			if (UpdateScheduler)
			{
				App.frmSchedule.CaricaScheduler(true, true);
			}
			if (UpdateDemo)
			{
				// "None" comes first, ahead of the demographic names.
				List<string> demografie = new List<string>();
				demografie.Add("None");
				ParallelQuery<string> nomi = (from d in App.DB.Demographics select d.Name).AsParallel();
				demografie.AddRange(nomi);
				this.cmbDemographic.ItemsSource = demografie;
			}
			if (UpdateSequels)
			{
				List<string> sequel = new List<string>();
				sequel.Add("None");
				ParallelQuery<string> titoli = (from a in App.DB.Animes select a.Titolo).AsParallel();
				sequel.AddRange(titoli);
				this.cmbSequel.ItemsSource = sequel;
			}
			if (UpdateIRCServers)
			{
				this.LoadIRCServer();
			}
			if (UpdateFanSubbers)
			{
				this.LoadFanSubbers();
			}
			if (UpdateLocazioni)
			{
				this.LoadLocazioni();
			}
			// When statistics are disabled, the tab is hidden and every statistics flag below is
			// ignored.
			if (Properties.Settings.Default.StatisticsEnable)
			{
				App.frmStats.tabStats.Visibility = Visibility.Visible;
				App.frmStats.lblDisable.Visibility = Visibility.Hidden;
				if (AggiornaBaseStats)
				{
					// Remaining episodes are the sum of PuntateTotali minus punt. For example,
					// anime with 12/5 and 24/24 give 7 + 0 = 7.
					App.frmStats.txtSPuntateRimanenti.Content = (from a in conteggi
					select a.anime.PuntateTotali - a.punt).Sum();
					App.frmStats.txtSPuntateViste.Content = (from a in conteggi
					select a.punt).Sum();
					// The count check keeps Min from running on an empty episode table.
					if (App.DB.Anime_Visioni_Puntates.Count() > 0)
					{
            TimeSpan ts = DateTime.Now - (from a in App.DB.Anime_Visioni_Puntates
                                          select a.Data).Min();

            // The elapsed time becomes fractional days, and seconds are dropped. For example, 10
            // days, 6 hours and 36 minutes gives 10 + 0.25 + 0.025 = 10.275.
            double days = Convert.ToDouble(ts.Days) + Convert.ToDouble(ts.Hours) / 24.0 + Convert.ToDouble(ts.Minutes) / 1440.0;
						// This guard avoids dividing by zero when the first episode row is less
						// than a minute old.
						if (days != 0.0)
						{
							// This is the current-viewing episode total divided by days, with four
							// decimals. For example, 103 / 10.275 shows "10.0243".
							App.frmStats.txtEpisodePerDay.Content = (Convert.ToDouble((from a in conteggi
							select a.punt).Sum()) / days).ToString("F4");
              App.frmStats.txtEpisodePerDay.ToolTip = "From " + (from a in App.DB.Anime_Visioni_Puntates select a.Data).Min().ToShortDateString() + " to " + DateTime.Now.ToShortDateString()
                        + " (" + ts.Days + " days and " + ts.Hours + " hours and " + ts.Minutes + " minutes)";
              // Unlike the line above, this counts episode rows from every viewing of each anime,
              // not only the current one.
              App.frmStats.txtAllVisions.Content = (Convert.ToDouble((from a in conteggi
							select (from b in a.anime.Anime_Visionis
							select b.Anime_Visioni_Puntates.Count()).Sum()).Sum()) / days).ToString("F4");
							App.frmStats.txtAllVisions.ToolTip = App.frmStats.txtEpisodePerDay.ToolTip;
						}
						else
						{
							App.frmStats.txtEpisodePerDay.Content = "0";
							App.frmStats.txtEpisodePerDay.ToolTip = null;
							App.frmStats.txtAllVisions.Content = "0";
							App.frmStats.txtAllVisions.ToolTip = null;
						}
					}
					else
					{
						App.frmStats.txtEpisodePerDay.Content = "0";
						App.frmStats.txtEpisodePerDay.ToolTip = null;
						App.frmStats.txtAllVisions.Content = "0";
						App.frmStats.txtAllVisions.ToolTip = null;
					}
					BaseStatistics(AllAnime, Vista, OnGoing, Incorso, DaVedere);
					// If the configured database path does not exist, the size is read from
					// DB\Data.mdf under the application path instead.
					string DBPath = File.Exists(Properties.Settings.Default.DBPath) ? Properties.Settings.Default.DBPath : (App.AppPath + "\\DB\\Data.mdf");
					FileInfo info = new FileInfo(DBPath);
					// Integer division floors the size to whole megabytes. For example, 5,500,000
					// bytes / 1024 = 5371, then / 1024 = 5, shown as "5 MB".
					App.frmStats.txtDatabaseSize.Content = Convert.ToInt32((info.Length / 1024) / 1024).ToString() + " MB";
				}
				if (UpdateSingerStats)
				{
					this.UpdateSingerStat(AllAnime);
				}
				if (UpdateYearStats)
				{
					YearEpisodeStatistics(AllAnime);
				}
				if (UpdateStudioStats)
				{
					this.LoadStudiosStatistics(AllAnime);
				}
				if (UpdateDirectorStats)
				{
					this.LoadDirectorsStatistics(AllAnime);
				}
				if (UpdateSequelStats)
				{
					SequelStatistics(AllAnime);
				}
				if (UpdateDemoStats)
				{
					this.UpdateDemoStat(AllAnime);
				}
				if (UpdateGenreStats)
				{
					this.UpdateGenresStat(AllAnime);
				}
			}
			else
			{
				App.frmStats.tabStats.Visibility = Visibility.Hidden;
				App.frmStats.lblDisable.Visibility = Visibility.Visible;
			}
			if (Export)
			{
				TXTExportation.ExportAnime(AllAnime, Vista, OnGoing, Incorso, DaVedere);
			}
			// A reload replaces all four lists. Otherwise, only the first list with a selection
			// re-fires its selection handler, checked in the order DaVedere, InVisione, Ongoing,
			// Viste.
			if (ReloadAnime)
			{
				this.PopolaList(OnGoing, this.lstSerieOngoing);
				this.PopolaList(Incorso, this.lstSerieInVisione);
				this.PopolaList(Vista, this.lstSerieViste);
				this.PopolaList(DaVedere, this.lstSerieDaVedere);
			}
			else if (this.lstSerieDaVedere.SelectedIndex != -1)
			{
				this.ListSelectionChanged(this.lstSerieDaVedere, null);
			}
			else if (this.lstSerieInVisione.SelectedIndex != -1)
			{
				this.ListSelectionChanged(this.lstSerieInVisione, null);
			}
			else if (this.lstSerieOngoing.SelectedIndex != -1)
			{
				this.ListSelectionChanged(this.lstSerieOngoing, null);
			}
			else if (this.lstSerieViste.SelectedIndex != -1)
			{
				this.ListSelectionChanged(this.lstSerieViste, null);
			}
			if (SelectAnAnimeOk)
			{
				this.SelectAnAnime();
			}
		}

		private void PopolaList(List<Anime> Anime, ListBox lst)
		{
			List<ListBoxItem> data = new List<ListBoxItem>();
			// Today's date is formatted as dd-MM-yyyy and parsed back through
			// Functions.ParseDateTime. The two- and five-day cut-offs are taken from that same
			// parsed value.
			DateTime Oggi = Functions.ParseDateTime(DateTime.Now.ToString("dd-MM-yyyy"));
			DateTime TwoDaysAgo = Functions.ParseDateTime(DateTime.Now.ToString("dd-MM-yyyy")).Subtract(new TimeSpan(2, 0,0,0));
			DateTime FiveDaysAgo = Functions.ParseDateTime(DateTime.Now.ToString("dd-MM-yyyy")).Subtract(new TimeSpan(5,0,0,0));
			SolidColorBrush Verde = new SolidColorBrush(Color.FromRgb(10, 255, 10));
			SolidColorBrush GiallinoScuro = new SolidColorBrush(Color.FromRgb(200, 200, 0));
			SolidColorBrush ArancioneScuro = new SolidColorBrush(Color.FromRgb(255, 100, 0));
			// One context menu and one double-click handler are shared by every item in the list.
			ContextMenu ListMenu = CreaListContextMenu();
			MouseButtonEventHandler ApriWiki = new MouseButtonEventHandler(this.ApriWikipediaWebSiteClick);
			foreach (var anime in Anime)
			{
				ListBoxItem lstitem = new ListBoxItem();
				lstitem.Content = anime.Titolo;
				lstitem.ContextMenu = ListMenu;
				lstitem.MouseDoubleClick += ApriWiki;
				// Items are shaded only when every viewing has at least one episode row. An anime
				// with no viewings passes this check, but all its counts are then zero, so it
				// stays unshaded.
				if ((from b in anime.Anime_Visionis select b).All(a => a.Anime_Visioni_Puntates.Count != 0))
				{
          // Each tier counts only its own window, and the comparisons are strict, so a row exactly
          // on a cut-off matches no tier. For example, an episode logged yesterday with none today
          // gives the dark yellow tier.
          int viste = (from av in anime.Anime_Visionis
              from avv in av.Anime_Visioni_Puntates
              where avv.Data > Oggi
              select avv).AsParallel().Count();
          if (viste > 0)
          {
              lstitem.Background = Verde;
              lstitem.ToolTip = "Today you've saw " + viste.ToString() + " episodes of this anime";
          }
          else
          {
              viste = (from av in anime.Anime_Visionis
                      from avv in av.Anime_Visioni_Puntates
                      where avv.Data > TwoDaysAgo && avv.Data < Oggi
                      select avv).AsParallel().Count();
              if (viste > 0)
              {
                  lstitem.Background = GiallinoScuro;
                  lstitem.ToolTip = "In the last 3 days you've saw " + viste.ToString() + " episodes of this anime";
              }
              else
              {
                  viste = (from av in anime.Anime_Visionis
                          from avv in av.Anime_Visioni_Puntates
                          where avv.Data > FiveDaysAgo && avv.Data < TwoDaysAgo
                          select avv).AsParallel().Count();
                  if (viste > 0)
                  {
                      lstitem.Background = ArancioneScuro;
                      lstitem.ToolTip = "In the last 6 days you've saw " + viste.ToString() + " episodes of this anime";
                  }
              }
          }
        }
				data.Add(lstitem);
			}
			// Assigning ItemsSource replaces the list's previous items with the new ones.
			lst.ItemsSource = data;
		}

		/// <summary>
		/// The handler ignores which item was double-clicked and opens whatever address is
		/// currently in txtWiki.
		/// </summary>
		private void ApriWikipediaWebSiteClick(object sender, MouseButtonEventArgs e)
		{
			Functions.OpenWebsite(this.txtWiki.Text);
		}
	}
}
