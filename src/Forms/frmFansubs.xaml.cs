/*
 * Displays the records of App.DB.Websites five at a time, each in a fixed pair of labels, and lets
 * the user open, insert or remove a record and change the sort order and tooltips. Activate is the
 * single refresh path: it reloads lstWeb in the order chosen by the WebIDOrder setting, fills the
 * five label pairs through SetValues, records the page start in Index and enables the paging
 * buttons. Each title label's Tag holds its offset within the page, so lstWeb[Index + Tag] maps a
 * clicked label back to its record. The text "No Website" marks an empty slot, and the click and
 * menu handlers use it to choose between acting on a record and inserting one.
 */
namespace AnimeVision.Forms
{
    using AnimeVision.Generic;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Resources;

    public partial class frmFansubs : Window
    {
        /// <summary>
        /// Snapshot rebuilt on every Activate; positions in it depend on the current sort order, so
        /// indexes are only valid until the next reload.
        /// </summary>
        private List<Website> lstWeb;
        /// <summary>
        /// First list position shown on the page; paging starts at 0 and moves in steps of five.
        /// </summary>
        private int Index;

        /// <summary>
        /// Rebuilt on each open so the single item matches the label's current text: an empty slot
        /// offers insertion and a filled one offers removal.
        /// </summary>
        private ContextMenu ApriMenu(Label lbl)
        {
            var item = new MenuItem { Tag = lbl };
            if (lbl.Content.ToString() == "No Website")
            {
                item.Header = "Insert Website";
                item.Click += Imposta_Click;
            }
            else
            {
                item.Header = "Remove Website";
                item.Click += Elimina_Click;
            }
            var menu = new ContextMenu();
            menu.Items.Add(item);
            return menu;
        }

