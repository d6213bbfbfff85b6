/*
 * Drives the main window's script-module panel, its report builder and a set of settings
 * checkboxes. Module handlers take the selected item's text up to the first Functions.sepBarra as
 * the script name. They act on the matching .sap file under the Script folder through App.sc, and
 * reloading replaces App.sc with a new ScriptManager. Report handlers keep the Reports collection
 * and lstReport in step: after each add, edit or delete, CaricaReports rebuilds the list and
 * reselects by ID, and lstReport_SelectionChanged copies the chosen report back into the type
 * combo and parameter boxes. Settings checkboxes save a value through Functions.CambiaSetting and
 * then reapply it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using AnimeVision.Generic;
using AnimeVision.Script;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace AnimeVision.Forms
{
    public partial class frmMain:Window
    {
        #region EventiUI

        /// <summary>
        /// With an item selected, the state text comes from App.sc.ScriptIsRunning, the stats are
        /// refreshed for that script, and run, delete and edit are enabled. With no selection those
        /// three buttons are disabled, which is what lets the delete and edit handlers cast
        /// SelectedItem without a null check.
        /// </summary>
        private void lstModules_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstModules.SelectedItem != null)
            {
                ListBoxItem lbi = (ListBoxItem)lstModules.SelectedItem;
                if (App.sc.ScriptIsRunning(lbi.Content.ToString()))
                {
                    txtState.Text = "Runned";
                }
                else
                {
                    txtState.Text = "Ready";
                }
                Interoperation.UpdateStats(App.sc.GetScript(lbi.Content.ToString()));
                cmdRunModule.IsEnabled = true;
                cmdDeleteModule.IsEnabled = true;
                cmdEditModule.IsEnabled = true;
            }
            else
            {
                cmdRunModule.IsEnabled = false;
                cmdDeleteModule.IsEnabled = false;
                cmdEditModule.IsEnabled = false;
            }
        }

        private void cmdDeleteModule_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem lbi = (ListBoxItem)lstModules.SelectedItem;
            // The script name is the item text up to the first Functions.sepBarra, trimmed of
            // spaces.
            String nomescript = lbi.Content.ToString().Split(Functions.sepBarra)[0].Trim();
            if (MessageBox.Show("Do you want to permanently remove this module?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The module is closed in the manager before its file is removed. The path follows
                // the AppPath\Script\<name>.sap layout that import copies into and edit opens.
                App.sc.CloseScript(nomescript);
                String path = App.AppPath + @"\Script\" + nomescript + ".sap";
                File.Delete(path);
            }
            // The module list is redrawn whether or not the user confirmed.
            VisualizzaModuli("");
        }

        /// <summary>
        /// Also called with null arguments by import and by chkLoad_Checked. It stops every script,
        /// builds a fresh manager from the OnLoad setting, rescans, redraws and selects the first
        /// module.
        /// </summary>
        public void cmdReload_Click(object sender, RoutedEventArgs e)
        {
            // StopAll runs on the old manager before App.sc is replaced, because the old instance
            // is no longer reachable through App.sc afterwards.
            App.sc.StopAll();
            
            // crea la classe che gestirà lo scripting
            App.sc = new ScriptManager(Properties.Settings.Default.OnLoad);
            // scansiona gli script che dovrà gestire
            App.sc.LoadAllScript();
            // The cast below expects VisualizzaModuli to leave ItemsSource holding a
            // List<ListBoxItem>.
            VisualizzaModuli("");


            // Seleziona il primo modulo									
            var items = (List<ListBoxItem>)lstModules.ItemsSource;

            if (items.Count() > 0)
            {
                // Setting index 0 raises lstModules_SelectionChanged, which fills the state text
                // and enables the module buttons.
                lstModules.SelectedIndex = 0;
            }
        }

        private void cmdImport_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Title = "Select the script you want to import...";
            ofd.Filter = "Script Module File (*.sap) | *.sap";
            ofd.Multiselect = false;
            // ShowDialog returns bool?, and Convert.ToBoolean turns null into false, so a
            // cancelled dialog is treated the same as No.
            bool res = Convert.ToBoolean(ofd.ShowDialog());

            if (res)
            {
                // verifica se lo script è già presente
                if (File.Exists(App.AppPath + @"\Script\" + Path.GetFileName(ofd.FileName)))
                {
                    // The duplicate check compares only file names inside the Script folder. A
                    // module with the same name blocks the import instead of being overwritten,
                    // and File.Copy without the overwrite flag would throw in that case.
                    MessageBox.Show("The module is already inside the system!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                File.Copy(ofd.FileName, App.AppPath + @"\Script\" + Path.GetFileName(ofd.FileName));
                // Reloading makes the new manager scan the copied file so it appears in the list.
                cmdReload_Click(null, null);
            }
        }

        private void cmdEditModule_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem lbi = (ListBoxItem)lstModules.SelectedItem;
            String nomescript = lbi.Content.ToString().Split(Functions.sepBarra)[0].Trim();
            // Notepad is started without waiting, so this handler returns at once.
            Process.Start("notepad.exe", App.AppPath + @"\Script\" + nomescript + ".sap");
        }

        #endregion

        #region Gestione Reports

        /// <summary>
        /// Resets all four labels to generic text, applies the enabled and editable flags, and
        /// clears every box before CountActive picks visibility and margins. A CountActive outside
        /// 1 to 4 leaves visibility untouched, so the caller must set it itself.
        /// </summary>
        private void SetParamEnabled(bool Param1, bool Param2, bool Param3, bool Param4, Int32 CountActive, bool IsEditable)
        {
            lblParam1.Content = "Param 1 :";
            lblParam2.Content = "Param 2 :";
            lblParam3.Content = "Param 3 :";
            lblParam4.Content = "Param 4 :";

            txtParam1.IsEnabled = Param1;
            txtParam2.IsEnabled = Param2;
            txtParam3.IsEnabled = Param3;
            txtParam4.IsEnabled = Param4;

            txtParam1.IsEditable = IsEditable;
            txtParam2.IsEditable = IsEditable;
            txtParam3.IsEditable = IsEditable;
            txtParam4.IsEditable = IsEditable;

            txtParam1.Text = "";
            txtParam2.Text = "";
            txtParam3.Text = "";
            txtParam4.Text = "";

            // For example, CountActive 3 shows parameters 1 to 3, gives txtParam1 a right margin
            // of 137 (narrowed from 7) and leaves txtParam2 at 7. CountActive 4 narrows both
            // boxes.
            switch (CountActive)
            {
                case 1:
                    SetVisibilityParam(Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed);
                    txtParam1.Margin = new Thickness(71, 96, 7, 0);
                    break;
                case 2:
                    SetVisibilityParam(Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed);
                    txtParam2.Margin = new Thickness(71, 133, 7, 0);
                    txtParam1.Margin = new Thickness(71, 96, 7, 0);
                    break;
                case 3:
                    SetVisibilityParam(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed);
                    txtParam2.Margin = new Thickness(71, 133, 7, 0);
                    txtParam1.Margin = new Thickness(71, 96, 137, 0);
                    break;
                case 4:
                    SetVisibilityParam(Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible);
                    txtParam2.Margin = new Thickness(71, 133, 137, 0);
                    txtParam1.Margin = new Thickness(71, 96, 137, 0);
                    break;
            }
        }

        /// <summary>
        /// The combo's SelectedIndex is compared to ReportType values, so the combo items must
        /// follow the enum's order. Suggestion lists are cleared first so choices from the previous
        /// type do not linger.
        /// </summary>
        private void cmbTipoReport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            txtParam1.ItemsSource = null;
            txtParam3.ItemsSource = null;
            switch (cmbTipoReport.SelectedIndex)
            {
                case (int)ReportType.DateViewed:
                    // Date reports get two free-text boxes, From and To.
                    SetParamEnabled(true, true, false, false, 2, true);
                    lblParam1.Content = "From :";
                    lblParam2.Content = "To :";
                    break;
                case (int)ReportType.AnimeViewingReport:
                    // IsEditable false limits the anime parameter to picking one of the listed
                    // titles, which are sorted alphabetically.
                    SetParamEnabled(true, false, false, false, 1, false);
                    lblParam1.Content = "Anime :";
                    txtParam1.ItemsSource = App.DB.Animes.OrderBy(a => a.Titolo).Select(a => a.Titolo).ToList();
                    break;
                case (int)ReportType.AnimeByRating:
                    SetParamEnabled(true, true, true, false, 3, true);
                    lblParam1.Content = "Minimum :";
                    lblParam2.Content = "Maximum :";
                    lblParam3.Content = "Order :";
                    // The order parameter offers just two fixed choices.
                    txtParam3.ItemsSource = new string[] { "Ascending", "Descending" };
                    break;
                default:
                    // This branch also covers index -1, which cmdRDel_Click sets after a delete.
                    // Because CountActive 0 skips the switch in SetParamEnabled, every field is
                    // collapsed here explicitly.
                    SetParamEnabled(false, false, false, false, 0, false);
                    SetVisibilityParam(Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed);
                    break;
            }
        }

        private void SetVisibilityParam(Visibility vs1, Visibility vs2, Visibility vs3, Visibility vs4)
        {
            txtParam1.Visibility = vs1;
            lblParam1.Visibility = vs1;
            txtParam2.Visibility = vs2;
            lblParam2.Visibility = vs2;
            txtParam3.Visibility = vs3;
            lblParam3.Visibility = vs3;
            txtParam4.Visibility = vs4;
            lblParam4.Visibility = vs4;
        }

        private void cmdRAdd_Click(object sender, RoutedEventArgs e)
        {
            // Only one enabled, non-empty box is needed to proceed. Whether the values are
            // acceptable is decided afterwards by CheckIfValid.
            if ((txtParam1.IsEnabled == true && txtParam1.Text != "") ||
                (txtParam2.IsEnabled == true && txtParam2.Text != "") ||
                (txtParam3.IsEnabled == true && txtParam3.Text != "") ||
                (txtParam4.IsEnabled == true && txtParam4.Text != ""))
            {
                Report r = new Report();
                // The new ID is the highest existing ID plus one, or 1 when the list is empty. For
                // example, IDs {1, 4} give 5, and after 4 is deleted the next report gets 2 again.
                r.ID = Reports.Count() > 0 ? Reports.Max(a => a.ID) + 1 : 1;
                // The combo's item text, with its spaces removed, must equal a ReportType name.
                // For example, an item reading "Date Viewed" parses to DateViewed.
                r.Tipo = (ReportType)Enum.Parse(typeof(ReportType), cmbTipoReport.SelectedItem.ToString().Replace(" ", ""));
                r.Param1 = txtParam1.Text;
                r.Param2 = txtParam2.Text;
                r.Param3 = txtParam3.Text;
                r.Param4 = txtParam4.Text;
                if (!r.CheckIfValid())
                {
                    MessageBox.Show("The parameters you have inserted aren't valid!!!", "Error", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                Reports.Add(r);
                // Rebuilding with the new ID selects it, which raises lstReport_SelectionChanged
                // and enables the edit, delete and publish buttons.
                CaricaReports(r.ID);
            }
            else
            {
                MessageBox.Show("Please insert all the informations needed!!!", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Each item shows "ID|Tipo" and gets its own context menu and double-click handler. Other
        /// handlers recover the ID by taking the text before the separator.
        /// </summary>
        private void CaricaReports(int ID)
        {
            ListBoxItem lbiSelezionato = null;
            lstReport.Items.Clear();
            foreach (Report r in Reports)
            {
                ListBoxItem lbi = new ListBoxItem();
                lbi.ContextMenu = CreaReportsContextMenu();
                lbi.MouseDoubleClick += new MouseButtonEventHandler(ReportsDoubleClick);
                lbi.Content = r.ID + "|" + r.Tipo;
                lstReport.Items.Add(lbi);

                if (r.ID == ID)
                {
                    lbiSelezionato = lbi;
                }
            }
            // IndexOf(null) yields -1 when no report has the given ID, so CaricaReports(-1) leaves
            // nothing selected.
            lstReport.SelectedIndex = lstReport.Items.IndexOf(lbiSelezionato);
        }

        /// <summary>
        /// Both menu entries run handlers that read lstReport.SelectedItem, not the item the menu
        /// belongs to.
        /// </summary>
        private ContextMenu CreaReportsContextMenu()
        {
            ContextMenu cm = new ContextMenu();
            MenuItem miDelete = new MenuItem();
            miDelete.Header = "Delete";
            miDelete.Click += new RoutedEventHandler(cmdRDel_Click);

            MenuItem miPublish = new MenuItem();
            miPublish.Header = "Publish...";
            miPublish.Click += new RoutedEventHandler(cmdPublish_Click);

            cm.Items.Add(miDelete);
            cm.Items.Add(miPublish);

            return cm;
        }

        private void ReportsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            cmdPublish_Click(sender, e);
        }

        private void lstReport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstReport.SelectedIndex != -1)
            {
                ListBoxItem lbi = (ListBoxItem)lstReport.SelectedItem;
                // The leading number of the item text is the report ID written by CaricaReports.
                Int32 ID = Convert.ToInt32(lbi.Content.ToString().Split(Functions.sepBarra)[0]);

                // Single throws unless exactly one report matches. IDs stay unique because of the
                // max-plus-one rule in cmdRAdd_Click.
                Report r = Reports.Where(i => i.ID == ID).Single();
                // Setting the combo index can raise cmbTipoReport_SelectionChanged, which clears
                // every parameter box. The report's values are therefore written only after this
                // line.
                cmbTipoReport.SelectedIndex = Convert.ToInt32(r.Tipo);
                txtParam1.Text = r.Param1;
                txtParam2.Text = r.Param2;
                txtParam3.Text = r.Param3;
                txtParam4.Text = r.Param4;
                cmdREdit.IsEnabled = true;
                cmdRDel.IsEnabled = true;
                cmdPublish.IsEnabled = true;
            }
            else
            {
                cmdPublish.IsEnabled = false;
                cmdREdit.IsEnabled = false;
                cmdRDel.IsEnabled = false;
            }
        }

        /// <summary>
        /// Keeps the report's ID, overwrites its type and parameters from the current form, then
        /// rebuilds the list with the same report selected.
        /// </summary>
        private void cmdREdit_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem lbi = (ListBoxItem)lstReport.SelectedItem;
            Int32 ID = Convert.ToInt32(lbi.Content.ToString().Split(Functions.sepBarra)[0]);

            Report r = Reports.Where(i => i.ID == ID).Single();
            r.Tipo = (ReportType)Enum.Parse(typeof(ReportType), cmbTipoReport.SelectedItem.ToString().Replace(" ", ""));
            r.Param1 = txtParam1.Text;
            r.Param2 = txtParam2.Text;
            r.Param3 = txtParam3.Text;
            r.Param4 = txtParam4.Text;

            CaricaReports(ID);
        }

        private void cmdRDel_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you want to permanently remove this report?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                ListBoxItem lbi = (ListBoxItem)lstReport.SelectedItem;
                Int32 ID = Convert.ToInt32(lbi.Content.ToString().Split(Functions.sepBarra)[0]);

                Report r = Reports.Where(i => i.ID == ID).Single();
                Reports.Remove(r);
                // The list is rebuilt with no selection, and the combo reset to -1 falls into the
                // default branch, which hides all parameter fields.
                CaricaReports(-1);
                cmbTipoReport.SelectedIndex = -1;
            }
        }

        private void chkLoad_Checked(object sender, RoutedEventArgs e)
        {
            // The setting is saved first, and the reload below builds a new App.sc from that saved
            // OnLoad value.
            Functions.CambiaSetting("OnLoad",chkLoad.IsChecked.Value);
            App.sc.LoadEnable = Properties.Settings.Default.OnLoad;
            cmdReload_Click(null, null);
        }

        private void cmdPublish_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem lbi = (ListBoxItem)lstReport.SelectedItem;
            String Path;
            // When chkSaveReport is ticked the user picks the output file. Otherwise the fixed
            // Reports\Report.html is reused and replaced on every publish.
            if (chkSaveReport.IsChecked == true && chkSaveReport.IsChecked != null)
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Title = "Select where to save the published report...";
                sfd.Filter = "HTML Document *.html|*.html";
                sfd.InitialDirectory = App.AppPath + "Reports\\";
                Boolean? result = sfd.ShowDialog();
                // Cancelling the save dialog aborts publishing.
                if (result == true && result != null) Path = sfd.FileName;
                else return;
            }
            else
            {
                Path = App.AppPath + "Reports\\Report.html";
            }

            // The report is looked up by the ID taken from the selected item's text.
            Int32 ID = Convert.ToInt32(lbi.Content.ToString().Split(Functions.sepBarra)[0]);
            Report r = Reports.Where(i => i.ID == ID).Single();

            PublishReport(r, Path);
        }

        private void PublishReport(Report r, String Path)
        {
            // Any existing file is deleted first, because FileMode.CreateNew throws if the file
            // already exists.
            if (File.Exists(Path)) File.Delete(Path);
            TextWriter tw = new StreamWriter(File.Open(Path, FileMode.CreateNew, FileAccess.Write));

            // The whole string from GeneraReport is written in one call, and the writer is closed
            // before Process.Start is handed the path.
            tw.Write(r.GeneraReport());
            tw.Close();
            Process.Start(Path);
        }

        #endregion

        /// <summary>
        /// Restricts rating input: the decimal separator of the installed UI culture is allowed
        /// once, and any other text must pass frmFilters.AreAllValidNumericChars. For example, with
        /// a comma separator, typing "," into "3,5" is rejected.
        /// </summary>
        private void txtRating_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            CultureInfo myCu = CultureInfo.InstalledUICulture;
            var tb = (TextBox)sender;
            if (e.Text == myCu.NumberFormat.NumberDecimalSeparator)
            {
                if (tb.Text.IndexOf(myCu.NumberFormat.NumberDecimalSeparator) != -1) e.Handled = true;
                else e.Handled = false;
            }
            else
            {
                e.Handled = !frmFilters.AreAllValidNumericChars(e.Text);
            }

            base.OnPreviewTextInput(e);
        }

        private void cmdBugreport_Click(object sender, RoutedEventArgs e)
        {
            frmBugReport formbr = new frmBugReport();
            formbr.Icon = App.icona;
            // The bug report window opens modally with the application icon.
            formbr.ShowDialog();
        }

        private void cmdUpdate_Click(object sender, RoutedEventArgs e)
        {
            // A check runs before the dialog opens, so it shows an up-to-date result.
            App.frmAggiornamenti.cmdCheck_Click(null, null);
            App.frmAggiornamenti.ShowDialog();
        }

        private void cmdShrinkDB_Click(object sender, RoutedEventArgs e)
        {
            App.ShrinkDB();
            // The message appears only if ShrinkDB returns without throwing.
            MessageBox.Show("Database Shrinked successfully!!!", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void chkUseful_Checked(object sender, RoutedEventArgs e)
        {
            Functions.CambiaSetting("WebVisible",chkUseful.IsChecked.Value);
            ManageFormVisibility();
        }

        /// <summary>
        /// Reapplies all four visibility settings, not just the one that changed. Hidden windows
        /// are collapsed rather than closed, since a closed WPF window cannot be shown again.
        /// </summary>
        private void ManageFormVisibility()
        {
            if (Properties.Settings.Default.WebVisible == true) App.frmUsefulLinks.Show();
            else App.frmUsefulLinks.Visibility = Visibility.Collapsed;

            if (Properties.Settings.Default.FilterVisible == true) App.frmFiltri.Show();
            else App.frmFiltri.Visibility = Visibility.Collapsed;

            if (Properties.Settings.Default.SchedulerVisible == true) App.frmSchedule.Show();
            else App.frmSchedule.Visibility = Visibility.Collapsed;

            if (Properties.Settings.Default.StatisticsVisible == true) App.frmStats.Show();
            else App.frmStats.Visibility = Visibility.Collapsed;
        }

        private void chkFilters_Checked(object sender, RoutedEventArgs e)
        {
            Functions.CambiaSetting("FilterVisible", chkFilters.IsChecked.Value);
            ManageFormVisibility();
        }

        private void chkScheduler_Checked(object sender, RoutedEventArgs e)
        {
            Functions.CambiaSetting("SchedulerVisible", chkScheduler.IsChecked.Value);
            ManageFormVisibility();
        }

        private void chkStatistics_Checked(object sender, RoutedEventArgs e)
        {
            Functions.CambiaSetting("StatisticsVisible", chkStatistics.IsChecked.Value);
            ManageFormVisibility();
        }

        private void chkStatisticsEn_Checked(object sender, RoutedEventArgs e)
        {
            Functions.CambiaSetting("StatisticsEnable", chkStatisticsEn.IsChecked.Value);
            // After saving the statistics setting, the anime list is reloaded through LoadAnime
            // with the flag set shown.
            LoadAnime(false, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, false);
        }

        private void chkSchedulerEn_Checked(object sender, RoutedEventArgs e)
        {
            Functions.CambiaSetting("SchedulerEnable", chkSchedulerEn.IsChecked.Value);
            // The scheduler is reloaded so the saved SchedulerEnable value is applied.
            App.frmSchedule.CaricaScheduler(true, false);
        }

        private void cmdMobile_Click(object sender, RoutedEventArgs e)
        {
            // Each time the dialog opens, the status is reset and the fields are refilled from the
            // saved synchronisation settings.
            App.frmMobileSynchro.lblStato.Content = "No operation executed";
            App.frmMobileSynchro.txtHTTPAddress.Text = Properties.Settings.Default.SynchroAddress;
            App.frmMobileSynchro.txtUsername.Text = Properties.Settings.Default.SynchroUsername;
            App.frmMobileSynchro.txtPassword.Text = Properties.Settings.Default.SynchroPassword;
            App.frmMobileSynchro.ShowDialog();
        }

    }
}
