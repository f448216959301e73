using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// Shown while the restore point is made: OK when it was, Abort when not.
    /// </summary>
    public partial class CreatingRestorePoint : Form
    {
        public CreatingRestorePoint()
        {
            InitializeComponent();
        }

        private void CreatingRestorePoint_Shown(object sender, EventArgs e)
        {
            Refresh();
            DialogResult = RestorePointManager.CreateRestorePoint() ? DialogResult.OK : DialogResult.Abort;
        }
    }
}
