using System.Windows;
using AnimeVision.Generic;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmSplashScreen.xaml
    /// </summary>
    public partial class frmSplashScreen : Window
    {
        public frmSplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Loaded, after InitializeComponent has created lblAppRev, so the label is
        /// available here.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Assegno la revisione di appicazione
            lblAppRev.Content = "App. Rev. : " + Functions.GetRevision().ToString();
        }
    }
}
