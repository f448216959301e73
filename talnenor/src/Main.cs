using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The main window: one screen at a time fills it, ScrStart first.
    /// </summary>
    public partial class Main : BaseForm
    {
        public Main()
        {
            InitializeComponent();
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;

            // The window stays; Quit ends the program through Application.Exit if the user agrees.
            e.Cancel = true;
            if (RSSettings.Current.ShouldTray)
            {
                Hide();
                Program.StartMinimizedMode();
            }
            else
                Program.Quit(this, e);
        }
    }
}
