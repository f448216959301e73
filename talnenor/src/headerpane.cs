using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// The header strip across the top of a screen.
    /// </summary>
    public class headerpane : UserControl
    {
        public headerpane()
        {
            BackgroundImage = talnenor.Properties.Resources.header;
            BackgroundImageLayout = ImageLayout.Stretch;
            Size = new System.Drawing.Size(661, 55);
        }
    }
}
