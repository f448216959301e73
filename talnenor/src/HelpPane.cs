/*
 * A transparent control filled by one white label whose text is read and set through HelpText, so
 * help shows over the parent's background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The help text beside a screen.
    /// </summary>
    public class HelpPane : UserControl
    {
        private Label lblHelp;

        public HelpPane()
        {
            lblHelp = new Label();
            lblHelp.Dock = DockStyle.Fill;
            lblHelp.ForeColor = Color.White;
            lblHelp.BackColor = Color.Transparent;
            Controls.Add(lblHelp);
            BackColor = Color.Transparent;
        }

        public string HelpText
        {
            get { return lblHelp.Text; }
            set { lblHelp.Text = value; }
        }
    }
}
