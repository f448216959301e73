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
            // Checked once the dialog's message loop runs, so that Application.Exit can end it.
            BeginInvoke((MethodInvoker)Check);
        }

        private void Check()
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
            // CheckConnectivity tells the user itself and calls Application.Exit when it fails.
            if (scheduled.CheckConnectivity())
            {
                Program.CreateNotifyIcon();
                scheduled.StartAutoscanThread();
                DialogResult = DialogResult.OK;
            }
            else if (!IsDisposed)
                DialogResult = DialogResult.Cancel;
        }
    }
}
