namespace RALTAVEL
{
    partial class frmEthernetConnect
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEthernetConnect));
            this.bnConnect = new System.Windows.Forms.Button();
            this.bnCancel = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.tbMac = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbSN = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.bnAutoMatchCpt = new System.Windows.Forms.Button();
            this.bnAutoMatch = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbIPL4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbIPL3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbIPL2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbIPL1 = new System.Windows.Forms.TextBox();
            this.tbUdpPortM = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.tbGateM4 = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.tbGateM3 = new System.Windows.Forms.TextBox();
            this.tbGateM2 = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.tbGateM1 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.bnRadarFind = new System.Windows.Forms.Button();
            this.tbSubNetMaskM4 = new System.Windows.Forms.TextBox();
            this.tbIPM4 = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.btIPConfigurateUdp = new System.Windows.Forms.Button();
            this.label41 = new System.Windows.Forms.Label();
            this.tbSubNetMaskM3 = new System.Windows.Forms.TextBox();
            this.tbIPM3 = new System.Windows.Forms.TextBox();
            this.tbSubNetMaskM2 = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.tbIPM2 = new System.Windows.Forms.TextBox();
            this.tbSubNetMaskM1 = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.tbIPM1 = new System.Windows.Forms.TextBox();
            this.lvDeviceInfo = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.progressBarFind = new System.Windows.Forms.ProgressBar();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox9.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bnConnect
            // 
            resources.ApplyResources(this.bnConnect, "bnConnect");
            this.bnConnect.Name = "bnConnect";
            this.bnConnect.UseVisualStyleBackColor = true;
            this.bnConnect.Click += new System.EventHandler(this.bnConnect_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.bnCancel, "bnCancel");
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.UseVisualStyleBackColor = true;
            this.bnCancel.Click += new System.EventHandler(this.bnCancel_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.tbMac);
            this.groupBox9.Controls.Add(this.label9);
            this.groupBox9.Controls.Add(this.tbSN);
            this.groupBox9.Controls.Add(this.label8);
            this.groupBox9.Controls.Add(this.bnAutoMatchCpt);
            this.groupBox9.Controls.Add(this.bnAutoMatch);
            this.groupBox9.Controls.Add(this.label1);
            this.groupBox9.Controls.Add(this.tbIPL4);
            this.groupBox9.Controls.Add(this.label5);
            this.groupBox9.Controls.Add(this.tbIPL3);
            this.groupBox9.Controls.Add(this.label6);
            this.groupBox9.Controls.Add(this.tbIPL2);
            this.groupBox9.Controls.Add(this.label7);
            this.groupBox9.Controls.Add(this.tbIPL1);
            this.groupBox9.Controls.Add(this.tbUdpPortM);
            this.groupBox9.Controls.Add(this.label34);
            this.groupBox9.Controls.Add(this.label45);
            this.groupBox9.Controls.Add(this.label46);
            this.groupBox9.Controls.Add(this.tbGateM4);
            this.groupBox9.Controls.Add(this.label47);
            this.groupBox9.Controls.Add(this.tbGateM3);
            this.groupBox9.Controls.Add(this.tbGateM2);
            this.groupBox9.Controls.Add(this.label48);
            this.groupBox9.Controls.Add(this.tbGateM1);
            this.groupBox9.Controls.Add(this.label35);
            this.groupBox9.Controls.Add(this.label36);
            this.groupBox9.Controls.Add(this.label37);
            this.groupBox9.Controls.Add(this.bnRadarFind);
            this.groupBox9.Controls.Add(this.tbSubNetMaskM4);
            this.groupBox9.Controls.Add(this.tbIPM4);
            this.groupBox9.Controls.Add(this.label40);
            this.groupBox9.Controls.Add(this.btIPConfigurateUdp);
            this.groupBox9.Controls.Add(this.label41);
            this.groupBox9.Controls.Add(this.tbSubNetMaskM3);
            this.groupBox9.Controls.Add(this.tbIPM3);
            this.groupBox9.Controls.Add(this.tbSubNetMaskM2);
            this.groupBox9.Controls.Add(this.label42);
            this.groupBox9.Controls.Add(this.label43);
            this.groupBox9.Controls.Add(this.tbIPM2);
            this.groupBox9.Controls.Add(this.tbSubNetMaskM1);
            this.groupBox9.Controls.Add(this.label44);
            this.groupBox9.Controls.Add(this.tbIPM1);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // tbMac
            // 
            resources.ApplyResources(this.tbMac, "tbMac");
            this.tbMac.Name = "tbMac";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // tbSN
            // 
            resources.ApplyResources(this.tbSN, "tbSN");
            this.tbSN.Name = "tbSN";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // bnAutoMatchCpt
            // 
            resources.ApplyResources(this.bnAutoMatchCpt, "bnAutoMatchCpt");
            this.bnAutoMatchCpt.Name = "bnAutoMatchCpt";
            this.bnAutoMatchCpt.Tag = "";
            this.bnAutoMatchCpt.UseVisualStyleBackColor = true;
            this.bnAutoMatchCpt.Click += new System.EventHandler(this.bnAutoMatchCpt_Click);
            // 
            // bnAutoMatch
            // 
            resources.ApplyResources(this.bnAutoMatch, "bnAutoMatch");
            this.bnAutoMatch.Name = "bnAutoMatch";
            this.bnAutoMatch.Tag = "";
            this.bnAutoMatch.UseVisualStyleBackColor = true;
            this.bnAutoMatch.Click += new System.EventHandler(this.bnAutoMatch_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbIPL4
            // 
            resources.ApplyResources(this.tbIPL4, "tbIPL4");
            this.tbIPL4.Name = "tbIPL4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tbIPL3
            // 
            resources.ApplyResources(this.tbIPL3, "tbIPL3");
            this.tbIPL3.Name = "tbIPL3";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tbIPL2
            // 
            resources.ApplyResources(this.tbIPL2, "tbIPL2");
            this.tbIPL2.Name = "tbIPL2";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tbIPL1
            // 
            resources.ApplyResources(this.tbIPL1, "tbIPL1");
            this.tbIPL1.Name = "tbIPL1";
            // 
            // tbUdpPortM
            // 
            resources.ApplyResources(this.tbUdpPortM, "tbUdpPortM");
            this.tbUdpPortM.Name = "tbUdpPortM";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // tbGateM4
            // 
            resources.ApplyResources(this.tbGateM4, "tbGateM4");
            this.tbGateM4.Name = "tbGateM4";
            this.tbGateM4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // 
            // tbGateM3
            // 
            resources.ApplyResources(this.tbGateM3, "tbGateM3");
            this.tbGateM3.Name = "tbGateM3";
            this.tbGateM3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // tbGateM2
            // 
            resources.ApplyResources(this.tbGateM2, "tbGateM2");
            this.tbGateM2.Name = "tbGateM2";
            this.tbGateM2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // tbGateM1
            // 
            resources.ApplyResources(this.tbGateM1, "tbGateM1");
            this.tbGateM1.Name = "tbGateM1";
            this.tbGateM1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // bnRadarFind
            // 
            resources.ApplyResources(this.bnRadarFind, "bnRadarFind");
            this.bnRadarFind.Name = "bnRadarFind";
            this.bnRadarFind.UseVisualStyleBackColor = true;
            this.bnRadarFind.Click += new System.EventHandler(this.bnRadarFind_Click);
            // 
            // tbSubNetMaskM4
            // 
            resources.ApplyResources(this.tbSubNetMaskM4, "tbSubNetMaskM4");
            this.tbSubNetMaskM4.Name = "tbSubNetMaskM4";
            this.tbSubNetMaskM4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // tbIPM4
            // 
            resources.ApplyResources(this.tbIPM4, "tbIPM4");
            this.tbIPM4.Name = "tbIPM4";
            this.tbIPM4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP4_KeyPress);
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // btIPConfigurateUdp
            // 
            resources.ApplyResources(this.btIPConfigurateUdp, "btIPConfigurateUdp");
            this.btIPConfigurateUdp.Name = "btIPConfigurateUdp";
            this.btIPConfigurateUdp.UseVisualStyleBackColor = true;
            this.btIPConfigurateUdp.Click += new System.EventHandler(this.btIPConfigurateUdp_Click);
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // tbSubNetMaskM3
            // 
            resources.ApplyResources(this.tbSubNetMaskM3, "tbSubNetMaskM3");
            this.tbSubNetMaskM3.Name = "tbSubNetMaskM3";
            this.tbSubNetMaskM3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // tbIPM3
            // 
            resources.ApplyResources(this.tbIPM3, "tbIPM3");
            this.tbIPM3.Name = "tbIPM3";
            this.tbIPM3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP3_KeyPress);
            // 
            // tbSubNetMaskM2
            // 
            resources.ApplyResources(this.tbSubNetMaskM2, "tbSubNetMaskM2");
            this.tbSubNetMaskM2.Name = "tbSubNetMaskM2";
            this.tbSubNetMaskM2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // tbIPM2
            // 
            resources.ApplyResources(this.tbIPM2, "tbIPM2");
            this.tbIPM2.Name = "tbIPM2";
            this.tbIPM2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP2_KeyPress);
            // 
            // tbSubNetMaskM1
            // 
            resources.ApplyResources(this.tbSubNetMaskM1, "tbSubNetMaskM1");
            this.tbSubNetMaskM1.Name = "tbSubNetMaskM1";
            this.tbSubNetMaskM1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // tbIPM1
            // 
            resources.ApplyResources(this.tbIPM1, "tbIPM1");
            this.tbIPM1.Name = "tbIPM1";
            this.tbIPM1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIP1_KeyPress);
            // 
            // lvDeviceInfo
            // 
            this.lvDeviceInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            resources.ApplyResources(this.lvDeviceInfo, "lvDeviceInfo");
            this.lvDeviceInfo.FullRowSelect = true;
            this.lvDeviceInfo.HideSelection = false;
            this.lvDeviceInfo.MultiSelect = false;
            this.lvDeviceInfo.Name = "lvDeviceInfo";
            this.lvDeviceInfo.SmallImageList = this.imageList1;
            this.lvDeviceInfo.UseCompatibleStateImageBehavior = false;
            this.lvDeviceInfo.View = System.Windows.Forms.View.Details;
            this.lvDeviceInfo.SelectedIndexChanged += new System.EventHandler(this.lvDeviceInfo_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader8
            // 
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            // 
            // columnHeader9
            // 
            resources.ApplyResources(this.columnHeader9, "columnHeader9");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Yes.png");
            // 
            // progressBarFind
            // 
            resources.ApplyResources(this.progressBarFind, "progressBarFind");
            this.progressBarFind.MarqueeAnimationSpeed = 50;
            this.progressBarFind.Name = "progressBarFind";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.groupBox9);
            this.groupBox2.Controls.Add(this.progressBarFind);
            this.groupBox2.Controls.Add(this.lvDeviceInfo);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.bnConnect);
            this.groupBox3.Controls.Add(this.bnCancel);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // frmEthernetConnect
            // 
            this.AcceptButton = this.bnConnect;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmEthernetConnect";
            this.Load += new System.EventHandler(this.frmEthernetConnect_Load);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button bnConnect;
        private System.Windows.Forms.Button bnCancel;
        private System.Windows.Forms.ListView lvDeviceInfo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.TextBox tbUdpPortM;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox tbGateM4;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox tbGateM3;
        private System.Windows.Forms.TextBox tbGateM2;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.TextBox tbGateM1;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Button bnRadarFind;
        private System.Windows.Forms.TextBox tbSubNetMaskM4;
        private System.Windows.Forms.TextBox tbIPM4;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Button btIPConfigurateUdp;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox tbSubNetMaskM3;
        private System.Windows.Forms.TextBox tbIPM3;
        private System.Windows.Forms.TextBox tbSubNetMaskM2;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox tbIPM2;
        private System.Windows.Forms.TextBox tbSubNetMaskM1;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox tbIPM1;
        private System.Windows.Forms.ProgressBar progressBarFind;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbIPL4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbIPL3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbIPL2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbIPL1;
        private System.Windows.Forms.Button bnAutoMatch;
        private System.Windows.Forms.TextBox tbSN;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbMac;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button bnAutoMatchCpt;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ImageList imageList1;
    }
}
