using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Threading;
using System.Windows;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System.Windows.Controls;
using AnimeVision.Generic;
using AnimeVision.Generic.Child;
using AnimeVision.Script;
using AnimeVision.Generic.Extension;
using System.Timers;
using System.Windows.Threading;

namespace AnimeVision.Forms
{
    public partial class frmMain : Window
    {
        public string SelectedAnime;
        public int SelectedVisione;
        public Anime_Visioni[] CurrentVisions;
        public List<Report> Reports;
        public System.Timers.Timer CheckUpdates;

        public frmMain() { InitializeComponent(); }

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

            MenuItem m1 = new MenuItem();
            m1.Header = "View an episode";
            m1.Click += new RoutedEventHandler(ViewAnEpisodeCX);

            MenuItem m2 = new MenuItem();
            m2.Header = "View all the series";
            m2.Click += new RoutedEventHandler(ViewASeries);

            MenuItem m3 = new MenuItem();
            m3.Header = "Generate Report";
            m3.Click += new RoutedEventHandler(GenerateReportAnime);

            MenuItem m4 = new MenuItem();
            m4.Header = "Delete all visions";
            m4.Click += new RoutedEventHandler(DeleteAllVisions);

            ContextMenu men = new ContextMenu();
            men.Items.Add(m1);
            men.Items.Add(m2);
            men.Items.Add(m4);
            men.Items.Add(m3);
            return men;
        }

        private void GenerateReportAnime(object sender, RoutedEventArgs e)
        {
            var r = new Report();
            r.Tipo = ReportType.AnimeViewingReport;
            r.Param1 = SelectedAnime;
            PublishReport(r, App.AppPath + @"Reports\Report.html");
        }
    }
}
