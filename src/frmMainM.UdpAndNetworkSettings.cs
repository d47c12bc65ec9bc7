/*
 * Builds the binary request frames for device status, device parameters, EEPROM blocks and sample
 * points, and sends each one over either the serial port or the TCP socket. It also runs the
 * Ethernet scan loop, which pulls distance and intensity frames from lsRadarDriver, turns them
 * into Cartesian points and grey levels, and asks picMain to repaint. Every frame builder fills
 * the shared bsnd buffer with the same header, length field, checksum and command bytes, zeroes
 * the shared counters, and records the expected reply size in iReceiveBytesCount. Form handlers
 * pick the transport through iCommunicationSelection and set iCommunictionMode before calling a
 * builder. They also start or stop the scan thread through bBreak, and validate the IP, mask,
 * gateway and port boxes into CurrentIP, CurrentSubNet, DefaultNetGate, UdpPort and TcpPort. The
 * worker threads touch controls only through Invoke or BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Management;

using Microsoft.Win32;

using Draretra;



namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        #region + 读设备状态函数
        /// <summary>
        /// Sends the 10-byte status request: four fixed header bytes, a 16-bit little-endian length
        /// in bytes 4-5, a checksum in bytes 6-7 and the command bytes 0x05 0x01 in bytes 8-9. The
        /// length field counts the bytes after byte 5 (10 - 6 = 4), the same rule every builder
        /// below follows. Any exception, such as one from a closed port or a null TcpSocket, is
        /// swallowed, so the caller gets no sign that nothing was sent.
        /// </summary>
        void ReadDeviceStatus()
        {
            try
            {
                // Every builder in this file zeroes these three shared counters before it touches
                // bsnd.
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;

                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x05;
                bsnd[9] = 0x01;
                // The checksum is the 16-bit sum of every byte from index 8 to the end of the
                // frame, wrapping modulo 65536; here 0x05 + 0x01 = 6, so bytes 6-7 become 0x06
                // 0x00.
                UInt16 iTmp = 0;
                for (int i = 8; i < 10; i++)
                {
                    iTmp += bsnd[i];
                }
                // Stored low byte first, like every other multi-byte field in these frames.
                bsnd[6] = (byte)((iTmp >> 0) & 0x0ff);
                bsnd[7] = (byte)((iTmp >> 8) & 0x0ff);
                // These record the size of the exchange for whatever handles the reply; the serial
                // threshold below uses the same 22.
                iReceiveBytesCount = 22;
                iSendBytesCount = 10;
                // 0 selects serialPort1, and any other value sends the same bytes on TcpSocket;
                // rbSerialPort_Click and rbEthernet_Click switch between 0 and 1.
                if (iCommunicationSelection == 0)
                {
                    // The serial port raises DataReceived once at least this many bytes are
                    // buffered, so the threshold is set to the full reply length before writing.
                    serialPort1.ReceivedBytesThreshold = 22;
                    // Bytes left over from an earlier exchange are dropped first so they cannot be
                    // counted toward this reply.
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region + 读设备参数函数
        /// <summary>
        /// Same 10-byte frame as ReadDeviceStatus, but with command 0x07 0x01 and an expected
        /// 18-byte reply. The checksum is 0x07 + 0x01 = 8, so bytes 6-7 become 0x08 0x00.
        /// </summary>
        void ReadDevicePars()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;

                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x07;
                bsnd[9] = 0x01;
                UInt16 iTmp = 0;
                for (int i = 8; i < 10; i++)
                {
                    iTmp += bsnd[i];
                }
                bsnd[6] = (byte)((iTmp >> 0) & 0x0ff);
                bsnd[7] = (byte)((iTmp >> 8) & 0x0ff);
                iReceiveBytesCount = 18;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region + 写设备参数函数
        /// <summary>
        /// Sends an 18-byte frame with command 0x07 0x02, followed by two 32-bit little-endian
        /// values from ps.devicePars: MotorSpeed in bytes 10-13 and AngleResolution scaled by 1000
        /// in bytes 14-17. The length field is 0x0C = 18 - 6, the checksum covers bytes 8 through
        /// 17, and an 18-byte reply is expected.
        /// </summary>
        void WriteDevicePars()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;

                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x07;
                bsnd[9] = 0x02;

                // Each value is split into four bytes, least significant first; a MotorSpeed of
                // 600 (0x258) becomes 0x58 0x02 0x00 0x00.
                bsnd[10] = (byte)((ps.devicePars.MotorSpeed >> 0) & 0xff);
                bsnd[11] = (byte)((ps.devicePars.MotorSpeed >> 8) & 0xff);
                bsnd[12] = (byte)((ps.devicePars.MotorSpeed >> 16) & 0xff);
                bsnd[13] = (byte)((ps.devicePars.MotorSpeed >> 24) & 0xff);

                // The resolution is multiplied by 1000 and truncated to int, so 0.5 becomes 500
                // (0x1F4) and is sent as 0xF4 0x01 0x00 0x00; any fraction finer than 0.001 is
                // lost.
                bsnd[14] = (byte)((int)((ps.devicePars.AngleResolution * 1000.0)) >> 0 & 0xff);
                bsnd[15] = (byte)(((int)((ps.devicePars.AngleResolution * 1000.0)) >> 8) & 0xff);
                bsnd[16] = (byte)(((int)((ps.devicePars.AngleResolution * 1000.0)) >> 16) & 0xff);
                bsnd[17] = (byte)(((int)((ps.devicePars.AngleResolution * 1000.0)) >> 24) & 0xff);

                // The sum covers the command bytes and both parameters, indexes 8 to 17.
                UInt16 iTmp = 0;
                for (int i = 8; i < 18; i++)
                {
                    iTmp += bsnd[i];
                }
                bsnd[6] = (byte)((iTmp >> 0) & 0x0ff);
                bsnd[7] = (byte)((iTmp >> 8) & 0x0ff);
                iReceiveBytesCount = 18;
                iSendBytesCount = 18;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region EEPROM Data
        /// <summary>
        /// Asks for EepromDataLenth bytes starting at EepromAddress with command 0x02 0x01; both
        /// values go in as 32-bit little-endian words in bytes 10-17. The expected reply is the
        /// 18-byte frame plus the data, so a 32-byte read expects 50 bytes, and the serial
        /// threshold is set to the same total.
        /// </summary>
        void ReadEepromData()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;

                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x02;
                bsnd[9] = 0x01;

                bsnd[10] = (byte)((EepromAddress >> 0) & 0xff);
                bsnd[11] = (byte)((EepromAddress >> 8) & 0xff);
                bsnd[12] = (byte)((EepromAddress >> 16) & 0xff);
                bsnd[13] = (byte)((EepromAddress >> 24) & 0xff);

                bsnd[14] = (byte)((EepromDataLenth >> 0) & 0xff);
                bsnd[15] = (byte)((EepromDataLenth >> 8) & 0xff);
                bsnd[16] = (byte)((EepromDataLenth >> 16) & 0xff);
                bsnd[17] = (byte)((EepromDataLenth >> 24) & 0xff);

                UInt16 iTmp = 0;
                for (int i = 8; i < 18; i++)
                {
                    iTmp += bsnd[i];
                }
                bsnd[6] = (byte)((iTmp >> 0) & 0x0ff);
                bsnd[7] = (byte)((iTmp >> 8) & 0x0ff);
                iReceiveBytesCount = 18 + EepromDataLenth;
                iSendBytesCount = 18;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 18 + EepromDataLenth;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends command 0x02 0x02 with the same address and length fields as ReadEepromData, then
        /// appends EepromDataLenth bytes from EepromDatas. The frame grows to 18 + EepromDataLenth
        /// bytes and the checksum covers the data too. bsnd must hold at least 18 + EepromDataLenth
        /// bytes and EepromDatas at least EepromDataLenth; otherwise the indexing throws and the
        /// empty catch drops the request.
        /// </summary>
        void WriteEepromData()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;

                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                // The length field follows the same rule, bytes after byte 5, so 16 data bytes
                // give 12 + 16 = 28 (0x1C).
                bsnd[4] = (byte)(0x0C + EepromDataLenth);
                bsnd[5] = 0x00;
                bsnd[8] = 0x02;
                bsnd[9] = 0x02;

                bsnd[10] = (byte)((EepromAddress >> 0) & 0xff);
                bsnd[11] = (byte)((EepromAddress >> 8) & 0xff);
                bsnd[12] = (byte)((EepromAddress >> 16) & 0xff);
                bsnd[13] = (byte)((EepromAddress >> 24) & 0xff);

                bsnd[14] = (byte)((EepromDataLenth >> 0) & 0xff);
                bsnd[15] = (byte)((EepromDataLenth >> 8) & 0xff);
                bsnd[16] = (byte)((EepromDataLenth >> 16) & 0xff);
                bsnd[17] = (byte)((EepromDataLenth >> 24) & 0xff);

                // The payload is copied after the fixed 18-byte part, with EepromDatas[0] landing
                // at bsnd[18].
                for (int i = 18; i < 18 + EepromDataLenth; i++)
                {
                    bsnd[i] = EepromDatas[i - 18];
                }

                UInt16 iTmp = 0;
                // Unlike the fixed-size frames, this sum also runs over the data bytes, up to the
                // last byte sent.
                for (int i = 8; i < 18 + EepromDataLenth; i++)
                {
                    iTmp += bsnd[i];
                }
                bsnd[6] = (byte)((iTmp >> 0) & 0x0ff);
                bsnd[7] = (byte)((iTmp >> 8) & 0x0ff);
                // The expected reply length equals the sent length.
                iReceiveBytesCount = 18 + EepromDataLenth;
                iSendBytesCount = 18 + EepromDataLenth;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 18 + EepromDataLenth;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 18 + EepromDataLenth);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18 + EepromDataLenth, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion


        #region Sampling Point
        /// <summary>
        /// Requests SampleCount samples starting at StartAngleIndex using command 0x06 0x01, both
        /// sent as 32-bit little-endian words in bytes 10-17.
        /// </summary>
        void ReadSamplePoints()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;

                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x06;
                bsnd[9] = 0x01;

                bsnd[10] = (byte)((StartAngleIndex >> 0) & 0xff);
                bsnd[11] = (byte)((StartAngleIndex >> 8) & 0xff);
                bsnd[12] = (byte)((StartAngleIndex >> 16) & 0xff);
                bsnd[13] = (byte)((StartAngleIndex >> 24) & 0xff);

                bsnd[14] = (byte)((SampleCount >> 0) & 0xff);
                bsnd[15] = (byte)((SampleCount >> 8) & 0xff);
                bsnd[16] = (byte)((SampleCount >> 16) & 0xff);
                bsnd[17] = (byte)((SampleCount >> 24) & 0xff);

                UInt16 iTmp = 0;
                for (int i = 8; i < 18; i++)
                {
                    iTmp += bsnd[i];
                }
                bsnd[6] = (byte)((iTmp >> 0) & 0x0ff);
                bsnd[7] = (byte)((iTmp >> 8) & 0x0ff);
                // The expected reply is 22 bytes plus two per sample, so 100 samples give 222,
                // while the serial threshold below is 18. DataReceived can therefore be raised
                // before the whole reply is buffered.
                iReceiveBytesCount = 22 + SampleCount * 2;
                iSendBytesCount = 18;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region (private bool isTheLocalIpInTheSameNet(string[] strArrLocalIp, string[] strArrDeviceIp))//判断本机配置的IP和设备IP是否属于同一网段
        private bool isTheLocalIpInTheSameNet(string[] strArrLocalIp, string[] strArrDeviceIp)//判断本机配置的IP和设备IP是否属于同一网段
        {
            bool bResult = false;
            char[] charSplit = { '.' };

            string[] strDeviceIP = strArrDeviceIp[0].Split(charSplit);

            foreach (string strLocalIP in strArrLocalIp)//遍历所有本地可能的网卡
            {
                string[] strIP = strLocalIP.Split(charSplit);

                // A local address with a different number of parts, such as an IPv6 string with no
                // dots, is skipped instead of compared.
                if (strIP.Length != strDeviceIP.Length)//IP无效，直接跳转到下一个IP判断
                    continue;
                if ((strIP[0] == strDeviceIP[0]) && (strIP[1] == strDeviceIP[1]) && (strIP[2] == strDeviceIP[2]))
                {
                    bResult = true;
                    break;
                }
            }

            return bResult;
        }
        #endregion

        #region + 处理UDP连接远端雷达设备的情况
        //处理UDP连接
        private void udpConnectToDeviceFunction()
        {
            try
            {
                ipAddress = IPAddress.Parse("192.168.10.10");
                ipEndPoint = new IPEndPoint(ipAddress, 2112);//如果发送方指定具体端口可能出现异常
                // The local port is also bound to 2112, so a second call while the first client is
                // still open fails to bind and lands in the catch below.
                udpClient = new UdpClient(2112);
                // Connect fixes the default remote end, which is why Send below needs no endpoint.
                udpClient.Connect(ipEndPoint);

                byte[] data = new byte[2];
                data[0] = 0xaa;
                data[1] = 0xa4;
                udpClient.Send(data, 2);

                bCommunicating = true;


                myDelegateWithoutParameter = delegate()
                {

                    timer1.Enabled = true;
                    btnUdpConnect.Text = "停止以太网扫描";
                    InitTools();

                    MessageBox.Show("连接成功！");
                };
                // Invoke runs the delegate on the UI thread and waits for it, including the modal
                // message box, so the reader thread below starts only after the user closes the
                // success message.
                this.Invoke(myDelegateWithoutParameter);

                // The loop reads through lsRadarDriver, which btnUDPCONNECT_Click assigns.
                // IsBackground lets the process exit without waiting for the loop.
                threadForTcpReadAndWrite = new Thread(udpTreadReadAndWriteFuc);
                threadForTcpReadAndWrite.IsBackground = true;
                threadForTcpReadAndWrite.Start();
            }

            catch (Exception ex)
            {
                // A failure while binding, connecting or sending only refreshes the controls and
                // reports the problem on the UI thread.
                myDelegateWithoutParameter = delegate()
                {
                    InitTools();
                    MessageBox.Show("连接失败，请重新连接！");
                };
                this.Invoke(myDelegateWithoutParameter);
            }
        }

        /// <summary>
        /// Returns true only for an address whose family is InterNetwork (IPv4). IPAddress.Parse
        /// throws FormatException on text that is not an address, and that exception reaches the
        /// caller.
        /// </summary>
        private bool isIPV4Address(string ipAddress)
        {
            bool bRes = false;
            IPAddress addressTmp = IPAddress.Parse(ipAddress);
            if (addressTmp.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)//ip6:InterNetworkV6
                bRes = true;
            return bRes;
        }
        #endregion


        #region 界面初始化

        #region (private void btnUDPCONNECT_Click(object sender, EventArgs e))
        /// <summary>
        /// The button caption doubles as the connection state. With the start caption, the handler
        /// opens lsRadarDriver on the address typed into CurrentIP and port 2112, starts measuring
        /// and launches the scan loop. With any other caption, it raises bBreak so the loop stops
        /// at its next check. Errors stop timer1, close any open TCP client and its stream, and
        /// show the exception text.
        /// </summary>
        private void btnUDPCONNECT_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnUdpConnect.Text == "以太网扫描")
                {
                    string tmpIP = CurrentIP[0] + "." + CurrentIP[1] + "." + CurrentIP[2] + "." + CurrentIP[3];

                    //用于坐标测量
                    lsRadarDriver = new Draretra.Draretra_LM_Driver();
                    lsRadarDriver.open(tmpIP, 2112);
                    // The driver is opened, set measuring and reset here, before the thread that
                    // reads from it exists.
                    lsRadarDriver.StartMeasureData();
                    lsRadarDriver.ResetRunStatus();

                    //用于通信
                    RadarIP = new IPAddress(CurrentIP);
                    // RadarIP is built from the same four-byte array, which makes it an IPv4
                    // address; this endpoint uses RadarInfoPort, not 2112.
                    RadarEndPoint = new IPEndPoint(RadarIP, RadarInfoPort);

                    // bBreak must be cleared before Start, otherwise a true value left by an
                    // earlier stop would end the new loop at once.
                    bBreak = false;
                    // VIEW_DATA keeps the loop reading frame after frame, whereas RADAR_GET_DATA
                    // would stop it after one frame.
                    iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_VIEW_DATA;
                    // Unlike the thread in udpConnectToDeviceFunction, this one is not marked as
                    // background, so it keeps the process alive until its loop exits.
                    threadForTcpReadAndWrite = new Thread(udpTreadReadAndWriteFuc);
                    threadForTcpReadAndWrite.Start();

                    InitTools();
                }
                else
                {
                    // Stopping only sets flags. The worker notices bBreak at the top of its next
                    // pass, then moves the mode to RADAR_TOBE_FREE if it is still VIEW_DATA, and
                    // refreshes the controls itself.
                    bBreak = true;
                    bCommunicating = false;
                    InitTools();
                }
            }
            catch (Exception ex)
            {
                bCommunicating = false;
                timer1.Enabled = false;
                // The stream is closed before the client, and both are null-checked because the
                // failure may come before either exists.
                if (tcpClient != null)   //断开连接
                {
                    if (netStreamReadAndWrite != null)
                    {
                        netStreamReadAndWrite.Close();
                    }
                    tcpClient.Close();
                }
                MessageBox.Show(ex.Message);
                InitTools();
            }
        }


        #endregion

        #region (扫描UDP通信协议)
        //扫描UDP通信协议
        private void udpTreadReadAndWriteFuc()
        {
            // Reads one frame per pass from lsRadarDriver until bBreak is set, whether by the stop
            // button, a failed read or the single-frame RADAR_GET_DATA mode. Each frame becomes
            // Cartesian points in ptsScan and 0-242 grey levels in Intensity1, and picMain is
            // asked to repaint without waiting. On a normal exit the controls are refreshed on the
            // UI thread.
            try
            {
                Boolean read_ifram_flag = false;

                int _LostframeCount = 0;
                int _recvEllapseTime = 0;
                int _curframenumber = 0;
                int iDateCount = 0;

                while (!bBreak)     //通信未中断，实时读取数据
                {
                    // iRecvScanData and Intensity are passed by ref, so the driver can fill or
                    // replace the shared arrays that the drawing code reads.
                    read_ifram_flag = lsRadarDriver.get_distance_intensity(ref iRecvScanData, ref Intensity);
                    
                    // A null distance array or a false return ends the loop and reports a
                    // communication error. Invoke waits until the message box is closed before the
                    // break runs.
                    if (iRecvScanData == null || read_ifram_flag == false)
                    {
                        bBreak = true;
                        myDelegateWithoutParameter = delegate()
                        {
                            bCommunicating = false;
                            timer1.Enabled = false;
                            InitTools();
                            MessageBox.Show("通信异常！");
                        };
                        this.Invoke(myDelegateWithoutParameter);
                        break;
                    }
                    else
                    {
                        // A new angular resolution brings a new point count, so every per-point
                        // array is reallocated at Program.iPointCountM before the loop below
                        // indexes it.
                        if ((Program.dAngleResolutionM != lsRadarDriver.getAngResolution()))
                        {
                            // The stored resolution is what the test above compares against next
                            // time, so the arrays are reallocated only when it changes.
                            Program.dAngleResolutionM = lsRadarDriver.getAngResolution();
                            Program.iPointCountM = lsRadarDriver.getPointsCount();
                            ptsScan = new PointF[Program.iPointCountM];
                            ptsScanScreen = new PointF[Program.iPointCountM];
                            iRecvScanData = new int[Program.iPointCountM];
                            Intensity = new int[Program.iPointCountM];
                            Intensity1 = new int[Program.iPointCountM];
                        }
                        iDateCount++;
                        // Lost frames are summed across passes, while the frame number and receive
                        // time keep only the latest value.
                        _LostframeCount += lsRadarDriver.LostFrameCount;
                        _curframenumber = lsRadarDriver.CurFrameNumber;
                        _recvEllapseTime = lsRadarDriver.RecvEllapseTime;

                        #region 坐标显示
                        // Point i lies at i * resolution - dStartAngle degrees, converted to
                        // radians. With resolution 0.25 and start angle 45, point 180 lands at 0
                        // degrees, so X equals the distance and Y is 0.
                        for (int i = 0; i < Program.iPointCountM; i++)
                        {
                            ptsScan[i].X = (float)(iRecvScanData[i] * Math.Cos((i * (Program.dAngleResolutionM) - Program.dStartAngle) * Math.PI / 180));
                            ptsScan[i].Y = (float)(iRecvScanData[i] * Math.Sin((i * (Program.dAngleResolutionM) - Program.dStartAngle) * Math.PI / 180));

                            // Intensity is squeezed into 0-242. Values up to 5000 are divided by
                            // 25 (5000 gives 200); 5001-55000 gain one step per 1200 above 5000
                            // (17000 gives 210, 55000 gives 241); anything above 55000 is clamped
                            // to 242. The two ranges meet at 200, so the scale has no jump.
                            if (Intensity[i] > 5000)
                            {
                                if (Intensity[i] > 55000)
                                {
                                    Intensity1[i] = 242;
                                }
                                else
                                {
                                    Intensity1[i] = 200 + (Intensity[i] - 5000) / 1200;
                                }
                            }
                            else
                            {
                                Intensity1[i] = Intensity[i] / 25;
                            }



                        }

                        myDelegateWithoutParameter = delegate()
                        {
                            picMain.Invalidate();
                        };
                        // BeginInvoke queues the repaint without waiting, so drawing does not hold
                        // up the next read.
                        this.BeginInvoke(myDelegateWithoutParameter);
                        #endregion

                        // RADAR_GET_DATA asks for a single frame, so the loop stops after the
                        // first one is processed.
                        if (iCommunictionMode == (int)Program.Radar_Action_Code.RADAR_GET_DATA)
                        {
                            bBreak = true;
                            
                        }
                    }
                }

                // Only a loop that ends in VIEW_DATA mode marks the device free; a mode that a
                // button handler set in the meantime is left as it is.
                if (iCommunictionMode == (int)Program.Radar_Action_Code.RADAR_VIEW_DATA)
                {
                    iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_TOBE_FREE;
                   
                }
                myDelegateWithoutParameter = delegate()
                {
                    InitTools();
                };
                // BeginInvoke lets the worker finish without waiting for the UI thread.
                this.BeginInvoke(myDelegateWithoutParameter);
            }
            catch (ThreadAbortException)      //线程中断
            {
               
                // Reached if the thread is aborted: the link is marked down and the user is told
                // the connection was closed.
                bCommunicating = false;
                myDelegateWithoutParameter = delegate()
                {
                    InitTools();
                    MessageBox.Show("连接已断开！");
                };
                this.Invoke(myDelegateWithoutParameter);
            }
            catch (Exception ex)
            {
               
                // Any other exception, for example one thrown by the driver, also stops timer1 and
                // shows the exception text.
                bCommunicating = false;
                myDelegateWithoutParameter = delegate()
                {
                    timer1.Enabled = false;
                    InitTools();
                    MessageBox.Show(ex.Message);
                };
                this.Invoke(myDelegateWithoutParameter);
            }
        }
        #endregion


        #endregion

        #region 界面响应
        /// <summary>
        /// Only raises bIpRecovered; nothing in the event arguments is checked.
        /// </summary>
        public void obsForIPRecover_Completed(object sender, CompletedEventArgs e)
        {
            bIpRecovered = true;//完成IP恢复
        }

        /// <summary>
        /// Marks the address as changed and configured, then waits four seconds on the thread that
        /// raised the event so the new system address can take effect. After that it connects to
        /// the device. udpConnectToDeviceFunction reaches the controls only through Invoke, so it
        /// can run from this non-UI thread.
        /// </summary>
        public void obsForIP_Completed(object sender, CompletedEventArgs e)
        {
            bIpChanged = true;
            bIpConfiged = true;
            Thread.Sleep(4000);//等待系统IP改变，不等待可能出现问题

            udpConnectToDeviceFunction();
        }





        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void picMain_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Switches the frame builders above to TcpSocket; nothing happens when Ethernet is already
        /// selected, so InitTools is not rerun.
        /// </summary>
        private void rbEthernet_Click(object sender, EventArgs e)
        {
            if (iCommunicationSelection == 0)
            {
                iCommunicationSelection = 1;
                InitTools();
            }
        }

        /// <summary>
        /// The reverse of rbEthernet_Click: value 0 makes every frame builder write through
        /// serialPort1.
        /// </summary>
        private void rbSerialPort_Click(object sender, EventArgs e)
        {
            if (iCommunicationSelection == 1)
            {
                iCommunicationSelection = 0;
                InitTools();
            }
        }

        /// <summary>
        /// Flips iCoordinateMode between 0 and 1, and any other value also becomes 0. Invalidate
        /// makes picMain repaint in the new mode straight away.
        /// </summary>
        private void tsbCoordinateMode_Click(object sender, EventArgs e)
        {

            if (iCoordinateMode == 0)
            {
                iCoordinateMode = 1;
            }
            else
            {
                iCoordinateMode = 0;
            }
            InitTools();
            picMain.Invalidate();

        }

        /// <summary>
        /// Same toggle for iScanDrawMode, followed by an immediate repaint.
        /// </summary>
        private void tsbScanDrawMode_Click(object sender, EventArgs e)
        {

            if (iScanDrawMode == 0)
            {
                iScanDrawMode = 1;
            }
            else
            {
                iScanDrawMode = 0;
            }
            InitTools();
            picMain.Invalidate();

        }

        private void tsmIpConfigure_Click(object sender, EventArgs e)
        {

        }

        #region 分辨率设置窗口打开
        private void tsmResolution_Click(object sender, EventArgs e)
        {


        }
        #endregion

        /// <summary>
        /// Reuses the resolution menu handler, so the toolbar button and the menu item act the
        /// same.
        /// </summary>
        private void tsbChangeAngleRes_Click(object sender, EventArgs e)
        {
            tsmResolution_Click(sender, e);
        }

        private void tsmResolutionUdp_Click(object sender, EventArgs e)
        {

        }

        private void tsmIpConfigureUdp_Click(object sender, EventArgs e)
        {

        }

        private void tsbChangeAngleResUdp_Click(object sender, EventArgs e)
        {
            tsmResolution_Click(sender, e);
        }

        private void rbRealTime_Click(object sender, EventArgs e)
        {

        }

        private void rbAvg_Click(object sender, EventArgs e)
        {

        }


        #region IP addr, Subnet Obtain
        /// <summary>
        /// Accepts only digits and backspace (character 8). Setting Handled to true drops any other
        /// key, including '.', so each box holds a single octet.
        /// </summary>
        private void tbIP1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Checks the first octet when focus leaves the box: values 0-255 are stored in
        /// CurrentIP[0]. Out-of-range or non-numeric text, including an empty box, shows a warning,
        /// resets both the box and CurrentIP[0] to 192 and puts focus back on the box.
        /// </summary>
        private void tbIP1_Leave(object sender, EventArgs e)
        {
            try
            {
                Boolean bSuccess = false;
                int IP1;
                bSuccess = Int32.TryParse(tbIP1.Text, out IP1);
                if (bSuccess == true)
                {
                    if ((IP1 > 255) || (IP1 < 0))
                    {
                        MessageBox.Show("该IP字段设置异常！");
                        tbIP1.Text = "192";
                        tbIP1.Focus();
                        CurrentIP[0] = 192;
                        return;
                    }
                    else
                    {
                        CurrentIP[0] = (byte)IP1;
                    }
                }
                else
                {
                    MessageBox.Show("该IP字段设置异常！");
                    tbIP1.Text = "192";
                    tbIP1.Focus();
                    CurrentIP[0] = 192;

                }

            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Same rule for the second octet, with 168 as the fallback.
        /// </summary>
        private void tbIP2_Leave(object sender, EventArgs e)
        {
            try
            {
                Boolean bSuccess = false;
                int IP2;
                bSuccess = Int32.TryParse(tbIP2.Text, out IP2);
                if (bSuccess == true)
                {
                    if ((IP2 > 255) || (IP2 < 0))
                    {
                        MessageBox.Show("该IP字段设置异常！");
                        tbIP2.Text = "168";
                        tbIP2.Focus();
                        CurrentIP[1] = 168;
                        return;
                    }
                    else
                    {
                        CurrentIP[1] = (byte)IP2;
                    }
                }
                else
                {
                    MessageBox.Show("该IP字段设置异常！");
                    tbIP2.Text = "168";
                    tbIP2.Focus();
                    CurrentIP[1] = 168;

                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Same rule for the third octet, with 0 as the fallback.
        /// </summary>
        private void tbIP3_Leave(object sender, EventArgs e)
        {
            try
            {
                Boolean bSuccess = false;
                int IP3;
                bSuccess = Int32.TryParse(tbIP3.Text, out IP3);
                if (bSuccess == true)
                {
                    if ((IP3 > 255) || (IP3 < 0))
                    {
                        MessageBox.Show("该IP字段设置异常！");
                        tbIP3.Text = "0";
                        tbIP3.Focus();
                        CurrentIP[2] = 0;
                        return;
                    }
                    else
                    {
                        CurrentIP[2] = (byte)IP3;
                    }
                }
                else
                {
                    MessageBox.Show("该IP字段设置异常！");
                    tbIP3.Text = "0";
                    tbIP3.Focus();
                    CurrentIP[2] = 0;

                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// The last octet accepts only 2-255, so 0 and 1 are rejected, and the fallback is 10. With
        /// the other boxes at their defaults, the address becomes 192.168.0.10.
        /// </summary>
        private void tbIP4_Leave(object sender, EventArgs e)
        {
            try
            {
                Boolean bSuccess = false;
                int IP4;
                bSuccess = Int32.TryParse(tbIP4.Text, out IP4);
                if (bSuccess == true)
                {
                    if ((IP4 > 255) || (IP4 < 2))
                    {
                        MessageBox.Show("该IP字段设置异常！");
                        tbIP4.Text = "10";
                        tbIP4.Focus();
                        CurrentIP[3] = 10;
                        return;
                    }
                    else
                    {
                        CurrentIP[3] = (byte)IP4;
                    }
                }
                else
                {
                    MessageBox.Show("该IP字段设置异常！");
                    tbIP4.Text = "10";
                    tbIP4.Focus();
                    CurrentIP[3] = 10;
                }
            }
            catch (Exception ex)
            {

            }

        }

        private void tbSubNetMask2_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int SubNet2;
            bSuccess = Int32.TryParse(tbSubNetMask2.Text, out SubNet2);
            if (bSuccess == true)
            {
                if ((SubNet2 > 255) || (SubNet2 < 0))
                {
                    MessageBox.Show("该子网掩码设置错误！");
                    tbSubNetMask2.Text = "255";
                    tbSubNetMask2.Focus();
                    CurrentSubNet[1] = 255;
                    return;
                }
                else
                {
                    CurrentSubNet[1] = (byte)SubNet2;
                }
            }
            else
            {
                MessageBox.Show("该子网掩码设置错误！");
                tbSubNetMask2.Text = "255";
                tbSubNetMask2.Focus();
                CurrentSubNet[1] = 255;
            }
        }

        /// <summary>
        /// The first mask octet goes to CurrentSubNet[0], with 255 as the fallback.
        /// </summary>
        private void tbSubNetMask1_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int SubNet1;
            bSuccess = Int32.TryParse(tbSubNetMask1.Text, out SubNet1);
            if (bSuccess == true)
            {
                if ((SubNet1 > 255) || (SubNet1 < 0))
                {
                    MessageBox.Show("该子网掩码设置错误！");
                    tbSubNetMask1.Text = "255";
                    tbSubNetMask1.Focus();
                    CurrentSubNet[0] = 255;
                    return;
                }
                else
                {
                    CurrentSubNet[0] = (byte)SubNet1;
                }
            }
            else
            {
                MessageBox.Show("该IP字段设置异常！");
                tbSubNetMask1.Text = "255";
                tbSubNetMask1.Focus();
                CurrentSubNet[0] = 255;
            }
        }

        /// <summary>
        /// The third mask octet, with 255 as the fallback.
        /// </summary>
        private void tbSubNetMask3_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int SubNet3;
            bSuccess = Int32.TryParse(tbSubNetMask3.Text, out SubNet3);
            if (bSuccess == true)
            {
                if ((SubNet3 > 255) || (SubNet3 < 0))
                {
                    MessageBox.Show("该子网掩码设置错误！");
                    tbSubNetMask3.Text = "255";
                    tbSubNetMask3.Focus();
                    CurrentSubNet[2] = 255;
                    return;
                }
                else
                {
                    CurrentSubNet[2] = (byte)SubNet3;
                }
            }
            else
            {
                MessageBox.Show("该子网掩码设置错误！");
                tbSubNetMask3.Text = "255";
                tbSubNetMask3.Focus();
                CurrentSubNet[2] = 255;
            }
        }

        /// <summary>
        /// The fourth mask octet falls back to 0, so the default mask reads 255.255.255.0.
        /// </summary>
        private void tbSubNetMask4_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int SubNet4;
            bSuccess = Int32.TryParse(tbSubNetMask4.Text, out SubNet4);
            if (bSuccess == true)
            {
                if ((SubNet4 > 255) || (SubNet4 < 0))
                {
                    MessageBox.Show("该子网掩码设置错误！");
                    tbSubNetMask4.Text = "0";
                    tbSubNetMask4.Focus();
                    CurrentSubNet[3] = 0;
                    return;
                }
                else
                {
                    CurrentSubNet[3] = (byte)SubNet4;
                }
            }
            else
            {
                MessageBox.Show("该子网掩码设置错误！");
                tbSubNetMask4.Text = "0";
                tbSubNetMask4.Focus();
                CurrentSubNet[3] = 0;
            }
        }

        /// <summary>
        /// Gateway octets follow the same 0-255 rule into DefaultNetGate; the fallbacks across the
        /// four boxes give 192.168.0.1.
        /// </summary>
        private void tbGate1_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int Gate1;
            bSuccess = Int32.TryParse(tbGate1.Text, out Gate1);
            if (bSuccess == true)
            {
                if ((Gate1 > 255) || (Gate1 < 0))
                {
                    MessageBox.Show("该网关设置错误！");
                    tbGate1.Text = "192";
                    tbGate1.Focus();
                    DefaultNetGate[0] = 192;
                    return;
                }
                else
                {
                    DefaultNetGate[0] = (byte)Gate1;
                }
            }
            else
            {
                MessageBox.Show("该网关设置错误！");
                tbGate1.Text = "192";
                tbGate1.Focus();
                DefaultNetGate[0] = 192;
            }

        }

        /// <summary>
        /// The second gateway octet, with 168 as the fallback.
        /// </summary>
        private void tbGate2_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int Gate2;
            bSuccess = Int32.TryParse(tbGate2.Text, out Gate2);
            if (bSuccess == true)
            {
                if ((Gate2 > 255) || (Gate2 < 0))
                {
                    MessageBox.Show("该网关设置错误！");
                    tbGate2.Text = "168";
                    tbGate2.Focus();
                    DefaultNetGate[1] = 168;
                    return;
                }
                else
                {
                    DefaultNetGate[1] = (byte)Gate2;
                }
            }
            else
            {
                MessageBox.Show("该网关设置错误！");
                tbGate2.Text = "168";
                tbGate2.Focus();
                DefaultNetGate[1] = 168;
            }

        }

        /// <summary>
        /// The third gateway octet, with 0 as the fallback.
        /// </summary>
        private void tbGate3_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int Gate3;
            bSuccess = Int32.TryParse(tbGate3.Text, out Gate3);
            if (bSuccess == true)
            {
                if ((Gate3 > 255) || (Gate3 < 0))
                {
                    MessageBox.Show("该网关设置错误！");
                    tbGate3.Text = "0";
                    tbGate3.Focus();
                    DefaultNetGate[2] = 0;
                    return;
                }
                else
                {
                    DefaultNetGate[2] = (byte)Gate3;
                }
            }
            else
            {
                MessageBox.Show("该网关设置错误！");
                tbGate3.Text = "0";
                tbGate3.Focus();
                DefaultNetGate[2] = 0;
            }

        }

        /// <summary>
        /// The fourth gateway octet, with 1 as the fallback.
        /// </summary>
        private void tbGate4_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int Gate4;
            bSuccess = Int32.TryParse(tbGate4.Text, out Gate4);
            if (bSuccess == true)
            {
                if ((Gate4 > 255) || (Gate4 < 0))
                {
                    MessageBox.Show("该网关设置错误！");
                    tbGate4.Text = "1";
                    tbGate4.Focus();
                    DefaultNetGate[3] = 1;
                    return;
                }
                else
                {
                    DefaultNetGate[3] = (byte)Gate4;
                }
            }
            else
            {
                MessageBox.Show("该网关设置错误！");
                tbGate4.Text = "1";
                tbGate4.Focus();
                DefaultNetGate[3] = 1;
            }
        }

        /// <summary>
        /// The port text must parse to 0-65535; otherwise UdpPort and the box go back to 2112.
        /// </summary>
        private void tbUdpPort_Leave(object sender, EventArgs e)
        {
            Boolean bSuccess = false;
            int iProt;
            bSuccess = Int32.TryParse(tbUdpPort.Text, out iProt);
            if (bSuccess == true)
            {
                if ((iProt > 65535) || (iProt < 0))
                {
                    MessageBox.Show("UDP端口设置错误！");
                    tbUdpPort.Text = "2112";
                    tbUdpPort.Focus();
                    UdpPort = 2112;
                    return;
                }
                else
                {
                    UdpPort = iProt;
                }
            }
            else
            {
                MessageBox.Show("UDP端口设置错误！");
                tbUdpPort.Text = "2112";
                tbUdpPort.Focus();
                UdpPort = 2112;
            }
        }

        /// <summary>
        /// Same range check for TcpPort, with 1002 as the fallback.
        /// </summary>
        private void tbTcpPort_Leave(object sender, EventArgs e)
        {
            Boolean isOk = false;
            int iPort;
            isOk = Int32.TryParse(tbTcpPort.Text, out iPort);
            if (isOk == true)
            {
                if ((iPort > 65535) || (iPort < 0))
                {
                    MessageBox.Show("TCP端口设置错误！");
                    tbTcpPort.Text = "1002";
                    tbTcpPort.Focus();
                    TcpPort = 1002;
                    return;
                }
                else
                {
                    TcpPort = iPort;
                }
            }
            else
            {
                MessageBox.Show("TCP端口设置错误！");
                tbTcpPort.Text = "1002";
                tbTcpPort.Focus();
                TcpPort = 1002;
            }
        }
        #endregion



        /// <summary>
        /// Each of these button handlers records the pending request in iCommunictionMode first and
        /// only then sends it, so the mode is already set when the request goes out.
        /// </summary>
        private void bnReadNetConfiguration_Click(object sender, EventArgs e)
        {
            iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_READ_NET;
            ReadNetworkSettings();
        }

        private void btNetConfigure_Click(object sender, EventArgs e)
        {
            iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_WRITE_NET;
            ModifyNetworkSettings();
        }

        private void bnReadDevicePars_Click(object sender, EventArgs e)
        {
            iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_READ_DEVPARA;
            ReadDevicePars();
        }

        private void bnWriteDevicePars_Click(object sender, EventArgs e)
        {
            iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_WRITE_DEVPARA;
            WriteDevicePars();
        }

        /// <summary>
        /// Uses the raw mode values 19 and 20 instead of a Radar_Action_Code member.
        /// </summary>
        private void tsmReadDirty_Click(object sender, EventArgs e)
        {
            iCommunictionMode = 19;
            ReadDirty();
        }

        private void tsmCalibrateDirty_Click(object sender, EventArgs e)
        {
            iCommunictionMode = 20;
            CalibrateDirty();
        }

        private void bnReadFilterWavePars_Click(object sender, EventArgs e)
        {
            iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_READ_CHOOSING;
            ReadEchoData();
        }

        /// <summary>
        /// Only stores the choice in ps.EchoData; nothing goes to the device from here until
        /// bnWriteFilterWavePars_Click runs.
        /// </summary>
        private void rbFirstReco_Click(object sender, EventArgs e)
        {
            if (ps.EchoData != (byte)Program.Echo_Data.FIRST_PULSE)
            {
                ps.EchoData = (byte)Program.Echo_Data.FIRST_PULSE;
            }
        }

        private void rbLastReco_Click(object sender, EventArgs e)
        {
            if (ps.EchoData != (byte)Program.Echo_Data.LAST_PULSE)
            {
                ps.EchoData = (byte)Program.Echo_Data.LAST_PULSE;
            }
        }

        private void bnWriteFilterWavePars_Click(object sender, EventArgs e)
        {
            iCommunictionMode = (int)Program.Radar_Action_Code.RADAR_WRITE_CHOOSING;
            WriteEchoData();
        }

        /// <summary>
        /// Keeps the tree in step with the tabs: tab n selects the n-th child of the first root
        /// node. An index with no matching child throws, and the message box shows the error.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ConfigTreeView.SelectedNode = ConfigTreeView.Nodes[0].Nodes[tabControl1.SelectedIndex];

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Maps node text back to a tab index; a node with any other text, such as the root, leaves
        /// the tab unchanged. Together with the handler above, the two controls mirror each other.
        /// </summary>
        private void ConfigTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode tn = e.Node;
                switch (tn.Text)
                {
                    case ("Ethernet"):
                        tabControl1.SelectedIndex = 0;
                        break;

                    case ("设备参数"):
                        tabControl1.SelectedIndex = 1;
                        break;

                    case ("实时监控"):
                        tabControl1.SelectedIndex = 2;
                        break;

                    default:
                        break;


                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
        #endregion




    }
}
