using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The base of the program's own windows.
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// Set where the program is ending anyway, so Program.Quit does not ask first.
        /// </summary>
        public static bool _exitApplication = false;

        public BaseForm()
        {
            Icon = talnenor.Properties.Resources.icon_small;
        }
    }
}
