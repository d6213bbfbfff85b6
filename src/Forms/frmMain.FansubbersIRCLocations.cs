/*
 * Drives the main window's fansubbing-group editor, IRC server picker and location checkbox list
 * against App.DB and the App.Fansubs, App.IRCS and App.Animes helpers. Adding, editing or deleting
 * a group all end in UpdateAfterFansubbingOp, which rebuilds the lists and re-runs the selection
 * handler so the fields and buttons match the new data. The server combo keeps "None" at index 0,
 * so only an index above 0 enables opening the IRC link. Location checkboxes are built by
 * LoadLocazioni, and AggiornaLocazioni then ticks those linked to an anime with their
 * Checked/Unchecked handlers detached.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Linq;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using AnimeVision.Generic;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmMain.xaml
    /// </summary>
    public partial class frmMain : System.Windows.Window
    {

        /// <summary>
        /// Links the anime selected in the main window to the group named by the ticked checkbox,
        /// saving at once, then refreshes that anime's group ticks.
        /// </summary>
        private void FansubberCheck(object sender, RoutedEventArgs e)
        {
            Anime Ris = App.Animes.Search(SelectedAnime);
            CheckBox chk = (CheckBox)sender;
            Anime_Fansubber NewFans = new Anime_Fansubber();
            NewFans.IDAnime = Ris.ID;
            // Single throws unless exactly one group has this exact name, so group names must stay
            // unique, which add and edit enforce.
            NewFans.IDFansubber = ((from g in App.DB.Fansubbers where g.Nome == (string)chk.Content select g.ID)).AsParallel().Single();
            // Inserting at Count appends the new link at the end.
            Ris.Anime_Fansubbers.Insert(Ris.Anime_Fansubbers.Count, NewFans);
            App.DB.SubmitChanges();
            AggiornaFanSubbers(App.Animes.Search(SelectedAnime), (string)chk.Content);
        }



        //Fansubbing Groups
        void lstFansubbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstFansubbers.SelectedIndex != -1)
            {
                CheckBox itm = (CheckBox)lstFansubbers.SelectedItem;
                Fansubber ris = App.Fansubs.Search((string)itm.Content);
                txtIRCChannel.Text = ris.IRC;
                // With no server set this picks "None" at index 0; otherwise the server's position
                // in the combo, which is -1 if the name isn't listed and then also disables the
                // IRC button below.
                cmbIRCServer.SelectedIndex = ris.IRCServer.HasValue ? cmbIRCServer.Items.IndexOf(ris.IRCServer1.Server) : 0;
                if (cmbIRCServer.SelectedIndex > 0)
                    cmdOpenIRC.IsEnabled = true;
                else
                    cmdOpenIRC.IsEnabled = false;
                txtTeamName.Text = ris.Nome;
                txtURLWebsite.Text = ris.URL;
                cmdDelFan.IsEnabled = true;
                cmdEditFan.IsEnabled = true;
                return;
            }
            // Reached when nothing is selected (SelectedIndex -1), so no action can run without a
            // group.
            cmdOpenIRC.IsEnabled = false;
            cmdDelFan.IsEnabled = false; cmdEditFan.IsEnabled = false;
        }

        
        private void cmdDelFan_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this Fansubbing group? (This operation is DB wide and will affect every anime!!!)", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                CheckBox itm = (CheckBox)lstFansubbers.SelectedItem;
                // Removal is by name, and null is passed on so no group is re-ticked afterwards.
                App.Fansubs.Remove((string)itm.Content);
                UpdateAfterFansubbingOp(sender, null);
            }
        }
        private void cmdEditFan_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTeamName.Text))
            {
                Fansubber Existing = App.Fansubs.Search(txtTeamName.Text);
                CheckBox itm = (CheckBox)lstFansubbers.SelectedItem;
                // Only a clash with a different group is refused: editing "ABC" without renaming
                // finds "ABC" itself and passes.
                if (Existing != null && (string)itm.Content != txtTeamName.Text)
                {
                    MessageBox.Show("There is already a fansubbing group with that name, please select another name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                Regex reg = new Regex(@"^https?\://[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,3}(/\S*)?$");
                // An empty URL is allowed, so the website stays optional.
                if (reg.IsMatch(txtURLWebsite.Text) | string.IsNullOrEmpty(txtURLWebsite.Text))
                {
                    // The server is resolved by the text typed in the combo and created if not
                    // already present.
                    IRCServer ircServer = App.IRCS.IfNotPresentAdd(cmbIRCServer.Text);
                    Fansubber ris = App.Fansubs.Edit((string)itm.Content, txtTeamName.Text, ircServer, txtIRCChannel.Text, txtURLWebsite.Text);
                    UpdateAfterFansubbingOp(sender, ris);
                    return;
                }
                MessageBox.Show("Please insert a VALID URL!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        /// <summary>
        /// Order matters: the group list is reloaded before the anime's ticks are reapplied, unused
        /// servers are pruned before the combo is refilled, and the selection handler runs last to
        /// resync fields and buttons with whatever is then selected.
        /// </summary>
        private void UpdateAfterFansubbingOp(object sender, Fansubber ris)
        {
            LoadFanSubbers();
            // An empty name is passed when no group was produced, as after a delete.
            AggiornaFanSubbers(App.Animes.Search(SelectedAnime), ris == null ? "" : ris.Nome);
            App.IRCS.ClearAllUnusedIRCS();
            LoadIRCServer();
            lstFansubbers_SelectionChanged(sender, null);
        }

        private void cmdAddFan_Click(object sender, RoutedEventArgs e)
        {
            // A name of only spaces is rejected, though the text is stored as typed, without
            // trimming.
            if (!string.IsNullOrEmpty(txtTeamName.Text.Trim()))
            {
                IRCServer ircServer = App.IRCS.IfNotPresentAdd(cmbIRCServer.Text);

                Fansubber Existing = App.Fansubs.Search(txtTeamName.Text);
                if (Existing != null)
                {
                    MessageBox.Show("There is already a fansubbing group with that name, please select another name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                Fansubber ris = App.Fansubs.Add(txtTeamName.Text, ircServer, txtIRCChannel.Text, txtURLWebsite.Text);
                UpdateAfterFansubbingOp(sender, ris);
                return;
            }
            MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }


        /// <summary>
        /// Index 0 is the "None" placeholder and servers follow alphabetically from index 1;
        /// selecting index 0 leaves the open button disabled via cmbIRCServer_SelectionChanged.
        /// </summary>
        private void LoadIRCServer()
        {
            cmbIRCServer.Items.Clear();
            cmbIRCServer.Items.Add("None");
            var items = (from i in App.DB.IRCServers orderby i.Server select i.Server).AsParallel().AsOrdered();
            foreach (var item in items)
            {
                cmbIRCServer.Items.Add(item);
            }
            cmbIRCServer.SelectedIndex = 0;
        }

        /// <summary>
        /// Saves the combo's text as a new server row, submitting first so the generated ID is
        /// available, then reloads the combo and reselects the new entry; the incoming IDIRC value
        /// is overwritten.
        /// </summary>
        private int AddNewIRCServer(int IDIRC)
        {
            IRCServer NewItm = new IRCServer();
            NewItm.Server = cmbIRCServer.Text;
            App.DB.IRCServers.InsertOnSubmit(NewItm);
            App.DB.SubmitChanges();
            IDIRC = NewItm.ID;
            LoadIRCServer();
            cmbIRCServer.SelectedIndex = cmbIRCServer.Items.IndexOf(NewItm.Server);
            return IDIRC;
        }

        private void cmbIRCServer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbIRCServer.SelectedIndex > 0)
                cmdOpenIRC.IsEnabled = true;
            else
                cmdOpenIRC.IsEnabled = false;
        }

        private void cmdOpenIRC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("irc://" + cmbIRCServer.SelectedItem + "/" + txtIRCChannel.Text.Replace("#", ""));
            }
            catch (Exception)
            {
                // Any failure to launch is reported as a missing IRC client.
                MessageBox.Show("No IRC Client installed on the current computer", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        //Locazione
        void LoadLocazioni()
        {
            // Location names come back sorted, so the checkboxes appear alphabetically.
            var items = (from l in App.DB.Locations orderby l.Locazione select l.Locazione).AsParallel().AsOrdered();
            List<CheckBox> checks = new List<CheckBox>();
            foreach (var item in items)
            {
                CheckBox chk = new CheckBox();
                chk.Content = item;
                chk.Tag = "Location";
                chk.ContextMenu = CreaLocazioniContextMenu(chk);
                chk.Checked += new RoutedEventHandler(chk_Checked);
                chk.Unchecked += new RoutedEventHandler(chk_Unchecked);
                chk.MouseDoubleClick += new MouseButtonEventHandler(LocationDoubleClick);
                checks.Add(chk);
            }
            // The List itself becomes ItemsSource; AggiornaLocazioni casts it back to
            // List<CheckBox>, so the source must stay a List.
            treeLocation.ItemsSource = checks;
        }
        /// <summary>
        /// Both menu items carry the checkbox in Tag so their click handlers can tell which
        /// location was right-clicked.
        /// </summary>
        ContextMenu CreaLocazioniContextMenu(CheckBox itm)
        {
            MenuItem FilterItm = new MenuItem();
            FilterItm.Header = "Filter by selection";
            FilterItm.Tag = itm;
            FilterItm.Click += new RoutedEventHandler(Filter_Click);

            MenuItem DeleteItm = new MenuItem();
            DeleteItm.Header = "Delete selection";
            DeleteItm.Tag = itm;
            DeleteItm.Click += new RoutedEventHandler(cmdDeleteL_Click);

            ContextMenu cntx = new ContextMenu();
            cntx.Items.Add(FilterItm);
            cntx.Items.Add(DeleteItm);
            return cntx;
        }

        /// <summary>
        /// Double-clicking replaces all current filters with a single equality filter on this
        /// location.
        /// </summary>
        private void LocationDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CheckBox itm = (CheckBox)sender;
            App.frmFiltri.ClearFiltri();
            App.frmFiltri.AddFiltro("Location", (string)itm.Content, true, false, true, ConfrontoOperande.EQUAL);
        }

        private void AggiornaLocazioni(Anime ris)
        {
            // Joins Locations with Anime_Locations to get the names of the locations linked to
            // this anime.
            var ItemsDB = (from g in App.DB.Locations from r in App.DB.Anime_Locations orderby g.Locazione where r.IDAnime == ris.ID && g.ID == r.IDLocation select g.Locazione).AsParallel();
            var collection = (List<CheckBox>)treeLocation.ItemsSource;
            // Every ticked box is cleared first, with handlers detached so the reset doesn't run
            // chk_Checked or chk_Unchecked as if the user had clicked.
            foreach (var cbs in collection.Where(i => i.IsChecked.GetValueOrDefault()))
            {
                cbs.Checked -= new RoutedEventHandler(chk_Checked);
                cbs.Unchecked -= new RoutedEventHandler(chk_Unchecked);
                cbs.IsChecked = false;
                cbs.Checked += new RoutedEventHandler(chk_Checked);
                cbs.Unchecked += new RoutedEventHandler(chk_Unchecked);
            }
            foreach (var itm in ItemsDB)
            {
                var matches = collection.Where(i => (string)i.Content == itm);
                // Names with no matching checkbox are skipped.
                if (matches.Count() > 0)
                {
                    var cbs = matches.First();
                    cbs.Checked -= new RoutedEventHandler(chk_Checked);
                    cbs.Unchecked -= new RoutedEventHandler(chk_Unchecked);
                    // Always true here, since itm comes from ItemsDB; handlers are again detached
                    // during the change.
                    cbs.IsChecked = ItemsDB.Contains(itm);
                    cbs.Checked += new RoutedEventHandler(chk_Checked);
                    cbs.Unchecked += new RoutedEventHandler(chk_Unchecked);
                }
            }
        }
    }
}
