/*
 * Starts the app and owns its tray icon. Main either runs a restore point for the single argument
 * "!!systemrestore!!" and returns, or sets the UI language, shows the Loading dialog and, on OK,
 * shows Main and runs a formless message loop. CreateNotifyIcon must run before the tray handlers,
 * which all use the static ni. The icon's Tag holds a pending install path that a balloon click
 * runs. Quit confirms unless a flag skips it, then stops the auto-scan thread and exits.
 */
using System;
using System.Windows.Forms;

namespace talnenor
{
    static class Program
    {
        public static System.Windows.Forms.NotifyIcon ni;
        /// <summary>
        /// Window that a tray double-click restores; it stays null until Main shows its form.
        /// </summary>
        public static Form LastForm = null;
        public static void StartMinimizedMode()
        {
            // Clearing Tag makes a click on this balloon go to ni_Click instead of running an old
            // install path.
            ni.Tag = null;
            ni.ShowBalloonTip(4000);
        }
        public static void StartNormalMode()
        {

        }
        static ContextMenu NormalMenu;
        static ContextMenu MinimizedMenu;
        public static void CreateNotifyIcon()
        {
            MenuItem
                minimized = new MenuItem("Show", ni_DoubleClick),
                sep = new MenuItem("-"),
                exit = new MenuItem("Exit", Quit),
                exit2 = new MenuItem("Exit", Quit);
            // A MenuItem belongs to one menu at a time, so Exit is built twice; the icon starts
            // with MinimizedMenu.
            NormalMenu = new ContextMenu(new MenuItem[] { exit2 });
            MinimizedMenu = new ContextMenu(new MenuItem[] { minimized, sep, exit });
            ni = new NotifyIcon();
            ni.Icon = talnenor.Properties.Resources.icon_small;
            // The icon is shown only when the tray setting is on.
            ni.Visible = RSSettings.Current.ShouldTray;
            ni.BalloonTipIcon = ToolTipIcon.Info;
            ni.BalloonTipText = "GalnoTra is currently working in the background, double click on the icon restore it";
            ni.BalloonTipTitle = "GalnoTra";
            ni.Text = "GalnoTra";
            ni.ContextMenu = MinimizedMenu;
            ni.DoubleClick += new EventHandler(ni_DoubleClick);
            ni.Click += new EventHandler(ni_Click);
            ni.BalloonTipClicked += new EventHandler(ni_BalloonTipClicked);
            ni.BalloonTipClosed += new EventHandler(ni_BalloonTipClosed);
        }

        static void ni_BalloonTipClicked(object sender, EventArgs e)
        {
            // With no pending path, the click goes to ni_Click. Otherwise Tag is cleared before
            // the install runs, so a second click does nothing.
            if (ni.Tag == null)
            {
                ni_Click(null, null);
            }
            else
            {
                string installPath = ni.Tag.ToString();
                ni.Tag = null;
                Utils.ExecuteInstall(installPath);
            }
        }

        static void ni_BalloonTipClosed(object sender, EventArgs e)
        {
            // Closing the balloon drops any pending install path.
            ni.Tag = null;
        }

        static void ni_Click(object sender, EventArgs e)
        {
        }

        private static void SetLanguage()
        {
            // ToLower lets "English" match; any unknown value falls back to en-US.
            switch (RSSettings.Current.CurrentLanguage.ToLower())
            {
                case "english":
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
                case "hebrew":
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("he-IL");
                    break;
                default:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
            }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so a length of 2 means exactly one argument.
            if (args.Length == 2)
            {
                if (args[1] == "!!systemrestore!!")
                {
                    RestorePointManager.DoRestorePoint();
                    return;
                }
            }
            // The default is saved before SetLanguage reads it.
            if (string.IsNullOrEmpty(RSSettings.Current.CurrentLanguage))
            {
                RSSettings.Current.CurrentLanguage = "english";
                RSSettings.Save();
            }
            SetLanguage();
            Loading f = new Loading();
            // Any result other than OK ends Main without a message loop.
            if (f.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.Default;  
                LastForm = new Main();
                LastForm.Show();
                // With no form, the loop keeps running when windows close, until Application.Exit
                // is called, as in Quit.
                Application.Run();
            }
        }

        static void ni_DoubleClick(object sender, EventArgs e)
        {
            if (LastForm != null)
            {
                LastForm.Visible = true;
                LastForm.Activate();
                // Setting Normal restores a window that was minimized.
                LastForm.WindowState = FormWindowState.Normal;
            }
        }
        public static void Quit(object sender, EventArgs e)
        {
            string text="";
            if (Downloader.ActiveDownloaders.Count > 0)
                text = Downloader.ActiveDownloaders.Count.ToString() + " active downloads will be stopped.\r\n\r\n";
            // The OR short-circuits, so either flag skips the dialog. With 3 downloads, the prompt
            // starts "3 active downloads will be stopped."
            if (BaseForm._exitApplication||ForceQuit||MessageBox.Show(text + "This will completly shutdown GalnoTra. Any downloads in progress will be stopped and any auto-scan sessions scheduled will not take place. \r\nAre you sure you want to shutdown GalnoTra?", "Shutdown GalnoTra", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                ni.Dispose();
                // The ending flag is set before Abort so the thread can see the shutdown is
                // intended.
                scheduled.AutoScanThreadEnding = true;
                scheduled.AutoScanThread.Abort();
                Application.Exit();
            }
        }
        public static bool ForceQuit = false;
    }
}
