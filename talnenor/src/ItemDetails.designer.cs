namespace talnenor
{
    public partial class ItemDetails
    {
        private System.Windows.Forms.TableLayoutPanel tblDetails;
        private System.Windows.Forms.Button btnClose;

        private void InitializeComponent()
        {
            this.tblDetails = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tblDetails
            // 
            this.tblDetails.AutoSize = true;
            this.tblDetails.ColumnCount = 2;
            this.tblDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tblDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tblDetails.Location = new System.Drawing.Point(12, 12);
            this.tblDetails.Name = "tblDetails";
            this.tblDetails.Size = new System.Drawing.Size(410, 150);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(347, 176);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ItemDetails
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(434, 211);
            this.Controls.Add(this.tblDetails);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItemDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ItemDetails_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
