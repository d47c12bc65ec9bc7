/*
 * Loads a saved laser-scanner project, paints the scan view and handles window closing for the
 * main form. LoadProject has DeSerializeNow read the binary project file into psOpenFile, checks
 * it, resets user data and copies the chosen field set's three zones into screen points.
 * SerializeNow later converts the edited screen points back into the current field set.
 * picMain_Paint draws the grid or sector background through DrawBackground and then the scan data,
 * using the shared origin iCenterX/iCenterY and the scale dScale; picMain_MouseMove reads the same
 * values to show coordinates and moves the origin when panning. Closing the form stops the TCP
 * thread and connection and, if bIpChanged is set, restores the first IP-enabled adapter through
 * WMI.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Media;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class frmMainM : Form
    {
        #region Click事件
        //加载保存的项目
        private void LoadProject()
        {
            // Any exception thrown during the load ends in the single catch below, which only
            // shows a message. State already changed by then, for example ps being replaced, is
            // not rolled back.
            try
            {
                // A fresh object is assigned first. DeSerializeNow replaces it only when the file
                // exists and is not empty, so an empty file leaves this default object to be
                // checked below.
                psOpenFile = new ProjectSerialize();
                // A missing file returns false, and the load ends with no message.
                if (!DeSerializeNow())
                { return; }
                // The description string acts as a file signature. A file from another kind of
                // project stops the load before any current state is touched.
                if (psOpenFile.sDeviceDescription != "RALTAVEL")
                {
                    MessageBox.Show("文件类型错误！");
                    return;
                }
                string sWarning = "";
                // The project holds no network settings, so the device's address, mask and
                // gateway are kept across InitialUserData.
                byte[] ip = (byte[])CurrentIP.Clone(), mask = (byte[])CurrentSubNet.Clone(), gate = (byte[])DefaultNetGate.Clone();
                // This compares against the still-loaded project, so the check must come before ps
                // is replaced.
                if (ps.ModelNumber != psOpenFile.ModelNumber)
                {
                    string sMessage;
                    // sWarning is still empty here, so the dialog shows only the current device
                    // type text.
                    sMessage = strCurDevType + "，" + sWarning;
                    if (MessageBox.Show(this, sMessage, "设备类型改变告警", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                    {
                        // Cancel leaves the current project untouched. OK switches the geometry to
                        // the file's model, resets user data and only then adopts the loaded
                        // project.
                        SetModelGeometry(psOpenFile.ModelNumber);
                        InitialUserData();
                        ps = psOpenFile;
                    }
                    else return;
                }
                else
                {
                    // iCommunictionMode is saved before InitialUserData and restored after it, so
                    // for a same-model load the reset leaves the communication mode as it was.
                    int icom = iCommunictionMode; InitialUserData(); iCommunictionMode = icom;
                    ps = psOpenFile;
                }
                // This runs after either branch, so the address, mask and gateway held in memory
                // come out of the load unchanged.
                CurrentIP = ip; CurrentSubNet = mask; DefaultNetGate = gate;

                //获取系统配置信息
                GetConfiguration(ps);
                //读区域用户信息
                //获取第一个有效的区域的序号
                InitTools();
                // The code treats -1 as meaning no usable field set. Any other value is used
                // directly as an index into ps.alFieldSets.
                iCurrentFieldSet = getMinEnableFieldSetNumber();

                if (iCurrentFieldSet != -1)
                {
                    // Zone 1 goes to pProtectField, zone 2 to pAlarmField and zone 3 to
                    // pProtectZone3. SerializeNow uses the same pairing when writing back, so the
                    // two methods must change together.
                    fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];
                    // These conversions run after GetConfiguration has set dScale from the newly
                    // loaded project.
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                        pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
                        pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
                    }
                }
                else
                {
                    // With no usable field set, the screen arrays and the new FieldSet's six point
                    // arrays are allocated at Program.iPointCount length. Drawing and SerializeNow
                    // therefore still find arrays of the expected size.
                    pProtectField = new PointF[Program.iPointCount];
                    pProtectAll = new PointF[Program.iPointCount];
                    pAlarmField = new PointF[Program.iPointCount];
                    pAlarmAll = new PointF[Program.iPointCount];
                    pProtectZone3 = new PointF[Program.iPointCount];
                    pProtectZone3All = new PointF[Program.iPointCount];
                    // This FieldSet is not added to ps.alFieldSets. With iCurrentFieldSet at -1,
                    // SerializeNow's range check skips writing it back.
                    fsCurrent = new FieldSet();
                    fsCurrent.field_Name = "Filed 0";
                    fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
                    fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
                    fsCurrent.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fsCurrent.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
                    fsCurrent.pfAllProtectZone3 = new PointF[Program.iPointCount];
                }

                //更新显示
                AllViewWindowsRefresh();
            }
            catch (Exception)
            {
                MessageBox.Show("项目数据加载错误！");
            }

        }

        //关闭
        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //工具栏系统信息事件
        private void tsbInfor_Click(object sender, EventArgs e)
        {
            // Both check marks are derived from the panel's new visibility, so the panel, its menu
            // item and its toolbar button stay in step.
            panelDevice.Visible = !panelDevice.Visible;
            tsmInformation.Checked = panelDevice.Visible;
            tsbInfor.Checked = panelDevice.Visible;
        }

        //工具栏树形列表事件
        private void tsbTreeview_Click(object sender, EventArgs e)
        {
            // Toggles the tree panel. The menu check shows visible when the panel is not
            // collapsed, and ResetZeroPoint runs after the layout has changed.
            splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
            tsmTreeView.Checked = !splitContainer1.Panel1Collapsed;
            ResetZeroPoint();
        }

        //工具条系统状态栏事件
        private void tsbStatus_Click(object sender, EventArgs e)
        {
            statusSystem.Visible = !statusSystem.Visible;
            tsmStatus.Checked = statusSystem.Visible;
            tsbStatus.Checked = statusSystem.Visible;
        }
        #endregion

        #region frmMainM_FormClosing
        //窗口正关闭时事件
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An unsaved edit asks for confirmation. Cancel sets e.Cancel and returns before any
            // thread, connection or network state is touched, so the form stays fully working.
            if (!bSaved)
            {
                if (MessageBox.Show(this, "当前编辑没有保存，是否不保存退出！", "警告！", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    Visible = false;
                    bClosed = true;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            // This repeats the OK branch so a saved project reaches the same state. bClosed is set
            // before the thread is stopped.
            this.Visible = false;
            bClosed = true;
            if (threadForTcpReadAndWrite != null)
            {
                // The thread is aborted only while it is still running. The short sleep gives it
                // time to end before the network stream and client are closed below.
                if (threadForTcpReadAndWrite.IsAlive || threadForTcpReadAndWrite.ThreadState == System.Threading.ThreadState.WaitSleepJoin || threadForTcpReadAndWrite.ThreadState == System.Threading.ThreadState.Running)
                {
                    threadForTcpReadAndWrite.Abort();
                    System.Threading.Thread.Sleep(10);
                }
            }

            // The stream is closed before its client, and the stream is only checked when a client
            // exists.
            if (tcpClient != null)
            {
                if (netStreamReadAndWrite != null)
                {
                    netStreamReadAndWrite.Close();
                }
                tcpClient.Close();
            }
            // When bIpChanged is set, the saved original adapter setting is written back before
            // the program ends.
            if (bIpChanged)
            {
                string oriIpAdr = "";
                for (int i = 0; i < sIpAdrOri.Length; i++)
                {
                    oriIpAdr += sIpAdrOri[i];
                }
                ManagementBaseObject inPar = null;
                ManagementClass mc = null;
                // Passing an observer makes the WMI method calls asynchronous.
                // obsForIPRecover_Completed is attached to its Completed event, and the wait loop
                // below polls bIpRecovered.
                ManagementOperationObserver ob = new ManagementOperationObserver();
                ob.Completed += new CompletedEventHandler(obsForIPRecover_Completed);

                //获取所有网卡
                mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                // Only the first adapter whose IPEnabled is true is changed; the break at the end
                // of the loop body skips every later adapter.
                foreach (ManagementObject mo in moc)
                {
                    //判断是否开启
                    if (!(bool)mo["IPEnabled"])
                        continue;

                    //自动获取
                    if (bDHCP)
                    {
                        // bDHCP chooses between switching the adapter back to DHCP and re-applying
                        // the saved static address and mask.
                        mo.InvokeMethod(ob, "EnableDHCP", null);
                    }
                    else
                    {
                        //静态IP地址
                        //设置执行权限
                        inPar = mo.GetMethodParameters("EnableStatic");
                        //设置参数
                        inPar["IPAddress"] = sIpAdrOri;
                        // WMI's EnableStatic takes string arrays for the address and the mask, and
                        // sIpAdrOri and sIpSubMaskOri are passed as they are.
                        inPar["SubnetMask"] = sIpSubMaskOri;
                        mo.InvokeMethod(ob, "EnableStatic", inPar, null);
                    }

                    break;
                }
                // Waits at most 20 × 100 ms, about 2 seconds, for bIpRecovered. If the change
                // takes longer, closing goes on anyway.
                int iWind = 0;
                while (!bIpRecovered && iWind < 20)
                {
                    Thread.Sleep(100);
                    iWind += 1;
                }
            }
        }
        #endregion

        #region 方法
        //保存数据
        public void SerializeNow()
        {
            // Writes back only when a valid field set is current and points were edited; an index
            // of -1, an index past the end, or no edit leaves the project unchanged. Nothing is
            // written to a file here: only the in-memory project changes.
            if ((ps != null) && (iCurrentFieldSet < ps.alFieldSets.Count) && (iCurrentFieldSet > -1) && (bPointsEdited))
            {
                // iFieldSelected picks the single zone that is copied back. 0 copies pProtectField
                // into zone 1, 1 copies pAlarmField into zone 2, and any other value copies
                // pProtectZone3 into zone 3; the other two zones keep their stored points.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    if (iFieldSelected == 0)
                    {
                        fsCurrent.pfProtectZone1[i] = ScreenToPhysics(pProtectField[i]);
                    }
                    else if (iFieldSelected == 1)
                    {
                        fsCurrent.pfProtectZone2[i] = ScreenToPhysics(pAlarmField[i]);

                    }
                    else fsCurrent.pfProtectZone3[i] = ScreenToPhysics(pProtectZone3[i]);
                }
                // All three derived arrays are rebuilt from the stored zone points, including the
                // two zones that were not edited this time.
                fsCurrent.pfAllProtectZone1 = GetAllPhysicsPoints(fsCurrent.pfProtectZone1);
                fsCurrent.pfAllProtectZone2 = GetAllPhysicsPoints(fsCurrent.pfProtectZone2);
                fsCurrent.pfAllProtectZone3 = GetAllPhysicsPoints(fsCurrent.pfProtectZone3);
                // Storing fsCurrent back at its index keeps ps.alFieldSets in step with the edited
                // copy.
                ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
                // Clearing the flag means a second call without new edits does nothing. Invalidate
                // repaints the view with the saved points.
                bPointsEdited = false;
                picMain.Invalidate();
            }
        }

        /// <summary>
        /// 数据读取
        /// </summary>
        /// <returns></returns>
        public bool DeSerializeNow()
        {
            // Returns true whenever the file exists, even when the file is empty and nothing is
            // read.
            if (File.Exists(strfile))
            {
                FileStream strm = new FileStream(strfile, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (strm.Length > 0)
                {
                    //存储readwrite数据的类     
                    BinaryFormatter R_bf = new BinaryFormatter();
                    // BinaryFormatter uses the binder to resolve the type names stored in the file
                    // while it rebuilds the object graph.
                    R_bf.Binder = new ProjectSerializeBinder();
                    //从文件strm中反序列化构造对象objread     
                    psOpenFile = (ProjectSerialize)R_bf.Deserialize(strm);
                }
                strm.Close();
                return true;
            }
            else
            {
                return false;
            }
        }

        //获取系统配置信息
        private bool GetConfiguration(ProjectSerialize ps)
        {
            try
            {
                // Model numbers that are not listed leave strCurDevType and strCurDevDescription
                // as they were, so the labels keep the previous text.
                switch (ps.ModelNumber)
                {
                    case "RALTAVEL-1227DE":
                        strCurDevType = "当前设备类型：RALTAVEL-1227DE";
                        strCurDevDescription = "当前设备描述：实现半径12米@10％反射率、角度270°二维区域扫描";
                        break;
                    case "RALTAVEL-2027DE":
                        strCurDevType = "当前设备类型：RALTAVEL-2027DE";
                        strCurDevDescription = "当前设备描述：实现半径20米@10％反射率、角度270°二维区域扫描";
                        break;
                    case "RALTAVEL-3027DE":
                        strCurDevType = "当前设备类型：RALTAVEL-3027DE";
                        strCurDevDescription = "当前设备描述：实现半径30米@10％反射率、角度270°二维区域扫描";
                        break;
                    case "RALTAVEL-4027DE":
                        strCurDevType = "当前设备类型：RALTAVEL-4027DE";
                        strCurDevDescription = "当前设备描述：实现半径40米@10％反射率、角度270°二维区域扫描";
                        break;
                    case "RALTAVEL-1236DE":
                        strCurDevType = "当前设备类型：RALTAVEL-1236DE";
                        strCurDevDescription = "当前设备描述：实现半径12米@10％反射率、角度360°二维区域扫描";
                        break;
                    case "RALTAVEL-2036DE":
                        strCurDevType = "当前设备类型：RALTAVEL-2036DE";
                        strCurDevDescription = "当前设备描述：实现半径20米@10％反射率、角度360°二维区域扫描";
                        break;
                    case "RALTAVEL-3036DE":
                        strCurDevType = "当前设备类型：RALTAVEL-3036DE";
                        strCurDevDescription = "当前设备描述：实现半径30米@10％反射率、角度360°二维区域扫描";
                        break;
                    case "RALTAVEL-4036DE":
                        strCurDevType = "当前设备类型：RALTAVEL-4036DE";
                        strCurDevDescription = "当前设备描述：实现半径40米@10％反射率、角度360°二维区域扫描";
                        break;
                }
                lbDeviceName.Text = strCurDevName;
                lbDeviceType.Text = strCurDevType;
                lbDeviceDescription.Text = strCurDevDescription;

                // dScale is 100 times the physical length of one pixel. With iGridWidthReal 1000
                // and iGridWidth 50, one pixel is 20 units and dScale is 2000. picMain_MouseMove
                // and the sensing circles divide by dScale / 100 to undo the factor.
                dScale = (double)(ps.iGridWidthReal) * 100 / ps.iGridWidth;  //控制设备的分辨率为10cm
                return false;
            }
            catch (Exception)
            {
                MessageBox.Show("系统配置错误！");
                return false;
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pic"></param>
        private void DrawBackground(Graphics g, PictureBox pic)
        {
            try
            {
                // dScale is recomputed from the current project on every paint, so a grid change
                // shows on the next repaint without calling GetConfiguration.
                dScale = (double)(ps.iGridWidthReal) * 100 / ps.iGridWidth;  //控制设备的分辨率为10cm
                //显示背景和防护区区域的
                Pen p = new Pen(Color.Gray);
                //虚线
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                Color c = Color.FromArgb(128, Color.Gray);
                SolidBrush b = new SolidBrush(c);

                //计算设备屏蔽区域范围
                float iDeadZone = (float)(ps.dRadiusDead * ps.iGridWidth / ps.iGridWidthReal);
                // iDeadZone above is the dead radius in pixels; dRadiusDead 500 with iGridWidth 50
                // and iGridWidthReal 1000 gives 25. This square, with sides of twice that radius
                // around the origin, bounds the dead-area disc.
                RectangleF rDeadArea = new RectangleF(iCenterX - iDeadZone, iCenterY - iDeadZone, iDeadZone * 2, iDeadZone * 2);

                //右侧扇形区域范围
                RectangleF rArea = new RectangleF(iCenterX - 150000 * ps.iGridWidth / ps.iGridWidthReal, iCenterY - 150000 * ps.iGridWidth / ps.iGridWidthReal,
                    150000 * 2 * ps.iGridWidth / ps.iGridWidthReal, 150000 * 2 * ps.iGridWidth / ps.iGridWidthReal);

                //显示上侧界线
                UpLine = (int)((iCenterY - picMain.Top) / ps.iGridWidth);
                // UpLine counts whole grid spacings from the origin up to picMain.Top, then steps
                // one further from zero so a line just beyond the edge is drawn. iCenterY 300, Top
                // 0 and iGridWidth 50 give 6, then 7; a count of 0 becomes 1.
                UpLine = UpLine < 0 ? UpLine - 1 : UpLine + 1;
                //显示下侧界线
                BottomLine = (int)((iCenterY - picMain.Bottom) / ps.iGridWidth);
                // BottomLine works the same way downward. iCenterY 300 and Bottom 600 give -6,
                // then -7, so the loop from -7 to 7 draws horizontal lines from y 650 to y -50.
                BottomLine = BottomLine < 0 ? BottomLine - 1 : BottomLine + 1;
                //显示左侧界线
                LeftLine = (int)((picMain.Left - iCenterX) / ps.iGridWidth);
                // The left and right limits use picMain.Left and picMain.Right, the control's
                // edges in its parent, in the same way as the vertical limits above.
                LeftLine = LeftLine < 0 ? LeftLine - 1 : LeftLine + 1;
                //显示右侧界线
                RightLine = (int)((picMain.Right - iCenterX) / ps.iGridWidth);
                RightLine = RightLine < 0 ? RightLine - 1 : RightLine + 1;

                // iCoordinateMode 0 draws a square grid. Any other value draws concentric rings
                // with angle rays.
                if (iCoordinateMode == 0)//坐标模式
                {
                    // Grid lines sit at the same pixels for every rotation; only the label signs
                    // change. At 0 both axes count positive up and right, at 90 the vertical
                    // labels are negated, at 180 both are negated, and any other angle negates the
                    // horizontal labels.
                    if (iRotateAngle == 0)
                    {
                        //横向的线
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                            g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                        }
                        //竖向的线
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);
                            // The zero label on the vertical lines is skipped because the
                            // horizontal loop already writes 0 at the origin.
                            if (i != 0)
                            {
                                g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                            }
                        }
                    }
                    else if (iRotateAngle == 90)
                    {
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                            g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                        }
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);
                            if (i != 0)
                            {
                                g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                            }
                        }
                    }
                    else if (iRotateAngle == 180)
                    {
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                            g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                        }
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);
                            if (i != 0)
                            {
                                g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                            }
                        }
                    }
                    else
                    {
                        for (int i = BottomLine; i <= UpLine; i++)
                        {
                            g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                            g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                        }
                        for (int i = LeftLine; i <= RightLine; i++)
                        {
                            g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);
                            if (i != 0)
                            {
                                g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                            }
                        }
                    }
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    //draw dead area 显示不能够识别的区域
                    g.FillPie(b, rDeadArea.X, rDeadArea.Y, rDeadArea.Width, rDeadArea.Height, 0, 360);
                    //draw sensing area 
                    RectangleF rectangleShowProtectedArea = new RectangleF((float)(iCenterX - Program.dLaserZone1Distance * 100 / dScale), (float)(iCenterY - Program.dLaserZone1Distance * 100 / dScale), (float)((Program.dLaserZone1Distance * 200) / dScale), (float)((Program.dLaserZone1Distance * 200) / dScale));
                    // The sensing circle's radius in pixels is dLaserZone1Distance × 100 / dScale.
                    // With dScale 2000 (20 units per pixel), a distance of 12000 gives 600 pixels.
                    g.DrawEllipse(Pens.Red, rectangleShowProtectedArea);
                }
                else//扇形模式
                {
                    // In sector mode the dead area is a pie rather than a full disc. It starts at
                    // 180 − dStartAngle + iRotateAngle degrees and sweeps 180 + 2 × dStartAngle,
                    // clockwise as GDI+ measures. dStartAngle 45 with no rotation gives a 270° pie
                    // starting at 135°.
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    //draw dead area ，以激光头为中心，单位为像素扇形的区域
                    g.FillPie(b, rDeadArea.X, rDeadArea.Y, rDeadArea.Width, rDeadArea.Height, (float)(180 - Program.dStartAngle + iRotateAngle), (float)(180 + Program.dStartAngle * 2));
                    if (iDeadZone > 0)
                    {
                        g.FillPie(b, rDeadArea.X, rDeadArea.Y, rDeadArea.Width, rDeadArea.Height, (float)(180 - Program.dStartAngle + iRotateAngle), (float)(180 + Program.dStartAngle * 2));
                    }

                    #region 计算背景宽度
                    //计算需要显示的背景范围，扇形
                    double dMaxWidth = Math.Sqrt(iCenterX * iCenterX + iCenterY * iCenterY);
                    // dMaxWidth ends as the distance from the origin to the farthest of the
                    // picture's four corners, so the rings reach every visible pixel.
                    if (dMaxWidth < Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + iCenterY * iCenterY))
                    {
                        dMaxWidth = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + iCenterY * iCenterY);
                    }
                    if (dMaxWidth < Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY - pic.Height) * (iCenterY - pic.Height)))
                    {
                        dMaxWidth = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }
                    if (dMaxWidth < Math.Sqrt(iCenterX * iCenterX + (iCenterY - pic.Height) * (iCenterY - pic.Height)))
                    {
                        dMaxWidth = Math.Sqrt(iCenterX * iCenterX + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }
                    // dMinWidth is the distance from the origin to the nearest point of the
                    // picture. It is 0 when the origin is inside, the gap to one edge when the
                    // origin lies beside that side, and the distance to a corner when it lies
                    // diagonally outside. An origin at (-100, 200) on an 800×600 picture gives
                    // 100.
                    double dMinWidth = 0;
                    if (iCenterX <= 0 && iCenterY <= 0)
                    {
                        dMinWidth = Math.Sqrt(iCenterX * iCenterX + iCenterY * iCenterY);
                    }
                    else if (iCenterX <= 0 && iCenterY > 0 && iCenterY <= pic.Height)
                    {
                        dMinWidth = Math.Abs(iCenterX);
                    }
                    else if (iCenterX <= 0 && iCenterY > pic.Height)
                    {
                        dMinWidth = Math.Sqrt(iCenterX * iCenterX + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }
                    else if (iCenterX > 0 && iCenterX <= pic.Width && iCenterY <= 0)
                    {
                        dMinWidth = Math.Abs(iCenterY);
                    }
                    else if (iCenterX > 0 && iCenterX <= pic.Width && iCenterY > 0 && iCenterY <= pic.Height)
                    {
                        dMinWidth = 0;
                    }
                    else if (iCenterX > 0 && iCenterX <= pic.Width && iCenterY > pic.Height)
                    {
                        dMinWidth = Math.Abs(iCenterY - pic.Height);
                    }
                    else if (iCenterX > pic.Width && iCenterY <= 0)
                    {
                        dMinWidth = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + iCenterY * iCenterY);
                    }
                    else if (iCenterX > pic.Width && iCenterY > 0 && iCenterY <= pic.Height)
                    {
                        dMinWidth = Math.Abs(iCenterX - pic.Width);
                    }
                    else
                    {
                        dMinWidth = Math.Sqrt((iCenterX - pic.Width) * (iCenterX - pic.Width) + (iCenterY - pic.Height) * (iCenterY - pic.Height));
                    }
                    #endregion

                    #region 画出背景线
                    // Rings start at the whole grid step at or below dMinWidth and stop at
                    // dMaxWidth, so rings that cannot cross the picture are skipped. With
                    // dMinWidth 100 and iGridWidth 50, the first ring is i = 2.
                    for (int i = (int)(dMinWidth / ps.iGridWidth); i <= dMaxWidth / ps.iGridWidth; i++)
                    {
                        // Each ring is the circle of radius i grid spacings around the origin,
                        // labelled with i × iGridWidthReal at its four axis points.
                        RectangleF r = new RectangleF((int)(iCenterX - ps.iGridWidth * i), (int)(iCenterY - ps.iGridWidth * i), ps.iGridWidth * 2 * i, ps.iGridWidth * 2 * i);//用于grid数量
                        g.DrawEllipse(p, r);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY + i * ps.iGridWidth);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX - i * ps.iGridWidth, iCenterY);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY);
                    }


                    // The eleven rays run from the origin to points 150000 physical units away at
                    // physical angles of -45°, -30°, 0°, 30°, 60°, 90°, 120°, 150°, 180°, 210° and
                    // 225°, placed on screen by PhysicsToScreen.
                    PointF p1 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(-0.7853981633974483)), (float)(150000 * Math.Sin(-0.7853981633974483))));

                    PointF p2 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(-0.5235987755982988)), (float)(150000 * Math.Sin(-0.5235987755982988))));

                    PointF p3 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(0)), (float)(150000 * Math.Sin(0))));

                    PointF p4 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(0.5235987755982988)), (float)(150000 * Math.Sin(0.5235987755982988))));

                    PointF p5 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(1.0471975511965976)), (float)(150000 * Math.Sin(1.0471975511965976))));

                    PointF p6 = PhysicsToScreen(new PointF(0, 150000));

                    PointF p7 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(2.0943951023931953)), (float)(150000 * Math.Sin(2.0943951023931953))));

                    PointF p8 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(2.6179938779914944)), (float)(150000 * Math.Sin(2.6179938779914944))));

                    PointF p9 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(3.141592653589793)), (float)(150000 * Math.Sin(3.141592653589793))));

                    PointF p10 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(3.6651914291880923)), (float)(150000 * Math.Sin(3.6651914291880923))));

                    PointF p11 = PhysicsToScreen(new PointF((float)(150000 * Math.Cos(3.9269908169872414)), (float)(150000 * Math.Sin(3.9269908169872414))));

                    //画出扫描区域范围，扇形
                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p1);

                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p2);

                    // The 0°, 90° and 180° rays are drawn in red; the rest use the dashed gray
                    // pen.
                    g.DrawLine(Pens.Red, new PointF(iCenterX, iCenterY), p3);

                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p4);

                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p5);

                    g.DrawLine(Pens.Red, new PointF(iCenterX, iCenterY), p6);

                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p7);

                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p8);

                    g.DrawLine(Pens.Red, new PointF(iCenterX, iCenterY), p9);

                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p10);

                    g.DrawLine(p, new PointF(iCenterX, iCenterY), p11);

                    #endregion

                    //draw sensing area 
                    RectangleF rectangleShowProtectedArea = new RectangleF((float)(iCenterX - Program.dLaserZone1Distance * 100 / dScale), (float)(iCenterY - Program.dLaserZone1Distance * 100 / dScale), (float)((Program.dLaserZone1Distance * 200) / dScale), (float)((Program.dLaserZone1Distance * 200) / dScale));
                    // The sensing circle matches the one in grid mode. After either branch, a
                    // light-gray pie over rArea is painted last, on top of the grid. It starts at
                    // dStartAngle + iRotateAngle and sweeps 360 − dStartAngle − dEndAngle degrees,
                    // so 45 and 45 with no rotation give 270° starting at 45°.
                    g.DrawEllipse(Pens.Red, rectangleShowProtectedArea);
                }

                //draw shield area
                g.FillPie(Brushes.LightGray, rArea.X, rArea.Y, rArea.Width, rArea.Height, (float)Program.dStartAngle + iRotateAngle, (float)(360 - Program.dStartAngle - Program.dEndAngle));
            }
            catch (Exception)
            {
                MessageBox.Show("背景绘制出错！");
            }
        }

        /// <summary>
        /// 重绘背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void picMain_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Tool type 5 is the pan tool handled in picMain_MouseMove, so the hand cursor
                // shows while it is selected.
                if (iToolType == 5)
                {
                    this.picMain.Cursor = Cursors.Hand;
                }
                else this.picMain.Cursor = Cursors.Arrow;

                // The background is drawn first so the points in ptsScan are painted on top of it.
                DrawBackground(e.Graphics, picMain);
                DrawScanData(ptsScan, e.Graphics);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }

        }
        #endregion

        #region picMain_MouseMove
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMain_MouseMove(object sender, MouseEventArgs e)
        {
            // Any exception here is caught and ignored, so a failed lookup only leaves part of the
            // status text not updated.
            try
            {
                // Each move updates the status bar with the physical position, the distance from
                // the origin and the angle, even when no button is pressed.
                PointF p = ScreenToPhysics(e.Location);
                iRadiusTmp = (int)Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2));
                // iRadiusTmp keeps the distance in pixels, and iRadio converts it with dScale /
                // 100. 50 pixels at dScale 2000 gives 1000 units.
                double iRadio = Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2)) * dScale / 100;
                double dAngel = getAngel(e.X, e.Y);
                tslCoordinates.Text = "x:" + p.X + "mm,y:" + p.Y + "mm,R:" + Math.Round(iRadio, 2) + "mm,θ:" + Math.Round(dAngel, 2).ToString("F2");
                // getAngleID turns the angle into an index into Intensity for the echo-strength
                // readout.
                int iAngelID = getAngleID(dAngel);
                tsslRecoIntensity.Text = "回波强度：" + Intensity[iAngelID].ToString();
                if ((e.Button == System.Windows.Forms.MouseButtons.Left) && (iToolType == 5))//移动设备坐标
                {
                    // The first move with the button down only records pMoveStart. Later moves
                    // shift the origin by the change since the previous event.
                    if (pMoveStart != PointF.Empty)
                    {
                        float x = e.X - pMoveStart.X;
                        float y = e.Y - pMoveStart.Y;
                        // Each check converts a pixel distance with iGridWidthReal / iGridWidth
                        // and rejects the move if the origin would end more than 150000 physical
                        // units from the left, right, bottom or top edge. At 20 units per pixel,
                        // iCenterX cannot pass 7500. A rejected move returns without updating
                        // pMoveStart.
                        if ((iCenterX + x) * ps.iGridWidthReal / ps.iGridWidth > 150000)
                            return;
                        if ((-iCenterX - x + picMain.Width) * ps.iGridWidthReal / ps.iGridWidth > 150000)
                            return;
                        if ((-iCenterY - y + picMain.Height) * ps.iGridWidthReal / ps.iGridWidth > 150000)
                            return;
                        if ((iCenterY + y) * ps.iGridWidthReal / ps.iGridWidth > 150000)
                            return;
                        iCenterX += x;
                        iCenterY += y;
                        // The start point follows the mouse, so the next move adds only the new
                        // change.
                        pMoveStart.X = e.X;
                        pMoveStart.Y = e.Y;
                        picMain.Invalidate();
                    }
                    else
                    {
                        pMoveStart.X = e.X;
                        pMoveStart.Y = e.Y;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
