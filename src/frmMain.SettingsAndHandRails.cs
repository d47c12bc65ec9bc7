/*
 * Drives the sensor link and the edit tools for the main form: it closes the serial or TCP link,
 * runs a worker loop that reads radar distance and intensity scans and turns them into screen
 * points, and stores settings chosen in the UI into ps. It also finds hand rails as runs of
 * near-equal radii in fsCurrent's protect zone and cuts the zone back around each rail. The
 * hand-rail maths uses Program.dAngleResolution, Program.dStartAngle and Program.iPointCount to
 * map between a point index, an angle and X/Y. The worker thread stops when bBreak is set, and it
 * reaches UI controls only through Invoke or BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Draretra;
using Microsoft.Win32;
using System.IO.Ports;



namespace RALTAVEL
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// iCommunicationSelection 0 means the serial port and any other value means the TCP
        /// client. Any exception raised while closing is swallowed, so calling this on a link that
        /// is already closed does not stop the caller.
        /// </summary>
        private void CloseCommunicationClient()
        {
            try
            {
                if (iCommunicationSelection == 0)
                    serialPort1.Close();
                else
                    tcpClient.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Worker-thread loop that reads scans until bBreak is set. It converts each scan into
        /// ptsScanM and Intensity1, and the paint handler of picMain reads those arrays.
        /// </summary>
        private void udpTreadReadAndWriteFuc()
        {
            bool blRet = false;

            long lstartTime = 0;

            int iRemainBytes = 0, iOffset1 = 0, iJson1Length = 0, iFrameNo1 = 0;

            try
            {
                blRet = false;
                lstartTime = 0;

                while (!bBreak)
                {

                    // The driver fills iRecvScanData and Intensity through the ref arguments. A
                    // false return or a null distance array counts as a broken link.
                    blRet = this.lsRadarDriver.get_distance_intensity(ref iRecvScanData, ref Intensity);     //获取激光雷达数据 
                    if (iRecvScanData == null || !blRet)
                    {
                        // Setting bBreak ends the loop. Invoke is synchronous, so the UI reset and
                        // the message box finish before the loop condition is checked again.
                        bBreak = true;
                        myDelegateWithoutParameter = delegate () { bCommunicating = false; timer1.Enabled = false; InitTools(); MessageBox.Show("通信异常！"); };
                        Invoke(myDelegateWithoutParameter);
                    }
                    else
                    {
                        // If the driver reports a new angle resolution, the point count is
                        // refreshed and both output buffers are reallocated. This keeps the loop
                        // below from indexing past the ends of ptsScanM and Intensity1. The
                        // comparison uses exact double equality.
                        if (Program.dAngleResolutionM != lsRadarDriver.getAngResolution())
                        {
                            Program.dAngleResolutionM = lsRadarDriver.getAngResolution();
                            Program.iPointCountM = lsRadarDriver.getPointsCount();
                            ptsScanM = new PointF[Program.iPointCountM];
                            Intensity1 = new int[Program.iPointCountM];
                        }
                        // Converts polar to Cartesian with angle = i * resolution - start angle,
                        // in degrees. Example: resolution 0.5 and start angle 45 give 0° at i =
                        // 90, so X equals the distance and Y is 0.
                        for (int i = 0; i < Program.iPointCountM; i++)
                        {
                            ptsScanM[i].X = (float)(iRecvScanData[i] * Math.Cos(((i * Program.dAngleResolutionM - Program.dStartAngle) * Math.PI) / 180));
                            ptsScanM[i].Y = (float)(iRecvScanData[i] * Math.Sin(((i * Program.dAngleResolutionM - Program.dStartAngle) * Math.PI) / 180));
                            // Maps raw intensity onto about 0–242. Values up to 5000 are divided
                            // by 25 (2500 gives 100, 5000 gives 200). Values from 5001 to 55000
                            // give 200 + (I - 5000) / 1200 with integer division (29000 gives 220,
                            // 55000 gives 241). Anything above 55000 is clamped to 242.
                            Intensity1[i] = Intensity[i] > 5000 ? Intensity[i] > 55000 ? 242 : 200 + ((Intensity[i] - 5000) / 1200) : Intensity[i] / 25;
                        }


                        // BeginInvoke does not wait, so the worker requests a redraw and goes
                        // straight on to the next read.
                        myDelegateWithoutParameter = delegate ()
                        {
                            picMain.Invalidate();
                        };
                        this.BeginInvoke(myDelegateWithoutParameter);
                        // In this mode the loop stops after a single pass.
                        if (iCommunictionMode == (int)send_str.ReadScanDataContinuously)
                            bBreak = true;
                    }
                }

                // A normal exit from the loop also resets the tool state on the UI thread.
                myDelegateWithoutParameter = delegate ()
                {
                    InitTools();
                };
                this.BeginInvoke(myDelegateWithoutParameter);
            }
            catch (ThreadAbortException)
            {
                bCommunicating = false;
                myDelegateWithoutParameter = delegate ()
                {
                    InitTools();
                    MessageBox.Show("连接已断开！");
                };
                Invoke(myDelegateWithoutParameter);
            }
            catch (Exception exc)
            {
                bCommunicating = false;
                myDelegateWithoutParameter = delegate ()
                {
                    timer1.Enabled = false;
                    InitTools();
                    MessageBox.Show(exc.Message);
                };
                Invoke(myDelegateWithoutParameter);
            }
        }


        /// <summary>
        /// Escape cancels a control-area edit that has been started (pStart set). It clears the
        /// start vertex in whichever field array is selected: protect, alarm, or otherwise zone 3.
        /// It then resets all edit points and indices and redraws.
        /// </summary>
        private void picMain_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && this.picMain.Focused && iToolType == (int)ToolType.ControlArea && !pStart.IsEmpty)
            {
                pStart = PointF.Empty;
                // iNoStart must still hold the start vertex index here, because it is reset to 0
                // just below.
                if (iFieldSelected == (int)FieldType.PROTECT_FIELD)
                    pProtectField[iNoStart] = PointF.Empty;
                else if (iFieldSelected == (int)FieldType.ALARM_FIELD)
                    pAlarmField[iNoStart] = PointF.Empty;
                else
                    pProtectZone3[iNoStart] = PointF.Empty;
                iNoStart = 0;
                pNow = PointF.Empty;
                pNext = PointF.Empty;
                pStart = PointF.Empty;
                pEnd = PointF.Empty;
                iNoEnd = 0;
                this.picMain.Invalidate();
            }
        }

        /// <summary>
        /// Switching to area-monitor mode resets every configured zone, so the user is asked first.
        /// Only after that reset are the mode, the configuration view and the tools refreshed.
        /// </summary>
        private void rbWorkMode2_Click(object sender, EventArgs e)
        {
            if (ps.WorkMode != (byte)WorkMode.AreaMonitorMode)
            {
                if (MessageBox.Show("改变工作模式，所有已配置的防护区将重置！是否继续改变工作模式？", "警告", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    afterChangeOperateModeProtectZoneInitial();
                    ps.WorkMode = (byte)WorkMode.AreaMonitorMode;
                    GetConfiguration(ps);
                    InitTools();
                }
                else
                {
                    // On No, the radio buttons are set back to match the mode still stored in ps,
                    // undoing the click.
                    if (ps.WorkMode == (byte)WorkMode.EdgeMonitorMode)
                        rbWorkMode1.Checked = true;
                    else
                        rbWorkMode2.Checked = true;
                }
            }
        }

        /// <summary>
        /// Mirror of rbWorkMode2_Click for edge-monitor mode. It follows the same confirm, reset,
        /// set mode and refresh order.
        /// </summary>
        private void rbWorkMode1_Click(object sender, EventArgs e)
        {
            if (ps.WorkMode != (byte)WorkMode.EdgeMonitorMode)
            {
                if (MessageBox.Show("改变工作模式，所有已配置的防护区将重置！是否继续改变工作模式？", "警告", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    afterChangeOperateModeProtectZoneInitial();
                    ps.WorkMode = (byte)WorkMode.EdgeMonitorMode;
                    GetConfiguration(ps);
                    InitTools();
                }
                else
                {
                    if (ps.WorkMode == (byte)WorkMode.EdgeMonitorMode)
                        rbWorkMode1.Checked = true;
                    else
                        rbWorkMode2.Checked = true;
                }
            }
        }

        private void ckEDM_CheckedChanged(object sender, EventArgs e)
        {
            ps.restart.bExternalMonitorActive = ckEDM.Checked;
        }

        private void ckRainFog_CheckedChanged(object sender, EventArgs e)
        {
            if (ckRainFog.Checked)
                ps.RainFogMode = (byte)RainFogMode.RainFogAnti;
            else
                ps.RainFogMode = (byte)RainFogMode.NormalEnvironment;
        }

        /// <summary>
        /// The selected index is stored unchanged, so the order of items in the combo box defines
        /// the stored value.
        /// </summary>
        private void cmbFilterDiameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ps.FilterDiameter = cmbFilterDiameter.SelectedIndex;
        }

        private void tscmbCommunicationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CloseCommunicationClient reads this value: 0 means serial, any other value means
            // TCP.
            iCommunicationSelection = tscmbCommunicationMode.SelectedIndex;
        }

        private void rbManualReset_Click(object sender, EventArgs e)
        {
            ps.restart.RestartLocal = (byte)RestartType.ManualRestart;
        }

        private void rbAutoReset_Click(object sender, EventArgs e)
        {
            ps.restart.RestartLocal = (byte)RestartType.AutoRestart;
        }

        private void tsmNetSettings_Click(object sender, EventArgs e)
        {
            new frmEthernetConnect(CurrentIP).ShowDialog(this);
        }

        private void tsmCalibrate_Click(object sender, EventArgs e)
        {
        }

        private void tsmSpeedAngleResolution_Click(object sender, EventArgs e)
        {
            new frmMotorSpeedAngleResolution(this).ShowDialog(this);
        }

        /// <summary>
        /// Runs two request/reply rounds with the device: first it reads the current smudge values,
        /// then, if the user confirms, it sends the calibration. Each round clears bReadAdcDone
        /// before the request so that WaitAdc waits for that round's reply and not an earlier one.
        /// </summary>
        private void tsmWindowCalibrate_Click(object sender, EventArgs e)
        {
            bReadAdcDone = false;
            iCommunictionMode = (int)send_str.ReadSmudgeThreshold;
            ReadSmudgeResult();
            WaitAdc();
            if (MessageBox.Show("窗口污染读数：" + string.Join(", ", iADC) + "\r\n是否标定？", "窗口污染标定", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // Mode 20 waits for the calibration reply (8/2), which fills iADC and iADCBase.
            bReadAdcDone = false;
            iCommunictionMode = 20;
            CalibrateSmudgeData();
            WaitAdc();
            MessageBox.Show("窗口污染读数：" + string.Join(", ", iADC) + "\r\n基准值：" + string.Join(", ", iADCBase), "窗口污染标定");

            // Polls every 10 ms and pumps UI messages while it waits. This keeps the form
            // responsive and lets the reply handler run and set bReadAdcDone. It returns only when
            // that flag becomes true.
            void WaitAdc()
            {
                while (!bReadAdcDone)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the tab at index 2 is selected, all sixteen picView boxes are invalidated so
            // they repaint with current data.
            if (tabControl1.SelectedIndex == 2)
            {
                this.picView1.Invalidate();
                this.picView2.Invalidate();
                this.picView3.Invalidate();
                this.picView4.Invalidate();
                this.picView5.Invalidate();
                this.picView6.Invalidate();
                this.picView7.Invalidate();
                this.picView8.Invalidate();
                this.picView9.Invalidate();
                this.picView10.Invalidate();
                this.picView11.Invalidate();
                this.picView12.Invalidate();
                this.picView13.Invalidate();
                this.picView14.Invalidate();
                this.picView15.Invalidate();
                this.picView16.Invalidate();
            }
        }

        /// <summary>
        /// Opens the hand-rail dialog modally, then redraws picMain so any rail changes appear.
        /// Exceptions from the dialog are swallowed.
        /// </summary>
        private void tsbHandRails_Click(object sender, EventArgs e)
        {

            try
            {
                new frmHandRail(this).ShowDialog(this);
                picMain.Invalidate();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Counts how many scan points a circle of the given diameter covers at the given distance.
        /// The covered angle is 2·atan((d/2)/r) in degrees, divided by the resolution and rounded
        /// to the nearest whole point. Example: r = 1000, d = 100 gives 5.72°, and at resolution
        /// 0.5 that is 11.45, so the result is 11. The result is -1 on an exception.
        /// </summary>
        private int CalculateSpanPointsCount(double PolarDistance, double Diameter)
        {
            try
            {
                int iCount = 0;
                double Angle = Math.Atan2(Diameter / 2.0, PolarDistance) * 180 / Math.PI * 2.0;
                iCount = (int)(Angle / Program.dAngleResolution);
                // Rounds up only when the remainder is more than half a step (0.22 < 0.25 in the
                // example above). Together with the truncation above this rounds to the nearest
                // point.
                if ((Angle - (iCount * Program.dAngleResolution)) > (Program.dAngleResolution / 2.0))
                    iCount++;
                return iCount;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Finds the two scan indices at either edge of a rail: half the covered span on each side
        /// of hd.OrderIndex. Both edges get the same radius, sqrt(r² + (w/2)²), which is the slant
        /// distance to the rail's side. Example: r = 1000, w = 100, resolution 0.5 gives span 11,
        /// half-span 5, indices ±5 and radius about 1001.25. The result is null if an exception
        /// occurs.
        /// </summary>
        private HandRail[] CalculateHandRailBoundary(HandRail hd)
        {
            try
            {
                HandRail[] hrResult = new HandRail[2];
                int iSpanCount = CalculateSpanPointsCount(hd.PolarDistance, hd.Width) / 2;
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                        hrResult[0].OrderIndex = hd.OrderIndex - iSpanCount;
                    else
                        hrResult[1].OrderIndex = hd.OrderIndex + iSpanCount;
                    hrResult[i].Angle = hrResult[i].OrderIndex * Program.dAngleResolution - Program.dStartAngle;
                    hrResult[i].PolarDistance = Math.Sqrt((hd.PolarDistance * hd.PolarDistance) + (hd.Width / 2.0) * (hd.Width / 2.0));
                    hrResult[i].X = hrResult[i].PolarDistance * Math.Cos(hrResult[i].Angle * Math.PI / 180);
                    hrResult[i].Y = hrResult[i].PolarDistance * Math.Sin(hrResult[i].Angle * Math.PI / 180);
                }
                return hrResult;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Scans a full distance array for rails. For each point nearer than 10000 it counts the
        /// following points whose distance stays within Diameter of that first point; the
        /// comparison is against the first point, not the previous one. If that run length matches
        /// the span expected at that distance within one point, it records a rail at the run's
        /// middle index.
        /// </summary>
        private HandRail[] CalculateHandRails(int[] PolarDistances, double Diameter)
        {
            try
            {
                List<HandRail> lHandRails = new List<HandRail>();
                int iArrLen = PolarDistances.Length;
                int iHandRailSpan = 0;
                int iDistanceSpan = 0;
                int j = 0;
                HandRail hr = new HandRail();
                for (int i = 0; i < iArrLen; i++)
                {
                    if (PolarDistances[i] < 10000)
                    {
                        iHandRailSpan = CalculateSpanPointsCount(PolarDistances[i], Diameter);
                        iDistanceSpan = 1;
                        for (j = i + 1; j < iArrLen; j++)
                        {
                            // The run breaks at the first point that differs by more than
                            // Diameter, so a single outlier ends it.
                            if (Math.Abs(PolarDistances[j] - PolarDistances[i]) <= Diameter)
                                iDistanceSpan++;
                            else
                                break;
                        }

                        if (Math.Abs(iHandRailSpan - iDistanceSpan) <= 1)
                        {
                            hr.OrderIndex = i + iDistanceSpan / 2;
                            hr.PolarDistance = PolarDistances[i + iDistanceSpan / 2];
                            hr.X = hr.PolarDistance * Math.Cos((hr.OrderIndex * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180);
                            hr.Y = hr.PolarDistance * Math.Sin((hr.OrderIndex * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180);
                            lHandRails.Add(hr);
                            // Together with the loop's i++, this jumps past the accepted run so
                            // its points are not tested again.
                            i += iDistanceSpan - 1;
                        }
                    }
                }
                // If no rails are found, CopyTo is given a null array and throws. The catch then
                // returns null, so callers get null for "no rails".
                HandRail[] hrResult = null;
                if (lHandRails.Count > 0)
                    hrResult = new HandRail[lHandRails.Count];
                lHandRails.CopyTo(hrResult);
                return hrResult;
            }
            catch
            {
                return null;
            }
        }

        private void tsbDrawHandRail_Click(object sender, EventArgs e)
        {
            iToolType = (int)ToolType.DrawHandRail;
            InitTools();
        }

        /// <summary>
        /// Cuts protect zone 1 of fs in front of each rail. The rail's radius is pulled back to its
        /// near face minus a 100 margin, with a floor of 100. Points strictly between the rail's
        /// two boundary indices are cleared, and the two boundary points are set to the boundary
        /// radius. Zones 2 and 3 are not touched. Any exception stops the rest of the work without
        /// being reported.
        /// </summary>
        private void ClipProtectZoneWithHandRals(FieldSet fs, List<HandRail> hrs)
        {
            try
            {
                HandRail hr;
                double dPolarDis = 0.0;
                for (int i = 0; i < hrs.Count; i++)
                {
                    hr = hrs[i];
                    // Example: a rail at 2000 with width 60 gives 2000 - 30 - 100 = 1870. A rail
                    // closer than 230 with that width would give less than 100, so it is held at
                    // 100.
                    dPolarDis = hr.PolarDistance - hr.Width / 2.0 - 100.0;
                    if (dPolarDis < 100)
                        dPolarDis = 100;
                    hr.PolarDistance = dPolarDis;
                    hr.X = hr.PolarDistance * Math.Cos(((hr.OrderIndex * Program.dAngleResolution) - Program.dStartAngle) * Math.PI / 180.0);
                    hr.Y = hr.PolarDistance * Math.Sin(((hr.OrderIndex * Program.dAngleResolution) - Program.dStartAngle) * Math.PI / 180.0);
                    HandRail[] hrBound = CalculateHandRailBoundary(hr);
                    for (int j = hrBound[0].OrderIndex + 1; j < hrBound[1].OrderIndex; j++)
                    {
                        // Boundaries near the ends of the scan can fall outside 0..iPointCount-1,
                        // so each index is checked before it is written.
                        if (j >= 0 && j < Program.iPointCount)
                        {
                            // A radius of 0 together with PointF.Empty marks a point as not part
                            // of the zone.
                            fs.DefinedPolarRadiuss1[j] = 0;
                            fs.AllPolarRadiuss1[j] = 0;
                            fs.pfProtectZone1[j] = PointF.Empty;
                            fs.pfAllProtectZone1[j] = PointF.Empty;
                        }
                    }

                    if (hrBound[0].OrderIndex >= 0 && hrBound[0].OrderIndex < Program.iPointCount)
                    {
                        fs.DefinedPolarRadiuss1[hrBound[0].OrderIndex] = (int)hrBound[0].PolarDistance;
                        fs.AllPolarRadiuss1[hrBound[0].OrderIndex] = (int)hrBound[0].PolarDistance;
                        fs.pfProtectZone1[hrBound[0].OrderIndex] = new PointF((float)(hrBound[0].PolarDistance * Math.Cos(hrBound[0].Angle * Math.PI / 180.0))
                            , (float)(hrBound[0].PolarDistance * Math.Sin(hrBound[0].Angle * Math.PI / 180.0)));
                        fs.pfAllProtectZone1[hrBound[0].OrderIndex] = new PointF((float)(hrBound[0].PolarDistance * Math.Cos(hrBound[0].Angle * Math.PI / 180.0))
                            , (float)(hrBound[0].PolarDistance * Math.Sin(hrBound[0].Angle * Math.PI / 180.0)));
                    }

                    if (hrBound[1].OrderIndex < Program.iPointCount)
                    {
                        fs.DefinedPolarRadiuss1[hrBound[1].OrderIndex] = (int)hrBound[1].PolarDistance;
                        fs.AllPolarRadiuss1[hrBound[1].OrderIndex] = (int)hrBound[1].PolarDistance;
                        fs.pfProtectZone1[hrBound[1].OrderIndex] = new PointF((float)(hrBound[1].PolarDistance * Math.Cos(hrBound[1].Angle * Math.PI / 180.0))
                            , (float)(hrBound[1].PolarDistance * Math.Sin(hrBound[1].Angle * Math.PI / 180.0)));
                        fs.pfAllProtectZone1[hrBound[1].OrderIndex] = new PointF((float)(hrBound[1].PolarDistance * Math.Cos(hrBound[1].Angle * Math.PI / 180.0))
                            , (float)(hrBound[1].PolarDistance * Math.Sin(hrBound[1].Angle * Math.PI / 180.0)));
                    }

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Applies the rail cuts to the current field set, then rebuilds the screen-space arrays
        /// from the physical zones; zone 3 is rebuilt only in area-monitor mode. It records an undo
        /// step, marks the data unsaved, and redraws the main view and the one preview picked by
        /// iCurrentFieldSet (0–15). Any other index refreshes no preview.
        /// </summary>
        private void tsbClipProtectZoneWithHandRails_Click(object sender, EventArgs e)
        {
            try
            {
                ClipProtectZoneWithHandRals(fsCurrent, ps.HandRails);
                for (int k = 0; k < Program.iPointCount; k++)
                {
                    pProtectField[k] = PhysicsToScreen(fsCurrent.pfProtectZone1[k]);
                    pAlarmField[k] = PhysicsToScreen(fsCurrent.pfProtectZone2[k]);
                    if (ps.WorkMode == (byte)WorkMode.AreaMonitorMode)
                        pProtectZone3[k] = PhysicsToScreen(fsCurrent.pfProtectZone3[k]);
                }
                saveRedoOrUndoStep();
                bSaved = false;
                this.picMain.Invalidate();
                switch (iCurrentFieldSet)
                {
                    case 0:
                        this.picView1.Invalidate();
                        break;
                    case 1:
                        this.picView2.Invalidate();
                        break;
                    case 2:
                        this.picView3.Invalidate();
                        break;
                    case 3:
                        this.picView4.Invalidate();
                        break;
                    case 4:
                        this.picView5.Invalidate();
                        break;
                    case 5:
                        this.picView6.Invalidate();
                        break;
                    case 6:
                        this.picView7.Invalidate();
                        break;
                    case 7:
                        this.picView8.Invalidate();
                        break;
                    case 8:
                        this.picView9.Invalidate();
                        break;
                    case 9:
                        this.picView10.Invalidate();
                        break;
                    case 10:
                        this.picView11.Invalidate();
                        break;
                    case 11:
                        this.picView12.Invalidate();
                        break;
                    case 12:
                        this.picView13.Invalidate();
                        break;
                    case 13:
                        this.picView14.Invalidate();
                        break;
                    case 14:
                        this.picView15.Invalidate();
                        break;
                    case 15:
                        this.picView16.Invalidate();
                        break;
                }
            }
            catch
            {

            }
        }

        private void tsbProtectRectangle_Click(object sender, EventArgs e)
        {
            iToolType = (int)(ToolType.ProtectRectangle);
            InitTools();
        }

        /// <summary>
        /// Rebuilds ps.HandRails from fsCurrent's defined zone-1 radii. Starting at each point with
        /// a positive radius, it extends k while the largest spread between any two radii in [i, k]
        /// stays at or below 100. A run of at least 4 points is treated as one rail centred at the
        /// run's midpoint.
        /// </summary>
        private void tsbCalculateHandRails_Click(object sender, EventArgs e)
        {
            try
            {
                ps.HandRails.Clear();
                int iMinBand = 4;
                int iCurrentBand = 0;
                double dMaxDelta = 100.0;
                double dCurrentDelta = 0;
                HandRail hr = new HandRail();
                int k;
                for (int i = 0; i < Program.iPointCount; i++)
                {

                    if (fsCurrent.DefinedPolarRadiuss1[i] > 0)
                    {
                        dCurrentDelta = 0.0;
                        for (k = i + 1; k < Program.iPointCount; k++)
                        {
                            dCurrentDelta = CalculateMaxPolarDistanceDlt(i, k, fsCurrent.DefinedPolarRadiuss1);
                            if (dCurrentDelta > dMaxDelta)
                                break;
                        }
                        // k is either the first index that broke the spread limit or iPointCount
                        // if none did, so k - i is the length of the accepted run.
                        iCurrentBand = k - i;
                        if (iCurrentBand >= iMinBand)
                        {
                            int iHandRailIndex = (i + k) / 2;
                            hr.OrderIndex = iHandRailIndex;
                            // The width comes from the half-run angle. iCurrentBand / 2 is integer
                            // division, so a run of 9 uses 4 steps. Example: resolution 0.5 and
                            // radius 1000 give 2°, a width of about 69.8, and a polar distance of
                            // about 1034.9 measured to the rail's centre.
                            hr.Width = fsCurrent.DefinedPolarRadiuss1[iHandRailIndex] * Math.Tan((iCurrentBand / 2 * Program.dAngleResolution) * Math.PI / 180.0) * 2.0;
                            hr.PolarDistance = fsCurrent.DefinedPolarRadiuss1[iHandRailIndex] + hr.Width / 2.0;
                            hr.X = hr.PolarDistance * Math.Cos((iHandRailIndex * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180);
                            hr.Y = hr.PolarDistance * Math.Sin((iHandRailIndex * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180);
                            hr.Angle = iHandRailIndex * Program.dAngleResolution - Program.dStartAngle;
                            ps.HandRails.Add(hr);
                            // Together with the loop's i++, this continues the search at k, the
                            // first point after the run.
                            i = k - 1;
                        }
                    }

                }
                this.picMain.Invalidate();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the largest absolute difference between any two values in
        /// PolarDistances[StartIndex..EndIndex], with both ends included, by comparing every pair.
        /// The result is -1 on an exception such as an index out of range.
        /// </summary>
        private double CalculateMaxPolarDistanceDlt(int StartIndex, int EndIndex, int[] PolarDistances)
        {
            try
            {
                double dMaxDelta = 0.0;
                for (int i = StartIndex; i < EndIndex; i++)
                {
                    for (int j = i + 1; j <= EndIndex; j++)
                    {
                        if (dMaxDelta < Math.Abs(PolarDistances[i] - PolarDistances[j]))
                            dMaxDelta = Math.Abs(PolarDistances[i] - PolarDistances[j]);
                    }
                }
                return dMaxDelta;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Designer disposal: on explicit disposal it frees the form's component container first,
        /// then passes control to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



    }
}
