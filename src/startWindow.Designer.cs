namespace RALTAVEL
{
    partial class startWindow
    {
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox cmbModelNumber;
        private System.Windows.Forms.CheckBox ckNoStartWindow;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label label2;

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
            this.ckNoStartWindow = new System.Windows.Forms.CheckBox();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择您购买的设备类型：";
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
            this.cmbModelNumber.Location = new System.Drawing.Point(195, 82);
            this.cmbModelNumber.Name = "cmbModelNumber";
            this.cmbModelNumber.Size = new System.Drawing.Size(121, 20);
            this.cmbModelNumber.TabIndex = 1;
            this.cmbModelNumber.SelectedIndexChanged += new System.EventHandler(this.cmbDeviceType_SelectedIndexChanged);
            // 
            // ckNoStartWindow
            // 
            this.ckNoStartWindow.AutoSize = true;
            this.ckNoStartWindow.Location = new System.Drawing.Point(12, 235);
            this.ckNoStartWindow.Name = "ckNoStartWindow";
            this.ckNoStartWindow.Size = new System.Drawing.Size(180, 16);
            this.ckNoStartWindow.TabIndex = 2;
            this.ckNoStartWindow.Text = "启动时不显示设备选择对话框";
            this.ckNoStartWindow.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(87, 167);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 3;
            this.btOk.Text = "确定";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(214, 167);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "取消";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(29, 261);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(303, 37);
            this.label2.TabIndex = 5;
            this.label2.Text = "要在启动时不显示此对话框，勾选上面选项。您可以在菜单【设备】→【启动时显示设备选择对话框】重新设置它。";
            // 
            // startWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 321);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.ckNoStartWindow);
            this.Controls.Add(this.cmbModelNumber);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.Name = "startWindow";
            this.Text = "欢迎使用KLM配置软件！";
            this.Load += new System.EventHandler(this.startWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
