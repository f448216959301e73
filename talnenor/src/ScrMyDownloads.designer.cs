using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using talnenor.Properties;

namespace talnenor
{
    public partial class ScrMyDownloads : ScrBase
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private headerpane headerpane1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblUpdatesTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ShayView lstResults;
        private System.Windows.Forms.ColumnHeader colicon;
        private System.Windows.Forms.ColumnHeader colname;
        private System.Windows.Forms.ColumnHeader colstatus;
        private System.Windows.Forms.ColumnHeader colmore;
        private System.Windows.Forms.Panel panel2;
        private HelpPane helpPane1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnDeleteAll;
        private System.Windows.Forms.Button btnCancelAll;
        private System.Windows.Forms.ContextMenuStrip MenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redownloadUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteUpdateToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.LinkLabel btnArchivedDownloads;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScrMyDownloads));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.headerpane1 = new talnenor.headerpane();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnArchivedDownloads = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.btnCancelAll = new System.Windows.Forms.Button();
            this.lblUpdatesTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lstResults = new talnenor.ShayView();
            this.colicon = new System.Windows.Forms.ColumnHeader("Icon1.ico");
            this.colname = new System.Windows.Forms.ColumnHeader();
            this.colstatus = new System.Windows.Forms.ColumnHeader();
            this.colmore = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.helpPane1 = new talnenor.HelpPane();
            this.MenuItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redownloadUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.MenuItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 495F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 179F));
            this.tableLayoutPanel1.Controls.Add(this.headerpane1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 308F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(674, 369);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // headerpane1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.headerpane1, 2);
            this.headerpane1.Location = new System.Drawing.Point(0, 0);
            this.headerpane1.Margin = new System.Windows.Forms.Padding(0);
            this.headerpane1.Name = "headerpane1";
            this.headerpane1.Size = new System.Drawing.Size(661, 55);
            this.headerpane1.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btnArchivedDownloads);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnDeleteAll);
            this.panel1.Controls.Add(this.btnCancelAll);
            this.panel1.Controls.Add(this.lblUpdatesTitle);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lstResults);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 55);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(495, 314);
            this.panel1.TabIndex = 9;
            // 
            // btnArchivedDownloads
            // 
            this.btnArchivedDownloads.ForeColor = System.Drawing.Color.RoyalBlue;
            this.btnArchivedDownloads.Location = new System.Drawing.Point(381, 31);
            this.btnArchivedDownloads.Name = "btnArchivedDownloads";
            this.btnArchivedDownloads.Size = new System.Drawing.Size(105, 28);
            this.btnArchivedDownloads.TabIndex = 15;
            this.btnArchivedDownloads.TabStop = true;
            this.btnArchivedDownloads.Text = "Archived Downloads";
            this.btnArchivedDownloads.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnArchivedDownloads.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnArchivedDownloads_LinkClicked);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(407, 280);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(79, 23);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Location = new System.Drawing.Point(217, 280);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(184, 23);
            this.btnDeleteAll.TabIndex = 13;
            this.btnDeleteAll.Text = "Delete all cached downloads";
            this.btnDeleteAll.UseVisualStyleBackColor = true;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnCancelAll
            // 
            this.btnCancelAll.Location = new System.Drawing.Point(27, 280);
            this.btnCancelAll.Name = "btnCancelAll";
            this.btnCancelAll.Size = new System.Drawing.Size(184, 23);
            this.btnCancelAll.TabIndex = 12;
            this.btnCancelAll.Text = "Cancel all pending downloads";
            this.btnCancelAll.UseVisualStyleBackColor = true;
            this.btnCancelAll.Click += new System.EventHandler(this.btnCancelAll_Click);
            // 
            // lblUpdatesTitle
            // 
            this.lblUpdatesTitle.AutoSize = true;
            this.lblUpdatesTitle.Location = new System.Drawing.Point(9, 76);
            this.lblUpdatesTitle.Name = "lblUpdatesTitle";
            this.lblUpdatesTitle.Size = new System.Drawing.Size(233, 13);
            this.lblUpdatesTitle.TabIndex = 11;
            this.lblUpdatesTitle.Text = "Review and manage your downloaded updates.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(80)))), ((int)(((byte)(78)))));
            this.label1.Location = new System.Drawing.Point(84, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 19);
            this.label1.TabIndex = 10;
            this.label1.Text = "My Downloads";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::talnenor.Properties.Resources.icon_download;
            this.pictureBox1.Location = new System.Drawing.Point(12, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // lstResults
            // 
            this.lstResults.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colicon,
            this.colname,
            this.colstatus,
            this.colmore});
            this.lstResults.GridLines = true;
            this.lstResults.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstResults.Location = new System.Drawing.Point(12, 94);
            this.lstResults.MultiSelect = false;
            this.lstResults.Name = "lstResults";
            this.lstResults.OwnerDraw = true;
            this.lstResults.Size = new System.Drawing.Size(475, 175);
            this.lstResults.SmallImageList = this.imageList1;
            this.lstResults.TabIndex = 8;
            this.lstResults.UseCompatibleStateImageBehavior = false;
            this.lstResults.View = System.Windows.Forms.View.Details;
            this.lstResults.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lstResults_DrawColumnHeader);
            this.lstResults.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lstResults_DrawItem);
            this.lstResults.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstResults_MouseMove);
            this.lstResults.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstResults_MouseDown);
            this.lstResults.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lstResults_DrawSubItem);
            this.lstResults.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstResults_ColumnWidthChanging);
            // 
            // colicon
            // 
            this.colicon.Text = "";
            this.colicon.Width = 30;
            // 
            // colname
            // 
            this.colname.Text = "Component";
            this.colname.Width = 228;
            // 
            // colstatus
            // 
            this.colstatus.Text = "Status";
            this.colstatus.Width = 145;
            // 
            // colmore
            // 
            this.colmore.Text = "";
            this.colmore.Width = 50;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ico34.ico");
            this.imageList1.Images.SetKeyName(1, "Setup_Install.ico");
            this.imageList1.Images.SetKeyName(2, "ico69.ico");
            this.imageList1.Images.SetKeyName(3, "ico106.ico");
            this.imageList1.Images.SetKeyName(4, "ico107.ico");
            this.imageList1.Images.SetKeyName(5, "ico111.ico");
            this.imageList1.Images.SetKeyName(6, "ico114.ico");
            this.imageList1.Images.SetKeyName(7, "ico145.ico");
            this.imageList1.Images.SetKeyName(8, "ico161.ico");
            this.imageList1.Images.SetKeyName(9, "ico184.ico");
            this.imageList1.Images.SetKeyName(10, "Icon1.ico");
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(159)))), ((int)(((byte)(195)))));
            this.panel2.Controls.Add(this.helpPane1);
            this.panel2.Location = new System.Drawing.Point(495, 55);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(179, 314);
            this.panel2.TabIndex = 11;
            // 
            // helpPane1
            // 
            this.helpPane1.HelpText = resources.GetString("helpPane1.HelpText");
            this.helpPane1.Location = new System.Drawing.Point(4, 9);
            this.helpPane1.Margin = new System.Windows.Forms.Padding(0);
            this.helpPane1.Name = "helpPane1";
            this.helpPane1.Size = new System.Drawing.Size(159, 304);
            this.helpPane1.TabIndex = 12;
            // 
            // MenuItem
            // 
            this.MenuItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.detailsToolStripMenuItem,
            this.installToolStripMenuItem,
            this.redownloadUpdateToolStripMenuItem,
            this.deleteUpdateToolStripMenuItem});
            this.MenuItem.Name = "MenuItem";
            this.MenuItem.Size = new System.Drawing.Size(187, 92);
            this.MenuItem.Text = "fdaf";
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Image = global::talnenor.Properties.Resources.Zoom;
            this.detailsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.detailsToolStripMenuItem.Text = "&Get More Info";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // installToolStripMenuItem
            // 
            this.installToolStripMenuItem.Image = global::talnenor.Properties.Resources.Open;
            this.installToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.installToolStripMenuItem.Name = "installToolStripMenuItem";
            this.installToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.installToolStripMenuItem.Text = "&Install Update";
            this.installToolStripMenuItem.Click += new System.EventHandler(this.installToolStripMenuItem_Click);
            // 
            // redownloadUpdateToolStripMenuItem
            // 
            this.redownloadUpdateToolStripMenuItem.Image = global::talnenor.Properties.Resources.PublishToWeb;
            this.redownloadUpdateToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.redownloadUpdateToolStripMenuItem.Name = "redownloadUpdateToolStripMenuItem";
            this.redownloadUpdateToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.redownloadUpdateToolStripMenuItem.Text = "&Re-Download update";
            this.redownloadUpdateToolStripMenuItem.Click += new System.EventHandler(this.redownloadUpdateToolStripMenuItem_Click);
            // 
            // deleteUpdateToolStripMenuItem
            // 
            this.deleteUpdateToolStripMenuItem.Image = global::talnenor.Properties.Resources.Delete1;
            this.deleteUpdateToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.deleteUpdateToolStripMenuItem.Name = "deleteUpdateToolStripMenuItem";
            this.deleteUpdateToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.deleteUpdateToolStripMenuItem.Text = "&Delete update";
            this.deleteUpdateToolStripMenuItem.Click += new System.EventHandler(this.deleteUpdateToolStripMenuItem_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ScrMyDownloads
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ScrMyDownloads";
            this.Size = new System.Drawing.Size(674, 369);
            this.Load += new System.EventHandler(this.mydownloads_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.MenuItem.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private bool m_ArchiveMode = false;
    }
}
