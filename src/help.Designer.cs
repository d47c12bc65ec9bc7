namespace RALTAVEL
{
    partial class help
    {
        private System.Windows.Forms.TextBox txtHelp;
        private System.Windows.Forms.Button btOk;

        private void InitializeComponent()
        {
            this.txtHelp = new System.Windows.Forms.TextBox();
            this.btOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtHelp
            // 
            this.txtHelp.Location = new System.Drawing.Point(12, 12);
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHelp.Size = new System.Drawing.Size(460, 250);
            this.txtHelp.TabStop = false;
            this.txtHelp.Text = "使用说明\r\n\r\n" +
                "1. 启动时选择设备型号，也可在菜单中改变设备类型。\r\n" +
                "2. 选择区域组和区域，用直线、扇形、矩形等工具绘制区域，可撤销、恢复、复制、粘贴。\r\n" +
                "3. 在工况表中启用区域组，并为各输入组合选择区域。\r\n" +
                "4. 文件菜单：新建、打开、保存项目（*.bin），导入、导出区域（*.xml），项目总览。\r\n" +
                "5. 选择串口或以太网建立连接后，可传输配置到设备、读取设备配置、扫描轮廓线。\r\n" +
                "6. 设置：选择画面旋转角度。\r\n" +
                "7. 用户组：管理员须输入密码登录，登录后可修改密码。";
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(200, 275);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(80, 23);
            this.btOk.Text = "确定";
            // 
            // help
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btOk;
            this.ClientSize = new System.Drawing.Size(484, 310);
            this.Controls.Add(this.txtHelp);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "help";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "帮助";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
