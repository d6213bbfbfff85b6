/*
 * Shows a tray notification icon for the update window App.frmAggiornamenti when updates are
 * waiting, and lets the user open that window or hide the icon. CreateTrayIcon builds the icon and
 * its context menu. The click and menu handlers all work on the icon stored in the window's nf
 * field.
 */
using System;
using System.Windows.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;

namespace AnimeVision.Generic {
    public static class UpdateTrayIcon {
        private static ContextMenu CreaContextMenuIcon() {
            ContextMenu CM = new ContextMenu();

            MenuItem OpenU = new MenuItem();
            OpenU.Text = "Open Updater";
            OpenU.Click += new EventHandler(OpenUpdateWindow);
            CM.MenuItems.Add(OpenU);

            MenuItem Close = new MenuItem();
            Close.Text = "Hide this notice";
            Close.Click += new EventHandler(Hide);
            CM.MenuItems.Add(Close);

            return CM;
        }

        public static void CreateTrayIcon() {
            if (Properties.Settings.Default.UpdateCheck && App.frmAggiornamenti.UpdNum > 0 && App.frmAggiornamenti.Visibility != Visibility.Visible) {
                // A new icon is made only when none exists or the current one is hidden, so
                // repeated calls while an icon shows do nothing. A hidden old icon is disposed
                // first.
                if (App.frmAggiornamenti.nf == null || !App.frmAggiornamenti.nf.Visible) { 
                    if (App.frmAggiornamenti.nf != null)
                        App.frmAggiornamenti.nf.Dispose();
                    App.frmAggiornamenti.nf = new NotifyIcon();
                    App.frmAggiornamenti.nf.Icon = Properties.Resources.globe;
                    App.frmAggiornamenti.nf.Click += new EventHandler(OpenUpdateWindow);
                    App.frmAggiornamenti.nf.Text = App.frmAggiornamenti.UpdNum.ToString() + " updates available";
                    App.frmAggiornamenti.nf.ContextMenu = CreaContextMenuIcon();
                    App.frmAggiornamenti.nf.Visible = true;
                    // The balloon tip is asked to stay for 3000 milliseconds.
                    App.frmAggiornamenti.nf.ShowBalloonTip(3000, "Information", "Some updates are available, click here to check them", ToolTipIcon.Info);
                }
            }
        }

        private static void Hide(object sender, EventArgs e) {
            App.frmAggiornamenti.nf.Visible = false;
        }

        private static void OpenUpdateWindow(object sender, EventArgs e) {
            App.frmAggiornamenti.nf.Visible = false;
            // ShowDialog runs only when the window is not already visible, and it blocks until the
            // window closes.
            if (App.frmAggiornamenti.Visibility == Visibility.Collapsed || App.frmAggiornamenti.Visibility == Visibility.Hidden)
                App.frmAggiornamenti.ShowDialog();
        }
    }
}
