/*
 * Builds short command frames and sends them to the scanner over the serial port or a TCP socket,
 * runs a progress dialog from a worker thread, and paints the full map of grid, rings, zone
 * polygons and live points. It also handles device removal and saves or loads settings with
 * BinaryFormatter. The three frame senders share the bsnd buffer and clear the same counters
 * before each send. ThreadFun posts ShowProcessBar to the UI thread, then drives the dialog
 * through the myChange and myIncrease delegates; myProcessBar_FormClosed turns the closing flags
 * into the text that ThreadFun shows afterwards. picMainD_Paint calls DrawBackgroundD, then
 * DrawAllFieldD, then DrawRealData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Sends one frame that writes ps.FilterDiameter. Bytes 0-3 are a fixed header, bytes 8-10
        /// are the payload, and bytes 6-7 hold a 16-bit sum of the payload, low byte first. For a
        /// FilterDiameter of 30 the sum is 9 + 16 + 30 = 55, so bsnd[6] = 55 and bsnd[7] = 0. The
        /// cast keeps only the low 8 bits of the diameter. Any exception ends the method with no
        /// message.
        /// </summary>
        private void WriteFilterDiameter()
        {
            try
            {
                // The three counters are cleared before every frame, as in ReadEDM and WriteEDM.
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 5;
                bsnd[5] = 0;
                bsnd[8] = 9;
                bsnd[9] = 16;
                bsnd[10] = (byte)ps.FilterDiameter;
                // The payload sums to at most 3 × 255 = 765, so the ushort never wraps.
                ushort checksum = 0;
                for (int k = 8; k < 11; k++)
                {
                    checksum += bsnd[k];
                }
                bsnd[6] = (byte)checksum;
                bsnd[7] = (byte)(checksum >> 8);
                iReceiveBytesCount = 11;
                iSendBytesCount = 11;
                // A selection of 0 uses serialPort1, and any other value uses TcpSocket.
                if (iCommunicationSelection == 0)
                {
                    // The threshold is set to the frame length, so DataReceived can fire once that
                    // many bytes are buffered. Both buffers are then discarded so leftover bytes
                    // from an earlier exchange are not counted toward it.
                    serialPort1.ReceivedBytesThreshold = 11;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 11);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 11, SocketFlags.None);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends a 10-byte request whose payload is only bytes 8 and 9. The checksum is 9 + 11 =
        /// 20, so bsnd[6] = 20 and bsnd[7] = 0. Byte 4 is 4 here and 5 in the two 11-byte frames.
        /// bsnd[10] is not written and not sent.
        /// </summary>
        private void ReadEDM()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 4;
                bsnd[5] = 0;
                bsnd[8] = 9;
                bsnd[9] = 11;
                ushort checksum = 0;
                for (int k = 8; k < 10; k++)
                {
                    checksum += bsnd[k];
                }
                bsnd[6] = (byte)checksum;
                bsnd[7] = (byte)(checksum >> 8);
                iReceiveBytesCount = 11;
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
        /// Sends an 11-byte frame whose last payload byte is 1 when
        /// ps.restart.bExternalMonitorActive is true and 2 otherwise. The checksum is therefore 9 +
        /// 12 + 1 = 22 or 9 + 12 + 2 = 23, with bsnd[7] = 0.
        /// </summary>
        private void WriteEDM()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 5;
                bsnd[5] = 0;
                bsnd[8] = 9;
                bsnd[9] = 12;
                bsnd[10] = (byte)(ps.restart.bExternalMonitorActive ? 1 : 2);
                ushort checksum = 0;
                for (int k = 8; k < 11; k++)
                {
                    checksum += bsnd[k];
                }
                bsnd[6] = (byte)checksum;
                bsnd[7] = (byte)(checksum >> 8);
                iReceiveBytesCount = 11;
                iSendBytesCount = 11;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 11;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 11);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 11, SocketFlags.None);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread, posted there by ThreadFun. The myIncrease and myChange delegates
        /// are bound to the new dialog before ShowDialog, because ThreadFun starts calling them
        /// once the dialog is up. ShowDialog blocks here until the dialog closes, which is what
        /// ThreadFun's EndInvoke waits for.
        /// </summary>
        private void ShowProcessBar()
        {
            myProcessBar = new frmProgress(this);
            myProcessBar.FormClosed += new FormClosedEventHandler(myProcessBar_FormClosed);
            myProcessBar.Text = strTitle;
            myIncrease = new IncreaseHandle(myProcessBar.Increase);
            myChange = new ChangeTitleHandle(myProcessBar.ChangeTitle);
            myProcessBar.ShowDialog();
        }

        /// <summary>
        /// Turns the closing state into result text. The flags are checked in order (USB removal,
        /// cancel, timeout, not done), and only the first one that is true applies. Only modes 40
        /// and 30 produce a cancel message; any other mode leaves strTranslateResult as it was.
        /// </summary>
        private void myProcessBar_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (bUsbOut)
            {
                // After a USB removal the mode goes back to 0 and the port is closed, and
                // strContent is replaced.
                iCommunictionMode = 0;
                serialPort1.Close();
                strContent = "USB串口已拔出";
            }
            else if (bCancel)
            {
                if (iCommunictionMode == 40)
                {
                    strTranslateResult = "传输配置到扫描仪已取消！";
                }
                else if (iCommunictionMode == 30)
                {
                    strTranslateResult = "读取扫描仪配置已取消！";
                }
            }
            else if (bOverTime)
            {
                strTranslateResult = "通信异常！";
            }
            else if (!bDone)
            {
                // A dialog closed before bDone is treated as a cancel. Setting bCancel is what
                // stops ThreadFun's update loop.
                bCancel = true;
                if (iCommunictionMode == 40)
                {
                    strTranslateResult = "传输配置到设备已取消！";
                }
                else if (iCommunictionMode == 30)
                {
                    strTranslateResult = "读取设备配置已取消！";
                }
            }
        }

        /// <summary>
        /// Body of the worker thread started by tsbDownload_Click. It shows the progress dialog,
        /// keeps it updated, and then reports the result.
        /// </summary>
        private void ThreadFun()
        {
            try
            {
                // BeginInvoke is used instead of Invoke because ShowDialog would hold this thread
                // until the dialog closed.
                MethodInvoker showBar = new MethodInvoker(ShowProcessBar);
                IAsyncResult showResult = this.BeginInvoke(showBar);
                // Polls every 100 ms until bShow is true. If bShow never becomes true, the thread
                // stays in this loop.
                while (!bShow)
                {
                    Thread.Sleep(100);
                }
                bool bContinue = false;
                // Every 10 ms, strContent and iProgressValue are pushed to the dialog through
                // Invoke, which runs them on the UI thread and waits for them. The loop ends when
                // bCancel is set or when myIncrease returns false.
                do
                {
                    Thread.Sleep(10);
                    if (bCancel)
                    {
                        bContinue = false;
                    }
                    else
                    {
                        this.Invoke(myChange, new object[] { strContent });
                        bContinue = (bool)this.Invoke(myIncrease, new object[] { iProgressValue });
                    }
                } while (bContinue);
                // EndInvoke returns only after ShowProcessBar does, which is after the dialog has
                // closed and FormClosed has run. That is why strTranslateResult already holds the
                // closing handler's text when it is read below.
                this.EndInvoke(showResult);
                // An empty result shows no message box.
                if (strTranslateResult != "")
                {
                    this.Invoke(new EventHandler((object sender, EventArgs args) =>
                    {
                        MessageBox.Show(this, strTranslateResult);
                    }));
                }
            }
            catch (Exception ex)
            {
                // Exception messages are also shown through Invoke, so the box is raised on the UI
                // thread and owned by the form.
                this.Invoke(new EventHandler((object sender, EventArgs args) =>
                {
                    MessageBox.Show(this, ex.Message);
                }));
            }
        }

        /// <summary>
        /// Paints the background of the full map: the grid with labels, the filled dead circle, the
        /// zone rings, and a gray sector. iGridWidth is in pixels per grid cell and iGridWidthReal
        /// in physical units per cell; every physical length is scaled by their ratio. The method
        /// also sets dScaleD and the four grid bounds UpLineD, BottomLineD, LeftLineD and
        /// RightLineD.
        /// </summary>
        private void DrawBackgroundD(Graphics g, PictureBox pic)
        {
            try
            {
                Pen gridPen = new Pen(Color.Gray);
                gridPen.DashStyle = DashStyle.Dash;
                Color deadColor = Color.FromArgb(128, Color.Gray);
                SolidBrush deadBrush = new SolidBrush(deadColor);
                // Converts the radius from physical units to pixels. With dRadiusDead 500,
                // iGridWidth 50 and iGridWidthReal 1000, the radius is 500 × 50 / 1000 = 25 px.
                float deadRadius = (float)(psD.dRadiusDead * psD.iGridWidth / psD.iGridWidthReal);
                RectangleF deadRect = new RectangleF(iCenterXD - deadRadius, iCenterYD - deadRadius, deadRadius * 2f, deadRadius * 2f);
                // A square with a half-width of 150000 physical units around the center, which
                // bounds the sector drawn last.
                RectangleF blindRect = new RectangleF(
                    (float)(iCenterXD - 150000 * psD.iGridWidth / psD.iGridWidthReal),
                    (float)(iCenterYD - 150000 * psD.iGridWidth / psD.iGridWidthReal),
                    (float)(300000 * psD.iGridWidth / psD.iGridWidthReal),
                    (float)(300000 * psD.iGridWidth / psD.iGridWidthReal));
                // dScaleD is 100 times the physical units per pixel. With 1000 units per 50 px it
                // is 2000, so a zone distance of 3000 gives a ring radius of 3000 × 100 / 2000 =
                // 150 px.
                dScaleD = psD.iGridWidthReal * 100d / psD.iGridWidth;

                // The bounds are grid indices relative to the center, positive up and to the
                // right. Each quotient is moved one line further out so the grid reaches past the
                // edge. For example, with a center Y of 400, Top 0 and a width of 50, UpLineD goes
                // from 8 to 9; with Bottom 600, BottomLineD goes from -4 to -5.
                UpLineD = (iCenterYD - picMainD.Top) / psD.iGridWidth;
                if (UpLineD < 0)
                    UpLineD = UpLineD - 1;
                else
                    UpLineD = UpLineD + 1;

                BottomLineD = (iCenterYD - picMainD.Bottom) / psD.iGridWidth;
                if (BottomLineD < 0)
                    BottomLineD = BottomLineD - 1;
                else
                    BottomLineD = BottomLineD + 1;

                LeftLineD = (picMainD.Left - iCenterXD) / psD.iGridWidth;
                if (LeftLineD < 0)
                    LeftLineD = LeftLineD - 1;
                else
                    LeftLineD = LeftLineD + 1;

                RightLineD = (picMainD.Right - iCenterXD) / psD.iGridWidth;
                if (RightLineD < 0)
                    RightLineD = RightLineD - 1;
                else
                    RightLineD = RightLineD + 1;

                // Row lines lie at iCenterYD - row × iGridWidth, so positive rows are above the
                // center. Each row's label sits on the center column and shows row ×
                // iGridWidthReal.
                for (int row = BottomLineD; row <= UpLineD; row++)
                {
                    g.DrawLine(gridPen, 0, iCenterYD - row * psD.iGridWidth, pic.Width, iCenterYD - row * psD.iGridWidth);
                    int value = row * psD.iGridWidthReal;
                    g.DrawString(value.ToString(), this.Font, new SolidBrush(Color.Gray), (float)iCenterXD, (float)(iCenterYD - row * psD.iGridWidth));
                }
                for (int col = LeftLineD; col <= RightLineD; col++)
                {
                    g.DrawLine(gridPen, iCenterXD + col * psD.iGridWidth, 0, iCenterXD + col * psD.iGridWidth, pic.Height);
                    // Column 0 gets no label because row 0's label already sits at the center.
                    if (col != 0)
                    {
                        int value = col * psD.iGridWidthReal;
                        g.DrawString(value.ToString(), this.Font, new SolidBrush(Color.Gray), (float)(iCenterXD + col * psD.iGridWidth), (float)(iCenterYD + 2));
                    }
                }

                // Antialiasing is turned on only after the grid, so the grid lines are drawn
                // without it.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPie(deadBrush, deadRect.X, deadRect.Y, deadRect.Width, deadRect.Height, 0f, 360f);

                RectangleF zoneRect;
                // Rings for zones 2 and 3 are drawn only in _ALONG_LINE mode; the zone 1 ring is
                // always drawn.
                if (psD.WorkMode == WORKMODE._ALONG_LINE)
                {
                    zoneRect = new RectangleF(
                        (float)(iCenterXD - Program.dLaserZone2Distance * 100d / dScaleD),
                        (float)(iCenterYD - Program.dLaserZone2Distance * 100d / dScaleD),
                        (float)(Program.dLaserZone2Distance * 200d / dScaleD),
                        (float)(Program.dLaserZone2Distance * 200d / dScaleD));
                    g.DrawEllipse(Pens.DarkOrange, zoneRect);
                    zoneRect = new RectangleF(
                        (float)(iCenterXD - Program.dLaserZone3Distance * 100d / dScaleD),
                        (float)(iCenterYD - Program.dLaserZone3Distance * 100d / dScaleD),
                        (float)(Program.dLaserZone3Distance * 200d / dScaleD),
                        (float)(Program.dLaserZone3Distance * 200d / dScaleD));
                    g.DrawEllipse(Pens.Yellow, zoneRect);
                }
                zoneRect = new RectangleF(
                    (float)(iCenterXD - Program.dLaserZone1Distance * 100d / dScaleD),
                    (float)(iCenterYD - Program.dLaserZone1Distance * 100d / dScaleD),
                    (float)(Program.dLaserZone1Distance * 200d / dScaleD),
                    (float)(Program.dLaserZone1Distance * 200d / dScaleD));
                g.DrawEllipse(Pens.DarkRed, zoneRect);
                // The sector starts at dStartAngle and sweeps 360 - dStartAngle - dEndAngle
                // degrees, measured clockwise from +x as in GDI+. With both angles at 45 it sweeps
                // 270 degrees starting at 45. It is drawn last, so it covers everything beneath
                // it.
                g.FillPie(Brushes.LightGray, blindRect.X, blindRect.Y, blindRect.Width, blindRect.Height, (float)Program.dStartAngle, (float)(360d - Program.dStartAngle - Program.dEndAngle));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills up to two polygons for each of the three zones of the field set at
        /// iCurrentMachineActiveFieldSet in psD. Points are taken in slot order and mapped to the
        /// screen, and empty slots are skipped. Any exception ends drawing silently.
        /// </summary>
        private void DrawAllFieldD(Graphics g)
        {
            try
            {
                Color fillColor;
                SolidBrush fillBrush;
                ArrayList alZone1 = new ArrayList();
                ArrayList alZone2 = new ArrayList();
                ArrayList alZone3 = new ArrayList();
                ArrayList alZone1Rest = new ArrayList();
                ArrayList alZone2Rest = new ArrayList();
                ArrayList alZone3Rest = new ArrayList();
                // dScaleD is set here as well, so this method computes its own scale from psD.
                dScaleD = psD.iGridWidthReal * 100 / psD.iGridWidth;
                // Every list starts at the center, so each polygon is a fan closed through the
                // origin.
                alZone1.Add(new PointF((float)iCenterXD, (float)iCenterYD));
                alZone2.Add(new PointF((float)iCenterXD, (float)iCenterYD));
                alZone3.Add(new PointF((float)iCenterXD, (float)iCenterYD));
                alZone1Rest.Add(new PointF((float)iCenterXD, (float)iCenterYD));
                alZone2Rest.Add(new PointF((float)iCenterXD, (float)iCenterYD));
                alZone3Rest.Add(new PointF((float)iCenterXD, (float)iCenterYD));

                int iLast1 = -1;
                int iLast2 = -1;
                int iLast3 = -1;
                bool bSplit1 = false;
                bool bSplit2 = false;
                bool bSplit3 = false;
                FieldSet fs;
                // With no active field set (-1), the method returns and nothing is drawn.
                if (iCurrentMachineActiveFieldSet != -1)
                {
                    fs = (FieldSet)psD.alFieldSets[iCurrentMachineActiveFieldSet];
                }
                else
                {
                    return;
                }

                // A gap of 360 or more slots between consecutive filled slots starts the second
                // polygon, and all later points go there even if more gaps follow. For example,
                // with points at 10-100 and 500-600, 500 - 100 = 400 triggers the split, giving
                // center+10..100 and center+500..600.
                for (int k = 0; k < Program.iPointCount; k++)
                {
                    if (!fs.pfProtectZone1[k].IsEmpty)
                    {
                        if (!bSplit1)
                        {
                            if (iLast1 == -1)
                            {
                                iLast1 = k;
                                alZone1.Add(PhysicsToScreen(fs.pfProtectZone1[k], dScaleD, iCenterXD, iCenterYD));
                            }
                            else if (k - iLast1 < 360)
                            {
                                iLast1 = k;
                                alZone1.Add(PhysicsToScreen(fs.pfProtectZone1[k], dScaleD, iCenterXD, iCenterYD));
                            }
                            else
                            {
                                bSplit1 = true;
                                alZone1Rest.Add(PhysicsToScreen(fs.pfProtectZone1[k], dScaleD, iCenterXD, iCenterYD));
                            }
                        }
                        else
                        {
                            alZone1Rest.Add(PhysicsToScreen(fs.pfProtectZone1[k], dScaleD, iCenterXD, iCenterYD));
                        }
                    }
                    if (!fs.pfProtectZone2[k].IsEmpty)
                    {
                        if (!bSplit2)
                        {
                            if (iLast2 == -1)
                            {
                                iLast2 = k;
                                alZone2.Add(PhysicsToScreen(fs.pfProtectZone2[k], dScaleD, iCenterXD, iCenterYD));
                            }
                            else if (k - iLast2 < 360)
                            {
                                iLast2 = k;
                                alZone2.Add(PhysicsToScreen(fs.pfProtectZone2[k], dScaleD, iCenterXD, iCenterYD));
                            }
                            else
                            {
                                bSplit2 = true;
                                alZone2Rest.Add(PhysicsToScreen(fs.pfProtectZone2[k], dScaleD, iCenterXD, iCenterYD));
                            }
                        }
                        else
                        {
                            alZone2Rest.Add(PhysicsToScreen(fs.pfProtectZone2[k], dScaleD, iCenterXD, iCenterYD));
                        }
                    }
                    if (!fs.pfProtectZone3[k].IsEmpty)
                    {
                        if (!bSplit3)
                        {
                            if (iLast3 == -1)
                            {
                                iLast3 = k;
                                alZone3.Add(PhysicsToScreen(fs.pfProtectZone3[k], dScaleD, iCenterXD, iCenterYD));
                            }
                            else if (k - iLast3 < 360)
                            {
                                iLast3 = k;
                                alZone3.Add(PhysicsToScreen(fs.pfProtectZone3[k], dScaleD, iCenterXD, iCenterYD));
                            }
                            else
                            {
                                bSplit3 = true;
                                alZone3Rest.Add(PhysicsToScreen(fs.pfProtectZone3[k], dScaleD, iCenterXD, iCenterYD));
                            }
                        }
                        else
                        {
                            alZone3Rest.Add(PhysicsToScreen(fs.pfProtectZone3[k], dScaleD, iCenterXD, iCenterYD));
                        }
                    }
                }

                // The lists are copied into PointF arrays for DrawPolygon and FillPolygon.
                int iCount1 = alZone1.Count;
                int iCount2 = alZone2.Count;
                int iCount3 = alZone3.Count;
                int iCount1Rest = alZone1Rest.Count;
                int iCount2Rest = alZone2Rest.Count;
                int iCount3Rest = alZone3Rest.Count;
                PointF[] ptsZone1 = new PointF[iCount1];
                PointF[] ptsZone2 = new PointF[iCount2];
                PointF[] ptsZone3 = new PointF[iCount3];
                PointF[] ptsZone1Rest = new PointF[iCount1Rest];
                PointF[] ptsZone2Rest = new PointF[iCount2Rest];
                PointF[] ptsZone3Rest = new PointF[iCount3Rest];
                for (int k = 0; k < iCount1; k++)
                {
                    ptsZone1[k] = (PointF)alZone1[k];
                }
                for (int k = 0; k < iCount1Rest; k++)
                {
                    ptsZone1Rest[k] = (PointF)alZone1Rest[k];
                }
                for (int k = 0; k < iCount2; k++)
                {
                    ptsZone2[k] = (PointF)alZone2[k];
                }
                for (int k = 0; k < iCount2Rest; k++)
                {
                    ptsZone2Rest[k] = (PointF)alZone2Rest[k];
                }
                for (int k = 0; k < iCount3; k++)
                {
                    ptsZone3[k] = (PointF)alZone3[k];
                }
                for (int k = 0; k < iCount3Rest; k++)
                {
                    ptsZone3Rest[k] = (PointF)alZone3Rest[k];
                }

                // Zone 3 is drawn first and zone 1 last, so zone 1 ends on top, and the alpha of
                // 128 keeps the lower zones visible. A count above 1 means the polygon has at
                // least one point besides the center. Zone 3 appears only in _ALONG_LINE mode.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                if (iCount3 > 1 && psD.WorkMode == WORKMODE._ALONG_LINE)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZone3);
                    fillColor = Color.FromArgb(128, Color.Yellow);
                    fillBrush = new SolidBrush(fillColor);
                    g.FillPolygon(fillBrush, ptsZone3);
                }
                if (iCount3Rest > 1 && psD.WorkMode == WORKMODE._ALONG_LINE)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZone3Rest);
                    fillColor = Color.FromArgb(128, Color.Yellow);
                    fillBrush = new SolidBrush(fillColor);
                    g.FillPolygon(fillBrush, ptsZone3Rest);
                }
                if (iCount2 > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZone2);
                    // Zone 2 is filled orange in _ALONG_LINE mode and dark red otherwise.
                    if (psD.WorkMode == WORKMODE._ALONG_LINE)
                    {
                        fillColor = Color.FromArgb(128, Color.DarkOrange);
                        fillBrush = new SolidBrush(fillColor);
                    }
                    else
                    {
                        fillColor = Color.FromArgb(128, Color.DarkRed);
                        fillBrush = new SolidBrush(fillColor);
                    }
                    g.FillPolygon(fillBrush, ptsZone2);
                }
                if (iCount2Rest > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZone2Rest);
                    if (psD.WorkMode == WORKMODE._ALONG_LINE)
                    {
                        fillColor = Color.FromArgb(128, Color.DarkOrange);
                        fillBrush = new SolidBrush(fillColor);
                    }
                    else
                    {
                        fillColor = Color.FromArgb(128, Color.DarkRed);
                        fillBrush = new SolidBrush(fillColor);
                    }
                    g.FillPolygon(fillBrush, ptsZone2Rest);
                }
                if (iCount1 > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZone1);
                    fillColor = Color.FromArgb(128, Color.DarkRed);
                    fillBrush = new SolidBrush(fillColor);
                    g.FillPolygon(fillBrush, ptsZone1);
                }
                if (iCount1Rest > 1)
                {
                    g.DrawPolygon(Pens.DarkGray, ptsZone1Rest);
                    fillColor = Color.FromArgb(128, Color.DarkRed);
                    fillBrush = new SolidBrush(fillColor);
                    g.FillPolygon(fillBrush, ptsZone1Rest);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks live readings: each of the iPointCount slots of ptsReal is mapped at dScaleD
        /// around the center, and a 4×4 square is centered on every mapping that is not empty. An
        /// exception shows a message box.
        /// </summary>
        private void DrawRealData(PointF[] pts, Graphics g)
        {
            try
            {
                dScaleD = psD.iGridWidthReal * 100 / psD.iGridWidth;
                RectangleF dotRect;
                int k = 0;
                while (k < Program.iPointCount)
                {
                    PointF ptScreen = PhysicsToScreen(ptsReal[k], dScaleD, iCenterXD, iCenterYD);
                    if (!ptScreen.IsEmpty)
                    {
                        dotRect = new RectangleF(ptScreen.X - 2f, ptScreen.Y - 2f, 4f, 4f);
                        g.FillRectangle(Brushes.BlueViolet, dotRect);
                    }
                    k++;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("实时检测选择点绘制错误！");
            }
        }

        /// <summary>
        /// An empty path does nothing. FileMode.Create replaces any existing file. bSaved is set
        /// only after Serialize returns; file or serializer exceptions go to the caller, since
        /// there is no catch here.
        /// </summary>
        private void SaveToFile(string strf)
        {
            if (strf != "")
            {
                FileStream fs = new FileStream(strf, FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, ps);
                fs.Close();
                bSaved = true;
            }
        }

        /// <summary>
        /// Replaces the whole selection with a single entry for id and pSel.
        /// </summary>
        public void ResetSelect(int id, PointF pSel)
        {
            alSelected.Clear();
            Selectedpoint sp = default(Selectedpoint);
            sp.id = id;
            sp.p = pSel;
            alSelected.Add(sp);
        }

        /// <summary>
        /// Watches for device-change messages. When the radar's serial port is removed,
        /// communication stops, the port closes, the tools are reset and the user is told.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICE_CHANGE)
            {
                switch (m.WParam.ToInt32())
                {
                    case 0x8004: // 设备移除完成
                        DEV_BROADCAST_HDR hdr = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));
                        // Device type 3 is a port, and the name must equal strRadarSerialPortName,
                        // so removal of any other device is ignored.
                        if (hdr.dbch_devicetype == 3u && hdr.dbcp_name == strRadarSerialPortName) // 串口设备
                        {
                            iCommunictionMode = 0;
                            // bUsbOut lets myProcessBar_FormClosed report the removal if a
                            // progress dialog is open.
                            bUsbOut = true;
                            timer1.Enabled = false;
                            if (serialPort1.IsOpen)
                            {
                                serialPort1.Close();
                            }
                            InitTools();
                            MessageBox.Show("设备通讯插头被拔出！");
                        }
                        break;
                }
            }
            // The base handler runs for every message, including this one.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Writes aduser to cfg.bin in the startup folder, replacing any existing file. Any
        /// exception shows a message and returns false.
        /// </summary>
        public bool Savefile()
        {
            try
            {
                FileStream fs = new FileStream(Application.StartupPath + "\\cfg.bin", FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(fs, aduser);
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("数据保存错误！");
                return false;
            }
        }

        /// <summary>
        /// Reads aduser back from cfg.bin. A zero-length file leaves aduser unchanged and still
        /// returns true; a missing file or a failed read shows a message and returns false.
        /// </summary>
        public bool loadfromfile()
        {
            try
            {
                FileStream fs = new FileStream(Application.StartupPath + "\\cfg.bin", FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fs.Length > 0L)
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    aduser = (Adminuser)formatter.Deserialize(fs);
                }
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("数据读取错误！");
                return false;
            }
        }

        /// <summary>
        /// Places the drawing origin 200 px in from one edge according to the rotation. At 0 it is
        /// bottom center, so a 800×600 picMain gives (400, 400). At -90 it sits near the right
        /// edge, at 90 near the left, and at 180 near the top. Any other angle leaves the center
        /// unchanged.
        /// </summary>
        private void ResetZeroPoint()
        {
            switch (iRotateAngle)
            {
                case 0:
                    iCenterX = picMain.Width / 2;
                    iCenterY = picMain.Height - 200;
                    break;
                case -90:
                    iCenterX = picMain.Width - 200;
                    iCenterY = picMain.Height / 2;
                    break;
                case 90:
                    iCenterX = 200f;
                    iCenterY = picMain.Height / 2;
                    break;
                case 180:
                    iCenterX = picMain.Width / 2;
                    iCenterY = 200f;
                    break;
            }
        }
    }
}
