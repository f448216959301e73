/*
 * Shows downloaded updates in an owner-drawn list and lets the user install, re-download, inspect
 * or delete each one. FillList loads XML info documents from the normal or the archived store,
 * chosen by m_ArchiveMode, and AddItem turns each root element into a row whose Tag holds that
 * element; later handlers read id, link, name, type and itemid back from it. A timer rechecks each
 * row against Downloader on every tick and rewrites its status cell. Clicks that open the context
 * menu first store the row's element in the menu's Tag, and the menu handlers read the row from
 * there.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;

namespace talnenor
{
    public partial class ScrMyDownloads : ScrBase
    {
        public ScrMyDownloads()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds one row with four cells in a fixed order: icon, name, status, Actions. The timer
        /// writes status at index 2 and the draw handler styles index 3, so changing this order
        /// breaks both. Elements without a link attribute are skipped, and type "hardware" picks
        /// image 0 while any other type picks image 1.
        /// </summary>
        public void AddItem(XmlElement el)
        {
            if (el.Attributes["link"] == null) { return; }
            ListViewItem item = new ListViewItem();
            item.Tag = el;
            item.ImageIndex = el.Attributes["type"].Value == "hardware" ? 0 : 1;
            item.SubItems[0].Name = "image";
            item.SubItems.Add(el.Attributes["name"].Value);
            item.SubItems[1].Name = "name";
            ListViewItem.ListViewSubItem status = new ListViewItem.ListViewSubItem();
            status.ForeColor = Color.Maroon;
            // Placeholder that the next timer tick replaces with the row's real state.
            status.Text = "Processing . . .";
            item.SubItems.Add(status);
            item.SubItems.Add("Actions");
            lstResults.Items.Add(item);
        }

        private void showmenu(Point p, ListViewHitTestInfo t)
        {
            XmlElement el = t.Item.Tag as XmlElement;
            // Install is enabled only when the local file for this id and link already exists.
            if (!Downloader.CheckFileExists(el.Attributes["id"].Value, el.Attributes["link"].Value))
                installToolStripMenuItem.Enabled = false;
            else
                installToolStripMenuItem.Enabled = true;
            // Converts the list-relative click point to screen coordinates so the menu opens at
            // the cursor.
            MenuItem.Show(lstResults.PointToScreen(p), ToolStripDropDownDirection.BelowRight);
        }
        
        private void lstResults_MouseDown(object sender, MouseEventArgs e)
        {
            // Hit-tests the click to decide what it means; a click outside any cell does nothing.
            ListViewHitTestInfo ht = lstResults.HitTest(e.Location);
            if (ht.SubItem == null) return;
            // The icon cell is matched by its Name and the last cell by its text, so either one
            // opens the menu on any mouse button.
            if (ht.SubItem.Name == "image" || ht.SubItem.Text == "Actions")
            {
                // The element must be in MenuItem.Tag before the menu opens, because every menu
                // handler reads the row from there rather than from the list selection.
                MenuItem.Tag = ht.Item.Tag;
                showmenu(e.Location, ht);
            }
            else if (e.Button == MouseButtons.Right && ht.SubItem.Name == "name")
            {
                MenuItem.Tag = ht.Item.Tag;
                showmenu(e.Location, ht);
            }
            else if (ht.SubItem.Text.ToLower() == "ready for install")
            {
                // A click on a status cell reading Ready for install, in any letter case, passes
                // the local file to Utils.ExecuteInstall, then builds a Downloader for the same
                // row and calls CreateRSInfoFileInArchive before reloading the list.
                XmlElement el = ht.Item.Tag as XmlElement;
                Utils.ExecuteInstall(Downloader.GetLocalFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
                Downloader d = new Downloader(el.Attributes["id"].Value, el.Attributes["link"].Value, el.Attributes["name"].Value, el.Attributes["type"].Value, Convert.ToInt32(el.Attributes["itemid"].Value));
                d.CreateRSInfoFileInArchive();
                lstResults.Items.Clear();
                FillList();
            }
        }

        private void lstResults_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows a hand cursor over the cells that react to a left click: the Actions cell and
            // a Ready for install status.
            ListViewItem.ListViewSubItem si = lstResults.HitTest(e.Location).SubItem;
            if (si != null && (si.Text == "Actions" || si.Text.ToLower() == "ready for install"))
                Cursor.Current = Cursors.Hand;
        }

        private void lstResults_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Column 3 holds the Actions cell and is drawn as blue underlined text; the temporary
            // font is disposed after each draw.
            if (e.ColumnIndex == 3)
            {
                using (Font font = new Font(lstResults.Font, FontStyle.Underline))
                    e.Graphics.DrawString(e.SubItem.Text, font, Brushes.Blue, e.Bounds);
            }
            else
                e.DrawText();
        }

        private void lstResults_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void lstResults_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Only the row's icon is drawn here, as a 16 by 16 image placed 5 pixels in from the
            // row's left edge; cell text comes from DrawSubItem.
            Rectangle r = new Rectangle(e.Bounds.Left + 5, e.Bounds.Top, 16, 16);
            e.Graphics.DrawImage(e.Item.ImageList.Images[e.Item.ImageIndex], r);
        }

        private void lstResults_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Every column resize is cancelled and the current width is kept, so the design-time
            // widths stay fixed.
            e.NewWidth = lstResults.Columns[e.ColumnIndex].Width;
            e.Cancel = true;
        }

        private void FillList()
        {
            // Uses the archived store when m_ArchiveMode is true and the normal one otherwise,
            // then clears the list and adds one row per document root.
            System.Collections.Generic.List<XmlDocument> files = null;
            if (!m_ArchiveMode)
                files = RSInfoFiles.GetItems();
            else
                files = RSInfoFiles.GetItemsFromArchive();
            lstResults.Items.Clear();
            lstResults.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            foreach (XmlDocument doc in files)
                AddItem(doc.DocumentElement);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Clicking the header icon goes back to a new start screen, as the Close button does.
            Navigate(new talnenor.ScrStart());
        }

        /// <summary>
        /// Runs on each tick of timer1, which is enabled at creation with the default 100 ms
        /// interval. Status precedence is a recorded error first, then an existing local file, then
        /// an active downloader's progress, and otherwise the newer-version message.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in lstResults.Items)
            {
                XmlElement el = lvi.Tag as XmlElement;
                if (el == null || el.Attributes["link"] == null) continue;
                string link = el.Attributes["link"].Value;
                string id = el.Attributes["id"].Value;

                if (Downloader.Errors.ContainsKey(id))
                {
                    // Each branch compares before assigning, so an unchanged status is not
                    // rewritten on every tick.
                    if (lvi.SubItems[2].Text != "Download Failed")
                    {
                        lvi.SubItems[2].ForeColor = Color.Black;
                        lvi.SubItems[2].Text = "Download Failed";
                    }
                }
                else if (Downloader.CheckFileExists(id, link))
                {
                    if (lvi.SubItems[2].Text != "Ready for install")
                    {
                        lvi.SubItems[2].ForeColor = Color.Blue;
                        lvi.SubItems[2].Text = "Ready for install";
                    }
                }
                else
                {
                    Downloader d = null;
                    Downloader.ActiveDownloaders.TryGetValue(id, out d);
                    if (d == null)
                    {
                        if (lvi.SubItems[2].Text != "Newer Version Avaliable")
                        {
                            lvi.SubItems[2].ForeColor = Color.Maroon;
                            lvi.SubItems[2].Text = "Newer Version Avaliable";
                        }
                    }
                    else
                    {
                        if (d.progress < 100)
                        {
                            string pro = "Downloading (" + d.progress.ToString() + "%)";
                            if (lvi.SubItems[2].Text != pro)
                            {
                                // Red falls by 2 for each percent while green and blue stay fixed;
                                // at 40% red is 255 - 80 = 175, and at 99% it is 57.
                                lvi.SubItems[2].ForeColor = Color.FromArgb(255 - (d.progress * 2), 30, 255);
                                lvi.SubItems[2].Text = pro;
                            }
                        }
                        else
                        {
                            // Reached only when CheckFileExists returned false, so a downloader
                            // reporting 100% is shown as ready even before the file check finds
                            // the file.
                            if (lvi.SubItems[2].Text != "Ready for install")
                            {
                                lvi.SubItems[2].ForeColor = Color.Blue;
                                lvi.SubItems[2].Text = "Ready for install";
                            }
                        }
                    }
                }
            }
            // Cancel all is enabled only while a download is active, and delete all only while the
            // list has rows.
            btnCancelAll.Enabled = Downloader.ActiveDownloaders.Count > 0;
            btnDeleteAll.Enabled = lstResults.Items.Count > 0;
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a non-modal details window owned by this screen for the row stored in
            // MenuItem.Tag, and returns quietly if nothing is stored there. The current version is
            // passed as an empty string.
            ItemDetails det = new ItemDetails();
            XmlElement el = MenuItem.Tag as XmlElement;
            if (el == null) return;
            det.name = el.Attributes["name"].Value;
            det.type = el.Attributes["type"].Value;
            det.downloadlink = el.Attributes["link"].Value;
            det.locationid = el.Attributes["id"].Value;
            det.itemid = Convert.ToInt32(el.Attributes["itemid"].Value);
            det.currentversion = "";
            det.Show(this);
        }

        private void installToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XmlElement el = MenuItem.Tag as XmlElement;
            // This menu entry is enabled only when showmenu found the local file.
            Utils.ExecuteInstall(Downloader.GetLocalFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
        }

        private void redownloadUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cancels any active download for the row and deletes its local file. Any exception
            // from either step is ignored, and a new download is still added for the same id,
            // link, name, type and itemid.
            XmlElement el = MenuItem.Tag as XmlElement;
            try
            {
                if (Downloader.ActiveDownloaders.ContainsKey(el.Attributes["id"].Value))
                    Downloader.ActiveDownloaders[el.Attributes["id"].Value].CancelDownload();
                File.Delete(Downloader.GetLocalFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
            }
            catch { }
            Downloader.AddDownloader(el.Attributes["id"].Value, el.Attributes["link"].Value, el.Attributes["name"].Value, el.Attributes["type"].Value, Convert.ToInt32(el.Attributes["itemid"].Value));
        }

        private void deleteUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After cancelling any active download, removes up to three files for the row: the
            // local file, the info file and the DLD file, each only if it exists. The info file
            // path depends on m_ArchiveMode, so the mode must match the list the row came from. An
            // error stops the remaining deletes and is shown, and the list is reloaded either way.
            XmlElement el = MenuItem.Tag as XmlElement;
            try
            {
                if (Downloader.ActiveDownloaders.ContainsKey(el.Attributes["id"].Value))
                    Downloader.ActiveDownloaders[el.Attributes["id"].Value].CancelDownload();
                if (File.Exists(Downloader.GetLocalFile(el.Attributes["id"].Value, el.Attributes["link"].Value)))
                    File.Delete(Downloader.GetLocalFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
                if (!m_ArchiveMode)
                {
                    if (File.Exists(Downloader.GetRSInfoFile(el.Attributes["id"].Value, el.Attributes["link"].Value)))
                        File.Delete(Downloader.GetRSInfoFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
                }
                else
                {
                    if (File.Exists(Downloader.GetRSInfoFileFromArchive(el.Attributes["id"].Value, el.Attributes["link"].Value)))
                        File.Delete(Downloader.GetRSInfoFileFromArchive(el.Attributes["id"].Value, el.Attributes["link"].Value));
                }
                if (File.Exists(Downloader.GetDLDFile(el.Attributes["id"].Value, el.Attributes["link"].Value)))
                    File.Delete(Downloader.GetDLDFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Delete update", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            FillList();
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            string msg = "This will delete all your downloads, are you sure?";
            if (m_ArchiveMode)
                msg = "This will delete all your archived downloads, are you sure?";

            if (MessageBox.Show(msg, "Delete all downloads", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                // Runs the same cancel-and-delete sequence for every row, without existence
                // checks. An error on one row is shown and the loop moves on to the next row;
                // RSInfoFiles.DeleteOrphans is called after the list is reloaded.
                foreach (ListViewItem item in lstResults.Items)
                {
                    XmlElement el = item.Tag as XmlElement;
                    try
                    {
                        if (Downloader.ActiveDownloaders.ContainsKey(el.Attributes["id"].Value))
                            Downloader.ActiveDownloaders[el.Attributes["id"].Value].CancelDownload();
                        File.Delete(Downloader.GetLocalFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
                        if (!m_ArchiveMode)
                            File.Delete(Downloader.GetRSInfoFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
                        else
                            File.Delete(Downloader.GetRSInfoFileFromArchive(el.Attributes["id"].Value, el.Attributes["link"].Value));
                        File.Delete(Downloader.GetDLDFile(el.Attributes["id"].Value, el.Attributes["link"].Value));
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message, "Delete all downloads", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
                FillList();
                RSInfoFiles.DeleteOrphans();
            }
        }

        private void btnCancelAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("This will cancel all ongoing downloads, are you sure?", "Cancel all downloads", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                // Cancels each active downloader with CancelDownload(false). The collection is
                // emptied after the loop rather than inside it, since its Values are being
                // enumerated.
                foreach (Downloader d in Downloader.ActiveDownloaders.Values)
                    d.CancelDownload(false);
                Downloader.ActiveDownloaders.Clear();
                FillList();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Navigate(new talnenor.ScrStart());
        }

        private void mydownloads_Load(object sender, EventArgs e)
        {
            // Fills the list when the screen loads; after that the timer keeps the status cells
            // current.
            FillList();
        }

        private void btnArchivedDownloads_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Switches between the normal and the archived store, relabels the two buttons to
            // match, and reloads the list from the newly chosen store.
            m_ArchiveMode = !m_ArchiveMode;
            if (m_ArchiveMode)
            {
                btnArchivedDownloads.Text = "Close Archive";
                btnDeleteAll.Text = "Delete all archived downloads";
            }
            else
            {
                btnArchivedDownloads.Text = "Archived Downloads";
                btnDeleteAll.Text = "Delete all cached downloads";
            }
            FillList();
        }
    }
}
