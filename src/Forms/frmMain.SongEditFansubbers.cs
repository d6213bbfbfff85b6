#pragma warning disable 1591

namespace AnimeVision.Forms {
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// frmMain
    /// </summary>
    public partial class frmMain : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        #region Function
        private void cmdEditSongs_Click(System.Object sender, System.Windows.RoutedEventArgs e) {
            if ((String.IsNullOrEmpty(txtSTitle.Text) == false & String.IsNullOrEmpty(txtSongType.Text) == false)) {
                string Oldtitle = ((System.Windows.Controls.ListBoxItem)(lstSongs.SelectedItem)).Content.ToString().Split(Generic.Functions.sepBarra)[1].Trim();
                Anime n = App.Animes.Search(SelectedAnime);
                Anime_Song o = App.Canzoni.Search(n, txtSTitle.Text);
                if (o == null | Oldtitle == txtSTitle.Text) {
                    Anime_Song a = App.Canzoni.Search(n, Oldtitle);
                    string Title = txtSTitle.Text;
                    string Type = txtSongType.Text;
                    App.Canzoni.Modifica(a, txtSTitle.Text, txtSongType.Text);
                    AggiornaSongsAfterOp();
                    lstSongs.SelectedItem = lstSongs.Items.Cast<System.Windows.Controls.ListBoxItem>().Count(l => l.Content.ToString() == Type + " | " + Title) > 0 ? lstSongs.Items.Cast<System.Windows.Controls.ListBoxItem>().First(l => l.Content.ToString() == Type + " | " + Title) : null;
                }
                else {
                    System.Windows.MessageBox.Show("There is already a song with that title.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else {
                System.Windows.MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        
        private void PulisciSongControls() {
            txtSongType.Text = "";
            txtSTitle.Text = "";
            cmbSinger.SelectedIndex = -1;
            chkDBChangeSong.IsChecked = false;
        }
        
        private void txtSTitle_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == Key.Enter && cmdAddSongs.IsEnabled) {
                cmdAddSongs_Click(sender, null);
            }
        }
        #endregion Function
        
        #region Handler
        private void LoadFanSubbers() {
            ParallelQuery<string> f = App.DB.Fansubbers.OrderBy(l => l.Nome).Select(l => l.Nome).AsParallel();
            lstFansubbers.ItemsSource = null;
            List<System.Windows.Controls.CheckBox> c = new List<System.Windows.Controls.CheckBox>();
            foreach (string r in f) {
                CheckCreate(r, c);
            }
            lstFansubbers.ItemsSource = c;
        }
        #endregion Handler
        
        #region Function
        private void CheckCreate(String r, List<System.Windows.Controls.CheckBox> itm) {
            System.Windows.Controls.CheckBox chk = new System.Windows.Controls.CheckBox();
            chk.Content = r;
            chk.Checked += FansubberCheck;
            chk.Unchecked += FansubberUnCheck;
            chk.MouseDoubleClick += ApriWebsiteFansub;
            itm.Add(chk);
        }
        #endregion Function
        
        #region Handler
        private void ApriWebsiteFansub(object sender, MouseButtonEventArgs e) {
            try {
                System.Windows.Controls.CheckBox chk = ((System.Windows.Controls.CheckBox)(sender));
                ParallelQuery<string> r = (from f in App.DB.Fansubbers
                                                 where
                                                     (f.Nome == chk.Content.ToString())
                                                 select f.URL).AsParallel();
                if (r.Count() > 0) {
                    Generic.Functions.OpenWebsite(r.Single());
                }
            }
            catch (Exception) {
                System.Windows.MessageBox.Show("Browser not configured correctly or wrong address in the wiki field", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion Handler
        
        #region Function
        private void AggiornaFanSubbers(Anime ris, string ToSelect) {
            var a = ((List<System.Windows.Controls.CheckBox>)(lstFansubbers.ItemsSource));
            ParallelQuery<System.Windows.Controls.CheckBox> q = a.Where(it => it.IsChecked == true).AsParallel();
            foreach (System.Windows.Controls.CheckBox it in q) {
                it.Checked -= FansubberCheck;
                it.Unchecked -= FansubberUnCheck;
                it.IsChecked = false;
                it.Checked += FansubberCheck;
                it.Unchecked += FansubberUnCheck;
            }
            a = a.OrderBy(c => c.Content.ToString()).ToList();
            ParallelQuery<string> n = (from f in App.DB.Fansubbers
                                             from r in App.DB.Anime_Fansubbers
                                             where
                                                 (r.IDAnime == ris.ID
                                                             && (f.ID == r.IDFansubber))
                                             select f.Nome).AsParallel();
            foreach (string ri in n) {
                IEnumerable<System.Windows.Controls.CheckBox> l = a.Where(s => s.Content.ToString() == ri);
                if (l.Count() > 0) {
                    System.Windows.Controls.CheckBox m = l.Single();
                    a.Remove(m);
                    m.Checked -= FansubberCheck;
                    m.Unchecked -= FansubberUnCheck;
                    m.IsChecked = true;
                    m.Checked += FansubberCheck;
                    m.Unchecked += FansubberUnCheck;
                    a.Insert(0, m);
                }
            }
            lstFansubbers.ItemsSource = a;
            var sel = a.Where(r => r.Content.ToString() == ToSelect);
            if (sel.Count() > 0) {
                lstFansubbers.SelectedIndex = lstFansubbers.Items.IndexOf(sel.First());
                lstFansubbers.ScrollIntoView(lstFansubbers.SelectedItem);
            }
        }
        
        private void FansubberUnCheck(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.CheckBox chk = ((System.Windows.Controls.CheckBox)(sender));
            Anime_Fansubber rel = (from f in App.DB.Fansubbers
                                   from r in App.DB.Anime_Fansubbers
                                   where
                                       (r.IDAnime == App.Animes.Search(SelectedAnime).ID
                                                   && (f.ID == r.IDFansubber)
                                                   && (f.Nome == chk.Content.ToString()))
                                   select r).AsParallel().Single();
            App.DB.Anime_Fansubbers.DeleteOnSubmit(rel);
            App.DB.SubmitChanges();
            AggiornaFanSubbers(App.Animes.Search(this.SelectedAnime), chk.Content.ToString());
        }
        #endregion Function
    }
}
