/*
 * Handles song editing and the fansubber checklist of the main window. Editing a song checks that
 * the new title is not used by another song of the same anime, saves it through App.Canzoni,
 * refreshes the list and selects the edited entry again. LoadFanSubbers builds one CheckBox per
 * fansubber with CheckCreate, and each box is wired to the check, uncheck and double-click
 * handlers. AggiornaFanSubbers ticks the fansubbers linked to an anime and moves them to the top.
 * While it does this it detaches the handlers, so setting boxes in code never writes to App.DB.
 * FansubberUnCheck deletes the link row, submits it and rebuilds the list.
 */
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
    public partial class frmMain : System.Windows.Window {
        
        #region Function
        private void cmdEditSongs_Click(System.Object sender, System.Windows.RoutedEventArgs e) {
            if (!String.IsNullOrEmpty(txtSTitle.Text) && !String.IsNullOrEmpty(txtSongType.Text)) {
                // Takes the old title as the second segment of the selected item's text, which is
                // built as "Type | Title". A song must be selected for this to work.
                string Oldtitle = ((System.Windows.Controls.ListBoxItem)(lstSongs.SelectedItem)).Content.ToString().Split(Generic.Functions.sepBarra)[1].Trim();
                Anime anime = App.Animes.Search(SelectedAnime);
                Anime_Song omonima = App.Canzoni.Search(anime, txtSTitle.Text);
                // Saving is allowed when no song has the new title, or when the title is unchanged
                // so that only the type is edited.
                if (omonima == null || Oldtitle == txtSTitle.Text) {
                    Anime_Song canzone = App.Canzoni.Search(anime, Oldtitle);
                    // The entered values are copied so the edited entry can be found again after
                    // the list is refreshed.
                    string Title = txtSTitle.Text;
                    string Type = txtSongType.Text;
                    App.Canzoni.Modifica(canzone, txtSTitle.Text, txtSongType.Text);
                    AggiornaSongsAfterOp();
                    // Selects the item whose text matches, for example "OP | Blue Sky" for type
                    // "OP" and title "Blue Sky". If nothing matches, the selection is cleared to
                    // null.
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
            // An index of -1 clears the singer selection.
            cmbSinger.SelectedIndex = -1;
            chkDBChangeSong.IsChecked = false;
        }
        
        private void txtSTitle_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Pressing Enter in the title box acts as the Add button, but only while that button
            // is enabled. The event args are passed as null.
            if (e.Key == Key.Enter && cmdAddSongs.IsEnabled) {
                cmdAddSongs_Click(sender, null);
            }
        }
        #endregion Function
        
        #region Handler
        private void LoadFanSubbers() {
            // Fansubber names are read from the database sorted alphabetically, so the boxes start
            // in name order.
            ParallelQuery<string> nomi = App.DB.Fansubbers.OrderBy(l => l.Nome).Select(l => l.Nome).AsParallel();
            // The old source is cleared before the list is rebuilt.
            lstFansubbers.ItemsSource = null;
            List<System.Windows.Controls.CheckBox> checks = new List<System.Windows.Controls.CheckBox>();
            foreach (string nome in nomi) {
                CheckCreate(nome, checks);
            }
            lstFansubbers.ItemsSource = checks;
        }
        #endregion Handler
        
        #region Function
        private void CheckCreate(String Nome, List<System.Windows.Controls.CheckBox> Lista) {
            System.Windows.Controls.CheckBox chk = new System.Windows.Controls.CheckBox();
            chk.Content = Nome;
            // Ticking or unticking a box changes the anime-fansubber links, and a double-click
            // opens the fansubber's site.
            chk.Checked += FansubberCheck;
            chk.Unchecked += FansubberUnCheck;
            chk.MouseDoubleClick += ApriWebsiteFansub;
            Lista.Add(chk);
        }
        #endregion Function
        
        #region Handler
        private void ApriWebsiteFansub(object sender, MouseButtonEventArgs e) {
            try {
                System.Windows.Controls.CheckBox chk = ((System.Windows.Controls.CheckBox)(sender));
                ParallelQuery<string> url = (from f in App.DB.Fansubbers
                                                 where
                                                     (f.Nome == chk.Content.ToString())
                                                 select f.URL).AsParallel();
                // Any exception, including one from the lookup, ends in the warning below.
                if (url.Count() > 0) {
                    Generic.Functions.OpenWebsite(url.Single());
                }
            }
            catch (Exception) {
                System.Windows.MessageBox.Show("Browser not configured correctly or wrong address in the wiki field", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion Handler
        
        #region Function
        private void AggiornaFanSubbers(Anime ris, string ToSelect) {
            // Expects ItemsSource to still be the CheckBox list built by LoadFanSubbers.
            var checks = ((List<System.Windows.Controls.CheckBox>)(lstFansubbers.ItemsSource));
            ParallelQuery<System.Windows.Controls.CheckBox> spuntati = checks.Where(it => it.IsChecked == true).AsParallel();
            foreach (System.Windows.Controls.CheckBox it in spuntati) {
                // The handlers are detached during the reset so unticking here does not fire
                // FansubberUnCheck and delete database links.
                it.Checked -= FansubberCheck;
                it.Unchecked -= FansubberUnCheck;
                it.IsChecked = false;
                it.Checked += FansubberCheck;
                it.Unchecked += FansubberUnCheck;
            }
            // A new list in alphabetical order. It becomes the base layout before linked
            // fansubbers are moved up.
            checks = checks.OrderBy(c => c.Content.ToString()).ToList();
            // Names of the fansubbers linked to this anime, found by joining Fansubbers with
            // Anime_Fansubbers on IDFansubber.
            ParallelQuery<string> nomi = (from f in App.DB.Fansubbers
                                             from r in App.DB.Anime_Fansubbers
                                             where
                                                 (r.IDAnime == ris.ID
                                                             && (f.ID == r.IDFansubber))
                                             select f.Nome).AsParallel();
            foreach (string ri in nomi) {
                IEnumerable<System.Windows.Controls.CheckBox> trovati = checks.Where(s => s.Content.ToString() == ri);
                if (trovati.Count() > 0) {
                    System.Windows.Controls.CheckBox chk = trovati.Single();
                    checks.Remove(chk);
                    chk.Checked -= FansubberCheck;
                    chk.Unchecked -= FansubberUnCheck;
                    chk.IsChecked = true;
                    chk.Checked += FansubberCheck;
                    chk.Unchecked += FansubberUnCheck;
                    // Each linked box is inserted at index 0, so linked names end up on top in
                    // reverse order of the query. For example, A then B gives B, A, then the rest.
                    checks.Insert(0, chk);
                }
            }
            // Assigning the new list instance refreshes the ListBox.
            lstFansubbers.ItemsSource = checks;
            var sel = checks.Where(r => r.Content.ToString() == ToSelect);
            if (sel.Count() > 0) {
                // Reselects ToSelect and scrolls it into view, so the box the user just toggled
                // stays visible.
                lstFansubbers.SelectedIndex = lstFansubbers.Items.IndexOf(sel.First());
                lstFansubbers.ScrollIntoView(lstFansubbers.SelectedItem);
            }
        }
        
        private void FansubberUnCheck(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.CheckBox chk = ((System.Windows.Controls.CheckBox)(sender));
            // Finds the link row for the current anime and this fansubber's name. Single expects
            // exactly one such row.
            Anime_Fansubber rel = (from f in App.DB.Fansubbers
                                   from r in App.DB.Anime_Fansubbers
                                   where
                                       (r.IDAnime == App.Animes.Search(SelectedAnime).ID
                                                   && (f.ID == r.IDFansubber)
                                                   && (f.Nome == chk.Content.ToString()))
                                   select r).AsParallel().Single();
            App.DB.Anime_Fansubbers.DeleteOnSubmit(rel);
            App.DB.SubmitChanges();
            // Rebuilds the list and passes the unticked name so it stays selected.
            AggiornaFanSubbers(App.Animes.Search(this.SelectedAnime), chk.Content.ToString());
        }
        #endregion Function
    }
}
