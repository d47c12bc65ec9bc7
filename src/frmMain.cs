/*
 * Part of the main form class. It declares the form's fields, the INI-file imports from kernel32
 * and a family of methods that each send one command frame to the scanner. Every frame is built in
 * the shared buffer bsnd: four header bytes at 0..3, a little-endian length at 4..5, a
 * little-endian checksum at 6..7, then the control byte 0x09, a sub-code and, for frames that
 * carry a value, one value byte at index 10. Each sender first resets the shared counters
 * iSendCount, iTimesToBreak and iCount. It then records the expected reply length and sends the
 * frame over serialPort1 when iCommunicationSelection is 0, or over TcpSocket otherwise. No sender
 * reads the reply itself, and a sender that swallows its exception gives its caller no sign of
 * failure.
 */
using System;
using System.Drawing;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO.Ports;
using System.Runtime.InteropServices;






namespace RALTAVEL
{
    public partial class frmMain : Form
    {

        #region WinAPI 读信息

        /// <summary>
        /// Marshals strings with CharSet.Ansi, so text in the section, key, value or path is
        /// converted to the system ANSI code page before kernel32 sees it.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filepath);
        /// <summary>
        /// Copies the value found under section and key, or def when none is found, into retval and
        /// returns the number of characters copied. Size caps the copy, terminator included, so
        /// retval needs a capacity of at least size.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retval, int size, string filePath);

        #endregion

        /// <summary>
        /// Holds a second thread for the form, kept separate from threadReceiveAndSend.
        /// </summary>
        Thread thdSub;         //子线程
        /// <summary>
        /// Both ports default to 2112 until something assigns another value.
        /// </summary>
        public int UdpPort = 2112;
        public int TcpPort = 2112;
        #region 网口
        TcpClient tcpClient;
        /// <summary>
        /// Starts as null, and every TCP branch below sends through it. If no socket has been
        /// assigned when a TCP send runs, Send throws a NullReferenceException, and that exception
        /// falls into the sender's catch.
        /// </summary>
        Socket TcpSocket = null;
        #endregion


        
        public int DistCalibratePars; //扫描系统校准的距离值
        public int AnglCalibratePars; //扫描系统校准的角度值
        public int DistanceDirection; //0 表示小
        public int AngleDirection;  //0表示小
        /// <summary>
        /// These two step counts sit next to the calibration values and the direction flags above.
        /// </summary>
        public int DistanceSteps;
        public int AngleSteps;

        int SampleCount;
        int EchoData;

        Draretra.Draretra_LM_Driver lsRadarDriver;
        /// <summary>
        /// Three intensity arrays are declared together and stay null until they are allocated.
        /// </summary>
        int[] Intensity1, AvgIntensity, TotalIntensity;

        string strRadarSerialPortName; //激光雷达的串口名；

        #region 读写配置参数
        //读写配置参数
        private bool ReadConfiguration()
        {
            // The three counters are zeroed before the frame is built, so counts left over from an
            // earlier command do not carry into this one.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04; //包长 =9 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 读
                bsnd[9] = 0x01; //读工作状态
                UInt16 u16SumRec = 0;
                // The checksum covers only the control byte and the sub-code at indices 8 and 9;
                // the header and length bytes are left out. Here the sum is 0x09 + 0x01 = 0x0A.
                for (int m = 8; m < (8 + 2); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                // The checksum is stored low byte first. The sum 0x0A gives bsnd[6] = 0x0A and
                // bsnd[7] = 0x00.
                bsnd[6] = (byte)(u16SumRec);       //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 10; //发送10字节长
                #endregion

                // Only the value 0 selects the serial port; every other value of
                // iCommunicationSelection takes the socket branch.
                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    // SerialPort raises DataReceived once at least this many bytes are buffered.
                    // Setting the threshold to 11 matches the reply length recorded just above.
                    serialPort1.ReceivedBytesThreshold = 11;
                    // Clearing both buffers before writing keeps stale bytes from an earlier reply
                    // from counting toward the new threshold or being read as part of this reply.
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    // The write starts at offset 0, the first header byte. iSendCount is no offset:
                    // the receive loop counts its passes in it meanwhile.
                    serialPort1.Write(bsnd, 0, (int)(0 + 10));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    // Sends indices 0..9 only, so a byte left at bsnd[10] by an earlier write
                    // frame is never sent. The byte count returned by Send is ignored.
                    TcpSocket.Send(bsnd, 0, 0 + 10, SocketFlags.None);
                    #endregion
                }
                // True only means the frame was handed to the port or socket without an exception.
                // It does not mean the device answered.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception returns false, for example writing to a closed port or sending on
                // a null socket. The exception object itself is not used.
                return false;
            }
        }

