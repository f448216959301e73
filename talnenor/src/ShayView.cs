using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The owner-drawn list of My Downloads, double-buffered so the timer's refreshes don't flicker.
    /// </summary>
    public class ShayView : ListView
    {
        public ShayView()
        {
            DoubleBuffered = true;
        }
    }
}
