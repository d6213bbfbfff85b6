/*
 * Lets the user check for and install program updates from the server at App.AppURL. Checking
 * downloads two master list files asynchronously and parses each into UpdateGroup lists. Each list
 * is shown as a tree of groups with one checkbox per revision. Installing downloads every checked
 * revision, plus the core updater when the Application tree is processed, and tracks all transfers
 * in Manager for a combined progress bar. UpdatesOngoing counts the pending transfers, and
 * reaching zero triggers the next phase: enabling Check again after a list refresh, or running the
 * post-install steps after downloads. The WebClient events are raised on the UI thread that
 * started them, which is why the handlers can touch controls directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnimeVision.Generic;
using System.Net;
using System.IO;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmUpdate.xaml
    /// </summary>
    public partial class frmUpdate : Window
    {
        /// <summary>
        /// Backing field for UpdatesOngoing; code should assign through the property so the label
        /// stays in sync.
        /// </summary>
        private int updatesongoing = 0;
        /// <summary>
        /// Number of downloads still pending in the current phase; each completion handler
        /// decrements it and acts when it reaches zero.
        /// </summary>
        public int UpdatesOngoing
        {
            get { return updatesongoing; }
            set 
            { 
                updatesongoing = value;
                lblThreads.Text = updatesongoing.ToString() + " threads still working";
            }
        }

        /// <summary>
        /// These lists are cleared and refilled in place rather than replaced, so the references
        /// stored in each TreeView's Tag in Window_Loaded stay valid.
        /// </summary>
        internal List<UpdateGroup> UpdatesModules = new List<UpdateGroup>();
        internal List<UpdateGroup> UpdatesApp = new List<UpdateGroup>();
        internal List<UpdateGroup> UpdatesDB = new List<UpdateGroup>();

        /// <summary>
        /// One entry per active file download, linking the WebClient to its byte counts and to its
        /// UpdateGroup; it is recreated by each Update click.
        /// </summary>
        List<Dimensioni> Manager;

        /// <summary>
        /// Running total of enabled (installable) revisions across the categories shown since the
        /// last check.
        /// </summary>
        public int UpdNum = 0;
        public System.Windows.Forms.NotifyIcon nf = new System.Windows.Forms.NotifyIcon();

        public frmUpdate()
        {
            InitializeComponent();
        }

        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public void cmdCheck_Click(object sender, RoutedEventArgs e)
        {
            // Resets counters and the UI before a new check; the counter is raised to 2 because
            // exactly two list downloads are started below.
            UpdNum = 0;
            UpdatesOngoing = 0;
            txtLog.Text = "";
            lblInformations.Text = "No update has been selected so no information is available. Please select the update / module to apply.";
            lblInformations.FontWeight = FontWeights.Bold;
            cmdUpdate.IsEnabled = false;
            UpdatesOngoing += 2;
            ScaricaElenco(App.AppURL + "updates/UpdateModules.txt", "Modules");
            ScaricaElenco(App.AppURL + "updates/UpdateApplication.txt", "Application");
        }

        /// <summary>
        /// Rebuilds the tree under the first root item of Dest: one TreeViewItem per group and,
        /// under it, one checkbox per revision. Type chooses the selection handler and how the
        /// installed revision is read.
        /// </summary>
        private void Visualizza(TreeView Dest, List<UpdateGroup> Updates, string Type)
        {
            TreeViewItem Radice = (TreeViewItem)Dest.Items[0];
            // The root item is expected to exist already in the XAML; only its children are
            // rebuilt.
            Radice.Items.Clear();
            int Conta = 0;
            foreach (UpdateGroup Grp in Updates)
            {
                TreeViewItem Gruppo = new TreeViewItem();
                Gruppo.Header = Grp.Name;
                switch (Type)
                {
                    case "Modules":
                        Gruppo.Selected += new RoutedEventHandler(ShowRevision);
                        break;
                    case "Application":
                        Gruppo.Selected += new RoutedEventHandler(ShowRevisionApp);
                        break;
                    case "Database":
                        Gruppo.Selected += new RoutedEventHandler(ShowRevisionDB);
                        break;
                }
                foreach (Update Up in Grp.Updates)
                {
                    CheckBox Rev = new CheckBox();
                    Rev.Content = Up.Rev;
                    Rev.Click += new RoutedEventHandler(ShowDetail);
                    Rev.Checked += new RoutedEventHandler(ControllaSeAttivo);
                    Rev.Unchecked += new RoutedEventHandler(ControllaSeAttivo);
                    // -1 stays as the installed revision only if Type matches none of the three
                    // cases.
                    int Value = -1;
                    switch (Type)
                    {
                        case "Modules":
                            Value = Functions.GetRevision(Gruppo.Header.ToString());
                            break;
                        case "Application":
                            Value = Functions.GetRevision();
                            break;
                        case "Database":
                            Value = Functions.GetRevisionDB();
                            break;
                    }
                    // The installed revision is kept in Tag so ShowDetail can show it without
                    // querying again.
                    Rev.Tag = Value;
                    // A revision can be ticked only when the update's SearchAllowedFrom accepts
                    // the installed revision; only such revisions are counted as available.
                    if (Up.SearchAllowedFrom(Value))
                    {
                        Rev.IsEnabled = true;
                        Conta += 1;
                    }
                    else
                    {
                        Rev.IsEnabled = false;
                    }
                    Gruppo.Items.Add(Rev);
                }
                Radice.Items.Add(Gruppo);
            }
            ExpandTreeView(Dest);
            UpdNum += Conta;
            UpdateTrayIcon.CreateTrayIcon();
            txtLog.Text = txtLog.Text + "There are " + Conta.ToString() + " updates available for the category " + Type + Environment.NewLine;
        }

        private void ShowRevisionDB(object sender, RoutedEventArgs e)
        {
            int Actual = Functions.GetRevisionDB();
            lblInformations.Text = "Database Core." + Environment.NewLine + "Actual Revision " + Actual.ToString();
        }

        private void ShowRevisionApp(object sender, RoutedEventArgs e)
        {
            int Actual = Functions.GetRevision();
            lblInformations.Text = "Application Core." + Environment.NewLine + "Actual Revision " + Actual.ToString();
        }

        private void ShowRevision(object sender, RoutedEventArgs e)
        {
            // Group items carry the module name in Header, which is also the key used to read its
            // installed revision.
            TreeViewItem Rev = (TreeViewItem)sender;
            int Actual = Functions.GetRevision(Rev.Header.ToString());
            lblInformations.Text = "Module " + Rev.Header.ToString() + "." + Environment.NewLine + "Actual Revision " + Actual.ToString();
        }

        /// <summary>
        /// Enables the Update button whenever at least one checkbox in the same tree is ticked,
        /// walking checkbox → group → root and collecting every checkbox under that root.
        /// </summary>
        private void ControllaSeAttivo(object sender, RoutedEventArgs e)
        {
            CheckBox itm = (CheckBox)sender;
            TreeViewItem parent = (TreeViewItem)itm.Parent;
            TreeViewItem radice = (TreeViewItem)parent.Parent;
            // Flattens group items into their child controls and keeps only checkboxes, so any
            // other child type is ignored.
            List<CheckBox> lst = radice.Items.Cast<TreeViewItem>()     //Cast to TreeViewItems
             .SelectMany(i => i.Items.Cast<Control>(), (i, ip) => new { i, ip })    //Cast to controls
             .Where(a => a.ip.GetType() == typeof(CheckBox))    //Take only checkboxes
             .Select(a => a.ip).Cast<CheckBox>().ToList();
            bool Status = false;
            foreach (CheckBox cb in lst)
            {
                if (cb.IsChecked == true)
                {
                    Status = true;
                }
            }
            cmdUpdate.IsEnabled = Status;
        }

        /// <summary>
        /// Shows the description of the clicked revision by walking up to the TreeView and using
        /// the UpdateGroup list stored in its Tag.
        /// </summary>
        private void ShowDetail(object sender, RoutedEventArgs e)
        {
            CheckBox itm = (CheckBox)sender;
            TreeViewItem parent = (TreeViewItem)itm.Parent;
            TreeViewItem radice = (TreeViewItem)parent.Parent;
            TreeView albero = (TreeView)radice.Parent;
            List<UpdateGroup> List = (List<UpdateGroup>)albero.Tag;
            // Matches on both group name and revision number; First throws if the displayed
            // checkbox has no matching entry in the list.
            Update DataChange = List.SelectMany(a => a.Updates, (a, au) => new { a, au })
                .Where(a => a.a.Name == parent.Header.ToString() && a.au.Rev == Convert.ToInt32(itm.Content)).Select(a => a.au).First();
            lblInformations.Text = "Revision " + DataChange.Rev + " of the group " + parent.Header.ToString() + " (Actual Revision is " + Convert.ToInt32(itm.Tag).ToString() + ")." + Environment.NewLine + DataChange.Description;
            lblInformations.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// Starts an asynchronous download of one master list; Type ("Modules", "Application" or
        /// "Database") decides which list and tree the result fills.
        /// </summary>
        private void ScaricaElenco(string URL, string Type)
        {
            cmdCheck.IsEnabled = false;
            // Create connection to remote website
            txtLog.Text = txtLog.Text + "Downloading the master update file for " + Type + "..." + Environment.NewLine;
            txtLog.Text = txtLog.Text + "URL of download is \"" + URL + "\"" + Environment.NewLine;
            WebClient client = new WebClient();
            client.DownloadDataAsync(new Uri(URL));
            client.DownloadDataCompleted += new DownloadDataCompletedEventHandler(CompletedDownloadCheck);
            // The category is stored in the client's Warning header so the completion handler can
            // read it back from the same WebClient and tell the two concurrent downloads apart.
            client.Headers.Add(HttpRequestHeader.Warning, Type);
        }

        /// <summary>
        /// Parses a downloaded master list into the matching UpdateGroup list and displays it; on
        /// error it only logs. In both cases it decrements the pending counter.
        /// </summary>
        private void CompletedDownloadCheck(object sender, DownloadDataCompletedEventArgs e)
        {
            //Check if internet connection was available
            if (e.Error == null)
            {
                WebClient client = (WebClient)sender;

                txtLog.Text = txtLog.Text + "Master update file received." + Environment.NewLine;
                byte[] data = e.Result;
                MemoryStream stream = new MemoryStream(data);
                TextReader tr = new StreamReader(stream);

                // List format, one value per line: group count; then for each group its name and
                // revision count; then for each revision its number, description, download URL and
                // a line of allowed source revisions split on Functions.sepVirgola. Example: "1",
                // "Core", "1", "5", "text", "url", "3,4" gives one group with revision 5
                // installable from 3 or 4.
                int cnt = Convert.ToInt32(tr.ReadLine());
                List<UpdateGroup> Upd = null;
                switch (client.Headers.Get(HttpRequestHeader.Warning.ToString()))
                {
                    case "Modules":
                        Upd = UpdatesModules;
                        break;
                    case "Application":
                        Upd = UpdatesApp;
                        break;
                    case "Database":
                        Upd = UpdatesDB;
                        break;
                }
                // Clearing the existing list object keeps the tree Tag references pointing at the
                // new data.
                Upd.Clear();
                for (int i = 0; i < cnt; i++)
                {
                    UpdateGroup grp = new UpdateGroup(tr.ReadLine());
                    int nRevisioni = Convert.ToInt32(tr.ReadLine());
                    for (int r = 0; r < nRevisioni; r++)
                    {
                        int Rev = Convert.ToInt32(tr.ReadLine());
                        string Descrizione = tr.ReadLine();
                        string Indirizzo = tr.ReadLine();
                        Update up = new Update(Rev, Descrizione, Indirizzo);
                        string[] arrFrom = tr.ReadLine().Split(Functions.sepVirgola);
                        foreach (string ic in arrFrom)
                        {
                            // Each entry must be an integer; Convert.ToInt32 throws on any other
                            // text.
                            up.InsertAllowedFrom(Convert.ToInt32(ic));
                        }
                        grp.InsertUpdate(up);
                    }
                    Upd.Add(grp);
                }
                switch (client.Headers.Get(HttpRequestHeader.Warning.ToString()))
                {
                    case "Modules":
                        Visualizza(lstModules, UpdatesModules, "Modules");
                        break;
                    case "Application":
                        Visualizza(lstApplication, UpdatesApp, "Application");
                        break;
                    case "Database":
                        Visualizza(lstDatabase, UpdatesDB, "Database");
                        break;
                }
                txtLog.Text = txtLog.Text + "Identificated " + cnt.ToString() + " groups and " + Upd.Sum(a => a.Updates.Count()) + " revisions" + Environment.NewLine;
            }
            else
            {
                txtLog.Text = txtLog.Text + "An error occurred while trying to contact the website. Please check if your internet connection is available" + Environment.NewLine;
            }
            // When both list downloads have reported back, the counter is 0 and Check is offered
            // again.
            UpdatesOngoing -= 1;
            if (UpdatesOngoing == 0)
                cmdCheck.IsEnabled = true;
        }

        /// <summary>
        /// Expands the root and every group so all revision checkboxes are visible; checkboxes
        /// themselves are leaves.
        /// </summary>
        private void ExpandTreeView(TreeView dest)
        {
            TreeViewItem root = (TreeViewItem)dest.Items[0];
            root.IsExpanded = true;
            IEnumerable<TreeViewItem> Childrens = root.Items.Cast<TreeViewItem>().Where(i => i.GetType() == typeof(TreeViewItem));
            foreach (TreeViewItem i in Childrens)
            {
                i.IsExpanded = true;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each tree carries its own UpdateGroup list in Tag; ShowDetail and ExecuteUpdate read
            // it back from there.
            lstApplication.Tag = UpdatesApp;
            lstDatabase.Tag = UpdatesDB;
            lstModules.Tag = UpdatesModules;
            lblRevisions.Text = "Application Core : " + Functions.GetRevision().ToString() + Environment.NewLine + "Database Core : " + Functions.GetRevisionDB().ToString();
        }

        private void cmdUpdate_Click(object sender, RoutedEventArgs e)
        {
            // All three buttons are disabled until Completato sees every download finish or
            // reports an error.
            cmdUpdate.IsEnabled = false;
            cmdCheck.IsEnabled = false;
            cmdClose.IsEnabled = false;
            Manager = new List<Dimensioni>();
            // ExecuteUpdate raises this once per download it starts; Completato lowers it.
            UpdatesOngoing = 0;
            ExecuteUpdate(lstModules, "Modules");
            ExecuteUpdate(lstApplication, "Application");
        }

        /// <summary>
        /// Starts one asynchronous download for each ticked revision in the tree, registering each
        /// WebClient in Manager so progress and completion can be matched back to it.
        /// </summary>
        private void ExecuteUpdate(TreeView trw, string Tipo)
        {
            TreeViewItem radice = (TreeViewItem)trw.Items[0];
            List<UpdateGroup> UpdateC = (List<UpdateGroup>)trw.Tag;
            List<CheckBox> lst = radice.Items.Cast<TreeViewItem>()
                .SelectMany(i => i.Items.Cast<Control>(), (i, ip) => new { i, ip })
                .Where(a => a.ip.GetType() == typeof(CheckBox)).Select(a => a.ip).Cast<CheckBox>().ToList();
            // Downloads are written under Temp\; CreateDirectory does nothing if it already
            // exists.
            Directory.CreateDirectory(App.AppPath + "Temp\\");
            // The Application tree always adds the core updater executable, ticked revisions or
            // not; its Manager entry has no group (Updg null).
            if (Tipo == "Application")
            {
                UpdatesOngoing += 1;
                Dimensioni TheNew = new Dimensioni();
                // IDs continue from the highest in Manager: empty gives 1, existing IDs 1 and 2
                // give 3.
                TheNew.ID = Manager.Count() <= 0 ? 1 : Manager.Max(a => a.ID) + 1;
                WebClient TheNewClient = new WebClient();
                TheNew.wb = TheNewClient;
                TheNew.Updg = null;
                Manager.Add(TheNew);
                TheNewClient.DownloadFileAsync(new Uri(App.AppURL + "updates/UpdateCore.exe"), App.AppPath + "Temp\\UpdateCore.exe");
                TheNewClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Progresso);
                TheNewClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completato);
            }
            foreach (CheckBox itm in lst)
            {
                if (itm.IsChecked == true)
                {
                    UpdatesOngoing += 1;
                    TreeViewItem parent = (TreeViewItem)itm.Parent;
                    // Single requires exactly one group with the header's name in the list.
                    UpdateGroup Grp = UpdateC.Where(i => i.Name == parent.Header.ToString()).Single();
                    Update GrpUpdate = Grp.Updates.Find(a => a.Rev == Convert.ToInt32(itm.Content.ToString()));
                    Dimensioni TheNew = new Dimensioni();
                    TheNew.ID = Manager.Count() <= 0 ? 1 : Manager.Max(a => a.ID) + 1;
                    WebClient TheNewClient = new WebClient();
                    TheNew.wb = TheNewClient;
                    TheNew.Updg = Grp;
                    Manager.Add(TheNew);
                    string FilePath = "";
                    txtLog.Text += "Now updating " + parent.Header.ToString() + " to Revision " + GrpUpdate.Rev + "." + Environment.NewLine;
                    txtLog.Text += "Downloading " + GrpUpdate.URL + Environment.NewLine;
                    switch (Tipo)
                    {
                        case "Database":
                            break;
                        case "Modules":
                            // Module files are saved under Script\ with the lower-cased group name
                            // and no extension, replacing any file of that name.
                            FilePath = App.AppPath + "Script\\" + Grp.Name.ToLower();
                            break;
                        case "Application":
                            // Application packages are saved as Temp\<name>.zip, which is the name
                            // ExecuteUpdateApplication later searches for.
                            FilePath = App.AppPath + "Temp\\" + Grp.Name.ToLower() + ".zip";
                            break;
                    }
                    TheNewClient.DownloadFileAsync(new Uri(GrpUpdate.URL), FilePath);
                    TheNewClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Progresso);
                    TheNewClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completato);
                }
            }
        }

        /// <summary>
        /// Updates the shared progress bar from the totals of every download in Manager, not only
        /// the one reporting.
        /// </summary>
        private void Progresso(object sender, DownloadProgressChangedEventArgs e)
        {
            WebClient wb = (WebClient)sender;
            Dimensioni Elm = Manager.Find(a => a.wb == wb);
            // Byte counts are kept as int, so Convert.ToInt32 throws for values beyond
            // Int32.MaxValue.
            Elm.TotalSize = Convert.ToInt32(e.TotalBytesToReceive);
            Elm.CurrentSize = Convert.ToInt32(e.BytesReceived);
            Barra.Minimum = 0;
            Barra.Maximum = Manager.Sum(a => a.TotalSize);
            Barra.Value = Manager.Sum(a => a.CurrentSize);
            // Integer division by 1024 truncates: 524288 of 2097152 bytes shows "512 KB / 2048 KB
            // (1536 KB Remaining)".
            lblStatus.Text = (Manager.Sum(a => a.CurrentSize) / 1024).ToString() + " KB / " + (Manager.Sum(a => a.TotalSize) / 1024).ToString() + " KB (" + ((Manager.Sum(a => a.TotalSize) - Manager.Sum(a => a.CurrentSize)) / 1024).ToString() + " KB Remaining)";
        }

        /// <summary>
        /// Runs when one file download ends; after the last successful one it reloads modules and
        /// checks again, then either hands over to the core updater or reports completion.
        /// </summary>
        private void Completato(object sender, AsyncCompletedEventArgs e)
        {
            WebClient wb = (WebClient)sender;
            if (e.Error == null)
            {
                UpdatesOngoing -= 1;
                if (UpdatesOngoing == 0)
                {
                    txtLog.Text += "All updates are now complete!!!";
                    ExecuteUpdateModules();
                    // ExecuteUpdateApplication returns true only when it has started the
                    // application replacement, so the message box appears only otherwise.
                    if (!ExecuteUpdateApplication())
                    {
                        MessageBox.Show("Updates has been completed", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    lblStatus.Text = "0 MB / 0 KB (0 KB Remaining)";
                    Barra.Value = 0;
                    cmdCheck.IsEnabled = true;
                    cmdClose.IsEnabled = true;
                }
            }
            else
            {
                // On error the trees are emptied and the buttons reset, so the user has to check
                // again before a new install.
                txtLog.Text = txtLog.Text + "An error occurred while trying to contact the website. Please check if your internet connection is available" + Environment.NewLine;
                Barra.Value = 0;
                cmdUpdate.IsEnabled = false;
                cmdCheck.IsEnabled = true;
                cmdClose.IsEnabled = true;
                lblStatus.Text = "0 MB / 0 KB (0 KB Remaining)";
                TreeViewItem RadiceApplication = (TreeViewItem)lstApplication.Items[0];
                RadiceApplication.Items.Clear();
                TreeViewItem RadiceModules = (TreeViewItem)lstModules.Items[0];
                RadiceModules.Items.Clear();
                TreeViewItem RadiceDatabase = (TreeViewItem)lstDatabase.Items[0];
                RadiceDatabase.Items.Clear();
            }
        }

        private void ExecuteUpdateModules()
        {
            // Reloads modules through the main form, then repeats the check so the trees reflect
            // the new installed revisions.
            App.frmBase.cmdReload_Click(null, null);
            cmdCheck_Click(null, null);
        }

        /// <summary>
        /// Applies a downloaded application package: pairs every Manager entry with every
        /// application group and keeps groups whose entry refers to them. It proceeds only when
        /// exactly one group was downloaded; the core updater entry has a null group and never
        /// matches.
        /// </summary>
        private bool ExecuteUpdateApplication()
        {
            var itm = Manager.SelectMany(i => UpdatesApp, (i, n) => new { i, n })
                .Where(a => a.i.Updg == a.n).Select(a => a.n);
            if (itm.Count() == 1)
            {
                UpdateGroup Grp = itm.Single();
                string[] files = Directory.GetFiles(App.AppPath + "Temp\\");
                // Looks in Temp\ for the file named as ExecuteUpdate saved it; with none found the
                // method returns false.
                if (files.Count(a => Path.GetFileName(a) == Grp.Name.ToLower() + ".zip") != 0)
                {
                    string TheFile = files.First(a => Path.GetFileName(a) == Grp.Name.ToLower() + ".zip");
                    ZIP.Extract(TheFile, "animevision.exe");
                    File.Delete(TheFile);
                    System.Windows.Application.Current.Shutdown();
                    System.Diagnostics.Process.Start(App.AppPath + "Temp\\updatecore.exe", "\"" + AppDomain.CurrentDomain.BaseDirectory + "\"");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Closing is always cancelled. If Close is enabled, the window is hidden instead, so it
        /// can be shown again with its state kept; while an install runs it stays open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (cmdClose.IsEnabled)
            {
                // WPF refuses to hide a window while its private closing flag is set, so the flag
                // is cleared by reflection before Hide.
                typeof(Window).GetField("_isClosing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, false);
                this.Hide();
            }
            e.Cancel = true;
        }
    }
}
