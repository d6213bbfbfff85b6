/*
 * Small input dialog with a text box that accepts only numeric input. Enter or the confirm button
 * set Action and hide the window, but only when the text box has text. Escape or the cancel button
 * hide the window without setting Action.
 */
namespace AnimeVision.Forms
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Logica di interazione per frmCalc.xaml
    /// </summary>
    public partial class frmCalc : Window
    {
        /// <summary>
        /// Only the confirm path sets this, and only to true, when txtSize has text; nothing in
        /// this class resets it to false.
        /// </summary>
        public bool Action;

        public frmCalc()
        {
            InitializeComponent();
        }

        private void cmdAnnulla_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }

        private void cmdPiuEp_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtSize.Text))
            {
                this.Action = true;
                this.Hide();
            }
            else
            {
                MessageBox.Show("Insert a value before trying to calculate", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void txtSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops any typed text that the shared numeric check in
            // frmFilters rejects, so the box keeps only accepted characters.
            e.Handled = !frmFilters.AreAllValidNumericChars(e.Text); base.OnPreviewTextInput(e);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                cmdPiuEp_Click(sender, new RoutedEventArgs());

            if (e.Key == Key.Escape)
                cmdAnnulla_Click(sender, new RoutedEventArgs());
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtSize.Focus();
        }
    }
}
