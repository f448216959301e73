namespace talnenor
{
    public partial class Main
    {
        private ScrStart scrStart1;

        private void InitializeComponent()
        {
            this.scrStart1 = new talnenor.ScrStart();
            this.SuspendLayout();
            // 
            // scrStart1
            // 
            this.scrStart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrStart1.Location = new System.Drawing.Point(0, 0);
            this.scrStart1.Margin = new System.Windows.Forms.Padding(0);
            this.scrStart1.Name = "scrStart1";
            this.scrStart1.Size = new System.Drawing.Size(674, 369);
            // 
            // Main
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(674, 369);
            this.Controls.Add(this.scrStart1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GalnoTra";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
