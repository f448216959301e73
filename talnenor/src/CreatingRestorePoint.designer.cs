namespace talnenor
{
    public partial class CreatingRestorePoint
    {
        private System.Windows.Forms.Label lblMessage;

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "Creating a system restore point, please wait . . .";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CreatingRestorePoint
            // 
            this.ClientSize = new System.Drawing.Size(340, 80);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CreatingRestorePoint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Creating a system restore point";
            this.Shown += new System.EventHandler(this.CreatingRestorePoint_Shown);
            this.ResumeLayout(false);
        }
    }
}
