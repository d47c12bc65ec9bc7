/*
 * Drives the main window of a laser-scanner configuration tool. It holds the project data in ps,
 * the communication flags, and the drawing state for picMain. The constructor stores the model
 * number and applies its geometry. Form1_Load then sets up user data, the tools, a colour palette
 * and the configuration view. Serial-port plug and unplug broadcasts come in through WndProc, and
 * the progress dialog's close handler turns the bUsbOut, bCancel, bOverTime and bDone flags into a
 * result text and a new iCommunictionMode, which both paths and NewProject share. Project data and
 * the admin user are saved to disk with BinaryFormatter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Collections;
using System.IO.Ports;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Imaging;
using System.Management;
using System.Data.SqlClient;
using Microsoft.Reporting.WinForms;


namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        private int[] Intensity1;
        private int[] AvgIntensity;

        //设备状态信息，包括设备工作状态和工作中故障状态
        private const int iInfoWinStausBit = 0;
        //设备类型
        private const int iInfoDevTypeBit = 40;
        //分辨率
        private const int iInfoDaResBit = 72;
        //采样次数
        private const int iInfoSampleCountBit = 76;
        //软件发行版本号及日期
        private const int iInfoSoftVerBit = 78;      
        //硬件版本号
        private const int iInfoHardVerBit = 82;
        //设备是否支持接收光强信息
        private const int iInfoIsSupportIntenBit = 86;
        //设备是否支持定时发送数据信息
        private const int iInfoSendStatusBit = 87;
        private const int iInfoRecvStatusBit = 91;

        //电机的运行周期
        private const int iInfoMotorPeriodBit = 95;
        private const int iInfoCaptureTime = 99;
        private Draretra.Draretra_LM_Driver lsRadarDriver;
        private UdpClient udpClient;     
        private IPAddress RadarIP;
        private IPEndPoint RadarEndPoint;
        private bool bBreak = false;
        //当前位置
        public PointF pNext = new PointF();
        public Int32 iNext = 0;
        private PointF pNow = new PointF();
        //定义通信方式，此处用于控制软件中串口信息的发送，有两种选择，串口和网口
        public int iCommunicationSelection = 0; 
        // udp端口
        public int UdpPort;
        // tcp端口
        public int TcpPort;
        private int DistCalibratePars = 0;
        private int AnglCalibratePars = 0;
        private int DistanceDirection = 0;
        private int AngleDirection = 0;
        private int DistanceSteps = 0;
        private int AngleSteps = 0;
        private int SampleCount = 0;
        private int EchoData = 0;
        private StringBuilder DistanceInfo;
        private StringBuilder EchoInfo;
        private StringBuilder EchoInfo1003;
        /// <summary>
        /// Runs when the progress dialog closes and checks the flags in a fixed order. An unplugged
        /// USB port beats a cancel, a cancel beats a timeout, and closing before bDone is set
        /// counts as a cancel. When bDone is set and no other flag is, only InitTools runs.
        /// </summary>
        private void myProcessBar_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A USB removal drops the link fully: mode 0 and the serial port closed. Its message
            // goes into strContent, not strTranslateResult.
            if (bUsbOut)
            {
                iCommunictionMode = 0;
                serialPort1.Close();
                strContent = "USB串口已拔出";
            }
            else if (bCancel)
            {
                // The result texts show that mode 3 is a configuration write and modes 4 and 8 are
                // reads. Any other mode leaves strTranslateResult as it was. A cancel then sets
                // mode 2, while the failure branches set 0.
                if (iCommunictionMode == 3)
                {
                    strTranslateResult = "传输配置到扫描仪已取消！";
                }
                else if (iCommunictionMode == 4 || iCommunictionMode == 8)
                {
                    strTranslateResult = "读取扫描仪配置已取消！";
                }
                iCommunictionMode = 2;

            }
            else if (bOverTime)
            {
                // A timeout sets mode 0, the same as a lost USB port, with a generic communication
                // error text.
                strTranslateResult = "通信异常！";
                iCommunictionMode = 0;
            }//读状态过程中点
            else if (!bDone)
            {
                bCancel = true;
                if (iCommunictionMode == 3)
                {
                    strTranslateResult = "传输配置到设备已取消！";
                }
                else if (iCommunictionMode == 4 || iCommunictionMode == 8)
                {
                    strTranslateResult = "读取设备配置已取消！";
                }
                iCommunictionMode = 2;

            }
            // InitTools runs on every path, including a finished transfer, and only after
            // iCommunictionMode has its new value.
            InitTools();   
        }

        public int iVersion = 0;
        public bool bCancel = false;
        public string strContent = "";
        public string strTranslateResult = "";
        public int iProgressValue = 0;
        public bool bDone = false;
        public bool bShow = false;        
        public object obSyn = new object();
        public bool bReadAdcDone = false;
        
        bool bSaved = true;
        bool bCommunicating = false;
        bool bClosed = false;
        
        //以下变量声明，用以初始化设备的恢复图片和输入框信息
        public const int WM_DEVICE_CHANGE = 0x0219;  //设备改变     
        public const int DBT_DEVICEARRIVAL = 0x8000;  //设备插入  
        public const int DBT_DEVICE_REMOVE_COMPLETE = 0x8004;  //设备移除   
        public const uint DBT_DEVTYP_PORT = 0x00000003; // 串口
        /// <summary>
        /// Display texts for the device panel, each already carrying its label prefix.
        /// </summary>
        private string strCurDevName = "设备名称：KLM测量型激光雷达";
        private string strCurDevType = "设备类型：RALTAVEL-1227DE";
        private string strCurDevDescription = "设备描述：实现半径12米@10％反射率、角度270°二维区域扫描";
        private byte[] bsnd = new byte[1086];
        /// <summary>
        /// INI file in the application folder; the path is built once from Application.StartupPath
        /// when the form is created.
        /// </summary>
        private string strProjectFile = Application.StartupPath + "\\CurrentProject.ini";
        float iCenterX = 0;
        float iCenterY = 0;
        PointF pCurrentSelectPoint;
        int iCurrentSelectPointId = 0;
        int iLeft = 0;
        int iRight = 0;
        public int iToolType = -1;//-1 tran;0 line;1 rectangle;2 ellipse;3 Arc;4 sel
        /// <summary>
        /// Field outlines hold Program.iPointCount points each, while the scan buffers below use
        /// Program.iPointCountM.
        /// </summary>
        public PointF[] pAlarmField = new PointF[Program.iPointCount];
        PointF[] pAlarmAll = new PointF[Program.iPointCount];
        public int iFieldSelected = 0;
        public PointF[] pProtectField = new PointF[Program.iPointCount];
        public PointF[] pProtectAll = new PointF[Program.iPointCount];
        public PointF[] pProtectZone3 = new PointF[Program.iPointCount];
        public PointF[] pProtectZone3All = new PointF[Program.iPointCount];
        private PointF pStart = PointF.Empty;
        private int iNoStart = 0;
        private PointF pEnd = PointF.Empty;
        private int iNoEnd = 0;
        private PointF pPieStart = Point.Empty;
        private PointF pPieEnd = Point.Empty;
        private int iRadiusTmp = 0;
        private string RadarSerialPortName = "";
        private PointF pMoveStart = PointF.Empty;
        private int iRotateAngle = 0;
        public bool bPointsEdited = false;
        private RectangleF recSelected = new Rectangle();
        private PointF pSelRectLeft = PointF.Empty;
        private PointF[] ptsReal = new PointF[Program.iPointCountM];
        private PointF[] ptsScan = new PointF[Program.iPointCountM];


        private Int32[] Intensity = new Int32[Program.iPointCountM];

        bool bRealTimeRecho = true;
        int[] iRecvScanDataLast = new int[Program.iPointCountM];
        int[] iRecvScanData = new int[Program.iPointCountM];
        int[] iRecvScanDataTotal = new int[Program.iPointCountM];
        int[] iRecvScanDataAvg = new int[Program.iPointCountM];
        PointF[] ptsScanScreen = new PointF[Program.iPointCountM];

        int[] iRecvScanData1003 = new int[Program.iPointCountM];
        Int32[] Intensity1003 = new Int32[Program.iPointCountM];

        /// <summary>
        /// Palette filled in Form1_Load. Six segments of 44 colours overlap at their ends and fill
        /// indices 0 to 258, so entries 259 to 269 stay Color.Empty.
        /// </summary>
        Color[] cls = new Color[270];
        /// <summary>
        /// Seven anchor colours, red through purple, between which the palette is interpolated.
        /// </summary>
        Color[] clsNodes = new Color[7];
        Color clStart = Color.Purple, clEnd = Color.DarkRed;
        public bool bUsbOut = false;
        public bool bOverTime = false;
        int iSendCount = 0;
        int iTimesToBreak = 0;
        int iCount = 0;
        byte[] bDeviceInfo = new byte[128];
        int iSendBytesCount = 0;
        int iReceiveBytesCount = 0;
        public ArrayList alSelected = new ArrayList();
        ArrayList alCopied = new ArrayList();
        public ProjectSerialize ps = new ProjectSerialize();
        ProjectSerialize psOpenFile = new ProjectSerialize();
        ProjectSerialize psImportBoundary = new ProjectSerialize();
        ProjectSerialize psScan = new ProjectSerialize();

        int RadarInfoPort = 30718;

        double dAngel = 0;
        double dScale = 40;

        #region Windows那些乱七八糟的东西

        /// <summary>
        /// Win32 INI file calls. GetPrivateProfileString copies at most size characters into
        /// retval, so the StringBuilder passed in must have at least that capacity.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filepath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retval, int size, string filePath);

        #endregion

        string strfile = "";


        #region 新加载方式数据保存
        /// <summary>
        /// Serialises the whole project ps to strf, replacing any existing file, and marks the
        /// project saved. An empty path does nothing and leaves bSaved as it was. There is no catch
        /// here, so I/O and serialisation exceptions reach the caller with bSaved unchanged.
        /// </summary>
        private void SaveToFile(string strf)
        {
            if (strf != "")
            {
                FileStream sFile = new FileStream(strf, FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter bffile = new BinaryFormatter();
                bffile.Serialize(sFile, ps);
                sFile.Close();
                // bSaved is set only after Serialize has returned and the stream is closed.
                bSaved = true;
            }
        }

        public ArrayList alEdit1 = new ArrayList();
        public ArrayList alEdit2 = new ArrayList();
        public ArrayList alEdit3 = new ArrayList();
        public ArrayList alEdit4 = new ArrayList();
        public ArrayList alEdit5 = new ArrayList();
        public ArrayList alEdit6 = new ArrayList();
        public ArrayList alEdit7 = new ArrayList();
        public ArrayList alEdit8 = new ArrayList();
        public ArrayList alEdit9 = new ArrayList();
        public ArrayList alEdit10 = new ArrayList();
        public ArrayList alEdit11 = new ArrayList();
        public ArrayList alEdit12 = new ArrayList();
        public ArrayList alEdit13 = new ArrayList();
        public ArrayList alEdit14 = new ArrayList();
        public ArrayList alEdit15 = new ArrayList();
        public ArrayList alEdit16 = new ArrayList();
        public int iCurrentStep1 = 0;
        public int iCurrentStep2 = 0;
        public int iCurrentStep3 = 0;
        public int iCurrentStep4 = 0;
        public int iCurrentStep5 = 0;
        public int iCurrentStep6 = 0;
        public int iCurrentStep7 = 0;
        public int iCurrentStep8 = 0;
        public int iCurrentStep9 = 0;
        public int iCurrentStep10 = 0;
        public int iCurrentStep11 = 0;
        public int iCurrentStep12 = 0;
        public int iCurrentStep13 = 0;
        public int iCurrentStep14 = 0;
        public int iCurrentStep15 = 0;
        public int iCurrentStep16 = 0;
        public int iCurrentFieldSet = 0;
        public int iCurrentMachineActiveFieldSet = 0;
        public FieldSet fsCurrent = new FieldSet();
        bool bMovePoint = false;
        public byte[] CurrentIP = new byte[4];
        public byte[] CurrentSubNet = new byte[4];
        public byte[] DefaultNetGate = new byte[4];
        private string ModelNumber = "";
        private string SN = "";
        private string MCUVersion = "";
        private string BottomFPGAVersion = "";
        private string MeasureFPGAVersion = "";
        private string DirtyVersion = "";
        private string HardWareVersion = "";
        private string SystemStatus = "";
        private string MCUStatus = "";
        private string BottomFPGAStatus = "";
        private string MeasureStatus = "";
        private string DirtyStatus = "";

        
        private int CurMotorSpeed = 0;

        private int EepromAddress = 0;
        private int EepromDataLenth = 0;
        private byte[] EepromDatas = null;

        int StartAngleIndex = 0;

        bool bDHCP = false;
        bool bIpChanged = false;
        bool bIpConfiged = false;
        bool bConnectQuery = false;
        bool bIpRecovered = false;
        string[] sIpAdrToChange = new string[1] { "192.168.0.9" };
        string[] sIpSubMaskToChange = new string[1] { "255.255.255.0" };
        string[] sIpGateWayToChange = new string[1] { "192.168.0.1" };
        string[] sIpAdrOri;
        string[] sIpSubMaskOri;
        string[] sIpGateWayOri;
        object oSyn = new object();

        public Adminuser aduser = new Adminuser();
       
        //将管理员数据写入文件
        public bool Savefile()
        {
            try
            {
                FileStream sFile = new FileStream(System.Windows.Forms.Application.StartupPath + "\\cfg.bin", FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter bffile = new BinaryFormatter();
                bffile.Serialize(sFile, aduser);
                sFile.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("数据保存错误！");
                return false;
            }
        }
        //读取管理员信息
        public bool loadfromfile()
        {
            // Reads cfg.bin from the application folder into aduser. A zero-length file is
            // accepted: it returns true and leaves aduser as it was. A missing or unreadable file,
            // or one that does not hold an Adminuser, shows an error and returns false.
            try
            {
                FileStream sfile = new FileStream(Application.StartupPath + "\\cfg.bin", FileMode.Open, FileAccess.Read, FileShare.Read);
                if (sfile.Length > 0)
                {
                    BinaryFormatter bffile = new BinaryFormatter();
                    aduser = (Adminuser)bffile.Deserialize(sfile);
                }
                sfile.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("数据读取错误！");
                return false;
            }

        }         
        #endregion
         
        #region myDelegate

        public delegate bool DelegateWithReturnValue();
        public delegate void DelegateWithoutParameter();
        public DelegateWithReturnValue myDelegateWithReturnValue;
        public DelegateWithoutParameter myDelegateWithoutParameter;
        public Thread threadReceiveAndSend;
        #endregion

        /// <summary>
        /// Shared communication state. The close handler's texts show 3 for a configuration write
        /// and 4 or 8 for reads; 0 is set after a lost USB port or a timeout, and 2 after a cancel.
        /// </summary>
        public int iCommunictionMode = 0;
        public int iCommunictionModeUdp = 0;

        #region 以下为网络相关信息

        private int iCoordinateMode = 0;//0 m;1 pixel
        private int iScanDrawMode = 0;//0 scanlines;1 contour

        #endregion

        #region 以下为tcp连接相关信息   
        TcpFrameStruct tcpFrame;

        TcpClient tcpClient;
        Socket TcpSocket;
        NetworkStream netStreamReadAndWrite ;
        IPAddress ipAddress;
        IPEndPoint ipEndPoint;
       
        #endregion
        #region 以下为Udp连接相关信息

        IPEndPoint ipReceiveEndPoint = new IPEndPoint(IPAddress.Any, 0);
        #endregion 

        #region tcp相关线程变量
        Thread threadForTcpReadAndWrite;
        #endregion

        #region 左右两侧工作区域的信息
        int UpLine = 0;
        int BottomLine = 0;
        int LeftLine = 0;
        int RightLine = 0;
        #endregion

        #region 界面控件
        private System.ComponentModel.IContainer components = null;
        private MenuStrip mnuSystem;
        private ToolStripMenuItem tsmFile;
        private ToolStripMenuItem tsmNet;
        private ToolStripMenuItem tsmView;
        private ToolStripMenuItem tsnmHelp;
        private Panel panelDevice;
        private PictureBox pictDevice;
        private ToolStrip tspSystem;
        private ToolStripMenuItem tsmImport;
        private ToolStripMenuItem tsmExport;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmOpen;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private ToolStripMenuItem tsmIpConfigure;
        private ToolStripMenuItem tsmInformation;
        private ToolStripMenuItem tsmTreeView;
        private ToolStripMenuItem tsmStatus;
        private ToolStripButton tsbClose;
        private ToolStripSeparator toolStripSplitButton1;
        private ToolStripButton tsbInfor;
        private ToolStripButton tsbTreeview;
        private ToolStripButton tsbStatus;
        private ToolStripSeparator toolStripSeparator5;
        private StatusStrip statusSystem;
        private ToolStripStatusLabel tslConnection;
        private SplitContainer splitContainer1;
        private ImageList imageList1;
        private Button btDown;
        private Button btLeft;
        private Button btRight;
        private Button btUp;
        private SerialPort serialPort1;
        private System.Windows.Forms.Timer timer1;
        private ToolStripMenuItem tsmNew;
        private ToolStripButton tsbConnect;
        private ToolStripButton tsbDisconnect;
        private PictureBox pbDevice;
        private Label lbDeviceType;
        private Label lbDeviceName;
        private ToolStripMenuItem tsmPreview;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem tsmIpConfigureUdp;
        private ToolStripMenuItem tsmResolutionUdp;
        private ToolStripMenuItem tsmReadDirty;
        private ToolStripMenuItem tsmCalibrateDirty;
        private System.Windows.Forms.Timer timer4;
        private ImageList iMagineListLines;
        private ToolStripButton btnUdpConnect;
        public PictureBox picMain;
        private ToolStripButton tsbShowAll;
        private ToolStripButton tsbZoomout;
        private ToolStripButton tsbZoomin;
        private ToolStripButton tsbMove;
        private ToolStripButton tsbSetting;
        private ToolStripButton tspScanContour;
        private ToolStripButton tspClearScan;
        private GroupBox gbCommunicationMode;
        private RadioButton rbSerialPort;
        private RadioButton rbEthernet;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripStatusLabel tslCoordinates;
        private ToolStripButton tsbCoordinateMode;
        private ToolStripButton tsbScanDrawMode;
        private ToolStripMenuItem tsmResolution;
        private ToolStripButton tsbChangeAngleRes;
        private ToolStripButton tsbChangeAngleResUdp;
        private ToolStripTextBox tstbTest;
        private Label lbDeviceDescription;
        private ToolStripStatusLabel tsslRecoIntensity;
        private TabControl tabControl1;
        private TabPage tpEthernet;
        private TabPage tbMonitor;
        private TabPage tpParameters;
        private Label label11;
        private Label label10;
        private GroupBox groupBox4;
        private TextBox tbGate4;
        private Label label1;
        private TextBox tbGate3;
        private Label label8;
        private TextBox tbGate2;
        private Label label9;
        private TextBox tbGate1;
        private GroupBox groupBox2;
        private TextBox tbSubNetMask4;
        private Label label5;
        private TextBox tbSubNetMask3;
        private Label label6;
        private TextBox tbSubNetMask2;
        private Label label7;
        private TextBox tbSubNetMask1;
        private Button bnReadNetConfiguration;
        private Button bnNetConfigure;
        private TextBox tbTcpPort;
        private TextBox tbUdpPort;
        private GroupBox groupBox3;
        private TextBox tbIP4;
        private Label label4;
        private TextBox tbIP3;
        private Label label3;
        private TextBox tbIP2;
        private Label label2;
        private TextBox tbIP1;
        private Button bnWriteFilterWavePars;
        private Button bnReadFilterWavePars;
        private Button bnWriteDevicePars;
        private Button bnReadDevicePars;
        private BindingSource bindingSource1;
        private TreeView treeView1;
        private GroupBox groupBox9;
        private RadioButton rbLastReco;
        private RadioButton rbFirstReco;
        private TreeView ConfigTreeView;
        private ComboBox cmbAngleResolution;
        private ComboBox cmbMotorSpeed;
        private Label label39;
        private Label label38;
        private GroupBox groupBox7;
        private ToolStripMenuItem startPopWindow;
        private ToolStripMenuItem changeDeviceType;
        #endregion

        #region 串口插拔消息处理
        /// <summary>
        /// Watches device-change broadcasts for serial ports. Removing the port named in
        /// RadarSerialPortName stops both timers, closes the port and warns the user; removing any
        /// other port is ignored. Any arriving port only re-targets serialPort1 without opening it.
        /// base.WndProc runs for every message, handled or not.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICE_CHANGE)
            {
                switch (m.WParam.ToInt32())
                {
                    case DBT_DEVICE_REMOVE_COMPLETE:
                        // The header is read from LParam, and the name is compared only when the
                        // broadcast is of port type.
                        DEV_BROADCAST_HDR hdrRemoved = Marshal.PtrToStructure<DEV_BROADCAST_HDR>(m.LParam);
                        if (hdrRemoved.dbch_devicetype == DBT_DEVTYP_PORT && hdrRemoved.dbcp_name == RadarSerialPortName)
                        {
                            // Mode 0 and bUsbOut are set before InitTools runs, and a later close
                            // of the progress dialog takes its USB branch because of bUsbOut.
                            iCommunictionMode = 0;
                            bUsbOut = true;
                            // Clearing the name means a second removal broadcast for the same port
                            // no longer matches.
                            RadarSerialPortName = "";
                            timer1.Enabled = false;
                            timer4.Enabled = false;
                            if (serialPort1.IsOpen)
                            {
                                serialPort1.Close();
                            }
                            InitTools();
                            MessageBox.Show("设备通讯插头被拔出！");
                        }
                        break;
                    case DBT_DEVICEARRIVAL:
                        DEV_BROADCAST_HDR hdrArrived = Marshal.PtrToStructure<DEV_BROADCAST_HDR>(m.LParam);
                        if (hdrArrived.dbch_devicetype == DBT_DEVTYP_PORT)
                        {
                            // The port name is a UTF-16 string starting right after the fixed part
                            // of the broadcast structure, so its address is LParam plus the size
                            // of DEV_BROADCAST_PORT_Fixed.
                            string strPortName = Marshal.PtrToStringUni(new IntPtr(m.LParam.ToInt64() + Marshal.SizeOf(typeof(DEV_BROADCAST_PORT_Fixed))));
                            // SerialPort does not allow PortName to change while the port is open,
                            // so it is closed first.
                            if (serialPort1.IsOpen)
                            {
                                serialPort1.Close();
                            }
                            // Whichever port arrives becomes the target, even if it is not the
                            // device's port; RadarSerialPortName is not updated here.
                            serialPort1.PortName = strPortName;
                        }
                        break;
                }
            }
            base.WndProc(ref m);
        }
        #endregion

        #region 重置原点
        /// <summary>  
        /// 方法        重置图形化界面坐标系的方法
        /// </summary>  
        /// <returns> 
        ///           void
        /// </returns> 
        private void ResetZeroPoint()
        {
            // Places the pixel origin inside picMain according to iRotateAngle, with a 200 pixel
            // margin in the vertical cases and 400 in the horizontal ones. Integer halving is
            // used. Example: a 1000 x 700 picture gives (500, 500) at angle 0 and (400, 350) at
            // 90. Any other angle leaves iCenterX and iCenterY as they were.
            switch(iRotateAngle)
            {
                //右侧朝上（正北）
                case 0:
                    iCenterX = picMain.Width / 2;
                    iCenterY = picMain.Height - 200;
                    break;
                //右侧朝左（正西）
                case -90:
                    iCenterX = picMain.Width - 400;
                    iCenterY = picMain.Height / 2;
                    break;
                //右侧朝下（正南）
                case  180:
                    iCenterX = picMain.Width / 2;
                    iCenterY = 200;
                    break;
                //右侧朝右（正东）
                case 90:
                    iCenterX = 400;
                    iCenterY = picMain.Height / 2;
                    break;
                default:
                    break;
            }
            
           
        }
        #endregion

        /// <summary>
        /// The designer controls are built first. The model number is then stored in ps and passed
        /// to SetModelGeometry, so ps carries it before Form1_Load reads ps.
        /// </summary>
        public frmMainM(string pModelNumber)
        {
            InitializeComponent();
            ps.ModelNumber = pModelNumber;
            
            //set different parameters according to differnet models which are distinctive from each other in measureing distance
            SetModelGeometry(ps.ModelNumber);
            

        }

        #region frmMain加载前一系列初始化
        /// <summary>
        /// Startup order is user data, the wheel handler on picMain, tool states, the colour
        /// palette, the tab selection, then GetConfiguration filling the view from ps. Any
        /// exception only shows its message: the steps after the failing one are skipped and the
        /// form still opens.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                InitialUserData();
                picMain.MouseWheel += new MouseEventHandler(picMain_MouseWheel);
                InitTools();
                iVersion = 0;
                int iStartR = 0;
                int iStartG = 0;
                int iStartB = 0;
                int iEndR = 0;
                int iEndG = 0;
                int iEndB = 0;
                float fDiffR = 0;
                float fDiffG = 0;
                float fDiffB = 0;
                // Each of the 6 segments uses 43 steps; running iStep from 0 to 43 inclusive gives
                // 44 colours per segment.
                int iSteps = 43;
                int iR = 0;
                int iG = 0;
                int iB = 0;
                clsNodes[0] = Color.Red;
                clsNodes[1] = Color.Orange;
                clsNodes[2] = Color.Yellow;
                clsNodes[3] = Color.Green;
                clsNodes[4] = Color.Blue;
                clsNodes[5] = Color.Indigo;
                clsNodes[6] = Color.Purple;
                //在相邻颜色节点之间线性插值生成色带
                for (int iNode = 0; iNode < 6; iNode++)
                {
                    iStartR = clsNodes[iNode].R;
                    iStartG = clsNodes[iNode].G;
                    iStartB = clsNodes[iNode].B;
                    iEndR = clsNodes[iNode + 1].R;
                    iEndG = clsNodes[iNode + 1].G;
                    iEndB = clsNodes[iNode + 1].B;
                    fDiffR = iEndR - iStartR;
                    fDiffG = iEndG - iStartG;
                    fDiffB = iEndB - iStartB;
                    for (int iStep = 0; iStep <= iSteps; iStep++)
                    {
                        // Example from red (255,0,0) to orange (255,165,0): fDiffG is 165, so step
                        // 1 gives G = (int)(165 / 43 * 1) = 3. The cast truncates toward zero,
                        // which keeps each value at or nearer the segment's start colour.
                        iR = iStartR + (int)(fDiffR / iSteps * iStep);
                        iG = iStartG + (int)(fDiffG / iSteps * iStep);
                        iB = iStartB + (int)(fDiffB / iSteps * iStep);
                        // The index is iNode * 43 + iStep, so a segment's last step and the next
                        // segment's first step share an index. The next segment overwrites it with
                        // its exact start colour. The highest index written is 5 * 43 + 43 = 258.
                        cls[iNode * iSteps + iStep] = Color.FromArgb(iR, iG, iB);
                    }
                }
                tabControl1.SelectedIndex = 2;
                GetConfiguration(ps);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Zooms by changing the real grid width ps.iGridWidthReal. Wheel up doubles it, capped at
        /// 10000. Wheel down halves it, rounds down to a multiple of 5 and keeps it at least 5.
        /// Example: 25 gives 12, then 10; 5 gives 2, then 0, and is clamped back to 5. A zero Delta
        /// changes nothing but still resets the origin and repaints.
        /// </summary>
        private void picMain_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                ps.iGridWidthReal *= 2;
                if (ps.iGridWidthReal > 10000)
                    ps.iGridWidthReal = 10000;
            }
            else if (e.Delta < 0)
            {
                ps.iGridWidthReal /= 2;
                // Integer division by 5, then multiplication by 5, drops the remainder. Example:
                // 35 halves to 17, which becomes 15.
                ps.iGridWidthReal = ps.iGridWidthReal / 5 * 5;
                if (ps.iGridWidthReal < 5)
                    ps.iGridWidthReal = 5;
            }
            // The origin is recomputed from the current picture size and rotation before the
            // repaint.
            ResetZeroPoint();
            picMain.Invalidate();
        }
        #endregion

        #region 用于从硬盘中新建项目用的方法
        /// <summary>
        /// Starts a fresh project: deletes Project.bin, makes it the current file name, resets user
        /// data and ps, then rebuilds the views and configuration. The relative name resolves
        /// against the process working directory, not Application.StartupPath as cfg.bin does. Any
        /// exception shows one generic error and leaves the remaining steps undone.
        /// </summary>
        private void NewProject()
        {
            try
            {
                if (File.Exists("Project.bin"))
                {
                    File.Delete("Project.bin");
                }
                strfile = "Project.bin";
                // The communication mode and the model are saved before the reset and restored
                // afterwards, so a new project keeps both.
                int iCommunictionModeTmp = iCommunictionMode;
                string model = ps.ModelNumber;
                // InitialUserData runs while ps still holds the old project; ps is replaced only
                // afterwards.
                InitialUserData();
                ps = new ProjectSerialize();
                ps.ModelNumber = model;
                AllViewWindowsRefresh();
                // The mode is put back only after InitialUserData and AllViewWindowsRefresh have
                // run, so GetConfiguration and InitTools see the mode from before the reset.
                iCommunictionMode = iCommunictionModeTmp;
                GetConfiguration(ps);
                InitTools();  
            }
            catch (Exception)
            {
                MessageBox.Show("新建项目数据错误！");
            }
        }
        #endregion      
        
    }
}
