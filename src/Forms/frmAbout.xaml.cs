/*
 * About window: on load it fills the labels with the application and database revisions and the
 * assembly version, and sets a fixed credits and licence text; the close button only closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmAbout.xaml
    /// </summary>
    public partial class frmAbout : Window
    {
        public frmAbout()
        {
            InitializeComponent();
        }

        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // GetRevision and App.DBVer are read at load time, so the window shows the values
            // current when it opens.
            lblAppRev.Content = "App. Rev. : " + AnimeVision.Generic.Functions.GetRevision().ToString();
            lblDBRev.Content = "DB Rev. : " + App.DBVer.ToString();
            this.Title = "Information about AnimeVision " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lblTitolo.Content = "AnimeVision " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            txtMessage.Text = System.Environment.NewLine + "AnimeVision is an Open-Source project under the MIT Licence managed and developed by Dario Bellucci." + System.Environment.NewLine + "The project is hosted on the Sourceforge.net pages." + System.Environment.NewLine + "If you wanna contribute or have support please join us on the Sourceforge.net Website. ;)";

        }
    }
}
