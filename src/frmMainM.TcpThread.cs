/*
 * Runs the TCP side of a request and reply exchange with a networked device as a state machine
 * driven by the shared field iCommunictionMode. Each pass of the loop reads socket bytes for the
 * current mode and hands them to SerialPortTcpDataHandle, which builds a frame in tcpFrame. Once a
 * whole frame is in, a matching command pair has its values stored, usually drops the mode to the
 * idle value 2, and runs InitTools and a message box on the form thread through Invoke. Any other
 * frame makes the case call its request method again. The loop ends on a disconnect or reboot
 * reply, a zero-byte read, a model mismatch, or when iTimesToBreak passes 5, and every exit resets
 * the mode to 0.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Management;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.Net;//TCP协议
using System.Net.Sockets;//TCP协议
using System.Threading;//TCP协议

namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        /// <summary>
        /// UI steps go through this.Invoke, which runs the delegate on the form thread and blocks
        /// this thread until it returns. Values that a delegate sets, such as the mode or bBreak,
        /// are therefore already in place when the loop goes on.
        /// </summary>
        private void ReceiveAndSendThreadTcp()
        {
            // The try covers both the connection and the whole loop, so a failed Connect ends up
            // in the same general catch as an error during the exchange.
            try
            {
                // Ends the loop. It is also set inside delegates, which capture this local by
                // reference, so a change made on the form thread is seen here once Invoke returns.
                bool bBreak = false;
                // Receive buffer. TcpRecvLen counts the bytes held in it, and each Receive appends
                // at that offset into the space left. For example, with 120 bytes buffered the
                // next read may write at most 29880.
                byte[] TcpData = new byte[30000];
                int TcpRecvLen = 0;
                // Starts at -1 so the zero-byte check at the top of the loop cannot fire before
                // the first read. After a read it holds the count that Receive returned, and 0
                // means the peer closed the connection.
                int tempLen = -1;
                // Clears any partly built frame left from earlier use before the first read.
                tcpFrame.Initialize();
                // The dotted address joins CurrentIP[0] to CurrentIP[3] in that order. The port is
                // the constant 1002, not the TcpPort value that case 3 decodes.
                tcpClient.Connect(CurrentIP[0].ToString() + "." + CurrentIP[1].ToString() + "." + CurrentIP[2].ToString() + "." + CurrentIP[3].ToString(), 1002);
                // All reads below go through this raw socket, so the receive timeout set next
                // applies to each of them.
                TcpSocket = tcpClient.Client;
                // With a 1000 ms timeout, a Receive that gets no data within a second throws a
                // SocketException. That lands in the general catch, which closes the client and
                // ends the thread.
                TcpSocket.ReceiveTimeout = 1000;
                // Mode 1 is set before CommunicationEstablished is called, so the first pass
                // already reads in the handshake case.
                iCommunictionMode = 1;
                CommunicationEstablished();
                // Filled in case 15 and read by the delegates there. Because Invoke waits, each
                // delegate sees the text that was assigned just before it.
                string DisplayInfo = "";
                // Each pass handles at most one Receive for the current mode and then, unless it
                // skipped ahead with continue, checks the exit conditions at the bottom.
                while (!bBreak)
                {
                    // tempLen is 0 only after a Receive returned no bytes, which is the graceful
                    // close from the peer. The loop stops and the close-down after it runs.
                    if (tempLen == 0) break;
                    // Counts passes. It is cleared only in mode 2 and in the give-up branch at the
                    // bottom.
                    iSendCount++;
                    // Modes 0, 7, 23, 24 and any unlisted value do nothing inside the switch and
                    // fall through to the checks at the bottom. Mode 0 has no wait, so the loop
                    // passes through it repeatedly.
                    switch (iCommunictionMode)
                    {
                        case 0:
                            break;
                        case 1://握手命令
                            // Appends new bytes after those already buffered. For example, 40
                            // buffered plus 25 received leaves TcpRecvLen at 65 before parsing.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            // TcpRecvLen is passed by ref so the parser can change the buffered
                            // count. tcpFrame.RecvAll turns true once a whole frame has been
                            // assembled.
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            // An incomplete frame goes to the next pass through continue. That
                            // also skips the bBreak and iTimesToBreak checks at the bottom of the
                            // loop.
                            if (tcpFrame.RecvAll)
                            {
                                // Command 0, subcommand 1 is the handshake reply. The mode moves
                                // to 15 before ReadDeviceInfo is called, so its reply is read by
                                // case 15.
                                if (tcpFrame.CmdType == 0 && tcpFrame.SubCmdType == 1)
                                {
                                    iCommunictionMode = 15;
                                    ReadDeviceInfo();
                                }
                                else
                                {
                                    // Any other whole frame leads to another
                                    // CommunicationEstablished call while the mode stays 1.
                                    CommunicationEstablished();
                                }
                                // The frame is reset after every whole frame, matching or not, so
                                // the next one is built from scratch.
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        // Idle state. The counters are cleared and the thread sleeps a second. It
                        // stays here until iCommunictionMode is changed from outside this case.
                        case 2:
                            iSendCount = 0;
                            iTimesToBreak = 0;
                            iCount = 0;
                            Thread.Sleep(1000);
                            break;
                        case 3://第三界面读取IP命令
                            // Same receive, append and parse steps as case 1. This case waits for
                            // the network settings reply, command 0x03 with subcommand 0x01.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == (char)0x03 && tcpFrame.SubCmdType == 0x01)
                                {
                                    // Reply layout: Data[0..3] is the address, Data[4..7] the
                                    // subnet mask and Data[8..11] the gateway. Each is copied byte
                                    // for byte into the existing four-byte arrays.
                                    Array.Copy(tcpFrame.Data, 0, CurrentIP, 0, 4);
                                    Array.Copy(tcpFrame.Data, 4, CurrentSubNet, 0, 4);
                                    Array.Copy(tcpFrame.Data, 8, DefaultNetGate, 0, 4);
                                    // Both ports are two bytes, low byte first. For example,
                                    // Data[12] = 0x88 and Data[13] = 0x13 give 136 + 19 * 256 =
                                    // 5000. The result is stored as a 16-bit char.
                                    UdpPort = (char)(tcpFrame.Data[12] + tcpFrame.Data[13] * 256);
                                    TcpPort = (char)(tcpFrame.Data[14] + tcpFrame.Data[15] * 256);
                                    // The mode drops to 2 before the UI is told, so the thread
                                    // idles once Invoke returns.
                                    iCommunictionMode = 2;
                                    // myDelegateWithoutParameter is a shared field that is
                                    // reassigned before each Invoke and invoked straight after, so
                                    // each assignment is run exactly once.
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("获取网络设置成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so ReadNetworkSettings is called
                                    // again and the thread keeps waiting in mode 3.
                                    ReadNetworkSettings();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 4://修改IP命令
                            // Waits for the settings-change reply, command 0x03 with subcommand
                            // 0x02.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == (char)0x03 && tcpFrame.SubCmdType == 0x02)
                                {
                                    // The next mode is chosen inside the delegate from the user's
                                    // answer. Yes moves to 5 and calls Reboot, so case 5 waits for
                                    // the reboot reply. No returns to idle. Because Invoke blocks,
                                    // the new mode is in place before the next pass.
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        if (DialogResult.Yes == MessageBox.Show("网络设置成功,是否重启设备？", "连接成功", MessageBoxButtons.YesNo))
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
                                else
                                {
                                    // The frame did not match, so ModifyNetworkSettings is called
                                    // again and the thread stays in mode 4.
                                    ModifyNetworkSettings();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 5://重启命令
                            // Waits for the reboot acknowledgement, command 0x0C with subcommand
                            // 0x01.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == (char)0x0c && tcpFrame.SubCmdType == 0x01)
                                {
                                    // The client is closed and bBreak is set on this thread. The
                                    // delegate then sets mode 0, and the loop ends at the bBreak
                                    // check. The close-down after the loop runs next.
                                    tcpClient.Close();
                                    bBreak = true;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        iCommunictionMode = 0;
                                        InitTools();
                                        MessageBox.Show("设备已重启，连接断开！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // Any other frame calls Reboot again.
                                    Reboot();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 6://读取校准参数
                            // Waits for the calibration-value reply, command 0x04 with subcommand
                            // 0x02. Data[0..3] of that reply is not read.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x02)
                                {
                                    // Both values are little-endian 32-bit integers: distance in
                                    // Data[4..7] and angle in Data[8..11]. For example, bytes
                                    // 0x10, 0x27, 0x00, 0x00 give 0x2710 = 10000. A top byte of
                                    // 0x80 or more gives a negative int.
                                    DistCalibratePars = (int)(tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24));
                                    AnglCalibratePars = (int)(tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24));
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("读取校准参数成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    ReadCalibratePars();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        // Mode 7 has no receive step. It only reaches the checks at the bottom of
                        // the loop.
                        case 7://手动设置校准参数
                            break;
                        case 8://恢复默认参数
                            // Waits for command 0x04 with subcommand 0x03. The reply carries no
                            // data that is read, so the command pair alone counts as success.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x03)
                                {
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("恢复默认参数成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so RecoveryDefaultPars is called
                                    // again.
                                    RecoveryDefaultPars();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 9://距离校准
                            // Waits for command 0x04 with subcommand 0x04. The first four data
                            // bytes carry the result and the next four the new value.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x04)
                                {
                                    iCommunictionMode = 2;
                                    // All four of Data[0..3] being zero counts as success, and
                                    // only then is the new distance value taken from Data[4..7].
                                    // Any non-zero byte leaves DistCalibratePars unchanged and
                                    // selects the failure message. Mode 2 is set in both outcomes.
                                    if (tcpFrame.Data[0] == 0 && tcpFrame.Data[1] == 0 && tcpFrame.Data[2] == 0 && tcpFrame.Data[3] == 0)
                                    {
                                        DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("距离校准成功！");
                                        };
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("距离校准失败！");
                                        };
                                    }
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so DistanceCalibrate is called
                                    // again.
                                    DistanceCalibrate();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 10://角度校准
                            // Same layout and zero-means-success rule as case 9. This case expects
                            // subcommand 0x05 and updates AnglCalibratePars.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x05)
                                {
                                    iCommunictionMode = 2;
                                    if (tcpFrame.Data[0] == 0 && tcpFrame.Data[1] == 0 && tcpFrame.Data[2] == 0 && tcpFrame.Data[3] == 0)
                                    {
                                        AnglCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("角度校准成功！");
                                        };
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("角度校准失败！");
                                        };
                                    }
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so AngleCalibrate is called again.
                                    AngleCalibrate();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 11://距离微调
                            // Waits for command 0x04 with subcommand 0x07. Case 12 expects 0x06
                            // for the angle counterpart.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x07)
                                {
                                    Int32 j = 0;
                                    Int32 temp = 0;
                                    // The reply gives a direction in Data[0..3] and a step count
                                    // in Data[4..7]. Success needs both to equal DistanceDirection
                                    // and DistanceSteps, for example 1 and 20 against 1 and 20.
                                    // Only then is Data[8..11] taken as the new distance value.
                                    j = (Int32)(tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24));
                                    temp = (Int32)(tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24));
                                    iCommunictionMode = 2;
                                    if (j == DistanceDirection && temp == DistanceSteps)
                                    {
                                        DistCalibratePars = tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24);
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("距离微调校准成功！");
                                        };
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("距离微调校准失败！");
                                        };
                                    }
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so DistanceSmallChange is called
                                    // again.
                                    DistanceSmallChange();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 12://角度微调
                            // Same layout as case 11, but checked against AngleDirection and
                            // AngleSteps with subcommand 0x06, and the result is stored in
                            // AnglCalibratePars.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x04 && tcpFrame.SubCmdType == 0x06)
                                {
                                    Int32 j = 0;
                                    Int32 temp = 0;
                                    j = (Int32)(tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24));
                                    temp = (Int32)(tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24));
                                    iCommunictionMode = 2;
                                    if (j == AngleDirection && temp == AngleSteps)
                                    {
                                        AnglCalibratePars = tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24);
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("角度微调校准成功！");
                                        };
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("角度微调校准失败！");
                                        };
                                    }
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so AngleSmallChange is called
                                    // again.
                                    AngleSmallChange();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 13://读eeprom
                            // Waits for command 0x02 with subcommand 0x01. The reply header holds
                            // an address and a length, and the data bytes follow from Data[8].
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x02 && tcpFrame.SubCmdType == 0x01)
                                {
                                    int addr = (int)(tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24));
                                    int lenth = (int)(tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24));
                                    iCommunictionMode = 2;
                                    // Both header values must equal EepromAddress and
                                    // EepromDataLenth, so a reply for a different block or size
                                    // gives the failure message.
                                    if (addr == EepromAddress && lenth == EepromDataLenth)
                                    {
                                        string temp = "";
                                        for (int i = 0; i < EepromDataLenth; i++)
                                        {
                                            // Each byte becomes two upper-case hex digits followed
                                            // by a space. For example, 0x0A and 0xFF give "0A FF
                                            // ". The string is captured by the delegate and shown
                                            // after the success text.
                                            temp += tcpFrame.Data[8 + i].ToString("X2") + " ";
                                        }
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("读取数据成功！\n" + temp);
                                        };

                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("读取数据失败！");
                                        };
                                    }

                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    ReadEepromData();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 14://写eeprom
                            // Waits for command 0x02 with subcommand 0x02. The reply has the same
                            // address, length and data layout as the read reply.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x02 && tcpFrame.SubCmdType == 0x02)
                                {
                                    int addr = (int)(tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24));
                                    int lenth = (int)(tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24));
                                    iCommunictionMode = 2;
                                    if (addr == EepromAddress && lenth == EepromDataLenth)
                                    {
                                        bool compareok = true;
                                        for (int i = 0; i < EepromDataLenth; i++)
                                        {
                                            // Every byte is compared with EepromDatas with no
                                            // early exit, and one difference makes compareok
                                            // false. A mismatched address or length gives the same
                                            // failure message without comparing any bytes.
                                            if (tcpFrame.Data[8 + i] != EepromDatas[i])
                                            {
                                                compareok = false;
                                            }
                                        }
                                        if (compareok == true)
                                        {
                                            myDelegateWithoutParameter = delegate ()
                                            {
                                                InitTools();
                                                MessageBox.Show("写入数据成功！");
                                            };
                                        }
                                        else
                                        {
                                            myDelegateWithoutParameter = delegate ()
                                            {
                                                InitTools();
                                                MessageBox.Show("写入数据失败！");
                                            };
                                        }
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("写入数据失败！");
                                        };
                                    }

                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    WriteEepromData();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 15://读设备信息
                            // Waits for the device information reply, command 0x01 with subcommand
                            // 0x01.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x01 && tcpFrame.SubCmdType == 0x01)
                                {
                                    // The model string is Data[0..14], 15 bytes. The serial
                                    // number, MCU version and bottom FPGA version are split at
                                    // iInfoDevTypeBit, iInfoDaResBit and iInfoSampleCountBit,
                                    // running up to byte 80. Three 4-byte fields follow at 80, 84
                                    // and 88.
                                    ModelNumber = "";
                                    for (int i = 0; i < 15; i++)
                                    {
                                        // Each byte is cast straight to one char with no text
                                        // decoding, so padding bytes stay in the string and take
                                        // part in the comparisons below.
                                        ModelNumber += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    SN = "";
                                    for (int i = iInfoDevTypeBit; i < iInfoDaResBit; i++)
                                    {
                                        SN += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    MCUVersion = "";
                                    for (int i = iInfoDaResBit; i < iInfoSampleCountBit; i++)
                                    {
                                        MCUVersion += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    BottomFPGAVersion = "";
                                    for (int i = iInfoSampleCountBit; i < 80; i++)
                                    {
                                        BottomFPGAVersion += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    MeasureFPGAVersion = "";
                                    for (int i = 80; i < 84; i++)
                                    {
                                        MeasureFPGAVersion += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    DirtyVersion = "";
                                    for (int i = 84; i < 88; i++)
                                    {
                                        DirtyVersion += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    HardWareVersion = "";
                                    for (int i = 88; i < 92; i++)
                                    {
                                        HardWareVersion += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    // An exact match with the configured model goes straight on to
                                    // reading the device parameters in mode 17.
                                    if (ps.ModelNumber == ModelNumber)
                                    {
                                        iCommunictionMode = 17;
                                        ReadDevicePars();
                                    }
                                    else if (ModelNumber == "RALTAVEL-1227DE" || ModelNumber == "RALTAVEL-2027DE" || ModelNumber == "RALTAVEL-3027DE" || ModelNumber == "RALTAVEL-4027DE" || ModelNumber == "RALTAVEL-1236DE" || ModelNumber == "RALTAVEL-2036DE" || ModelNumber == "RALTAVEL-3036DE" || ModelNumber == "RALTAVEL-4036DE")
                                    {
                                        // The received model is one of the eight listed strings
                                        // but not the configured one, so the user is asked whether
                                        // to switch to it. The delegate reads DisplayInfo when it
                                        // runs, which is before this thread continues.
                                        DisplayInfo = "当前设备型号是：" + ps.ModelNumber + "，是否切换到" + ModelNumber + "？\n（匹配后将建新项目，当前编辑将清空！）";
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            if (DialogResult.Yes == MessageBox.Show(this, DisplayInfo, "设备类型匹配提示！", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                                            {
                                                // The new model's geometry sizes the point arrays;
                                                // the address connected to, its mask and gateway
                                                // are kept.
                                                SetModelGeometry(ModelNumber);
                                                // The arrays are cloned, not just referenced, so a
                                                // change made to the existing arrays during
                                                // InitialUserData cannot reach the saved copies that
                                                // are put back after it.
                                                byte[] ip = (byte[])CurrentIP.Clone(), mask = (byte[])CurrentSubNet.Clone(), gate = (byte[])DefaultNetGate.Clone();
                                                InitialUserData();
                                                CurrentIP = ip; CurrentSubNet = mask; DefaultNetGate = gate;
                                                // ps.ModelNumber is updated before
                                                // GetConfiguration(ps), so that call already sees
                                                // the new model.
                                                ps.ModelNumber = ModelNumber;
                                                GetConfiguration(ps);
                                                AllViewWindowsRefresh();
                                                // Registry key names are case-insensitive, so
                                                // "SoftWare" opens the usual Software key under the
                                                // current user. CreateSubKey opens the subkey if it
                                                // exists and creates it otherwise, and the chosen
                                                // model is then written there.
                                                RegistryKey RuleRegisterKey = Registry.CurrentUser.OpenSubKey("SoftWare", true);
                                                RegistryKey RegisterKey2 = RuleRegisterKey.CreateSubKey("RALTAVEL");//检查是否有KLM项，没有则自动创建      
                                                RegisterKey2.SetValue("ModelNumber", ps.ModelNumber, RegistryValueKind.String);//设置注册表参数
                                                // Mode 17 is set here on the form thread. Because
                                                // Invoke waits, the worker's next pass already reads
                                                // the parameter reply.
                                                iCommunictionMode = 17;
                                                ReadDevicePars();
                                            }
                                            else
                                            {
                                                // On No, mode 0 and ConnectionClose run on the form
                                                // thread. bBreak, captured by the delegate, ends the
                                                // loop once Invoke returns.
                                                iCommunictionMode = 0;
                                                ConnectionClose();
                                                MessageBox.Show("设备连接失败！");
                                                bBreak = true;
                                            }
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    else
                                    {
                                        // The model is neither the configured one nor in the list.
                                        // The attempt ends with mode 0 and bBreak, and the
                                        // close-down after the loop closes the client.
                                        iCommunictionMode = 0;
                                        DisplayInfo = "设备型号不匹配，建立连接失败！";
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            MessageBox.Show(DisplayInfo);
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                        bBreak = true;
                                    }
                                }
                                else
                                {
                                    // The frame did not match, so ReadDeviceInfo is called again.
                                    ReadDeviceInfo();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 16://读设备状态
                            // Waits for the status reply, command 0x05 with subcommand 0x01.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == (char)0x05 && tcpFrame.SubCmdType == 0x01)
                                {
                                    // Each of Data[0..4] is read as 0 for normal and anything else
                                    // for abnormal. The motor speed is the little-endian value in
                                    // Data[8..11]. Data[5..7] is not read.
                                    SystemStatus = (tcpFrame.Data[0] == 0) ? "系统正常" : "系统异常";
                                    MCUStatus = (tcpFrame.Data[1] == 0) ? "正常" : "异常";
                                    BottomFPGAStatus = (tcpFrame.Data[2] == 0) ? "正常" : "异常";
                                    MeasureStatus = (tcpFrame.Data[3] == 0) ? "正常" : "异常";
                                    DirtyStatus = (tcpFrame.Data[4] == 0) ? "正常" : "异常";
                                    CurMotorSpeed = (Int32)(tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24));
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    ReadDeviceStatus();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 17://读设备参数
                            // Waits for the parameter reply, command 0x07 with subcommand 0x01.
                            // This is where a connection ends up after case 15 or a model switch.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x07 && tcpFrame.SubCmdType == 0x01)
                                {
                                    // Data[0..3] is the motor speed. Data[4..7] is the angle
                                    // resolution in thousandths, so 250 becomes 0.25. The
                                    // resolution is also copied into Program.dAngleResolutionM for
                                    // the point count.
                                    ps.devicePars.MotorSpeed = (int)(tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24));
                                    ps.devicePars.AngleResolution = (int)(tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24)) / 1000.0;
                                    Program.dAngleResolutionM = ps.devicePars.AngleResolution;
                                    // The point count is (dEndAngle + dStartAngle) / resolution,
                                    // with one extra point for the four listed models. With a sum
                                    // of 270 and a resolution of 0.25 that is 1080, or 1081 for
                                    // those models. The int cast drops any fraction.
                                    if (ps.ModelNumber == "RALTAVEL-1227DE" || ps.ModelNumber == "RALTAVEL-2027DE" || ps.ModelNumber == "RALTAVEL-3027DE" || ps.ModelNumber == "RALTAVEL-4027DE")
                                    {
                                        Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM + 1);
                                    }
                                    else
                                    {
                                        Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM);
                                    }
                                    // The per-point buffers are replaced with new zeroed arrays
                                    // whose length is the new iPointCountM, so earlier scan data
                                    // is dropped.
                                    ptsScan = new PointF[Program.iPointCountM];
                                    ptsScanScreen = new PointF[Program.iPointCountM];
                                    iRecvScanData = new int[Program.iPointCountM];
                                    iRecvScanDataLast = new int[Program.iPointCountM];
                                    Intensity = new int[Program.iPointCountM];
                                    Intensity1 = new int[Program.iPointCountM];
                                    AvgIntensity = new int[Program.iPointCountM];
                                    iCommunictionMode = 2;
                                    // bConnectQuery picks the message and is cleared at once, so
                                    // only the first parameter reply after it was set shows the
                                    // connection message. Later reads show the plain success text.
                                    if (bConnectQuery)
                                    {
                                        bConnectQuery = false;
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("设备连接成功！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("读取设备参数成功！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                }
                                else
                                    ReadDevicePars();
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 18://写设备参数
                            // Waits for command 0x07 with subcommand 0x02, which gives back the
                            // speed and raw resolution the device now holds.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x07 && tcpFrame.SubCmdType == 0x02)
                                {
                                    // Success needs the speed to equal ps.devicePars.MotorSpeed
                                    // and the raw resolution to equal AngleResolution * 1000 cut
                                    // to int. For example, 0.5 compares against 500.
                                    int tempScanSpeed = (int)(tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24));
                                    int tempAngleResolution = (int)(tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24));
                                    iCommunictionMode = 2;
                                    if (tempScanSpeed == ps.devicePars.MotorSpeed && tempAngleResolution == (int)(ps.devicePars.AngleResolution * 1000))
                                    {
                                        // The delegate is built here but runs only at the Invoke
                                        // below, after the point count and arrays have been
                                        // rebuilt.
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("配置设备参数成功！");
                                        };
                                        // The point count is recomputed as in case 17. The arrays
                                        // rebuilt here are not the same set as in case 17, so a
                                        // per-point buffer added to one list needs checking
                                        // against the other.
                                        Program.dAngleResolutionM = ps.devicePars.AngleResolution;
                                        if (ps.ModelNumber == "RALTAVEL-1227DE" || ps.ModelNumber == "RALTAVEL-2027DE" || ps.ModelNumber == "RALTAVEL-3027DE" || ps.ModelNumber == "RALTAVEL-4027DE")
                                        {
                                            Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM + 1);
                                        }
                                        else
                                        {
                                            Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM);
                                        }
                                        ptsScan = new PointF[Program.iPointCountM];
                                        ptsScanScreen = new PointF[Program.iPointCountM];
                                        Intensity1 = new int[Program.iPointCountM];
                                        iRecvScanDataTotal = new int[Program.iPointCountM];
                                        iRecvScanDataAvg = new int[Program.iPointCountM];
                                        iRecvScanDataLast = new int[Program.iPointCountM];
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("配置设备参数失败！");
                                        };
                                    }
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so WriteDevicePars is called again.
                                    WriteDevicePars();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 19://读检污
                            // Waits for command 0x08 with subcommand 0x01.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x08 && tcpFrame.SubCmdType == 0x01)
                                {
                                    string temp = "";
                                    // Bytes from Data[0] up to iInfoDevTypeBit are appended as
                                    // decimal numbers with no separator. For example, 3 and 12
                                    // give "312".
                                    for (int i = 0; i < iInfoDevTypeBit; i++)
                                    {
                                        temp += tcpFrame.Data[i].ToString();
                                    }
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("读取检污成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so ReadDirty is called again.
                                    ReadDirty();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 20://校准检污
                            // Waits for command 0x08 with subcommand 0x02. It builds the same
                            // decimal string as case 19 before reporting success.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x08 && tcpFrame.SubCmdType == 0x02)
                                {
                                    string temp = "";
                                    for (int i = 0; i < iInfoDevTypeBit; i++)
                                    {
                                        temp += tcpFrame.Data[i].ToString();
                                    }
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("校准检污成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // The frame did not match, so CalibrateDirty is called again.
                                    CalibrateDirty();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 21://读取展宽滤波系数
                            // Waits for command 0x07 with subcommand 0x03.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x07 && tcpFrame.SubCmdType == 0x03)
                                {
                                    // The coefficient is only the single byte Data[0], so the
                                    // stored value is always in the range 0 to 255.
                                    ps.EchoData = (int)(tcpFrame.Data[0]);
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("读取滤波参数成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    ReadEchoData();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 22://设置展宽滤波系数
                            // Waits for command 0x07 with subcommand 0x04. No data in the reply is
                            // checked, so the command pair alone counts as success.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == 0x07 && tcpFrame.SubCmdType == 0x04)
                                {
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("配置滤波参数成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    WriteEchoData();
                                }
                                tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        case 23:
                            break;
                        case 24:
                            break;
                        case 100://断开连接
                            // Waits for the disconnect acknowledgement, command 0x00 with
                            // subcommand 0x02. Unlike the other cases, a non-matching whole frame
                            // is only discarded and no request is sent again.
                            tempLen = TcpSocket.Receive(TcpData, TcpRecvLen, TcpData.Length - TcpRecvLen, SocketFlags.None);
                            TcpRecvLen += tempLen;
                            SerialPortTcpDataHandle(TcpData, ref TcpRecvLen, tcpFrame);
                            if (tcpFrame.RecvAll)
                            {
                                if (tcpFrame.CmdType == (char)0x00 && tcpFrame.SubCmdType == 0x02)
                                {
                                    // bBreak, the client close and mode 0 all happen on this
                                    // thread before the UI is told. The loop then stops at the
                                    // bBreak check.
                                    bBreak = true;
                                    tcpClient.Close();
                                    iCommunictionMode = 0;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("设备已断开！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                    tcpFrame.Initialize();
                            }
                            else continue;
                            break;
                        default:
                            break;
                    }
                    // bBreak may have been set on this thread or inside a delegate during Invoke.
                    // Either way the loop stops here, before the failure-count check.
                    if (bBreak == true)
                    {
                        break;
                    }
                    // iTimesToBreak is read here and cleared in mode 2. Once it is above 5 the
                    // thread gives up, clears RadarSerialPortName and closes serialPort1 if it is
                    // open.
                    if (iTimesToBreak > 5)
                    {
                        bBreak = true;
                        iSendCount = 0;
                        iTimesToBreak = 0;
                        RadarSerialPortName = "";
                        if (serialPort1.IsOpen) serialPort1.Close();
                        // The outcome depends on the mode when giving up. Modes 1, 10 and 11
                        // report a connection failure and reset the mode on the form thread. Modes
                        // 6, 7 and 8 only set bOverTime. All other modes reset the mode, clear
                        // bCommunicating and report a communication error.
                        if (iCommunictionMode == 1 || iCommunictionMode == 10 || iCommunictionMode == 11)
                        {
                            myDelegateWithoutParameter = delegate ()
                            {
                                iCommunictionMode = 0;
                                MessageBox.Show(this, "设备连接失败！");
                            };
                            this.Invoke(myDelegateWithoutParameter);
                        }
                        else if (iCommunictionMode == 6 || iCommunictionMode == 7 || iCommunictionMode == 8)
                        {
                            bOverTime = true;
                        }
                        else
                        {
                            iCommunictionMode = 0;
                            bCommunicating = false;
                            myDelegateWithoutParameter = delegate ()
                            {
                                InitTools();
                                MessageBox.Show("通信异常！");
                            };
                            this.Invoke(myDelegateWithoutParameter);
                        }
                    }
                }
                // The close-down reached by every exit from the loop: mode 0, the client closed,
                // and InitTools run on the form thread.
                iCommunictionMode = 0;
                tcpClient.Close();
                myDelegateWithoutParameter = delegate ()
                {
                    InitTools();
                };
                this.Invoke(myDelegateWithoutParameter);
            }
            catch (ThreadAbortException ex)
            {
                // Reached when the thread is aborted. This handler only shows the message and does
                // not close the client or reset the mode. The runtime raises the exception again
                // at the end of the catch block.
                myDelegateWithoutParameter = delegate ()
                {
                    MessageBox.Show(ex.Message);
                };
                this.Invoke(myDelegateWithoutParameter);
            }
            catch (Exception ex)
            {
                // Any other exception ends the thread here, whether from a failed Connect, a
                // receive timeout or an error while handling a frame. The client is closed, the
                // mode reset, and the exception text shown after InitTools.
                tcpClient.Close();
                iCommunictionMode = 0;
                myDelegateWithoutParameter = delegate ()
                {
                    InitTools();
                    MessageBox.Show(ex.Message);
                };
                this.Invoke(myDelegateWithoutParameter);
            }
        }
    }
}
