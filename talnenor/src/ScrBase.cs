using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The base of the screens that fill the main window.
    /// </summary>
    public class ScrBase : UserControl
    {
        /// <summary>
        /// Puts next in this screen's place in its parent, filling it, and disposes this one.
        /// </summary>
        public void Navigate(ScrBase next)
        {
            Control parent = Parent;
            next.Dock = DockStyle.Fill;
            parent.SuspendLayout();
            parent.Controls.Add(next);
            parent.Controls.Remove(this);
            parent.ResumeLayout();
            Dispose();
        }
    }
}
