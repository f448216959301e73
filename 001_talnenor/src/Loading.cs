using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The start splash: checks that the service answers, then starts the tray icon and auto-scan.
    /// </summary>
    public partial class Loading : BaseForm
    {
        public Loading()
        {
            InitializeComponent();
        }

        private void Loading_Shown(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Refresh();
            // CheckConnectivity tells the user itself and calls Application.Exit when it fails.
            if (scheduled.CheckConnectivity())
            {
                Program.CreateNotifyIcon();
                scheduled.StartAutoscanThread();
                DialogResult = DialogResult.OK;
            }
            else
                DialogResult = DialogResult.Cancel;
        }
    }
}
