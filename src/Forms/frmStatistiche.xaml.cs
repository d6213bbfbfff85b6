/*
 * Statistics window whose labels act as shortcuts into the shared filter window: each click
 * handler clears App.frmFiltri's filters, then adds one or more filters built from the label's
 * text or Tag. Closing is cancelled so the window stays alive, and every move writes its position
 * to the user settings. The refresh button reloads anime through App.frmBase and then reopens its
 * selected anime.
 */
namespace AnimeVision.Forms
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using AnimeVision.Generic;

    /// <summary>
    /// Logica di interazione per frmStatistiche.xaml
    /// </summary>
    public partial class frmStatistiche : Window
    {
        public frmStatistiche()
        {
            InitializeComponent();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps this instance alive, so it can be shown again instead of
            // being disposed.
            e.Cancel = true;
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.PosStatY = this.Top;
            Properties.Settings.Default.PosStatX = this.Left;
            // Saving on each location change stores the position even though the window is never
            // actually closed.
            Properties.Settings.Default.Save();
        }

        private void FiltraByStudioDirector(object sender, MouseEventArgs e)
        {
            Label lbl = (Label)sender;
            App.frmFiltri.ClearFiltri();
            string risultato = lbl.Content.ToString();
            // The Tag names the field to filter on. The value is the text before '(' minus one
            // more character, e.g. "Studio X (5)" gives "Studio X". Content must contain '(', or
            // IndexOf returns -1 and Substring throws.
            App.frmFiltri.AddFiltro(lbl.Tag.ToString(), risultato.Substring(0, (risultato.IndexOf("(") - 1)), true, false, true, ConfrontoOperande.EQUAL);
        }

        private void FiltraBySequel(object sender, MouseEventArgs e)
        {
            Label lbl = (Label)sender;
            if (!string.IsNullOrEmpty(lbl.Content.ToString()))
            {
                App.frmFiltri.ClearFiltri();
                string risultato = lbl.Content.ToString();
                // Only the first character is kept, so a count such as "2 sequels" filters on "2";
                // counts of two or more digits are cut to their first digit.
                App.frmFiltri.AddFiltro("Sequels", risultato.Substring(0, 1), true, false, true, ConfrontoOperande.EQUAL);
            }
        }

        private void FiltraByAnno(object sender, MouseButtonEventArgs e)
        {
            Label lbl = (Label)sender;
            App.frmFiltri.ClearFiltri();
            string risultato = lbl.Content.ToString();
            if (risultato == "Previous Series :")
            {
                // The "Previous Series :" label filters Year lower than the first four characters
                // of lblSerieTwoYearsAgo, e.g. "2019 ..." gives Year < 2019. The int conversion
                // throws if those characters are not numeric.
                App.frmFiltri.AddFiltro("Year", Convert.ToInt32(lblSerieTwoYearsAgo.Content.ToString().Substring(0, 4)).ToString(), true, false, true, ConfrontoOperande.LOWER);
            }
            else
            {
                App.frmFiltri.AddFiltro("Year", risultato.Substring(0, 4), true, false, true, ConfrontoOperande.EQUAL);
            }
        }

        private void FiltraByEpisodi(object sender, MouseButtonEventArgs e)
        {
            Label lbl = (Label)sender;
            App.frmFiltri.ClearFiltri();
            // The first two characters are taken as the episode count, e.g. "24 episodes" gives
            // "24".
            App.frmFiltri.AddFiltro("Episodes Nr.", lbl.Content.ToString().Substring(0, 2), true, false, true, ConfrontoOperande.EQUAL);
        }

        private void lblOtherEpisodes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.frmFiltri.ClearFiltri();
            App.frmFiltri.AddFiltro("Episodes Nr.", "12", false, true, true, ConfrontoOperande.EQUAL);
            App.frmFiltri.AddFiltro("Episodes Nr.", "13", false, true, true, ConfrontoOperande.EQUAL);
            App.frmFiltri.AddFiltro("Episodes Nr.", "24", false, true, true, ConfrontoOperande.EQUAL);
            // The four common counts are added as separate filters, and only this final call
            // passes true as the third argument.
            App.frmFiltri.AddFiltro("Episodes Nr.", "26", true, true, true, ConfrontoOperande.EQUAL);
        }

        private void cmdRefresh3_Click(object sender, RoutedEventArgs e)
        {
            App.frmBase.LoadAnime(false, true, false, false, false, false, true, true, true, true, false,false, true, true, true, false, false);
            App.frmBase.ApriAnime(App.frmBase.SelectedAnime);
        }

        private void txtDuration_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Label lbl = (Label)sender;
            App.frmFiltri.ClearFiltri();
            // The text up to the first space is used, e.g. "24 min" gives "24". A label without a
            // space makes IndexOf return -1, and Substring throws.
            App.frmFiltri.AddFiltro("Duration", lbl.Content.ToString().Substring(0, lbl.Content.ToString().IndexOf(" ")), true, false, true, ConfrontoOperande.EQUAL);
        }
    }
}
