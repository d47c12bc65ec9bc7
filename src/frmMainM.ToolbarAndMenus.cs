/*
 * Runs the main window's toolbar and menu actions: saving and opening projects, toggling view
 * panels, connecting to the device over a serial port or TCP, and fitting the drawing to the
 * scanned contour. Each command method fills the shared buffer bsnd with a fixed four-byte header,
 * two fixed bytes, a two-byte checksum and a two-byte command code. It then resets iCount and
 * iSendCount, sets iReceiveBytesCount and iSendBytesCount, and writes ten bytes to serialPort1
 * when iCommunicationSelection is 0 or to TcpSocket otherwise. Show-all calls GetMaxRectangle,
 * ResetZeroPoint, adjustScale and RebuildPoints in that order, so the grid step and screen points
 * follow the new extent. Project saves call SerializeNow before SaveToFile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Media;
using System.Net.Sockets;
using System.Management;
namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        #region//参数值
        /// <summary>
        /// Hit-tests p against every entry of alSelected using a square tolerance of 3 pixels each
        /// way, so each point owns an inclusive 7x7 box. The first match wins and, as a side
        /// effect, is stored in pCurrentSelectPoint and iCurrentSelectPointId. Example: a point at
        /// (100,50) matches a click at (103,47) but not one at (104,50). An empty list returns
        /// false, and any exception, such as an entry that is not a Selectedpoint, also returns
        /// false.
        /// </summary>
        private bool IsInSelectedPoints(System.Drawing.Point p)
        {
            try
            {
                bool bre = false;
                if (alSelected.Count > 0)
                {
                    for (int i = 0; i < alSelected.Count; i++)
                    {
                        Selectedpoint ps = (Selectedpoint)alSelected[i];
                        if (p.X <= ps.p.X + 3 && p.X >= ps.p.X - 3 && p.Y >= ps.p.Y - 3 && p.Y <= ps.p.Y + 3)
                        {
                            bre = true;
                            pCurrentSelectPoint = ps.p;
                            iCurrentSelectPointId = ps.id;
                            break;
                        }
                    }
                }
                return bre;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the bounding box of the first Program.iPointCountM entries of pProtect. The
        /// running bounds start at zero rather than at the first point, so the result always
        /// contains the origin. Example: X values from 5 to 20 and Y values from 3 to 8 give (0, 0,
        /// 20, 8), not (5, 3, 15, 5). An all-zero array, as left by tspClearScan, gives an empty
        /// rectangle at the origin.
        /// </summary>
        private RectangleF GetMaxRectangle(PointF[] pProtect, PointF[] pAlarm, PointF[] pProtect3)
        {
            try
            {
                float lefttemp, righttemp, toptemp, bttemp;
                lefttemp = 0.0f; righttemp = 0.0f; toptemp = 0.0f; bttemp = 0.0f;
                // The array must hold at least Program.iPointCountM entries. A shorter or null
                // array falls into the catch, which shows a message and returns an empty
                // rectangle.
                for (int j = 0; j < Program.iPointCountM; j++)
                {
                    if (lefttemp > pProtect[j].X) lefttemp = pProtect[j].X;
                    if (righttemp < pProtect[j].X) righttemp = pProtect[j].X;
                    if (toptemp > pProtect[j].Y) toptemp = pProtect[j].Y;
                    if (bttemp < pProtect[j].Y) bttemp = pProtect[j].Y;
                }
                return new RectangleF(lefttemp, toptemp, righttemp - lefttemp, bttemp - toptemp);
            }
            catch (Exception)
            {
                // The empty Rectangle is converted implicitly to RectangleF, so callers still
                // receive a zero-sized extent after the message.
                MessageBox.Show("获得最大显示区域错误！");
                return new Rectangle(0, 0, 0, 0);
            }
        }

        #endregion

        #region//tcp通讯
        private void tsbShowAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the scanned contour ptsScan sets the extent here, so the view fits the
                // latest scan rather than the edited fields.
                RectangleF rec = this.GetMaxRectangle(ptsScan, null,null);//设定我们要用的最大显示范围
                // The zero point is reset before the scale is computed, and the points are rebuilt
                // after it, so that screen coordinates use the new grid step.
                ResetZeroPoint();
                adjustScale(rec);
                RebuildPoints();
                // While tool 2 has an active edge (pStart set), the cached screen points must be
                // read again from the rebuilt field arrays. If they were not, the highlighted
                // start and next points would stay at their old, unscaled positions.
                if (iToolType == 2 && !pStart.IsEmpty)
                {
                    if (iFieldSelected == 0)
                    {
                        pNext = pProtectField[iNext];
                        pStart = pProtectField[iNoStart];
                    }
                    else if (iFieldSelected == 1)
                    {
                        pNext = pAlarmField[iNext];
                        pStart = pAlarmField[iNoStart];
                    }
                    else if (iFieldSelected == 2)
                    {
                        pNext = pProtectZone3[iNext];
                        pStart = pProtectZone3[iNoStart];
                    }
                }
                picMain.Invalidate();
            }
            catch (Exception)
            {
                MessageBox.Show("全部显示出现错误!");
            }
        }

        /// <summary>
        /// Keeps the four pan buttons attached to the picture box edges: up and down are centred
        /// horizontally on the top and bottom edges, and left and right are centred vertically on
        /// the side edges. Integer division can leave a button one pixel off centre.
        /// </summary>
        private void picMain_Resize(object sender, EventArgs e)
        {
            btUp.Top = 0;
            btUp.Left = (picMain.Width - btUp.Width) / 2;
            btLeft.Left = 0;
            btLeft.Top = (picMain.Height - btLeft.Height) / 2;
            btDown.Top = picMain.Height - btDown.Height;
            btDown.Left = (picMain.Width - btDown.Width) / 2;
            btRight.Left = picMain.Width - btRight.Width;
            btRight.Top = (picMain.Height - btRight.Height) / 2;
        }
        /// <summary>
        /// Sends the command frame with code bytes 0x00, 0x01 and sets a ten-byte receive count.
        /// The checksum is the 16-bit sum of bytes 8 and 9, stored low byte first in bytes 6 and 7.
        /// Here 0x00 + 0x01 = 1, so byte 6 is 0x01 and byte 7 is 0x00. Returns false when the write
        /// or send throws, for example when the port is closed or TcpSocket is null.
        /// </summary>
        private bool CommunicationEstablished()
        {
            try
            {
                // These counters are shared with the receiving code, so they are cleared before
                // the new frame goes out.
                iSendCount = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0X5A;
                bsnd[2] = 0XA5;
                bsnd[3] = 0XAA;
                bsnd[4] = 0X04;
                bsnd[5] = 0X00;
                bsnd[8] = 0x00;//建立连接命令
                bsnd[9] = 0x01;
                UInt16 checksum = 0;
                for (int i = 8; i < 10; i++)
                {
                    checksum = (UInt16)(checksum + bsnd[i]);
                }
                bsnd[6] = (byte)checksum;
                bsnd[7] = (byte)(checksum >> 8);
               iReceiveBytesCount=10;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {
                    // With the threshold at 10, SerialPort raises DataReceived only after ten
                    // bytes are buffered. Discarding both buffers first keeps leftover bytes from
                    // an earlier exchange out of this reply.
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Same frame layout with code bytes 0x08, 0x01, giving a checksum of 0x09 in byte 6 and
        /// 0x00 in byte 7. iTimesToBreak is also cleared, and iReceiveBytesCount is set to 50 while
        /// the serial threshold stays at 10. All exceptions are swallowed, so callers get no signal
        /// that the send failed.
        /// </summary>
        private void ReadDirty()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0X5A;
                bsnd[2] = 0XA5;
                bsnd[3] = 0XAA;
                bsnd[4] = 0X04;
                bsnd[5] = 0X00;
                bsnd[8] = 0x08;//记录值中脏数据
                bsnd[9] = 0x01;
                UInt16 checksum = 0;
                for (int i = 8; i < 10; i++)
                {
                    checksum = (UInt16)(checksum + bsnd[i]);
                }
                bsnd[6] = (byte)checksum;
                bsnd[7] = (byte)(checksum >> 8);
                iReceiveBytesCount = 50;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Differs from ReadDirty only in the second code byte, 0x02, which makes the checksum
        /// 0x0A. It uses the same 50-byte receive count, and errors are likewise swallowed.
        /// </summary>
        private void CalibrateDirty()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                
                bsnd[0] = 0xFA;
                bsnd[1] = 0X5A;
                bsnd[2] = 0XA5;
                bsnd[3] = 0XAA;
                bsnd[4] = 0X04;
                bsnd[5] = 0X00;
                bsnd[8] = 0x08;//记录值中脏数据
                bsnd[9] = 0x02;
                UInt16 checksum = 0;
                for (int i = 8; i < 10; i++)
                {
                    checksum = (UInt16)(checksum + bsnd[i]);
                }
                bsnd[6] = (byte)checksum;
                bsnd[7] = (byte)(checksum >> 8);
                iReceiveBytesCount = 50;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {
                   
                   serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
            }
            catch(Exception)
            {
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            {
                this.timer1.Enabled = false;
                MessageBox.Show("通讯错误！");
            }
        }
        /// <summary>
        /// Sends the frame with code bytes 0x00, 0x02 (checksum 0x02) and resets the same counters,
        /// including iTimesToBreak. Returns true once the bytes are handed to the port or socket,
        /// and false if that throws.
        /// </summary>
        private bool ConnectionClose()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0X5A;
                bsnd[2] = 0XA5;
                bsnd[3] = 0XAA;
                bsnd[4] = 0X04;
                bsnd[5] = 0X00;
                bsnd[8] = 0x00;//关闭传感器
                bsnd[9] = 0x02;
                UInt16 checksum = 0;
                for (int i = 8; i < 10; i++)
                {
                    checksum = (UInt16)(checksum + bsnd[i]);
                }
                bsnd[6] = (byte)checksum;
                bsnd[7] = (byte)(checksum >> 8);
                iReceiveBytesCount = 10;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #region//事件处理
        /// <summary>
        /// Tool type 5 selects the move tool. InitTools runs before the repaint so the toolbar
        /// state is current when picMain redraws.
        /// </summary>
        private void tsbMove_Click(object sender, EventArgs e)
        {
            iToolType = 5;
            InitTools();
            picMain.Invalidate();
        }
        private void tsmNew_Click(object sender, EventArgs e)
        {
            // NewProject runs only on OK, because the message warns that the current data cannot
            // be recovered. Cancel leaves everything untouched.
            if (MessageBox.Show(this,"新建项目将清除当前数据，将不可恢复，请确认！", "警告！", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                NewProject();
            }
        }
        #endregion
        #region 视图区
        private void tsmInformation_Click(object sender, EventArgs e)
        {
            // The menu check mark is copied from the panel's new visibility, so the two cannot
            // drift apart after repeated clicks.
            panelDevice.Visible = !panelDevice.Visible;
            tsmInformation.Checked = panelDevice.Visible;
        }
        private void tsmTreeView_Click(object sender, EventArgs e)
        {
            // The check mark and the collapsed state of the left panel are switched together.
            // Checked means Panel1 is shown.
            if (tsmTreeView.Checked == true)
            {
                
                tsmTreeView.Checked = false;
                splitContainer1.Panel1Collapsed = true;
            }
            else
            {
                tsmTreeView.Checked = true;
                splitContainer1.Panel1Collapsed = false;
            }
        }
        private void tsmStatus_Click(object sender, EventArgs e)
        {
            statusSystem.Visible = !statusSystem.Visible;
            tsmStatus.Checked = statusSystem.Visible;
        }
        #endregion
        #region 工程菜单
        /// <summary>
        /// Saves to the current project path, or asks for one first when strfile is empty.
        /// Cancelling that dialog leaves strfile empty and writes nothing. SerializeNow always runs
        /// before SaveToFile.
        /// </summary>
        private void tsmImport_Click(object sender, EventArgs e)
        {
            if (strfile == "")
            {
                SaveFileDialog saveFileDialogTemp = new SaveFileDialog();
                saveFileDialogTemp.Filter = "项目文件(*.bin)|*.bin";
                if (saveFileDialogTemp.ShowDialog() == DialogResult.OK)
                {
                    strfile = saveFileDialogTemp.FileName;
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
        /// Always asks for a path. The chosen path also becomes strfile, so later saves through
        /// tsmImport go to the same file without asking.
        /// </summary>
        private void tsmExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog g = new SaveFileDialog();
            g.Filter = "项目文件(*.bin)|*.bin";
            if (g.ShowDialog() == DialogResult.OK)
            {
                strfile = g.FileName;
                SerializeNow();
                SaveToFile(strfile);
            }
        }
        /// <summary>
        /// When bSaved is false the user chooses Yes (save first), No (discard) or Cancel (abort
        /// the open). After Yes, cancelling the save dialog still continues to the open dialog
        /// without saving.
        /// </summary>
        private void tsmOpen_Click(object sender, EventArgs e)
        {
            if (!bSaved)
            {
                switch (MessageBox.Show(this, "项目没有保存，是否保存？", "警告！", MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        {
                            if (strfile == "")
                            {
                                SaveFileDialog saveFileDialogTemp = new SaveFileDialog();
                                saveFileDialogTemp.Filter = "项目文件(*.bin)|*.bin";
                                if (saveFileDialogTemp.ShowDialog() == DialogResult.OK)
                                {
                                    strfile = saveFileDialogTemp.FileName;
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
                        }
                    case DialogResult.No:
                        {
                            break;
                        }
                    case DialogResult.Cancel:
                        {
                            return;
                        }
                    default:
                        break;
                }
            }
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "项目文件(*.bin)|*.bin";
            if (f.ShowDialog() == DialogResult.OK)
            {
                // strfile is set before LoadProject is called. If the open dialog is cancelled,
                // the current path and project stay as they were.
                strfile = f.FileName;
                LoadProject();
            }

        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises the form's normal closing events rather than ending the process
            // directly.
            Close();
        }
        #endregion
        #region 链接操作
        /// <summary>
        /// The serial branch must close the port before PortName is changed, because SerialPort
        /// throws when its name is set while it is open. The handshake frame is written before the
        /// background receive thread starts. Any exception from either branch, including a port
        /// that cannot be opened, is shown as its message.
        /// </summary>
        private void tsbConnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (iCommunicationSelection == 0)
                {
                    frmConnect o = new frmConnect();
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        if (serialPort1.IsOpen) serialPort1.Close();
                        serialPort1.PortName = o.cmbPort.Text;
                        RadarSerialPortName = o.cmbPort.Text;
                        serialPort1.Open();
                        iCommunictionMode = 1;
                        bUsbOut = false;
                        bConnectQuery = true;
                        iTimesToBreak = 0;
                        CommunicationEstablished();
                        InitTools();                        
                        // A new thread is created on every successful connect. IsBackground lets
                        // the process exit without waiting for this loop.
                        threadReceiveAndSend = new Thread(ReceiveAndSendThread);
                        threadReceiveAndSend.IsBackground = true;
                        threadReceiveAndSend.Start();
                    }
                }
                else
                {
                    frmEthernetConnect o = new frmEthernetConnect(CurrentIP);
                    if (o.ShowDialog() != DialogResult.OK)
                        return;
                    // The Ethernet branch copies four address bytes from the dialog's selected
                    // device into CurrentIP. It then parses the subnet, gateway and port text
                    // boxes. Convert.ToByte throws on non-numeric text or values above 255; that
                    // lands in the catch and the TCP thread is not started.
                    Array.Copy(o.SelectRadarInfo.IpAddr, CurrentIP, 4);
                    CurrentSubNet[0] = Convert.ToByte(tbSubNetMask1.Text);
                    CurrentSubNet[1] = Convert.ToByte(tbSubNetMask2.Text);
                    CurrentSubNet[2] = Convert.ToByte(tbSubNetMask3.Text);
                    CurrentSubNet[3] = Convert.ToByte(tbSubNetMask4.Text);
                    DefaultNetGate[0] = Convert.ToByte(tbGate1.Text);
                    DefaultNetGate[1] = Convert.ToByte(tbGate2.Text);
                    DefaultNetGate[2] = Convert.ToByte(tbGate3.Text);
                    DefaultNetGate[3] = Convert.ToByte(tbGate4.Text);
                    UdpPort=Convert.ToInt32(tbUdpPort.Text);
                    TcpPort=Convert.ToInt32(tbTcpPort.Text);
                    // A fresh TcpClient is made for each connect. This branch sends no handshake
                    // frame itself and leaves iCommunictionMode unchanged.
                    tcpClient = new TcpClient();
                     bUsbOut = false;
                    bConnectQuery = true;
                    iTimesToBreak = 0;
                    iSendCount = 0;                    
                    threadReceiveAndSend = new Thread(ReceiveAndSendThreadTcp);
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
        /// iCommunictionMode is set to 100 before the close frame is sent. ConnectionClose catches
        /// its own exceptions and reports failure only through a return value, which is ignored
        /// here.
        /// </summary>
        private void tsbDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                iCommunictionMode = 100;
                ConnectionClose();

            }
            catch (Exception)
            {
                MessageBox.Show("设备错误！");
            }
        }
        #endregion
        #region 调试
        private void tspScanContour_Click(object sender, EventArgs e)
        {
            try
            {
                // The branch depends on the button's current caption. When it equals the literal
                // text, the mode becomes 3 and clearing the scan is enabled; any other caption
                // selects mode 2.
                if (tspScanContour.Text == "扫描轮廓线")
                {
                    iCommunictionMode = 3;
                    tspClearScan.Enabled = true;
                    InitTools();
                }
                else
                {
                    iCommunictionMode = 2;
                    InitTools();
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
                // The scan array is replaced with a zeroed one of Program.iPointCountM points, so
                // every point sits at the origin. A later show-all then gets an empty extent, and
                // adjustScale falls back to a grid step of 5.
                ptsScan = new PointF[Program.iPointCountM];
                picMain.Invalidate();
            }
            catch (Exception)
            {
            }
        }
        private void picMain_MouseEnter(object sender, EventArgs e)
        {

            // Focus moves to the picture box whenever the pointer enters it, so keyboard input
            // goes there without a click.
            picMain.Focus();
        }
        #endregion
        #region//设定
        private void tsbSetting_Click(object sender, EventArgs e)
        {
            // SerializeNow runs before the settings dialog opens. The dialog receives the current
            // rotation, and its value is used only on OK.
            SerializeNow();
            frmSetup frms = new frmSetup(iRotateAngle);
            if (frms.ShowDialog() == DialogResult.OK)
            {
                iRotateAngle = frms.iRotation;
                // A new rotation changes the axis layout, so the zero point is reset before the
                // points are rebuilt. The toolbar button is unchecked and the view repainted
                // whether or not OK was pressed.
                ResetZeroPoint();
                RebuildPoints();
            }
            tsbSetting.Checked = false;
            picMain.Invalidate();
        }
        #endregion

        private void tsmPreview_Click(object sender, EventArgs e)
        {
            
            try
            {
                // The preview dialog receives the project settings object ps and is shown modally.
                // Any exception from building or showing it is reported as one generic message.
                frmPrv frmPrvTemp = new frmPrv(ps);
                frmPrvTemp.ShowDialog();
            }
            catch
            {
                MessageBox.Show("项目总览异常！");
            }
        }

        /// <summary>
        /// Sets ps.iGridWidthReal, the grid step, from the extent rec so the drawing fits picMain.
        /// r is the larger of |Left| and |Right|. At rotation 0 or 180, r is divided by half the
        /// width minus 50. At plus or minus 90 the axes swap, so r is divided by half the height
        /// minus 50. The larger of this ratio and the vertical ratio scales ps.iGridWidth. The
        /// result is rounded down to a multiple of 5 and is never below 5.
        /// </summary>
        public void adjustScale(RectangleF rec)
        {
            double r = 0, t = 0;//获取最便与中心像素的直线距离，以此距离来获取合适比例尺

            if (System.Math.Abs(rec.Left) > System.Math.Abs(rec.Right))
            {
                r = System.Math.Abs(rec.Left);
            }
            else
            {
                r = System.Math.Abs(rec.Right);
            }
            if (System.Math.Abs(rec.Top) > System.Math.Abs(rec.Bottom))
            {
                t = System.Math.Abs(rec.Top);
            }
            else
            {
                t = System.Math.Abs(rec.Bottom);
            }
            switch (iRotateAngle)
            {
                case 0:
                    double divtemp, divtemp1;
                    // Example at rotation 0 with picMain 800x600 and rec spanning -1000 to 3000
                    // across and -200 to 1400 down: r = 3000 and the divisor is 400 - 50 = 350,
                    // giving 8.571.
                    divtemp = r / (picMain.Width / 2 - 50);//根据水平方向上的距离
                    // The vertical ratio depends on which side of zero the extent lies. Entirely
                    // above zero uses |Top| / 180. Spanning zero takes the larger of |Bottom| /
                    // (Height - 250) and |Top| / 180. Entirely below zero uses |Bottom| / (Height
                    // - 250). In the example, 1400 / 350 = 4.0, and 200 / 180 = 1.11 does not
                    // replace it.
                    if (rec.Bottom <= 0.0f && rec.Top < 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Top) / (180.0);
                    }
                    else if (rec.Bottom > 0.0f && rec.Top <= 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Height - 250));
                        if (divtemp1 < (System.Math.Abs(rec.Top) / (180.0f)))
                        {
                            divtemp1 = System.Math.Abs(rec.Top) / (180.0f);
                        }
                    }
                    else
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Height - 250));
                    }

                    // Taking the larger ratio makes both directions fit. In the example, 8.571
                    // wins; with ps.iGridWidth = 50 the step becomes (int)428.57 = 428, and the
                    // final rounding gives 425.
                    if (divtemp < divtemp1) divtemp = divtemp1;
                    ps.iGridWidthReal = (int)(ps.iGridWidth * divtemp);
                    break;
                case 180:
                    divtemp = 0; divtemp1 = 0;
                    divtemp = r / (picMain.Width / 2 - 50);//根据水平方向上的距离
                    if (rec.Bottom <= 0.0f && rec.Top < 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Top) / (180.0f);
                    }
                    else if (rec.Bottom > 0.0f && rec.Top <= 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Height - 250));
                        if (divtemp1 < (System.Math.Abs(rec.Top) / (180.0f)))
                        {
                            divtemp1 = System.Math.Abs(rec.Top) / (180.0f);
                        }
                    }
                    else
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Height - 250));
                    }
                    if (divtemp < divtemp1) divtemp = divtemp1;
                    ps.iGridWidthReal = (int)(ps.iGridWidth * divtemp);
                    break;
                case -90:
                    divtemp = 0; divtemp1 = 0;
                    // At plus or minus 90 the horizontal extent is laid out along the picture
                    // height. The vertical ratios use a margin of Width - 450 and a fixed span of
                    // 380 (180 + 200) instead.
                    divtemp = r / (picMain.Height / 2 - 50);//根据水平方向上的距离
                    if (rec.Bottom <= 0.0f && rec.Top < 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Top) / (180.0f + 200.0f);
                    }
                    else if (rec.Bottom > 0.0f && rec.Top <= 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Width - 450));
                        if (divtemp1 < (System.Math.Abs(rec.Top) / (180.0f + 200.0f)))
                        {
                            divtemp1 = System.Math.Abs(rec.Top) / (180.0f + 200.0f);
                        }
                    }
                    else
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Width - 450));
                    }

                    if (divtemp < divtemp1) divtemp = divtemp1;
                    ps.iGridWidthReal = (int)(ps.iGridWidth * divtemp);
                    break;
                case 90:
                    divtemp = 0; divtemp1 = 0;
                    divtemp = r / (picMain.Height / 2 - 50);//根据水平方向上的距离
                    if (rec.Bottom <= 0.0f && rec.Top < 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Top) / (180.0f + 200.0f);
                    }
                    else if (rec.Bottom > 0.0f && rec.Top <= 0.0f)
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Width - 450));
                        if (divtemp1 < (System.Math.Abs(rec.Top) / (180.0f + 200.0f)))
                        {
                            divtemp1 = System.Math.Abs(rec.Top) / (180.0f + 200.0f);
                        }
                    }
                    else
                    {
                        divtemp1 = System.Math.Abs(rec.Bottom) / ((picMain.Width - 450));
                    }
                    if (divtemp < divtemp1) divtemp = divtemp1;
                    ps.iGridWidthReal = (int)(ps.iGridWidth * divtemp);
                    break;
                default:
                    break;
            }
            // Integer division rounds down to a multiple of 5, so 428 becomes 425 and 3 becomes 0.
            // A zero step would make grid drawing degenerate, so it is raised to 5. A rotation not
            // listed above keeps the previous step, rounded the same way.
            ps.iGridWidthReal = ps.iGridWidthReal / 5 * 5;
            if (ps.iGridWidthReal == 0) ps.iGridWidthReal = 5;
        }

        /// <summary>
        /// Each pan button resets picMain's cursor to the arrow while the pointer is over it. The
        /// same is done for all four buttons.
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
            // The help window opens modally and a new instance is created on each click.
            help helpTemp = new help();
            helpTemp.ShowDialog();
        }

        /// <summary>
        /// Allocates the scan buffers at Program.iPointCountM entries and resets the communication
        /// flags, counters and network defaults. iCommunicationSelection = 1 makes the Ethernet
        /// path the default in tsbConnect_Click. iCenterX and iCenterY are taken from picMain's
        /// current size, so this must run after the picture box is laid out. bSaved starts true, so
        /// opening a project straight away does not ask to save.
        /// </summary>
        private void InitialUserData()
        {
            ptsScan = new PointF[Program.iPointCountM];
            ptsScanScreen = new PointF[Program.iPointCountM];
            iRecvScanData = new int[Program.iPointCountM];
            Intensity = new int[Program.iPointCountM];
            Intensity1 = new int[Program.iPointCountM];
            iCommunictionMode = 0;
            iCommunicationSelection = 1;
            iCoordinateMode = 0;
            iScanDrawMode = 1;
            iToolType = -1;
            iCenterX = picMain.Width / 2;
            iCenterY = picMain.Height - 200;
            bSaved = true;
            bCommunicating = false;
            bIpChanged = false;
            bIpConfiged = false;
            bConnectQuery = false;
            bOverTime = false;
            bUsbOut = false;
            bBreak = true;
            iProgressValue = 0;
            iCount = 0;
            iSendCount = 0;
            iTimesToBreak = 0;
            CurrentIP[0] = 192;
            CurrentIP[1] = 168;
            CurrentIP[2] = 10;
            CurrentIP[3] = 237;
            CurrentSubNet[0] = 255;
            CurrentSubNet[1] = 255;
            CurrentSubNet[2] = 255;
            CurrentSubNet[3] = 0;
            DefaultNetGate[0] = 192;
            DefaultNetGate[1] = 168;
            DefaultNetGate[2] = 10;
            DefaultNetGate[3] = 1;
            UdpPort = 2112;
            TcpPort = 1002;
            DistCalibratePars = 0;
            AnglCalibratePars = 0;
            DistanceDirection = 1;
            AngleDirection = 1;
            DistanceSteps = 0;
            AngleSteps = 0;
            // A new TcpFrameStruct replaces any earlier one, and the device angle resolution and
            // motor speed in ps get their defaults.
            tcpFrame = new TcpFrameStruct();
            ps.devicePars.AngleResolution = 0.012;//默认角度分辨率
            ps.devicePars.MotorSpeed = 10;//默认转台速度
            EchoData = 2;
        }
        private void AllViewWindowsRefresh()
        {
        }
        /// <summary>
        /// Takes a snapshot of the three zone arrays of fsCurrent and appends it to the undo list
        /// selected by iCurrentFieldSet. Each snapshot owns new arrays, so later edits to fsCurrent
        /// do not change it. CopyTo throws if a zone is longer than Program.iPointCount.
        /// </summary>
        private void saveRedoOrUndoStep()
        {
            EditStep es = new EditStep();
            es.pProtect = new PointF[Program.iPointCount];
            es.pAlarm = new PointF[Program.iPointCount];
            es.pProtect3 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone1.CopyTo(es.pProtect, 0);
            fsCurrent.pfProtectZone2.CopyTo(es.pAlarm, 0);
            fsCurrent.pfProtectZone3.CopyTo(es.pProtect3, 0);
            // Each field set from 0 to 14 has its own list and step index. Add returns the new
            // entry's position, so the third snapshot sets the step to 2. Any other value of
            // iCurrentFieldSet, including 15 or a negative number, goes to list 16.
            if (iCurrentFieldSet == 0)
            {
                iCurrentStep1 = alEdit1.Add(es);
            }
            else if (iCurrentFieldSet == 1)
            {
                iCurrentStep2 = alEdit2.Add(es);
            }
            else if (iCurrentFieldSet == 2)
            {
                iCurrentStep3 = alEdit3.Add(es);
            }
            else if (iCurrentFieldSet == 3)
            {
                iCurrentStep4 = alEdit4.Add(es);
            }
            else if (iCurrentFieldSet == 4)
            {
                iCurrentStep5 = alEdit5.Add(es);
            }
            else if (iCurrentFieldSet == 5)
            {
                iCurrentStep6 = alEdit6.Add(es);
            }
            else if (iCurrentFieldSet == 6)
            {
                iCurrentStep7 = alEdit7.Add(es);
            }
            else if (iCurrentFieldSet == 7)
            {
                iCurrentStep8 = alEdit8.Add(es);
            }
            else if (iCurrentFieldSet == 8)
            {
                iCurrentStep9 = alEdit9.Add(es);
            }
            else if (iCurrentFieldSet == 9)
            {
                iCurrentStep10 = alEdit10.Add(es);
            }
            else if (iCurrentFieldSet == 10)
            {
                iCurrentStep11 = alEdit11.Add(es);
            }
            else if (iCurrentFieldSet == 11)
            {
                iCurrentStep12 = alEdit12.Add(es);
            }
            else if (iCurrentFieldSet == 12)
            {
                iCurrentStep13 = alEdit13.Add(es);
            }
            else if (iCurrentFieldSet == 13)
            {
                iCurrentStep14 = alEdit14.Add(es);
            }
            else if (iCurrentFieldSet == 14)
            {
                iCurrentStep15 = alEdit15.Add(es);
            }
            else
            {
                iCurrentStep16 = alEdit16.Add(es);
            }
        }
        /// <summary>
        /// Returns the index of the first enabled case, or -1 when none is enabled or alFieldSets
        /// is empty. The loop bound comes from ps.alFieldSets but the flags are read from
        /// ps.caseset, so caseset needs at least as many entries. Example: flags false, true, true
        /// return 1.
        /// </summary>
        private int getMinEnableFieldSetNumber()
        {
            /*
             *获取当前启用的字段中的最小的字段组
             */
            int tmp = -1;
            for (int i = 0; i < ps.alFieldSets.Count; i++)
            {
                if (ps.caseset[i].bEnabled)
                {
                    tmp = i;
                    break;
                }
            }
            return tmp;
        }

        private void tsmDevice_DropDownOpened(object sender, EventArgs e)
        {
            // The subkey is opened writable, and CreateSubKey creates the application key if it is
            // missing. A missing StartPage value reads as null and leaves the item unchecked.
            Microsoft.Win32.RegistryKey registrys = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SoftWare", true);
            Microsoft.Win32.RegistryKey myRegistry = registrys.CreateSubKey("RALTAVEL");
            string s1 = (string)myRegistry.GetValue("StartPage");
            // Only the exact string "True" checks the start-page item; any other text or a null
            // value clears it.
            if (s1 == "True")
            {
                startPopWindow.Checked = true;
            }
            else
            {
                startPopWindow.Checked = false;
            }
        }
    }
}
