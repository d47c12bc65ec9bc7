namespace RALTAVEL
{
    partial class changeDeviceType
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cmbModelNumber = new System.Windows.Forms.ComboBox();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 129);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "设备类型:";
            // 
            // cmbModelNumber
            // 
            this.cmbModelNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModelNumber.FormattingEnabled = true;
            this.cmbModelNumber.Items.AddRange(new object[] {
            "RALTAVEL-0827BP",
            "RALTAVEL-1227BP",
            "RALTAVEL-2027DE",
            "RALTAVEL-3027DE",
            "RALTAVEL-2036DE",
            "RALTAVEL-3036DE",
            "RALTAVEL-0827PE",
            "RALTAVEL-1227PE"});
            this.cmbModelNumber.Location = new System.Drawing.Point(173, 121);
            this.cmbModelNumber.Name = "cmbModelNumber";
            this.cmbModelNumber.Size = new System.Drawing.Size(121, 20);
            this.cmbModelNumber.TabIndex = 3;
            this.cmbModelNumber.SelectedIndexChanged += new System.EventHandler(this.cmbChangeDeviceType_SelectedIndexChanged);
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(82, 217);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(86, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "确定";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(207, 217);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(86, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // changeDeviceType
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(416, 339);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cmbModelNumber);
            this.Controls.Add(this.label1);
            this.Name = "changeDeviceType";
            this.Text = "改变设备类型";
            this.Load += new System.EventHandler(this.changeDeviceType_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        public System.Windows.Forms.ComboBox cmbModelNumber;
    }
}
