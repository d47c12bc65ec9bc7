/*
 * Runs the device link for this form. A worker loop reads bytes from serialPort1, rebuilds frames
 * that start with FA 5A A5 AA, and acts on each reply according to iCommunictionMode. A set of
 * sender methods build request frames in the shared bsnd buffer and write them to the serial port
 * or to TcpSocket. Each sender sets iReceiveBytesCount, which the loop's wait steps use as the
 * reply size to wait for, and it is called again by its mode to resend when a pass reads nothing.
 * Parser progress is kept in tcpFrame, so a reply split across reads is finished on a later pass.
 * Results reach the UI through this.Invoke.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.IO.Ports;
using System.Resources;
using System.Management;

namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        /// <summary>
        /// 收到消息线程
        /// </summary>
        void ReceiveAndSendThread()
        {
            // Each pass of the while loop handles the current mode once. The loop stops when
            // bBreak is set or when bUsbOut becomes true outside this method. bBreak is set by a
            // disconnect reply, a reboot reply, or more than 5 counted timeouts. Bytes that were
            // read but not yet parsed stay at the front of bDatasHaveRead between passes.
            try
            {
                bool bBreak = false;//while循环的条件
                // bCountHaveRead is the number of unparsed bytes at the start of bDatasHaveRead.
                // Each read appends at offset bCountHaveRead and asks for at most 30000 -
                // bCountHaveRead bytes, so a read never runs past the array.
                // SerialPortTcpDataHandle moves leftovers back to index 0 and lowers the count.
                byte[] bDatasHaveRead = new byte[30000];
                int bCountHaveRead = 0;

                int recvlen = 0;
                // The parser state in tcpFrame is set up once before the loop. It is set up again
                // after every completed frame, and before every resend.
                tcpFrame.Initialize();

                while (bBreak == false && bUsbOut == false)
                {
                    // iSendCount counts passes since the last send, because every sender sets it
                    // back to 0. Modes 11 and 12 give up once it exceeds 10, and mode 2 keeps it
                    // at 0.
                    iSendCount++;

                    // recvlen starts each pass as the number of bytes waiting in the port's input
                    // buffer. Most modes then wait and read, and overwrite it with the number of
                    // bytes actually read.
                    recvlen = serialPort1.BytesToRead;

                    switch (iCommunictionMode)
                    {
                        case 0://默认端口无通讯存在，如果进入到这一组之中，说明程序存在问题
                            break;
                        #region 建立连接命令处理（CMD 0x00 SubCMD 0x01）
                        case 1://尝试建立连接
                            // Polls every 10 ms, at most 10 times (about 100 ms), until the reply
                            // size set by the last sender is waiting. iCount is a field shared
                            // with the senders, so it is set back to 0 right after the wait.
                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(10);
                                recvlen = serialPort1.BytesToRead;
                                iCount++;
                            }
                            iCount = 0;
                            // Reads whatever is waiting, even if it is less than a full reply, and
                            // the parser keeps a partial frame for a later pass. With nothing
                            // waiting, recvlen becomes 0, and the else branch below treats this
                            // pass as a timeout.
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            // After this call bCountHaveRead holds only the bytes left unconsumed.
                            // These are the bytes past a completed frame, or up to three trailing
                            // bytes that may begin a header.
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            // RecvAll stays false when the input held no header or only part of a
                            // frame. The partial frame state stays in tcpFrame for the next pass.
                            if (tcpFrame.RecvAll == true)
                            {
                                // Only a connect acknowledgement (command 0x00, sub-command 0x01)
                                // moves the loop to mode 2. Any other complete frame is dropped by
                                // the Initialize below, and the loop stays in mode 1.
                                if (tcpFrame.CmdType == 0x00 && tcpFrame.SubCmdType == 0x01)
                                {
                                    iCommunictionMode = 2;
                                    // Control.Invoke runs the delegate on the UI thread and blocks
                                    // this thread until it returns. The loop does not go on until
                                    // the message box is closed.
                                    myDelegateWithoutParameter = delegate
                                    {
                                        InitTools();
                                        MessageBox.Show("设备连接成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                tcpFrame.Initialize();//解析完后要清空偷懒的办法
                            }
                            else
                            {
                                // A resend happens only on a pass that read no bytes at all. If
                                // some bytes came in but not a whole frame, the loop simply waits
                                // again.
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    CommunicationEstablished();
                                }
                                // continue starts the next pass of the while loop directly, so the
                                // bBreak and iTimesToBreak checks after the switch are not reached
                                // on this path.
                                continue;
                            }
                            break;
                        #endregion
                        #region 断开连接命令处理（CMD 0x00 SubCMD 0x02）
                        case 2://长时间断开连接一次
                            // Mode 2 is the idle connected state. Each pass clears the three
                            // counters, waits 10 ms and parses whatever arrived. Only a disconnect
                            // frame (0x00/0x02) is acted on, and every other complete frame is
                            // discarded.
                            iSendCount = 0;
                            iTimesToBreak = 0;
                            iCount = 0;
                            Thread.Sleep(10);
                            if (recvlen > 0)
                            {
                                // Reads only when bytes were already waiting at the top of this
                                // pass. recvlen then becomes the number of bytes actually read.
                                recvlen = serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead);
                                bCountHaveRead = bCountHaveRead + recvlen;
                                SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                                if (tcpFrame.RecvAll == true)
                                {
                                    if (tcpFrame.CmdType == 0x00 && tcpFrame.SubCmdType == 0x02)
                                    {
                                        // Setting bBreak makes the loop exit right after the
                                        // switch, and mode 0 marks that no link is active.
                                        bBreak = true;
                                        iCommunictionMode = 0;//    工作状态置0
                                        
                                        myDelegateWithoutParameter = delegate
                                        {
                                            InitTools();
                                            MessageBox.Show("设备已断开！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    tcpFrame.Initialize();
                                }
                            }
                            break;
                        #endregion
                        #region 获取网络设置（CMD 0x03 SubCMD 0x01）
                        case 3:
                            // Same wait as mode 1 but in 100 ms steps, so it waits up to about one
                            // second for the 26-byte network-settings reply.
                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(100);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            if (tcpFrame.RecvAll == true)
                            {
                                if (tcpFrame.CmdType == 0x03 && tcpFrame.SubCmdType == 0x01)
                                {
                                    // The reply data is laid out as follows: bytes 0–3 IP, 4–7
                                    // subnet mask, 8–11 gateway, 12–13 UDP port and 14–15 TCP
                                    // port, with both ports low byte first. For example, Data[12]
                                    // = 0x90 and Data[13] = 0x1F give 144 + 31 × 256 = 8080. The
                                    // senders write the same layout back. CurrentIP, CurrentSubNet
                                    // and DefaultNetGate each need room for 4 bytes.
                                    Array.Copy(tcpFrame.Data, 0, CurrentIP, 0, 4);
                                    Array.Copy(tcpFrame.Data, 4, CurrentSubNet, 0, 4);
                                    Array.Copy(tcpFrame.Data, 8, DefaultNetGate, 0, 4);
                                    UdpPort = tcpFrame.Data[12] + tcpFrame.Data[13] * 256;
                                    TcpPort = tcpFrame.Data[14] + tcpFrame.Data[15] * 256;
                                    
                                    iCommunictionMode = 2;
                                    
                                    myDelegateWithoutParameter = delegate
                                    {
                                        InitTools();
                                        MessageBox.Show("获取网络设置成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                tcpFrame.Initialize();
                            }
                            else
                            {
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    // No bytes arrived this pass, so the read request is sent
                                    // again. ReadNetworkSettings sets iSendCount and iCount back
                                    // to 0 but keeps iTimesToBreak.
                                    ReadNetworkSettings();
                                }
                                continue;
                            }                            
                            break;
                        #endregion
                        #region 修改网络设置命令处理(CMD 0x03 SubCMD 0x02)
                        case 4://设置网络参数
                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            if (tcpFrame.RecvAll == true)
                            {
                                // 0x03/0x02 is the acknowledgement of a network-settings write.
                                // Its data is not read.
                                if (tcpFrame.CmdType == 0x03 && tcpFrame.SubCmdType == 0x02)
                                {
                                    iCommunictionMode = 2;
                                    // The delegate runs on the UI thread and may change the mode.
                                    // Yes sets mode 5 and sends the reboot frame from the UI
                                    // thread, so after Invoke returns, the next pass waits for the
                                    // reboot reply. No leaves the loop in mode 2.
                                    myDelegateWithoutParameter = delegate
                                    {
                                        string s1 = "网络设置成功,是否重启设备？";
                                        string v1 = "连接成功";
                                        if (DialogResult.Yes == MessageBox.Show(s1, v1, MessageBoxButtons.YesNo))
                                        {
                                            iCommunictionMode = 5;
                                            Reboot();
                                        }
                                        else 
                                        {
                                            iCommunictionMode = 2;
                                        }

                                        InitTools(); 
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                tcpFrame.Initialize();
                            }
                            else
                            {
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    // ModifyNetworkSettings sends the same 26-byte frame again. It
                                    // does not clear iTimesToBreak, so the count keeps rising
                                    // across repeated resends from this mode.
                                    ModifyNetworkSettings();
                                }
                                continue;
                            }
                            break;
                        #endregion
                        #region 重启设备命令处理(CMD 0x0C SubCMD 0x01)		
                        case 5://重启设备
                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            if (tcpFrame.RecvAll == true)
                            {
                                // 0x0C/0x01 is the reboot acknowledgement. The loop then exits
                                // with the mode set to 0, the same way a disconnect does.
                                if (tcpFrame.CmdType == 0x0C && tcpFrame.SubCmdType == 0x01)
                                {
                                    bBreak = true;

                                    iCommunictionMode = 0;
                                    
                                    myDelegateWithoutParameter = delegate
                                    {
                                        InitTools();
                                        MessageBox.Show("设备已重启，连接断开！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                tcpFrame.Initialize();
                            }
                            else
                            {
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    // Sends the reboot frame again. Reboot clears iTimesToBreak,
                                    // iSendCount and iCount, so every resend restarts the count.
                                    Reboot();
                                }
                                continue;
                            }
                            break;
                        #endregion
                        #region 读取设备参数（CMD 0x04 SubCMD 0x02）
                        case 6:

                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            if (tcpFrame.RecvAll == true)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x02)
                                {
                                    // Two 32-bit values are built low byte first: Data[4..7] is
                                    // the distance value and Data[8..11] the angle value. For
                                    // example, 0x10 0x27 0x00 0x00 gives 16 + 39 × 256 = 10000,
                                    // and a top byte of 0x80 or more gives a negative int. The
                                    // 22-byte reply size set by ReadCalibratePars is 10 frame
                                    // bytes plus 12 data bytes.
                                    DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) +
                                                        (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    AnglCalibratePars = tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) +
                                                        (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24);
                                   
                                    iCommunictionMode = 2;
                                    
                                    myDelegateWithoutParameter = delegate
                                    {
                                        InitTools();
                                        MessageBox.Show("读取校准参数成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                tcpFrame.Initialize();
                            }
                            else
                            {
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    ReadCalibratePars();
                                }
                                continue;
                            }
                            break;
                        #endregion
                        #region 写入校准参数命令处理（CMD 0x04 SubCMD 0x01） 
                        // Mode 7 reads nothing from the port. The pass goes straight to the checks
                        // after the switch.
                        case 7:
                            break;
                        #endregion
                        #region 恢复默认参数（CMD 0x04 SubCMD 0x03）		
                        case 8:
                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            if (tcpFrame.RecvAll == true)
                            {
                                // 0x04/0x03 is the restore-defaults acknowledgement. It carries no
                                // values to store.
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x03)
                                {
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate
                                    {
                                        InitTools();
                                        MessageBox.Show("恢复默认参数成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                tcpFrame.Initialize();
                            }
                            else
                            {
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    RecoveryDefaultPars();
                                }
                                continue;
                            }
                            break;
                        #endregion
                        #region 距离矫正（CMD 0x04 SubCMD 0x04）
                        case 9:
                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            if (tcpFrame.RecvAll == true)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x04)
                                {
                                    iCommunictionMode = 2;
                                    // The first four data bytes act as a result code. All zero
                                    // shows success and takes the new distance value from
                                    // Data[4..7], low byte first. Any non-zero byte shows the
                                    // failure message and leaves DistCalibratePars unchanged. In
                                    // both cases the mode has already returned to 2.
                                    if (tcpFrame.Data[0] == 0 && tcpFrame.Data[1] == 0 && tcpFrame.Data[2] == 0 && tcpFrame.Data[3] == 0)
                                    {
                                        DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                        myDelegateWithoutParameter = delegate
                                        {
                                            InitTools();
                                            MessageBox.Show("距离校准成功！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate
                                        {
                                            InitTools();
                                            MessageBox.Show("距离校准失败！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                }
                                tcpFrame.Initialize();
                            }
                            else
                            {
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    DistanceCalibrate();
                                }
                                continue;
                            }
                            break;
                        #endregion
                        #region 角度矫正（CMD 0x04 SubCMD 0x05）
                        case 10://角度校准
                            while (recvlen < iReceiveBytesCount && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            recvlen = serialPort1.BytesToRead > 0 ? serialPort1.Read(bDatasHaveRead, bCountHaveRead, 30000 - bCountHaveRead) : 0;
                            bCountHaveRead = bCountHaveRead + recvlen;
                            SerialPortTcpDataHandle(bDatasHaveRead, ref bCountHaveRead, tcpFrame);
                            if (tcpFrame.RecvAll == true)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x05)
                                {
                                    iCommunictionMode = 2;
                                    // Same rule as distance calibration: zeros in Data[0..3] mean
                                    // success, and Data[4..7] replace AnglCalibratePars. Otherwise
                                    // the old value stays.
                                    if (tcpFrame.Data[0] == 0 && tcpFrame.Data[1] == 0 && tcpFrame.Data[2] == 0 && tcpFrame.Data[3] == 0)
                                    {
                                        AnglCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                        myDelegateWithoutParameter = delegate
                                        {
                                            InitTools();
                                            MessageBox.Show("角度校准成功！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate
                                        {
                                            InitTools();
                                            MessageBox.Show("角度校准失败！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                }
                                tcpFrame.Initialize();
                            }
                            else
                            {
                                if (recvlen <= 0)
                                {
                                    iTimesToBreak++;
                                    tcpFrame.Initialize();
                                    AngleCalibrate();
                                }
                                continue;
                            }
                            break;
                        #endregion
                        #region 未知设备通信时设备软件版本读取
                        case 11:
                            // Gives up after more than 10 passes with no send in between; with
                            // waits of up to 100 ms per pass, that is roughly a second. It drops
                            // pending bytes in both port buffers, returns to mode 2 with iVersion
                            // = 0, and reports that the link works but the version query failed.
                            if (iSendCount > 10)
                            {
                                serialPort1.DiscardOutBuffer();
                                serialPort1.DiscardInBuffer();
                                
                                iCommunictionMode = 2;
                                iTimesToBreak = 0;
                                
                                iVersion = 0;
                                myDelegateWithoutParameter = delegate
                                {
                                    InitTools();
                                    MessageBox.Show("连接已建立，但设备软件版本查询失败！");
                                };
                                this.Invoke(myDelegateWithoutParameter);
                            }
                            else
                            {
                            // Waits for at least 8 bytes, then reads the waiting bytes into the
                            // start of the buffer. These bytes are not passed to
                            // SerialPortTcpDataHandle.
                            while (recvlen < 8 && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                recvlen = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, recvlen);
                            }
                            break;
                        #endregion
                        #region 未知协议阶段角度分辨率修改
                        case 12://角度分辨率改变
                            // Same give-up rule as mode 11, after more than 10 passes without a
                            // send. The message here reports that the angle resolution change
                            // failed.
                            if (iSendCount > 10)
                            {
                                serialPort1.DiscardOutBuffer();
                                serialPort1.DiscardInBuffer();
                                
                                iCommunictionMode = 2;
                                iTimesToBreak = 0;                                
                                myDelegateWithoutParameter = delegate
                                {
                                    InitTools();
                                    MessageBox.Show("修改角度分辨率失败！");
                                };
                                this.Invoke(myDelegateWithoutParameter);
                            }
                            else
                            {
                                // Waits for the size set by the last sender, then reads the
                                // waiting bytes at offset 0 without parsing them, as mode 11 does.
                                while (recvlen < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    recvlen = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, recvlen);
                            }
                            break;
                        #endregion
                        default:
                            break;
                    }
                    if (bBreak)
                    {
                        break;
                    }
                    // More than 5 counted timeouts ends the thread: the counters are cleared,
                    // RadarSerialPortName is emptied and the port is closed. The mode then decides
                    // the outcome. Modes 1, 10 and 11 report a failed connection, and modes 6, 7
                    // and 8 only set bOverTime. Any other mode returns to 0, clears bCommunicating
                    // and reports a communication error.
                    if (iTimesToBreak > 5)
                    {
                        bBreak = true;
                        iSendCount = 0;//发送包数赋0
                        iTimesToBreak = 0;
                        if (RadarSerialPortName != "")
                        {
                            RadarSerialPortName = "";
                        }
                        if (serialPort1.IsOpen)
                            serialPort1.Close();
                        if (iCommunictionMode == 1 || iCommunictionMode == 10 || iCommunictionMode == 11)
                        {
                            // In this branch mode 0 is set inside the delegate on the UI thread.
                            // The last branch sets it on this thread.
                            myDelegateWithoutParameter = delegate
                            {
                                iCommunictionMode = 0;

                                MessageBox.Show(this, "设备连接失败！");
                            };
                            this.Invoke(myDelegateWithoutParameter);
                        }

                        else if (iCommunictionMode == 6 || iCommunictionMode == 7 || iCommunictionMode == 8)//如果是设置通信参数时则发送超时
                        {
                            bOverTime = true;
                        }
                        else
                        {                           
                            iCommunictionMode = 0;

                            bCommunicating = false;
                            myDelegateWithoutParameter = delegate
                            {
                                InitTools();
                                MessageBox.Show("通信异常！");
                            };
                            this.Invoke(myDelegateWithoutParameter);
                        }
                    }
                }
                
            }
            catch (ThreadAbortException)
            {
                // On a thread abort, only the stored port name is cleared.
                if (RadarSerialPortName != "")
                {
                    RadarSerialPortName = "";
                }
            }
            catch (Exception ex)
            {
                // On any other exception, the stored port name is cleared and the port is closed,
                // and the loop is not entered again.
                if (RadarSerialPortName != "")
                    {
                        RadarSerialPortName = "";
                    }
                serialPort1.Close();
                 myDelegateWithoutParameter = delegate
                 {
                     MessageBox.Show(ex.Message);
                 };
            }
        }
        /// <summary>
        /// 处理和解析串口已经接到的数据
        /// </summary>
        /// <param name="bDatasHaveRead">已经读到的数据指针</param>
        /// <param name="Count">已经读到的数据数量</param>
        /// <param name="tcpFrame">准备处理的Tcp指针</param>
        void SerialPortTcpDataHandle(byte[] bDatasHaveRead, ref int Count, TcpFrameStruct tcpFrame)
        {
            // Fills tcpFrame byte by byte from bDatasHaveRead[0..Count). The order is the 4-byte
            // header FA 5A A5 AA, a 2-byte length, a 2-byte checksum, a command byte, a
            // sub-command byte, then DataLenth data bytes. Progress fields live in tcpFrame, so a
            // frame split across calls resumes where it stopped. It returns after one complete
            // frame (RecvAll true) or when input runs out. Unconsumed bytes are moved to the
            // front, and Count is set to how many remain.
            try
            {
                int iCountHandled = 0;
                iCountHandled = 0;
                // iCountHandled is the read position within this call's input. Each branch moves
                // it forward by the bytes it consumed.
                while (iCountHandled < Count)
                {
                    if (tcpFrame.CurHeaderIndex != 3)//如果帧头还没有处理完
                    {
                        // A header is matched only when all four of its bytes are present. Each
                        // non-matching byte is skipped one at a time, so noise before a frame is
                        // dropped.
                        if (iCountHandled + 3 < Count &&
                            bDatasHaveRead[iCountHandled] == 0xFA &&
                            bDatasHaveRead[iCountHandled + 1] == 0x5A &&
                            bDatasHaveRead[iCountHandled + 2] == 0xA5 &&
                            bDatasHaveRead[iCountHandled + 3] == 0xAA)
                        {
                            tcpFrame.CurHeaderIndex = 3;
                            iCountHandled += 4;
                        }
                        else
                        {
                            // Fewer than four bytes remain, so the scan stops and keeps them as
                            // the possible start of a header. For example, with Count = 6 and no
                            // header at indexes 0–2, the scan stops at index 3 and bytes 3–5
                            // become the new start of the buffer.
                            if (iCountHandled + 3 >= Count)
                            {
                                break;
                            }
                            else
                            {
                                iCountHandled += 1;
                            }
                        }
                    }
                    else//如果帧头处理完，则处理长度双字节
                    {
                        if (tcpFrame.CurLenthIndex < 2)
                        {
                            // The two length bytes may arrive in separate calls. CurLenthIndex
                            // counts how many of them are stored so far.
                            tcpFrame.FrameLenth[tcpFrame.CurLenthIndex] = bDatasHaveRead[iCountHandled];
                            tcpFrame.CurLenthIndex += 1;
                            iCountHandled += 1;
                            if (tcpFrame.CurLenthIndex == 2)
                            {
                                // The length field covers the 2 checksum bytes, the command and
                                // the sub-command as well as the data, so 4 is subtracted. For
                                // example, length bytes 0x14 0x00 give 20 − 4 = 16 data bytes, as
                                // in the 26-byte network-settings frame.
                                tcpFrame.DataLenth = tcpFrame.FrameLenth[0] + tcpFrame.FrameLenth[1] * 256 - 4;
                                // The data array is replaced only when it is missing or too small.
                                // A larger array from an earlier frame is reused, so Data.Length
                                // may exceed DataLenth, and readers use fixed indexes within the
                                // expected size.
                                if ((tcpFrame.Data == null && tcpFrame.DataLenth > 0) 
                                     ||(tcpFrame.Data!=null&&tcpFrame.Data.Length<tcpFrame.DataLenth))
                                {
                                    tcpFrame.Data = new byte[tcpFrame.DataLenth];
                                }
                            }
                        }
                        else
                        {
                            if (tcpFrame.CurSumIndex < 2)
                            {
                                // The checksum bytes are stored in FrameCheckSum in the order they
                                // arrive, low byte first as the senders write them.
                                tcpFrame.FrameCheckSum[tcpFrame.CurSumIndex] = bDatasHaveRead[iCountHandled];
                                tcpFrame.CurSumIndex += 1;
                                iCountHandled += 1;
                            }
                            else
                            {
                                if (tcpFrame.HaveFindCmd == false)
                                {
                                    tcpFrame.CmdType = bDatasHaveRead[iCountHandled];
                                    tcpFrame.HaveFindCmd = true;
                                    iCountHandled += 1;
                                }
                                else
                                {
                                    if (tcpFrame.HaveFindSubCmd == false)
                                    {
                                        tcpFrame.SubCmdType = bDatasHaveRead[iCountHandled];
                                        tcpFrame.HaveFindSubCmd = true;
                                        iCountHandled += 1;
                                        // A frame with no data is complete right after its
                                        // sub-command byte.
                                        if (tcpFrame.DataLenth == 0)
                                        {
                                            tcpFrame.RecvAll = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (tcpFrame.CurDataIndex < tcpFrame.DataLenth)
                                        {
                                            // If the rest of the data is in this input, only that
                                            // much is copied, the frame is marked complete and the
                                            // loop stops, so bytes of a following frame stay
                                            // unconsumed. Otherwise everything left is copied and
                                            // the parser waits for the next call. For example,
                                            // with DataLenth 16 and 10 bytes available, 10 are
                                            // copied. A next call with 8 bytes copies the last 6
                                            // and leaves 2.
                                            if (tcpFrame.DataLenth - tcpFrame.CurDataIndex <= (Count - iCountHandled))
                                            {
                                                Array.Copy(bDatasHaveRead, iCountHandled, tcpFrame.Data,
                                                 tcpFrame.CurDataIndex, tcpFrame.DataLenth - tcpFrame.CurDataIndex);
                                                iCountHandled = iCountHandled + tcpFrame.DataLenth -
                                                                tcpFrame.CurDataIndex;
                                                tcpFrame.CurDataIndex = tcpFrame.DataLenth;
                                                tcpFrame.RecvAll = true;
                                                break;
                                            }
                                            else
                                            {
                                                Array.Copy(bDatasHaveRead, iCountHandled, tcpFrame.Data,
                                                    tcpFrame.CurDataIndex, Count - iCountHandled);
                                                tcpFrame.CurDataIndex += Count - iCountHandled;
                                                iCountHandled = Count;
                                            }
                                        }
                                        else
                                        {
                                            tcpFrame.RecvAll = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Moves the unconsumed tail to the start of the buffer, so the caller's next read
                // appends after it. For example, with Count = 30 and a 26-byte frame consumed from
                // index 0, bytes 26–29 move to 0–3 and Count becomes 4.
                if (iCountHandled < Count)
                {
                    Array.Copy(bDatasHaveRead, iCountHandled, bDatasHaveRead, 0, Count - iCountHandled);
                }
                Count = Count - iCountHandled;
            }
            catch
            {
            }
        }
         /// <summary>
         /// 发送网络参数修改命令
         /// </summary>
        private void ModifyNetworkSettings()
        {
            // Builds and sends the 26-byte network-settings write (command 0x03, sub-command 0x02)
            // from CurrentIP, CurrentSubNet, DefaultNetGate, UdpPort and TcpPort. Its bytes are
            // the same as those built by WriteNetworkSettings. Mode 4 of the receive thread calls
            // it to resend.
            try
            {
                // Setting iSendCount and iCount to 0 restarts the thread's pass and wait counts
                // for this request. iTimesToBreak is kept.
                iSendCount = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 20
                bsnd[4] = 20;
                // Bytes 4–5 give the length of the rest of the frame, low byte first: 2 checksum
                // bytes, command, sub-command and 16 data bytes make 20. With the 4 header bytes
                // and 2 length bytes, that is 26 bytes in all. The checksum at 6–7 is filled last,
                // after the bytes it covers are set.
                bsnd[5] = 0x00;
                bsnd[8] = 0x03;
                bsnd[9] = 0x02;
                //Ip
                for (int i = 10; i < 14; i++)
                {
                    // Bytes 10–21 copy four bytes each from the address arrays, in the same order
                    // mode 3 reads them from a reply.
                    bsnd[i] = CurrentIP[i - 10];
                }
                //子网MASK
                for (int i = 14; i < 18; i++)
                {
                    bsnd[i] = CurrentSubNet[i - 14];
                }
                //默认网关
                for (int i = 18; i < 22; i++)
                {
                    bsnd[i] = DefaultNetGate[i - 18];
                }
                //UDP端口
                bsnd[22] = (byte)UdpPort;
                // The byte cast keeps the low 8 bits and the shift gives the high byte. For
                // example, 8080 = 0x1F90 is sent as 0x90, 0x1F, which matches how mode 3 decodes a
                // port.
                bsnd[23] = (byte)(UdpPort >> 8);
                //TCP端口
                bsnd[24] = (byte)TcpPort;
                bsnd[25] = (byte)(TcpPort >> 8);
                //和校验
                ushort usSum = 0;
                // The checksum is the 16-bit sum of every byte from the command byte (index 8) to
                // the end of the frame, stored low byte first at 6–7. ushort addition wraps at
                // 65536, but 18 bytes of at most 255 each stay below 4590.
                for (int i = 8; i < 26; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                //设置变量
                iReceiveBytesCount = 26;
                // iReceiveBytesCount is the reply size the thread's wait loop waits for, here 26
                // bytes.
                iSendBytesCount = 26;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    // ReceivedBytesThreshold only sets when the SerialPort DataReceived event
                    // fires. The two discards drop bytes still pending in the port buffers before
                    // the request goes out.
                    serialPort1.ReceivedBytesThreshold = 26;//设置消息接收阈值为26
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 26);//发送消息
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 26, SocketFlags.None);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 发送读取网络参数命令
        /// </summary>
        public void ReadNetworkSettings()
        {
            try
            {
                // Resets iSendCount and iCount only. iTimesToBreak keeps counting across the
                // resends made by mode 3.
                iSendCount = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 4
                bsnd[4] = 4;
                bsnd[5] = 0x00;
                bsnd[8] = 0x03;
                bsnd[9] = 0x01;



                //和校验
                ushort usSum = 0;
                // The checksum covers only the command and sub-command: 0x03 + 0x01 = 4, so bytes
                // 6–7 are 0x04 0x00.
                for (int i = 8; i < 10; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                //设置变量
                iReceiveBytesCount = 26;
                // The expected 26-byte reply is 10 frame bytes plus the 16 settings bytes that
                // mode 3 decodes.
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 26;//设置消息接收阈值为26
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);//发送消息
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 发送心跳报文
        /// </summary>
        private void HeartBeatKeep()
        {
            // Sends a 10-byte keep-alive frame (0x0B/0x01) with no data and a 10-byte expected
            // reply. Clearing all three counters means each heartbeat also restarts the thread's
            // timeout count.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 4
                bsnd[4] = 4;
                bsnd[5] = 0x00;
                bsnd[8] = 0x0B;
                bsnd[9] = 0x01;
                //和校验
                ushort usSum = 0;
                // The checksum is 0x0B + 0x01 = 0x0C, so bytes 6–7 become 0x0C 0x00.
                for (int i = 8; i < 10; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                iReceiveBytesCount = 10;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 10;//设置消息接收阈值为10
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);//发送消息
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
        /// 重启设备
        /// </summary>
        public void Reboot()
        {
            // Sends the 26-byte reboot frame (0x0C/0x01). Its 16 data bytes are fixed groups of
            // four 0xAA and four 0x55, in that alternating order, and do not depend on any field.
            // It is called from mode 5's resend and from the reboot prompt in mode 4.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 20
                bsnd[4] = 20;
                bsnd[5] = 0x00;
                bsnd[8] = 0x0c;
                bsnd[9] = 0x01;
                for (int i = 10; i < 14; i++)
                {
                    bsnd[i] = 0xaa;
                }
                for (int i = 14; i < 18; i++)
                {
                    bsnd[i] = 0x55;
                }
                for (int i = 18; i < 22; i++)
                {
                    bsnd[i] = 0xaa;
                }
                for (int i = 22; i < 26; i++)
                {
                    bsnd[i] = 0x55;
                }

                //和校验
                ushort usSum = 0;
                // The checksum is 0x0C + 0x01 + 8 × 0xAA + 8 × 0x55 = 13 + 1360 + 680 = 2053 =
                // 0x0805, so byte 6 is 0x05 and byte 7 is 0x08.
                for (int i = 8; i < 26; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                iReceiveBytesCount = 26;
                iSendBytesCount = 26;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 26;//设置消息接收阈值为26
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 26);//发送消息
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 26, SocketFlags.None);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 发送读取设备参数命令
        /// </summary>
        private void ReadCalibratePars()
        {
            // Sends the 10-byte read-calibration request (0x04/0x02). Mode 6 of the thread handles
            // the reply and takes the distance and angle values from data bytes 4–11.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 4
                bsnd[4] = 4;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x02;
                //和校验
                ushort usSum = 0;
                // The checksum is 0x04 + 0x02 = 6, so bytes 6–7 are 0x06 0x00.
                for (int i = 8; i < 10; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                // The 22-byte reply is 10 frame bytes plus 12 data bytes, enough for mode 6 to
                // read up to Data[11].
                iReceiveBytesCount = 22;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 10;//设置消息接收阈值为10
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);//发送消息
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
        /// 发送写入设备参数命令
        /// </summary>
        private void WriteCalibratePars()
        {
            // Sends the 22-byte write-calibration frame (0x04/0x01). A length of 16 means 12 data
            // bytes: first 0xAA 0x00 0x00 0x00, then DistCalibratePars and AnglCalibratePars as
            // 32-bit values, low byte first. That is the same position layout mode 6 reads from a
            // reply.
            try
            {               
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                bsnd[4] = 16;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x01;
                bsnd[10] = 0xaa;
                bsnd[11] = 0x00;
                bsnd[12] = 0x00;
                bsnd[13] = 0x00;
                // Each shift by 8, 16 or 24 followed by the byte cast picks one byte of the int.
                // For example, DistCalibratePars = 10000 gives bytes 14–17 = 0x10 0x27 0x00 0x00.
                bsnd[14] = (byte)(DistCalibratePars);
                bsnd[15] = (byte)(DistCalibratePars >> 8);
                bsnd[16] = (byte)(DistCalibratePars >> 16);
                bsnd[17] = (byte)(DistCalibratePars >> 24);
                bsnd[18] = (byte)(AnglCalibratePars);
                bsnd[19] = (byte)(AnglCalibratePars >> 8);
                bsnd[20] = (byte)(AnglCalibratePars >> 16);
                bsnd[21] = (byte)(AnglCalibratePars >> 24);
                //和校验
                ushort usSum = 0;
                // The sum runs over indexes 8–21, from the command byte to the last angle byte.
                for (int i = 8; i < 22; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                iReceiveBytesCount = 22;
                iSendBytesCount = 22;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 10;//设置消息接收阈值为10
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 22);//发送消息
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 22, SocketFlags.None);
                }
            }
            catch (Exception)
            {
                
            }
        }
       /// <summary>
        /// 发送修改网络参数命令
       /// </summary>
        public void WriteNetworkSettings()
        {
            // Builds the same 26-byte network-settings write as ModifyNetworkSettings, byte for
            // byte, with the same checksum rule. Like that method, it clears iSendCount and iCount
            // but not iTimesToBreak.
            try
            {
                iSendCount = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 20
                bsnd[4] = 20;
                bsnd[5] = 0x00;
                bsnd[8] = 0x03;
                bsnd[9] = 0x02;
                //IP
                for (int i = 10; i < 14; i++)
                {
                    bsnd[i] = CurrentIP[i - 10];
                }
                //子网MASK
                for (int i = 14; i < 18; i++)
                {
                    bsnd[i] = CurrentSubNet[i - 14];
                }
                //默认网关
                for (int i = 18; i < 22; i++)
                {
                    bsnd[i] = DefaultNetGate[i - 18];
                }
                //UDP端口
                bsnd[22] = (byte)UdpPort;
                bsnd[23] = (byte)(UdpPort >> 8);
                //TCP端口
                bsnd[24] = (byte)TcpPort;
                bsnd[25] = (byte)(TcpPort >> 8);
            
                //和校验
                ushort usSum = 0;
                for (int i = 8; i < 26; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                //设置变量
                iReceiveBytesCount = 26;
                iSendBytesCount = 26;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 26;//设置消息接收阈值为26
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 26);//发送消息
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 26, SocketFlags.None);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 发送恢复设备默认参数命令
        /// </summary>
        private void RecoveryDefaultPars()
        {
            // Sends the 10-byte restore-defaults request (0x04/0x03). Mode 8 of the thread handles
            // the reply.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
               
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 4
                bsnd[4] = 4;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x03;

                //和校验
                ushort usSum = 0;
                // The checksum is 0x04 + 0x03 = 7, so bytes 6–7 are 0x07 0x00.
                for (int i = 8; i < 10; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                // A 10-byte reply is the frame with no data, just the command and sub-command echo
                // that mode 8 checks.
                iReceiveBytesCount = 10;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 10;//设置消息接收阈值为10
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);//发送消息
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
        /// 发送距离矫正命令
        /// </summary>
        private void DistanceCalibrate()
        {
            // Sends the 10-byte distance-calibration request (0x04/0x04). The expected 18-byte
            // reply is 10 frame bytes plus 8 data bytes: a 4-byte result, all zero on success,
            // then the new distance value, which mode 9 reads.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 4
                bsnd[4] = 4;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x04;

                //和校验
                ushort usSum = 0;
                // The checksum is 0x04 + 0x04 = 8, so bytes 6–7 are 0x08 0x00.
                for (int i = 8; i < 10; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                //设置变量
                iReceiveBytesCount = 18;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 18;//设置消息接收阈值为18
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);//发送消息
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
        /// 发送角度矫正命令
        /// </summary>
        private void AngleCalibrate()
        {
            // Same request as distance calibration but with sub-command 0x05. Mode 10 reads the
            // 18-byte reply and updates AnglCalibratePars on success.
            try
            {
            
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                //包头
                bsnd[0] = 0xfa;
                bsnd[1] = 0x5a;
                bsnd[2] = 0xa5;
                bsnd[3] = 0xaa;
                //包长度 4
                bsnd[4] = 4;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x05;
                //和校验
                ushort usSum = 0;
                // The checksum is 0x04 + 0x05 = 9, so bytes 6–7 are 0x09 0x00.
                for (int i = 8; i < 10; i++)
                {
                    usSum += bsnd[i];
                }
                bsnd[6] = (byte)usSum;
                bsnd[7] = (byte)(usSum >> 8);
                iReceiveBytesCount = 18;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)//说明是串口通信
                {
                    serialPort1.ReceivedBytesThreshold = 18;//设置消息接收阈值为18
                    serialPort1.DiscardInBuffer();//清空串口接收缓存
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);//发送消息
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
    }
}
