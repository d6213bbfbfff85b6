/*
 * Builds the notification-area icon and routes its events back to the main window App.frmBase.
 * Double-click, balloon click and the Show menu item restore the window, while a single click
 * shows a balloon with live statistics. The shared App.nf.Tag flag links the two paths: restoring
 * sets it to 1, and the next single click only clears it instead of showing the balloon.
 */
using System.Windows;
using System.Windows.Controls;
using System;

namespace AnimeVision.Generic
{
    static class TrayIcon
    {
        private static void Notify_Click(object sender, EventArgs e)
        {
            
                App.frmBase.Show();
                App.frmBase.Activate();
                App.frmBase.WindowState = WindowState.Normal;

            App.nf.Tag = 1;
        }

        internal static void CreateTrayIcon()
        {
            // Any earlier icon is hidden before App.nf is replaced, so calling this again does not
            // leave a second icon showing.
            if (App.nf != null) App.nf.Visible = false;
            
            App.nf = new System.Windows.Forms.NotifyIcon();
            App.nf.Icon = Properties.Resources.Hat;
            App.nf.Text = "AnimeVision " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
           

            App.nf.Click += new EventHandler(NotifyIconSingleClick);
            App.nf.BalloonTipClicked += new EventHandler(Notify_Click);
            
            App.nf.DoubleClick += new EventHandler(Notify_Click);
            App.nf.ContextMenu = TrayMenu();
        }

        private static void NotifyIconSingleClick(object sender, EventArgs e)
        {
            
            // Convert.ToInt32 turns a null Tag into 0, so before any restore a single click goes
            // straight to the balloon.
            if(Convert.ToInt32(App.nf.Tag) == 1) {
                
                App.nf.Tag = 0;
                return;
              }

            string st = "Total Series : " + App.frmStats.txtSSerieTotali.Content + System.Environment.NewLine;
            st = st + "Total Modules : " + App.frmBase.lstModules.Items.Count.ToString() + System.Environment.NewLine;
            // Integer division by 1024 truncates, e.g. 5,000,000 bytes shows as 4882 KB.
            st = st + "Memory usage : " + ((GC.GetTotalMemory(false) / 1024)).ToString();
            st = st + " KB";
            App.nf.ShowBalloonTip(1, "AnimeVision " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), st, System.Windows.Forms.ToolTipIcon.Info);
            

        }

        private static System.Windows.Forms.ContextMenu TrayMenu()
        {
            System.Windows.Forms.ContextMenu ctx = new System.Windows.Forms.ContextMenu();
            System.Windows.Forms.MenuItem itmShow = new System.Windows.Forms.MenuItem();
            itmShow.Text = "Show";
            itmShow.Click += new EventHandler(Notify_Click);

            System.Windows.Forms.MenuItem itmSelectInstance = new System.Windows.Forms.MenuItem();
            itmSelectInstance.Text = "Select Instance";
            itmSelectInstance.Click += new EventHandler(SelectInstance);

            System.Windows.Forms.MenuItem itmExit = new System.Windows.Forms.MenuItem();
            itmExit.Text = "Exit";
            itmExit.Click += new EventHandler(delegate(Object a, EventArgs b)
            {
                // The icon is hidden before Shutdown so it is taken off the notification area as
                // the process ends.
                App.nf.Visible = false;
                System.Windows.Application.Current.Shutdown();
            });

            ctx.MenuItems.Add(itmShow);
            ctx.MenuItems.Add(itmSelectInstance);
            ctx.MenuItems.Add(itmExit);
            return ctx;
        }

        private static void SelectInstance(object sender, EventArgs e)
        {
            // Reuses the main window's click handler with null sender and arguments, so that
            // handler must not depend on them.
            App.frmBase.cmdOpenConfig_Click(null, null);
        }
    }
}
