/*
 * Builds the main window in code: local helpers create and wire each control, and a loop places
 * the 16 zone-group rows and previews while layout stays suspended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Created and wired only in InitializeComponent.
        /// </summary>
        private ToolStripMenuItem tsmUserGroup;
        private ToolStripMenuItem tsmPassword;
        private ToolStripButton tsbUsergroup;

        /// <summary>
        /// Builds the BP/PE main window: menu, tool strips, the five tabs that the navigation tree
        /// selects by their text, the 16 case rows and previews, the drawing and scan views.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ToolStripButton Tool(string text, Image image, EventHandler click)
            {
                ToolStripButton b = new ToolStripButton(text, image, click);
                b.DisplayStyle = image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
                b.ImageTransparentColor = Color.Magenta;
                return b;
            }
            CheckBox Case(int n, EventHandler click)
            {
                CheckBox c = new CheckBox();
                c.AutoSize = true;
                c.Text = "区域组" + n;
                c.Click += click;
                return c;
            }
            ComboBox Zone(EventHandler changed)
            {
                ComboBox c = new ComboBox();
                c.DropDownStyle = ComboBoxStyle.DropDownList;
                c.Items.AddRange(new object[] { "L", "H", "X" });
                c.Size = new Size(70, 20);
                c.SelectedIndexChanged += changed;
                return c;
            }
            PictureBox Preview(EventHandler click, PaintEventHandler paint)
            {
                PictureBox p = new PictureBox();
                p.BorderStyle = BorderStyle.FixedSingle;
                p.Size = new Size(120, 105);
                p.Click += click;
                p.Paint += paint;
                return p;
            }
            Button Clear(EventHandler click)
            {
                Button b = new Button();
                b.Size = new Size(45, 22);
                b.Text = "清除";
                b.Click += click;
                return b;
            }
            Button Arrow(string text, int width, int height, EventHandler click, EventHandler enter)
            {
                Button b = new Button();
                b.Size = new Size(width, height);
                b.Text = text;
                b.Click += click;
                if (enter != null) b.MouseEnter += enter;
                return b;
            }
            T Place<T>(T c, Control parent, int x, int y, int width, int height, string text) where T : Control
            {
                c.Location = new Point(x, y);
                if (width > 0) c.Size = new Size(width, height);
                if (text != null) c.Text = text;
                parent.Controls.Add(c);
                return c;
            }

            mnuSystem = new MenuStrip();
            tspSystem = new ToolStrip();
            statusSystem = new StatusStrip();
            panelDevice = new Panel();
            splitContainer1 = new SplitContainer();
            treeView = new TreeView();
            imageList1 = new ImageList(components);
            iMagineListLines = new ImageList(components);
            contextMenuStrip1 = new ContextMenuStrip(components);
            serialPort1 = new SerialPort(components);
            timer1 = new Timer(components);
            timer4 = new Timer(components);
            tabControl1 = new TabControl();
            tabScaleRange = new TabPage("参数配置");
            tabCase = new TabPage("区域组选择");
            tabFieldset = new TabPage("区域设置");
            tabDiagnostic = new TabPage("诊断");
            tabRecorder = new TabPage("数据记录");
            panelDraw = new Panel();
            tspDraw = new ToolStrip();
            stpDraw = new StatusStrip();
            panelIndicatorStatus = new Panel();
            Control[] suspended = { panelDevice, splitContainer1, tabControl1, tabScaleRange, tabCase, tabFieldset, tabDiagnostic, tabRecorder, panelDraw, panelIndicatorStatus, this };
            foreach (Control c in suspended) c.SuspendLayout();

            // 菜单
            tsmNew = new ToolStripMenuItem("新建项目", Properties.Resources.New, new EventHandler(tsmNew_Click), Keys.Control | Keys.N);
            tsmImport = new ToolStripMenuItem("保存", null, new EventHandler(tsmImport_Click), Keys.Control | Keys.S);
            tsmExport = new ToolStripMenuItem("另存为", null, new EventHandler(tsmExport_Click), Keys.Control | Keys.Shift | Keys.S);
            toolStripSeparator1 = new ToolStripSeparator();
            tsmOpen = new ToolStripMenuItem("打开", null, new EventHandler(tsmOpen_Click), Keys.Control | Keys.O);
            toolStripSeparator2 = new ToolStripSeparator();
            tsmPreview = new ToolStripMenuItem("项目总览", null, new EventHandler(tsmPreview_Click), Keys.Control | Keys.P);
            toolStripSeparator8 = new ToolStripSeparator();
            退出ToolStripMenuItem = new ToolStripMenuItem("退出", null, new EventHandler(退出ToolStripMenuItem_Click), Keys.Control | Keys.Q);
            tsmFile = new ToolStripMenuItem("文件");
            tsmFile.DropDownItems.AddRange(new ToolStripItem[] { tsmNew, tsmImport, tsmExport, toolStripSeparator1, tsmOpen, toolStripSeparator2, tsmPreview, toolStripSeparator8, 退出ToolStripMenuItem });
            tsmUpLoad = new ToolStripMenuItem("从设备上传配置", Properties.Resources.Upload, new EventHandler(tsmUpLoad_Click));
            tsmDownload = new ToolStripMenuItem("下载配置到设备", Properties.Resources.Download, new EventHandler(tsmDownload_Click));
            toolStripSeparator3 = new ToolStripSeparator();
            tsmNetSettings = new ToolStripMenuItem("网络设置", null, new EventHandler(tsmNetSettings_Click));
            tsmWindowCalibrate = new ToolStripMenuItem("窗口污染标定", null, new EventHandler(tsmWindowCalibrate_Click));
            contextMenuStrip1.Items.Add(tsmWindowCalibrate);
            tsmCalibrate = new ToolStripMenuItem("标定", null, new EventHandler(tsmCalibrate_Click));
            tsmCalibrate.DropDown = contextMenuStrip1;
            tsmSpeedAngleResolution = new ToolStripMenuItem("电机转速与角分辨率", null, new EventHandler(tsmSpeedAngleResolution_Click));
            startPopWindow = new ToolStripMenuItem("启动时显示设备选择对话框", null, new EventHandler(startPopWindow_Click));
            changeDeviceType = new ToolStripMenuItem("改变设备类型", null, new EventHandler(changeDeviceType_Click));
            tsmUserGroup = new ToolStripMenuItem("用户组", null, new EventHandler(tsmUserGroup_Click));
            tsmPassword = new ToolStripMenuItem("修改密码", null, new EventHandler(tsmPassword_Click));
            tsmDevice = new ToolStripMenuItem("设备");
            tsmDevice.DropDownItems.AddRange(new ToolStripItem[] { tsmUpLoad, tsmDownload, toolStripSeparator3, tsmNetSettings, tsmCalibrate, tsmSpeedAngleResolution, startPopWindow, changeDeviceType, tsmUserGroup, tsmPassword });
            tsmDevice.DropDownOpened += new EventHandler(tsmDevice_DropDownOpened);
            tsmInformation = new ToolStripMenuItem("设备信息", null, new EventHandler(tsmInformation_Click));
            tsmTreeView = new ToolStripMenuItem("导航栏", null, new EventHandler(tsmTreeView_Click));
            tsmStatus = new ToolStripMenuItem("状态栏", null, new EventHandler(tsmStatus_Click));
            tsmInformation.Checked = tsmTreeView.Checked = tsmStatus.Checked = true;
            tsmView = new ToolStripMenuItem("视图");
            tsmView.DropDownItems.AddRange(new ToolStripItem[] { tsmInformation, tsmTreeView, tsmStatus });
            tsnmHelp = new ToolStripMenuItem("帮助", null, new EventHandler(tsnmHelp_Click));
            mnuSystem.Items.AddRange(new ToolStripItem[] { tsmFile, tsmDevice, tsmView, tsnmHelp });

            // 设备信息栏
            panelDevice.Dock = DockStyle.Top;
            panelDevice.Height = 94;
            label15 = Place(new Label(), panelDevice, 175, 66, 0, 0, "");
            label7 = Place(new Label(), panelDevice, 175, 38, 0, 0, "设备类型：");
            label6 = Place(new Label(), panelDevice, 175, 10, 0, 0, strCurDevName);
            label15.AutoSize = label7.AutoSize = label6.AutoSize = true;
            pictureBox1 = Place(new PictureBox(), panelDevice, 12, 2, 90, 90, null);
            pictureBox1.Image = Properties.Resources.KLMBP;
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictDevice = Place(new PictureBox(), panelDevice, 0, 0, 0, 0, null);
            pictDevice.Dock = DockStyle.Fill;

            // 系统工具栏
            tsbClose = Tool("退出", Properties.Resources.close, new EventHandler(tsbClose_Click));
            toolStripSplitButton1 = new ToolStripSeparator();
            tsbInfor = Tool("显示/隐藏设备信息", Properties.Resources.Information, new EventHandler(tsbInfor_Click));
            tsbTreeview = Tool("显示/隐藏导航栏", Properties.Resources.Treeview, new EventHandler(tsbTreeview_Click));
            tsbStatus = Tool("显示/隐藏状态栏", Properties.Resources.Status, new EventHandler(tsbStatus_Click));
            tsbInfor.Checked = tsbTreeview.Checked = tsbStatus.Checked = true;
            tsbImport = Tool("导入边界", Properties.Resources.Import, new EventHandler(tsbImport_Click));
            tsbExport = Tool("导出边界", Properties.Resources.Export, new EventHandler(tsbExport_Click));
            toolStripSeparator4 = new ToolStripSeparator();
            tsbUpload = Tool("从设备上传配置", Properties.Resources.Upload, new EventHandler(tsbUpload_Click));
            tsbDownload = Tool("下载配置到设备", Properties.Resources.Download, new EventHandler(tsbDownload_Click));
            toolStripSeparator5 = new ToolStripSeparator();
            tsbConnect = Tool("建立连接", Properties.Resources.Connected, new EventHandler(tsbConnect_Click));
            tsbDisconnect = Tool("断开连接", Properties.Resources.DisConnected, new EventHandler(tsbDisconnect_Click));
            tspScan = Tool("扫描最小轮廓", null, new EventHandler(tspScan_Click));
            tspScanContour = Tool("开始扫描", null, new EventHandler(tspScanContour_Click));
            tspClearScan = Tool("清除轮廓线", null, new EventHandler(tspClearScan_Click));
            tsbUsergroup = Tool("用户组", null, new EventHandler(tsbUsergroup_Click));
            tslTooltips = new ToolStripLabel("通信方式：");
            tscmbCommunicationMode = new ToolStripComboBox();
            tscmbCommunicationMode.DropDownStyle = ComboBoxStyle.DropDownList;
            tscmbCommunicationMode.Items.AddRange(new object[] { "串口", "网口" });
            tscmbCommunicationMode.SelectedIndexChanged += new EventHandler(tscmbCommunicationMode_SelectedIndexChanged);
            tspSystem.GripStyle = ToolStripGripStyle.Hidden;
            tspSystem.ImageScalingSize = new Size(32, 32);
            tspSystem.Items.AddRange(new ToolStripItem[] { tsbClose, toolStripSplitButton1, tsbInfor, tsbTreeview, tsbStatus, toolStripSeparator4, tsbImport, tsbExport, tsbUpload, tsbDownload, toolStripSeparator5, tslTooltips, tscmbCommunicationMode, tsbConnect, tsbDisconnect, tspScan, tspScanContour, tspClearScan, tsbUsergroup });

            // 状态栏
            tslConnection = new ToolStripStatusLabel("设备离线！");
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            toolStripStatusLabel1.Spring = true;
            statusSystem.Items.AddRange(new ToolStripItem[] { tslConnection, toolStripStatusLabel1 });

            // 导航树
            imageList1.Images.Add(Properties.Resources.setting);
            treeView.Dock = DockStyle.Fill;
            treeView.HideSelection = false;
            treeView.ImageList = imageList1;
            treeView.Nodes.Add(new TreeNode("激光扫描仪", new TreeNode[] {
                new TreeNode("配置", new TreeNode[] { new TreeNode("参数配置"), new TreeNode("区域组选择"), new TreeNode("区域设置") }),
                new TreeNode("监控", new TreeNode[] { new TreeNode("诊断"), new TreeNode("数据记录") }) }));
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Panel1.Controls.Add(treeView);
            splitContainer1.Panel2.Controls.Add(tabControl1);
            splitContainer1.Size = new Size(1284, 560);
            splitContainer1.SplitterDistance = 160;

            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Controls.AddRange(new Control[] { tabScaleRange, tabCase, tabFieldset, tabDiagnostic, tabRecorder });
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
            tabControl1.Selected += new TabControlEventHandler(tabControl1_Selected);

            // 参数配置
            gbDeviceName = Place(new GroupBox(), tabScaleRange, 10, 8, 700, 340, strDeviceName);
            gbWorkMode = Place(new GroupBox(), gbDeviceName, 10, 20, 680, 140, "工作模式");
            rbWorkMode1 = Place(new RadioButton(), gbWorkMode, 20, 22, 150, 20, "边缘监控模式");
            rbWorkMode2 = Place(new RadioButton(), gbWorkMode, 185, 22, 150, 20, "区域监控模式");
            rbOperateMode3 = Place(new RadioButton(), gbWorkMode, 350, 22, 150, 20, "模式3");
            rbOperateMode4 = Place(new RadioButton(), gbWorkMode, 515, 22, 150, 20, "模式4");
            rbOperateMode3.Enabled = rbOperateMode4.Enabled = false;
            rbWorkMode1.Click += new EventHandler(rbWorkMode1_Click);
            rbWorkMode2.Click += new EventHandler(rbWorkMode2_Click);
            pb_mode1 = Place(new PictureBox(), gbWorkMode, 20, 48, 140, 80, null);
            pb_mode2 = Place(new PictureBox(), gbWorkMode, 185, 48, 140, 80, null);
            pb_mode3 = Place(new PictureBox(), gbWorkMode, 350, 48, 140, 80, null);
            pb_mode4 = Place(new PictureBox(), gbWorkMode, 515, 48, 140, 80, null);
            pb_mode1.Image = Properties.Resources.模式1;
            pb_mode2.Image = Properties.Resources.模式2;
            pb_mode3.Image = Properties.Resources.模式3;
            pb_mode4.Image = Properties.Resources.模式4;
            pb_mode1.SizeMode = pb_mode2.SizeMode = pb_mode3.SizeMode = pb_mode4.SizeMode = PictureBoxSizeMode.Zoom;
            gbScanTimes = Place(new GroupBox(), gbDeviceName, 10, 170, 330, 90, "扫描次数");
            label13 = Place(new Label(), gbScanTimes, 15, 28, 75, 16, "扫描次数：");
            cmbScanTimes = Place(new ComboBox(), gbScanTimes, 95, 24, 80, 20, null);
            cmbScanTimes.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int n = 2; n <= 16; n++) cmbScanTimes.Items.Add(n.ToString());
            cmbScanTimes.SelectedIndexChanged += new EventHandler(cmbScanTimes_SelectedIndexChanged);
            label16 = Place(new Label(), gbScanTimes, 15, 60, 75, 16, "响应时间：");
            textBox1 = Place(new TextBox(), gbScanTimes, 95, 56, 80, 20, null);
            textBox1.ReadOnly = true;
            label17 = Place(new Label(), gbScanTimes, 180, 60, 30, 16, "ms");
            groupBox1 = Place(new GroupBox(), gbDeviceName, 350, 170, 340, 90, "滤波");
            label5 = Place(new Label(), groupBox1, 15, 28, 75, 16, "滤波直径：");
            cmbFilterDiameter = Place(new ComboBox(), groupBox1, 95, 24, 80, 20, null);
            cmbFilterDiameter.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int n = 0; n < 8; n++) cmbFilterDiameter.Items.Add(n.ToString());
            cmbFilterDiameter.SelectedIndexChanged += new EventHandler(cmbFilterDiameter_SelectedIndexChanged);
            ckRainFog = Place(new CheckBox(), groupBox1, 15, 58, 150, 20, "雨雾模式");
            ckRainFog.CheckedChanged += new EventHandler(ckRainFog_CheckedChanged);
            gbReset = Place(new GroupBox(), gbDeviceName, 10, 270, 330, 60, "复位模式");
            rbManualReset = Place(new RadioButton(), gbReset, 20, 25, 100, 20, "手动复位");
            rbAutoReset = Place(new RadioButton(), gbReset, 150, 25, 100, 20, "自动复位");
            rbManualReset.Click += new EventHandler(rbManualReset_Click);
            rbAutoReset.Click += new EventHandler(rbAutoReset_Click);
            gbEDM = Place(new GroupBox(), gbDeviceName, 350, 270, 340, 60, "外部设备监控");
            ckEDM = Place(new CheckBox(), gbEDM, 20, 25, 150, 20, "启用EDM");
            ckEDM.CheckedChanged += new EventHandler(ckEDM_CheckedChanged);
            iMagineListLines.Images.AddRange(new Image[] { Properties.Resources.红, Properties.Resources.绿, Properties.Resources.灰, Properties.Resources.白, Properties.Resources.黑,
                Properties.Resources.橙, Properties.Resources.粉, Properties.Resources.棕, Properties.Resources.蓝, Properties.Resources.紫 });
            listView2 = Place(new ListView(), tabScaleRange, 720, 14, 260, 334, null);
            listView2.View = View.Details;
            listView2.SmallImageList = iMagineListLines;
            colHeadColor = listView2.Columns.Add("线色", 100);
            colHeadPin = listView2.Columns.Add("定义", 140);
            string[] lineColors = { "红", "绿", "灰", "白", "黑", "橙", "粉", "棕", "蓝", "紫" };
            for (int i = 0; i < lineColors.Length; i++) listView2.Items.Add(lineColors[i], i);

            // 区域组选择
            groupBox2 = Place(new GroupBox(), tabCase, 10, 8, 470, 300, "区域组1-8");
            groupBox3 = Place(new GroupBox(), tabCase, 490, 8, 470, 300, "区域组9-16");
            label8 = Place(new Label(), groupBox2, 15, 20, 90, 16, "区域组");
            label9 = Place(new Label(), groupBox2, 120, 20, 70, 16, "Z1");
            label10 = Place(new Label(), groupBox2, 205, 20, 70, 16, "Z2");
            label11 = Place(new Label(), groupBox2, 290, 20, 70, 16, "Z3");
            label12 = Place(new Label(), groupBox2, 375, 20, 70, 16, "Z4");
            label18 = Place(new Label(), groupBox3, 15, 20, 90, 16, "区域组");
            label19 = Place(new Label(), groupBox3, 120, 20, 70, 16, "Z1");
            label20 = Place(new Label(), groupBox3, 205, 20, 70, 16, "Z2");
            label21 = Place(new Label(), groupBox3, 290, 20, 70, 16, "Z3");
            label22 = Place(new Label(), groupBox3, 375, 20, 70, 16, "Z4");
            ckbCase1 = Case(1, new EventHandler(ckbCase1_Click));
            ckbCase2 = Case(2, new EventHandler(ckbCase2_Click));
            ckbCase3 = Case(3, new EventHandler(ckbCase3_Click));
            ckbCase4 = Case(4, new EventHandler(ckbCase4_Click));
            ckbCase5 = Case(5, new EventHandler(ckbCase5_Click));
            ckbCase6 = Case(6, new EventHandler(ckbCase6_Click));
            ckbCase7 = Case(7, new EventHandler(ckbCase7_Click));
            ckbCase8 = Case(8, new EventHandler(ckbCase8_Click));
            ckbCase9 = Case(9, new EventHandler(ckbCase9_Click));
            ckbCase10 = Case(10, new EventHandler(ckbCase10_Click));
            ckbCase11 = Case(11, new EventHandler(ckbCase11_Click));
            ckbCase12 = Case(12, new EventHandler(ckbCase12_Click));
            ckbCase13 = Case(13, new EventHandler(ckbCase13_Click));
            ckbCase14 = Case(14, new EventHandler(ckbCase14_Click));
            ckbCase15 = Case(15, new EventHandler(ckbCase15_Click));
            ckbCase16 = Case(16, new EventHandler(ckbCase16_Click));
            cmbC1z1 = Zone(new EventHandler(cmbC1z1_SelectedIndexChanged));
            cmbC1z2 = Zone(new EventHandler(cmbC1z2_SelectedIndexChanged));
            cmbC1z3 = Zone(new EventHandler(cmbC1z3_SelectedIndexChanged));
            cmbC1z4 = Zone(new EventHandler(cmbC1z4_SelectedIndexChanged));
            cmbC2z1 = Zone(new EventHandler(cmbC2z1_SelectedIndexChanged));
            cmbC2z2 = Zone(new EventHandler(cmbC2z2_SelectedIndexChanged));
            cmbC2z3 = Zone(new EventHandler(cmbC2z3_SelectedIndexChanged));
            cmbC2z4 = Zone(new EventHandler(comboBox1_SelectedIndexChanged));
            cmbC2z4.SelectedIndexChanged += new EventHandler(cmbC2z4_SelectedIndexChanged);
            cmbC3z1 = Zone(new EventHandler(cmbC3z1_SelectedIndexChanged));
            cmbC3z2 = Zone(new EventHandler(cmbC3z2_SelectedIndexChanged));
            cmbC3z3 = Zone(new EventHandler(cmbC3z3_SelectedIndexChanged));
            cmbC3z4 = Zone(new EventHandler(cmbC3z4_SelectedIndexChanged));
            cmbC4z1 = Zone(new EventHandler(cmbC4z1_SelectedIndexChanged));
            cmbC4z2 = Zone(new EventHandler(cmbC4z2_SelectedIndexChanged));
            cmbC4z3 = Zone(new EventHandler(cmbC4z3_SelectedIndexChanged));
            cmbC4z4 = Zone(new EventHandler(cmbC4z4_SelectedIndexChanged));
            cmbC5z1 = Zone(new EventHandler(cmbC5z1_SelectedIndexChanged));
            cmbC5z2 = Zone(new EventHandler(cmbC5z2_SelectedIndexChanged));
            cmbC5z3 = Zone(new EventHandler(cmbC5z3_SelectedIndexChanged));
            cmbC5z4 = Zone(new EventHandler(cmbC5z4_SelectedIndexChanged));
            cmbC6z1 = Zone(new EventHandler(cmbC6z1_SelectedIndexChanged));
            cmbC6z2 = Zone(new EventHandler(cmbC6z2_SelectedIndexChanged));
            cmbC6z3 = Zone(new EventHandler(cmbC6z3_SelectedIndexChanged));
            cmbC6z4 = Zone(new EventHandler(cmbC6z4_SelectedIndexChanged));
            cmbC7z1 = Zone(new EventHandler(cmbC7z1_SelectedIndexChanged));
            cmbC7z2 = Zone(new EventHandler(cmbC7z2_SelectedIndexChanged));
            cmbC7z3 = Zone(new EventHandler(cmbC7z3_SelectedIndexChanged));
            cmbC7z4 = Zone(new EventHandler(cmbC7z4_SelectedIndexChanged));
            cmbC8z1 = Zone(new EventHandler(cmbC8z1_SelectedIndexChanged));
            cmbC8z2 = Zone(new EventHandler(cmbC8z2_SelectedIndexChanged));
            cmbC8z3 = Zone(new EventHandler(cmbC8z3_SelectedIndexChanged));
            cmbC8z4 = Zone(new EventHandler(cmbC8z4_SelectedIndexChanged));
            cmbC9z1 = Zone(new EventHandler(cmbC9z1_SelectedIndexChanged));
            cmbC9z2 = Zone(new EventHandler(cmbC9z2_SelectedIndexChanged));
            cmbC9z3 = Zone(new EventHandler(cmbC9z3_SelectedIndexChanged));
            cmbC9z4 = Zone(new EventHandler(cmbC9z4_SelectedIndexChanged));
            cmbC10z1 = Zone(new EventHandler(cmbC10z1_SelectedIndexChanged));
            cmbC10z2 = Zone(new EventHandler(cmbC10z2_SelectedIndexChanged));
            cmbC10z3 = Zone(new EventHandler(cmbC10z3_SelectedIndexChanged));
            cmbC10z4 = Zone(new EventHandler(cmbC10z4_SelectedIndexChanged));
            cmbC11z1 = Zone(new EventHandler(cmbC11z1_SelectedIndexChanged));
            cmbC11z2 = Zone(new EventHandler(cmbC11z2_SelectedIndexChanged));
            cmbC11z3 = Zone(new EventHandler(cmbC11z3_SelectedIndexChanged));
            cmbC11z4 = Zone(new EventHandler(cmbC11z4_SelectedIndexChanged));
            cmbC12z1 = Zone(new EventHandler(cmbC12z1_SelectedIndexChanged));
            cmbC12z2 = Zone(new EventHandler(cmbC12z2_SelectedIndexChanged));
            cmbC12z3 = Zone(new EventHandler(cmbC12z3_SelectedIndexChanged));
            cmbC12z4 = Zone(new EventHandler(cmbC12z4_SelectedIndexChanged));
            cmbC13z1 = Zone(new EventHandler(cmbC13z1_SelectedIndexChanged));
            cmbC13z2 = Zone(new EventHandler(cmbC13z2_SelectedIndexChanged));
            cmbC13z3 = Zone(new EventHandler(cmbC13z3_SelectedIndexChanged));
            cmbC13z4 = Zone(new EventHandler(cmbC13z4_SelectedIndexChanged));
            cmbC14z1 = Zone(new EventHandler(cmbC14z1_SelectedIndexChanged));
            cmbC14z2 = Zone(new EventHandler(cmbC14z2_SelectedIndexChanged));
            cmbC14z3 = Zone(new EventHandler(cmbC14z3_SelectedIndexChanged));
            cmbC14z4 = Zone(new EventHandler(cmbC14z4_SelectedIndexChanged));
            cmbC15z1 = Zone(new EventHandler(cmbC15z1_SelectedIndexChanged));
            cmbC15z2 = Zone(new EventHandler(cmbC15z2_SelectedIndexChanged));
            cmbC15z3 = Zone(new EventHandler(cmbC15z3_SelectedIndexChanged));
            cmbC15z4 = Zone(new EventHandler(cmbC15z4_SelectedIndexChanged));
            cmbC16z1 = Zone(new EventHandler(cmbC16z1_SelectedIndexChanged));
            cmbC16z2 = Zone(new EventHandler(cmbC16z2_SelectedIndexChanged));
            cmbC16z3 = Zone(new EventHandler(cmbC16z3_SelectedIndexChanged));
            cmbC16z4 = Zone(new EventHandler(cmbC16z4_SelectedIndexChanged));

            // 区域设置：预览与绘图
            groupBox4 = Place(new GroupBox(), tabFieldset, 0, 0, 290, 500, "区域组预览");
            groupBox4.Dock = DockStyle.Left;
            panelReview = Place(new Panel(), groupBox4, 0, 0, 0, 0, null);
            panelReview.Dock = DockStyle.Fill;
            panelReview.AutoScroll = true;
            picView1 = Preview(new EventHandler(picView1_Click), new PaintEventHandler(picView1_Paint));
            picView2 = Preview(new EventHandler(picView2_Click), new PaintEventHandler(picView2_Paint));
            picView3 = Preview(new EventHandler(picView3_Click), new PaintEventHandler(picView3_Paint));
            picView4 = Preview(new EventHandler(picView4_Click), new PaintEventHandler(picView4_Paint));
            picView5 = Preview(new EventHandler(picView5_Click), new PaintEventHandler(picView5_Paint));
            picView6 = Preview(new EventHandler(picView6_Click), new PaintEventHandler(picView6_Paint));
            picView7 = Preview(new EventHandler(picView7_Click), new PaintEventHandler(picView7_Paint));
            picView8 = Preview(new EventHandler(picView8_Click), new PaintEventHandler(picView8_Paint));
            picView9 = Preview(new EventHandler(picView9_Click), new PaintEventHandler(picView9_Paint));
            picView10 = Preview(new EventHandler(picView10_Click), new PaintEventHandler(picView10_Paint));
            picView11 = Preview(new EventHandler(picView11_Click), new PaintEventHandler(picView11_Paint));
            picView12 = Preview(new EventHandler(picView12_Click), new PaintEventHandler(picView12_Paint));
            picView13 = Preview(new EventHandler(picView13_Click), new PaintEventHandler(picView13_Paint));
            picView14 = Preview(new EventHandler(picView14_Click), new PaintEventHandler(picView14_Paint));
            picView15 = Preview(new EventHandler(picView15_Click), new PaintEventHandler(picView15_Paint));
            picView16 = Preview(new EventHandler(picView16_Click), new PaintEventHandler(picView16_Paint));
            btClear1 = Clear(new EventHandler(btClear1_Click));
            btClear2 = Clear(new EventHandler(btClear2_Click));
            btClear3 = Clear(new EventHandler(btClear3_Click));
            btClear4 = Clear(new EventHandler(btClear4_Click));
            btClear5 = Clear(new EventHandler(btClear5_Click));
            btClear6 = Clear(new EventHandler(btClear6_Click));
            btClear7 = Clear(new EventHandler(btClear7_Click));
            btClear8 = Clear(new EventHandler(btClear8_Click));
            btClear9 = Clear(new EventHandler(btClear9_Click));
            btClear10 = Clear(new EventHandler(btClear10_Click));
            btClear11 = Clear(new EventHandler(btClear11_Click));
            btClear12 = Clear(new EventHandler(btClear12_Click));
            btClear13 = Clear(new EventHandler(btClear13_Click));
            btClear14 = Clear(new EventHandler(btClear14_Click));
            btClear15 = Clear(new EventHandler(btClear15_Click));
            btClear16 = Clear(new EventHandler(btClear16_Click));
            CheckBox[] cases = { ckbCase1, ckbCase2, ckbCase3, ckbCase4, ckbCase5, ckbCase6, ckbCase7, ckbCase8, ckbCase9, ckbCase10, ckbCase11, ckbCase12, ckbCase13, ckbCase14, ckbCase15, ckbCase16 };
            ComboBox[] zones = { cmbC1z1, cmbC1z2, cmbC1z3, cmbC1z4, cmbC2z1, cmbC2z2, cmbC2z3, cmbC2z4, cmbC3z1, cmbC3z2, cmbC3z3, cmbC3z4, cmbC4z1, cmbC4z2, cmbC4z3, cmbC4z4,
                cmbC5z1, cmbC5z2, cmbC5z3, cmbC5z4, cmbC6z1, cmbC6z2, cmbC6z3, cmbC6z4, cmbC7z1, cmbC7z2, cmbC7z3, cmbC7z4, cmbC8z1, cmbC8z2, cmbC8z3, cmbC8z4,
                cmbC9z1, cmbC9z2, cmbC9z3, cmbC9z4, cmbC10z1, cmbC10z2, cmbC10z3, cmbC10z4, cmbC11z1, cmbC11z2, cmbC11z3, cmbC11z4, cmbC12z1, cmbC12z2, cmbC12z3, cmbC12z4,
                cmbC13z1, cmbC13z2, cmbC13z3, cmbC13z4, cmbC14z1, cmbC14z2, cmbC14z3, cmbC14z4, cmbC15z1, cmbC15z2, cmbC15z3, cmbC15z4, cmbC16z1, cmbC16z2, cmbC16z3, cmbC16z4 };
            PictureBox[] views = { picView1, picView2, picView3, picView4, picView5, picView6, picView7, picView8, picView9, picView10, picView11, picView12, picView13, picView14, picView15, picView16 };
            Button[] clears = { btClear1, btClear2, btClear3, btClear4, btClear5, btClear6, btClear7, btClear8, btClear9, btClear10, btClear11, btClear12, btClear13, btClear14, btClear15, btClear16 };
            for (int i = 0; i < 16; i++)
            {
                GroupBox g = i < 8 ? groupBox2 : groupBox3;
                int y = 45 + i % 8 * 30;
                Place(cases[i], g, 15, y, 0, 0, null);
                for (int j = 0; j < 4; j++) Place(zones[i * 4 + j], g, 120 + j * 85, y - 3, 0, 0, null);
                int x = 5 + i % 2 * 128, top = 5 + i / 2 * 112;
                Place(clears[i], panelReview, x + 73, top + 81, 0, 0, null);
                Place(views[i], panelReview, x, top, 0, 0, null);
            }

            panelDraw = Place(panelDraw, tabFieldset, 0, 0, 0, 0, null);
            panelDraw.Dock = DockStyle.Fill;
            panelDraw.BringToFront();
            btUp = Place(Arrow("Λ", 30, 20, new EventHandler(btUp_Click), new EventHandler(btUp_MouseEnter)), panelDraw, 0, 0, 0, 0, null);
            btDown = Place(Arrow("V", 30, 20, new EventHandler(btDown_Click), new EventHandler(btDown_MouseEnter)), panelDraw, 0, 0, 0, 0, null);
            btLeft = Place(Arrow("<", 20, 30, new EventHandler(btLeft_Click), new EventHandler(btLeft_MouseEnter)), panelDraw, 0, 0, 0, 0, null);
            btRight = Place(Arrow(">", 20, 30, new EventHandler(btRight_Click), new EventHandler(btRight_MouseEnter)), panelDraw, 0, 0, 0, 0, null);
            picMain = Place(new PictureBox(), panelDraw, 0, 0, 900, 600, null);
            picMain.BackColor = Color.White;
            picMain.Dock = DockStyle.Fill;
            picMain.Paint += new PaintEventHandler(picMain_Paint);
            picMain.MouseDown += new MouseEventHandler(picMain_MouseDown);
            picMain.MouseMove += new MouseEventHandler(picMain_MouseMove);
            picMain.MouseUp += new MouseEventHandler(picMain_MouseUp);
            picMain.MouseEnter += new EventHandler(picMain_MouseEnter);
            picMain.MouseEnter += new EventHandler(picMain_MouseEnter_1);
            picMain.Click += new EventHandler(picMain_Click);
            picMain.Resize += new EventHandler(picMain_Resize);
            picMain.PreviewKeyDown += new PreviewKeyDownEventHandler(picMain_PreviewKeyDown);
            tsslStatus = new ToolStripStatusLabel("x:0mm,y:0mm");
            tsslField = new ToolStripStatusLabel("保护区1");
            tsslColor = new ToolStripStatusLabel("      ");
            tsslColor.BackColor = Color.DarkRed;
            stpDraw = Place(stpDraw, panelDraw, 0, 0, 0, 0, null);
            stpDraw.Dock = DockStyle.Bottom;
            stpDraw.Items.AddRange(new ToolStripItem[] { tsslStatus, tsslField, tsslColor });
            tsbProtectField = Tool("保护区1", Properties.Resources.模式2A, new EventHandler(tsbProtectField_Click));
            tsbAlarmField1 = Tool("保护区2", Properties.Resources.模式2B, new EventHandler(tsbAlarmField_Click));
            tsbAlarmField2 = Tool("告警区2", Properties.Resources.模式3C, new EventHandler(tsbProtectZone3_Click));
            tsbChange = Tool("切换区域", Properties.Resources.change, new EventHandler(tsbChange_Click));
            toolStripSeparator6 = new ToolStripSeparator();
            tsbSelect = Tool("选择", Properties.Resources.select, new EventHandler(tsbSelect_Click));
            tsbMove = Tool("移动", Properties.Resources.handMove, new EventHandler(tsbMove_Click));
            tsbFreehand = Tool("手绘", Properties.Resources.freehand, new EventHandler(tsbFreehand_Click));
            tsbLine = Tool("直线", Properties.Resources.line, new EventHandler(tsbLine_Click));
            tsbPie = Tool("扇形", Properties.Resources.arc, new EventHandler(tsbPie_Click));
            tsbRectangle = Tool("矩形", Properties.Resources.rectangle, new EventHandler(tsbRectangle_Click));
            tsbProtectRectangle = Tool("矩形保护区", Properties.Resources.SelectedRectangle, new EventHandler(tsbProtectRectangle_Click));
            tsbEdit = Tool("编辑", Properties.Resources.enter, new EventHandler(tsbEdit_Click));
            toolStripSeparator7 = new ToolStripSeparator();
            tsbUndo = Tool("撤销", Properties.Resources.undo, new EventHandler(tsbUndo_Click));
            tsbRedo = Tool("恢复", Properties.Resources.redo, new EventHandler(tsbRedo_Click));
            tsbCopy = Tool("复制", Properties.Resources.copy, new EventHandler(tsbCopy_Click));
            tsbPaste = Tool("粘贴", Properties.Resources.paste, new EventHandler(tsbPaste_Click));
            tsbDelete = Tool("删除", Properties.Resources.delete, new EventHandler(tsbDelete_Click));
            tsbShowAll = Tool("全显", Properties.Resources.showall, new EventHandler(tsbShowAll_Click));
            tsbZoomout = Tool("放大", Properties.Resources.zoomout, new EventHandler(tsbZoomout_Click));
            tsbZoomin = Tool("缩小", Properties.Resources.zoomin, new EventHandler(tsbZoomin_Click));
            tsbAllPoints = Tool("显示全部点", Properties.Resources.allpoints, new EventHandler(tsbAllPoints_Click));
            tsbUserDefined = Tool("显示定义点", Properties.Resources.userdefined, new EventHandler(tsbUserDefined_Click));
            tsbNoPoint = Tool("不显示点", Properties.Resources.nopoint, new EventHandler(tsbNoPoint_Click));
            tsbSetting = Tool("设置", Properties.Resources.setting, new EventHandler(tsbSetting_Click));
            tsbHandRails = Tool("栏杆设置", Properties.Resources.HandRail, new EventHandler(tsbHandRails_Click));
            tsbDrawHandRail = Tool("绘制栏杆", Properties.Resources.DrawCloth, new EventHandler(tsbDrawHandRail_Click));
            tsbCalculateHandRails = Tool("计算栏杆", Properties.Resources.CalculateHandRails, new EventHandler(tsbCalculateHandRails_Click));
            tsbClipProtectZoneWithHandRails = Tool("按栏杆裁剪保护区", Properties.Resources.ClipHandRail, new EventHandler(tsbClipProtectZoneWithHandRails_Click));
            tsTxtName = new ToolStripLabel("区域组一");
            tspDraw = Place(tspDraw, panelDraw, 0, 0, 0, 0, null);
            tspDraw.GripStyle = ToolStripGripStyle.Hidden;
            tspDraw.Items.AddRange(new ToolStripItem[] { tsTxtName, tsbProtectField, tsbAlarmField1, tsbAlarmField2, tsbChange, toolStripSeparator6, tsbSelect, tsbMove, tsbFreehand, tsbLine, tsbPie, tsbRectangle, tsbProtectRectangle, tsbEdit, toolStripSeparator7,
                tsbUndo, tsbRedo, tsbCopy, tsbPaste, tsbDelete, tsbShowAll, tsbZoomout, tsbZoomin, tsbAllPoints, tsbUserDefined, tsbNoPoint, tsbSetting, tsbHandRails, tsbDrawHandRail, tsbCalculateHandRails, tsbClipProtectZoneWithHandRails });

            // 诊断
            btUpD = Place(Arrow("Λ", 30, 20, new EventHandler(btScanMoveUp_Click), null), tabDiagnostic, 0, 0, 0, 0, null);
            btDownD = Place(Arrow("V", 30, 20, new EventHandler(btScanMoveDown_Click), null), tabDiagnostic, 0, 0, 0, 0, null);
            btLeftD = Place(Arrow("<", 20, 30, new EventHandler(btScanMoveLeft_Click), null), tabDiagnostic, 0, 0, 0, 0, null);
            btRightD = Place(Arrow(">", 20, 30, new EventHandler(btScanMoveRight_Click), null), tabDiagnostic, 0, 0, 0, 0, null);
            picMainD = Place(new PictureBox(), tabDiagnostic, 0, 0, 900, 500, null);
            picMainD.BackColor = Color.White;
            picMainD.Dock = DockStyle.Fill;
            picMainD.Paint += new PaintEventHandler(picMainD_Paint);
            picMainD.MouseEnter += new EventHandler(picMainD_MouseEnter);
            picMainD.Resize += new EventHandler(picMainD_Resize);
            panelIndicatorStatus = Place(panelIndicatorStatus, tabDiagnostic, 0, 0, 900, 110, null);
            panelIndicatorStatus.Dock = DockStyle.Top;
            btConnect = Place(new Button(), panelIndicatorStatus, 10, 12, 90, 28, "开始监控");
            btDisconnect = Place(new Button(), panelIndicatorStatus, 10, 52, 90, 28, "停止监控");
            btConnect.Click += new EventHandler(btConnect_Click);
            btDisconnect.Click += new EventHandler(btDisconnect_Click);
            pbOSSD = Place(new PictureBox(), panelIndicatorStatus, 115, 8, 90, 90, null);
            pbAlarm1 = Place(new PictureBox(), panelIndicatorStatus, 210, 8, 90, 90, null);
            pbAlarm2 = Place(new PictureBox(), panelIndicatorStatus, 305, 8, 90, 90, null);
            pbReset = Place(new PictureBox(), panelIndicatorStatus, 400, 8, 90, 90, null);
            picDigital = Place(new PictureBox(), panelIndicatorStatus, 495, 8, 90, 90, null);
            panel1 = Place(new Panel(), panelIndicatorStatus, 600, 8, 260, 95, null);
            label14 = Place(new Label(), panel1, 5, 4, 120, 16, "区域输入");
            pbZ1 = Place(new PictureBox(), panel1, 5, 24, 40, 40, null);
            pbZ2 = Place(new PictureBox(), panel1, 67, 24, 40, 40, null);
            pbZ3 = Place(new PictureBox(), panel1, 129, 24, 40, 40, null);
            pbZ4 = Place(new PictureBox(), panel1, 191, 24, 40, 40, null);
            label1 = Place(new Label(), panel1, 15, 70, 30, 16, "Z1");
            label2 = Place(new Label(), panel1, 77, 70, 30, 16, "Z2");
            label3 = Place(new Label(), panel1, 139, 70, 30, 16, "Z3");
            label4 = Place(new Label(), panel1, 201, 70, 30, 16, "Z4");
            foreach (PictureBox p in new[] { pbOSSD, pbAlarm1, pbAlarm2, pbReset, picDigital, pbZ1, pbZ2, pbZ3, pbZ4 }) p.SizeMode = PictureBoxSizeMode.Zoom;
            pbOSSD.Image = Properties.Resources.OSSD_OK;
            pbAlarm1.Image = Properties.Resources.ALARM1_OK;
            pbAlarm2.Image = Properties.Resources.ALARM2_OK;
            pbReset.Image = Properties.Resources.RESET_NO;
            picDigital.Image = Properties.Resources.数码管;
            pbZ1.Image = pbZ2.Image = pbZ3.Image = pbZ4.Image = Properties.Resources.INPUT_L;

            // 数据记录
            listView1 = Place(new ListView(), tabRecorder, 0, 0, 0, 0, null);
            listView1.Dock = DockStyle.Fill;
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            No = new ColumnHeader { Text = "序号", Width = 60 };
            Angle = new ColumnHeader { Text = "角度", Width = 80 };
            Status = new ColumnHeader { Text = "状态", Width = 100 };
            Protect1 = new ColumnHeader { Text = "保护区1", Width = 100 };
            Protect2 = new ColumnHeader { Text = "保护区2", Width = 100 };
            Protect3 = new ColumnHeader { Text = "告警区2", Width = 100 };
            Scan = new ColumnHeader { Text = "扫描距离", Width = 100 };
            listView1.Columns.AddRange(new ColumnHeader[] { No, Angle, Status, Protect1, Protect2, Protect3, Scan });

            serialPort1.BaudRate = 115200;
            serialPort1.ReadTimeout = 500;
            serialPort1.ErrorReceived += new SerialErrorReceivedEventHandler(serialPort1_ErrorReceived);
            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1284, 742);
            Controls.Add(splitContainer1);
            Controls.Add(statusSystem);
            Controls.Add(tspSystem);
            Controls.Add(panelDevice);
            Controls.Add(mnuSystem);
            MainMenuStrip = mnuSystem;
            Name = "frmMain";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "防护型激光雷达帮助软件";
            WindowState = FormWindowState.Maximized;
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            Load += new EventHandler(Form1_Load);
            foreach (Control c in suspended) c.ResumeLayout(false);
            PerformLayout();
        }
    }
}
