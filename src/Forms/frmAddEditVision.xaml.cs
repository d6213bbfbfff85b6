/*
 * Dialog that collects a vision title, or a date when its label reads "Date", and records in
 * Action whether the input was accepted. Confirm validates the input and hides the window. Cancel
 * hides it without touching Action. Enter and Escape route to the same two handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AnimeVision.Script;
using AnimeVision.Generic;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmAddEditVision.xaml
    /// </summary>
    public partial class frmAddEditVision : Window
    {
        /// <summary>
        /// Set to true only by a successful confirm; the window is hidden rather than closed, so
        /// the same instance can be shown again.
        /// </summary>
        public bool Action = false;
        #region Constructor
        public frmAddEditVision()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handler
        private void cmdAnnulla_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void cmdEditAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(this.txtTitoloVisione.Text.Trim()))
            {
                // In date mode the text must match the date pattern and parse to a value later
                // than 01-01-1800, otherwise an error message is shown and Action stays as it was.
                if (this.lblTitoloVisione.Content.ToString() == "Date")
                    if (RegularExpressions.CheckIfDateTime(txtTitoloVisione.Text) && this.txtTitoloVisione.Text.ParseDateTime() > "01-01-1800".ParseDateTime())
                        Action = true;
                    else MessageBox.Show("The date you've inserted is not in a valid format", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                else Action = true;
            }
            else MessageBox.Show("You cannot insert a NULL value inside the title of the Vision", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            if (Action) this.Hide();
        }
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                this.cmdEditAdd_Click(sender, new RoutedEventArgs());
            if (e.Key == Key.Escape)
                this.cmdAnnulla_Click(sender, new RoutedEventArgs());
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtTitoloVisione.Focus();
        }
        #endregion
    }
}
