/*
 * Dialog that collects a website's title, short description and URL; the caller reads Action after
 * it closes to learn whether the input was accepted. The window is hidden rather than closed, so
 * its fields stay readable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AnimeVision.Script;

namespace AnimeVision.Forms
{
    public partial class frmInsertWebsite : Window
    {
        public Boolean Action = false;//se true la finestra è chiusa salvando il sito, se false non l'ha salvato.

        public frmInsertWebsite()
        {
            InitializeComponent();
        }

        private void cmdAnnulla_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        private void cmdInserisci_Click(object sender, RoutedEventArgs e)
        {
          
            // All three fields must be non-empty before the URL format is checked.
            if (!string.IsNullOrEmpty(txtDescBreve.Text) && !string.IsNullOrEmpty(txtTitolo.Text) && !string.IsNullOrEmpty(txtURL.Text))
            {
                if (RegularExpressions.CheckIfURLValid(txtURL.Text))
                {
                    // Action is set only on success; cancelling leaves it unchanged, so a reused
                    // instance keeps a previous true.
                    Action = true;
                    Hide();
                }
                else
                {
                    MessageBox.Show("Please insert a VALID URL!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Please insert all the needed information.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtTitolo.Focus();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Escape go through the same handlers as the buttons, so validation stays in
            // one place.
            if (e.Key == Key.Enter)
                cmdInserisci_Click(sender, new RoutedEventArgs());

            if (e.Key == Key.Escape)
                cmdAnnulla_Click(sender, new RoutedEventArgs());
        }
    }
}
