/*
 * Main form of the RALTAVEL program, holding its shared state and handling form start-up, new and
 * opened projects, mouse-wheel zoom on two views, field-set thumbnails and the show/hide toggles.
 * Form load fills the per-angle list view and a gradient color table, then reads configuration and
 * tools. NewProject and LoadProject replace the current ProjectSerialize ps, reset the user data
 * and then call GetConfiguration and InitTools, in that order. Wheel zoom on picMain saves edits,
 * rescales ps.iGridWidthReal and rebuilds the screen points. A line still being drawn stays fixed
 * in physical coordinates while the scale changes. Thumbnail clicks also save before switching the
 * current field set.
 */
namespace RALTAVEL
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Net.Sockets;

	public partial class frmMain : System.Windows.Forms.Form
	{
		FieldSet fsc1 = new FieldSet();
		FieldSet fsc2 = new FieldSet();
		FieldSet fsc3 = new FieldSet();
		FieldSet fsc4 = new FieldSet();
		FieldSet fsc5 = new FieldSet();
		FieldSet fsc6 = new FieldSet();
		FieldSet fsc7 = new FieldSet();
		FieldSet fsc8 = new FieldSet();
		FieldSet fsc9 = new FieldSet();
		FieldSet fsc10 = new FieldSet();
		FieldSet fsc11 = new FieldSet();
		FieldSet fsc12 = new FieldSet();
		FieldSet fsc13 = new FieldSet();
		FieldSet fsc14 = new FieldSet();
		FieldSet fsc15 = new FieldSet();
		FieldSet fsc16 = new FieldSet();
		int[] iValR = new int[1058];
		bool bHaveRead = false;
		public bool bCancel = false;
		frmProgress myProcessBar = null;
		IncreaseHandle myIncrease = null;
		ChangeTitleHandle myChange = null;
		string strTitle = "";
		public string strContent = "";
		public string strTranslateResult = "";
		int iProgressValue = 0;
		public bool bDone = false;
		public bool bShow = false;
		public object obSyn = new object();
		public bool bReadAdcDone = false;
	
		int iCenterXD = 0;
		int iCenterYD = 0;
		private string strUser = "操作员";
		private string strPwd="";
		bool bSaved = true;

		public const int yLINE=2;
		 
		public int iToolType = -1;
		/// <summary>
		/// These arrays are sized from Program.iPointCount when the form is constructed. Field
		/// initializers run before any constructor body, so the recount in frmMain(string) does not
		/// resize them.
		/// </summary>
		public PointF[] pAlarmField = new PointF[Program.iPointCount];
		private PointF[] pAlarmAll = new PointF[Program.iPointCount];	
		public int iFieldSelected =0;
		public PointF[] pProtectField = new PointF[Program.iPointCount];      
		public PointF[] pProtectAll = new PointF[Program.iPointCount];	
		public PointF[] pProtectZone3 = new PointF[Program.iPointCount];
		public PointF[] pProtectZone3All = new PointF[Program.iPointCount];	
		PointF pStart = PointF.Empty;
		int  iNoStart =0;
		PointF pEnd = PointF.Empty;
		int   iNoEnd =0;
		PointF pPieStart = Point.Empty;	
		PointF pPieEnd = Point.Empty;
		int iRadiusTmp =0;
		PointF pMoveStart = PointF.Empty;
		int  iRotateAngle =0;



		public bool bPointsEdited=false;
		private float iCenterX =0f;
		private float iCenterY =0f;
		private RectangleF recSelected = new Rectangle(0,0,0,0);
		private RectangleF SelectedProtectZoneRect = new RectangleF(0,0,0,0);
        private int SelectedHandRailsCount = 0;
		private PointF pSelRectLeft =PointF.Empty;

		PointF pCurrentSelectPoint = PointF.Empty;
		int iCurrentSelectPointId =0;	
		int  iLeft = 0; 
		int  iRight =0; 
		bool bFirstMove=true;

		PointF[] ptsReal = new PointF[Program.iPointCount];
		PointF[]	ptsScan = new PointF[Program.iPointCount];	
		PointF[]ptsScanM = new PointF[Program.iPointCountM];
		bool bProtect1Shade = false;
		bool bProtect2Shade = false;
		bool bProtect3Shade = false;
		bool bOSSDerr =false;
		bool bCommunicating = false;
		bool bConfig = false;
		bool bEDMerr = false;
		bool bSystemErr = false;
		bool bDirty =false;
		bool bReset =false;

		public bool bUsbOut=false;
		public bool bOverTime = false;
		
		int iShowNumber =0;

		int UpLine =0;
		int BottomLine =0;
		int LeftLine =0 ;
		int RightLine =0 ;

		int UpLineD =0;
		int BottomLineD =0;
		int LeftLineD =0;
		int RightLineD =0;
		int iSendCount = 0;
		int iTimesToBreak = 0;
		/// <summary>
		/// Built from Application.StartupPath, so this path does not depend on the working
		/// directory, unlike the relative "Project.bin" used by NewProject.
		/// </summary>
		string strProjectFile = Application.StartupPath+"\\CurrentProject.ini";
		string strDeviceName ="Dratavex200";
		string strCurDevName = "设备名称：KLM型激光雷达";
		string strCurDevType = "";
		string strCurDevDescription = "";
		byte[] bsnd = new byte[4800];
		int iCount = 0;
		public int iCommunicationSelection = 0;		
		public byte[] CurrentIP = new byte[4];
		public byte[] CurrentSubNet = new byte[4];
		public byte[] DefaultNetGate = new byte[4];	
		int iReceiveBytesCount = 0;
		int iSendBytesCount = 10;
		int EepromAddress=0;
		int EepromDataLenth =0;
		byte[] EepromDatas = null;
		string ModelNumber ="";
		string SN ="";
		string MCUVersion ="";
		string BottomFPGAVersion ="";
		string MeasureFPGAVersion ="";
		string DirtyVersion="";
		string HardWareVersion ="";
		string SystemStatus ="";
		string MCUStatus ="";
		string BottomFPGAStatus ="";
		string MeasureStatus ="";
		string DirtyStatus ="";
	
		int CurMotorSpeed =0;
		public int MotorSpeedPar =0;
		public double AngleResolutionPar =0;
		int StartAngleIndex =0;
		TcpFrameStruct tcpFrame = new TcpFrameStruct();
		bool bBreak = true;
		int[] Intensity = new int[30000];
		int[] iRecvScanData = new int[30000];
		int[] ScanPolarDistances = new int[2301];
		int[] iRecvScanDataTotal = new int[Program.iPointCount];
		int[] iRecvScanDataAvg = new int[Program.iPointCount];

		/// <summary>
		/// Gradient table filled in Form1_Load: six segments of 44 entries that overlap by one, so
		/// indices 0 to 258 are set and the rest stay Color.Empty.
		/// </summary>
		Color[] cls = new Color[270];
		/// <summary>
		/// Anchor colors for the gradient in cls. Each consecutive pair bounds one segment.
		/// </summary>
		Color[] clsNodes = new Color[7];	
		Color clStart = Color.Purple;
		Color clEnd = Color.DarkRed;
		
		
		bool BeingScanning = false;

		public int[] iADCBase = new int[10];
		public int[] iADC = new int[10];	

		public ArrayList alSelected = new ArrayList();
		ArrayList alCopied  =new ArrayList();
	
		/// <summary>
		/// The open project, which the editors and zoom read and write. LoadProject checks
		/// psOpenFile first and assigns it here only after that check passes.
		/// </summary>
		public ProjectSerialize ps = new ProjectSerialize();
		ProjectSerialize psOpenFile = new ProjectSerialize();
		ProjectSerialize psImportBoundary = new ProjectSerialize();
		/// <summary>
		/// Separate settings whose iGridWidthReal sets the grid scale of picMainD, zoomed on its
		/// own by picScan_MouseWheel.
		/// </summary>
		ProjectSerialize psD = new ProjectSerialize();
		ProjectSerialize psUpdate = new ProjectSerialize();
	
		double dAngel=0;
		double dScale =40;
		double dScaleD =40;
		string strfile="";

		private System.ComponentModel.IContainer components;	

		
/*****用户数据******/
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
		public int iCurrentStep2  =0;
		public int iCurrentStep3  =0;
		public int iCurrentStep4  =0;
		public int iCurrentStep5  =0;
		public int iCurrentStep6  =0;
		public int iCurrentStep7  =0;
		public int iCurrentStep8  =0;
		public int iCurrentStep9  =0;
		public int iCurrentStep10  =0;
		public int iCurrentStep11  =0;
		public int iCurrentStep12  =0;
		public int iCurrentStep13  =0;
		public int iCurrentStep14  =0;
		public int iCurrentStep15  =0;
		public int iCurrentStep16  =0;

		public int iCurrentFieldSet = 0;
		public int iCurrentMachineActiveFieldSet = 0;
		public byte[] CurInputZs = new byte[4]; 
		public FieldSet fsCurrent = new FieldSet();
    private int iShowAllPoints = 1;
		private bool bMovePoint = false;

		public int iCommunictionMode = 0;

		public Adminuser aduser = new Adminuser();

		public frmMain()
		{
			// Sets the angle resolution before InitializeComponent, but leaves the point counts as
			// they are.
			Program.dAngleResolution = 0.12;
			InitializeComponent();
		}		
	public frmMain(string pModelNumber)
		{
			InitializeComponent();
			ps.ModelNumber = pModelNumber;	
			Program.dAngleResolution =  0.12;
			// Point count spans the whole angle range. The int cast truncates, and the +1 counts
			// both end angles. iPointCountM uses the M resolution the same way.
			Program.iPointCount =(int)((Program.dEndAngle+Program.dStartAngle)/Program.dAngleResolution +1);
			Program.iPointCountM = (int)((Program.dEndAngle+Program.dStartAngle)/Program.dAngleResolutionM +1);
		}
	
		/// <summary>
		/// Startup path: first user data and configuration, then the wheel handlers, the angle
		/// list, the gradient table and InitTools.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			try
			{			
				InitialUserData();
				GetConfiguration(ps);
				picMainD.MouseWheel+=new MouseEventHandler(picScan_MouseWheel);				 
				picMain.MouseWheel += new MouseEventHandler(picMain_MouseWheel);			
				// One list row per scan point. Column 1 is the 1-based point number, column 2 the
				// angle, and six empty columns are left for later values.
				for (int n=0;n<Program.iPointCount;n++)
				{
					ListViewItem lvi = new ListViewItem((n+1).ToString());
					// The angle starts at -dStartAngle and goes up by one resolution step per row,
					// so n=0 gives -dStartAngle and n=1 gives -dStartAngle+0.12.
					double d = -Program.dStartAngle+n*Program.dAngleResolution;
					lvi.SubItems.Add(d.ToString("F2"));
					lvi.SubItems.Add("");
					lvi.SubItems.Add("");
					lvi.SubItems.Add("");
					lvi.SubItems.Add("");
					lvi.SubItems.Add("");	
					lvi.SubItems.Add("");
										
					// Even n is grayed, so rows numbered 1, 3, 5 and so on are gray.
					if(n%2==0)lvi.BackColor = Color.Gray;
					listView1.Items.Add(lvi);
				}

				int sr,sg,sb,er,eg,eb;
				float rg,gg,bg;
				int count,i,j,k;

				sr=0;sg=0;sb=0;er=0;eg=0;eb=0;
				rg=0;gg=0;bg=0;
				count=43;//circles use
				i=0;j=0;k=0;
				clsNodes[0]=Color.Red;
				clsNodes[1]=Color.Orange;
				clsNodes[2]=Color.Yellow;
				clsNodes[3]=Color.Green;
				clsNodes[4]=Color.Blue;
				clsNodes[5]=Color.Indigo;
				clsNodes[6]=Color.Purple;
				
				// Linear interpolation between neighboring anchors. Red (255,0,0) to Orange
				// (255,165,0) at c=1 gives 165/43≈3.84, cast to 3, so cls[1]=(255,3,0).
				for(int circls=0;circls<6;circls++)
				{
					sr=clsNodes[circls].R;
					sg=clsNodes[circls].G;
					sb=clsNodes[circls].B;
					er=clsNodes[circls+1].R;
					eg=clsNodes[circls+1].G;
					eb=clsNodes[circls+1].B;
				
					rg=er-sr;
					gg=eg-sg;
					bg=eb-sb;
				
					for(int c=0;c<=count;c++)
					{
						i=sr+(int)((rg/count)*c);
						j=sg+(int)((gg/count)*c);
						k=sb+(int)((bg/count)*c);
						// Index is circls*43+c with c running 0 to 43 inclusive, so the last entry
						// of one segment is overwritten by the first entry of the next. The
						// largest index is 5*43+43=258.
						cls[circls*count+c]=Color.FromArgb(i,j,k);
					}
				}
	
				InitTools();
		
				PointF aa = new PointF(0,0);
				PointF bb = new PointF(0,10);
				PointF cc = new PointF(-100,0);
				PointF dd=new PointF(0,0);
				PointF f = GetIntersectPoint(aa,bb,cc,dd);
			}
			catch(System.Exception f0)
			{
				// Any load exception only shows its message. The form still opens with whatever
				// set-up had finished.
				MessageBox.Show(f0.Message);
			
			}
		}
		
		/// <summary>
		/// Zooms the edit view by doubling or halving ps.iGridWidthReal.
		/// </summary>
		private void picMain_MouseWheel(object sender, MouseEventArgs e)
		{
		
			// Saves the current edits before the scale changes the screen-to-physics mapping.
			SerializeNow();
		
			// The selection is dropped because its screen coordinates no longer hold after
			// rescaling, so copy and delete are disabled too.
			alSelected.Clear();
			tsbCopy.Enabled = false;
			tsbDelete.Enabled =false;
			PointF pOldStart = PointF.Empty;
			PointF pOldNext = PointF.Empty;
			PointF pOldNow = PointF.Empty;
			// While a line is being drawn, its anchors are turned into physical coordinates under
			// the old scale so they can be mapped back afterwards.
			if(iToolType ==yLINE &&pStart !=PointF.Empty )
			{
				pOldStart = ScreenToPhysics(pStart);
				pOldNext = ScreenToPhysics(pNext);
				pOldNow =ScreenToPhysics(pNow);
			}

			
			if (e.Delta > 0)
			{
				// Doubles with a ceiling. 3000 becomes 6000, which is clamped to 5000.
				ps.iGridWidthReal*=2;
				if(ps.iGridWidthReal>5000)ps.iGridWidthReal = 5000;	
			
			
				// Screen points depend on the scale, so they are rebuilt, and the full protect and
				// alarm outlines are derived again from the field points.
				RebuildPoints();
				pProtectAll = GetAllPoints(pProtectField);
				pAlarmAll = GetAllPoints(pAlarmField);
			}
			else if (e.Delta < 0)
			{
				// Halves, rounds down to a multiple of 5 and keeps at least 5. 25 gives 12 then
				// 10, and 15 gives 7, then 5, then the floor of 5.
				ps.iGridWidthReal/=2;
				ps.iGridWidthReal = ps.iGridWidthReal/5*5;
				if(ps.iGridWidthReal<5)ps.iGridWidthReal = 5;	
				RebuildPoints();
				 pProtectAll = GetAllPoints(pProtectField);
				pAlarmAll = GetAllPoints(pAlarmField);
			}	
			if(iToolType ==yLINE &&pStart !=PointF.Empty )
			{
				// Maps the saved physical anchors back to screen coordinates under the new scale,
				// so the line keeps its real position.
				pStart = PhysicsToScreen(pOldStart);
				pNext = PhysicsToScreen(pOldNext);			
			
			}
			
			picMain.Invalidate();
		
		}
		/// <summary>
		/// Same doubling and halving for the scan view, with a ceiling of 10000 and no points to
		/// rebuild, so only a repaint follows.
		/// </summary>
		private void picScan_MouseWheel(object sender, MouseEventArgs e)
		{			
			if (e.Delta > 0)
			{
				psD.iGridWidthReal*=2;
				if(psD.iGridWidthReal>10000)psD.iGridWidthReal = 10000;	
			}
			else if (e.Delta < 0)
			{
				psD.iGridWidthReal/=2;
				psD.iGridWidthReal = psD.iGridWidthReal/5*5;
				if(psD.iGridWidthReal<5)psD.iGridWidthReal = 5;	
			}	
			picMainD.Invalidate();
		}

		private void NewProject()
		{
			try
			{
				// Relative path, so this deletes Project.bin in the current working directory,
				// which becomes the new save target.
				if(File.Exists("Project.bin"))
				{
					File.Delete("Project.bin");
				}
				strfile ="Project.bin";
				// The communication mode and the model are saved before the new ProjectSerialize and
				// InitialUserData and restored after them, so a new project keeps both. InitialUserData
				// runs on the new ps, so fsCurrent is the new project's field set.
				int iv = iCommunictionMode;
				string model = ps.ModelNumber;
				ps  =new ProjectSerialize();
				ps.ModelNumber = model;
				InitialUserData();
				AllViewWindowsRefresh();
				iCommunictionMode = iv;
				GetConfiguration(ps);
				InitTools();
			}
			catch (System.Exception)
			{
				// Any failure shows one fixed message. If it happens after ps is replaced, the
				// project is left partly reset.
				MessageBox.Show("新建项目数据错误！");
			}
		}
	
		/// <summary>
		/// Opens a saved project into psOpenFile, checks its type, asks before a model switch and
		/// then makes it the current project.
		/// </summary>
		private void LoadProject()
		{
			try
			{
				psOpenFile = new ProjectSerialize();
				// If deserializing fails, the method stops before any current state is changed.
				if(!DeSerializeNow())
				{
					MessageBox.Show("打开文件异常！");
					return;
				}
				// A file is accepted only if its description is RALTAVEL and its model is one of
				// the BP and PE models listed. Any other file is rejected before the current project is
				// touched.
				if(psOpenFile.sDeviceDescription !="RALTAVEL" ||
					(psOpenFile.ModelNumber !="RALTAVEL-0427BP" &&
					psOpenFile.ModelNumber !="RALTAVEL-0827BP" &&
					psOpenFile.ModelNumber !="RALTAVEL-0827PE" &&
					psOpenFile.ModelNumber !="RALTAVEL-1227BP" &&
					psOpenFile.ModelNumber !="RALTAVEL-1227PE" &&
					psOpenFile.ModelNumber !="RALTAVEL-1627BP"))
				{
					MessageBox.Show("文件类型错误！");
					return;
				}
				// Switching to a file of another model discards the current edits, so the user
				// must confirm. On OK, the new model number is also written under
				// HKCU\SoftWare\RALTAVEL\ModelNumber.
				if(ps.ModelNumber !=psOpenFile.ModelNumber)
				{
					string s = "当前设备型号是："+ps.ModelNumber+"，是否切换到"+psOpenFile.ModelNumber+"？点击【确定】，当前编辑内容将被清除，请先保存项目；反之，请点击【取消】";
                  if(MessageBox.Show(this,s,"设备类型改变告警",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning)==DialogResult.OK)
					{
						// Unlike the same-model branch, this branch does not save and restore
						// iCommunictionMode around InitialUserData.
						InitialUserData();
						ps = psOpenFile;
						// OpenSubKey with true opens HKCU\Software for writing. CreateSubKey opens
						// RALTAVEL or creates it if it is not there.
						Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SoftWare",true);
						Microsoft.Win32.RegistryKey rk1 = rk.CreateSubKey("RALTAVEL");
						rk1.SetValue("ModelNumber",ps.ModelNumber,Microsoft.Win32.RegistryValueKind.String);
					}
					else
					{	
						return;
					}
				}
				else
				{
					int iv = iCommunictionMode;
					InitialUserData();
					iCommunictionMode = iv;
					ps = psOpenFile;
				}
				GetConfiguration(ps);
				InitTools();
				// A result of -1 means the loaded project has no enabled field set, and the else
				// branch handles it.
				iCurrentFieldSet = getMinEnableFieldSetNumber();
				
				if(iCurrentFieldSet !=-1)
				{
					fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];
					// Each zone of the chosen field set is turned from physical to screen
					// coordinates. Zone 2 fills the alarm field, and zones 1 and 3 fill the
					// protect fields.
					for (int i=0;i<Program.iPointCount;i++)
					{
						pAlarmField[i]= PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                        pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
						pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
					}
				}
				else
				{
					// With no enabled field set, every screen array and a placeholder fsCurrent
					// start empty. That placeholder is not added to ps.alFieldSets here.
					pProtectField = new PointF[Program.iPointCount];
					pProtectAll = new PointF[Program.iPointCount];  
					pAlarmField = new PointF[Program.iPointCount];  
					pAlarmAll = new PointF[Program.iPointCount];

					pProtectZone3 = new PointF[Program.iPointCount];
					pProtectZone3All = new PointF[Program.iPointCount];

					fsCurrent = new FieldSet();
					fsCurrent.field_Name = "Filed 0";
					fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
					fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
					fsCurrent.pfAllProtectZone1 = new PointF[Program.iPointCount];  
					fsCurrent.pfAllProtectZone2 = new PointF[Program.iPointCount];

					fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
					fsCurrent.pfAllProtectZone3 = new PointF[Program.iPointCount];	
				
				}
				AllViewWindowsRefresh();				
			}
			catch (System.Exception)
			{
				MessageBox.Show("项目数据加载错误！");
			}
		}			
	
		/// <summary>
		/// Each thumbnail saves the current edits and then selects field set (view number - 1),
		/// from picView1=0 to picView4=3. Exceptions are swallowed.
		/// </summary>
		private void picView4_Click(object sender, System.EventArgs e)
		{
			try
			{
				SerializeNow();
				iCurrentFieldSet = 3;				
				smallViewPaint();		
			}
			catch{}
		}
		private void picView3_Click(object sender, System.EventArgs e)
		{
			try
			{
				SerializeNow();
				iCurrentFieldSet = 2;
				smallViewPaint();				
			}
			catch{}
		}
		private void picView2_Click(object sender, System.EventArgs e)
		{
			try
			{
				SerializeNow();
				iCurrentFieldSet = 1;
				smallViewPaint();
			}
			catch{}
		}
		private void picView1_Click(object sender, System.EventArgs e)
		{
			try
			{
				SerializeNow();
				iCurrentFieldSet = 0;
				smallViewPaint();
			}
			catch{}
		}

		/// <summary>
		/// Maps a tree node's text to a tab page. Any other node text leaves the selected tab as it
		/// is.
		/// </summary>
		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode tn = e.Node;
			switch(tn.Text)
			{
				case "参数配置":
					tabControl1.SelectedIndex = 0;
					break;
				case "区域组选择":
					tabControl1.SelectedIndex = 1;
					break;
				case "区域设置":
					tabControl1.SelectedIndex = 2;
					break;
				case "诊断":
					tabControl1.SelectedIndex = 3;
					break;
				case "数据记录":
					tabControl1.SelectedIndex = 4;
					break;
			}
			
		}

		private void tsbClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}		

		private void tsbInfor_Click(object sender, System.EventArgs e)
		{
			// Toggles the device panel, and the menu item and toolbar button show its new
			// visibility.
			panelDevice.Visible = !panelDevice.Visible;
			tsmInformation.Checked = panelDevice.Visible;
			tsbInfor.Checked = panelDevice.Visible;
        }

		private void tsbTreeview_Click(object sender, System.EventArgs e)
		{
			// Collapsing Panel1 hides the tree. The menu check is set to the reverse of the
			// collapsed state.
			splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
			tsmTreeView.Checked = !splitContainer1.Panel1Collapsed;
			tsbTreeview.Checked = treeView.Visible;
		}

		private void tsbStatus_Click(object sender, System.EventArgs e)
		{
			// Toggles the status bar and keeps the menu item and button checks in step with it.
			statusSystem.Visible = !statusSystem.Visible;
			tsmStatus.Checked = statusSystem.Visible;
			tsbStatus.Checked = statusSystem.Visible;
		}
    }
}
