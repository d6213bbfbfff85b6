/*
 * Code-behind for the main window: it builds the anime list's context menu, whose handlers act on
 * the anime named by the shared SelectedAnime field, so that field must be set before a menu item
 * is clicked. Viewing actions look up the anime's current vision, append watched episodes to it
 * through App.Visioni and then refresh the display. The report action fills a Report with the
 * selected anime and publishes it under the Reports folder.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System.Windows.Controls;
using AnimeVision.Generic;
using AnimeVision.Script;
using System.Timers;
using System.Windows.Threading;
using System.Xml.XPath;

namespace AnimeVision.Forms
{
    /// <summary>
    /// Logica di interazione per frmMain.xaml
    /// </summary>
    public partial class frmMain : Window
    {
        public string SelectedAnime;
        public int SelectedVisione;
        public Anime_Visioni[] CurrentVisions;
        public List<Report> Reports;
        public System.Timers.Timer CheckUpdates;

        public frmMain() { InitializeComponent(); InitializeControls(); }

        /// <summary>
        /// Shows lbl and writes Content into txt only while Max is strictly greater than Count;
        /// otherwise it clears txt and hides lbl, so Count 5 with Max 5 hides the panel.
        /// </summary>
        private void AggiornaPannello(Label lbl, Label txt, int Count, string Content, int Max)
        {
            if (Max > Count)
            {
                lbl.Visibility = Visibility.Visible;
                txt.Content = Content;
            }
            else
            {
                txt.Content = "";
                lbl.Visibility = Visibility.Hidden;
            }
        }

        private ContextMenu CreaListContextMenu()
        {

            MenuItem miEpisode = new MenuItem();
            miEpisode.Header = "View an episode";
            miEpisode.Click += new RoutedEventHandler(ViewAnEpisodeCX);

            MenuItem miSeries = new MenuItem();
            miSeries.Header = "View all the series";
            miSeries.Click += new RoutedEventHandler(ViewASeries);

            MenuItem miReport = new MenuItem();
            miReport.Header = "Generate Report";
            miReport.Click += new RoutedEventHandler(GenerateReportAnime);

            MenuItem miDeleteVisions = new MenuItem();
            miDeleteVisions.Header = "Delete all visions";
            miDeleteVisions.Click += new RoutedEventHandler(DeleteAllVisions);

            // Items are added in a different order from their creation, so the menu lists the
            // delete command before the report command.
            ContextMenu men = new ContextMenu();
            men.Items.Add(miEpisode);
            men.Items.Add(miSeries);
            men.Items.Add(miDeleteVisions);
            men.Items.Add(miReport);
            return men;
        }

        private void ViewAnEpisodeCX(object sender, RoutedEventArgs e)
        {
            VisionaPuntate(1);
        }

        private void ViewASeries(object sender, RoutedEventArgs e)
        {
            // int.MaxValue makes the loop in VisionaPuntate run until the episode count reaches
            // PuntateTotali, marking the whole series.
            VisionaPuntate(int.MaxValue);
        }

        /// <summary>
        /// Segna come viste fino a Numero puntate della visione corrente della serie selezionata
        /// </summary>
        private void VisionaPuntate(int Numero)
        {
            Anime AnimeCorrente = App.Animes.Search(SelectedAnime);
            if (AnimeCorrente.CurrentVisione == null)
            {
                MessageBox.Show("This anime has no current vision, please add one before viewing its episodes.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Anime_Visioni Visione = App.Visioni.Search(AnimeCorrente, AnimeCorrente.CurrentVisione.Value);
            // Stops after Numero additions or once the count reaches PuntateTotali; with 10 total
            // and 8 watched, Numero 1 adds one episode and int.MaxValue adds two.
            for (int i = 0; i < Numero && Visione.Anime_Visioni_Puntates.Count < AnimeCorrente.PuntateTotali; i++)
                App.Visioni.AddEpisode(Visione, Visione.Anime_Visioni_Puntates.Count > 0 ? Visione.Anime_Visioni_Puntates.Max(a => a.IDPuntata) + 1 : 1);
            ReloadVisioniPiuMeno(AnimeCorrente, Visione);
        }

        private void GenerateReportAnime(object sender, RoutedEventArgs e)
        {
            var r = new Report();
            r.Tipo = ReportType.AnimeViewingReport;
            // Param1 carries the selected anime's name for the viewing report.
            r.Param1 = SelectedAnime;
            PublishReport(r, App.AppPath + @"Reports\Report.html");
        }
    }
}
