/*
 * Handles the main window's anime tab: button, list, text and window events check the form fields,
 * write them into the anime records reached through App.Animes and App.DB, then reload the lists
 * through LoadAnime and reselect the shown title through ApriAnime. The shown title lives in
 * SelectedAnime, which many handlers pass to App.Animes.Search as the key, so it has to stay in
 * step whenever a title is renamed, added or removed. Websites linked to an anime go through
 * App.SitiWebs and are redrawn by LoadWebsites. Window position, tray icon, update checks, module
 * runs and the reset of all viewing data are handled here as well.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AnimeVision.Generic;
using AnimeVision.Properties;
using AnimeVision.Script;
using AnimeVision.SQL;
using Microsoft.Win32;
using System.Threading;

namespace AnimeVision.Forms
{
    /// <summary>
    ///     This class interact with the main form.
    /// </summary>
    public partial class frmMain
    {
        /// <summary>
        ///     This function modify an anime
        /// </summary>
        private void cmdEdit_Click(object sender, RoutedEventArgs e)
        {
            // All three required fields must be non-empty before anything else is checked; the
            // remaining fields are checked one by one below, and each failed check shows its own
            // warning and leaves the anime unchanged.
            if (!string.IsNullOrEmpty(txtTitoloAnime.Text) && !string.IsNullOrEmpty(txtDimensioni.Text) &&
                !string.IsNullOrEmpty(txtPuntateTotali.Text))
            {
                // A title match is a conflict only when it belongs to another anime: if the typed
                // title still equals SelectedAnime, the hit is the anime being edited and the save
                // goes on.
                var omonimo = App.Animes.Search(txtTitoloAnime.Text);

                if (omonimo != null)
                {
                    if (txtTitoloAnime.Text != SelectedAnime)
                    {
                        MessageBox.Show("There is already an Anime with that title, please select another title",
                                        "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                // The checks run in a fixed order: Wikipedia URL, both dates, the order of the
                // dates, then the rating; the first one that fails shows its message and stops the
                // save.
                if (RegularExpressions.CheckIfURLValid(txtWiki.Text))
                {
                    if (RegularExpressions.CheckIfDateValid(txtEndRun.Text) &&
                        RegularExpressions.CheckIfDateValid(txtStartRun.Text))
                    {

                        // Rejects a run whose end date falls earlier than its start date; equal
                        // dates pass this test.
                        if (Functions.ParseDateTime(txtEndRun.Text) < Functions.ParseDateTime(txtStartRun.Text))
                        {
                            MessageBox.Show("The End Run date cannot be after the Start Run Date!", "Warning",
                                            MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        double rating;

                        // The rating text must parse as a double before any field is written; a
                        // failed parse ends in the matching else branch with its warning.
                        if (double.TryParse(txtRating.Text, out rating))
                        {
                            // a is the anime being edited, looked up by its old title, which is
                            // why this lookup comes before SelectedAnime is overwritten below.
                            var a = App.Animes.Search(SelectedAnime);

                            // pre is the anime picked as sequel; when the combo text matches no
                            // title it is null.
                            var pre = App.Animes.Search(cmbSequel.Text);

                            // Collects every anime whose Sequel already points at the picked
                            // sequel; when pre is null the key becomes -1.
                            var prequelDelSequel = App.DB.Animes.Where(x => x.Sequel == (pre == null ? -1 : pre.ID)).AsParallel();

                            // A sequel may have at most one prequel: the save goes on when nobody
                            // points at it yet, or when the one that does is this same anime.
                            // Example: if B already lists C as sequel and A now picks C, the query
                            // yields B, B.ID differs from A.ID, and the warning below names B.
                            // Single throws if more than one row matches.
                            if (prequelDelSequel.Count() == 0 || prequelDelSequel.Single().ID == a.ID)
                            {
                                // Returns the demographic record for the combo text, adding it
                                // first when it is new, so a value typed into the editable combo
                                // becomes a stored entry.
                                var dem = App.Demo.IfNotPresentAdd(cmbDemographic.Text);

                                // SelectedAnime takes the new title now, so the reload and
                                // ApriAnime below find the renamed entry under its new name.
                                SelectedAnime = txtTitoloAnime.Text;

                                a.Titolo = txtTitoloAnime.Text;

                                a.NoteMasterizzazione = txtDettagliMasterizzazione.Text;

                                a.Ongoing = chkOngoing.IsChecked.Value;

                                a.Trama = txtTrama.Text;

                                // These fields are converted with Convert rather than TryParse;
                                // Dimensioni and PuntateTotali are known to be non-empty from the
                                // first check.
                                a.PuntateTotali = Convert.ToInt32(txtPuntateTotali.Text);
                                a.Dimensioni = Convert.ToInt32(txtDimensioni.Text);
                                a.StartRun = Functions.ParseDateTime(txtStartRun.Text);
                                a.EndRun = Functions.ParseDateTime(txtEndRun.Text);
                                a.Wikipedia = txtWiki.Text;
                                a.Duration = Convert.ToInt32(txtEpDuration.Text);
                                a.Rating = Convert.ToSingle(txtRating.Text);

                                a.Demographic1 = dem;

                                a.IncompleteSubs = chkIncomplete.IsChecked.Value;

                                // Index 0 of the sequel combo stands for no sequel, so Sequel is
                                // cleared; any other item is turned into its anime ID by a title
                                // lookup.
                                if (cmbSequel.SelectedIndex == 0)
                                    a.Sequel = null;
                                else
                                    a.Sequel = App.Animes.Search(cmbSequel.SelectedItem.ToString()).ID;

                                // The stored bytes are read back from the BitmapImage's
                                // StreamSource, so the shown image must have been built over a
                                // MemoryStream, as the cast requires; no image clears the field.
                                if (imgAnime.Source != null)
                                {
                                    var tmpImage = (BitmapImage) imgAnime.Source;
                                    var stream = (MemoryStream) tmpImage.StreamSource;
                                    a.Image = stream.ToArray();
                                }
                                else
                                    a.Image = null;

                                App.DB.SubmitChanges();    //I submit the changes in the anime DB.

                                App.Demo.ClearRecordWithoutLinks(); //If after an edit a demographic is not used by any anime it is deleted.

                                // Reloads the parts of the form picked by the seventeen flags,
                                // whose meanings are set inside LoadAnime; this pattern differs
                                // from the ones used after a delete or an add.
                                LoadAnime(false, true, true, false, false, false, true, false, false, true, true, true,
                                          false, true, false, false, true);

                                // Reselects the edited anime under its new title in whichever list
                                // now holds it.
                                ApriAnime(SelectedAnime);

                                // The schedule window is reloaded too after the save.
                                App.frmSchedule.CaricaScheduler(true, false);

                                // Unchecking the box ends demographic typing once the value has
                                // been stored.
                                chkAddDemo.IsChecked = false;
                            }
                            else
                            {
                                // Reached only when exactly one other anime already holds the
                                // picked sequel, so Single here returns that prequel for the
                                // message.
                                MessageBox.Show("The sequel you have selected already have a prequel that is " +
                                                prequelDelSequel.Single().Titolo + "!", "Warning", MessageBoxButton.OK,
                                                MessageBoxImage.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Please insert a VALID value for the rating field!", "Warning",
                                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please insert a VALID date for the Start/End Run!", "Warning",
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Please insert a VALID URL for the Wikipedia Site!", "Warning", MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK,
                                MessageBoxImage.Warning);
            }
        }

        /// <summary>
        ///     This function delete an anime
        /// </summary>
        private void cmdDelete_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is removed unless the user answers Yes.
            if (MessageBox.Show("Are you sure you want to delete this anime? The action is PERMANENT.", "Question",
                                 MessageBoxButton.YesNo,
                                 MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Removal is by title, so SelectedAnime must still hold the title of the anime on
                // display.
                App.Animes.Remove(SelectedAnime);

                // Uses a different flag pattern from the edit and add handlers; see LoadAnime for
                // what each position reloads.
                LoadAnime(false, true, true, false, false, false, true, true, true, true, true, false, true, true,
                          true, true, true);

                SelectAnAnime();

                // Edit and Delete are disabled because no anime is loaded for editing after the
                // removal.
                cmdDelete.IsEnabled = false;
                cmdEdit.IsEnabled = false;
            }
        }

        /// <summary>
        ///     This function export the database of anime as a txt file
        /// </summary>
        private void cmdExport_Click(object sender, RoutedEventArgs e)
        {
            // Only the first LoadAnime flag is set and nothing else on the form is reloaded; the
            // message below tells the user the result is in anime.txt.
            LoadAnime(true, false, false, false, false, false, false, false, false, false, false, false, false, false,
                      false, false, false);

            MessageBox.Show("Database exported to file anime.txt.", "Information", MessageBoxButton.OK,
                            MessageBoxImage.Information);

            // Opens the export in Notepad from the user's Documents folder, so the file must be
            // written there under that exact name.
            Process.Start("notepad.exe", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\anime.txt");
        }

        /// <summary>
        ///     Manage the closing of the window by the top right button/alt+F4 etc.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hides both notification icons before shutting down; each one is null-checked before
            // use.
            if (App.nf != null)
            {
                App.nf.Visible = false;
            }

            if (App.frmAggiornamenti.nf != null)
            {
                App.frmAggiornamenti.nf.Visible = false;
            }

            // Shutdown ends the whole application, so closing the main window also closes every
            // other open window.
            Application.Current.Shutdown();
        }

        /// <summary>
        ///     Save the coordinate of the windows in XY position when the Windows is moved.
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // The position is saved on every move, so the last spot is kept even if the app ends
            // without a normal close.
            Settings.Default.PosMainY = Top;
            Settings.Default.PosMainX = Left;
            Settings.Default.Save();
        }

        /// <summary>
        ///     This function is called when the user want to change the image for the current anime.
        /// </summary>
        private void cmdChangeImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog allows one JPEG file at a time.
                var dialog = new OpenFileDialog
                    {
                        Filter = "Joint Photographic Experts Group - JPEG (*.JPEG, *.JPG)| *.jpg; *.jpeg",
                        Multiselect = false,
                        Title = "Select an image for the cover of this anime..."
                    };

                // ShowDialog returns a nullable bool; Convert.ToBoolean turns null into false, so
                // a cancelled or closed dialog skips the load.
                var ok = Convert.ToBoolean(dialog.ShowDialog());

                if (ok)
                {
                    // The whole file is read into a byte array and the file closed at once, so all
                    // later work uses the array only.
                    var fs = File.Open(dialog.FileName, FileMode.Open, FileAccess.Read);

                    var imageData = new byte[fs.Length];

                    fs.Read(imageData, 0, Convert.ToInt32(fs.Length));

                    fs.Close();

                    // A second stream over the same bytes is kept for System.Drawing, used only if
                    // a resize is chosen.
                    var imageStream = new MemoryStream(imageData);

                    // Builds the preview from the original bytes first, so the size check below
                    // reads the real image dimensions.
                    var anteprima = Functions.SetImage(imageData, -1);

                    // Resizing is offered only when both sides exceed the limit: an 800x400 image
                    // passes unchanged, while 1024x768 brings up the question.
                    if (anteprima.Source.Width > 640 && anteprima.Source.Height > 480)
                    {
                        if (
                            MessageBox.Show(
                                            "Your image is very big, do you want to automatically resize to an appropriate size?",
                                            "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                            MessageBoxResult.Yes)
                        {
                            var img = System.Drawing.Image.FromStream(imageStream);

                            // Resizes to a target of 640, the same bound as the width test, then
                            // rebuilds the preview from the new bytes.
                            var ridimensionata = Functions.CopyAndResizeImage(img, 640);

                            imageData = ridimensionata.ToArray();

                            anteprima = Functions.SetImage(imageData, -1);
                        }
                    }

                    // Only the form's image changes here; the anime record gets the bytes on the
                    // next save in cmdEdit_Click, which reads them back from this Source.
                    imgAnime.Source = anteprima.Source;
                }
            }
            catch (NotSupportedException)
            {
                // A file that cannot be decoded as an image ends here through
                // NotSupportedException; other exception types are not caught by this handler.
                MessageBox.Show("The file selected is not an image. Please select an image.", "Error",
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// This function show the image in full screen mode if the user click on the image.
        /// </summary>
        private void imgAnime_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //If the current anime has an image, we show it
            if (App.Animes.Search(SelectedAnime).Image != null)
                frmImage.ShowImage(SelectedAnime);
            else
                MessageBox.Show("Save the current anime before proceding into the Image subwindow", "Error",
                                MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// This function open a link to the Wikipedia site of the anime
        /// </summary>
        private void lblWikiLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens whatever text is in the Wikipedia box at the moment, including edits not yet
            // saved.
            Functions.OpenWebsite(txtWiki.Text);
        }

        /// <summary>
        /// This function moves all series back into the "to watch" series.
        /// </summary>
        private void cmdReset_Click(object sender, RoutedEventArgs e)
        {
            // After a Yes, the reset clears the current viewing of every anime and deletes all
            // rows of anime_visioni and anime_location.
            if (MessageBox.Show("If you press YES, ALL series will go into the \"To watch series\" category.",
                                 "Information", MessageBoxButton.YesNo, MessageBoxImage.Information) ==
                MessageBoxResult.Yes)
            {
                var resetVisioneCorrente = new SQLInstruction(@"UPDATE anime SET CurrentVisione=NULL");
                var cancellaVisioni = new SQLInstruction(@"DELETE FROM anime_visioni;");
                var cancellaLocazioni = new SQLInstruction(@"DELETE FROM anime_location;");

                // The && chain stops at the first statement that fails, so the later deletes are
                // skipped and ok is false in that case.
                var ok = resetVisioneCorrente.Execute() && cancellaVisioni.Execute() && cancellaLocazioni.Execute();

                if (!ok)
                {
                    MessageBox.Show("The reset of the animes has been unsuccessfull.", "Error", MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                }

                // A fresh data context is created because the rows were changed by raw SQL outside
                // the old context, which would otherwise keep its cached objects.
                App.DB = new DBDataContext();

                // The lists are reloaded even after a failed reset, so they show whatever the
                // database now holds.
                LoadAnime(false, true, false, false, false, false, false, false, false, false, true, false, false,
                          false, false, false, true);
            }
        }

        /// <summary>
        /// It tell is the field is empty or numeric range
        /// </summary>
        private void txtDimensioni_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text that is not all numeric chars is marked handled, so it never reaches the
            // text box.
            e.Handled = !frmFilters.AreAllValidNumericChars(e.Text);

            // This calls the window's own OnPreviewTextInput with the text box's event args.
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// If you press the button, the duration in minutes of the episode is increased of one.
        /// </summary>
        private void cmdPiuEp_Click(object sender, RoutedEventArgs e)
        {
            // An empty box starts at 1; otherwise the number is parsed and raised by one, so 24
            // becomes 25.
            if (string.IsNullOrEmpty(txtEpDuration.Text))
                txtEpDuration.Text = "1";
            else
                txtEpDuration.Text = (Convert.ToInt32(txtEpDuration.Text) + 1).ToString();

            // Any positive result re-enables the minus button.
            if (Convert.ToInt32(txtEpDuration.Text) > 0) cmdMenoEp.IsEnabled = true;
        }

        /// <summary>
        /// If you press the button, the duration in minutes of the episode is decreased of one.
        /// </summary>
        private void cmdMenoEp_Click(object sender, RoutedEventArgs e)
        {
            // The decrement mirrors the plus button: 24 becomes 23.
            if (string.IsNullOrEmpty(txtEpDuration.Text))
                txtEpDuration.Text = "1";
            else
                txtEpDuration.Text = (Convert.ToInt32(txtEpDuration.Text) - 1).ToString();

            // Reaching 0 disables minus, so the buttons cannot step below zero.
            if (Convert.ToInt32(txtEpDuration.Text) == 0) cmdMenoEp.IsEnabled = false;
        }

        /// <summary>
        /// Shall we disable the "-" button if we set the episode duration to 0?
        /// </summary>
        private void txtEpDuration_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the minus button in step with typed values as well: only the exact text 0
            // disables it, any other text enables it.
            if (txtEpDuration.Text == "0")
            {
                cmdMenoEp.IsEnabled = false;
                return;
            }
            cmdMenoEp.IsEnabled = true;
        }

        /// <summary>
        /// This function show a calculator to estimate the size of a single episode
        /// If the user accept, the new size will be placed in the text field.
        /// </summary>
        private void cmdCalc_Click(object sender, RoutedEventArgs e)
        {
            // The calculator gets the shared app icon and opens as a modal dialog.
            var calc = new frmCalc();

            calc.Icon = App.icona;

            // Proposes a per-episode size by integer division of the total size by the episode
            // count, with the count clamped to at least 1 so zero episodes cannot divide by zero.
            // Example: 700 over 12 episodes gives 58; an empty size gives 0.
            calc.txtSize.Text =
                (string.IsNullOrEmpty(txtDimensioni.Text) ? 0 : Convert.ToInt32(txtDimensioni.Text)/
                                                                (string.IsNullOrEmpty(txtPuntateTotali.Text)
                                                                     ? 1
                                                                     : Math.Max(1, Convert.ToInt32(txtPuntateTotali.Text)))).ToString();

            calc.ShowDialog();

            // Only when the calculator was accepted, its per-episode size is multiplied back by
            // the episode count: 58 over 12 episodes writes 696, and an empty count writes 0.
            if (calc.Action)
                txtDimensioni.Text =
                    (Convert.ToInt32(calc.txtSize.Text)*
                     (string.IsNullOrEmpty(txtPuntateTotali.Text) ? 0 : Convert.ToInt32(txtPuntateTotali.Text)))
                        .ToString();
        }

        /// <summary>
        /// When the list gots focus, there's a selection event
        /// </summary>
        private void ListGotFocus(object sender, RoutedEventArgs e)
        {
            // When a list gains focus with an item selected that is not the anime on display, the
            // selection logic is run again so the form follows that list.
            var lista = (ListBox) sender;

            var item = (ListBoxItem) lista.SelectedItem;

            if (item != null)
            {
                if (item.Content.ToString() != SelectedAnime)
                    ListSelectionChanged(sender, null);
            }
        }

        /// <summary>
        /// If the user check the editable check box, the
        /// combobox become editable and the add button 
        /// is enabled.
        /// </summary>
        private void chkDBChange_Checked(object sender, RoutedEventArgs e)
        {
            // One check state drives three controls at once: the genre combo becomes editable, the
            // Add button is enabled and the warning label is shown.
            cmbGenere.IsEditable = chkDBChange.IsChecked.Value;
            cmdAdd.IsEnabled = chkDBChange.IsChecked.Value;
            lblAvvisoGenre.Visibility = chkDBChange.IsChecked.Value ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// This function open the current selected sequel
        /// </summary>
        private void cmdOpen_Click(object sender, RoutedEventArgs e)
        {
            // Opens the sequel by the combo's item text; cmbSequel_SelectionChanged enables this
            // button only for an index above 0.
            ApriAnime(cmbSequel.SelectedItem.ToString());
        }

        /// <summary>
        /// This function select the specified anime in the list
        /// </summary>
        public bool ApriAnime(string Titolo)
        {
            // Searches the four lists in a fixed order (to watch, watching, ongoing, watched) and
            // selects the first item whose text equals the title exactly; false means no list
            // holds it.
            var item = lstSerieDaVedere.Items.OfType<ListBoxItem>().FirstOrDefault(a => a.Content.ToString() == Titolo);

            if (item != null)
            {
                Functions.SelectAnItem(lstSerieDaVedere, item);
            }
            else
            {
                item =
                    lstSerieInVisione.Items.OfType<ListBoxItem>().FirstOrDefault(a => a.Content.ToString() == Titolo);

                // A title missing from this list leaves item null, and the search falls through to
                // the next list.
                if (lstSerieInVisione.Items.IndexOf(item) != -1)
                {
                    Functions.SelectAnItem(lstSerieInVisione, item);
                }
                else
                {
                    item =
                        lstSerieOngoing.Items.OfType<ListBoxItem>().FirstOrDefault(
                                                                                   a =>
                                                                                   a.Content.ToString() == Titolo);

                    if (lstSerieOngoing.Items.IndexOf(item) != -1)
                    {
                        Functions.SelectAnItem(lstSerieOngoing, item);
                    }
                    else
                    {
                        item =
                            lstSerieViste.Items.OfType<ListBoxItem>().FirstOrDefault(
                                                                                     a =>
                                                                                     a.Content.ToString() == Titolo);

                        if (lstSerieViste.Items.IndexOf(item) != -1)
                            Functions.SelectAnItem(lstSerieViste, item);
                        else
                            return false;
                    }
                }
            }

            // Reached after any successful selection.
            return true;
        }

        /// <summary>
        /// When the "sequel" combo box is filled with a value the open butyton is enabled.
        /// </summary>
        private void cmbSequel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 is the no-sequel entry, so Open is enabled only when a real anime is picked.
            if (cmbSequel.SelectedIndex > 0)
                cmdOpen.IsEnabled = true;
            else
                cmdOpen.IsEnabled = false;
        }

        /// <summary>
        /// This function add an anime
        /// </summary>
        private void cmdAddAnime_Click(object sender, RoutedEventArgs e)
        {
            // A new anime is created under the placeholder title Noname, so finding one means the
            // last added anime has not been renamed yet, and another add is blocked.
            var senzaNome = App.Animes.Search("Noname");

            if (senzaNome != null)
            {
                MessageBox.Show("Complete the current Anime before adding another one", "Warning", MessageBoxButton.OK,
                                MessageBoxImage.Warning);
            }
            else
            {
                // AddEmpty inserts the placeholder record; the lists are then reloaded and the new
                // record is selected by that title.
                App.Animes.AddEmpty();

                LoadAnime(false, true, true, false, false, false, true, false, false, true, false, false, false, false,
                          false, false, true);

                ApriAnime("Noname");
            }
        }

        /// <summary>
        /// This function show the prequel of the current anime
        /// </summary>
        private void cmdViewP_Click(object sender, RoutedEventArgs e)
        {
            // Opens the prequel by the title shown in its text box; if no list holds that title,
            // ApriAnime returns false and nothing changes.
            ApriAnime(txtPrequel.Text);
        }

        /// <summary>
        /// This function open the project website when clicking on the program name
        /// </summary>
        private void txtNotice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the project page through the same helper used for the Wikipedia link.
            Functions.OpenWebsite("http://sourceforge.net/projects/animevision/");
        }

        /// <summary>
        /// This function copy the title in the clipboard when CTRL+C is pressed.
        /// </summary>
        private void ListBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies the selected title; Keyboard.Modifiers must equal Control alone, so
            // Ctrl+Shift+C does nothing.
            var list = (ListBox) sender;

            if (list.SelectedIndex != -1)
            {
                if (e.Key == Key.C && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    var item = (ListBoxItem) list.SelectedItem;

                    Clipboard.SetData(DataFormats.Text, item.Content.ToString());
                }
            }
        }

        /// <summary>
        /// If the user check the editable check box, the demographic combobox become editable.
        /// </summary>
        private void chkAddDemo_Checked(object sender, RoutedEventArgs e)
        {
            // A new demographic can be typed only while this box is checked; cmdEdit_Click stores
            // the typed text when the anime is saved.
            cmbDemographic.IsEditable = chkAddDemo.IsChecked.Value;
        }

        /// <summary>
        /// The user can check if there's a software's update manually
        /// </summary>
        private void cmdCheck_Click(object sender, RoutedEventArgs e)
        {
            // The update check runs on its own thread so the window stays responsive; true reaches
            // UpdateCheck as its object parameter.
            var t = new Thread(Functions.UpdateCheck);

            t.Start(true);
        }

        /// <summary>
        /// Manage the website list, show the correct values in the correct textbox for the selected item.
        /// </summary>
        private void lstWebsites_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Website Edit and Delete are enabled only while a site is selected, and the fields
            // are filled with that site's URL and description.
            if (lstWebsites.SelectedIndex != -1)
            {
                var selezionato = (ListBoxItem) lstWebsites.SelectedItem;

                var a = App.Animes.Search(SelectedAnime);

                // The site is found by the anime and the list item's text, which is the site's
                // URL.
                var sito = App.SitiWebs.Search(a, selezionato.Content.ToString());

                txtURL.Text = sito.Website;
                txtURLDescription.Text = sito.Descrizione;

                cmdEditW.IsEnabled = true;
                cmdDelW.IsEnabled = true;
            }
            else
            {
                cmdEditW.IsEnabled = false;
                cmdDelW.IsEnabled = false;
            }
        }

        /// <summary>
        /// Edit a site
        /// </summary>
        private void cmdEditW_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtURL.Text) && !string.IsNullOrEmpty(txtURLDescription.Text))
            {
                var a = App.Animes.Search(SelectedAnime);

                // Looks up the new URL: a hit blocks the edit unless it is the very site being
                // edited, matched by its list text, in the same way titles are checked in
                // cmdEdit_Click.
                var sito = App.SitiWebs.Search(a, txtURL.Text);

                var selezionato = (ListBoxItem) lstWebsites.SelectedItem;

                if (sito != null)
                {
                    if (selezionato.Content.ToString() != txtURL.Text)
                    {
                        MessageBox.Show("There is already a Website with that URL, please select another URL",
                                        "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                if (RegularExpressions.CheckIfURLValid(txtURL.Text))
                {
                    // Edit finds the site by its old URL taken from the list item and writes the
                    // new URL and description.
                    App.SitiWebs.Edit(a, selezionato.Content.ToString(), txtURL.Text, txtURLDescription.Text);

                    // The list is reloaded before both fields are cleared.
                    LoadWebsites(a);

                    txtURL.Text = "";
                    txtURLDescription.Text = "";
                }
                else
                {
                    MessageBox.Show("Please insert a VALID URL!", "Warning", MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK,
                                MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Add a site
        /// </summary>
        private void cmdAddW_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtURL.Text) && !string.IsNullOrEmpty(txtURLDescription.Text))
            {
                var a = App.Animes.Search(SelectedAnime);

                // Any site of this anime that already has the same URL blocks the add.
                var sito = App.SitiWebs.Search(a, txtURL.Text);

                if (sito != null)
                {
                    MessageBox.Show("There is already a Website with that URL, please select another URL", "Warning",
                                    MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                if (RegularExpressions.CheckIfURLValid(txtURL.Text))
                {
                    App.SitiWebs.Add(a, txtURL.Text, txtURLDescription.Text);

                    LoadWebsites(a);

                    txtURL.Text = "";
                    txtURLDescription.Text = "";
                }
                else
                {
                    MessageBox.Show("Please insert a VALID URL!", "Warning", MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK,
                                MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Remove a website
        /// </summary>
        private void cmdDelW_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this Website?", "Question", MessageBoxButton.YesNo,
                                 MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Removal uses the URL from the selected list item.
                var selezionato = (ListBoxItem) lstWebsites.SelectedItem;

                var a = App.Animes.Search(SelectedAnime);

                App.SitiWebs.Remove(a, selezionato.Content.ToString());

                LoadWebsites(a);

                txtURL.Text = "";
                txtURLDescription.Text = "";
            }
        }

        /// <summary>
        /// This function copy the title in the clipboard when CTRL+C is pressed.
        /// </summary>
        private void lstSongs_KeyDown(object sender, KeyEventArgs e)
        {
            // Song items hold text with a | separator; Ctrl+C copies the trimmed part after the
            // first |, so "1 | Opening" gives "Opening". With no |, IndexOf gives -1, the start
            // becomes 0 and the whole text is copied.
            var list = (ListBox) sender;

            if (list.SelectedIndex != -1)
            {
                if (e.Key == Key.C && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    var item = (ListBoxItem) list.SelectedItem;

                    Clipboard.SetData(DataFormats.Text,
                                       item.Content.ToString().Substring(item.Content.ToString().IndexOf("|") + 1).
                                            Trim());
                }
            }
        }

        /// <summary>
        /// This function show the "frmabout" window
        /// </summary>
        private void cmdAbout_Click(object sender, RoutedEventArgs e)
        {
            // The about box gets the shared app icon and opens as a modal dialog.
            var aForm = new frmAbout();

            aForm.Icon = App.icona;

            aForm.ShowDialog();
        }

        /// <summary>
        /// Do we need to hide the form with the tooltip setting set?
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
            // With the tray setting on, minimising hides the window; the base call still runs so
            // the normal state change handling takes place.
            if (Settings.Default.Trayicon)
            {
                if (WindowState == WindowState.Minimized)
                {
                    Hide();
                }
            }

            base.OnStateChanged(e);
        }

        /// <summary>
        /// Here we hide the window if we check the tray icon.
        /// </summary>
        private void chkTrayIcon_Checked(object sender, RoutedEventArgs e)
        {
            // Saves the tray choice and shows or hides App.nf to match it.
            if (chkTrayIcon.IsChecked == true)
            {
                Functions.CambiaSetting("Trayicon", true);

                App.nf.Visible = true;
            }
            else
            {
                Functions.CambiaSetting("Trayicon", false);

                App.nf.Visible = false;
            }
        }

        /// <summary>
        /// Run the desired module
        /// </summary>
        private void cmdRunModule_Click(object sender, RoutedEventArgs e)
        {
            // Times the whole run and shows the elapsed milliseconds in txtSpeed.
            var stopWatch = new Stopwatch();

            stopWatch.Start();

            var selezionato = (ListBoxItem) lstModules.SelectedItem;

            // The module name is the item text before the first sepBarra separator, trimmed; the
            // script is stopped first and then started, so running a module that is already active
            // restarts it.
            App.sc.StopScript(selezionato.Content.ToString().Split(Functions.sepBarra)[0].Trim());

            App.sc.RunScript(selezionato.Content.ToString().Split(Functions.sepBarra)[0].Trim());

            // VisualizzaModuli refreshes the module view for that name inside the timed span, so
            // its cost is part of the shown time.
            VisualizzaModuli(selezionato.Content.ToString().Split(Functions.sepBarra)[0].Trim());

            stopWatch.Stop();

            txtSpeed.Text = stopWatch.ElapsedMilliseconds.ToString();
        }
    }
}
