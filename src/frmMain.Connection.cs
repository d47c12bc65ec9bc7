/*
 * Connects to the scanner over a serial port or a TCP socket, reads its state and configuration,
 * and refreshes the status display. btConnect_Click takes one of two paths, chosen by bHaveRead.
 * If it is set, it clears the run flags, calls ReadCurStatus and starts timer1. If not, it refills
 * psD.alFieldSets with sixteen empty field sets, starts ThreadFun on a new thread and calls
 * ReadConfiguration. CommunicationEstablished and ConnectionClose each fill the shared bsnd buffer
 * with a ten-byte command frame and send it through whichever channel iCommunicationSelection
 * picks. timer1_Tick reads the shared flags, input states and field sets to redraw the indicator
 * images and the distance list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Management;
namespace RALTAVEL
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Any exception on either path, including one from ReadCurStatus or ReadConfiguration, is
        /// caught here and shown as a single connection-error message box; nothing is rethrown.
        /// </summary>
        private void btConnect_Click(object sender, EventArgs e)
        {

            try
            {
                // Reallocated on every click, so the measured points start at (0,0) until new data
                // fills them. timer1_Tick reads this array by index up to Program.iPointCount.
                ptsReal = new PointF[Program.iPointCount];

                // When the configuration has already been read, the field sets in psD are kept.
                // Only status polling is restarted, with iCommunictionMode set to 60.
                if (bHaveRead)
                {

                    bDone = false;
                    BeingScanning = true;//开始扫描
                    iCommunictionMode = 60;//不重新配置
                    bCommunicating = true;
                    this.bCancel = false;
                    this.bUsbOut = false;
                    this.bOverTime = false;

                    //读取当前状态
                    InitTools();
                    // Runs after the flags are cleared so that the status read does not start with
                    // a stale cancel, overtime or USB-out flag.
                    ReadCurStatus();
                    // Starting timer1 begins the periodic display refresh, which reads the state
                    // that ReadCurStatus keeps updating.
                    timer1.Enabled = true;
                }
                else
                {
                    //读取当前配置
                    strTitle = "读取设备配置";
                    // The list is cleared and refilled in a fixed order. Index 0 is fsc1 and index
                    // 15 is fsc16, and timer1_Tick relies on this when it indexes the list with
                    // iCurrentMachineActiveFieldSet in the range 0 to 15.
                    psD.alFieldSets.Clear();

                    // Each of the sixteen field sets gets all twelve arrays (three zones, each
                    // with defined and full point arrays and defined and full radius arrays), each
                    // sized Program.iPointCount. Any code that reads by point index therefore
                    // finds zeroed data and not null.
                    FieldSet fs0 = new FieldSet();
                    fs0.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs0.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs0.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs0.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs0.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs0.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs0.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs0.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs0.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs0.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs0.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs0.AllPolarRadiuss3 = new int[Program.iPointCount];
                    // Each new set is also stored in its own field, fsc1 to fsc16, so the same
                    // object can be reached through that field or through psD.alFieldSets.
                    fsc1 = fs0;

                    FieldSet fs1 = new FieldSet();
                    fs1.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs1.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs1.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs1.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs1.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs1.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs1.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs1.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs1.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs1.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs1.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs1.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc2 = fs1;

                    FieldSet fs2 = new FieldSet();
                    fs2.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs2.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs2.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs2.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs2.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs2.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs2.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs2.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs2.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs2.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs2.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs2.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc3 = fs2;

                    FieldSet fs3 = new FieldSet();
                    fs3.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs3.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs3.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs3.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs3.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs3.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs3.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs3.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs3.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs3.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs3.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs3.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc4 = fs3;

                    FieldSet fs4 = new FieldSet();
                    fs4.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs4.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs4.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs4.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs4.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs4.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs4.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs4.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs4.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs4.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs4.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs4.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc5 = fs4;

                    FieldSet fs5 = new FieldSet();
                    fs5.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs5.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs5.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs5.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs5.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs5.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs5.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs5.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs5.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs5.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs5.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs5.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc6 = fs5;

                    FieldSet fs6 = new FieldSet();
                    fs6.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs6.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs6.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs6.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs6.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs6.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs6.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs6.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs6.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs6.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs6.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs6.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc7 = fs6;

                    FieldSet fs7 = new FieldSet();
                    fs7.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs7.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs7.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs7.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs7.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs7.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs7.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs7.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs7.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs7.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs7.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs7.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc8 = fs7;

                    FieldSet fs8 = new FieldSet();
                    fs8.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs8.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs8.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs8.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs8.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs8.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs8.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs8.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs8.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs8.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs8.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs8.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc9 = fs8;

                    FieldSet fs9 = new FieldSet();
                    fs9.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs9.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs9.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs9.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs9.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs9.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs9.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs9.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs9.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs9.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs9.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs9.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc10 = fs9;

                    FieldSet fs10 = new FieldSet();
                    fs10.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs10.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs10.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs10.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs10.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs10.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs10.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs10.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs10.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs10.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs10.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs10.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc11 = fs10;

                    FieldSet fs11 = new FieldSet();
                    fs11.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs11.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs11.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs11.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs11.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs11.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs11.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs11.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs11.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs11.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs11.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs11.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc12 = fs11;

                    FieldSet fs12 = new FieldSet();
                    fs12.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs12.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs12.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs12.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs12.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs12.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs12.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs12.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs12.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs12.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs12.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs12.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc13 = fs12;

                    FieldSet fs13 = new FieldSet();
                    fs13.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs13.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs13.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs13.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs13.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs13.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs13.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs13.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs13.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs13.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs13.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs13.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc14 = fs13;

                    FieldSet fs14 = new FieldSet();
                    fs14.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs14.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs14.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs14.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs14.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs14.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs14.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs14.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs14.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs14.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs14.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs14.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc15 = fs14;

                    FieldSet fs15 = new FieldSet();
                    fs15.pfAllProtectZone1 = new PointF[Program.iPointCount];
                    fs15.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs15.DefinedPolarRadiuss1 = new int[Program.iPointCount];
                    fs15.AllPolarRadiuss1 = new int[Program.iPointCount];
                    fs15.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs15.pfAllProtectZone2 = new PointF[Program.iPointCount];
                    fs15.DefinedPolarRadiuss2 = new int[Program.iPointCount];
                    fs15.AllPolarRadiuss2 = new int[Program.iPointCount];
                    fs15.pfProtectZone3 = new PointF[Program.iPointCount];
                    fs15.pfAllProtectZone3 = new PointF[Program.iPointCount];
                    fs15.DefinedPolarRadiuss3 = new int[Program.iPointCount];
                    fs15.AllPolarRadiuss3 = new int[Program.iPointCount];
                    fsc16 = fs15;

                    // Sixteen entries are added, matching the 0 to 15 range that timer1_Tick
                    // checks before it casts alFieldSets entries to FieldSet.
                    psD.alFieldSets.Add(fsc1);
                    psD.alFieldSets.Add(fsc2);
                    psD.alFieldSets.Add(fsc3);
                    psD.alFieldSets.Add(fsc4);
                    psD.alFieldSets.Add(fsc5);
                    psD.alFieldSets.Add(fsc6);
                    psD.alFieldSets.Add(fsc7);
                    psD.alFieldSets.Add(fsc8);
                    psD.alFieldSets.Add(fsc9);
                    psD.alFieldSets.Add(fsc10);
                    psD.alFieldSets.Add(fsc11);
                    psD.alFieldSets.Add(fsc12);
                    psD.alFieldSets.Add(fsc13);
                    psD.alFieldSets.Add(fsc14);
                    psD.alFieldSets.Add(fsc15);
                    psD.alFieldSets.Add(fsc16);

                    // The progress text, result text, progress value and the done, cancel, USB-out
                    // and overtime flags are reset before the worker thread starts, so it does not
                    // see values left over from an earlier read.
                    strContent = "开始读取设备配置！";
                    strTranslateResult = "";
                    iProgressValue = 0;
                    this.bUsbOut = false;
                    this.bCancel = false;
                    bDone = false;
                    this.bOverTime = false;

                    // ThreadFun starts before ReadConfiguration is called, so it runs alongside
                    // the read. The thread is not marked as background and is not kept or joined
                    // here.
                    Thread th = new Thread(ThreadFun);
                    th.Start();

                    // A one-millisecond sleep gives up the rest of the time slice so the new
                    // thread can be scheduled before the read starts.
                    Thread.Sleep(1);

                    //读取设备配置
                    iCommunictionMode = 50;
                    // The mode value 50 is set just before this call. InitTools runs only after
                    // ReadConfiguration returns.
                    ReadConfiguration();
                    InitTools();
                }
            }
            catch (Exception)
            {
                // The message means a serial port connection error. It is shown for TCP failures
                // too, because both channels go through this catch.
                MessageBox.Show("串口连接错误！");
            }
        }


        /// <summary>
        /// Sends the ten-byte start command. It returns true as soon as the bytes are handed to the
        /// port or socket, and false if building or sending the frame throws. It does not wait for
        /// the device's reply.
        /// </summary>
        private bool CommunicationEstablished()//初始化
        {
            try
            {
                // The send and receive counters are cleared so that response handling for this
                // command starts counting from zero.
                this.iSendCount = 0;
                this.iCount = 0;

                //环境激光扫描器初始化
                bsnd[0] = 0xFA;
                // Bytes 0 to 5 are the fixed frame start. Bytes 8 and 9 carry the command, which
                // here is 0x00, 0x01.
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x00;
                bsnd[9] = 0x01;
                // The checksum is the sum of bytes 8 and 9. For 0x00 + 0x01 the count is 1, so
                // byte 6 becomes 0x01 and byte 7 becomes 0x00 (low byte first).
                ushort count = 0;
                for (int i = 8; i < 8 + 2; i++)
                {
                    count += bsnd[i];
                }
                bsnd[6] = (byte)(count);
                bsnd[7] = (byte)(count >> 8);

                // Both counts are set to 10, one full frame, for whatever code handles the reply.
                iReceiveBytesCount = 10;
                iSendBytesCount = 10;

                // The value 0 selects the serial port. Any other value sends through TcpSocket.
                if (iCommunicationSelection == 0)
                {
                    // With the threshold at 10, the SerialPort DataReceived event fires once at
                    // least ten bytes are waiting, which is the size of one reply frame.
                    serialPort1.ReceivedBytesThreshold = 10;
                    // Both buffers are emptied before writing so that leftover bytes from an
                    // earlier exchange do not mix with this command or its reply.
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    // Socket.Send with these arguments sends the ten frame bytes from offset 0
                    // with no special flags. Here true is returned once Send completes without
                    // throwing.
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
                return true;
            }
            catch (Exception)
            {
                // A failure in building or sending the frame is reported only through the false
                // return; no message is shown here.
                return false;
            }
        }

        /// <summary>
        /// Converts a point index and a radius into X and Y. The angle in degrees is iAngIndex
        /// times Program.dAngleResolution minus Program.dStartAngle.
        /// </summary>
        PointF getPhysicsPoint(int iAngIndex, int R)//极坐标转直角坐标
        {
            try
            {
                PointF pf = PointF.Empty;
                // A radius of 0 skips the math and returns (0,0). The display code treats a point
                // at the origin as having zero distance.
                if (R != 0)
                {
                    // Worked example with a resolution of 0.5 and a start angle of 45: index 90
                    // gives 0 degrees, so X = R and Y = 0. Index 270 gives 90 degrees, so X ≈ 0
                    // and Y = R.
                    double dAngle = iAngIndex * Program.dAngleResolution - Program.dStartAngle;
                    pf.X = (float)(R * Math.Cos(dAngle * Math.PI / 180));
                    pf.Y = (float)(R * Math.Sin(dAngle * Math.PI / 180));
                }
                return pf;
            }
            catch (Exception)
            {
                // On any exception the origin is returned, the same value as the R == 0 case.
                return (PointF)System.Drawing.Point.Empty;
            }
        }

        /// <summary>
        /// Sets a label's text from any thread. When called off the thread that owns the label, it
        /// marshals the update through the form's Invoke, which blocks until the UI thread has run
        /// it.
        /// </summary>
        void ChangeLabel(Label lab, string str)
        {
            // InvokeRequired is checked on the label but Invoke is called on the form. This works
            // because the label and the form are created on the same UI thread.
            if (lab.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { lab.Text = str; }));
            }
            else
                lab.Text = str;
        }

        /// <summary>
        /// Runs on each timer1 tick while connected. It redraws the digit display, the four input
        /// indicators, the reset indicator, the three output indicators and, on tab 4, the
        /// per-point distance list. It then requests a repaint of picMainD.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // iShowNumber steps through 0 to 6, one value per tick, so the digit display
                // rotates among the field set number and six status images. Cases 1 to 6 change
                // the image only when their flag is set; otherwise the image from the previous
                // tick stays for another tick.
                switch (iShowNumber)
                {
                    case 0:
                        {
                            // Active field set 0 to 15 is shown as images 1 to 16 (for example,
                            // set 0 shows image _1). Any other value, such as -1 before a status
                            // read, shows image _0.
                            switch (iCurrentMachineActiveFieldSet)
                            {
                                case 0:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_1;
                                    break;
                                case 1:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_2;
                                    break;
                                case 2:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_3;
                                    break;
                                case 3:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_4;
                                    break;
                                case 4:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_5;
                                    break;
                                case 5:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_6;
                                    break;
                                case 6:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_7;
                                    break;
                                case 7:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_8;
                                    break;
                                case 8:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_9;
                                    break;
                                case 9:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_10;
                                    break;
                                case 10:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_11;
                                    break;
                                case 11:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_12;
                                    break;
                                case 12:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_13;
                                    break;
                                case 13:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_14;
                                    break;
                                case 14:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_15;
                                    break;
                                case 15:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_16;
                                    break;
                                default:
                                    picDigital.Image = RALTAVEL.Properties.Resources.数码管_0;
                                    break;
                            }
                        }
                        break;
                    case 1:
                        {
                            if (bOSSDerr) picDigital.Image = RALTAVEL.Properties.Resources.数码管_OSSDERROR;
                        }
                        break;
                    case 2:
                        {
                            if (bCommunicating) picDigital.Image = RALTAVEL.Properties.Resources.数码管_通信;
                        }
                        break;
                    case 3:
                        {
                            if (bConfig) picDigital.Image = RALTAVEL.Properties.Resources.数码管_配置成功;
                        }
                        break;
                    case 4:
                        {
                            if (bEDMerr) picDigital.Image = RALTAVEL.Properties.Resources.数码管_E;
                        }
                        break;
                    case 5:
                        {
                            if (bSystemErr) picDigital.Image = RALTAVEL.Properties.Resources.数码管_F;
                        }
                        break;
                    case 6:
                        {
                            if (bDirty) picDigital.Image = RALTAVEL.Properties.Resources.数码管_C;
                        }
                        break;
                }
                // The counter wraps after 6, so with all flags set each of the seven images is
                // shown once per seven ticks.
                iShowNumber++;
                if (iShowNumber > 6) iShowNumber = 0;

                // CurInputZs holds four input states. Zero shows the low image; any non-zero value
                // shows the high image.
                if (CurInputZs[0] == 0)
                {
                    pbZ1.Image = RALTAVEL.Properties.Resources.INPUT_L;
                }
                else
                {
                    pbZ1.Image = RALTAVEL.Properties.Resources.INPUT_H;
                }

                if (CurInputZs[1] == 0)
                {
                    pbZ2.Image = RALTAVEL.Properties.Resources.INPUT_L;
                }
                else
                {
                    pbZ2.Image = RALTAVEL.Properties.Resources.INPUT_H;
                }

                if (CurInputZs[2] == 0)
                {
                    pbZ3.Image = RALTAVEL.Properties.Resources.INPUT_L;
                }
                else
                {
                    pbZ3.Image = RALTAVEL.Properties.Resources.INPUT_H;
                }

                if (CurInputZs[3] == 0)
                {
                    pbZ4.Image = RALTAVEL.Properties.Resources.INPUT_L;
                }
                else
                {
                    pbZ4.Image = RALTAVEL.Properties.Resources.INPUT_H;
                }
                // Shows RESET_OK when bReset is set and RESET_NO when it is not.
                pbReset.Image = bReset ? RALTAVEL.Properties.Resources.RESET_OK : RALTAVEL.Properties.Resources.RESET_NO;

                // The logic is inverted here: when bProtect1Shade is true the OSSD indicator shows
                // the NO image. The same holds for alarm 1 with bProtect2Shade and alarm 2 with
                // bProtect3Shade.
                pbOSSD.Image = bProtect1Shade ? RALTAVEL.Properties.Resources.OSSD_NO : RALTAVEL.Properties.Resources.OSSD_OK;

                pbAlarm1.Image = bProtect2Shade ? RALTAVEL.Properties.Resources.ALARM1_NO : RALTAVEL.Properties.Resources.ALARM1_OK;

                pbAlarm2.Image = bProtect3Shade ? RALTAVEL.Properties.Resources.ALARM2_NO : RALTAVEL.Properties.Resources.ALARM2_OK;

                // The 0 to 15 check keeps the list index inside the sixteen entries that
                // btConnect_Click adds.
                FieldSet fs;
                if (iCurrentMachineActiveFieldSet >= 0 && iCurrentMachineActiveFieldSet <= 15)
                {
                    fs = (FieldSet)psD.alFieldSets[iCurrentMachineActiveFieldSet];
                }
                else
                {
                    // For an out-of-range active set, a blank set is built with only the three
                    // zone point arrays. Every point is (0,0), so each zone distance shows 0.0.
                    fs = new FieldSet();
                    fs.pfProtectZone1 = new PointF[Program.iPointCount];
                    fs.pfProtectZone2 = new PointF[Program.iPointCount];
                    fs.pfProtectZone3 = new PointF[Program.iPointCount];
                }

                // The list is filled only when the fifth tab (index 4) is selected. listView1 must
                // hold at least Program.iPointCount items, or the indexing throws and the catch
                // below stops the timer.
                if (tabControl1.SelectedIndex == 4)
                {
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        double dis;
                        double dis1;
                        double dis2;
                        // The loop visits every point on every tick and rewrites the sub-items in
                        // place; no items are added or removed.
                        ListViewItem lvi = listView1.Items[i];

                        // Each distance is the length of the point vector. For example, a zone
                        // point of (3, 4) gives 5 and is shown as "5.0" because of the "F1"
                        // format.
                        dis = Math.Sqrt(Math.Pow(fs.pfProtectZone1[i].X, 2) +
                            Math.Pow(fs.pfProtectZone1[i].Y, 2));
                        dis1 = Math.Sqrt(Math.Pow(fs.pfProtectZone2[i].X, 2) +
                            Math.Pow(fs.pfProtectZone2[i].Y, 2));
                        dis2 = Math.Sqrt(Math.Pow(fs.pfProtectZone3[i].X, 2) +
                          Math.Pow(fs.pfProtectZone3[i].Y, 2));
                        // Column 2 shows the text for "communicating" while bCommunicating is set
                        // and the text for "stopped" otherwise. Columns 3 and 4 hold the zone 1
                        // and zone 2 distances.
                        lvi.SubItems[2].Text = bCommunicating ? "通信中。。。" : "停止";
                        lvi.SubItems[3].Text = dis.ToString("F1");
                        lvi.SubItems[4].Text = dis1.ToString("F1");

                        // In _HEAD_TAIL mode, column 5 holds the measured distance from ptsReal
                        // and column 6 is not written. In every other mode, column 5 holds the
                        // zone 3 distance and column 6 holds the measured distance.
                        if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                        {
                            dis = Math.Sqrt(Math.Pow(ptsReal[i].X, 2) + Math.Pow(ptsReal[i].Y, 2));
                            lvi.SubItems[5].Text = dis.ToString("F1");
                        }
                        else
                        {
                            // dis2 is computed in both modes but written to the list only in this
                            // branch.
                            lvi.SubItems[5].Text = dis2.ToString("F1");
                            dis = Math.Sqrt(Math.Pow(ptsReal[i].X, 2) + Math.Pow(ptsReal[i].Y, 2));
                            lvi.SubItems[6].Text = dis.ToString("F1");
                        }
                    }
                }
                // Invalidate only queues a repaint of picMainD; the drawing happens later in its
                // Paint handling.
                picMainD.Invalidate();


            }
            catch
            {
                // Any exception during the refresh stops the timer and sets the reset, OSSD and
                // alarm images to their default look. Refreshing resumes only when timer1 is
                // enabled again, as the bHaveRead path of btConnect_Click does.
                timer1.Enabled = false;
                pbAlarm1.Image = RALTAVEL.Properties.Resources.ALARM1_OK;

                pbOSSD.Image = RALTAVEL.Properties.Resources.OSSD_OK;

                pbReset.Image = RALTAVEL.Properties.Resources.RESET_NO;
                pbAlarm2.Image = RALTAVEL.Properties.Resources.ALARM2_OK;
                // The message means a communication error. Because timer1 is disabled first, the
                // message box appears once and not once per tick.
                MessageBox.Show("通讯错误！");
            }
        }

        /// <summary>
        /// Builds and sends the stop command frame the same way CommunicationEstablished builds the
        /// start frame. It also clears iTimesToBreak, returns true once the send completes, and
        /// returns false if anything throws.
        /// </summary>
        private bool ConnectionClose()//关闭连接
        {
            try
            {
                this.iSendCount = 0;
                // Unlike the start command, this one also resets iTimesToBreak along with the send
                // and receive counters.
                this.iTimesToBreak = 0;
                this.iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x00;
                // The command bytes are 0x00, 0x02, so the checksum count is 2, giving byte 6 =
                // 0x02 and byte 7 = 0x00.
                bsnd[9] = 0x02;
                ushort count = 0;
                for (int i = 8; i < 8 + 2; i++)
                {
                    count += bsnd[i];
                }
                // The low byte goes first. A sum of 0x0102 would give 0x02 in byte 6 and 0x01 in
                // byte 7.
                bsnd[6] = (byte)(count);
                bsnd[7] = (byte)(count >> 8);

                iReceiveBytesCount = 10;
                iSendBytesCount = 10;

                // The channel is chosen the same way as for the start frame: 0 sends over serial,
                // any other value over TCP.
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
                // True means only that the ten bytes were handed to the port or socket. No reply
                // is awaited here.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stops timer4 and timer1 and clears BeingScanning. With timer1 stopped, the indicators
        /// and the distance list keep their last images and values.
        /// </summary>
        private void btDisconnect_Click(object sender, EventArgs e)//断开连接
        {
            timer4.Enabled = false;
            timer1.Enabled = false;
            BeingScanning = false;
        }
    }
}
