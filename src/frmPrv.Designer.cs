namespace RALTAVEL
{
    partial class frmPrv
    {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button btClose;

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.Add("区域组", 90);
            this.listView1.Columns.Add("启用", 50);
            this.listView1.Columns.Add("Z1", 40);
            this.listView1.Columns.Add("Z2", 40);
            this.listView1.Columns.Add("Z3", 40);
            this.listView1.Columns.Add("Z4", 40);
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // btClose
            // 
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btClose.Name = "btClose";
            this.btClose.Text = "关闭";
            // 
            // frmPrv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(600, 380);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btClose);
            this.Name = "frmPrv";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "项目总览";
            this.ResumeLayout(false);

        }
    }
}
