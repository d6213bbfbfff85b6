/*
 * Fills and edits the director and genre lists of the anime open in the main window, both kept in
 * step with the App.DB tables. Each side follows one path: Aggiorna* splits all known names into
 * those linked to the anime (shown in a list box) and those not linked (offered in a combo box).
 * The add and delete buttons change the links, or with the matching database-change box checked
 * also the shared director or genre rows, then call a ReloadAnimeAfter* helper. That helper clears
 * the checkbox, submits to App.DB, reloads and reopens the selected anime.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AnimeVision.Forms {
    public partial class frmMain : Window {
        /// <summary>
        /// Joins Directors to Anime_Directors on the anime's ID and sorts the names; the query
        /// stays deferred, so it runs again when the Except below enumerates it.
        /// </summary>
        private void AggiornaDirectors(Anime ris) {
            var directors = (from g in App.DB.Directors
                             from r in App.DB.Anime_Directors
                             where r.ID_Anime == ris.ID
                             where g.ID == r.ID_Director
                             select g.Direttore).AsParallel().OrderBy(a => a);

            lstDirector.Items.Clear();
            foreach (string director in directors) {
                // Each item gets a double-click filter handler, a "Director" tag for ApplicaFiltro
                // and its own context menu.
                ListBoxItem lstItem = new ListBoxItem();
                lstItem.Content = director;
                lstItem.MouseDoubleClick += ApplicaFiltro;
                lstItem.Tag = "Director";
                lstItem.ToolTip = director;
                lstItem.ContextMenu = CreaDirectorsContextMenu(lstItem);
                lstDirector.Items.Add(lstItem);
            }

            var directorList = from g in App.DB.Directors
                               select g.Direttore;
            // Offers only names not yet linked: with directors A, B and C in the table and only B
            // linked, the list shows B and the combo A and C.
            var directorsDisponibili = directorList.AsParallel().OrderBy(a => a).Except(directors);
            cmbDirector.Items.Clear();
            foreach (string director in directorsDisponibili) {
                cmbDirector.Items.Add(director);
            }
        }

        private void cmbDirector_KeyDown(object sender, KeyEventArgs e) {
            // Enter adds only while the combo is editable, which chkDBChangeD_Checked allows only
            // when the box is checked; null is passed because cmdDAdd_Click never reads its event
            // args.
            if (e.Key == Key.Enter && cmbDirector.IsEditable)
                cmdDAdd_Click(sender, null);
        }

        private void chkDBChangeD_Checked(object sender, RoutedEventArgs e) {
            // Editing a new name, the add button and the warning label all follow the checkbox, so
            // free text can only be added when a new database entry is allowed.
            cmbDirector.IsEditable = (bool)chkDBChangeD.IsChecked;
            cmdDAdd.IsEnabled = (bool)chkDBChangeD.IsChecked;
            lblAvvisoDirector.Visibility = (bool)chkDBChangeD.IsChecked ? Visibility.Visible : Visibility.Hidden;
        }

        private void cmbDirector_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The tooltip shows the newly chosen name, or is cleared when the selection is
            // removed.
            cmbDirector.ToolTip = e.AddedItems.Count > 0 ? e.AddedItems[0].ToString() : null;
            if (cmbDirector.SelectedIndex != -1) {
                cmdDAdd.IsEnabled = true;
            }
            else {
                // With nothing selected, adding stays possible only when the box is checked, since
                // then typed text can become a new director.
                if (chkDBChangeD.IsChecked == false) {
                    cmdDAdd.IsEnabled = false;
                }
                else {
                    cmdDAdd.IsEnabled = true;
                }
            }
        }

        private void lstDirector_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (lstDirector.SelectedIndex != -1) {
                cmdDDel.IsEnabled = true;
            }
            else {
                cmdDDel.IsEnabled = false;
            }
        }

        private void cmdDAdd_Click(object sender, RoutedEventArgs e) {
            // Search runs on the untrimmed text; the trim here only rejects blank input.
            if (!string.IsNullOrEmpty(cmbDirector.Text.Trim())) {
                Director dir = App.Direttori.Search(cmbDirector.Text);
                // An unknown name is created only when the database-change box is checked.
                if (dir == null) {
                    if (Convert.ToBoolean(chkDBChangeD.IsChecked))
                        dir = App.Direttori.Add(cmbDirector.Text);
                }
                App.Direttori.AddAnime(App.Animes.Search(SelectedAnime), dir);
                ReloadAnimeAfterDChange();
            }
            else {
                MessageBox.Show("Select something or write something before trying to add a new director", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void ReloadAnimeAfterDChange() {
            // Unchecking first means the next add or delete starts as a plain link change.
            chkDBChangeD.IsChecked = false;

            // Pending link and row changes are submitted before LoadAnime so the reload reads
            // them.
            App.DB.SubmitChanges();
            // Differs from the genre reload only in which of the seventeen flags is true.
            LoadAnime(false, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false);
            // If the selected anime can no longer be opened, the window falls back to
            // SelectAnAnime.
            if (!ApriAnime(SelectedAnime))
                SelectAnAnime();
        }

        private void cmdDDel_Click(object sender, RoutedEventArgs e) {
            var removeDirectorResult = MessageBoxResult.Yes;
            // Confirmation is asked only when the director row itself will be deleted; a plain
            // unlink runs without a prompt.
            if (Convert.ToBoolean(chkDBChangeD.IsChecked)) {
                removeDirectorResult = MessageBox.Show("Are you sure you want to delete this Director?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            if (removeDirectorResult == MessageBoxResult.Yes) {
                ListBoxItem itm = (ListBoxItem)lstDirector.SelectedItem;
                Anime ris = App.Animes.Search(SelectedAnime);
                Director director = App.Direttori.Search(itm.Content.ToString());

                // The anime link is removed before the director row, which is deleted only in
                // database-change mode.
                App.Direttori.DeleteAnime(ris, director);

                if (Convert.ToBoolean(chkDBChangeD.IsChecked)) {
                    App.Direttori.Delete(director);
                }

                ReloadAnimeAfterDChange();
            }

        }

        /// <summary>
        /// Same join and split as AggiornaDirectors, over Generis and Anime_Generis; genre items
        /// get no tooltip.
        /// </summary>
        private void AggiornaGeneri(Anime ris) {
            var genres = (from g in App.DB.Generis
                          from r in App.DB.Anime_Generis
                          where r.IDAnime == ris.ID
                          where g.ID == r.IDGenere
                          select g.Genere).AsParallel().OrderBy(a => a);
            lstGeneri.Items.Clear();
            foreach (string genre in genres) {
                ListBoxItem lstItem = new ListBoxItem();
                lstItem.Content = genre;
                lstItem.Tag = "Genre";
                lstItem.MouseDoubleClick += ApplicaFiltro;
                lstItem.ContextMenu = CreaGenresContextMenu(lstItem);
                lstGeneri.Items.Add(lstItem);
            }

            var generiList = from g in App.DB.Generis
                             select g.Genere;
            // Leaves in the combo only genres not yet linked to this anime.
            var generiDisponibili = generiList.AsParallel().OrderBy(a => a).Except(genres);
            cmbGenere.Items.Clear();
            foreach (string genere in generiDisponibili) {
                cmbGenere.Items.Add(genere);
            }
        }

        private void cmbGenere_KeyDown(object sender, KeyEventArgs e) {
            // Mirrors cmbDirector_KeyDown, keyed on cmbGenere being editable.
            if (e.Key == Key.Enter && cmbGenere.IsEditable)
                cmdAdd_Click(sender, null);
        }

        private void lstGeneri_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (lstGeneri.SelectedIndex != -1) {
                cmdDel.IsEnabled = true;
            }
            else {
                cmdDel.IsEnabled = false;
            }
        }

        private void cmbGenere_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (cmbGenere.SelectedIndex != -1) { 
                cmdAdd.IsEnabled = true;
            }
            else {
                // With no selection, adding stays enabled only in database-change mode, for a
                // typed new genre.
                if (chkDBChange.IsChecked == false) {
                    cmdAdd.IsEnabled = false;
                }
                else {
                    cmdAdd.IsEnabled = true;
                }
            }
        }

        private void cmdDel_Click(object sender, RoutedEventArgs e) {

            var removeGenreResult = MessageBoxResult.Yes;
            // Asks first only when the genre row will be removed as well as its link.
            if (Convert.ToBoolean(chkDBChange.IsChecked)) {
                removeGenreResult = MessageBox.Show("Are you sure you want to delete this Genre?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            if (removeGenreResult == MessageBoxResult.Yes) {
                ListBoxItem itm = (ListBoxItem)lstGeneri.SelectedItem;
                Anime ris = App.Animes.Search(SelectedAnime);
                Generi genre = App.AGenres.Search(itm.Content.ToString());

                // Unlinks before the optional delete of the genre row, as the director path does.
                App.AGenres.DeleteAnime(ris, genre);

                if (Convert.ToBoolean(chkDBChange.IsChecked)) {
                    App.AGenres.Delete(genre);
                }
                ReloadAnimeAfterGChange();
            }
        }

        private void ReloadAnimeAfterGChange() {
            // Same order as ReloadAnimeAfterDChange: clear the box, submit, reload, reopen or fall
            // back.
            chkDBChange.IsChecked = false;
            App.DB.SubmitChanges();
            LoadAnime(false, false, false, false, false, false, false, false, false, false, false, false, false, false, true, false, false);
            if (!ApriAnime(SelectedAnime))
                SelectAnAnime();
        }

        private void cmdAdd_Click(object sender, RoutedEventArgs e) {
            if (!string.IsNullOrEmpty(cmbGenere.Text.Trim())) {
                Generi genre = App.AGenres.Search(cmbGenere.Text);
                if (genre == null) {
                    // A missing genre is added to the table only with chkDBChange checked.
                    if (Convert.ToBoolean(chkDBChange.IsChecked))
                        genre = App.AGenres.Add(cmbGenere.Text);
                }
                App.AGenres.AddAnime(App.Animes.Search(SelectedAnime), genre);
                ReloadAnimeAfterGChange();
            }
            else {
                MessageBox.Show("Select something or write something before trying to add a new genre", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public void cmdOpenConfig_Click(object sender, RoutedEventArgs e) {
            // The other windows and App.nf are hidden before the instance selector opens;
            // ShowDialog blocks until that dialog closes.
            App.frmBase.Hide();
            App.frmStats.Hide();
            App.frmSchedule.Hide();
            App.frmFiltri.Hide();
            App.frmUsefulLinks.Hide();
            App.nf.Visible = false;
            frmSelectInstance fr = new frmSelectInstance();
            fr.Icon = App.icona;
            fr.ShowDialog();
        }
    }
}
