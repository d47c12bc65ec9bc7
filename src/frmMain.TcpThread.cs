/*
 * Runs the device link over TCP as a loop on a worker thread. It connects to the address held in
 * CurrentIP on port 1002, then on each pass reads socket bytes into a shared buffer, lets
 * SerialPortTcpDataHandle build a frame in tcpFrame, and acts on the form field iCommunictionMode.
 * Once a whole frame is in, most modes compare CmdType and SubCmdType with the reply they expect:
 * a match copies payload bytes into form fields, sets flags such as bDone and returns to the idle
 * mode 2, while any other frame makes the loop call that mode's request method again. Display
 * updates go through Invoke, which waits, or BeginInvoke, which does not. The loop ends on a
 * zero-byte receive, on bBreak, or once iTimesToBreak passes 5, and each exit path closes
 * tcpClient.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Net.Sockets;
using System.Management;
using Microsoft.Win32;
using System.Xml.Serialization;
using Microsoft.Reporting.WinForms;
using System.Data.SqlClient;
using System.Drawing.Imaging;
namespace RALTAVEL
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class frmMain : Form
    {
        /************************************************************************************
         * 发送和接收的线程函数
         * TCP连接线程
         ************************************************************************************/
        private void ReceiveAndSendThreadTcp()
        {
            // Any exception not caught inside a case ends the thread through the two handlers at
            // the bottom. This includes a failed Connect and the SocketException that Receive
            // throws when nothing arrives within ReceiveTimeout. Only mode 40 has its own inner
            // handler.
            try
            {
                // Set by the reset, disconnect, model-refusal and time-out paths. It is tested
                // after the switch, so the current case always finishes, including its
                // tcpFrame.Initialize, before the loop stops.
                bool bBreak = false;
                // Accumulation buffer kept across passes. A frame may arrive split over several
                // Receive calls, and bytes past one frame stay here for the next pass. Each
                // Receive writes at offset iCountRec with room for 30000 - iCountRec bytes, so a
                // read never runs past the end of the array.
                byte[] RecvData = new byte[30000];  //接收数据包备份
                // iRecvLength starts at -1 so the zero-length test at the top of the loop cannot
                // fire before the first Receive has run. iCountRec is the number of bytes
                // currently held in RecvData.
                int iRecvLength = -1, iCountRec = 0;

                // Clears the frame state before any bytes arrive, so the first reply is assembled
                // from an empty frame.
                tcpFrame.Initialize();
                // Joins the four CurrentIP entries with dots, so entries a, b, c and d give
                // "a.b.c.d". The port is the constant 1002, whatever TcpPort holds.
                tcpClient.Connect(CurrentIP[0].ToString() + "." + CurrentIP[1].ToString() + "." + CurrentIP[2].ToString() + "." + CurrentIP[3].ToString(), 1002);
                // The raw Socket is kept in TcpSocket so each mode can call Receive with an offset
                // and length into RecvData.
                TcpSocket = tcpClient.Client;
                // Each Receive below waits up to one second. If no bytes come in that time it
                // throws SocketException instead of returning, and outside mode 40 that lands in
                // the general catch, which ends the link.
                TcpSocket.ReceiveTimeout = 1000;
                // Mode 1 has to be set before CommunicationEstablished runs, so the first complete
                // frame is checked against the connection reply (CmdType 0, SubCmdType 1) and not
                // read by another mode.
                iCommunictionMode = 1;
                CommunicationEstablished();

                // Text for the model prompts in mode 15. It is a local captured by the lambdas
                // that run on the UI thread.
                string DisplayInfo = "";

                while (!bBreak)
                {
                    // A Receive that gives 0 bytes means the device closed the connection.
                    if (iRecvLength == 0) break;
                    // Counts every pass, including passes that end early with continue. The idle
                    // mode 2 sets it back to zero.
                    iSendCount++;
                    // The mode is read fresh at the start of each pass, so a change made on any
                    // thread takes effect on the next pass. Cases that only break do no socket
                    // work and go straight to the checks after the switch.
                    switch (iCommunictionMode)
                    {
                        // Mode 0 reads nothing and does not sleep, so each pass only runs the
                        // bBreak and time-out checks.
                        case 0:
                            {
                                break;
                            }
                        // Mode 1 is the handshake after connecting. The pattern here repeats in
                        // almost every mode below: read into RecvData at iCountRec, let
                        // SerialPortTcpDataHandle build the frame, and go on only once
                        // tcpFrame.RecvAll is set.
                        case 1: //连接基础
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                // Adds the new bytes to the buffered count. With the by-ref
                                // parameter on the next call, this lets a frame be built across
                                // several passes.
                                iCountRec += iRecvLength;
                                // iCountRec goes by ref, so after this call it holds whatever
                                // count SerialPortTcpDataHandle left. The next Receive appends
                                // after that count.
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                // Until a frame is complete, continue goes back to the top for
                                // more bytes. It also skips tcpFrame.Initialize and the bBreak and
                                // iTimesToBreak checks after the switch.
                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                // A connection reply moves straight to mode 15 and asks for the
                                // device information. The model check therefore runs before the
                                // link is ever treated as idle.
                                if ((tcpFrame.CmdType == 0) && (tcpFrame.SubCmdType == 1))//"连接成功"
                                {
                                    iCommunictionMode = 15; //执行“查询设备信息”
                                    ReadDeviceInfo();
                                }
                                else
                                {
                                    // Any other complete frame calls CommunicationEstablished
                                    // again, and the loop keeps waiting in mode 1.
                                    CommunicationEstablished();
                                }

                                // Each complete frame is cleared here, matched or not, so the next
                                // frame is built from scratch. Almost every reply case below ends
                                // the same way.
                                tcpFrame.Initialize();
                                break;
                            }
                        // Idle mode. No Receive is done here, so bytes the device sends now wait
                        // in the socket until a reply mode reads them.
                        case 2: //通信空闲
                            {
                                // Zeroing iTimesToBreak on every idle pass means the time-out
                                // check after the switch always sees 0 while the link is idle.
                                iSendCount = 0;//累加器置0
                                iTimesToBreak = 0;
                                iCount = 0;

                                // One second per idle pass, so a new value of iCommunictionMode is
                                // picked up within about a second.
                                Thread.Sleep(1000);
                                break;
                            }
                        // Mode 3 waits for the network settings reply, CmdType 3 with SubCmdType
                        // 1.
                        case 3: //读取网络设置
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 3) && (tcpFrame.SubCmdType == 1))//"正确"
                                {
                                    // Payload layout: bytes 0-3 are the address, 4-7 the subnet
                                    // mask, 8-11 the gateway, 12-13 the UDP port and 14-15 the TCP
                                    // port. CurrentIP is overwritten here, and the connect call at
                                    // the top of this method builds its address from CurrentIP.
                                    Array.Copy(tcpFrame.Data, 0, CurrentIP, 0, 4);
                                    Array.Copy(tcpFrame.Data, 4, CurrentSubNet, 0, 4);
                                    Array.Copy(tcpFrame.Data, 8, DefaultNetGate, 0, 4);
                                    // Ports are two bytes, low byte first. Bytes D0 07 give 0xD0 +
                                    // 0x07 * 256 = 208 + 1792 = 2000.
                                    UdpPort = tcpFrame.Data[12] + tcpFrame.Data[13] * 256;
                                    TcpPort = tcpFrame.Data[14] + tcpFrame.Data[15] * 256;
                                    // bDone and mode 2 are set on this worker thread before
                                    // InitTools runs on the UI thread.
                                    bDone = true;
                                    iCommunictionMode = 2;

                                    myDelegateWithoutParameter = () =>
                                    {
                                        InitTools();
                                    };
                                    // Invoke blocks until InitTools has run, so the next pass
                                    // starts only after the form is refreshed.
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // Any other complete frame calls ReadNetworkSettings again and
                                    // stays in mode 3.
                                    ReadNetworkSettings();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 4 waits for the acknowledgement of WriteNetworkSettings, CmdType 3
                        // with SubCmdType 2.
                        case 4: //设置网络设置
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 3) && (tcpFrame.SubCmdType == 2))//"正确"
                                {
                                    // Here mode 2 and bDone are set inside the UI-thread lambda.
                                    // Because Invoke waits, both are already set when the next
                                    // pass reads iCommunictionMode.
                                    myDelegateWithoutParameter = () =>
                                    {
                                        iCommunictionMode = 2;
                                        bDone = true;
                                        InitTools();
                                    };
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // A frame with other command codes calls WriteNetworkSettings
                                    // again.
                                    WriteNetworkSettings();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 5 waits for the device to acknowledge a reset, CmdType 12 with
                        // SubCmdType 1.
                        case 5: //执行复位
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 12) && (tcpFrame.SubCmdType == 1))//"收到"
                                {
                                    // After the acknowledgement the socket is closed and bBreak
                                    // ends the loop. The code after the loop still runs, setting
                                    // mode 0 and queuing InitTools.
                                    tcpClient.Close();
                                    bBreak = true;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other frame repeats Reboot and keeps waiting in mode 5.
                                    Reboot();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 6 waits for the calibration values, CmdType 4 with SubCmdType 2.
                        case 6: //获取标定参数
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 4) && (tcpFrame.SubCmdType == 2))
                                {
                                    // Bytes 0-3 are not read. The distance value is bytes 4-7 and
                                    // the angle value bytes 8-11, each low byte first. Bytes 10 27
                                    // 00 00 give 16 + 39 * 256 = 10000.
                                    DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    AnglCalibratePars = tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24);
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // A frame with other codes repeats ReadCalibratePars.
                                    ReadCalibratePars();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 7 does nothing in this loop. It still belongs to the group 6, 7 and
                        // 8 that the time-out branch below treats apart.
                        case 7: //保存标定参数
                            {
                                break;
                            }
                        // Mode 8 checks only the acknowledgement codes, CmdType 4 with SubCmdType
                        // 3. No payload is read.
                        case 8: //恢复默认参数
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 4) && (tcpFrame.SubCmdType == 3))
                                {
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other frame repeats RecoveryDefaultPars.
                                    RecoveryDefaultPars();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 9 waits for the distance calibration reply, CmdType 4 with
                        // SubCmdType 4.
                        case 9: //距离标定
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 4) && (tcpFrame.SubCmdType == 4))
                                {
                                    // Any matching reply returns the loop to mode 2.
                                    // DistCalibratePars and bDone change only when status bytes
                                    // 0-3 are all zero; with a non-zero status the loop goes idle
                                    // and bDone keeps its old value.
                                    iCommunictionMode = 2;
                                    if ((tcpFrame.Data[0] == 0) && (tcpFrame.Data[1] == 0) & (tcpFrame.Data[2] == 0) && (tcpFrame.Data[3] == 0))
                                    {
                                        // The new distance value is taken from bytes 4-7, low byte
                                        // first, in the same layout as in mode 6.
                                        DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                        bDone = true;
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                    // A frame with other codes calls DistanceCalibrate again.
                                    DistanceCalibrate();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 10 waits for the angle calibration reply, CmdType 4 with SubCmdType
                        // 5.
                        case 10: //角度标定
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 4) && (tcpFrame.SubCmdType == 5))
                                {
                                    iCommunictionMode = 2;
                                    // Unlike mode 9, bDone is set for any matching reply. Only the
                                    // update of AnglCalibratePars depends on bytes 0-3 all being
                                    // zero.
                                    bDone = true;
                                    if ((tcpFrame.Data[0] == 0) && (tcpFrame.Data[1] == 0) & (tcpFrame.Data[2] == 0) && (tcpFrame.Data[3] == 0))
                                    {
                                        AnglCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    }
                                    else
                                    {
                                    }
                                }
                                else
                                {
                                    // Any other frame calls AngleCalibrate again.
                                    AngleCalibrate();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 11 pairs with SubCmdType 7 and mode 12 with SubCmdType 6, both
                        // under CmdType 4.
                        case 11: //距离微调
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 4) && (tcpFrame.SubCmdType == 7))
                                {
                                    Int32 i1, j1;
                                    i1 = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    j1 = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    // The acknowledgement ends the step with mode 2 and bDone.
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // A frame with other codes repeats DistanceSmallChange.
                                    DistanceSmallChange();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 12 waits for CmdType 4 with SubCmdType 6.
                        case 12: //角度微调
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 4) && (tcpFrame.SubCmdType == 6))
                                {
                                    Int32 i2, j2;
                                    i2 = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    j2 = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    // As in mode 11, the reply ends the step with mode 2 and
                                    // bDone.
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other frame repeats AngleSmallChange.
                                    AngleSmallChange();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 13 waits for the EEPROM read reply, CmdType 2 with SubCmdType 1.
                        case 13: //读取EEPROM的数据
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 2) && (tcpFrame.SubCmdType == 1))
                                {
                                    int i, j;
                                    // Bytes 0-3 echo the address and bytes 4-7 the length, low
                                    // byte first. Both must equal EepromAddress and
                                    // EepromDataLenth, or the read is reported as failed.
                                    i = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    j = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    // The mode is back to 2 before any message is shown, for
                                    // success and failure alike.
                                    iCommunictionMode = 2;
                                    if ((i == EepromAddress) && (j == EepromDataLenth))
                                    {
                                        string strTemp = "";
                                        // Each data byte from offset 8 becomes two hex digits and
                                        // a space. Bytes 0A FF give "0A FF ".
                                        for (int k = 0; k < EepromDataLenth; k++)
                                        {
                                            strTemp = strTemp + tcpFrame.Data[8 + k].ToString("X2") + " ";
                                        }
                                        // strTemp is captured by the lambda and shown after
                                        // InitTools has run.
                                        myDelegateWithoutParameter = () => 
                                        {
                                            InitTools();
                                            MessageBox.Show("读取数据成功！\n" + strTemp);
                                        };
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = () =>
                                        {
                                            InitTools();
                                            MessageBox.Show("读取数据失败！");
                                        };
                                    }
                                    // MessageBox.Show is modal and Invoke waits for it, so this
                                    // thread pauses until the user closes the box.
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // A frame with other codes asks again with ReadEepromData.
                                    ReadEepromData();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 14 waits for the EEPROM write reply, CmdType 2 with SubCmdType 2,
                        // and checks it by read-back.
                        case 14: //写入EEPROM的数据
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 2) && (tcpFrame.SubCmdType == 2))
                                {
                                    int i, j;
                                    i = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    j = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    iCommunictionMode = 2;
                                    // The echoed address and length must match the request first.
                                    // Then each byte from offset 8 is compared with EepromDatas.
                                    if ((i == EepromAddress) && (j == EepromDataLenth))
                                    {
                                        bool bTemp = true;
                                        // A single differing byte clears bTemp, and the loop still
                                        // compares all bytes. For example, written 01 02 and
                                        // echoed 01 03 reports failure.
                                        for (int k = 0; k < EepromDataLenth; k++)
                                        {
                                            if (tcpFrame.Data[8 + k] != EepromDatas[k])
                                            {
                                                bTemp = false;
                                            }
                                        }
                                        if (bTemp)
                                        {
                                            myDelegateWithoutParameter = () =>
                                            {
                                                InitTools();
                                                MessageBox.Show("写入数据成功！");
                                            };
                                        }
                                        else
                                        {
                                            myDelegateWithoutParameter = () =>
                                            {
                                                InitTools();
                                                MessageBox.Show("写入数据失败！");
                                            };
                                        }
                                    }
                                    else
                                    {
                                        myDelegateWithoutParameter = () =>
                                        {
                                            InitTools();
                                            MessageBox.Show("写入数据失败！");
                                        };
                                    }

                                    // One Invoke covers whichever of the three outcomes was chosen
                                    // above.
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // Any other frame repeats WriteEepromData.
                                    WriteEepromData();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 15 waits for the device information reply, CmdType 1 with
                        // SubCmdType 1. The loop enters this mode from the handshake in mode 1.
                        case 15: //获取设备信息
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 1) && (tcpFrame.SubCmdType == 1))
                                {
                                    // Device info layout: bytes 0–14 model, 15–39 not read, 40–71
                                    // serial, then 4-byte version fields at 72, 76, 80, 84 and 88.
                                    // Each byte becomes one char with no text decoding, so padding
                                    // bytes stay in the strings as characters.
                                    ModelNumber = "";
                                    for (int i = 0; i < 15; i++)
                                    {
                                        ModelNumber += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    SN = "";
                                    for (int i = 40; i < 72; i++)
                                    {
                                        SN += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    MCUVersion = "";
                                    for (int i = 72; i < 76; i++)
                                    {
                                        MCUVersion += ((char)tcpFrame.Data[i]).ToString();
                                    }
                                    BottomFPGAVersion = "";
                                    for (int i = 76; i < 80; i++)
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

                                    // There are three outcomes. The model equals the current
                                    // project's ps.ModelNumber, or it is one of the four listed
                                    // models, or it is anything else.
                                    if (ps.ModelNumber == ModelNumber)
                                    {
                                        // A matching model finishes the connection and leaves the
                                        // loop idle.
                                        iCommunictionMode = 2;
                                        myDelegateWithoutParameter = () => 
                                        {
                                            InitTools();
                                            MessageBox.Show("设备连接成功！");
                                        };
                                        Invoke(myDelegateWithoutParameter); //reload UI thread
                                    }
                                    else if(ModelNumber == "RALTAVEL-0427BP"|| ModelNumber == "RALTAVEL-0827BP" || ModelNumber == "RALTAVEL-1227BP" || ModelNumber == "RALTAVEL-1627BP")
                                    {
                                        // For a listed but different model, the user is asked
                                        // whether to switch. The prompt warns that a new project
                                        // is started and the current editing is lost.
                                        DisplayInfo = "当前设备型号是：" + ps.ModelNumber + "，是否切换到" + ModelNumber+"？\n（匹配后将建新项目，当前编辑将清空！）";
                                        myDelegateWithoutParameter = () => 
                                        {
                                            // The whole dialog runs inside Invoke, so this thread
                                            // waits for the answer. Setting bBreak in the lambda
                                            // changes the captured local, which the check after
                                            // the switch then sees.
                                            if (DialogResult.Yes == MessageBox.Show(this, DisplayInfo, "设备类型匹配提示！", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                                            {
                                                // Order matters here. User data is reset before
                                                // ps.ModelNumber changes, GetConfiguration then
                                                // loads settings for the new model, and the views
                                                // redraw last.
                                                InitialUserData();
                                                ps.ModelNumber = ModelNumber;
                                                GetConfiguration(ps);
                                                AllViewWindowsRefresh();
                                                //以下是改注册表信息
                                                RegistryKey rk = Registry.CurrentUser;
                                                // The chosen model is stored as the string value
                                                // ModelNumber under
                                                // HKEY_CURRENT_USER\Software\RALTAVEL. CreateSubKey
                                                // opens the key if it already exists.
                                                RegistryKey SubKey = rk.OpenSubKey("SoftWare",true);
                                                RegistryKey RALTAVEL = SubKey.CreateSubKey("RALTAVEL");
                                                RALTAVEL.SetValue("ModelNumber", ps.ModelNumber , RegistryValueKind.String);

                                                // After the switch and the registry update, the link
                                                // goes idle as in the matching case.
                                                iCommunictionMode = 2;
                                                InitTools();
                                                MessageBox.Show("设备连接成功！");
                                            }
                                            else
                                            {
                                                // Declining sets mode 0, calls ConnectionClose and
                                                // ends the loop through bBreak.
                                                iCommunictionMode = 0;
                                                ConnectionClose();
                                                InitTools();
                                                MessageBox.Show("设备连接失败！");
                                                bBreak = true;
                                            }
                                        };
                                        Invoke(myDelegateWithoutParameter); //reload UI thread
                                    }
                                    else
                                    {
                                        // Any other model is refused. The message is shown, the
                                        // loop ends, and the code after the loop sets mode 0 and
                                        // closes the socket.
                                        DisplayInfo = "设备型号不匹配，建立连接失败！";
                                        myDelegateWithoutParameter = () => 
                                        {
                                            MessageBox.Show(DisplayInfo);
                                        };
                                        Invoke(myDelegateWithoutParameter);
                                        bBreak = true;
                                    }

                                }
                                else
                                {
                                    // A frame other than the information reply asks again with
                                    // ReadDeviceInfo.
                                    ReadDeviceInfo();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 16 waits for the status reply, CmdType 5 with SubCmdType 1.
                        case 16: //获取设备状态信息
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 5) && (tcpFrame.SubCmdType == 1))
                                {
                                    // Status bytes 0-4 read as normal when 0 and as abnormal for
                                    // any other value. Bytes 5-7 are not read.
                                    SystemStatus = tcpFrame.Data[0] == 0 ? "系统正常" : "系统异常";
                                    MCUStatus = tcpFrame.Data[1] == 0 ? "正常" : "异常";
                                    BottomFPGAStatus = tcpFrame.Data[2] == 0 ? "正常" : "异常";
                                    MeasureStatus = tcpFrame.Data[3] == 0 ? "正常" : "异常";
                                    DirtyStatus = tcpFrame.Data[4] == 0 ? "正常" : "异常";
                                    // Motor speed comes from bytes 8-11, low byte first. Bytes 58
                                    // 02 00 00 give 88 + 2 * 256 = 600.
                                    CurMotorSpeed = tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24);
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = () => 
                                    {
                                        InitTools();
                                    };
                                    // Invoke waits for the refresh before the loop goes on.
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // Any other frame repeats ReadDeviceStatus.
                                    ReadDeviceStatus();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 17 waits for the parameter reply, CmdType 7 with SubCmdType 1.
                        case 17: //读取设备参数
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 7) && (tcpFrame.SubCmdType == 1))
                                {
                                    MotorSpeedPar = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    // The angle resolution arrives as an integer scaled by 1000
                                    // and is divided in floating point. A raw 250 gives 250 /
                                    // 1000.0 = 0.25.
                                    AngleResolutionPar = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    AngleResolutionPar = AngleResolutionPar / 1000.0;
                                    iCommunictionMode = 2;
                                    bDone = true;
                                    myDelegateWithoutParameter = () => 
                                    {
                                        InitTools();
                                    };
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // A frame with other codes repeats ReadDevicePars.
                                    ReadDevicePars();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 18 waits for CmdType 7 with SubCmdType 2. On that reply the step
                        // ends with mode 2 and bDone.
                        case 18: //写入设备参数
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 7) && (tcpFrame.SubCmdType == 2))
                                {
                                    int inMotorSpeedPar, inAngleResolutionPar;
                                    inMotorSpeedPar = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    inAngleResolutionPar = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other frame repeats WriteDevicePars.
                                    WriteDevicePars();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 19 waits for the smudge feedback reply, CmdType 8 with SubCmdType
                        // 7.
                        case 19: //读取清扫状态反馈结果
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 8) && (tcpFrame.SubCmdType == 7))
                                {
                                    // Copies the first 10 payload elements into iADC from index 0.
                                    // Completion is marked with bReadAdcDone, not bDone.
                                    Array.Copy(tcpFrame.Data, iADC, 10);
                                    iCommunictionMode = 2;
                                    bReadAdcDone = true;
                                    myDelegateWithoutParameter = () => 
                                    {
                                        InitTools();
                                    };
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // A frame with other codes repeats ReadSmudgeResult.
                                    ReadSmudgeResult();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 20 waits for the smudge calibration reply, CmdType 8 with
                        // SubCmdType 2.
                        case 20: //校准清扫状态反馈数据
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 8) && (tcpFrame.SubCmdType == 2))
                                {
                                    Array.Copy(tcpFrame.Data, iADC, 10);
                                    // Elements 0-9 fill iADC as in mode 19, and elements 10-19
                                    // fill iADCBase.
                                    Array.Copy(tcpFrame.Data, 10, iADCBase, 0, 10);
                                    iCommunictionMode = 2;
                                    bReadAdcDone = true;
                                    myDelegateWithoutParameter = () =>
                                    {
                                        InitTools();
                                    };
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // Any other frame repeats CalibrateSmudgeData.
                                    CalibrateSmudgeData();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 21 waits for the filter parameter reply, CmdType 7 with SubCmdType
                        // 3.
                        case 21: //读取滤波参数
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 7) && (tcpFrame.SubCmdType == 3))
                                {
                                    // Only payload byte 0 is kept.
                                    EchoData = tcpFrame.Data[0];
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = () => 
                                    {
                                        InitTools();
                                        MessageBox.Show("读取滤波参数成功！");
                                    };
                                    Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // A frame with other codes repeats ReadEchoData.
                                    ReadEchoData();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 22 checks only the acknowledgement codes, CmdType 7 with SubCmdType
                        // 4.
                        case 22: //配置滤波参数
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 7) && (tcpFrame.SubCmdType == 4))
                                {
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = () => 
                                    {
                                        InitTools();
                                        MessageBox.Show("配置滤波参数成功！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter); //reload UI thread
                                }
                                else
                                {
                                    // Any other frame repeats WriteEchoData.
                                    WriteEchoData();
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Modes 23 and 24 do nothing in this loop.
                        case 23:
                            {
                                break;
                            }
                        case 24:
                            {
                                break;
                            }
                        // Mode 28 reads scan frames, CmdType 9 with SubCmdType 19.
                        case 28: //读取扫描数据
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                if ((tcpFrame.CmdType == 9) && (tcpFrame.SubCmdType == 19))//取扫描
                                {
                                    // Each of the Program.iPointCount points is two bytes from
                                    // offset 4, low byte first, then doubled. Bytes F4 01 give
                                    // (244 + 256) * 2 = 1000.
                                    for (int k = 0; k < Program.iPointCount; k++)
                                    {
                                        iRecvScanData[k] = (tcpFrame.Data[4 + 2 * k] + tcpFrame.Data[5 + 2 * k] * 256)*2;
                                        // Point k lies at k * dAngleResolution - dStartAngle
                                        // degrees, turned into radians for Cos and Sin. With
                                        // resolution 0.5 and start 45, point 90 lies at 0 degrees,
                                        // so X equals the range and Y is 0.
                                        ptsScan[k].X = (float)(iRecvScanData[k] * Math.Cos((k * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                        ptsScan[k].Y = (float)(iRecvScanData[k] * Math.Sin((k * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                    }
                                    myDelegateWithoutParameter = () =>
                                    {
                                        picMain.Invalidate();
                                    };
                                    // BeginInvoke returns at once. The repaint of picMain runs
                                    // later on the UI thread while this loop carries on.
                                    this.BeginInvoke(myDelegateWithoutParameter);
                                    // While BeingScanning holds, each scan frame triggers the next
                                    // ReadScanBoundary request and the mode stays 28. Otherwise
                                    // the loop goes idle.
                                    if (BeingScanning)
                                    {
                                        ReadScanBoundary(0, Program.iPointCount);
                                    }
                                    else
                                    {
                                        iCommunictionMode = 2;
                                        myDelegateWithoutParameter = () => 
                                        {
                                            InitTools();
                                        };
                                        this.BeginInvoke(myDelegateWithoutParameter); //reload UI thread
                                    }
                                }

                                // This case has no resend branch. A frame with other command codes
                                // is dropped and the mode stays 28.
                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 29 reads minimum clearance profile data.
                        case 29: //读取最小净空轮廓数据
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                // Here the matching codes, CmdType 9 with SubCmdType 43, mark the
                                // control reply, and frames with other codes carry the profile
                                // data.
                                if ((tcpFrame.CmdType == 9) && (tcpFrame.SubCmdType == 43))//最小净空轮廓数据
                                {
                                    // Payload byte 0 equal to 1 asks for more data with
                                    // ReadMiniProfileData. Any other value finishes: the loop goes
                                    // idle, and on the UI thread an undo step is saved and the
                                    // project is marked unsaved.
                                    if (tcpFrame.Data[0] == 1)
                                    {
                                        ReadMiniProfileData();
                                    }
                                    else
                                    {
                                        iCommunictionMode = 2;
                                        myDelegateWithoutParameter = () =>
                                        {
                                            InitTools();
                                            saveRedoOrUndoStep();
                                            bSaved = false;
                                        };
                                        // Invoke waits, so the undo step is stored before the loop
                                        // reads the idle mode.
                                        this.Invoke(myDelegateWithoutParameter); //reload UI thread
                                    }
                                }
                                else
                                {
                                    // Every frame with other codes is passed as profile data to
                                    // GetMinBoundary.
                                    GetMinBoundary(tcpFrame.Data);
                                    myDelegateWithoutParameter = () =>
                                    {
                                        picMain.Invalidate();
                                        // iCurrentFieldSet 0 to 15 picks picView1 to picView16 for
                                        // a redraw. Any other value redraws only picMain.
                                        switch (iCurrentFieldSet)
                                        {
                                            case 0:
                                                {
                                                    picView1.Invalidate();
                                                    break;
                                                }
                                            case 1:
                                                {
                                                    picView2.Invalidate();
                                                    break;
                                                }
                                            case 2:
                                                {
                                                    picView3.Invalidate();
                                                    break;
                                                }
                                            case 3:
                                                {
                                                    picView4.Invalidate();
                                                    break;
                                                }
                                            case 4:
                                                {
                                                    picView5.Invalidate();
                                                    break;
                                                }
                                            case 5:
                                                {
                                                    picView6.Invalidate();
                                                    break;
                                                }
                                            case 6:
                                                {
                                                    picView7.Invalidate();
                                                    break;
                                                }
                                            case 7:
                                                {
                                                    picView8.Invalidate();
                                                    break;
                                                }
                                            case 8:
                                                {
                                                    picView9.Invalidate();
                                                    break;
                                                }
                                            case 9:
                                                {
                                                    picView10.Invalidate();
                                                    break;
                                                }
                                            case 10:
                                                {
                                                    picView11.Invalidate();
                                                    break;
                                                }
                                            case 11:
                                                {
                                                    picView12.Invalidate();
                                                    break;
                                                }
                                            case 12:
                                                {
                                                    picView13.Invalidate();
                                                    break;
                                                }
                                            case 13:
                                                {
                                                    picView14.Invalidate();
                                                    break;
                                                }
                                            case 14:
                                                {
                                                    picView15.Invalidate();
                                                    break;
                                                }
                                            case 15:
                                                {
                                                    picView16.Invalidate();
                                                    break;
                                                }
                                            default:
                                                break;
                                        }
                                    };
                                    // BeginInvoke does not wait, so the next request below goes
                                    // out without waiting for the redraw.
                                    this.BeginInvoke(myDelegateWithoutParameter);
                                    // While scanning, the next profile request follows. Otherwise
                                    // MiniProfileMeasure(false) is called.
                                    if(BeingScanning)
                                    {
                                        ReadMiniProfileData();
                                    }
                                    else
                                    {
                                        MiniProfileMeasure(false);
                                    }
                                }


                                tcpFrame.Initialize();
                                break;
                            }
                        // Mode 30 passes each complete frame to UploadConfiguration without
                        // checking its codes. This case does not call tcpFrame.Initialize, so the
                        // frame stays as it was built.
                        case 30: //配置文件上传
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                UploadConfiguration();
                                break;
                            }
                        // Mode 40 passes each complete frame to DownloadConfiguration without
                        // checking its codes.
                        case 40: //配置文件下载
                            {
                                // This inner try holds exceptions from Receive or
                                // DownloadConfiguration, a receive time-out included, inside the
                                // pass. The message is kept in ek and the loop goes round again
                                // instead of ending.
                                try
                                {
                                    //接收数据
                                    iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                    iCountRec += iRecvLength;
                                    SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                    if (!tcpFrame.RecvAll)
                                    {
                                        // continue inside the try still leaves the switch and goes
                                        // back to the top of the loop.
                                        continue;
                                    }
                                    DownloadConfiguration();
                                }
                                catch(Exception ee)
                                {
                                    string ek = ee.Message;
                                }
                                break;
                            }
                        // Mode 50 passes each complete frame to UploadConfigurationRealTime. As in
                        // modes 30 and 40, there is no Initialize here.
                        case 50: //发送实时扫描数据
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);
                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }
                                UploadConfigurationRealTime();
                                break;
                            }
                        // Mode 60 passes each complete frame to RealTimeDiagnose, again without a
                        // code check or Initialize.
                        case 60: //实时扫描
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }
                                RealTimeDiagnose();
                                break;
                            }
                        // Mode 100 waits for the device to confirm the disconnect.
                        case 100: //关闭连接
                            {
                                //接收数据
                                iRecvLength = TcpSocket.Receive(RecvData, iCountRec, 30000 - iCountRec, SocketFlags.None);
                                iCountRec += iRecvLength;
                                SerialPortTcpDataHandle(RecvData, ref iCountRec, tcpFrame);

                                if (!tcpFrame.RecvAll)
                                {
                                    continue;
                                }

                                // On CmdType 0 with SubCmdType 2 the socket closes, the mode goes
                                // to 0 and the loop ends. Any other frame is cleared with no new
                                // request, so the loop keeps waiting.
                                if ((tcpFrame.CmdType == 0) && (tcpFrame.SubCmdType == 2))
                                {
                                    tcpClient.Close();
                                    bBreak = true;
                                    iCommunictionMode = 0;
                                    myDelegateWithoutParameter = () =>
                                    {
                                        InitTools();
                                        MessageBox.Show("设备已断开！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter); //reload UI thread
                                }

                                tcpFrame.Initialize();
                                break;
                            }
                        // Modes 25 to 27, 31 to 39, 41 to 49 and 51 to 59 do nothing in this loop.
                        case 25:
                            {
                                break;
                            }
                        case 26:
                            {
                                break;
                            }
                        case 27:
                            {
                                break;
                            }
                        case 31:
                            {
                                break;
                            }
                        case 32:
                            {
                                break;
                            }
                        case 33:
                            {
                                break;
                            }
                        case 34:
                            {
                                break;
                            }
                        case 35:
                            {
                                break;
                            }
                        case 36:
                            {
                                break;
                            }
                        case 37:
                            {
                                break;
                            }
                        case 38:
                            {
                                break;
                            }
                        case 39:
                            {
                                break;
                            }
                        case 41:
                            {
                                break;
                            }
                        case 42:
                            {
                                break;
                            }
                        case 43:
                            {
                                break;
                            }
                        case 44:
                            {
                                break;
                            }
                        case 45:
                            {
                                break;
                            }
                        case 46:
                            {
                                break;
                            }
                        case 47:
                            {
                                break;
                            }
                        case 48:
                            {
                                break;
                            }
                        case 49:
                            {
                                break;
                            }
                        case 51:
                            {
                                break;
                            }
                        case 52:
                            {
                                break;
                            }
                        case 53:
                            {
                                break;
                            }
                        case 54:
                            {
                                break;
                            }
                        case 55:
                            {
                                break;
                            }
                        case 56:
                            {
                                break;
                            }
                        case 57:
                            {
                                break;
                            }
                        case 58:
                            {
                                break;
                            }
                        case 59:
                            {
                                break;
                            }
                    }

                    // Leaving here, before the time-out check, means a loop ended by reset,
                    // disconnect or model refusal shows no extra failure message.
                    if (bBreak)
                    {
                        break;
                    }

                    // Fires once iTimesToBreak reaches 6. Mode 2 zeroes it, and passes that end
                    // with continue never reach this check.
                    if (iTimesToBreak > 5)
                    {
                        bBreak = true;
                        iSendCount = 0;
                        iTimesToBreak = 0;

                        // serialPort1 is also closed if it is open.
                        if (serialPort1.IsOpen) serialPort1.Close();
                        // Modes 1, 10 and 11 report a failed connection. Mode 0 is set inside the
                        // lambda, so it is already in place when Invoke returns.
                        if ((iCommunictionMode == 1) || (iCommunictionMode == 10) || (iCommunictionMode == 11))
                        {
                            myDelegateWithoutParameter = () => 
                            {
                                iCommunictionMode = 0;
                                MessageBox.Show(this, "设备连接失败！");
                            };
                            Invoke(myDelegateWithoutParameter);
                        }
                        else if ((iCommunictionMode == 6) || (iCommunictionMode == 7) || (iCommunictionMode == 8))
                        {
                            // Modes 6, 7 and 8 also set bOverTime before reporting a communication
                            // error.
                            bOverTime = true;
                            iCommunictionMode = 0;
                            myDelegateWithoutParameter =  () => 
                            {
                                InitTools();
                                MessageBox.Show("通信异常！");
                            };
                            Invoke(myDelegateWithoutParameter);
                        }
                        else
                        {
                            iCommunictionMode = 0;
                            // Any other mode clears bCommunicating before showing the same
                            // message.
                            bCommunicating = false;
                            myDelegateWithoutParameter = () => 
                            {
                                InitTools();
                                MessageBox.Show("通信异常！");
                            };
                            Invoke(myDelegateWithoutParameter);
                        }
                    }
                }
                // Normal exit: mode 0 and the close happen on this thread. InitTools is queued
                // with BeginInvoke, so the thread can finish without waiting for the UI.
                iCommunictionMode = 0;
                tcpClient.Close();
                myDelegateWithoutParameter = () => 
                {
                    InitTools();
                };
                this.BeginInvoke(myDelegateWithoutParameter); //reload UI thread
            }
            catch (ThreadAbortException ex1)
            {
                // On thread abort the socket closes and the message is shown, while
                // iCommunictionMode keeps its value. The runtime raises ThreadAbortException again
                // when this block ends.
                tcpClient.Close();
                myDelegateWithoutParameter =  () =>
                {
                    MessageBox.Show(ex1.Message);
                };
                Invoke(myDelegateWithoutParameter);
            }
            catch (Exception ex2)
            {
                // Any other exception resets the mode, closes the socket and shows the message
                // after InitTools. A receive time-out or a failed connect are examples.
                iCommunictionMode = 0;
                tcpClient.Close();
                myDelegateWithoutParameter = () => 
                {
                    InitTools();
                    MessageBox.Show(ex2.Message);
                };
                Invoke(myDelegateWithoutParameter);
            }
        }
    }
}