        /// <summary>
        /// Builds an 11-byte write frame with sub-code 0x02 and one value byte taken from input.
        /// Like ReadConfiguration, it reports success or failure through its return value.
        /// </summary>
        private bool WriteConfiguration(int input)
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                // Write frames set the length to 5, one more than the 4 used by read frames, which
                // matches the extra value byte at index 10.
                bsnd[4] = 0x05; //包长 =10 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 写
                bsnd[9] = 0x02; //写工作状态
                // Only the low 8 bits of input are kept in the default unchecked context. For
                // example, input 258 is sent as 2, and a negative input of -1 is sent as 0xFF.
                bsnd[10] = (byte)(input);

                UInt16 u16SumRec = 0;

                // Three bytes are summed here, so the value byte is covered. With input 1 the sum
                // is 0x09 + 0x02 + 0x01 = 0x0C. The largest possible sum, 0x09 + 0x02 + 0xFF =
                // 0x10A, still fits in 16 bits and gives bsnd[6] = 0x0A and bsnd[7] = 0x01.
                for (int m = 8; m < (8 + 3); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec); //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 11; //发送11字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    serialPort1.ReceivedBytesThreshold = 11;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    // All 11 bytes go out, indices 0 through 10, so the value byte is included.
                    serialPort1.Write(bsnd, 0, (int)(0 + 11));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 11, SocketFlags.None);
                    #endregion
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Sends the 10-byte read frame with sub-code 0x05. The checksum is 0x09 + 0x05 = 0x0E,
        /// with a zero high byte.
        /// </summary>
        private bool ReadScanTimes()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04; //包长 =9 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 读
                bsnd[9] = 0x05; //读扫描结果连续个数
                UInt16 u16SumRec = 0;
                for (int m = 8; m < (8 + 2); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec);       //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 10; //发送10字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    // The serial threshold here is 10, while the reply length recorded above is
                    // 11. The two values are set separately, so changing one does not change the
                    // other.
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, (int)(0 + 10));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    // The socket branch sends the same 10 bytes as the serial branch, and only the
                    // transport differs.
                    TcpSocket.Send(bsnd, 0, 0 + 10, SocketFlags.None);
                    #endregion
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        //写扫描结果连续数
        private void WriteScanTimes()
        {
            // Returns nothing, and the catch below is empty. A failed send therefore leaves no
            // trace for the caller, unlike the bool-returning senders above.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x05; //包长 =10 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 写
                bsnd[9] = 0x06; //写扫描结果连续个数
                // The value comes from ps.resolution.iScanTtimes, truncated to its low byte. With
                // a value of 3 the checksum is 0x09 + 0x06 + 0x03 = 0x12.
                bsnd[10] = (byte)ps.resolution.iScanTtimes;

                UInt16 u16SumRec = 0;

                for (int m = 8; m < (8 + 3); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec); //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 11; //发送11字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    // Sends 11 bytes, even though the serial threshold just set is 10.
                    serialPort1.Write(bsnd, 0, (int)(0 + 11));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 11, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Sends the 10-byte read frame with sub-code 0x07. The checksum is 0x09 + 0x07 = 0x10, so
        /// bsnd[6] = 0x10 and bsnd[7] = 0x00.
        /// </summary>
        private void ReadRainFogMode() //0:默认准备工作模式 1：雨雾模式
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04; //包长 =9 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 读
                bsnd[9] = 0x07; //读雨雾模式
                UInt16 u16SumRec = 0;
                for (int m = 8; m < (8 + 2); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec);       //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 10; //发送10字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    // No reply is read here; the frame is only written, and this method neither
                    // returns nor stores a result.
                    serialPort1.Write(bsnd, 0, (int)(0 + 10));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 10, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Sends the 11-byte write frame with sub-code 0x08. The value byte is ps.RainFogMode cast
        /// to byte, so a value of 1 gives the checksum 0x09 + 0x08 + 0x01 = 0x12.
        /// </summary>
        private void WriteRainFogMode()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x05; //包长 =10 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 写
                bsnd[9] = 0x08; //写雨雾模式
                // The cast keeps only the low byte of ps.RainFogMode. A value of 256 would
                // therefore be sent as 0.
                bsnd[10] = (byte)ps.RainFogMode;

                UInt16 u16SumRec = 0;

                for (int m = 8; m < (8 + 3); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec); //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 11; //发送11字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, (int)(0 + 11));
                    #endregion

                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 11, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Sends the 10-byte read frame with sub-code 0x09. The checksum is 0x09 + 0x09 = 0x12.
        /// This method and WriteDirtyZone are the only senders here that record a 10-byte reply.
        /// </summary>
        private void ReadDirtyData()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04; //包长 =9 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 读
                bsnd[9] = 0x09; //读污染信号结果
                UInt16 u16SumRec = 0;
                for (int m = 8; m < (8 + 2); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec);       //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                // The expected reply is one byte shorter than for the other commands, and this
                // matches the serial threshold of 10 set below.
                iReceiveBytesCount = 10; //接收到的数据包应为10字节长
                iSendBytesCount = 0 + 10; //发送10字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, (int)(0 + 10));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 10, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Despite its name, this builds the read-shaped frame: length 4, two payload bytes and no
        /// value byte, with sub-code 0x0A. The checksum is 0x09 + 0x0A = 0x13.
        /// </summary>
        private void WriteDirtyZone()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04; //包长 =9 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 读
                bsnd[9] = 0x0a; //污染区域检测
                UInt16 u16SumRec = 0;
                for (int m = 8; m < (8 + 2); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec);       //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 10; //接收到的数据包应为10字节长
                iSendBytesCount = 0 + 10; //发送10字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    // Sends 10 bytes, so nothing at index 10 is part of this frame.
                    serialPort1.Write(bsnd, 0, (int)(0 + 10));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 10, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends the 10-byte read frame with sub-code 0x0D and expects an 11-byte reply. The
        /// checksum is 0x09 + 0x0D = 0x16.
        /// </summary>
        private void ReadReset()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04; //包长 =9 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 读
                bsnd[9] = 0x0D; //本地复位模式
                UInt16 u16SumRec = 0;
                for (int m = 8; m < (8 + 2); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec);       //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 10; //发送10字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    // Unlike ReadScanTimes and ReadRainFogMode, this read sets the serial
                    // threshold equal to its recorded reply length of 11.
                    serialPort1.ReceivedBytesThreshold = 11;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, (int)(0 + 10));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 10, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Sends the 11-byte write frame with sub-code 0x0E and the value ps.restart.RestartLocal.
        /// </summary>
        private void WriteReset()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x05; //包长 =10 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 写
                bsnd[9] = 0x0E; //本地复位模式
                // The value is truncated to one byte. With a value of 1 the checksum is 0x09 +
                // 0x0E + 0x01 = 0x18, so bsnd[6] = 0x18 and bsnd[7] = 0x00.
                bsnd[10] = (byte)ps.restart.RestartLocal;

                UInt16 u16SumRec = 0;

                for (int m = 8; m < (8 + 3); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec); //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 11; //发送11字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    // For this write the threshold is 11, the same as the recorded reply length,
                    // whereas WriteScanTimes and WriteRainFogMode use 10.
                    serialPort1.ReceivedBytesThreshold = 11;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, (int)(0 + 11));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 11, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Sends the 10-byte read frame with sub-code 0x0F. The checksum is 0x09 + 0x0F = 0x18, the
        /// same two checksum bytes that WriteReset produces with a value of 1. The two frames still
        /// differ in length and sub-code.
        /// </summary>
        private void ReadFilterDiameter()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                #region 发送命令
                bsnd[0] = 0xFA; //帧头
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04; //包长 =9 +1 校验
                bsnd[5] = 0x00; //包长

                bsnd[8] = 0x09; //控制码 读
                bsnd[9] = 0x0F; //读滤波直径

                UInt16 u16SumRec = 0;

                for (int m = 8; m < (8 + 2); m++)
                {
                    u16SumRec += (UInt16)bsnd[m];
                }

                bsnd[6] = (byte)(u16SumRec); //校验和
                bsnd[7] = (byte)(u16SumRec >> 8);

                iReceiveBytesCount = 11; //接收到的数据包应为11字节长
                iSendBytesCount = 0 + 10; //发送10字节长
                #endregion

                if (iCommunicationSelection == 0)
                {
                    #region 发送命令
                    serialPort1.ReceivedBytesThreshold = 11;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, (int)(0 + 10));
                    #endregion
                }
                else
                {
                    #region 发送命令
                    TcpSocket.Send(bsnd, 0, 0 + 10, SocketFlags.None);
                    #endregion
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        #region 拖拉扫描仪




        #endregion

        #region PC监控硬件接口

        /// <summary>
        /// In a WM_DEVICECHANGE message, Windows puts the DBT_ event code in wParam. For arrival
        /// and removal events, lParam points to a broadcast header whose device-type field can be
        /// compared with DBT_DEVTYP_PORT.
        /// </summary>
        public const int WM_DEVICE_CHANGE = 0x00000219;       //  这个是个传递状态的消息，win32 消息定义
        public   const int DBT_DEVICEARRIVAL = 0x8000;        // 插入一个设备
        public   const int DBT_DEVICE_REMOVE_COMPLETE = 0x8004;// 移除一个设备或者配置
        /// <summary>
        /// Declared as uint, unlike the int constants above, so a comparison against it needs a
        /// matching unsigned value.
        /// </summary>
        public  const uint DBT_DEVTYP_PORT = 0x00000003;      // 端口设备

        #endregion

        #region 线程开关操作
        /// <summary>
        /// Public and null until a thread object is assigned to it.
        /// </summary>
        public Thread threadReceiveAndSend;
        #endregion

        #region 委托机制控制控制接口
        public delegate bool DelegateWithReturnValue(int num, int itype);    //传递参数 传递返回值 委托
        public delegate void DelegateWithoutParameter();                     //不传递参数        不传递返回值       委托
        /// <summary>
        /// Both delegate fields are null until assigned, so invoking either one before assignment
        /// throws.
        /// </summary>
        public DelegateWithReturnValue myDelegateWithReturnValue;
        public DelegateWithoutParameter myDelegateWithoutParameter;
        #endregion

        #region 界面控件
        /// <summary>
        /// The declarations from here to the end are the form's controls, one field per control.
        /// </summary>
        private MenuStrip mnuSystem;
        private ToolStripMenuItem tsmFile;
        private ToolStripMenuItem tsmDevice;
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
        private ToolStripMenuItem tsmDownload;
        private ToolStripMenuItem tsmUpLoad;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmInformation;
        private ToolStripMenuItem tsmTreeView;
        private ToolStripMenuItem tsmStatus;
        private ToolStripButton tsbClose;
        private ToolStripSeparator toolStripSplitButton1;
        private ToolStripButton tsbInfor;
        private ToolStripButton tsbTreeview;
        private ToolStripButton tsbStatus;
        private ToolStripButton tsbImport;
        private ToolStripButton tsbExport;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tsbDownload;
        private ToolStripButton tsbUpload;
        private ToolStripSeparator toolStripSeparator5;
        private StatusStrip statusSystem;
        private ToolStripStatusLabel tslConnection;
        private SplitContainer splitContainer1;
        private TreeView treeView;
        private ImageList imageList1;
        private TabControl tabControl1;
        private TabPage tabScaleRange;
        private TabPage tabFieldset;
        private TabPage tabCase;
        private GroupBox gbDeviceName;
        private ToolStrip tspDraw;
        private ToolStripButton tsbProtectField;
        private ToolStripButton tsbSelect;
        private ToolStripButton tsbAlarmField1;
        private ToolStripButton tsbChange;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton tsbUndo;
        private ToolStripButton tsbRedo;
        private ToolStripButton tsbDelete;
        private ToolStripButton tsbShowAll;
        private ToolStripButton tsbZoomout;
        private ToolStripButton tsbZoomin;
        private ToolStripButton tsbFreehand;
        private ToolStripButton tsbLine;
        private ToolStripButton tsbPie;
        private ToolStripButton tsbAllPoints;
        private ToolStripButton tsbUserDefined;
        private ToolStripButton tsbNoPoint;
        private ToolStripButton tsbEdit;
        private ToolStripButton tsbSetting;
        private ToolStripButton tsbRectangle;
        private StatusStrip stpDraw;
        private ToolStripStatusLabel tsslStatus;
        private ToolStripStatusLabel tsslField;
        private ToolStripStatusLabel tsslColor;
        private Button btDown;
        private Button btLeft;
        private Button btRight;
        private Button btUp;
        /// <summary>
        /// Every serial branch above writes through this one port object. All the senders also
        /// share bsnd, so two commands running at once would overwrite each other's frame.
        /// </summary>
        private SerialPort serialPort1;
        private GroupBox groupBox2;
        private CheckBox ckbCase4;
        private CheckBox ckbCase3;
        private CheckBox ckbCase2;
        private CheckBox ckbCase1;
        /// <summary>
        /// This combo box starts a grid of 64 combo boxes named cmbC1z1 through cmbC16z4, sixteen
        /// rows of four. Each row has a matching ckbCase check box, picView picture box and btClear
        /// button, numbered 1 to 16.
        /// </summary>
        private ComboBox cmbC1z1;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label8;
        private GroupBox groupBox3;
        private ComboBox cmbC4z4;
        private ComboBox cmbC4z3;
        private ComboBox cmbC4z2;
        private ComboBox cmbC4z1;
        private ComboBox cmbC3z4;
        private ComboBox cmbC3z3;
        private ComboBox cmbC3z2;
        private ComboBox cmbC3z1;
        private ComboBox cmbC2z4;
        private ComboBox cmbC2z3;
        private ComboBox cmbC2z2;
        private ComboBox cmbC2z1;
        private ComboBox cmbC1z4;
        private ComboBox cmbC1z3;
        private ComboBox cmbC1z2;
        private Panel panelDraw;
        private Panel panelReview;
        private ToolStripSeparator toolStripSeparator6;
        private PictureBox picView2;
        private PictureBox picView1;
        private PictureBox picView3;
        private ToolStripButton tsbCopy;
        private ToolStripButton tsbPaste;
        private PictureBox picView4;
        private Button btClear1;
        private Button btClear4;
        private Button btClear3;
        private Button btClear2;
        private TabPage tabRecorder;
        private ListView listView1;
        private ColumnHeader No;
        private ColumnHeader Angle;
        private ColumnHeader Status;
        private ColumnHeader Protect1;
        private ColumnHeader Protect2;
        private ColumnHeader Scan;
        private ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Two form timers are declared, timer1 here and timer4 further down.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private ToolStripButton tsbMove;
        private ToolStripMenuItem tsmNew;
        private Label label13;
        private ComboBox cmbScanTimes;
        private ToolStripButton tspScan;
        private ToolStripLabel tsTxtName;
        private TabPage tabDiagnostic;
        private PictureBox picMainD;
        private Panel panelIndicatorStatus;
        private PictureBox pbAlarm1;
        private PictureBox pbOSSD;
        private PictureBox pbReset;
        private Button btConnect;
        private Button btDisconnect;
        private PictureBox pbAlarm2;
        private ToolStripButton tsbConnect;
        private ToolStripButton tsbDisconnect;
        private PictureBox pictureBox1;
        private Button btDownD;
        private Button btRightD;
        private Button btLeftD;
        private Button btUpD;
        private ToolStripButton tspScanContour;
        private ToolStripButton tspClearScan;
        private Label label7;
        private Label label6;
        private Label label15;
        private ToolStripMenuItem tsmPreview;
        private ToolStripSeparator toolStripSeparator8;
        private Label label17;
        private TextBox textBox1;
        private Label label16;
        public PictureBox picMain;
        private Label label22;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label18;
        private GroupBox groupBox4;
        /// <summary>
        /// This block holds the combo boxes for rows 13 to 16 of the grid, declared in descending
        /// order. The rows for 5 to 12 follow in groups of four.
        /// </summary>
        private ComboBox cmbC16z4;
        private ComboBox cmbC16z3;
        private ComboBox cmbC16z2;
        private ComboBox cmbC16z1;
        private ComboBox cmbC15z4;
        private ComboBox cmbC15z3;
        private ComboBox cmbC15z2;
        private ComboBox cmbC15z1;
        private ComboBox cmbC14z4;
        private ComboBox cmbC14z3;
        private ComboBox cmbC14z2;
        private ComboBox cmbC14z1;
        private ComboBox cmbC13z4;
        private ComboBox cmbC13z3;
        private ComboBox cmbC13z2;
        private ComboBox cmbC13z1;
        private CheckBox ckbCase16;
        private CheckBox ckbCase15;
        private CheckBox ckbCase14;
        private CheckBox ckbCase13;
        private ComboBox cmbC12z4;
        private ComboBox cmbC12z3;
        private ComboBox cmbC12z2;
        private ComboBox cmbC12z1;
        private ComboBox cmbC11z4;
        private ComboBox cmbC11z3;
        private ComboBox cmbC11z2;
        private ComboBox cmbC11z1;
        private ComboBox cmbC10z4;
        private ComboBox cmbC10z3;
        private ComboBox cmbC10z2;
        private ComboBox cmbC10z1;
        private ComboBox cmbC9z4;
        private ComboBox cmbC9z3;
        private ComboBox cmbC9z2;
        private ComboBox cmbC9z1;
        private CheckBox ckbCase12;
        private CheckBox ckbCase11;
        private CheckBox ckbCase10;
        private CheckBox ckbCase9;
        private ComboBox cmbC8z4;
        private ComboBox cmbC8z3;
        private ComboBox cmbC8z2;
        private ComboBox cmbC8z1;
        private ComboBox cmbC7z4;
        private ComboBox cmbC7z3;
        private ComboBox cmbC7z2;
        private ComboBox cmbC7z1;
        private ComboBox cmbC6z4;
        private ComboBox cmbC6z3;
        private ComboBox cmbC6z2;
        private ComboBox cmbC6z1;
        private ComboBox cmbC5z4;
        private ComboBox cmbC5z3;
        private ComboBox cmbC5z2;
        private ComboBox cmbC5z1;
        private CheckBox ckbCase8;
        private CheckBox ckbCase7;
        private CheckBox ckbCase6;
        private CheckBox ckbCase5;
        /// <summary>
        /// The btClear and picView fields for rows 5 to 16 are declared here, which completes the
        /// sixteen-per-kind sets begun with rows 1 to 4 earlier.
        /// </summary>
        private Button btClear16;
        private Button btClear14;
        private Button btClear12;
        private Button btClear10;
        private Button btClear8;
        private Button btClear6;
        private Button btClear15;
        private Button btClear13;
        private Button btClear11;
        private Button btClear9;
        private Button btClear7;
        private Button btClear5;
        private PictureBox picView16;
        private PictureBox picView15;
        private PictureBox picView14;
        private PictureBox picView13;
        private PictureBox picView12;
        private PictureBox picView11;
        private PictureBox picView10;
        private PictureBox picView9;
        private PictureBox picView8;
        private PictureBox picView7;
        private PictureBox picView6;
        private PictureBox picView5;
        private ToolStripMenuItem startPopWindow;
        private ToolStripMenuItem changeDeviceType;
        private GroupBox gbScanTimes;
        private GroupBox gbWorkMode;
        /// <summary>
        /// The names of these four radio buttons switch from rbWorkMode to rbOperateMode, while
        /// pb_mode1 to pb_mode4 further down form a set of four picture boxes.
        /// </summary>
        private RadioButton rbWorkMode1;
        private RadioButton rbWorkMode2;
        private RadioButton rbOperateMode3;
        private RadioButton rbOperateMode4;
        private ToolStripButton tsbAlarmField2;
        private System.Windows.Forms.Timer timer4;
        private PictureBox pb_mode4;
        private PictureBox pb_mode3;
        private PictureBox pb_mode2;
        private PictureBox pb_mode1;
        private ColumnHeader Protect3;
        private PictureBox picDigital;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private ListView listView2;
        private ColumnHeader colHeadColor;
        private ColumnHeader colHeadPin;
        private ImageList iMagineListLines;
        private GroupBox groupBox1;
        private CheckBox ckRainFog;
        private RadioButton rbAutoReset;
        private RadioButton rbManualReset;
        private ComboBox cmbFilterDiameter;
        private Label label5;
        private CheckBox ckEDM;
        private ToolStripLabel tslTooltips;
        /// <summary>
        /// This is a drop-down on the toolbar and is declared next to the tooltip label above it.
        /// </summary>
        private ToolStripComboBox tscmbCommunicationMode;
        private ToolStripMenuItem tsmCalibrate;
        private ToolStripMenuItem tsmSpeedAngleResolution;
        private ToolStripMenuItem tsmNetSettings;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsmWindowCalibrate;
        private GroupBox gbReset;
        private GroupBox gbEDM;
        /// <summary>
        /// pbZ1 through pbZ4 are four picture boxes, declared in the order 1, 4, 3, 2 with a panel
        /// between the first and the rest.
        /// </summary>
        private PictureBox pbZ1;
        private Panel panel1;
        private PictureBox pbZ4;
        private PictureBox pbZ3;
        private PictureBox pbZ2;
        private Label label14;
        private ToolStripButton tsbHandRails;
        private ToolStripButton tsbDrawHandRail;
        private ToolStripButton tsbClipProtectZoneWithHandRails;
        private ToolStripButton tsbProtectRectangle;
        /// <summary>
        /// This is the last control field, ending a group of five handrail and zone toolbar
        /// buttons.
        /// </summary>
        private ToolStripButton tsbCalculateHandRails;
        #endregion
    }
}
