/*
 * Synchronizes application data through Synchronizer, either with a local .asa archive or with an
 * HTTP address. File transfers run on the UI thread and report straight to lblStato. Network
 * transfers copy the address and credentials from the text boxes on the UI thread, then run on a
 * new thread and marshal their result back through the Dispatcher. Only a successful network
 * transfer stores the address, username and password in the settings.
 */
namespace AnimeVision.Source.Forms
{
    using AnimeVision.Generic;
    using AnimeVision.Libraries.Mobile;
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class frmMobile : Window
    {
        public frmMobile()
        {
            InitializeComponent();
        }

        #region Events

        /// <summary>
        /// Any exception from the import is reported as a corrupt or invalid file, and no detail is
        /// shown.
        /// </summary>
        private void cmdFromFile_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "Animevision Synchronization Archives (*.asa)|*.asa";
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    Synchronizer.SynchronizeFromFile(dlg.FileName);
                    lblStato.Content = "Synchronization from File Completed";
                }
                catch (Exception)
                {
                    lblStato.Content = "Error while synchronizing. (File corrupt or not valid)";
                }
            }
        }

        private void cmdFromNet_Click(object sender, RoutedEventArgs e)
        {
            // The text boxes are read here because WPF controls can only be accessed on the UI
            // thread, not inside the worker below.
            string Address = txtHTTPAddress.Text;
            string Username = txtUsername.Text;
            string Password = txtPassword.Text;
            lblStato.Content = "Synchronizing from Net Address...";
            // A foreground thread, so the process stays alive until the transfer ends; the UI
            // stays responsive meanwhile.
            new Thread(() => 
            {
                try
                {
                    // The archive name is appended to the address exactly as typed.
                    Synchronizer.SynchronizeFromNet(Address + "/net.asa", Username, Password);
                    EndSynchronizationOk(Address, Username, Password, "from");
                }
                catch (Exception)
                {
                    EndSynchronizationBad();
                }
            }).Start();
        }

        /// <summary>
        /// Any exception from the export is reported as a failure to create the file.
        /// </summary>
        private void cmdToFile_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new SaveFileDialog();
            dlg.Filter = "Animevision Synchronization Archives (*.asa)|*.asa";
            if (dlg.ShowDialog() == true)
            {
                try
                {
                    Synchronizer.SynchronizeToFile(dlg.FileName);
                    lblStato.Content = "Synchronization to File Completed";
                }
                catch (Exception)
                {
                    lblStato.Content = "Error while synchronizing (Error while creating the file)";
                }


            }
        }

        private void cmdToNet_Click(object sender, RoutedEventArgs e)
        {
            string Address = txtHTTPAddress.Text;
            string Username = txtUsername.Text;
            string Password = txtPassword.Text;
            lblStato.Content = "Synchronizing to Net Address...";
            new Thread(() =>
            {
                try
                {
                    // Uploads go to the page appended to the address, not to the archive name used
                    // for downloads.
                    Synchronizer.SynchronizeToNet(Address + "/upload.aspx", Username, Password);
                    EndSynchronizationOk(Address, Username, Password, "to");
                }
                catch (Exception)
                {
                    EndSynchronizationBad();
                }
            }).Start();
        }
        #endregion

        /// <summary>
        /// Called from the worker thread, so the label update is marshalled to the UI thread; the
        /// message blames the address whatever the exception was.
        /// </summary>
        private void EndSynchronizationBad()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Render, new DispatcherOperationCallback(delegate
            {
                lblStato.Content = "Error while synchronizing (Http address not valid or reachable)";
                return null;
            }), null);
        }

        /// <summary>
        /// Runs synchronously on the UI thread, and the worker waits for it. ToFrom is inserted
        /// into the status text as "to" or "from", and the credentials are saved only after
        /// success, so the settings keep the last working values.
        /// </summary>
        private void EndSynchronizationOk(string Url, string Username, string Password, string ToFrom)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Render, new DispatcherOperationCallback(delegate
            {
                lblStato.Content = "Synchronization " + ToFrom + " Net Completed";
                Functions.CambiaSetting("SynchroAddress", Url);
                Functions.CambiaSetting("SynchroUsername", Username);
                Functions.CambiaSetting("SynchroPassword", Password);
                return null;
            }), null);
        }

        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // While the Close button is enabled, the private _isClosing field of Window is reset
            // through reflection and the window is hidden instead of closed.
            if (cmdClose.IsEnabled)
            {
                var field = typeof(Window).GetField("_isClosing", BindingFlags.NonPublic | BindingFlags.Instance);
                field.SetValue(this, false);
                this.Hide();
            }
            // Closing is cancelled in every case; when the button is disabled the window also
            // stays visible.
            e.Cancel = true;
        }
    }
}
