/*
 * Runs a window that pages through the anime with unwatched episodes, three at a time, and lets
 * the user record the next episode or leave a title out of the list. CaricaScheduler is the
 * centre: it can rebuild the exclusion checkboxes, rebuild the filtered list AnimeScheduler and
 * reset the page offset Index, and it always redraws the three title/episode/time/button slots.
 * Paging buttons only move Index and redraw. Option, checkbox and episode actions write to the
 * database or settings and then rebuild everything. Window_Loaded must run before the view buttons
 * are clicked, because it stores in their Tags the title label each button reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using AnimeVision.Generic;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmScheduler.xaml
    /// </summary>
    public partial class frmScheduler : System.Windows.Window
    {
        /// <summary>
        /// Offset into AnimeScheduler of the first title shown. It starts at 0 and moves in steps
        /// of 3.
        /// </summary>
        private Int32 Index;
        private List<Anime> AnimeScheduler = new List<Anime>();
        public frmScheduler()
        {

            InitializeComponent();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is always cancelled, so the window object stays alive and can be shown
            // again.
            e.Cancel = true;
        }

        public void CaricaConfig()
        {
            // WatchMode true selects the normal mode, which lists only anime with episodes left.
            // False selects cmdWatched.
            if (AnimeVision.Properties.Settings.Default.WatchMode)
                cmdNormal.IsChecked = true;
            else
                cmdWatched.IsChecked = true;
            chkOngoing.IsChecked = AnimeVision.Properties.Settings.Default.OngoingInclude;
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // The position is saved to settings on every move, so the window reopens where it was
            // left.
            AnimeVision.Properties.Settings.Default.PosSchY = base.Top;
            AnimeVision.Properties.Settings.Default.PosSchX = base.Left;
            AnimeVision.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Fills one slot for anm[Con]. The time shown is the time elapsed since dat, the date of
        /// the latest recorded episode.
        /// </summary>
        public void AttivaPanel(DateTime dat, Int32 PuntateViste, List<Anime> anm,
            Int32 Con, Label lblTit, Label lblEpN, Label lblT, Button cmdView)
        {
            lblTit.Content = anm[Con].Titolo;
            lblTit.ToolTip = anm[Con].Titolo;

            // Convert.ToBoolean turns a null IsChecked into false, so an undetermined radio button
            // counts as watched mode.
            if(Convert.ToBoolean(cmdNormal.IsChecked))
                lblEpN.Content = "Episode " + (PuntateViste + 1).ToString() +
                    " on " + anm[Con].PuntateTotali.ToString();
            else
                lblEpN.Content = "All episodes!!!";

            var ts = DateTime.Now - dat;

            // Only days and hours are shown. For example, an episode seen 1 day, 3 hours and 40
            // minutes ago shows "1 days and 3 hours", and one seen 50 minutes ago shows the
            // less-than-an-hour text.
            if (ts.Days == 0 && ts.Hours == 0)
            {
                lblT.Content = "Less than an hour ago!";
            }
            else
            {
                lblT.Content = ts.Days + " days and " + ts.Hours + " hours";
            }
            lblTit.Cursor = Cursors.Hand;
            
            // The button is shown in both cases but enabled only while episodes remain. For
            // example, 12 seen of 12 leaves it visible but disabled.
            if (PuntateViste < anm[Con].PuntateTotali)
            {
                cmdView.Visibility = System.Windows.Visibility.Visible;
                cmdView.IsEnabled = true;
            }
            else
            {
                cmdView.IsEnabled = false;
                cmdView.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Carica lo scheduler: le serie della visione corrente, tre alla volta a partire da Index
        /// </summary>
        /// <param name="Ricarica">Rilegge le serie dal database e riparte dalle prime tre</param>
        /// <param name="RicaricaLista">Ricarica la lista delle serie escluse dallo scheduler</param>
        public void CaricaScheduler(bool Ricarica, bool RicaricaLista)
        {
            // A checked box means the anime is excluded, the inverse of its Scheduler flag. Each
            // box's handler saves the change and rebuilds the window.
            if (RicaricaLista)
            {
                var Lista = new List<CheckBox>();
                foreach (Anime a in App.DB.Animes.OrderBy(a => a.Titolo))
                {
                    var chk = new CheckBox();
                    chk.Content = a.Titolo;
                    chk.IsChecked = !a.Scheduler;
                    chk.Checked += ImpostaScheduler;
                    chk.Unchecked += ImpostaScheduler;
                    Lista.Add(chk);
                }
                lstExclude.ItemsSource = Lista;
            }

            if (Ricarica)
            {
                Index = 0;
                bool Normale = AnimeVision.Properties.Settings.Default.WatchMode;
                bool Ongoing = AnimeVision.Properties.Settings.Default.OngoingInclude;
                // ToList loads every anime first, so the let clause, which calls
                // App.Visioni.Search, runs in memory. A title qualifies if it is in the scheduler,
                // has a current viewing with at least one episode, and, in normal mode, has fewer
                // recorded episodes than PuntateTotali and is either not ongoing or allowed by the
                // ongoing option. The most recently watched title comes first.
                AnimeScheduler = (from a in App.DB.Animes.ToList()
                                  where a.Scheduler && a.CurrentVisione != null
                                  let v = App.Visioni.Search(a, a.CurrentVisione.Value)
                                  where v != null && v.Anime_Visioni_Puntates.Count > 0
                                     && (!Normale || (v.Anime_Visioni_Puntates.Count < a.PuntateTotali && (Ongoing || !a.Ongoing)))
                                  orderby v.Anime_Visioni_Puntates.Max(p => p.Data) descending
                                  select a).ToList();
            }

            // The arrays run in parallel: index i is slot i on screen.
            Label[] Titoli = { lblTit1, lblTit2, lblTit3 }, Episodi = { lblEpN1, lblEpN2, lblEpN3 }, Tempi = { lblT1, lblT2, lblT3 };
            Button[] Visiona = { cmdView1, cmdView2, cmdView3 };
            bool Abilitato = AnimeVision.Properties.Settings.Default.SchedulerEnable;
            for (int i = 0; i < 3; i++)
            {
                // A slot past the end of the list, or every slot when the scheduler is off, is
                // blanked.
                if (Abilitato && Index + i < AnimeScheduler.Count)
                {
                    Anime a = AnimeScheduler[Index + i];
                    var Puntate = App.Visioni.Search(a, a.CurrentVisione.Value).Anime_Visioni_Puntates;
                    AttivaPanel(Puntate.Max(p => p.Data), Puntate.Count, AnimeScheduler, Index + i, Titoli[i], Episodi[i], Tempi[i], Visiona[i]);
                }
                else
                    Svuota(Titoli[i], Episodi[i], Tempi[i], Visiona[i]);
            }
            cmdPrev.IsEnabled = Abilitato && Index > 0;
            // Next is enabled only while a further page exists. For example, with Index 3 and 5
            // titles, 6 < 5 is false.
            cmdSucc.IsEnabled = Abilitato && Index + 3 < AnimeScheduler.Count;
            // With Index 3 and 5 titles, the footer reads "4 - 5 of 5".
            if (!Abilitato)
                lblAvviso.Text = "The scheduler is disabled";
            else if (AnimeScheduler.Count == 0)
                lblAvviso.Text = "No anime to watch";
            else
                lblAvviso.Text = (Index + 1) + " - " + Math.Min(Index + 3, AnimeScheduler.Count) + " of " + AnimeScheduler.Count;
        }

        /// <summary>
        /// Blanks the texts and hides the button. It also removes the hand cursor and tooltip so
        /// the empty title no longer looks clickable.
        /// </summary>
        private static void Svuota(Label lblTit, Label lblEpN, Label lblT, Button cmdView)
        {
            lblTit.Content = ""; lblEpN.Content = "";
            cmdView.Visibility = System.Windows.Visibility.Hidden;
            lblT.Content = "";
            lblTit.Cursor = Cursors.Arrow;
            lblTit.ToolTip = null;
        }
        private void ImpostaScheduler(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            // The anime is found by its title, the checkbox text. The unchecked state means it is
            // in the scheduler.
            Anime AnimeM = App.Animes.Search(chk.Content.ToString());
            AnimeM.Scheduler = !chk.IsChecked.Value;
            App.DB.SubmitChanges();
            // Rebuilds both the list and the checkboxes, because the change can add a title to or
            // remove it from the scheduled list.
            CaricaScheduler(true, true);
        }

        private void ClickVisionaAnime(object sender, System.Windows.RoutedEventArgs e)
        {
            var cmd = (Button)sender;
            // The Tag holds the slot's title label, which Window_Loaded set.
            var AnimeToSee = (Label)cmd.Tag;
            VisioneAnime(AnimeToSee.Content.ToString());
        }
        private void VisioneAnime(String Titolo)
        {
            Anime AnimeM = App.Animes.Search(Titolo);
            Anime_Visioni Vision = App.Visioni.Search(AnimeM, AnimeM.CurrentVisione.Value);
            // The next episode number is the highest recorded IDPuntata plus 1, or 1 if none is
            // recorded. For example, with episodes 1 to 4 recorded, episode 5 is added.
            App.Visioni.AddEpisode(Vision, Vision.Anime_Visioni_Puntates.Count > 0 ? Vision.Anime_Visioni_Puntates.Max(a => a.IDPuntata) + 1 : 1);
            App.frmBase.LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false, false, false, false, true);
            App.frmBase.ReloadVisioniPiuMeno(AnimeM, Vision);
        }

        private void CambiaOpzioneOngoing(object sender, System.Windows.RoutedEventArgs e)
        {
            Functions.CambiaSetting("OngoingInclude", chkOngoing.IsChecked.Value);
            CaricaScheduler(true, true);
        }

        private void CambiaOpzioneWatchmode(object sender, System.Windows.RoutedEventArgs e)
        {
            var Sender = (RadioButton)sender;
            Functions.CambiaSetting("WatchMode", System.Convert.ToBoolean(Sender.Tag));
            // The ongoing option only affects the filter in normal mode, so it is enabled only
            // then. The Tag is true on cmdNormal and false on cmdWatched.
            chkOngoing.IsEnabled = System.Convert.ToBoolean(Sender.Tag);
            CaricaScheduler(true, true);
        }

        private void cmdSucc_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // No bounds check is needed here because CaricaScheduler enables cmdSucc and cmdPrev
            // only when the move stays within the list.
            Index += 3;
            CaricaScheduler(false, false);
        }

        private void cmdPrev_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Index -= 3;
            CaricaScheduler(false, false);
        }

        private void lstExclude_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (lstExclude.SelectedIndex != -1)
            {
                CheckBox SelItem = (CheckBox)this.lstExclude.SelectedItem;
                App.frmBase.ApriAnime(SelItem.Content.ToString());
            }
        }

        private void LabelTitleClick(object sender, MouseButtonEventArgs e)
        {
            var Sender = (Label)sender;
            App.frmBase.ApriAnime(Sender.Content.ToString());
        }

        private void cmdSelectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each change raises Checked or Unchecked, so every box runs ImpostaScheduler with its
            // own save and rebuild.
            foreach(CheckBox chk in lstExclude.ItemsSource)
            {
                chk.IsChecked = true;
            }
        }

        private void cmdDeselectAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach(CheckBox chk in lstExclude.ItemsSource)
            {
                chk.IsChecked = false;
            }
        }
        public void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each view button is linked to the title label of its own slot. The radio button Tags
            // hold the WatchMode value that each option stands for.
            cmdView1.Tag = this.lblTit1;
            cmdView2.Tag = this.lblTit2;
            cmdView3.Tag = this.lblTit3;
            cmdWatched.Tag = false;
            cmdNormal.Tag = true;
        }
    }
}
