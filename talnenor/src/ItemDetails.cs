/*
 * A dialog for one download: the caller fills the public fields, and on Load each becomes a
 * caption and value row in the two-column table, with the name also as the title.
 */
using System;
using System.Windows.Forms;

namespace talnenor
{
    /// <summary>
    /// "Get More Info": the details of one download, as labelled values.
    /// </summary>
    public partial class ItemDetails : Form
    {
        public string name;
        public string type;
        public string downloadlink;
        public string locationid;
        public int itemid;
        public string currentversion;

        public ItemDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields are read only here, so they must be set before the form is shown.
        /// </summary>
        private void ItemDetails_Load(object sender, EventArgs e)
        {
            Text = name;
            AddRow("Name:", name);
            AddRow("Type:", type);
            AddRow("Download link:", downloadlink);
            AddRow("Location id:", locationid);
            AddRow("Item id:", itemid.ToString());
            AddRow("Current version:", currentversion);
        }

        private void AddRow(string caption, string value)
        {
            tblDetails.Controls.Add(new Label { Text = caption, AutoSize = true });
            // Width capped at 300 and height 0 lets long values such as links wrap while rows grow
            // downward.
            tblDetails.Controls.Add(new Label { Text = value, AutoSize = true, MaximumSize = new System.Drawing.Size(300, 0) });
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
