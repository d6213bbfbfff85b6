/*
 * Lets the user pick a SQL Server instance and a database file path, saves both to application
 * settings and then calls App.AvviaAnimeVision. Window_Loaded fills the fields from the saved
 * settings and clears Restart. cmdConnect_Click sets Restart before closing, so Window_Closing
 * lets the application keep running only on that path; Quit, Escape or closing the window ends it.
 * The search button lists network SQL Server instances on a background task and passes the list
 * back to the UI thread through the dispatcher.
 */
using System.Windows;
using System;
using AnimeVision.Properties;
using Microsoft.Win32;
using System.Data.Sql;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;


namespace AnimeVision.Forms
{
    /// <summary>
    /// Interaction logic for frmSelectInstance.xaml
    /// </summary>
    public partial class frmSelectInstance : Window
    {
        /// <summary>
        /// Filled by the search task with "server\instance" strings and then bound as the instance
        /// list; each search replaces it with a new list.
        /// </summary>
        private List<string> Servers;
        /// <summary>
        /// True only after a successful connect; Window_Closing reads it to decide whether closing
        /// this window ends the application.
        /// </summary>
        private bool Restart;

        public frmSelectInstance()
        {
            InitializeComponent();
        }

        private void cmdQuit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void cmdConnect_Click(object sender, RoutedEventArgs e)
        {
            // Both fields must be non-empty; otherwise a warning is shown and the form stays open.
            if (!String.IsNullOrEmpty(txtInstance.Text) && !String.IsNullOrEmpty(txtDatabase.Text))
            {
                Settings.Default.Instance = txtInstance.Text;
                Settings.Default.DBPath = txtDatabase.Text;
                Settings.Default.Save();
                // Must be set before Close, because Close raises Window_Closing, which would
                // otherwise shut the application down before App.AvviaAnimeVision runs.
                Restart = true;
                this.Close();
                App.AvviaAnimeVision();
            }
            else
                MessageBox.Show("You cannot connect to a NULL instance or a NULL database.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtInstance.Text = Settings.Default.Instance;
            txtDatabase.Text = Settings.Default.DBPath;
            Restart = false;
        }

        private void cmdDefault_Click(object sender, RoutedEventArgs e)
        {
            txtDatabase.Text = "|DataDirectory|\\DB\\Data.mdf";
        }

        private void cmdBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Select the AnimeVision Database File...";
            ofd.Filter = "AnimeVision Database (*.MDF)| *.mdf";
            ofd.InitialDirectory = App.AppPath;
            // ShowDialog returns bool?, and Convert.ToBoolean turns null into false, so a
            // cancelled dialog leaves the text unchanged.
            if (Convert.ToBoolean(ofd.ShowDialog()))
                txtDatabase.Text = ofd.FileName;
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter acts as Connect and Escape as Quit; the handlers ignore their arguments, so
            // empty RoutedEventArgs are enough.
            if (e.Key == Key.Enter)
                cmdConnect_Click(sender, new RoutedEventArgs());
            if (e.Key == Key.Escape)
                cmdQuit_Click(sender, new RoutedEventArgs());
        }

        private void cmdBugReport_Click(object sender, RoutedEventArgs e)
        {
            frmBugReport formbr = new frmBugReport();
            formbr.Icon = App.icona;
            formbr.ShowDialog();
        }

        private void cmdSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Enumeration runs off the UI thread, because GetDataSources blocks while it waits
                // for servers to answer.
                Task t = Task.Factory.StartNew(o =>
                    {
                        try
                        {
                            SqlDataSourceEnumerator instance = SqlDataSourceEnumerator.Instance;

                            // If enumeration throws, the exception is swallowed and the list stays
                            // empty or partial, but the UI update below still runs.
                            Servers = new List<string>();

                            foreach (System.Data.DataRow row in instance.GetDataSources().Rows)
                            {
                                // Column 0 is the server name and column 1 the instance name, so
                                // SRV and SQLEXPRESS give "SRV\SQLEXPRESS".
                                Servers.Add(row[0].ToString() + "\\" + row[1].ToString());
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // Controls may only be touched on their dispatcher thread, so binding the
                        // list and resizing are queued back to it.
                        txtInstance.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                            new System.Windows.Threading.DispatcherOperationCallback(o2 =>
                        {
                            txtInstance.ItemsSource = Servers;
                            lblSearching.Visibility = Visibility.Hidden;
                            this.Height = 213;
                            return null;
                        }), null);
                    }, null);
                // The queued callback cannot run on this dispatcher until this handler returns, so
                // the label is always shown and the window enlarged from 213 to 231 before the
                // callback hides and shrinks them again.
                lblSearching.Visibility = Visibility.Visible;
                this.Height = 231;
            }
            catch (Exception)
            {
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any close that did not come through cmdConnect_Click ends the whole application.
            if (!Restart)
                Application.Current.Shutdown();
        }
    }
}