        /// <summary>
        /// The menu item's Tag carries the label, and the label's Tag carries the page offset; with
        /// Index 10 and offset 2, record lstWeb[12] is deleted.
        /// </summary>
        private void Elimina_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this website?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var item = (MenuItem)sender;
                var lbl = (Label)item.Tag;
                App.DB.Websites.DeleteOnSubmit(lstWeb[this.Index + Convert.ToInt32(lbl.Tag)]);
                App.DB.SubmitChanges();
                // Reloads the same page so the remaining records shift up into the freed slot.
                Activate(this.Index);
            }
        }

        private void Imposta_Click(object sender, RoutedEventArgs e)
        {
            InserisciWebSite();
        }

        public frmFansubs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every close request is cancelled, so this window stays open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Writes both coordinates and saves the settings on every move, so the last position is
        /// kept.
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.PosSubY = base.Top;
            Properties.Settings.Default.PosSubX = base.Left;
            Properties.Settings.Default.Save();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the first page before the radio buttons are set from the stored sort order.
            this.Activate(0);
            chkTooltip.IsChecked = Properties.Settings.Default.WebTooltip;
            // Codes 0, 1 and 2 match the Tag values read by CambiaOpzioniOrdine; any other value
            // leaves every radio button unchecked.
            switch (Properties.Settings.Default.WebIDOrder)
            {
                case 0:
                    radTitle.IsChecked = true;
                    return;

                case 1:
                    radID.IsChecked = true;
                    return;

                case 2:
                    radGroup.IsChecked = true;
                    return;
            }
        }

        /// <summary>
        /// Positions past the end of the list get the placeholder text, which the other handlers
        /// check to detect an empty slot.
        /// </summary>
        private void SetValues(int Index, Label DestTitolo, Label Destination)
        {
            if (lstWeb.Count > Index)
            {
                Destination.Content = lstWeb[Index].DescBreve;
                DestTitolo.Content = lstWeb[Index].Titolo;
                // The setting is read on each call, so a refresh is enough to add or remove URL
                // tooltips.
                if (AnimeVision.Properties.Settings.Default.WebTooltip)
                    DestTitolo.ToolTip = lstWeb[Index].URL;
                else
                    DestTitolo.ToolTip = null;
            }
            else
            {
                Destination.Content = "";
                DestTitolo.Content = "No Website";
                DestTitolo.ToolTip = null;

            }
        }


        #region Events
        private void Activate(int IndexBase)
        {
            int OrderType = AnimeVision.Properties.Settings.Default.WebIDOrder;
            // Code 0 sorts by title, 2 by the short description, and 1 applies no orderby, so rows
            // keep the order the query returns.
            switch (OrderType)
            {
                case 0:
                    this.lstWeb = (from w in App.DB.Websites
                                   orderby w.Titolo
                                   select w).AsParallel().AsOrdered().ToList();
                    break;

                case 1:
                    this.lstWeb = (from w in App.DB.Websites
                                   select w).AsParallel().AsOrdered().ToList();
                    break;

                case 2:
                    this.lstWeb = (from w in App.DB.Websites
                                   orderby w.DescBreve
                                   select w).AsParallel().AsOrdered().ToList();
                    break;
            }
            // The range end is capped at the count: with 12 records and IndexBase 10 this shows
            // "Website 11/12 on 12".
            if (lstWeb.Count > IndexBase)
                lblTitle.Content = "Website " + (IndexBase + 1) + "/" + ((lstWeb.Count > (IndexBase + 5)) ? (IndexBase + 5) : lstWeb.Count) + " on " + lstWeb.Count;
            else
                lblTitle.Content = "Website " + IndexBase + "/" + lstWeb.Count + " on " + lstWeb.Count;

            SetValues(IndexBase, lblFirstSite, lblFirstSiteD);
            SetValues(IndexBase + 1, lblSecondSite, lblSecondSiteD);
            SetValues(IndexBase + 2, lblThirdSite, lblThirdSiteD);
            SetValues(IndexBase + 3, lblFourthSite, lblFourthSiteD);
            SetValues(IndexBase + 4, lblFifthSite, lblFifthSiteD);
            // Stored after filling so the label offsets and the paging handlers use the page just
            // shown.
            this.Index = IndexBase;

            if (this.Index == 0)
                cmdPrev.IsEnabled = false;
            else
                cmdPrev.IsEnabled = true;

            // Next stays enabled only while the fifth slot holds a record, because a partly filled
            // page must be the last one.
            if (lblFifthSite.Content.ToString() == "No Website")
                this.cmdNext.IsEnabled = false;
            else
                cmdNext.IsEnabled = true;
        }

        private void cmdNext_Click(object sender, RoutedEventArgs e)
        {
            this.Activate(this.Index + 5);
        }

        private void cmdPrev_Click(object sender, RoutedEventArgs e)
        {
            this.Activate(this.Index - 5);
        }

        private void InserisciWebSite()
        {
            var frmInserimento = new frmInsertWebsite();
            frmInserimento.Icon = App.icona;
            // ShowDialog blocks until the dialog is dismissed; its text boxes are read afterwards,
            // once Action reports a confirmed entry.
            frmInserimento.ShowDialog();
            frmInserimento.Close();
            if (frmInserimento.Action)
            {
                var newWebsite = new Website();
                newWebsite.Titolo = frmInserimento.txtTitolo.Text;
                newWebsite.URL = frmInserimento.txtURL.Text;
                newWebsite.DescBreve = frmInserimento.txtDescBreve.Text;
                App.DB.Websites.InsertOnSubmit(newWebsite);
                App.DB.SubmitChanges();
                Activate(Index);
            }
        }

        /// <summary>
        /// A click on a filled label opens that record's URL; a click on a placeholder opens the
        /// insert dialog instead.
        /// </summary>
        private void ApriWebsite(object sender, MouseButtonEventArgs e)
        {
            var lbl = (Label)sender;
            if (lbl.Content.ToString() != "No Website")
                Generic.Functions.OpenWebsite(lstWeb[this.Index + Convert.ToInt32(lbl.Tag)].URL);
            else
                InserisciWebSite();
        }

        private void OpenContextMenu(object sender, MouseButtonEventArgs e)
        {
            var lbl = (Label)sender;
            lbl.ContextMenu = ApriMenu(lbl);
        }

        /// <summary>
        /// The radio button's Tag is the sort code; the page start stays the same, so the same
        /// positions show different records under the new order.
        /// </summary>
        private void CambiaOpzioniOrdine(object sender, RoutedEventArgs e)
        {
            var rad = (RadioButton)sender;
            Functions.CambiaSetting("WebIDOrder", Convert.ToInt32(rad.Tag));
            Activate(this.Index);
        }

        private void CambiaOpzioniTooltip(object sender, RoutedEventArgs e)
        {
            // The indeterminate state (null) counts as off.
            if (this.chkTooltip.IsChecked == true && chkTooltip.IsChecked != null)
                Functions.CambiaSetting("WebTooltip", true);
            else
                Functions.CambiaSetting("WebTooltip", false);

            Activate(this.Index);
        }
        #endregion
    }
}
