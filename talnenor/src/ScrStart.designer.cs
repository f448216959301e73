namespace talnenor
{
    public partial class ScrStart
    {
        private headerpane headerpane1;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.LinkLabel lnkMyDownloads;

        private void InitializeComponent()
        {
            this.headerpane1 = new talnenor.headerpane();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lnkMyDownloads = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // headerpane1
            // 
            this.headerpane1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerpane1.Margin = new System.Windows.Forms.Padding(0);
            this.headerpane1.Name = "headerpane1";
            this.headerpane1.Size = new System.Drawing.Size(674, 55);
            // 
            // picLogo
            // 
            this.picLogo.Image = global::talnenor.Properties.Resources.galnotra_logo;
            this.picLogo.Location = new System.Drawing.Point(12, 70);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(64, 64);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(80)))), ((int)(((byte)(78)))));
            this.lblTitle.Location = new System.Drawing.Point(84, 88);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Welcome to GalnoTra";
            // 
            // lnkMyDownloads
            // 
            this.lnkMyDownloads.AutoSize = true;
            this.lnkMyDownloads.Location = new System.Drawing.Point(86, 160);
            this.lnkMyDownloads.Name = "lnkMyDownloads";
            this.lnkMyDownloads.TabIndex = 0;
            this.lnkMyDownloads.TabStop = true;
            this.lnkMyDownloads.Text = "My Downloads";
            this.lnkMyDownloads.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMyDownloads_LinkClicked);
            // 
            // ScrStart
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lnkMyDownloads);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.headerpane1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ScrStart";
            this.Size = new System.Drawing.Size(674, 369);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
