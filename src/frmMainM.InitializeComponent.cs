/*
 * Builds the main window's menus, toolbar, status bar, tree and tabs, and attaches event handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMainM));
            TreeNode treeNodeEthernet = new TreeNode("Ethernet");
            TreeNode treeNodeDevicePars = new TreeNode("设备参数");
            TreeNode treeNodeMonitor = new TreeNode("实时监控");
            TreeNode treeNodeRoot = new TreeNode("配置", new TreeNode[] { treeNodeEthernet, treeNodeDevicePars, treeNodeMonitor });
            mnuSystem = new MenuStrip();
            tsmFile = new ToolStripMenuItem();
            tsmNew = new ToolStripMenuItem();
            tsmImport = new ToolStripMenuItem();
            tsmExport = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            tsmOpen = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            tsmPreview = new ToolStripMenuItem();
            toolStripSeparator8 = new ToolStripSeparator();
            退出ToolStripMenuItem = new ToolStripMenuItem();
            tsmNet = new ToolStripMenuItem();
            tsmIpConfigureUdp = new ToolStripMenuItem();
            tsmIpConfigure = new ToolStripMenuItem();
            tsmResolution = new ToolStripMenuItem();
            tsmResolutionUdp = new ToolStripMenuItem();
            tsmReadDirty = new ToolStripMenuItem();
            tsmCalibrateDirty = new ToolStripMenuItem();
            startPopWindow = new ToolStripMenuItem();
            changeDeviceType = new ToolStripMenuItem();
            tsmView = new ToolStripMenuItem();
            tsmInformation = new ToolStripMenuItem();
            tsmTreeView = new ToolStripMenuItem();
            tsmStatus = new ToolStripMenuItem();
            tsnmHelp = new ToolStripMenuItem();
            panelDevice = new Panel();
            lbDeviceDescription = new Label();
            lbDeviceType = new Label();
            lbDeviceName = new Label();
            pbDevice = new PictureBox();
            pictDevice = new PictureBox();
            tspSystem = new ToolStrip();
            tsbClose = new ToolStripButton();
            toolStripSplitButton1 = new ToolStripSeparator();
            tsbInfor = new ToolStripButton();
            tsbTreeview = new ToolStripButton();
            tsbStatus = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            tsbShowAll = new ToolStripButton();
            tsbZoomout = new ToolStripButton();
            tsbZoomin = new ToolStripButton();
            tsbMove = new ToolStripButton();
            tsbSetting = new ToolStripButton();
            toolStripSeparator7 = new ToolStripSeparator();
            tsbCoordinateMode = new ToolStripButton();
            tsbScanDrawMode = new ToolStripButton();
            toolStripSeparator4 = new ToolStripSeparator();
            tsbConnect = new ToolStripButton();
            tspScanContour = new ToolStripButton();
            btnUdpConnect = new ToolStripButton();
            tsbChangeAngleRes = new ToolStripButton();
            tsbDisconnect = new ToolStripButton();
            tsbChangeAngleResUdp = new ToolStripButton();
            tspClearScan = new ToolStripButton();
            tstbTest = new ToolStripTextBox();
            statusSystem = new StatusStrip();
            tslConnection = new ToolStripStatusLabel();
            tslCoordinates = new ToolStripStatusLabel();
            tsslRecoIntensity = new ToolStripStatusLabel();
            splitContainer1 = new SplitContainer();
            ConfigTreeView = new TreeView();
            imageList1 = new ImageList(components);
            treeView1 = new TreeView();
            gbCommunicationMode = new GroupBox();
            rbSerialPort = new RadioButton();
            rbEthernet = new RadioButton();
            tabControl1 = new TabControl();
            tpEthernet = new TabPage();
            label11 = new Label();
            label10 = new Label();
            groupBox4 = new GroupBox();
            tbGate4 = new TextBox();
            label1 = new Label();
            tbGate3 = new TextBox();
            label8 = new Label();
            tbGate2 = new TextBox();
            label9 = new Label();
            tbGate1 = new TextBox();
            groupBox2 = new GroupBox();
            tbSubNetMask4 = new TextBox();
            label5 = new Label();
            tbSubNetMask3 = new TextBox();
            label6 = new Label();
            tbSubNetMask2 = new TextBox();
            label7 = new Label();
            tbSubNetMask1 = new TextBox();
            bnReadNetConfiguration = new Button();
            bnNetConfigure = new Button();
            tbTcpPort = new TextBox();
            tbUdpPort = new TextBox();
            groupBox3 = new GroupBox();
            tbIP4 = new TextBox();
            label4 = new Label();
            tbIP3 = new TextBox();
            label3 = new Label();
            tbIP2 = new TextBox();
            label2 = new Label();
            tbIP1 = new TextBox();
            tpParameters = new TabPage();
            groupBox7 = new GroupBox();
            label38 = new Label();
            cmbAngleResolution = new ComboBox();
            bnWriteDevicePars = new Button();
            label39 = new Label();
            bnReadDevicePars = new Button();
            cmbMotorSpeed = new ComboBox();
            groupBox9 = new GroupBox();
            rbLastReco = new RadioButton();
            rbFirstReco = new RadioButton();
            bnReadFilterWavePars = new Button();
            bnWriteFilterWavePars = new Button();
            tbMonitor = new TabPage();
            btLeft = new Button();
            btDown = new Button();
            btRight = new Button();
            btUp = new Button();
            picMain = new PictureBox();
            bindingSource1 = new BindingSource(components);
            iMagineListLines = new ImageList(components);
            serialPort1 = new SerialPort(components);
            timer1 = new Timer(components);
            timer4 = new Timer(components);
            mnuSystem.SuspendLayout();
            panelDevice.SuspendLayout();
            ((ISupportInitialize)pbDevice).BeginInit();
            ((ISupportInitialize)pictDevice).BeginInit();
            tspSystem.SuspendLayout();
            statusSystem.SuspendLayout();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            gbCommunicationMode.SuspendLayout();
            tabControl1.SuspendLayout();
            tpEthernet.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            tpParameters.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox9.SuspendLayout();
            tbMonitor.SuspendLayout();
            ((ISupportInitialize)picMain).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            SuspendLayout();
            // mnuSystem
            mnuSystem.Items.AddRange(new ToolStripItem[] { tsmFile, tsmNet, tsmView, tsnmHelp });
            mnuSystem.Location = new Point(0, 0);
            mnuSystem.Name = "mnuSystem";
            mnuSystem.Padding = new Padding(4, 2, 0, 2);
            mnuSystem.Size = new Size(1284, 25);
            mnuSystem.TabIndex = 0;
            mnuSystem.Text = "menuStrip1";
            // tsmFile
            tsmFile.DropDownItems.AddRange(new ToolStripItem[] { tsmNew, tsmImport, tsmExport, toolStripSeparator1, tsmOpen, toolStripSeparator2, tsmPreview, toolStripSeparator8, 退出ToolStripMenuItem });
            tsmFile.Name = "tsmFile";
            tsmFile.ShortcutKeys = Keys.Control | Keys.E;
            tsmFile.Size = new Size(44, 21);
            tsmFile.Text = "文件";
            // tsmNew
            tsmNew.Name = "tsmNew";
            tsmNew.ShortcutKeys = Keys.Control | Keys.N;
            tsmNew.Size = new Size(190, 22);
            tsmNew.Text = "新建项目";
            tsmNew.Visible = false;
            tsmNew.Click += new EventHandler(tsmNew_Click);
            // tsmImport
            tsmImport.Name = "tsmImport";
            tsmImport.ShortcutKeys = Keys.Control | Keys.S;
            tsmImport.Size = new Size(190, 22);
            tsmImport.Text = "保存";
            tsmImport.Visible = false;
            tsmImport.Click += new EventHandler(tsmImport_Click);
            // tsmExport
            tsmExport.Name = "tsmExport";
            tsmExport.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
            tsmExport.Size = new Size(190, 22);
            tsmExport.Text = "另存为";
            tsmExport.Visible = false;
            tsmExport.Click += new EventHandler(tsmExport_Click);
            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(187, 6);
            toolStripSeparator1.Visible = false;
            // tsmOpen
            tsmOpen.Name = "tsmOpen";
            tsmOpen.ShortcutKeys = Keys.Control | Keys.O;
            tsmOpen.Size = new Size(190, 22);
            tsmOpen.Text = "打开";
            tsmOpen.Visible = false;
            tsmOpen.Click += new EventHandler(tsmOpen_Click);
            // toolStripSeparator2
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(187, 6);
            toolStripSeparator2.Visible = false;
            // tsmPreview
            tsmPreview.Name = "tsmPreview";
            tsmPreview.ShortcutKeys = Keys.Control | Keys.P;
            tsmPreview.Size = new Size(190, 22);
            tsmPreview.Text = "项目总览";
            tsmPreview.Visible = false;
            tsmPreview.Click += new EventHandler(tsmPreview_Click);
            // toolStripSeparator8
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new Size(187, 6);
            toolStripSeparator8.Visible = false;
            // 退出ToolStripMenuItem
            退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            退出ToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Q;
            退出ToolStripMenuItem.Size = new Size(190, 22);
            退出ToolStripMenuItem.Text = "退出";
            退出ToolStripMenuItem.Click += new EventHandler(退出ToolStripMenuItem_Click);
            // tsmNet
            tsmNet.DropDownItems.AddRange(new ToolStripItem[] { tsmIpConfigureUdp, tsmIpConfigure, tsmResolution, tsmResolutionUdp, tsmReadDirty, tsmCalibrateDirty, startPopWindow, changeDeviceType });
            tsmNet.Name = "tsmNet";
            tsmNet.Size = new Size(44, 21);
            tsmNet.Text = "配置";
            tsmNet.DropDownOpened += new EventHandler(tsmDevice_DropDownOpened);
            // tsmIpConfigureUdp
            tsmIpConfigureUdp.Name = "tsmIpConfigureUdp";
            tsmIpConfigureUdp.Size = new Size(220, 22);
            tsmIpConfigureUdp.Text = "网络配置";
            tsmIpConfigureUdp.Visible = false;
            tsmIpConfigureUdp.Click += new EventHandler(tsmIpConfigureUdp_Click);
            // tsmIpConfigure
            tsmIpConfigure.Name = "tsmIpConfigure";
            tsmIpConfigure.ShortcutKeys = Keys.F3;
            tsmIpConfigure.Size = new Size(220, 22);
            tsmIpConfigure.Text = "网络配置";
            tsmIpConfigure.Visible = false;
            tsmIpConfigure.Click += new EventHandler(tsmIpConfigure_Click);
            // tsmResolution
            tsmResolution.Name = "tsmResolution";
            tsmResolution.ShortcutKeys = Keys.F4;
            tsmResolution.Size = new Size(220, 22);
            tsmResolution.Text = "角分辨率配置";
            tsmResolution.Visible = false;
            tsmResolution.Click += new EventHandler(tsmResolution_Click);
            // tsmResolutionUdp
            tsmResolutionUdp.Name = "tsmResolutionUdp";
            tsmResolutionUdp.ShortcutKeys = Keys.Control | Keys.T;
            tsmResolutionUdp.Size = new Size(220, 22);
            tsmResolutionUdp.Text = "角分辨率配置";
            tsmResolutionUdp.Visible = false;
            tsmResolutionUdp.Click += new EventHandler(tsmResolutionUdp_Click);
            // tsmReadDirty
            tsmReadDirty.Name = "tsmReadDirty";
            tsmReadDirty.Size = new Size(220, 22);
            tsmReadDirty.Text = "读取检污";
            tsmReadDirty.Click += new EventHandler(tsmReadDirty_Click);
            // tsmCalibrateDirty
            tsmCalibrateDirty.Name = "tsmCalibrateDirty";
            tsmCalibrateDirty.Size = new Size(220, 22);
            tsmCalibrateDirty.Text = "校准检污";
            tsmCalibrateDirty.Click += new EventHandler(tsmCalibrateDirty_Click);
            // startPopWindow
            startPopWindow.Name = "startPopWindow";
            startPopWindow.Size = new Size(220, 22);
            startPopWindow.Text = "启动时显示设备选择对话框";
            startPopWindow.Click += new EventHandler(startPopWindow_Click);
            // changeDeviceType
            changeDeviceType.Name = "changeDeviceType";
            changeDeviceType.Size = new Size(220, 22);
            changeDeviceType.Text = "改变设备类型";
            changeDeviceType.Click += new EventHandler(changeDeviceType_Click);
            // tsmView
            tsmView.DropDownItems.AddRange(new ToolStripItem[] { tsmInformation, tsmTreeView, tsmStatus });
            tsmView.Name = "tsmView";
            tsmView.Size = new Size(44, 21);
            tsmView.Text = "视图";
            // tsmInformation
            tsmInformation.Checked = true;
            tsmInformation.CheckState = CheckState.Checked;
            tsmInformation.Name = "tsmInformation";
            tsmInformation.Size = new Size(124, 22);
            tsmInformation.Text = "设备信息";
            tsmInformation.Click += new EventHandler(tsmInformation_Click);
            // tsmTreeView
            tsmTreeView.Checked = true;
            tsmTreeView.CheckState = CheckState.Checked;
            tsmTreeView.Name = "tsmTreeView";
            tsmTreeView.Size = new Size(124, 22);
            tsmTreeView.Text = "通信设置";
            tsmTreeView.Click += new EventHandler(tsmTreeView_Click);
            // tsmStatus
            tsmStatus.Checked = true;
            tsmStatus.CheckState = CheckState.Checked;
            tsmStatus.Name = "tsmStatus";
            tsmStatus.Size = new Size(124, 22);
            tsmStatus.Text = "状态栏";
            tsmStatus.Click += new EventHandler(tsmStatus_Click);
            // tsnmHelp
            tsnmHelp.Name = "tsnmHelp";
            tsnmHelp.Size = new Size(44, 21);
            tsnmHelp.Text = "帮助";
            tsnmHelp.Click += new EventHandler(tsnmHelp_Click);
            // panelDevice
            panelDevice.Controls.Add(lbDeviceDescription);
            panelDevice.Controls.Add(lbDeviceType);
            panelDevice.Controls.Add(lbDeviceName);
            panelDevice.Controls.Add(pbDevice);
            panelDevice.Controls.Add(pictDevice);
            panelDevice.Dock = DockStyle.Top;
            panelDevice.Location = new Point(0, 25);
            panelDevice.Margin = new Padding(2);
            panelDevice.Name = "panelDevice";
            panelDevice.Size = new Size(1284, 94);
            panelDevice.TabIndex = 1;
            // lbDeviceDescription
            lbDeviceDescription.AutoSize = true;
            lbDeviceDescription.Location = new Point(175, 66);
            lbDeviceDescription.Name = "lbDeviceDescription";
            lbDeviceDescription.Size = new Size(341, 12);
            lbDeviceDescription.TabIndex = 3;
            lbDeviceDescription.Text = "设备描述：实现半径12米@10％反射率、角度270°二维区域扫描";
            // lbDeviceType
            lbDeviceType.AutoSize = true;
            lbDeviceType.Location = new Point(175, 38);
            lbDeviceType.Name = "lbDeviceType";
            lbDeviceType.Size = new Size(125, 12);
            lbDeviceType.TabIndex = 3;
            lbDeviceType.Text = "设备类型：RALTAVEL-1236DE";
            // lbDeviceName
            lbDeviceName.AutoSize = true;
            lbDeviceName.Location = new Point(175, 10);
            lbDeviceName.Name = "lbDeviceName";
            lbDeviceName.Size = new Size(179, 12);
            lbDeviceName.TabIndex = 2;
            lbDeviceName.Text = "设备名称：KLM测量型激光扫描仪";
            // pbDevice
            pbDevice.Image = Properties.Resources.KLMMP;
            pbDevice.Location = new Point(12, 2);
            pbDevice.Name = "pbDevice";
            pbDevice.Size = new Size(90, 90);
            pbDevice.SizeMode = PictureBoxSizeMode.Zoom;
            pbDevice.TabIndex = 1;
            pbDevice.TabStop = false;
            // pictDevice
            pictDevice.Dock = DockStyle.Fill;
            pictDevice.Location = new Point(0, 0);
            pictDevice.Margin = new Padding(2);
            pictDevice.Name = "pictDevice";
            pictDevice.Size = new Size(1284, 94);
            pictDevice.TabIndex = 0;
            pictDevice.TabStop = false;
            // tspSystem
            tspSystem.GripStyle = ToolStripGripStyle.Hidden;
            tspSystem.ImageScalingSize = new Size(32, 32);
            tspSystem.Items.AddRange(new ToolStripItem[] { tsbClose, toolStripSplitButton1, tsbInfor, tsbTreeview, tsbStatus, toolStripSeparator5, tsbShowAll, tsbZoomout, tsbZoomin, tsbMove, tsbSetting, toolStripSeparator7, tsbCoordinateMode, tsbScanDrawMode, toolStripSeparator4, tsbConnect, tspScanContour, btnUdpConnect, tsbChangeAngleRes, tsbDisconnect, tsbChangeAngleResUdp, tspClearScan, tstbTest });
            tspSystem.Location = new Point(0, 119);
            tspSystem.Name = "tspSystem";
            tspSystem.Size = new Size(1284, 39);
            tspSystem.TabIndex = 2;
            tspSystem.Text = "toolStrip1";
            // tsbClose
            tsbClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbClose.Image = Properties.Resources.close;
            tsbClose.ImageTransparentColor = Color.Magenta;
            tsbClose.Name = "tsbClose";
            tsbClose.Size = new Size(36, 36);
            tsbClose.Text = "关闭";
            tsbClose.ToolTipText = "退出";
            tsbClose.Click += new EventHandler(tsbClose_Click);
            // toolStripSplitButton1
            toolStripSplitButton1.Name = "toolStripSplitButton1";
            toolStripSplitButton1.Size = new Size(6, 39);
            // tsbInfor
            tsbInfor.CheckOnClick = true;
            tsbInfor.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbInfor.Image = Properties.Resources.Information;
            tsbInfor.ImageTransparentColor = Color.Magenta;
            tsbInfor.Name = "tsbInfor";
            tsbInfor.Size = new Size(36, 36);
            tsbInfor.Text = "显示/隐藏设备信息";
            tsbInfor.ToolTipText = "显示/隐藏设备信息栏";
            tsbInfor.Click += new EventHandler(tsbInfor_Click);
            // tsbTreeview
            tsbTreeview.CheckOnClick = true;
            tsbTreeview.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbTreeview.Image = Properties.Resources.Treeview;
            tsbTreeview.ImageTransparentColor = Color.Magenta;
            tsbTreeview.Name = "tsbTreeview";
            tsbTreeview.Size = new Size(36, 36);
            tsbTreeview.Text = "显示/隐藏通信设置";
            tsbTreeview.ToolTipText = "显示/隐藏通信设置";
            tsbTreeview.Click += new EventHandler(tsbTreeview_Click);
            // tsbStatus
            tsbStatus.CheckOnClick = true;
            tsbStatus.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbStatus.Image = Properties.Resources.Status;
            tsbStatus.ImageTransparentColor = Color.Magenta;
            tsbStatus.Name = "tsbStatus";
            tsbStatus.Size = new Size(36, 36);
            tsbStatus.Text = "显示/隐藏状态栏";
            tsbStatus.Click += new EventHandler(tsbStatus_Click);
            // toolStripSeparator5
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(6, 39);
            // tsbShowAll
            tsbShowAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbShowAll.Image = Properties.Resources.showall;
            tsbShowAll.ImageTransparentColor = Color.Magenta;
            tsbShowAll.Name = "tsbShowAll";
            tsbShowAll.Size = new Size(36, 36);
            tsbShowAll.Text = "全显";
            tsbShowAll.Click += new EventHandler(tsbShowAll_Click);
            // tsbZoomout
            tsbZoomout.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbZoomout.Image = Properties.Resources.zoomout;
            tsbZoomout.ImageTransparentColor = Color.Magenta;
            tsbZoomout.Name = "tsbZoomout";
            tsbZoomout.Size = new Size(36, 36);
            tsbZoomout.Text = "放大";
            tsbZoomout.Click += new EventHandler(tsbZoomout_Click);
            // tsbZoomin
            tsbZoomin.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbZoomin.Image = Properties.Resources.zoomin;
            tsbZoomin.ImageTransparentColor = Color.Magenta;
            tsbZoomin.Name = "tsbZoomin";
            tsbZoomin.Size = new Size(36, 36);
            tsbZoomin.Text = "缩小";
            tsbZoomin.Click += new EventHandler(tsbZoomin_Click);
            // tsbMove
            tsbMove.CheckOnClick = true;
            tsbMove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbMove.Image = Properties.Resources.handMove;
            tsbMove.ImageTransparentColor = Color.White;
            tsbMove.Name = "tsbMove";
            tsbMove.Size = new Size(36, 36);
            tsbMove.Text = "移动";
            tsbMove.Click += new EventHandler(tsbMove_Click);
            // tsbSetting
            tsbSetting.CheckOnClick = true;
            tsbSetting.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbSetting.Image = Properties.Resources.setting;
            tsbSetting.ImageTransparentColor = Color.Magenta;
            tsbSetting.Name = "tsbSetting";
            tsbSetting.Size = new Size(36, 36);
            tsbSetting.Text = "设置";
            tsbSetting.Click += new EventHandler(tsbSetting_Click);
            // toolStripSeparator7
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(6, 39);
            // tsbCoordinateMode
            tsbCoordinateMode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbCoordinateMode.Image = Properties.Resources.DrawCloth;
            tsbCoordinateMode.ImageTransparentColor = Color.Magenta;
            tsbCoordinateMode.Name = "tsbCoordinateMode";
            tsbCoordinateMode.Size = new Size(36, 36);
            tsbCoordinateMode.Text = "直角坐标/极坐标";
            tsbCoordinateMode.Click += new EventHandler(tsbCoordinateMode_Click);
            // tsbScanDrawMode
            tsbScanDrawMode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbScanDrawMode.Image = Properties.Resources.DarwMode;
            tsbScanDrawMode.ImageTransparentColor = Color.Magenta;
            tsbScanDrawMode.Name = "tsbScanDrawMode";
            tsbScanDrawMode.Size = new Size(36, 36);
            tsbScanDrawMode.Text = "绘制直线/虚线";
            tsbScanDrawMode.Click += new EventHandler(tsbScanDrawMode_Click);
            // toolStripSeparator4
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(6, 39);
            // tsbConnect
            tsbConnect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbConnect.Image = Properties.Resources.Connected;
            tsbConnect.ImageTransparentColor = Color.Magenta;
            tsbConnect.Name = "tsbConnect";
            tsbConnect.Size = new Size(36, 36);
            tsbConnect.Text = "建立连接";
            tsbConnect.Click += new EventHandler(tsbConnect_Click);
            // tspScanContour
            tspScanContour.CheckOnClick = true;
            tspScanContour.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tspScanContour.Enabled = false;
            tspScanContour.Image = (Image)resources.GetObject("tspScanContour.Image");
            tspScanContour.ImageTransparentColor = Color.Magenta;
            tspScanContour.Name = "tspScanContour";
            tspScanContour.Size = new Size(iInfoDaResBit, 36);
            tspScanContour.Text = "扫描轮廓线";
            tspScanContour.Click += new EventHandler(tspScanContour_Click);
            // btnUdpConnect
            btnUdpConnect.DisplayStyle = ToolStripItemDisplayStyle.Text;
            btnUdpConnect.ImageTransparentColor = Color.Magenta;
            btnUdpConnect.Name = "btnUdpConnect";
            btnUdpConnect.Size = new Size(iInfoDaResBit, 36);
            btnUdpConnect.Text = "以太网扫描";
            btnUdpConnect.Click += new EventHandler(btnUDPCONNECT_Click);
            // tsbChangeAngleRes
            tsbChangeAngleRes.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbChangeAngleRes.Enabled = false;
            tsbChangeAngleRes.Image = (Image)resources.GetObject("tsbChangeAngleRes.Image");
            tsbChangeAngleRes.ImageTransparentColor = Color.Magenta;
            tsbChangeAngleRes.Name = "tsbChangeAngleRes";
            tsbChangeAngleRes.Size = new Size(iInfoDaResBit, 36);
            tsbChangeAngleRes.Text = "修改分辨率";
            tsbChangeAngleRes.Click += new EventHandler(tsbChangeAngleRes_Click);
            // tsbDisconnect
            tsbDisconnect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbDisconnect.Enabled = false;
            tsbDisconnect.Image = (Image)resources.GetObject("tsbDisconnect.Image");
            tsbDisconnect.ImageTransparentColor = Color.Magenta;
            tsbDisconnect.Name = "tsbDisconnect";
            tsbDisconnect.Size = new Size(36, 36);
            tsbDisconnect.Text = "断开连接";
            tsbDisconnect.Click += new EventHandler(tsbDisconnect_Click);
            // tsbChangeAngleResUdp
            tsbChangeAngleResUdp.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbChangeAngleResUdp.Image = (Image)resources.GetObject("tsbChangeAngleResUdp.Image");
            tsbChangeAngleResUdp.ImageTransparentColor = Color.Magenta;
            tsbChangeAngleResUdp.Name = "tsbChangeAngleResUdp";
            tsbChangeAngleResUdp.Size = new Size(iInfoDaResBit, 36);
            tsbChangeAngleResUdp.Text = "修改分辨率";
            tsbChangeAngleResUdp.Click += new EventHandler(tsbChangeAngleResUdp_Click);
            // tspClearScan
            tspClearScan.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tspClearScan.Image = (Image)resources.GetObject("tspClearScan.Image");
            tspClearScan.ImageTransparentColor = Color.Magenta;
            tspClearScan.Name = "tspClearScan";
            tspClearScan.Size = new Size(iInfoDaResBit, 36);
            tspClearScan.Text = "清除轮廓线";
            tspClearScan.Click += new EventHandler(tspClearScan_Click);
            // tstbTest
            tstbTest.Name = "tstbTest";
            tstbTest.Size = new Size(100, 39);
            tstbTest.Visible = false;
            // statusSystem
            statusSystem.Items.AddRange(new ToolStripItem[] { tslConnection, tslCoordinates, tsslRecoIntensity });
            statusSystem.Location = new Point(0, 720);
            statusSystem.Name = "statusSystem";
            statusSystem.Padding = new Padding(1, 0, 10, 0);
            statusSystem.Size = new Size(1284, 22);
            statusSystem.TabIndex = 3;
            statusSystem.Text = "statusStrip1";
            // tslConnection
            tslConnection.Name = "tslConnection";
            tslConnection.Size = new Size(44, 17);
            tslConnection.Text = "离线！";
            // tslCoordinates
            tslCoordinates.Name = "tslCoordinates";
            tslCoordinates.Size = new Size(32, 17);
            tslCoordinates.Text = "坐标";
            // tsslRecoIntensity
            tsslRecoIntensity.Name = "tsslRecoIntensity";
            tsslRecoIntensity.Size = new Size(68, 17);
            tsslRecoIntensity.Text = "回波强度：";
            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Location = new Point(0, 158);
            splitContainer1.Margin = new Padding(2);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.BackColor = Color.White;
            splitContainer1.Panel1.Controls.Add(ConfigTreeView);
            splitContainer1.Panel1.Controls.Add(treeView1);
            splitContainer1.Panel1.Controls.Add(gbCommunicationMode);
            splitContainer1.Panel2.Controls.Add(tabControl1);
            splitContainer1.Size = new Size(1284, 562);
            splitContainer1.SplitterDistance = 197;
            splitContainer1.SplitterWidth = 3;
            splitContainer1.TabIndex = 4;
            // ConfigTreeView
            ConfigTreeView.Dock = DockStyle.Fill;
            ConfigTreeView.HideSelection = false;
            ConfigTreeView.ImageIndex = 0;
            ConfigTreeView.ImageList = imageList1;
            ConfigTreeView.Location = new Point(0, 54);
            ConfigTreeView.Name = "ConfigTreeView";
            treeNodeEthernet.Name = "NdEthernet";
            treeNodeEthernet.Text = "Ethernet";
            treeNodeDevicePars.Name = "NdDevicePars";
            treeNodeDevicePars.Text = "设备参数";
            treeNodeMonitor.Name = "NdMonitor";
            treeNodeMonitor.Text = "实时监控";
            treeNodeRoot.Name = "NdRoot";
            treeNodeRoot.Text = "配置";
            ConfigTreeView.Nodes.AddRange(new TreeNode[] { treeNodeRoot });
            ConfigTreeView.SelectedImageIndex = 1;
            ConfigTreeView.ShowNodeToolTips = true;
            ConfigTreeView.Size = new Size(197, 508);
            ConfigTreeView.TabIndex = 2;
            ConfigTreeView.AfterSelect += new TreeViewEventHandler(ConfigTreeView_AfterSelect);
            // imageList1
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "Item.png");
            imageList1.Images.SetKeyName(1, "ItemSelected.png");
            imageList1.Images.SetKeyName(2, "diagnostic.png");
            // treeView1
            treeView1.Dock = DockStyle.Fill;
            treeView1.Location = new Point(0, 54);
            treeView1.Name = "treeView1";
            treeView1.Size = new Size(197, 508);
            treeView1.TabIndex = 1;
            // gbCommunicationMode
            gbCommunicationMode.Controls.Add(rbSerialPort);
            gbCommunicationMode.Controls.Add(rbEthernet);
            gbCommunicationMode.Dock = DockStyle.Top;
            gbCommunicationMode.Location = new Point(0, 0);
            gbCommunicationMode.Name = "gbCommunicationMode";
            gbCommunicationMode.Size = new Size(197, 54);
            gbCommunicationMode.TabIndex = 0;
            gbCommunicationMode.TabStop = false;
            gbCommunicationMode.Text = "通信模式";
            // rbSerialPort
            rbSerialPort.AutoSize = true;
            rbSerialPort.Location = new Point(112, 22);
            rbSerialPort.Name = "rbSerialPort";
            rbSerialPort.Size = new Size(65, 16);
            rbSerialPort.TabIndex = 1;
            rbSerialPort.Text = "USB串口";
            rbSerialPort.UseVisualStyleBackColor = true;
            rbSerialPort.Click += new EventHandler(rbSerialPort_Click);
            // rbEthernet
            rbEthernet.AutoSize = true;
            rbEthernet.Checked = true;
            rbEthernet.Location = new Point(23, 22);
            rbEthernet.Name = "rbEthernet";
            rbEthernet.Size = new Size(59, 16);
            rbEthernet.TabIndex = 0;
            rbEthernet.TabStop = true;
            rbEthernet.Text = "以太网";
            rbEthernet.UseVisualStyleBackColor = true;
            rbEthernet.Click += new EventHandler(rbEthernet_Click);
            // tabControl1
            tabControl1.Appearance = TabAppearance.Buttons;
            tabControl1.Controls.Add(tpEthernet);
            tabControl1.Controls.Add(tpParameters);
            tabControl1.Controls.Add(tbMonitor);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.ShowToolTips = true;
            tabControl1.Size = new Size(1084, 562);
            tabControl1.TabIndex = 0;
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
            // tpEthernet
            tpEthernet.Controls.Add(label11);
            tpEthernet.Controls.Add(label10);
            tpEthernet.Controls.Add(groupBox4);
            tpEthernet.Controls.Add(groupBox2);
            tpEthernet.Controls.Add(bnReadNetConfiguration);
            tpEthernet.Controls.Add(bnNetConfigure);
            tpEthernet.Controls.Add(tbTcpPort);
            tpEthernet.Controls.Add(tbUdpPort);
            tpEthernet.Controls.Add(groupBox3);
            tpEthernet.Location = new Point(4, 25);
            tpEthernet.Name = "tpEthernet";
            tpEthernet.Padding = new Padding(3);
            tpEthernet.Size = new Size(1076, 533);
            tpEthernet.TabIndex = 0;
            tpEthernet.Text = "Ethernet";
            tpEthernet.UseVisualStyleBackColor = true;
            // label11
            label11.AutoSize = true;
            label11.Location = new Point(287, 277);
            label11.Name = "label11";
            label11.Size = new Size(65, 12);
            label11.TabIndex = 17;
            label11.Text = "TCP 端口：";
            // label10
            label10.AutoSize = true;
            label10.Location = new Point(106, 277);
            label10.Name = "label10";
            label10.Size = new Size(65, 12);
            label10.TabIndex = 17;
            label10.Text = "UDP 端口：";
            // groupBox4
            groupBox4.Controls.Add(tbGate4);
            groupBox4.Controls.Add(label1);
            groupBox4.Controls.Add(tbGate3);
            groupBox4.Controls.Add(label8);
            groupBox4.Controls.Add(tbGate2);
            groupBox4.Controls.Add(label9);
            groupBox4.Controls.Add(tbGate1);
            groupBox4.Location = new Point(97, 195);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(351, 63);
            groupBox4.TabIndex = 16;
            groupBox4.TabStop = false;
            groupBox4.Text = "网关";
            // tbGate4
            tbGate4.Location = new Point(270, 20);
            tbGate4.Name = "tbGate4";
            tbGate4.Size = new Size(66, 21);
            tbGate4.TabIndex = 6;
            tbGate4.Text = "1";
            tbGate4.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbGate4.Leave += new EventHandler(tbGate4_Leave);
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(261, 24);
            label1.Name = "label1";
            label1.Size = new Size(11, 12);
            label1.TabIndex = 5;
            label1.Text = ".";
            // tbGate3
            tbGate3.Location = new Point(189, 20);
            tbGate3.Name = "tbGate3";
            tbGate3.Size = new Size(66, 21);
            tbGate3.TabIndex = 4;
            tbGate3.Text = "0";
            tbGate3.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbGate3.Leave += new EventHandler(tbGate3_Leave);
            // label8
            label8.AutoSize = true;
            label8.Location = new Point(176, 24);
            label8.Name = "label8";
            label8.Size = new Size(11, 12);
            label8.TabIndex = 3;
            label8.Text = ".";
            // tbGate2
            tbGate2.Location = new Point(100, 20);
            tbGate2.Name = "tbGate2";
            tbGate2.Size = new Size(66, 21);
            tbGate2.TabIndex = 2;
            tbGate2.Text = "168";
            tbGate2.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbGate2.Leave += new EventHandler(tbGate2_Leave);
            // label9
            label9.AutoSize = true;
            label9.Location = new Point(iInfoHardVerBit, 24);
            label9.Name = "label9";
            label9.Size = new Size(11, 12);
            label9.TabIndex = 1;
            label9.Text = ".";
            // tbGate1
            tbGate1.Location = new Point(8, 20);
            tbGate1.Name = "tbGate1";
            tbGate1.Size = new Size(66, 21);
            tbGate1.TabIndex = 0;
            tbGate1.Text = "192";
            tbGate1.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbGate1.Leave += new EventHandler(tbGate1_Leave);
            // groupBox2
            groupBox2.Controls.Add(tbSubNetMask4);
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(tbSubNetMask3);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(tbSubNetMask2);
            groupBox2.Controls.Add(label7);
            groupBox2.Controls.Add(tbSubNetMask1);
            groupBox2.Location = new Point(97, 126);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(351, 63);
            groupBox2.TabIndex = 16;
            groupBox2.TabStop = false;
            groupBox2.Text = "子网掩码";
            // tbSubNetMask4
            tbSubNetMask4.Location = new Point(270, 20);
            tbSubNetMask4.Name = "tbSubNetMask4";
            tbSubNetMask4.Size = new Size(66, 21);
            tbSubNetMask4.TabIndex = 6;
            tbSubNetMask4.Text = "0";
            tbSubNetMask4.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbSubNetMask4.Leave += new EventHandler(tbSubNetMask4_Leave);
            // label5
            label5.AutoSize = true;
            label5.Location = new Point(261, 24);
            label5.Name = "label5";
            label5.Size = new Size(11, 12);
            label5.TabIndex = 5;
            label5.Text = ".";
            // tbSubNetMask3
            tbSubNetMask3.Location = new Point(189, 20);
            tbSubNetMask3.Name = "tbSubNetMask3";
            tbSubNetMask3.Size = new Size(66, 21);
            tbSubNetMask3.TabIndex = 4;
            tbSubNetMask3.Text = "255";
            tbSubNetMask3.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbSubNetMask3.Leave += new EventHandler(tbSubNetMask3_Leave);
            // label6
            label6.AutoSize = true;
            label6.Location = new Point(176, 24);
            label6.Name = "label6";
            label6.Size = new Size(11, 12);
            label6.TabIndex = 3;
            label6.Text = ".";
            // tbSubNetMask2
            tbSubNetMask2.Location = new Point(100, 20);
            tbSubNetMask2.Name = "tbSubNetMask2";
            tbSubNetMask2.Size = new Size(66, 21);
            tbSubNetMask2.TabIndex = 2;
            tbSubNetMask2.Text = "255";
            tbSubNetMask2.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbSubNetMask2.Leave += new EventHandler(tbSubNetMask2_Leave);
            // label7
            label7.AutoSize = true;
            label7.Location = new Point(iInfoHardVerBit, 24);
            label7.Name = "label7";
            label7.Size = new Size(11, 12);
            label7.TabIndex = 1;
            label7.Text = ".";
            // tbSubNetMask1
            tbSubNetMask1.Location = new Point(8, 20);
            tbSubNetMask1.Name = "tbSubNetMask1";
            tbSubNetMask1.Size = new Size(66, 21);
            tbSubNetMask1.TabIndex = 0;
            tbSubNetMask1.Text = "255";
            tbSubNetMask1.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbSubNetMask1.Leave += new EventHandler(tbSubNetMask1_Leave);
            // bnReadNetConfiguration
            bnReadNetConfiguration.Location = new Point(103, 336);
            bnReadNetConfiguration.Name = "bnReadNetConfiguration";
            bnReadNetConfiguration.Size = new Size(iInfoSendStatusBit, 23);
            bnReadNetConfiguration.TabIndex = 15;
            bnReadNetConfiguration.Text = "读取网络参数";
            bnReadNetConfiguration.UseVisualStyleBackColor = true;
            bnReadNetConfiguration.Click += new EventHandler(bnReadNetConfiguration_Click);
            // bnNetConfigure
            bnNetConfigure.Location = new Point(361, 336);
            bnNetConfigure.Name = "bnNetConfigure";
            bnNetConfigure.Size = new Size(iInfoSendStatusBit, 23);
            bnNetConfigure.TabIndex = 14;
            bnNetConfigure.Text = "配置网络参数";
            bnNetConfigure.UseVisualStyleBackColor = true;
            bnNetConfigure.Click += new EventHandler(btNetConfigure_Click);
            // tbTcpPort
            tbTcpPort.Location = new Point(367, 268);
            tbTcpPort.Name = "tbTcpPort";
            tbTcpPort.Size = new Size(66, 21);
            tbTcpPort.TabIndex = 0;
            tbTcpPort.Text = "255";
            tbTcpPort.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbTcpPort.Leave += new EventHandler(tbTcpPort_Leave);
            // tbUdpPort
            tbUdpPort.Location = new Point(197, 268);
            tbUdpPort.Name = "tbUdpPort";
            tbUdpPort.Size = new Size(66, 21);
            tbUdpPort.TabIndex = 0;
            tbUdpPort.Text = "255";
            tbUdpPort.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbUdpPort.Leave += new EventHandler(tbUdpPort_Leave);
            // groupBox3
            groupBox3.Controls.Add(tbIP4);
            groupBox3.Controls.Add(label4);
            groupBox3.Controls.Add(tbIP3);
            groupBox3.Controls.Add(label3);
            groupBox3.Controls.Add(tbIP2);
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(tbIP1);
            groupBox3.Location = new Point(97, 57);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(351, 63);
            groupBox3.TabIndex = 13;
            groupBox3.TabStop = false;
            groupBox3.Text = "IP地址";
            // tbIP4
            tbIP4.Location = new Point(270, 20);
            tbIP4.Name = "tbIP4";
            tbIP4.Size = new Size(66, 21);
            tbIP4.TabIndex = 6;
            tbIP4.Text = "10";
            tbIP4.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbIP4.Leave += new EventHandler(tbIP4_Leave);
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(261, 24);
            label4.Name = "label4";
            label4.Size = new Size(11, 12);
            label4.TabIndex = 5;
            label4.Text = ".";
            // tbIP3
            tbIP3.Location = new Point(189, 20);
            tbIP3.Name = "tbIP3";
            tbIP3.Size = new Size(66, 21);
            tbIP3.TabIndex = 4;
            tbIP3.Text = "0";
            tbIP3.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbIP3.Leave += new EventHandler(tbIP3_Leave);
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(176, 24);
            label3.Name = "label3";
            label3.Size = new Size(11, 12);
            label3.TabIndex = 3;
            label3.Text = ".";
            // tbIP2
            tbIP2.Location = new Point(100, 20);
            tbIP2.Name = "tbIP2";
            tbIP2.Size = new Size(66, 21);
            tbIP2.TabIndex = 2;
            tbIP2.Text = "168";
            tbIP2.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbIP2.Leave += new EventHandler(tbIP2_Leave);
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(iInfoHardVerBit, 24);
            label2.Name = "label2";
            label2.Size = new Size(11, 12);
            label2.TabIndex = 1;
            label2.Text = ".";
            // tbIP1
            tbIP1.Location = new Point(8, 20);
            tbIP1.Name = "tbIP1";
            tbIP1.Size = new Size(66, 21);
            tbIP1.TabIndex = 0;
            tbIP1.Text = "192";
            tbIP1.KeyPress += new KeyPressEventHandler(tbIP1_KeyPress);
            tbIP1.Leave += new EventHandler(tbIP1_Leave);
            // tpParameters
            tpParameters.Controls.Add(groupBox7);
            tpParameters.Controls.Add(groupBox9);
            tpParameters.Location = new Point(4, 25);
            tpParameters.Name = "tpParameters";
            tpParameters.Size = new Size(1076, 533);
            tpParameters.TabIndex = 8;
            tpParameters.Text = "设备参数";
            tpParameters.UseVisualStyleBackColor = true;
            // groupBox7
            groupBox7.Controls.Add(label38);
            groupBox7.Controls.Add(cmbAngleResolution);
            groupBox7.Controls.Add(bnWriteDevicePars);
            groupBox7.Controls.Add(label39);
            groupBox7.Controls.Add(bnReadDevicePars);
            groupBox7.Controls.Add(cmbMotorSpeed);
            groupBox7.Location = new Point(122, 29);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(520, 100);
            groupBox7.TabIndex = 9;
            groupBox7.TabStop = false;
            groupBox7.Text = "设备参数";
            // label38
            label38.AutoSize = true;
            label38.Location = new Point(12, 24);
            label38.Name = "label38";
            label38.Size = new Size(65, 12);
            label38.TabIndex = 8;
            label38.Text = "电机转速：";
            // cmbAngleResolution
            cmbAngleResolution.FormattingEnabled = true;
            cmbAngleResolution.Items.AddRange(new object[] { "0.012", "0.020", "0.024", "0.030", "0.040", "0.048", "0.060", "0.120", "0.240" });
            cmbAngleResolution.Location = new Point(309, 23);
            cmbAngleResolution.Name = "cmbAngleResolution";
            cmbAngleResolution.Size = new Size(100, 20);
            cmbAngleResolution.TabIndex = 7;
            cmbAngleResolution.SelectionChangeCommitted += new EventHandler(cmbAngleResolution_SelectionChangeCommitted);
            // bnWriteDevicePars
            bnWriteDevicePars.Location = new Point(309, 64);
            bnWriteDevicePars.Name = "bnWriteDevicePars";
            bnWriteDevicePars.Size = new Size(100, 21);
            bnWriteDevicePars.TabIndex = 4;
            bnWriteDevicePars.Text = "配置设备参数";
            bnWriteDevicePars.UseVisualStyleBackColor = true;
            bnWriteDevicePars.Click += new EventHandler(bnWriteDevicePars_Click);
            // label39
            label39.AutoSize = true;
            label39.Location = new Point(238, 26);
            label39.Name = "label39";
            label39.Size = new Size(65, 12);
            label39.TabIndex = 8;
            label39.Text = "角分辨率：";
            // bnReadDevicePars
            bnReadDevicePars.Location = new Point(83, 64);
            bnReadDevicePars.Name = "bnReadDevicePars";
            bnReadDevicePars.Size = new Size(100, 21);
            bnReadDevicePars.TabIndex = 4;
            bnReadDevicePars.Text = "读取设备参数";
            bnReadDevicePars.UseVisualStyleBackColor = true;
            bnReadDevicePars.Click += new EventHandler(bnReadDevicePars_Click);
            // cmbMotorSpeed
            cmbMotorSpeed.FormattingEnabled = true;
            cmbMotorSpeed.Items.AddRange(new object[] { "10HZ", "15HZ", "20HZ", "25HZ", "30HZ", "40HZ", "50HZ" });
            cmbMotorSpeed.Location = new Point(84, 23);
            cmbMotorSpeed.Name = "cmbMotorSpeed";
            cmbMotorSpeed.Size = new Size(100, 20);
            cmbMotorSpeed.TabIndex = 7;
            cmbMotorSpeed.SelectionChangeCommitted += new EventHandler(cmbMotorSpeed_SelectionChangeCommitted);
            // groupBox9
            groupBox9.Controls.Add(rbLastReco);
            groupBox9.Controls.Add(rbFirstReco);
            groupBox9.Controls.Add(bnReadFilterWavePars);
            groupBox9.Controls.Add(bnWriteFilterWavePars);
            groupBox9.Location = new Point(122, 188);
            groupBox9.Name = "groupBox9";
            groupBox9.Size = new Size(520, 100);
            groupBox9.TabIndex = 6;
            groupBox9.TabStop = false;
            groupBox9.Text = "设备滤波参数";
            // rbLastReco
            rbLastReco.AutoSize = true;
            rbLastReco.Location = new Point(309, 26);
            rbLastReco.Name = "rbLastReco";
            rbLastReco.Size = new Size(iInfoMotorPeriodBit, 16);
            rbLastReco.TabIndex = 5;
            rbLastReco.TabStop = true;
            rbLastReco.Text = "最后一次回波";
            rbLastReco.UseVisualStyleBackColor = true;
            rbLastReco.Click += new EventHandler(rbLastReco_Click);
            // rbFirstReco
            rbFirstReco.AutoSize = true;
            rbFirstReco.Location = new Point(84, 26);
            rbFirstReco.Name = "rbFirstReco";
            rbFirstReco.Size = new Size(83, 16);
            rbFirstReco.TabIndex = 5;
            rbFirstReco.TabStop = true;
            rbFirstReco.Text = "第一次回波";
            rbFirstReco.UseVisualStyleBackColor = true;
            rbFirstReco.Click += new EventHandler(rbFirstReco_Click);
            // bnReadFilterWavePars
            bnReadFilterWavePars.Location = new Point(83, 63);
            bnReadFilterWavePars.Name = "bnReadFilterWavePars";
            bnReadFilterWavePars.Size = new Size(100, 21);
            bnReadFilterWavePars.TabIndex = 4;
            bnReadFilterWavePars.Text = "读取滤波参数";
            bnReadFilterWavePars.UseVisualStyleBackColor = true;
            bnReadFilterWavePars.Click += new EventHandler(bnReadFilterWavePars_Click);
            // bnWriteFilterWavePars
            bnWriteFilterWavePars.Location = new Point(309, 63);
            bnWriteFilterWavePars.Name = "bnWriteFilterWavePars";
            bnWriteFilterWavePars.Size = new Size(100, 21);
            bnWriteFilterWavePars.TabIndex = 4;
            bnWriteFilterWavePars.Text = "配置滤波参数";
            bnWriteFilterWavePars.UseVisualStyleBackColor = true;
            bnWriteFilterWavePars.Click += new EventHandler(bnWriteFilterWavePars_Click);
            // tbMonitor
            tbMonitor.Controls.Add(btLeft);
            tbMonitor.Controls.Add(btDown);
            tbMonitor.Controls.Add(btRight);
            tbMonitor.Controls.Add(btUp);
            tbMonitor.Controls.Add(picMain);
            tbMonitor.Location = new Point(4, 25);
            tbMonitor.Name = "tbMonitor";
            tbMonitor.Size = new Size(1076, 533);
            tbMonitor.TabIndex = 2;
            tbMonitor.Text = "实时监控";
            tbMonitor.UseVisualStyleBackColor = true;
            // btLeft
            btLeft.Location = new Point(14, 301);
            btLeft.Margin = new Padding(2);
            btLeft.Name = "btLeft";
            btLeft.Size = new Size(24, 18);
            btLeft.TabIndex = 5;
            btLeft.Text = "<";
            btLeft.UseVisualStyleBackColor = true;
            btLeft.Click += new EventHandler(btLeft_Click);
            btLeft.MouseEnter += new EventHandler(btLeft_MouseEnter);
            // btDown
            btDown.Location = new Point(489, 386);
            btDown.Margin = new Padding(2);
            btDown.Name = "btDown";
            btDown.Size = new Size(24, 18);
            btDown.TabIndex = 6;
            btDown.Text = "v";
            btDown.UseVisualStyleBackColor = true;
            btDown.Click += new EventHandler(btDown_Click);
            btDown.MouseEnter += new EventHandler(btDown_MouseEnter);
            // btRight
            btRight.Location = new Point(1030, 275);
            btRight.Margin = new Padding(2);
            btRight.Name = "btRight";
            btRight.Size = new Size(39, 18);
            btRight.TabIndex = 4;
            btRight.Text = ">";
            btRight.UseVisualStyleBackColor = true;
            btRight.Click += new EventHandler(btRight_Click);
            btRight.MouseEnter += new EventHandler(btRight_MouseEnter);
            // btUp
            btUp.Location = new Point(467, 7);
            btUp.Margin = new Padding(2);
            btUp.Name = "btUp";
            btUp.Size = new Size(27, 22);
            btUp.TabIndex = 3;
            btUp.Text = "Λ";
            btUp.UseVisualStyleBackColor = true;
            btUp.Click += new EventHandler(btUp_Click);
            btUp.MouseEnter += new EventHandler(btUp_MouseEnter);
            // picMain
            picMain.BackColor = Color.White;
            picMain.Dock = DockStyle.Fill;
            picMain.Location = new Point(0, 0);
            picMain.Margin = new Padding(2);
            picMain.Name = "picMain";
            picMain.Size = new Size(1076, 533);
            picMain.SizeMode = PictureBoxSizeMode.Zoom;
            picMain.TabIndex = 3;
            picMain.TabStop = false;
            picMain.Click += new EventHandler(picMain_Click_1);
            picMain.Paint += new PaintEventHandler(picMain_Paint);
            picMain.MouseDown += new MouseEventHandler(picMain_MouseDown);
            picMain.MouseEnter += new EventHandler(picMain_MouseEnter);
            picMain.MouseMove += new MouseEventHandler(picMain_MouseMove);
            picMain.MouseUp += new MouseEventHandler(picMain_MouseUp);
            picMain.Resize += new EventHandler(picMain_Resize);
            // iMagineListLines
            iMagineListLines.ImageStream = (ImageListStreamer)resources.GetObject("iMagineListLines.ImageStream");
            iMagineListLines.TransparentColor = Color.Transparent;
            iMagineListLines.Images.SetKeyName(0, "红.png");
            iMagineListLines.Images.SetKeyName(1, "绿.png");
            iMagineListLines.Images.SetKeyName(2, "灰.png");
            iMagineListLines.Images.SetKeyName(3, "白.png");
            iMagineListLines.Images.SetKeyName(4, "黑.png");
            iMagineListLines.Images.SetKeyName(5, "橙.png");
            iMagineListLines.Images.SetKeyName(6, "粉.png");
            iMagineListLines.Images.SetKeyName(7, "棕.png");
            iMagineListLines.Images.SetKeyName(8, "蓝.png");
            iMagineListLines.Images.SetKeyName(9, "紫.png");
            // serialPort1
            serialPort1.BaudRate = 115200;
            serialPort1.ReceivedBytesThreshold = 8;
            // timer1
            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);
            // frmMainM
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1284, 742);
            Controls.Add(splitContainer1);
            Controls.Add(statusSystem);
            Controls.Add(tspSystem);
            Controls.Add(panelDevice);
            Controls.Add(mnuSystem);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = mnuSystem;
            Margin = new Padding(2);
            Name = "frmMainM";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "测量型激光雷达帮助软件";
            WindowState = FormWindowState.Maximized;
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
            Load += new EventHandler(Form1_Load);
            mnuSystem.ResumeLayout(false);
            mnuSystem.PerformLayout();
            panelDevice.ResumeLayout(false);
            panelDevice.PerformLayout();
            ((ISupportInitialize)pbDevice).EndInit();
            ((ISupportInitialize)pictDevice).EndInit();
            tspSystem.ResumeLayout(false);
            tspSystem.PerformLayout();
            statusSystem.ResumeLayout(false);
            statusSystem.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            gbCommunicationMode.ResumeLayout(false);
            gbCommunicationMode.PerformLayout();
            tabControl1.ResumeLayout(false);
            tpEthernet.ResumeLayout(false);
            tpEthernet.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            tpParameters.ResumeLayout(false);
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            groupBox9.ResumeLayout(false);
            groupBox9.PerformLayout();
            tbMonitor.ResumeLayout(false);
            ((ISupportInitialize)picMain).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
