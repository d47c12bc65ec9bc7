namespace RALTAVEL
{
    partial class frmPrv
    {
        private System.Windows.Forms.ListView listView1;

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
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
            // frmPrv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 380);
            this.Controls.Add(this.listView1);
            this.Name = "frmPrv";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "项目总览";
            this.ResumeLayout(false);

        }
    }
}
