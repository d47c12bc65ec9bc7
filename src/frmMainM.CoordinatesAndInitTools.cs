/*
 * Maps points between picMain pixels and physical coordinates for four rotation angles, pans and
 * zooms the view, collects the points inside a selection rectangle, sets toolbar and settings
 * controls from the current connection and device state, and fills gaps in a point array. The view
 * state shared by these methods is iCenterX/iCenterY (the pixel that ScreenToPhysics maps to the
 * physical origin), dScale (physical units per 100 pixels) and iRotateAngle. The four pan handlers
 * read that state through ScreenToPhysics and PhysicsToScreen, change only the center, and then
 * invalidate picMain. The zoom handlers recompute dScale from ps.iGridWidthReal and ps.iGridWidth.
 * InitTools reads mode flags, address arrays, ports and device parameters set elsewhere, and it
 * only writes control properties.
 */
namespace RALTAVEL
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using Microsoft.Reporting.WinForms;
    using System.Data.SqlTypes;

    public partial class frmMainM : Form
    {
        #region 坐标变换

        /// <summary>
        /// Takes the pixel's offset from the center pixel and multiplies it by dScale/100. The
        /// screen Y axis is flipped so that up is positive, and iRotateAngle then swaps or negates
        /// the axes. Example at angle 0 with center (400,300) and dScale 50: pixel (500,200) gives
        /// (100*0.5, 100*0.5) = (50,50).
        /// </summary>
        public PointF ScreenToPhysics(PointF p)
        {
            try
            {
                // A pixel on the left column or top row (X or Y exactly 0) is treated like an
                // empty input and returns PointF.Empty, so callers cannot tell that pixel apart
                // from a missing point.
                if (p.IsEmpty || p.X == 0 || p.Y == 0)
                    return PointF.Empty;
                PointF ptReturn = new PointF();
                switch (iRotateAngle)
                {
                    case 0:
                        ptReturn.X = (float)((p.X - iCenterX) * dScale / 100d);
                        ptReturn.Y = (float)((iCenterY - p.Y) * dScale / 100d);
                        break;
                    // At -90 the horizontal pixel offset becomes negative physical Y and the
                    // upward offset becomes physical X. The -90 case of PhysicsToScreen undoes
                    // exactly this mapping.
                    case -90:
                        ptReturn.Y = -(float)((p.X - iCenterX) * dScale / 100d);
                        ptReturn.X = (float)((iCenterY - p.Y) * dScale / 100d);
                        break;
                    // At 90 the signs are the reverse of -90: the horizontal offset gives +Y and
                    // the upward offset gives -X.
                    case 90:
                        ptReturn.Y = (float)((p.X - iCenterX) * dScale / 100d);
                        ptReturn.X = -(float)((iCenterY - p.Y) * dScale / 100d);
                        break;
                    // At 180 both axes of the angle-0 result are negated.
                    case 180:
                        ptReturn.X = -(float)((p.X - iCenterX) * dScale / 100d);
                        ptReturn.Y = -(float)((iCenterY - p.Y) * dScale / 100d);
                        break;
                    // Any other angle leaves ptReturn at (0,0), which equals PointF.Empty.
                    default:
                        break;
                }
                return ptReturn;
            }
            catch (Exception ex)
            {
                // On any exception the user sees a message box, and the caller gets an empty
                // point, the same result as an empty input.
                MessageBox.Show("像素点转换物理位置错误！");
                return Point.Empty;
            }
        }
        /// <summary>
        /// Inverse of ScreenToPhysics: multiplies the physical coordinates by 100/dScale to get
        /// pixel offsets and adds them to the center, with the same axis swaps for each
        /// iRotateAngle. Example at angle 0 with center (400,300) and dScale 50: (50,50) gives
        /// (400+100, 300-100) = (500,200), which is the pixel from the ScreenToPhysics example.
        /// </summary>
        public PointF PhysicsToScreen(PointF pf)
        {

            try
            {
                // The physical origin (0,0) equals PointF.Empty, so it returns Empty rather than
                // the center pixel. Other points lying on an axis convert normally.
                if (pf.IsEmpty)
                    return PointF.Empty;
                PointF ptReturn = new PointF();
                switch (iRotateAngle)
                {
                    case 0:
                        ptReturn.X = (float)(pf.X * 100f / dScale + iCenterX);
                        ptReturn.Y = (float)(iCenterY - pf.Y * 100f / dScale);
                        break;
                    // Reverses the -90 case of ScreenToPhysics: physical X drives screen Y and
                    // physical Y drives screen X, and both are subtracted from the center.
                    case -90:
                        ptReturn.Y = (float)(iCenterY - pf.X * 100f / dScale);
                        ptReturn.X = (float)(iCenterX - pf.Y * 100f / dScale);
                        break;
                    // Reverses the 90 case of ScreenToPhysics: both offsets are added to the
                    // center. At 180 (next case) physical Y is added and physical X is subtracted.
                    case 90:
                        ptReturn.Y = (float)(iCenterY + pf.X * 100f / dScale);
                        ptReturn.X = (float)(iCenterX + pf.Y * 100f / dScale);
                        break;
                    case 180:
                        ptReturn.X = (float)(iCenterX - pf.X * 100f / dScale);
                        ptReturn.Y = (float)(iCenterY + pf.Y * 100f / dScale);
                        break;
                    // An unsupported angle returns (0,0), the top-left pixel.
                    default:
                        break;
                }
                return ptReturn;
            }
            catch (Exception ex)
            {
                MessageBox.Show("物理位置转换像素点错误！");
                return Point.Empty;
            }
        }
        /// <summary>
        /// Does the angle-0 conversion with a scale and center passed in instead of the form's
        /// fields. A point can therefore be placed for a view other than the current one without
        /// changing iCenterX, iCenterY or dScale. iRotateAngle plays no part here.
        /// </summary>
        private PointF PhysicsToScreen(PointF pf, double dSl, int iCenterx, int iCentery)
        {
            try
            {
                // As in the field-based overload, physical (0,0) returns Empty instead of the
                // given center.
                if (pf.IsEmpty)
                    return PointF.Empty;
                return new PointF
                {
                    X = (float)(pf.X * 100f / dSl + iCenterx),
                    Y = (float)(iCentery - pf.Y * 100f / dSl),
                };
            }
            catch (Exception ex)
            {
                MessageBox.Show("物理位置转换像素点错误！");
                return Point.Empty;
            }
        }
        #endregion
        /// <summary>
        /// Moves the view center up one grid cell. If that would bring a physical coordinate beyond
        /// ±150000 into view, it moves only far enough to put that limit exactly on the bottom
        /// edge.
        /// </summary>
        private void btUp_Click(object sender, EventArgs e)
        {
            // The probe pixel is one grid width below the bottom edge. After a one-cell step it
            // would sit on the edge, so its physical value shows whether the step would overshoot
            // the limit.
            PointF p = new Point(10, picMain.Height + ps.iGridWidth);
            PointF ptPhs = ScreenToPhysics(p);
            double dx = 0;
            // Which physical axis runs along the screen vertical depends on the rotation: Y at 0
            // and 180, X at -90 and 90. In each branch the limit point uses the sign that
            // PhysicsToScreen places at the bottom of the screen for that angle.
            if (iRotateAngle == 0)
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    // Clamp case: dx is the distance from the limit's pixel to the bottom edge.
                    // Example: with Height 600 and the limit drawn at y 620, dx = -20, so the
                    // center moves up 20 pixels and the limit lands at y 600.
                    PointF pf = new PointF(10f, -15000 * 10);
                    PointF ppf = PhysicsToScreen(pf);
                    dx = picMain.Height - ppf.Y;
                }
                else
                {
                    // Normal step: the center, and with it everything drawn, moves up one grid
                    // width.
                    dx = -ps.iGridWidth;
                }
            }
            else if (iRotateAngle == -90)
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    PointF pf = new PointF(-15000 * 10, 10f);
                    PointF ppf = PhysicsToScreen(pf);
                    dx = picMain.Height - ppf.Y;
                }
                else
                {
                    dx = -ps.iGridWidth;
                }
            }
            else if (iRotateAngle == 90)
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    PointF pf = new PointF(15000 * 10, 10f);
                    PointF ppf = PhysicsToScreen(pf);
                    dx = picMain.Height - ppf.Y;
                }
                else
                {
                    dx = -ps.iGridWidth;
                }
            }
            else
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    PointF pf = new PointF(10f, 15000 * 10);
                    PointF ppf = PhysicsToScreen(pf);
                    dx = picMain.Height - ppf.Y;
                }
                else
                {
                    dx = -ps.iGridWidth;
                }
            }

            // Changing the center is enough, because the conversions and the paint code read it.
            // Invalidate queues the redraw.
            iCenterY += (float)dx;
            picMain.Invalidate();
        }
        /// <summary>
        /// Mirror of btUp_Click. The probe is one grid width above the top edge. When it lies
        /// beyond ±150000, the view moves just far enough to put the limit at y 0; otherwise the
        /// center moves down one grid width.
        /// </summary>
        private void btDown_Click(object sender, EventArgs e)
        {
            PointF p = new PointF(10, -ps.iGridWidth);
            PointF ptPhs = ScreenToPhysics(p);
            double dx = 0;
            if (iRotateAngle == 0)
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    PointF pf = new PointF(10f, 15000 * 10);
                    // Negating the limit's screen Y moves it to the top edge. Example: a limit
                    // drawn at y -30 gives dx = 30.
                    dx = -PhysicsToScreen(pf).Y;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }
            else if (iRotateAngle == -90)
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    // At -90, physical +X maps to the top of the screen, so the positive limit is
                    // used here. At 90 (below) it is -X, and at 180 it is -Y.
                    PointF pf = new PointF(15000 * 10, 10f);
                    dx = -PhysicsToScreen(pf).Y;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }
            else if (iRotateAngle == 90)
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    PointF pf = new PointF(-15000 * 10, 10f);
                    dx = -PhysicsToScreen(pf).Y;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }
            else
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    PointF pf = new PointF(10f, -15000 * 10);
                    dx = -PhysicsToScreen(pf).Y;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }

            // Here dx is cast to int before it is added, so a fractional clamp distance is
            // truncated. The other pan handlers cast to float.
            iCenterY += (int)dx;
            picMain.Invalidate();
        }

        /// <summary>
        /// Moves the center right one grid width. If the pixel one grid width left of the left edge
        /// lies beyond ±150000 on the horizontal axis, it moves only far enough to put the limit at
        /// x 0. The horizontal axis is physical X at 0 and 180 and physical Y at -90 and 90.
        /// </summary>
        private void btRight_Click(object sender, EventArgs e)
        {
            PointF p = new PointF(-ps.iGridWidth, 10);
            PointF ptPhs = ScreenToPhysics(p);
            double dx;
            if (iRotateAngle == 0)
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    PointF pf = new PointF(-15000 * 10, 10f);
                    // Negating the limit's screen X moves it to the left edge. Example: a limit
                    // drawn at x -45 gives dx = 45.
                    dx = -PhysicsToScreen(pf).X;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }
            else if (iRotateAngle == -90)
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    PointF pf = new PointF(10f, 15000 * 10);
                    dx = -PhysicsToScreen(pf).X;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }
            else if (iRotateAngle == 90)
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    PointF pf = new PointF(10f, -15000 * 10);
                    dx = -PhysicsToScreen(pf).X;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }
            else
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    PointF pf = new PointF(15000 * 10, 10f);
                    dx = -PhysicsToScreen(pf).X;
                }
                else
                {
                    dx = ps.iGridWidth;
                }
            }

            iCenterX += (float)dx;
            picMain.Invalidate();
        }

        /// <summary>
        /// Moves the center left one grid width. If the pixel one grid width beyond the right edge
        /// is past the limit, it moves by Width minus the limit's x instead, so the limit sits on
        /// the right edge.
        /// </summary>
        private void btLeft_Click(object sender, EventArgs e)
        {
            PointF p = new PointF(picMain.Width + ps.iGridWidth, 10);
            PointF ptPhs = ScreenToPhysics(p);
            double dx;
            if (iRotateAngle == 0)
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    PointF pf = new PointF(15000 * 10, 10f);
                    PointF ppf = PhysicsToScreen(pf);
                    // Example: with Width 800 and the limit drawn at x 830, dx = -30, so the limit
                    // lands at x 800.
                    dx = picMain.Width - ppf.X;
                }
                else
                {
                    dx = -ps.iGridWidth;
                }
            }
            else if (iRotateAngle == -90)
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    PointF pf = new PointF(10f, -15000 * 10);
                    PointF ppf = PhysicsToScreen(pf);
                    dx = picMain.Width - ppf.X;
                }
                else
                {
                    dx = -ps.iGridWidth;
                }
            }
            else if (iRotateAngle == 90)
            {
                if (Math.Abs(ptPhs.Y) > 15000 * 10)
                {
                    PointF pf = new PointF(10f, 15000 * 10);
                    PointF ppf = PhysicsToScreen(pf);
                    dx = picMain.Width - ppf.X;
                }
                else
                {
                    dx = -ps.iGridWidth;
                }
            }
            else
            {
                if (Math.Abs(ptPhs.X) > 15000 * 10)
                {
                    PointF pf = new PointF(-15000 * 10, 10f);
                    PointF ppf = PhysicsToScreen(pf);
                    dx = picMain.Width - ppf.X;
                }
                else
                {
                    dx = -ps.iGridWidth;
                }
            }

            iCenterX += (float)dx;
            picMain.Invalidate();
        }

        /// <summary>
        /// Halves the physical distance one grid cell stands for. Each pixel then covers half as
        /// much, and the drawing appears twice as large.
        /// </summary>
        private void tsbZoomout_Click(object sender, EventArgs e)
        {
            ps.iGridWidthReal /= 2;
            // Dividing and then multiplying by 5 keeps the value a multiple of 5 under integer
            // arithmetic. Examples: 70 → 35 → 35, and 25 → 12 → 10. Halving 5 gives 2 → 0, which
            // the floor below raises back to 5.
            ps.iGridWidthReal = (ps.iGridWidthReal / 5) * 5;
            if (ps.iGridWidthReal < 5)
                ps.iGridWidthReal = 5;
            // dScale is physical units per 100 pixels: a grid cell of ps.iGridWidth pixels covers
            // ps.iGridWidthReal units. Example: 100 units over 50 pixels gives dScale 200, so each
            // pixel is 2 units.
            dScale = (ps.iGridWidthReal * 100) / ps.iGridWidth;
            picMain.Invalidate();
        }

        /// <summary>
        /// Doubles the physical distance per grid cell, capped at 5000, so the drawing shrinks by
        /// half. dScale is recomputed the same way as in tsbZoomout_Click.
        /// </summary>
        private void tsbZoomin_Click(object sender, EventArgs e)
        {
            ps.iGridWidthReal *= 2;
            if (ps.iGridWidthReal > 5000)
                ps.iGridWidthReal = 5000;
            dScale = (ps.iGridWidthReal * 100) / ps.iGridWidth;
            picMain.Invalidate();
        }

        private void RebuildPoints()
        {

        }
        /// <summary>
        /// Appends to alSelected each of the first Program.iPointCount points that falls inside
        /// recSelected, edges included, and records its index in pts as id. The list is not cleared
        /// here, so the returned count includes entries already present. A caller that wants only
        /// this selection must clear the list first.
        /// </summary>
        private int GetSelectedPoints(PointF[] pts)
        {

            try
            {
                Selectedpoint sp;
                // pts must hold at least Program.iPointCount entries. A shorter array throws, the
                // catch returns 0, and any points added before the throw remain in alSelected.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    // recSelected has to be in the same coordinate space as the points passed in.
                    // Nothing here converts either of them.
                    if (pts[i].X >= recSelected.Left && pts[i].X <= recSelected.Right && pts[i].Y >= recSelected.Top && pts[i].Y <= recSelected.Bottom)
                    {
                        sp = new Selectedpoint();
                        sp.id = i;
                        sp.p = pts[i];
                        alSelected.Add(sp);
                    }
                }
                return alSelected.Count;
            }
            catch (Exception ex)
            {
                return 0;
            }

        }

        /// <summary>
        /// Sets the cursor, toolbar toggles, network text boxes, connection controls and
        /// device-parameter combos from the form's current state fields. Many branches set only
        /// some controls, so any control a branch leaves alone keeps whatever an earlier call or
        /// handler set.
        /// </summary>
        private void InitTools()
        {

            try
            {
                // The hand cursor appears only for the Tools.移动 tool; every other tool gets the
                // arrow.
                if (iToolType == (int)Tools.移动)
                {
                    picMain.Cursor = Cursors.Hand;
                }
                else
                {
                    picMain.Cursor = Cursors.Arrow;
                }

                // Both toggle buttons are checked only when their mode value is 0; any other value
                // unchecks them.
                if (iCoordinateMode == 0)
                {
                    tsbCoordinateMode.Checked = true;
                }
                else
                {
                    tsbCoordinateMode.Checked = false;
                }

                if (iScanDrawMode == 0)
                {
                    tsbScanDrawMode.Checked = true;
                }
                else
                {
                    tsbScanDrawMode.Checked = false;
                }

                // The three address arrays are read at indices 0 to 3. A shorter array throws into
                // the catch below, and every control after that point keeps its previous state.
                tbIP1.Text = CurrentIP[0].ToString();
                tbIP2.Text = CurrentIP[1].ToString();
                tbIP3.Text = CurrentIP[2].ToString();
                tbIP4.Text = CurrentIP[3].ToString();
                tbSubNetMask1.Text = CurrentSubNet[0].ToString();
                tbSubNetMask2.Text = CurrentSubNet[1].ToString();
                tbSubNetMask3.Text = CurrentSubNet[2].ToString();
                tbSubNetMask4.Text = CurrentSubNet[3].ToString();
                tbGate1.Text = DefaultNetGate[0].ToString();
                tbGate2.Text = DefaultNetGate[1].ToString();
                tbGate3.Text = DefaultNetGate[2].ToString();
                tbGate4.Text = DefaultNetGate[3].ToString();
                tbUdpPort.Text = UdpPort.ToString();
                tbTcpPort.Text = TcpPort.ToString();

                // The communication-mode group box is hidden in both branches.
                gbCommunicationMode.Visible = false;
                // With UDP selected, the UDP item set is hidden and btnUdpConnect is shown. The
                // enable states set below still apply to the hidden items.
                if (iCommunicationSelection == (int)CommunicationSelection.UDP)
                {
                    tspScanContour.Visible = false;
                    tsbChangeAngleRes.Visible = false;
                    tsmIpConfigure.Visible = false;
                    tsmResolution.Visible = false;
                    tsbChangeAngleResUdp.Visible = false;
                    tsmIpConfigureUdp.Visible = false;
                    tsmResolutionUdp.Visible = false;
                    btnUdpConnect.Visible = true;
                    // The offline mode and 在线离线消息处理 share one layout: connecting, choosing the
                    // interface and changing the device type are allowed, while disconnecting and
                    // every device read/write button are disabled.
                    if (iCommunictionMode == (int)CommunictionMode.离线 || iCommunictionMode == (int)CommunictionMode.在线离线消息处理)
                    {
                        tsbConnect.Enabled = true;
                        tsbDisconnect.Enabled = false;
                        rbEthernet.Enabled = true;
                        rbSerialPort.Enabled = true;
                        tslConnection.Text = "设备离线！";
                        tsbChangeAngleResUdp.Enabled = true;
                        tsmIpConfigureUdp.Enabled = true;
                        tsmResolutionUdp.Enabled = true;
                        btnUdpConnect.Enabled = false;
                        bnReadNetConfiguration.Enabled = false;
                        bnNetConfigure.Enabled = false;
                        bnReadDevicePars.Enabled = false;
                        bnWriteDevicePars.Enabled = false;
                        bnReadFilterWavePars.Enabled = false;
                        bnWriteFilterWavePars.Enabled = false;
                        changeDeviceType.Enabled = true;
                    }
                    else if (iCommunictionMode == (int)CommunictionMode.串口正常通讯)
                    {
                        // 串口正常通讯 is largely the reverse of the offline layout: disconnect and the
                        // device read/write buttons are on, and the interface choice and
                        // device-type change are locked.
                        tsbConnect.Enabled = false;
                        tsbDisconnect.Enabled = true;
                        rbEthernet.Enabled = false;
                        rbSerialPort.Enabled = false;
                        tslConnection.Text = "设备在线！";
                        tsbChangeAngleResUdp.Enabled = false;
                        tsmIpConfigureUdp.Enabled = false;
                        tsmResolutionUdp.Enabled = false;
                        btnUdpConnect.Enabled = true;
                        btnUdpConnect.Text = "以太网扫描";
                        bnReadNetConfiguration.Enabled = true;
                        bnNetConfigure.Enabled = true;
                        bnReadDevicePars.Enabled = true;
                        bnWriteDevicePars.Enabled = true;
                        bnReadFilterWavePars.Enabled = true;
                        bnWriteFilterWavePars.Enabled = true;
                        changeDeviceType.Enabled = false;
                    }
                    else if (iCommunictionMode == (int)CommunictionMode.以太网扫描)
                    {
                        // 以太网扫描 disables both connect and disconnect and all device read/write
                        // buttons, and leaves btnUdpConnect enabled.
                        tsbConnect.Enabled = false;
                        tsbDisconnect.Enabled = false;
                        rbEthernet.Enabled = false;
                        rbSerialPort.Enabled = false;
                        tslConnection.Text = "设备在线！";
                        tsbChangeAngleResUdp.Enabled = false;
                        tsmIpConfigureUdp.Enabled = false;
                        tsmResolutionUdp.Enabled = false;
                        btnUdpConnect.Enabled = true;
                        btnUdpConnect.Text = "停止扫描";
                        bnReadNetConfiguration.Enabled = false;
                        bnNetConfigure.Enabled = false;
                        bnReadDevicePars.Enabled = false;
                        bnWriteDevicePars.Enabled = false;
                        bnReadFilterWavePars.Enabled = false;
                        bnWriteFilterWavePars.Enabled = false;
                    }
                    else
                    {
                        // Any other mode only locks the interface radio buttons and adjusts the
                        // UDP items. Connect, disconnect, the status text and the parameter
                        // buttons keep their previous state.
                        rbEthernet.Enabled = false;
                        rbSerialPort.Enabled = false;
                        tsbChangeAngleResUdp.Enabled = true;
                        tsmIpConfigureUdp.Enabled = false;
                        tsmResolutionUdp.Enabled = false;
                    }
                }
                else
                {
                    // Without UDP, the scan-contour button is shown, and every UDP-specific item
                    // and btnUdpConnect is hidden.
                    tspScanContour.Visible = true;
                    tsbChangeAngleRes.Visible = false;
                    tsmIpConfigure.Visible = false;
                    tsmResolution.Visible = false;
                    tsbChangeAngleResUdp.Visible = false;
                    tsmIpConfigureUdp.Visible = false;
                    tsmResolutionUdp.Visible = false;
                    btnUdpConnect.Visible = false;
                    if (iCommunictionMode == (int)CommunictionMode.离线 || iCommunictionMode == (int)CommunictionMode.在线离线消息处理)
                    {
                        // Offline layout: only connecting and choosing the interface are possible.
                        // Scanning stays disabled until a connection exists.
                        tsbConnect.Enabled = true;
                        tsbDisconnect.Enabled = false;
                        tsmIpConfigure.Enabled = false;
                        tsmResolution.Enabled = false;
                        tsbChangeAngleRes.Enabled = false;
                        rbEthernet.Enabled = true;
                        rbSerialPort.Enabled = true;
                        tspScanContour.Enabled = false;
                        tspScanContour.Text = "扫描轮廓线";
                        tslConnection.Text = "设备离线！";
                    }
                    else if (iCommunictionMode == (int)CommunictionMode.串口正常通讯)
                    {
                        tsbConnect.Enabled = false;
                        tsbDisconnect.Enabled = true;
                        rbEthernet.Enabled = false;
                        rbSerialPort.Enabled = false;
                        tspScanContour.Enabled = true;
                        tspScanContour.Text = "扫描轮廓线";
                        tslConnection.Text = "设备在线！";

                    }
                    else if (iCommunictionMode == (int)CommunictionMode.开始扫描)
                    {
                        // 开始扫描 changes only the disconnect and configuration items and the scan
                        // button's text. tsbConnect and the status label are left as they were.
                        tsbDisconnect.Enabled = false;
                        tsmIpConfigure.Enabled = false;
                        tsmResolution.Enabled = false;
                        tsbChangeAngleRes.Enabled = false;
                        tspScanContour.Text = "停止扫描";
                    }
                    else if (iCommunictionMode == (int)CommunictionMode.停止扫描 || iCommunictionMode == (int)CommunictionMode.断开串口数据流 || iCommunictionMode == (int)CommunictionMode.网络测试)
                    {
                        // The stop, stream-break and network-test modes disable disconnect, IP
                        // configuration and the scan button, and touch nothing else.
                        tsbDisconnect.Enabled = false;
                        tsmIpConfigure.Enabled = false;
                        tspScanContour.Enabled = false;

                    }
                    else if (iCommunictionMode == (int)CommunictionMode.理还数据)
                    {

                        // 理还数据 keeps the scan button usable but blocks connect, disconnect and IP
                        // configuration.
                        tsbConnect.Enabled = false;
                        tsbDisconnect.Enabled = false;
                        tsmIpConfigure.Enabled = false;
                        tspScanContour.Enabled = true;
                        tslConnection.Text = "设备在线！";


                    }

                }

                // Both menu items are enabled only in 串口正常通讯, under either communication
                // selection.
                tsmReadDirty.Enabled = tsmCalibrateDirty.Enabled = iCommunictionMode == (int)CommunictionMode.串口正常通讯;
                // This runs after the branches, so bBreak always decides btnUdpConnect's final
                // text and overrides any text a branch set: true gives "以太网扫描", false gives
                // "停止扫描".
                if (bBreak)
                {
                    btnUdpConnect.Text = "以太网扫描";
                }
                else
                {
                    btnUdpConnect.Text = "停止扫描";
                }
                // Each supported motor speed (10, 15, 20, 25, 30, 40, 50) selects index 0 to 6 and
                // refills the resolution list with that speed's choices. Any other speed leaves
                // both combo boxes unchanged.
                switch (ps.devicePars.MotorSpeed)
                {
                    case 10:
                        cmbMotorSpeed.SelectedIndex = 0;
                        cmbAngleResolution.Items.Clear();
                        cmbAngleResolution.Items.Add("0.012");
                        cmbAngleResolution.Items.Add("0.024");
                        cmbAngleResolution.Items.Add("0.036");
                        cmbAngleResolution.Items.Add("0.048");
                        cmbAngleResolution.Items.Add("0.060");
                        cmbAngleResolution.Items.Add("0.072");
                        cmbAngleResolution.Items.Add("0.096");
                        cmbAngleResolution.Items.Add("0.120");
                        cmbAngleResolution.Items.Add("0.240");
                        cmbAngleResolution.Items.Add("0.360");
                        cmbAngleResolution.Items.Add("0.480");

                        // Matching uses exact double equality against these literals, and each
                        // branch's index is the position of the same value in the list just
                        // filled. Adding or removing a list entry means renumbering the branches.
                        if (ps.devicePars.AngleResolution == 0.012)
                        {
                            cmbAngleResolution.SelectedIndex = 0;
                        }
                        else if (ps.devicePars.AngleResolution == 0.024)
                        {
                            cmbAngleResolution.SelectedIndex = 1;
                        }
                        else if (ps.devicePars.AngleResolution == 0.036)
                        {
                            cmbAngleResolution.SelectedIndex = 2;
                        }
                        else if (ps.devicePars.AngleResolution == 0.048)
                        {
                            cmbAngleResolution.SelectedIndex = 3;
                        }
                        else if (ps.devicePars.AngleResolution == 0.060)
                        {
                            cmbAngleResolution.SelectedIndex = 4;
                        }
                        else if (ps.devicePars.AngleResolution == 0.072)
                        {
                            cmbAngleResolution.SelectedIndex = 5;
                        }
                        else if (ps.devicePars.AngleResolution == 0.096)
                        {
                            cmbAngleResolution.SelectedIndex = 6;
                        }
                        else if (ps.devicePars.AngleResolution == 0.12)
                        {
                            cmbAngleResolution.SelectedIndex = 7;
                        }
                        else if (ps.devicePars.AngleResolution == 0.24)
                        {
                            cmbAngleResolution.SelectedIndex = 8;
                        }
                        else if (ps.devicePars.AngleResolution == 0.36)
                        {
                            cmbAngleResolution.SelectedIndex = 9;
                        }
                        else
                        {
                            // A resolution that matches none of the literals, including one off by
                            // rounding, selects the last entry, "0.480". Every speed's list ends
                            // with that value.
                            cmbAngleResolution.SelectedIndex = 10;
                        }
                        break;
                    // At speed 15 the list has nine entries in steps of 0.020 up to 0.120, then
                    // 0.240, 0.360 and 0.480.
                    case 15:
                        cmbMotorSpeed.SelectedIndex = 1;
                        cmbAngleResolution.Items.Clear();
                        cmbAngleResolution.Items.Add("0.020");
                        cmbAngleResolution.Items.Add("0.040");
                        cmbAngleResolution.Items.Add("0.060");
                        cmbAngleResolution.Items.Add("0.080");
                        cmbAngleResolution.Items.Add("0.100");
                        cmbAngleResolution.Items.Add("0.120");
                        cmbAngleResolution.Items.Add("0.240");
                        cmbAngleResolution.Items.Add("0.360");
                        cmbAngleResolution.Items.Add("0.480");

                        if (ps.devicePars.AngleResolution == 0.02)
                        {
                            cmbAngleResolution.SelectedIndex = 0;
                        }
                        else if (ps.devicePars.AngleResolution == 0.04)
                        {
                            cmbAngleResolution.SelectedIndex = 1;
                        }
                        else if (ps.devicePars.AngleResolution == 0.06)
                        {
                            cmbAngleResolution.SelectedIndex = 2;
                        }
                        else if (ps.devicePars.AngleResolution == 0.08)
                        {
                            cmbAngleResolution.SelectedIndex = 3;
                        }
                        else if (ps.devicePars.AngleResolution == 0.1)
                        {
                            cmbAngleResolution.SelectedIndex = 4;
                        }
                        else if (ps.devicePars.AngleResolution == 0.12)
                        {
                            cmbAngleResolution.SelectedIndex = 5;
                        }
                        else if (ps.devicePars.AngleResolution == 0.24)
                        {
                            cmbAngleResolution.SelectedIndex = 6;
                        }
                        else if (ps.devicePars.AngleResolution == 0.36)
                        {
                            cmbAngleResolution.SelectedIndex = 7;
                        }
                        else
                        {
                            cmbAngleResolution.SelectedIndex = 8;
                        }
                        break;
                    // At speed 20 the list has eight entries, so the fallback is index 7.
                    case 20:
                        cmbMotorSpeed.SelectedIndex = 2;
                        cmbAngleResolution.Items.Clear();
                        cmbAngleResolution.Items.Add("0.024");
                        cmbAngleResolution.Items.Add("0.048");
                        cmbAngleResolution.Items.Add("0.072");
                        cmbAngleResolution.Items.Add("0.096");
                        cmbAngleResolution.Items.Add("0.120");
                        cmbAngleResolution.Items.Add("0.240");
                        cmbAngleResolution.Items.Add("0.360");
                        cmbAngleResolution.Items.Add("0.480");

                        if (ps.devicePars.AngleResolution == 0.024)
                        {
                            cmbAngleResolution.SelectedIndex = 0;
                        }
                        else if (ps.devicePars.AngleResolution == 0.048)
                        {
                            cmbAngleResolution.SelectedIndex = 1;
                        }
                        else if (ps.devicePars.AngleResolution == 0.072)
                        {
                            cmbAngleResolution.SelectedIndex = 2;
                        }
                        else if (ps.devicePars.AngleResolution == 0.096)
                        {
                            cmbAngleResolution.SelectedIndex = 3;
                        }
                        else if (ps.devicePars.AngleResolution == 0.12)
                        {
                            cmbAngleResolution.SelectedIndex = 4;
                        }
                        else if (ps.devicePars.AngleResolution == 0.24)
                        {
                            cmbAngleResolution.SelectedIndex = 5;
                        }
                        else if (ps.devicePars.AngleResolution == 0.36)
                        {
                            cmbAngleResolution.SelectedIndex = 6;
                        }
                        else
                        {
                            cmbAngleResolution.SelectedIndex = 7;
                        }
                        break;
                    // At speed 25 the list has seven entries, starting from 0.030.
                    case 25:
                        cmbMotorSpeed.SelectedIndex = 3;
                        cmbAngleResolution.Items.Clear();
                        cmbAngleResolution.Items.Add("0.030");
                        cmbAngleResolution.Items.Add("0.060");
                        cmbAngleResolution.Items.Add("0.090");
                        cmbAngleResolution.Items.Add("0.120");
                        cmbAngleResolution.Items.Add("0.240");
                        cmbAngleResolution.Items.Add("0.360");
                        cmbAngleResolution.Items.Add("0.480");

                        if (ps.devicePars.AngleResolution == 0.03)
                        {
                            cmbAngleResolution.SelectedIndex = 0;
                        }
                        else if (ps.devicePars.AngleResolution == 0.06)
                        {
                            cmbAngleResolution.SelectedIndex = 1;
                        }
                        else if (ps.devicePars.AngleResolution == 0.09)
                        {
                            cmbAngleResolution.SelectedIndex = 2;
                        }
                        else if (ps.devicePars.AngleResolution == 0.12)
                        {
                            cmbAngleResolution.SelectedIndex = 3;
                        }
                        else if (ps.devicePars.AngleResolution == 0.24)
                        {
                            cmbAngleResolution.SelectedIndex = 4;
                        }
                        else if (ps.devicePars.AngleResolution == 0.36)
                        {
                            cmbAngleResolution.SelectedIndex = 5;
                        }
                        else
                        {
                            cmbAngleResolution.SelectedIndex = 6;
                        }

                        break;
                    // At speed 30 the list goes from 0.040 straight to 0.120, so 0.12 is index 1
                    // here, not index 2.
                    case 30:
                        cmbMotorSpeed.SelectedIndex = 4;
                        cmbAngleResolution.Items.Clear();
                        cmbAngleResolution.Items.Add("0.040");
                        cmbAngleResolution.Items.Add("0.120");
                        cmbAngleResolution.Items.Add("0.160");
                        cmbAngleResolution.Items.Add("0.200");
                        cmbAngleResolution.Items.Add("0.240");
                        cmbAngleResolution.Items.Add("0.360");
                        cmbAngleResolution.Items.Add("0.480");

                        if (ps.devicePars.AngleResolution == 0.04)
                        {
                            cmbAngleResolution.SelectedIndex = 0;
                        }
                        else if (ps.devicePars.AngleResolution == 0.12)
                        {
                            cmbAngleResolution.SelectedIndex = 1;
                        }
                        else if (ps.devicePars.AngleResolution == 0.16)
                        {
                            cmbAngleResolution.SelectedIndex = 2;
                        }
                        else if (ps.devicePars.AngleResolution == 0.2)
                        {
                            cmbAngleResolution.SelectedIndex = 3;
                        }

                        else if (ps.devicePars.AngleResolution == 0.24)
                        {
                            cmbAngleResolution.SelectedIndex = 4;
                        }
                        else if (ps.devicePars.AngleResolution == 0.36)
                        {
                            cmbAngleResolution.SelectedIndex = 5;
                        }
                        else
                        {
                            cmbAngleResolution.SelectedIndex = 6;
                        }

                        break;
                    // At speed 40 only four choices exist. Example: 0.144 selects index 1, and 0.3
                    // matches nothing, so it selects index 3 ("0.480").
                    case 40:
                        cmbMotorSpeed.SelectedIndex = 5;
                        cmbAngleResolution.Items.Clear();
                        cmbAngleResolution.Items.Add("0.048");
                        cmbAngleResolution.Items.Add("0.144");
                        cmbAngleResolution.Items.Add("0.240");
                        cmbAngleResolution.Items.Add("0.480");

                        if (ps.devicePars.AngleResolution == 0.048)
                        {
                            cmbAngleResolution.SelectedIndex = 0;
                        }
                        else if (ps.devicePars.AngleResolution == 0.144)
                        {
                            cmbAngleResolution.SelectedIndex = 1;
                        }
                        else if (ps.devicePars.AngleResolution == 0.24)
                        {
                            cmbAngleResolution.SelectedIndex = 2;
                        }
                        else
                        {
                            cmbAngleResolution.SelectedIndex = 3;
                        }

                        break;
                    // At speed 50 the six entries are multiples of 0.060 up to 0.240, followed by
                    // 0.360 and 0.480.
                    case 50:
                        cmbMotorSpeed.SelectedIndex = 6;
                        cmbAngleResolution.Items.Clear();
                        cmbAngleResolution.Items.Add("0.060");
                        cmbAngleResolution.Items.Add("0.120");
                        cmbAngleResolution.Items.Add("0.180");
                        cmbAngleResolution.Items.Add("0.240");
                        cmbAngleResolution.Items.Add("0.360");
                        cmbAngleResolution.Items.Add("0.480");

                        if (ps.devicePars.AngleResolution == 0.06)
                        {
                            cmbAngleResolution.SelectedIndex = 0;
                        }
                        else if (ps.devicePars.AngleResolution == 0.12)
                        {
                            cmbAngleResolution.SelectedIndex = 1;
                        }
                        else if (ps.devicePars.AngleResolution == 0.18)
                        {
                            cmbAngleResolution.SelectedIndex = 2;
                        }
                        else if (ps.devicePars.AngleResolution == 0.24)
                        {
                            cmbAngleResolution.SelectedIndex = 3;
                        }
                        else if (ps.devicePars.AngleResolution == 0.36)
                        {
                            cmbAngleResolution.SelectedIndex = 4;
                        }
                        else
                        {
                            cmbAngleResolution.SelectedIndex = 5;
                        }

                        break;
                }
                // Only an EchoData of 2 checks the last-echo button; every other value, including
                // 0, checks the first-echo button.
                switch (ps.EchoData)
                {
                    case 2:
                        rbLastReco.Checked = true;
                        break;
                    default:
                        rbFirstReco.Checked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown, and controls set before the failure keep their new
                // values.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns a copy of pts in which the empty entries between two known points are replaced
        /// by interpolated points. For each missing index, a ray from the origin at that index's
        /// angle is passed with the two neighbouring known points to GetIntersectPoint, and its
        /// result is stored. Entries before the first known point and after the last one stay as
        /// copied.
        /// </summary>
        private PointF[] GetAllPhysicsPoints(PointF[] pts)
        {
            try
            {
                PointF[] pf = new PointF[Program.iPointCount];
                // Copying first keeps every known point. If pts is longer than
                // Program.iPointCount, CopyTo throws and the method returns null; if it is
                // shorter, reading pts[i] in the loop throws.
                pts.CopyTo(pf, 0);
                PointF pf11 = PointF.Empty, pf22 = PointF.Empty, center = new PointF(0, 0);
                int first = 0, end = 0;
                bool bNext = false;
                // pf11/first hold the last known point and its index, and pf22/end hold the next
                // known point found. The loop only ever fills indices between those two.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    if (!bNext)
                    {
                        if (pts[i] != PointF.Empty)
                        {
                            if (pf11 == PointF.Empty)
                            {
                                pf11 = pts[i];
                                first = i;
                            }
                            else
                            {
                                if (i - first < 360) //距离足够
                                {
                                    pf22 = pts[i];
                                    end = i;
                                    // Every index strictly between first and end is empty, because
                                    // first is always the previous non-empty index. Adjacent known
                                    // points (end = first + 1) run this loop zero times.
                                    for (int j = first + 1; j < end; j++)
                                    {
                                        // r only fixes a second point on the ray from the origin;
                                        // the filled value comes from GetIntersectPoint, not from
                                        // r.
                                        double r = 2000;
                                        // The angle in degrees is the index times
                                        // Program.dAngleResolution minus Program.dStartAngle.
                                        // Example: with a resolution of 0.5 and a start of 45, j =
                                        // 4 gives 2 - 45 = -43 degrees.
                                        double arc = j * Program.dAngleResolution - Program.dStartAngle;
                                        PointF pt0 = new PointF();
                                        pt0.X = (float)(r * Math.Cos(arc * Math.PI / 180d));
                                        pt0.Y = (float)(r * Math.Sin(arc * Math.PI / 180d));
                                        PointF pfinter = GetIntersectPoint(center, pt0, pf11, pf22);
                                        pf[j] = pfinter;
                                    }
                                    // The right-hand known point becomes the left one for the next
                                    // gap, so gaps are chained along the whole array.
                                    pf11 = pf22;
                                    first = end;

                                }
                                else
                                {
                                    // A gap of 360 or more indices is not filled: the new point
                                    // simply becomes the left neighbour, and bNext is set.
                                    pf11 = pts[i];
                                    first = i;
                                    bNext = true;
                                }
                            }
                        }

                    }
                    else
                    {
                        // bNext is never cleared, so from here on every gap is filled, whatever
                        // its width. Only the gaps before the first wide one are checked against
                        // 360.
                        if (pts[i] != PointF.Empty)
                        {
                            pf22 = pts[i];
                            end = i;
                            for (int j = first + 1; j < end; j++)
                            {
                                double r = 2000;
                                double arc = j * Program.dAngleResolution - Program.dStartAngle;
                                PointF pt0 = new PointF();
                                pt0.X = (float)(r * Math.Cos(arc * Math.PI / 180d));
                                pt0.Y = (float)(r * Math.Sin(arc * Math.PI / 180d));
                                PointF pfinter = GetIntersectPoint(center, pt0, pf11, pf22);
                                pf[j] = pfinter;
                            }
                            pf11 = pf22;
                            first = end;
                        }
                    }
                }

                // pf has Program.iPointCount entries; filled gaps hold intersection results and
                // every other slot holds the value copied from pts.
                return pf;
            }
            catch (Exception ex)
            {
                // Any exception returns null, so callers must check for null before indexing the
                // result.
                return null;
            }

        }
    }
}
