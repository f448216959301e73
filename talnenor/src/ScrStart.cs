using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The home screen: the program's title and the way into My Downloads.
    /// </summary>
    public partial class ScrStart : ScrBase
    {
        public ScrStart()
        {
            InitializeComponent();
        }

        private void lnkMyDownloads_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Navigate(new ScrMyDownloads());
        }
    }
}
