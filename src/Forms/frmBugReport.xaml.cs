/*
 * Window that sends a bug report. It checks that the description and email are filled in and that
 * the email passes RegularExpressions.CheckIfEmailValid. It then sends both as query-string
 * parameters in a GET request to BugReport.php under App.AppURL and reads the whole reply. When
 * the window loads, the email field is prefilled from the saved Email setting.
 */
using System;
using System.Net;
using System.IO;
using AnimeVision.Generic;
using System.Windows;
using System.Windows.Controls;
using AnimeVision.Script;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmBugReport.xaml
    /// </summary>
    public partial class frmBugReport : Window
    {
        public frmBugReport()
        {
            InitializeComponent();
        }

        private void cmdInvia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtDescription.Text != "" && txtEmail.Text != "")
                {
                    if (RegularExpressions.CheckIfEmailValid(txtEmail.Text))
                    {
                        WebClient client = new WebClient();
                        // Newlines are removed from the description before encoding, so a
                        // multi-line report arrives as one line. UrlEncode keeps characters such
                        // as & from splitting the query.
                        TextReader tr = new StreamReader(client.OpenRead(App.AppURL + "web/BugReport.php?email=" + WebUtility.UrlEncode(txtEmail.Text) + "&body=" + WebUtility.UrlEncode(txtDescription.Text.Replace(Environment.NewLine, ""))));
                        String Risposta = tr.ReadToEnd();
                        tr.Close();

                        // Runs as soon as the server has replied and before its answer is checked,
                        // so the email is passed on even when the report is rejected.
                        Functions.CambiaSetting("Email", txtEmail.Text);

                        // Only the exact reply CORRECT counts as success and closes the window.
                        if (Risposta == "CORRECT")
                        {
                            MessageBox.Show("Bug Report sent with success", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("There has been an error while sending the Bug Report. Please try again.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show("The email inserted is invalid. Please insert a valid one!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception)
            {
                // Every exception in the block ends here with the same message, not only network
                // failures.
                MessageBox.Show("Impossible to reach the server! Try again later!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtEmail.Text = AnimeVision.Properties.Settings.Default.Email;
        }
    }
}
