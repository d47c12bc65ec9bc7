/*
 * Handles the main window's toolbar, menu, checkbox and mouse events for an editor whose project
 * object ps holds field sets of three point zones, case settings and grid scale. Reading from the
 * device and importing an XML zone file follow the same path: reset shared state with
 * InitialUserData, swap in a new ps, apply it with GetConfiguration, pick the field set index from
 * getMinEnableFieldSetNumber, and convert that set's zones to screen points before repainting.
 * Connection handlers open a serial port or prepare a TCP client, then start a worker thread.
 * Shared flags such as bDone, bCancel, bOverTime and bSaved tie these handlers to that worker and
 * to the save prompts. adjustScale derives the real grid width from a bounding rectangle and the
 * view rotation.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using RALTAVEL;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Reads the configuration from the device into a fresh project, waits for a worker thread
        /// to finish, and then shows the first field set that getMinEnableFieldSetNumber reports.
        /// </summary>
        private void tsbUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // This must run before the wait loop below, because it resets bDone, bCancel and
                // bOverTime to false; flags left over from an earlier run would end the loop at
                // once. It also allocates the point arrays that the copy loop fills, and it reads
                // ps.alFieldSets[0], so the current project needs at least one field set.
                InitialUserData();

                AllViewWindowsRefresh();
                
                strTitle = "读取设备配置";
                // psUpdate starts with the current grid widths and model number, so those values
                // carry over even if the device data leaves them unset.
                psUpdate = new ProjectSerialize();
                psUpdate.iGridWidth = ps.iGridWidth;
                psUpdate.iGridWidthReal = ps.iGridWidthReal;
                psUpdate.ModelNumber = ps.ModelNumber;

                iCommunictionMode = 30;
                ReadConfiguration();

                strContent = "读取是否有配置信息";
                InitTools();

                // IsBackground is false, so this is a foreground thread, and the process stays
                // alive until ThreadFun returns even if the form closes.
                thdSub = new Thread(new ThreadStart(ThreadFun));
                thdSub.IsBackground = false;
                thdSub.Start();
                Thread.Sleep(1);
                // Polls every millisecond and pumps window messages so the UI stays responsive.
                // The loop ends only when bDone, bCancel or bOverTime becomes true; nothing in
                // this method sets them, so the worker or other handlers must.
                while (!bDone && !bCancel && !bOverTime)
                {
                    Thread.Sleep(1);
                    Application.DoEvents();
                }

                // A cancelled or failed read keeps the current project, which is shown again below.
                if (bDone)
                    ps = psUpdate;

                // Runs in every case, so after a cancel or timeout the controls are refilled from
                // the unchanged project.
                GetConfiguration(ps);

                // A result of -1 means no field set is selected. The zone arrays then keep the
                // empty points that InitialUserData allocated.
                iCurrentFieldSet = getMinEnableFieldSetNumber();
                InitTools();

                if (iCurrentFieldSet != -1)
                {
                    fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];
                    // The display name is the one-based index, for example index 0 becomes "1".
                    fsCurrent.field_Name = (iCurrentFieldSet + 1).ToString();

                    // Each of the three zones is converted point by point from physical to screen
                    // coordinates. This relies on the arrays holding Program.iPointCount entries,
                    // as allocated in InitialUserData.
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
                        pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                        pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
                    }
                }

                // The screen points now match the loaded data, so no edit is pending.
                bPointsEdited = false;

                picMain.Invalidate();
                picView1.Invalidate();
                picView2.Invalidate();
                picView3.Invalidate();
                picView4.Invalidate();
                picView5.Invalidate();
                picView6.Invalidate();
                picView7.Invalidate();
                picView8.Invalidate();
                picView9.Invalidate();
                picView10.Invalidate();
                picView11.Invalidate();
                picView12.Invalidate();
                picView13.Invalidate();
                picView14.Invalidate();
                picView15.Invalidate();
                picView16.Invalidate();
            }
            catch(Exception ex)
            {
                MessageBox.Show("上传发生错误！");
            }
        }
        /// <summary>
        /// Switches to tool type 5 and clears the selection. picMain_MouseEnter_1 maps this tool
        /// type to the hand cursor.
        /// </summary>
        private void tsbMove_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            iToolType = 5;
            InitTools();
            // Stores the current edits in the project before the tool change is drawn.
            SerializeNow();
            picMain.Invalidate();
        }
        /// <summary>
        /// Asks for confirmation first, because NewProject discards the current data with no undo;
        /// Cancel leaves everything as it is.
        /// </summary>
        private void tsmNew_Click(object sender, System.EventArgs e)
        {
            DialogResult dr = MessageBox.Show(this, "新建项目将清除当前数据，将不可恢复，请确认！", "警告！", MessageBoxButtons.OKCancel);

            if (dr == DialogResult.OK)
            {
                NewProject();
            }
        }
        /// <summary>
        /// Stores the scan count from the combo box and shows the derived value, 40 per scan. For
        /// example, "3" gives 120.
        /// </summary>
        private void cmbScanTimes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                int k = 2;

                // When the text is not a number, TryParse sets k to 0, not 2. The project then
                // stores 0 and the text box shows 0.
                int.TryParse(cmbScanTimes.Text, out k);

                ps.resolution.iScanTtimes = k;

                int i = ps.resolution.iScanTtimes * 40;
                textBox1.Text = i.ToString();

                // Marks the project as changed so tsmOpen_Click will offer to save it.
                bSaved = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("扫描次数设置错误！");
            }
        }
        /// <summary>
        /// Imports zone boundaries from an XML file through frmImport. The file's description must
        /// equal "LSPD-LS". A different model number replaces the whole project after confirmation;
        /// a matching model keeps the communication mode and rebuilds the derived point lists of
        /// every field set.
        /// </summary>
        private void tsbImport_Click(object sender, System.EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "xml files (*.xml)|*.xml";

                // Saved here because InitialUserData resets iCommunictionMode to 0; only the
                // matching-model branch puts it back.
                int RembemberMode = iCommunictionMode;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    psImportBoundary = new ProjectSerialize();

                    frmImport _fImport = new frmImport(psImportBoundary, dlg.FileName);
                    _fImport.ShowDialog();

                    // frmImport reports through bSuccess. On failure the current project is left
                    // untouched.
                    if (!_fImport.bSuccess)
                    {
                        MessageBox.Show("导入异常！");
                        return;
                    }

                    // Takes the project that the dialog produced, which may be a different object
                    // from the one passed in.
                    psImportBoundary = _fImport.ps;

                    string strDeviceType = psImportBoundary.ModelNumber;
                    if (psImportBoundary.sDeviceDescription != "LSPD-LS")
                    {
                        MessageBox.Show("设备类型不匹配！");
                        return;
                    }
                    // "LSPD-LS" marks the zone file only; the project keeps its own description, which
                    // LoadProject checks when the saved project is opened again.
                    psImportBoundary.sDeviceDescription = ps.sDeviceDescription;
                    if (psImportBoundary.ModelNumber != ps.ModelNumber)
                    {
                        string sText =  "当前设备类型：" + ps.ModelNumber + "，是否导入" + strDeviceType + "类型边界并改变设备类型？";

                        if (MessageBox.Show(this, sText, "导入边界类型与当前设备类型不匹配提示!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            // In this branch the imported project is applied as loaded.
                            // iCommunictionMode stays at 0 from InitialUserData, and the pfAll
                            // lists are not recomputed.
                            InitialUserData();
                            ps = psImportBoundary;
                            GetConfiguration(ps);
                        }
                        else
                            return;
                    }
                    else
                    {
                        InitialUserData();
                        iCommunictionMode = RembemberMode;
                        // For each field set, the full point lists of all three zones are rebuilt
                        // from the corner points through GetAllPhysicsPoints.
                        for (int n = 0; n < psImportBoundary.alFieldSets.Count; n++)
                        {
                            FieldSet fs1 = (FieldSet)psImportBoundary.alFieldSets[n];
                            fs1.pfAllProtectZone1 = GetAllPhysicsPoints(((FieldSet)psImportBoundary.alFieldSets[n]).pfProtectZone1);
                            fs1.pfAllProtectZone2 = GetAllPhysicsPoints(((FieldSet)psImportBoundary.alFieldSets[n]).pfProtectZone2);
                            fs1.pfAllProtectZone3 = GetAllPhysicsPoints(((FieldSet)psImportBoundary.alFieldSets[n]).pfProtectZone3);
                            // Assigning fs1 back stores the update in the list whether the cast
                            // produced a reference or an unboxed copy.
                            psImportBoundary.alFieldSets[n] = fs1;
                        }

                        ps = psImportBoundary;
                        GetConfiguration(ps);
                    }


                    // From here on the steps match tsbUpload_Click: select a field set, convert
                    // its zones to screen points and repaint every view.
                    iCurrentFieldSet = getMinEnableFieldSetNumber();

                    if (iCurrentFieldSet != -1)
                    {
                        fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];

                        for (int i = 0; i < Program.iPointCount; i++)
                        {
                            pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
                            pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                            pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
                        }
                    }


                    bPointsEdited = false;
                    InitTools();
                    picMain.Invalidate();
                    picView1.Invalidate();
                    picView2.Invalidate();
                    picView3.Invalidate();
                    picView4.Invalidate();
                    picView5.Invalidate();
                    picView6.Invalidate();
                    picView7.Invalidate();
                    picView8.Invalidate();
                    picView9.Invalidate();
                    picView10.Invalidate();
                    picView11.Invalidate();
                    picView12.Invalidate();
                    picView13.Invalidate();
                    picView14.Invalidate();
                    picView15.Invalidate();
                    picView16.Invalidate();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("导入数据错误！");
            }
        }
        /// <summary>
        /// Writing the file is left entirely to frmExport; this handler only picks the path and
        /// passes in the current project.
        /// </summary>
        private void tsbExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "xml files (*.xml)|*.xml";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    frmExport _fExport = new frmExport(ps, dlg.FileName);
                    _fExport.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("导出数据错误！");
            }
        }
        /// <summary>
        /// The button text doubles as the state: when it shows the start caption, a minimum-profile
        /// scan begins; otherwise only BeingScanning is cleared, and the caption is not changed
        /// here.
        /// </summary>
        private void tspScan_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (tspScan.Text == "扫描最小轮廓")
                {
                    iCommunictionMode = 29;
                    tspScan.Text = "停止扫描";

                    // The communication flags are reset before MiniProfileMeasure starts, so
                    // results from a previous run don't end this one early.
                    bCommunicating = true;
                    bUsbOut = false;
                    bCancel = false;
                    bDone = false;
                    InitTools();
                    iCount = 0;

                    BeingScanning = true;
                    MiniProfileMeasure(true);
                }
                else
                {
                    BeingScanning = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("串口初始化错误！" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the device panel and keeps the menu check mark in step with its visibility.
        /// </summary>
        private void tsmInformation_Click(object sender, System.EventArgs e)
        {
            panelDevice.Visible = !panelDevice.Visible;
            tsmInformation.Checked = panelDevice.Visible;
        }
        /// <summary>
        /// Here the check mark is flipped first and the tree panel follows it, the reverse of the
        /// other two view toggles.
        /// </summary>
        private void tsmTreeView_Click(object sender, EventArgs e)
        {
            tsmTreeView.Checked = !tsmTreeView.Checked;
            splitContainer1.Panel1Collapsed = !tsmTreeView.Checked;
        }
        private void tsmStatus_Click(object sender, System.EventArgs e)
        {
            statusSystem.Visible = !statusSystem.Visible;
            tsmStatus.Checked = statusSystem.Visible;
        }
        private void serialPort1_ErrorReceived(object sender, System.IO.Ports.SerialErrorReceivedEventArgs e)
        {
            MessageBox.Show("通讯错误！");
        }
        /// <summary>
        /// Saves the project. The first time, with no file chosen yet, it asks for a .bin path and
        /// remembers it in strfile; later calls write straight to strfile.
        /// </summary>
        private void tsmImport_Click(object sender, System.EventArgs e)
        {
            if (strfile == "")
            {
                SaveFileDialog _dlg = new SaveFileDialog();
                _dlg.Filter = "项目文件(*.bin)|*.bin";
                if (_dlg.ShowDialog() == DialogResult.OK)
                {
                    strfile = _dlg.FileName;
                    // SerializeNow has to come before SaveToFile so the file holds the latest
                    // edits.
                    SerializeNow();
                    SaveToFile(strfile);
                }
            }
            else
            {
                SerializeNow();
                SaveToFile(strfile);
            }
        }
        /// <summary>
        /// Always asks for a new path, then makes it the current strfile for later saves.
        /// </summary>
        private void tsmExport_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog _dlg = new SaveFileDialog();
            _dlg.Filter = "项目文件(*.bin)|*.bin";
            if (_dlg.ShowDialog() == DialogResult.OK)
            {
                strfile = _dlg.FileName;
                SerializeNow();
                SaveToFile(strfile);
            }
        }
        /// <summary>
        /// Before opening, offers to save unsaved changes. Yes saves, but if its save dialog is
        /// cancelled the open still goes on; No goes straight to the open dialog; Cancel aborts.
        /// </summary>
        private void tsmOpen_Click(object sender, System.EventArgs e)
        {
            if (!bSaved)
            {
                switch (MessageBox.Show(this, "项目没有保存，是否保存？", "警告！", MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        if (strfile == "")
                        {
                            SaveFileDialog _dlg = new SaveFileDialog();
                            _dlg.Filter = "项目文件(*.bin)|*.bin";
                            if (_dlg.ShowDialog() == DialogResult.OK)
                            {
                                strfile = _dlg.FileName;
                                SerializeNow();
                                SaveToFile(strfile);
                            }
                        }
                        else
                        {
                            SerializeNow();
                            SaveToFile(strfile);
                        }
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        return;
                }
            }

            OpenFileDialog odlg = new OpenFileDialog();
            odlg.Filter = "项目文件(*.bin)|*.bin";

            if (odlg.ShowDialog() == DialogResult.OK)
            {
                // strfile is set before LoadProject and stays set even if loading fails.
                strfile = odlg.FileName;
                LoadProject();
            }
        }
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// iCommunicationSelection 0 means a serial connection and any other value means Ethernet.
        /// Each path ends by starting the ReceiveAndSend worker as a background thread, so it won't
        /// keep the process alive.
        /// </summary>
        private void tsbConnect_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (iCommunicationSelection == 0)
                {
                    frmConnect _fConnect = new frmConnect();
                    if (_fConnect.ShowDialog() == DialogResult.OK)
                    {
                        // SerialPort won't let PortName change while the port is open, so an open
                        // port is closed first.
                        if (serialPort1.IsOpen)
                            serialPort1.Close();

                        serialPort1.PortName = _fConnect.cmbPort.Text;
                        strRadarSerialPortName = _fConnect.cmbPort.Text;

                        iCommunictionMode = 1;
                        // Open throws if the port is busy or missing. The catch below shows the
                        // message, and no worker thread is started.
                        serialPort1.Open();
                        bUsbOut = false;
                        CommunicationEstablished();
                        InitTools();

                        threadReceiveAndSend = new Thread(new ThreadStart(ReceiveAndSendThread));
                        threadReceiveAndSend.IsBackground = true;
                        threadReceiveAndSend.Start();
                    }
                }
                else
                {
                    frmEthernetConnect _fConnect = new frmEthernetConnect(CurrentIP);
                    if (_fConnect.ShowDialog() == DialogResult.OK)
                    {
                        // Copies the four address bytes of the chosen device into CurrentIP.
                        // Cancelling the dialog returns before any client or thread is created.
                        Array.Copy(_fConnect.SelectRadarInfo.IpAddr, CurrentIP, 4);
                    }
                    else
                    {
                        return;
                    }
                    // The client is created but not connected here. iTimesToBreak and iSendCount
                    // are reset before the TCP worker starts, so it begins from zero.
                    tcpClient = new System.Net.Sockets.TcpClient();

                    iTimesToBreak = 0;
                    iSendCount = 0;

                    threadReceiveAndSend = new Thread(new ThreadStart(ReceiveAndSendThreadTcp));
                    threadReceiveAndSend.IsBackground = true;
                    threadReceiveAndSend.Start();

                    InitTools();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Sets the communication mode before ConnectionClose, so code that checks the mode sees
        /// the new value during shutdown.
        /// </summary>
        private void tsbDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                iCommunictionMode = 100;
                ConnectionClose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("设备错误！");
            }

        }
        private void picMainD_MouseEnter(object sender, EventArgs e)
        {
            picMainD.Focus();
        }
        /// <summary>
        /// Keeps the four pan buttons centered on the edges of picMainD. The vertical positions are
        /// offset by the indicator panel's height; for example, with a width of 800 and a button
        /// width of 40, the up and down buttons sit at left 380.
        /// </summary>
        private void picMainD_Resize(object sender, EventArgs e)
        {
            btUpD.Top = panelIndicatorStatus.Height;
            btUpD.Left = (picMainD.Width - btUpD.Width) / 2;

            btLeftD.Left = 0;
            btLeftD.Top = (picMainD.Height - btLeftD.Height) / 2;

            btDownD.Top = picMainD.Height - btDownD.Height + panelIndicatorStatus.Height;
            btDownD.Left = (picMainD.Width - btDownD.Width) / 2;

            btRightD.Left = picMainD.Width - btRightD.Width;
            btRightD.Top = (picMainD.Height - btRightD.Height) / 2;
        }
        /// <summary>
        /// Each pan button moves the view center by one grid width of psD and repaints. Up
        /// decreases the Y center, and down increases it.
        /// </summary>
        private void btScanMoveUp_Click(object sender, EventArgs e)
        {
            iCenterYD -= psD.iGridWidth;
            picMainD.Invalidate();
        }
        private void btScanMoveDown_Click(object sender, EventArgs e)
        {
            iCenterYD += psD.iGridWidth;
            picMainD.Invalidate();
        }
        private void btScanMoveLeft_Click(object sender, EventArgs e)
        {
            iCenterXD -= psD.iGridWidth;
            picMainD.Invalidate();
        }
        private void btScanMoveRight_Click(object sender, EventArgs e)
        {
            iCenterXD += psD.iGridWidth;
            picMainD.Invalidate();
        }
        /// <summary>
        /// Starts reading the scan boundary over the full point range when the button shows its
        /// start caption; otherwise it only clears BeingScanning.
        /// </summary>
        private void tspScanContour_Click(object sender, EventArgs e)
        {
            try
            {
                if (tspScanContour.Text == "开始扫描")
                {
                    iCommunictionMode = 28;
                    BeingScanning = true;

                    ReadScanBoundary(0, Program.iPointCount);
                    InitTools();
                }
                else
                {
                    BeingScanning = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("串口初始化错误！" + ex.Message);
            }
        }
        private void tspClearScan_Click(object sender, EventArgs e)
        {
            try
            {
                // Replacing the array with a new one makes every scan point (0,0) until the next
                // scan fills it.
                ptsScan = new PointF[Program.iPointCount];
                picMain.Invalidate();
            }
            catch (Exception ex)
            {
            }
        }
        private void picMain_MouseEnter(object sender, EventArgs e)
        {
            picMain.Focus();
        }
        /// <summary>
        /// Picks the cursor from the active tool: types 1 to 3 get a cross, type 5 (set by
        /// tsbMove_Click) gets a hand, and any other type gets an arrow.
        /// </summary>
        private void picMain_MouseEnter_1(object sender, EventArgs e)
        {
            picMain.Focus();
            if (iToolType == 1 || iToolType == 2 || iToolType == 3)
            {
                picMain.Cursor = Cursors.Cross;
            }
            else
            {
                if (iToolType == 5)
                {
                    picMain.Cursor = Cursors.Hand;
                }
                else
                {
                    picMain.Cursor = Cursors.Arrow;
                }
            }
        }
        /// <summary>
        /// loadfromfile must succeed first, because its result supplies aduser.password to the
        /// login dialog. The credentials are stored only when the dialog returns OK, and InitTools
        /// then updates the tools for the new user.
        /// </summary>
        private void tsbUsergroup_Click(object sender, System.EventArgs e)
        {
            if (loadfromfile())
            {
                frmUser _fUser = new frmUser(aduser.password);
                if (_fUser.ShowDialog() == DialogResult.OK)
                {
                    strUser = _fUser.cmbUser.Text.Trim();
                    strPwd = _fUser.txtPwd.Text.Trim();

                    InitTools();
                }
            }
        }
        /// <summary>
        /// On OK, the new password replaces both strPwd and aduser.password and is saved with
        /// Savefile.
        /// </summary>
        private void tsmPassword_Click(object sender, System.EventArgs e)
        {
            frmPassword _fPwd = new frmPassword(strPwd);
            if (_fPwd.ShowDialog() == DialogResult.OK)
            {
                strPwd = _fPwd.txtNew.Text.Trim();
                aduser.password = strPwd;

                Savefile();
            }
        }
        /// <summary>
        /// Same login flow as tsbUsergroup_Click, reached from the menu.
        /// </summary>
        private void tsmUserGroup_Click(object sender, System.EventArgs e)
        {
            if (loadfromfile())
            {
                frmUser _fUser = new frmUser(aduser.password);
                if (_fUser.ShowDialog() == DialogResult.OK)
                {
                    strUser = _fUser.cmbUser.Text.Trim();
                    strPwd = _fUser.txtPwd.Text.Trim();

                    InitTools();
                }
            }
        }
        /// <summary>
        /// Serializes the current edits before the setup dialog opens. On OK, the new rotation
        /// re-centers the origin and rebuilds the points. The button is unchecked and the view
        /// repainted even when the dialog is cancelled.
        /// </summary>
        private void tsbSetting_Click(object sender, System.EventArgs e)
        {
            SerializeNow();

            frmSetup _fSetup = new frmSetup(iRotateAngle);
            
            if (_fSetup.ShowDialog() == DialogResult.OK)
            {
                iRotateAngle = _fSetup.iRotation;
                ResetZeroPoint();
                RebuildPoints();
            }

            tsbSetting.Checked = false;

            picMain.Invalidate();
        }
        /// <summary>
        /// Case checkboxes 1 to 5 each map to caseset index 0 to 4. Checking enables the four zone
        /// combos and the matching preview, and unchecking disables them. In both cases the combos
        /// are reset to item 2 and the zone values are set to 3 when checked or 0 when unchecked.
        /// </summary>
        private void ckbCase1_Click(object sender, EventArgs e)
        {
            cmbC1z1.Enabled = ckbCase1.Checked;
            cmbC1z2.Enabled = ckbCase1.Checked;
            cmbC1z3.Enabled = ckbCase1.Checked;
            cmbC1z4.Enabled = ckbCase1.Checked;

            picView1.Enabled = ckbCase1.Checked;
            picView1.BackColor = picView1.Enabled ? Color.White : Color.WhiteSmoke;
            // These combo indexes are set in code while the bZ fields are set directly below, so
            // the stored values don't depend on any combo change handler.
            cmbC1z1.SelectedIndex = 2;
            cmbC1z2.SelectedIndex = 2;
            cmbC1z3.SelectedIndex = 2;
            cmbC1z4.SelectedIndex = 2;
            ps.caseset[0].bEnabled = ckbCase1.Checked;
            if (ckbCase1.Checked)
            {
                ps.caseset[0].bZ1 = 3;
                ps.caseset[0].bZ2 = 3;
                ps.caseset[0].bZ3 = 3;
                ps.caseset[0].bZ4 = 3;
            }
            else
            {
                ps.caseset[0].bZ1 = 0;
                ps.caseset[0].bZ2 = 0;
                ps.caseset[0].bZ3 = 0;
                ps.caseset[0].bZ4 = 0;
            }

            bSaved = false;
        }
        /// <summary>
        /// Same as ckbCase1_Click, for caseset[1], the second preview and the C2 combos.
        /// </summary>
        private void ckbCase2_Click(object sender, EventArgs e)
        {
            cmbC2z1.Enabled = ckbCase2.Checked;
            cmbC2z2.Enabled = ckbCase2.Checked;
            cmbC2z3.Enabled = ckbCase2.Checked;
            cmbC2z4.Enabled = ckbCase2.Checked;

            picView2.Enabled = ckbCase2.Checked;
            picView2.BackColor = picView2.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC2z1.SelectedIndex = 2;
            cmbC2z2.SelectedIndex = 2;
            cmbC2z3.SelectedIndex = 2;
            cmbC2z4.SelectedIndex = 2;
            ps.caseset[1].bEnabled = ckbCase2.Checked;
            if (ckbCase2.Checked)
            {
                ps.caseset[1].bZ1 = 3;
                ps.caseset[1].bZ2 = 3;
                ps.caseset[1].bZ3 = 3;
                ps.caseset[1].bZ4 = 3;
            }
            else
            {
                ps.caseset[1].bZ1 = 0;
                ps.caseset[1].bZ2 = 0;
                ps.caseset[1].bZ3 = 0;
                ps.caseset[1].bZ4 = 0;
            }

            bSaved = false;
        }
        /// <summary>
        /// Same as ckbCase1_Click, for caseset[2], the third preview and the C3 combos.
        /// </summary>
        private void ckbCase3_Click(object sender, EventArgs e)
        {
            cmbC3z1.Enabled = ckbCase3.Checked;
            cmbC3z2.Enabled = ckbCase3.Checked;
            cmbC3z3.Enabled = ckbCase3.Checked;
            cmbC3z4.Enabled = ckbCase3.Checked;

            picView3.Enabled = ckbCase3.Checked;
            picView3.BackColor = picView3.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC3z1.SelectedIndex = 2;
            cmbC3z2.SelectedIndex = 2;
            cmbC3z3.SelectedIndex = 2;
            cmbC3z4.SelectedIndex = 2;
            ps.caseset[2].bEnabled = ckbCase3.Checked;
            if (ckbCase3.Checked)
            {
                ps.caseset[2].bZ1 = 3;
                ps.caseset[2].bZ2 = 3;
                ps.caseset[2].bZ3 = 3;
                ps.caseset[2].bZ4 = 3;
            }
            else
            {
                ps.caseset[2].bZ1 = 0;
                ps.caseset[2].bZ2 = 0;
                ps.caseset[2].bZ3 = 0;
                ps.caseset[2].bZ4 = 0;
            }

            bSaved = false;
        }
        /// <summary>
        /// Same as ckbCase1_Click, for caseset[3], the fourth preview and the C4 combos.
        /// </summary>
        private void ckbCase4_Click(object sender, EventArgs e)
        {
            cmbC4z1.Enabled = ckbCase4.Checked;
            cmbC4z2.Enabled = ckbCase4.Checked;
            cmbC4z3.Enabled = ckbCase4.Checked;
            cmbC4z4.Enabled = ckbCase4.Checked;

            picView4.Enabled = ckbCase4.Checked;
            picView4.BackColor = picView4.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC4z1.SelectedIndex = 2;
            cmbC4z2.SelectedIndex = 2;
            cmbC4z3.SelectedIndex = 2;
            cmbC4z4.SelectedIndex = 2;
            ps.caseset[3].bEnabled = ckbCase4.Checked;
            if (ckbCase4.Checked)
            {
                ps.caseset[3].bZ1 = 3;
                ps.caseset[3].bZ2 = 3;
                ps.caseset[3].bZ3 = 3;
                ps.caseset[3].bZ4 = 3;
            }
            else
            {
                ps.caseset[3].bZ1 = 0;
                ps.caseset[3].bZ2 = 0;
                ps.caseset[3].bZ3 = 0;
                ps.caseset[3].bZ4 = 0;
            }

            bSaved = false;
        }
        /// <summary>
        /// Opens a read-only overview of the current project; any failure only shows a message.
        /// </summary>
        private void tsmPreview_Click(object sender, EventArgs e)
        {
            try
            {
                frmPrv _fPrv = new frmPrv(ps);
                _fPrv.ShowDialog();
            }
            catch
            {
                MessageBox.Show("项目总览异常！");
            }
        }
        /// <summary>
        /// Sets ps.iGridWidthReal so the rectangle's largest extent fits picMain at the current
        /// rotation. The width scale and the height scale are computed separately, and the larger
        /// one wins. For example, at 0 degrees with an 800x600 picture, Left -3000, Right 2000, Top
        /// -500, Bottom 4000 and iGridWidth 50: the width scale is 3000/350 = 8.57, the height
        /// scale is 4000/350 = 11.43 (above 500/180 = 2.78), so 50*11.43 = 571, rounded down to
        /// 570.
        /// </summary>
        public void adjustScale(RectangleF rec)
        {
            // Uses the larger absolute extent on each axis, since the drawing is measured from a
            // center point.
            double wMax = (Math.Abs(rec.Left) > Math.Abs(rec.Right)) ? Math.Abs(rec.Left) : Math.Abs(rec.Right);
            double hMax = (Math.Abs(rec.Top) > Math.Abs(rec.Bottom)) ? Math.Abs(rec.Top) : Math.Abs(rec.Bottom);

            double scale, scaleh;
            switch (iRotateAngle)
            {
                case 0:
                    scale = wMax / (picMain.Width / 2 - 50);
                    // Three cases are handled: a rectangle that is entirely negative is scaled by
                    // Top against a fixed 180 pixels; one that spans zero uses whichever of Bottom
                    // (against height minus 250) and Top (against 180) needs more; any other
                    // rectangle uses Bottom alone.
                    if (rec.Bottom <= 0 && rec.Top < 0)
                    {
                        scaleh = (Math.Abs(rec.Top)) / (180.0);
                    }
                    else if (rec.Bottom > 0 && rec.Top <= 0)
                    {
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Height - 250);
                        if (scaleh < (Math.Abs(rec.Top)) / (180))
                        {
                            scaleh = (Math.Abs(rec.Top)) / (180);
                        }
                    }
                    else
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Height - 250);

                    if (scale < scaleh)
                        scale = scaleh;

                    ps.iGridWidthReal = (int)(ps.iGridWidth * scale);
                    break;
                // At plus or minus 90 degrees the width and height of picMain swap roles in the
                // divisors.
                case 90:
                    scale = wMax / (picMain.Height / 2 - 50);
                    if (rec.Bottom <= 0 && rec.Top < 0)
                    {
                        scaleh = (Math.Abs(rec.Top)) / (180);
                    }
                    else if (rec.Bottom > 0 && rec.Top <= 0)
                    {
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Width - 250);
                        if (scaleh < (Math.Abs(rec.Top)) / (180))
                        {
                            scaleh = (Math.Abs(rec.Top)) / (180);
                        }
                    }
                    else
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Width - 250);

                    if (scale < scaleh)
                        scale = scaleh;

                    ps.iGridWidthReal = (int)(ps.iGridWidth * scale);
                    break;
                case -90:
                    scale = wMax / (picMain.Height - 50);
                    if (rec.Bottom <= 0 && rec.Top < 0)
                    {
                        scaleh = (Math.Abs(rec.Top)) / (180);
                    }
                    else if (rec.Bottom > 0 && rec.Top <= 0)
                    {
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Width - 250);
                        if (scaleh < (Math.Abs(rec.Top)) / (180))
                        {
                            scaleh = (Math.Abs(rec.Top)) / (180);
                        }
                    }
                    else
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Width - 250);

                    if (scale < scaleh)
                        scale = scaleh;

                    ps.iGridWidthReal = (int)(ps.iGridWidth * scale);

                    break;
                case 180:
                    scale = wMax / (picMain.Width / 2 - 50);
                    if (rec.Bottom <= 0 && rec.Top < 0)
                    {
                        scaleh = (Math.Abs(rec.Top)) / (180);
                    }
                    else if (rec.Bottom > 0 && rec.Top <= 0)
                    {
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Height - 250);
                        if (scaleh < (Math.Abs(rec.Top)) / (180))
                        {
                            scaleh = (Math.Abs(rec.Top)) / (180);
                        }
                    }
                    else
                        scaleh = (Math.Abs(rec.Bottom)) / (picMain.Height - 250);

                    if (scale < scaleh)
                        scale = scaleh;

                    ps.iGridWidthReal = (int)(ps.iGridWidth * scale);
                    break;
                // Any other angle leaves the previous iGridWidthReal, which is still rounded
                // below.
                default:
                    break;
            }

            // Integer division rounds down to a multiple of 5, for example 573 becomes 570 and 4
            // becomes 0.
            ps.iGridWidthReal = ps.iGridWidthReal / 5 * 5;

            // Keeps the grid width from being 0 when the computed width is below 5.
            if (ps.iGridWidthReal == 0) ps.iGridWidthReal = 5;
        }

        /// <summary>
        /// The pan buttons sit over picMain, so entering any of them resets its cursor to the
        /// arrow.
        /// </summary>
        private void btLeft_MouseEnter(object sender, EventArgs e)
        {
            picMain.Cursor = Cursors.Arrow;
        }
        private void btUp_MouseEnter(object sender, EventArgs e)
        {
            picMain.Cursor = Cursors.Arrow;
        }
        private void btRight_MouseEnter(object sender, EventArgs e)
        {
            picMain.Cursor = Cursors.Arrow;
        }
        private void btDown_MouseEnter(object sender, EventArgs e)
        {
            picMain.Cursor = Cursors.Arrow;
        }
        private void tsnmHelp_Click(object sender, EventArgs e)
        {
            help p = new help();
            p.ShowDialog();
        }
        /// <summary>
        /// Resets the editor to an empty state. It points fsCurrent at field set 0, allocates every
        /// point array at Program.iPointCount (Program.iPointCountM for the M arrays), clears the
        /// selection, copy and undo lists with their step counters, and resets all status flags and
        /// counters. Callers depend on it clearing bDone, bCancel and bOverTime, and on it setting
        /// iCommunictionMode to 0.
        /// </summary>
        private void InitialUserData()
        {
            iCurrentFieldSet = 0;
            fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];

            pProtectField = new PointF[Program.iPointCount];
            pProtectAll = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pAlarmAll = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            pProtectZone3All = new PointF[Program.iPointCount];
            ptsReal = new PointF[Program.iPointCount];
            ptsScan = new PointF[Program.iPointCount];
            ptsScanM = new PointF[Program.iPointCountM];
            Intensity1 = new int[Program.iPointCountM];


            recSelected = new RectangleF();
            iFieldSelected = 0;
            iCommunictionMode = 0;
            iToolType = -1;

            iShowAllPoints = 1;
            // Both view centers are placed at half the width and 200 pixels above the bottom, so
            // they depend on the current picture sizes.
            iCenterXD = picMainD.Width / 2;
            iCenterYD = picMainD.Height - 200;

            iCenterX = picMain.Width / 2;
            iCenterY = picMain.Height - 200;
            // An empty editor counts as saved, so opening a project right after this won't prompt.
            bSaved = true;
            bHaveRead = false;
            bPointsEdited = false;
            bOSSDerr = false;
            bCommunicating = false;
            bConfig = false;
            bEDMerr = false;
            bSystemErr = false;
            bDirty = false;
            bDone = false;
            bShow = false;
            bOverTime = false;
            bUsbOut = false;
            bCancel = false;

            iProgressValue = 0;
            strContent = "";
            strTranslateResult = "";
            iCount = 0;
            iSendCount = 0;
            iTimesToBreak = 0;

            strCurDevName = "";
            strCurDevType = "";
            strCurDevDescription = "";

            alSelected.Clear();
            alCopied.Clear();
            alEdit1.Clear();
            alEdit2.Clear();
            alEdit3.Clear();
            alEdit4.Clear();
            alEdit5.Clear();
            alEdit6.Clear();
            alEdit7.Clear();
            alEdit8.Clear();
            alEdit9.Clear();
            alEdit10.Clear();
            alEdit11.Clear();
            alEdit12.Clear();
            alEdit13.Clear();
            alEdit14.Clear();
            alEdit15.Clear();
            alEdit16.Clear();
            // -1 puts each undo pointer before the first entry of its cleared list.
            iCurrentStep1 = -1;
            iCurrentStep2 = -1;
            iCurrentStep3 = -1;
            iCurrentStep4 = -1;
            iCurrentStep5 = -1;
            iCurrentStep6 = -1;
            iCurrentStep7 = -1;
            iCurrentStep8 = -1;
            iCurrentStep9 = -1;
            iCurrentStep10 = -1;
            iCurrentStep11 = -1;
            iCurrentStep12 = -1;
            iCurrentStep13 = -1;
            iCurrentStep14 = -1;
            iCurrentStep15 = -1;
            iCurrentStep16 = -1;

            // Restores the default device address that the Ethernet connect dialog shows first.
            CurrentIP[0] = 192;
            CurrentIP[1] = 168;
            CurrentIP[2] = 10;
            CurrentIP[3] = 237;
        }
        /// <summary>
        /// Repaints all sixteen preview panes, picMain and picMainD.
        /// </summary>
        private void AllViewWindowsRefresh()
        {
            picView1.Invalidate();
            picView2.Invalidate();
            picView3.Invalidate();
            picView4.Invalidate();
            picView5.Invalidate();
            picView6.Invalidate();
            picView7.Invalidate();
            picView8.Invalidate();
            picView9.Invalidate();
            picView10.Invalidate();
            picView11.Invalidate();
            picView12.Invalidate();
            picView13.Invalidate();
            picView14.Invalidate();
            picView15.Invalidate();
            picView16.Invalidate();
            picMain.Invalidate();
            picMainD.Invalidate();
        }

        /// <summary>
        /// Same as ckbCase1_Click, for caseset[4], the fifth preview and the C5 combos.
        /// </summary>
        private void ckbCase5_Click(object sender, EventArgs e)
        {
            cmbC5z1.Enabled = ckbCase5.Checked;
            cmbC5z2.Enabled = ckbCase5.Checked;
            cmbC5z3.Enabled = ckbCase5.Checked;
            cmbC5z4.Enabled = ckbCase5.Checked;

            picView5.Enabled = ckbCase5.Checked;
            picView5.BackColor = picView5.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC5z1.SelectedIndex = 2;
            cmbC5z2.SelectedIndex = 2;
            cmbC5z3.SelectedIndex = 2;
            cmbC5z4.SelectedIndex = 2;
            ps.caseset[4].bEnabled = ckbCase5.Checked;
            if (ckbCase5.Checked)
            {
                ps.caseset[4].bZ1 = 3;
                ps.caseset[4].bZ2 = 3;
                ps.caseset[4].bZ3 = 3;
                ps.caseset[4].bZ4 = 3;
            }
            else
            {
                ps.caseset[4].bZ1 = 0;
                ps.caseset[4].bZ2 = 0;
                ps.caseset[4].bZ3 = 0;
                ps.caseset[4].bZ4 = 0;
            }

            bSaved = false;
        }


    }
}
