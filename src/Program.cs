/*
 * Runs the serial-port side of a request-and-reply exchange with a device on a worker thread, with
 * the shared field iCommunictionMode choosing which reply the loop is waiting for. Each pass
 * either writes the request held in bsnd (iSendBytesCount bytes long) again, or waits for about
 * iReceiveBytesCount bytes, reads them into a local buffer and passes the buffer to
 * SerialPortTcpDataHandle, which fills tcpFrame. When a complete frame carries the command pair a
 * mode expects, its payload is decoded into form fields, and most modes then drop to the idle mode
 * 2 and set bDone or bReadAdcDone. Other complete frames hand control to a per-mode request
 * method, and too many resends end the loop with an error message. Message boxes, InitTools calls
 * and repaints are marshalled to the UI thread through Invoke or BeginInvoke.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Management;                                               //可获取硬件信息
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        #region  接收与发送数据线程
        /// <summary>
        /// Returns only when bBreak ends the loop or an exception escapes it. serialPort1 must
        /// already be open: reading BytesToRead on a closed port throws, and that exception lands
        /// in the general catch at the bottom, which shows its message.
        /// </summary>
        private void ReceiveAndSendThread()
        {
            try
            {
                // bBreak is a local that the anonymous methods below capture, so a delegate that
                // sets it on the UI thread, as the model prompt does, ends this loop once the
                // synchronous Invoke returns.
                bool bBreak = false;
                // g collects raw bytes across passes until SerialPortTcpDataHandle has a whole
                // frame, and m is how many bytes of g are filled. Each Read appends at offset m
                // with room for 30000 - m more; for example, with m = 120 left from a partial
                // frame, the next Read writes at most 29880 bytes starting at g[120].
                byte[] g = new byte[30000];
                int n = 0;
                int m = 0;
                // The frame is reset before the first pass so that it starts out empty.
                tcpFrame.Initialize();
                // Set on the worker thread and read inside the prompt delegates, which capture
                // this local.
                string DisplayInfo = "";

                while (!bBreak)
                {
                    // iSendCount counts passes since the last write, and every sending mode
                    // resends once it passes 10, so an unanswered request is repeated on every
                    // eleventh pass. It keeps counting in mode 0 too, so on the first pass after a
                    // switch into a sending mode it may already be above 10, and bsnd is then
                    // written straight away.
                    iSendCount++;
                    // Sampled once per pass before the mode check; the wait loops in each case
                    // compare it against iReceiveBytesCount and refresh it while they poll.
                    n = serialPort1.BytesToRead;
                    // Mode 0 does nothing, mode 2 is the idle mode that only sleeps, and each
                    // other listed mode waits for one kind of reply. An unlisted value falls to
                    // default and loops again without sleeping.
                    switch (iCommunictionMode)
                    {
                        case 0:
                            break;
                        case 1:
                            // Resend path. Both port buffers are emptied first so that bytes left
                            // from an earlier attempt are not read as the reply to this write, and
                            // iTimesToBreak records one more unanswered attempt for the give-up
                            // check at the end of the loop.
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                // In this mode the wait polls in 10 ms steps until
                                // iReceiveBytesCount bytes are queued or ten polls have passed, so
                                // a pass waits at most about 100 ms before reading whatever has
                                // arrived.
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    // Sleeping gives the CPU back while the device answers, and
                                    // each poll refreshes n so the wait can stop as soon as enough
                                    // bytes are queued.
                                    Thread.Sleep(10);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                // iCount is a field rather than a local, so it is zeroed here to
                                // give the next pass's wait its full ten polls.
                                iCount = 0;
                                // A TimeoutException from this Read is not caught inside this
                                // case; it reaches the general catch, which clears the port name,
                                // closes serialPort1 and shows the exception message.
                                n = serialPort1.Read(g, m, 30000 - m);
                                // n now holds the number of bytes this Read returned, and adding
                                // it to m extends the filled part of g.
                                m += n;
                                // m goes in by reference, so SerialPortTcpDataHandle may change
                                // how many bytes of g count as filled before the next pass.
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);

                                // This mode acts on every read, whether a frame completed or not.
                                // Only a complete frame with command 0 and sub-command 1 moves on
                                // to mode 15 and the device-information request; any other
                                // outcome, including a partial frame, calls
                                // CommunicationEstablished.
                                if (tcpFrame.RecvAll && tcpFrame.CmdType == 0 && tcpFrame.SubCmdType == 1)
                                {
                                    // The mode is switched before ReadDeviceInfo runs, so the next
                                    // pass is already in mode 15 and waits for the
                                    // device-information reply.
                                    iCommunictionMode = 15;
                                    ReadDeviceInfo();
                                }
                                else
                                {
                                    CommunicationEstablished();
                                }
                                // In mode 1 tcpFrame is reset after every read, whether or not a
                                // frame was completed.
                                tcpFrame.Initialize();
                            }
                            break;

                        case 2:
                            // Idle mode. The 10 ms sleep keeps the loop from spinning, and zeroing
                            // both counters gives the next request a full set of retries before
                            // the give-up check can fire.
                            Thread.Sleep(10);
                            iSendCount = 0;
                            iTimesToBreak = 0;
                            break;

                        case 3:
                            // Mode 3 expects the network-settings reply, command 3 with
                            // sub-command 1. The resend and read steps follow mode 1, except that
                            // polls here are 50 ms apart, so a pass can wait up to about 500 ms.
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                // A read timeout writes the request again, discards the partial
                                // frame and the buffered byte count, and restarts the loop with
                                // continue. This path does not add to iTimesToBreak, and continue
                                // also skips the bBreak and give-up checks at the bottom of the
                                // loop.
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    // The request is written again at once, without first
                                    // discarding the port buffers as the resend path does.
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    // Setting m to 0 drops any partial frame bytes in g, so the
                                    // next Read writes from the start of the buffer.
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                // An incomplete frame leaves g and m as they are and goes straight
                                // to the next pass, where the next Read appends to them. Because
                                // this is a continue, the give-up check at the bottom is skipped
                                // for that pass.
                                if (!tcpFrame.RecvAll) continue;

                                // When no bytes are left pending after the frame is handled, the
                                // whole 30000-byte buffer is zeroed, so no bytes from earlier
                                // frames stay in g.
                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 3 && tcpFrame.SubCmdType == 1)
                                {
                                    // Payload layout for this reply: bytes 0–3 go to CurrentIP,
                                    // bytes 4–7 to CurrentSubNet and bytes 8–11 to DefaultNetGate,
                                    // each copied in the order received.
                                    Array.Copy(tcpFrame.Data, 0, CurrentIP, 0, 4);
                                    Array.Copy(tcpFrame.Data, 4, CurrentSubNet, 0, 4);
                                    Array.Copy(tcpFrame.Data, 8, DefaultNetGate, 0, 4);

                                    // Each port is two bytes, low byte first. Data[12] = 0x90 and
                                    // Data[13] = 0x1F give 144 + 31 × 256 = 8080.
                                    UdpPort = tcpFrame.Data[12] + tcpFrame.Data[13] * 256;
                                    TcpPort = tcpFrame.Data[14] + tcpFrame.Data[15] * 256;

                                    // The decoded values are stored and the mode is set to 2 on
                                    // the worker thread. Invoke then runs InitTools on the UI
                                    // thread and blocks this loop until it has finished.
                                    bDone = true;
                                    iCommunictionMode = 2;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // Any other complete frame leads to ReadNetworkSettings rather
                                    // than being accepted.
                                    ReadNetworkSettings();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 4 waits for command 3 with sub-command 2 as the acknowledgement of
                        // a write; the payload of that reply is not read.
                        case 4:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 3 && tcpFrame.SubCmdType == 2)
                                {
                                    // Here the return to mode 2 and bDone are set inside the
                                    // delegate, on the UI thread, before InitTools runs; Invoke
                                    // blocks until all three are done.
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        iCommunictionMode = 2;
                                        bDone = true;
                                        InitTools();
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // Any other complete frame calls WriteNetworkSettings.
                                    WriteNetworkSettings();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 5 waits for command 12 with sub-command 1, and that reply ends the
                        // whole loop. tcpClient is closed, bBreak stops the while, and the lines
                        // after the loop clear the port name and close serialPort1.
                        case 5:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try 
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException) 
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 12 && tcpFrame.SubCmdType == 1)
                                {
                                    tcpClient.Close();
                                    bBreak = true;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other complete frame calls Reboot.
                                    Reboot();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Accepts command 4 with sub-command 2 and decodes two 32-bit values from
                        // payload bytes 4–7 and 8–11; bytes 0–3 are not read.
                        case 6://读标定参数
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 4 && tcpFrame.SubCmdType == 2)
                                {
                                    // Little-endian 32-bit assembly. Bytes 0x10, 0x27, 0x00, 0x00
                                    // give 16 + (39 << 8) = 16 + 9984 = 10000. A top byte of 0x80
                                    // or more makes the result negative, because shifting it by 24
                                    // sets bit 31 of the int.
                                    DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    AnglCalibratePars = tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24);

                                    // Both fields are written before the mode returns to 2 and
                                    // bDone is set.
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other complete frame calls ReadCalibratePars.
                                    ReadCalibratePars();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 7 accepts the same reply as mode 6, command 4 with sub-command 2.
                        // It decodes the payload the same way and also calls ReadCalibratePars on
                        // any other complete frame.
                        case 7:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 4 && tcpFrame.SubCmdType == 2)
                                {
                                    DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    AnglCalibratePars = tcpFrame.Data[8] + (tcpFrame.Data[9] << 8) + (tcpFrame.Data[10] << 16) + (tcpFrame.Data[11] << 24);

                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    ReadCalibratePars();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 8 takes command 4 with sub-command 3 as confirmation and reads no
                        // payload from it.
                        case 8:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 4 && tcpFrame.SubCmdType == 3)
                                {
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other complete frame calls RecoveryDefaultPars.
                                    RecoveryDefaultPars();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 9 accepts command 4 with sub-command 4.
                        case 9:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 4 && tcpFrame.SubCmdType == 4)
                                {
                                    // The exchange is marked done whatever the payload holds.
                                    // DistCalibratePars is taken from bytes 4–7 only when the
                                    // first four payload bytes are all zero; otherwise the
                                    // previous value is kept.
                                    iCommunictionMode = 2;
                                    bDone = true;
                                    if (tcpFrame.Data[0] == 0 && tcpFrame.Data[1] == 0 && tcpFrame.Data[2] == 0 && tcpFrame.Data[3] == 0)
                                    {
                                        DistCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                        bDone = true;
                                    }
                                }
                                else
                                {
                                    // Any other complete frame calls DistanceCalibrate.
                                    DistanceCalibrate();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 10 accepts command 4 with sub-command 5 and follows the same rule
                        // as mode 9: the value in bytes 4–7 is stored, here into
                        // AnglCalibratePars, only when the first four payload bytes are zero.
                        case 10:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 4 && tcpFrame.SubCmdType == 5)
                                {
                                    iCommunictionMode = 2;
                                    bDone = true;
                                    if (tcpFrame.Data[0] == 0 && tcpFrame.Data[1] == 0 && tcpFrame.Data[2] == 0 && tcpFrame.Data[3] == 0)
                                    {
                                        AnglCalibratePars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    }
                                }
                                else
                                {
                                    AngleCalibrate();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 11 accepts command 4 with sub-command 7, whose payload holds two
                        // 32-bit little-endian values in bytes 0–3 and 4–7.
                        case 11:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 4 && tcpFrame.SubCmdType == 7)
                                {
                                    int DistanceBeforeAdjust = 0;
                                    int DistanceAfterAdjust = 0;
                                    DistanceBeforeAdjust = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    DistanceAfterAdjust = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);

                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other complete frame calls DistanceSmallChange.
                                    DistanceSmallChange();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 12 accepts command 4 with sub-command 6 and decodes the same
                        // two-value layout as mode 11 into locals of this block.
                        case 12:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 4 && tcpFrame.SubCmdType == 6)
                                {
                                    int AngleBeforeAdjust = 0;
                                    int AngleAfterAdjust = 0;
                                    AngleBeforeAdjust = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    AngleAfterAdjust = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);

                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other complete frame calls AngleSmallChange.
                                    AngleSmallChange();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 15 is entered from mode 1. It expects the device-information reply,
                        // command 1 with sub-command 1, and then compares the reported model with
                        // the one held in ps.
                        case 15:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 1 && tcpFrame.SubCmdType == 1)
                                {
                                    // Each text field is a fixed byte range, one char per byte:
                                    // model in bytes 0–14 (15 chars), SN in bytes 40–71 (32
                                    // chars), then five 4-byte version fields starting at 72, 76,
                                    // 80, 84 and 88. Bytes 15–39 are skipped, and zero bytes
                                    // inside a range become '\0' characters in the string, so the
                                    // model comparisons below need all 15 characters to match.
                                    ModelNumber = "";
                                    for (int i = 0; i < 15; i++) ModelNumber += ((char)tcpFrame.Data[i]).ToString();
                                    SN = "";
                                    for (int i = 40; i < 72; i++) SN += ((char)tcpFrame.Data[i]).ToString();
                                    MCUVersion = "";
                                    for (int i = 72; i < 76; i++) MCUVersion += ((char)tcpFrame.Data[i]).ToString();
                                    BottomFPGAVersion = "";
                                    for (int i = 76; i < 80; i++) BottomFPGAVersion += ((char)tcpFrame.Data[i]).ToString();
                                    MeasureFPGAVersion = "";
                                    for (int i = 80; i < 84; i++) MeasureFPGAVersion += ((char)tcpFrame.Data[i]).ToString();
                                    DirtyVersion = "";
                                    for (int i = 84; i < 88; i++) DirtyVersion += ((char)tcpFrame.Data[i]).ToString();
                                    HardWareVersion = "";
                                    for (int i = 88; i < 92; i++) HardWareVersion += ((char)tcpFrame.Data[i]).ToString();

                                    // An exact match with the model of the current project
                                    // finishes the connection: the mode returns to 2, then
                                    // InitTools runs and a success message is shown, all inside
                                    // one synchronous Invoke.
                                    if (ps.ModelNumber == ModelNumber)
                                    {
                                        iCommunictionMode = 2;
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            MessageBox.Show("设备连接成功！");
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    else if (ModelNumber == "RALTAVEL-0427BP" || ModelNumber == "RALTAVEL-0827BP" || ModelNumber == "RALTAVEL-1227BP" || ModelNumber == "RALTAVEL-1627BP")
                                    {
                                        // A reported model that differs from ps but is one of the
                                        // four listed strings is offered as a switch in a Yes/No
                                        // prompt.
                                        DisplayInfo = "当前设备型号是：" + ps.ModelNumber + "，是否切换到" + ModelNumber + "？\n（匹配后将建新项目，当前编辑将清空！）";
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            // The prompt is shown on the UI thread while this
                                            // worker blocks in Invoke, so the loop resumes only
                                            // after the user answers.
                                            if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show(this, DisplayInfo, "设备类型匹配提示！", System.Windows.Forms.MessageBoxButtons.YesNo,
                                                        System.Windows.Forms.MessageBoxIcon.Exclamation))
                                            {
                                                // Yes: user data is reset first, then the new model
                                                // is stored in ps, its configuration is loaded and
                                                // the views are refreshed, and only after that is
                                                // the choice saved to the registry.
                                                InitialUserData();
                                                ps.ModelNumber = ModelNumber;
                                                GetConfiguration(ps);
                                                AllViewWindowsRefresh();
                                                // The chosen model is stored under
                                                // HKEY_CURRENT_USER\SoftWare\RALTAVEL as the string
                                                // value ModelNumber.
                                                Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.CurrentUser;
                                                Microsoft.Win32.RegistryKey software = HKLM.OpenSubKey("SoftWare", true);
                                                Microsoft.Win32.RegistryKey aimdir = software.CreateSubKey("RALTAVEL");
                                                aimdir.SetValue("ModelNumber", ps.ModelNumber, Microsoft.Win32.RegistryValueKind.String);
                                                iCommunictionMode = 2;
                                                InitTools();
                                                MessageBox.Show("设备连接成功！");
                                            }
                                            else
                                            {
                                                // No: the mode returns to 0, ConnectionClose ends
                                                // the session, and setting the captured bBreak makes
                                                // the loop exit as soon as Invoke returns.
                                                iCommunictionMode = 0;
                                                ConnectionClose();
                                                InitTools();
                                                MessageBox.Show("设备连接失败！");
                                                bBreak = true;
                                            }
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    else
                                    {
                                        // Any other model is refused. iCommunictionMode is left at
                                        // 15, and bBreak is set on the worker only after the
                                        // message box closes, because Invoke waits for the
                                        // delegate to finish.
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
                                    // Any frame other than the device-information reply calls
                                    // ReadDeviceInfo.
                                    ReadDeviceInfo();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 17 accepts command 7 with sub-command 1. MotorSpeedPar comes from
                        // bytes 0–3 and AngleResolutionPar from bytes 4–7.
                        case 17:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 7 && tcpFrame.SubCmdType == 1)
                                {
                                    MotorSpeedPar = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    AngleResolutionPar = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    // The raw angle value is divided by 1000, so a raw 250 is
                                    // stored as 0.25.
                                    AngleResolutionPar /= 1000.0;
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other complete frame calls ReadDevicePars.
                                    ReadDevicePars();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 18 takes command 7 with sub-command 2 as confirmation. Bytes 0–7
                        // are decoded only into locals of this block, so no field changes.
                        case 18:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 7 && tcpFrame.SubCmdType == 2)
                                {
                                    int setMotorSpeedPars = tcpFrame.Data[0] + (tcpFrame.Data[1] << 8) + (tcpFrame.Data[2] << 16) + (tcpFrame.Data[3] << 24);
                                    int setAngleResolutionPars = tcpFrame.Data[4] + (tcpFrame.Data[5] << 8) + (tcpFrame.Data[6] << 16) + (tcpFrame.Data[7] << 24);
                                    iCommunictionMode = 2;
                                    bDone = true;
                                }
                                else
                                {
                                    // Any other complete frame calls WriteDevicePars.
                                    WriteDevicePars();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 20 polls in 10 ms steps like mode 1, so a pass waits at most about
                        // 100 ms. It accepts command 8 with sub-command 1.
                        case 20:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(10);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 8 && tcpFrame.SubCmdType == 1)
                                {
                                    // The first 10 payload elements go to iADC and elements 10–19
                                    // to iADCBase. A payload shorter than 20 bytes makes
                                    // Array.Copy throw, which ends the loop through the general
                                    // catch.
                                    Array.Copy(tcpFrame.Data, iADC, 10);
                                    Array.Copy(tcpFrame.Data, 10, iADCBase, 0, 10);
                                    iCommunictionMode = 2;
                                    // Completion in this mode is signalled through bReadAdcDone
                                    // rather than bDone.
                                    bReadAdcDone = true;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // Any other complete frame calls ReadSmudgeData.
                                    ReadSmudgeData();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 19 accepts command 8 with sub-command 7 and copies only the first
                        // 10 payload elements into iADC; iADCBase is left unchanged.
                        case 19:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(10);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 8 && tcpFrame.SubCmdType == 7)
                                {
                                    Array.Copy(tcpFrame.Data, iADC, 10);
                                    iCommunictionMode = 2;
                                    bReadAdcDone = true;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // Any other complete frame calls ReadSmudgeResult.
                                    ReadSmudgeResult();
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 100 waits for command 0 with sub-command 2 to confirm a disconnect.
                        case 100:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;
                                if (m == 0) Array.Clear(g, 0, g.Length);

                                if (tcpFrame.CmdType == 0 && tcpFrame.SubCmdType == 2)
                                {
                                    // The loop ends and the mode drops to 0. The stored port name
                                    // is cleared here, and the lines after the loop clear it again
                                    // and close serialPort1.
                                    bBreak = true;
                                    iCommunictionMode = 0;
                                    strRadarSerialPortName = "";
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        InitTools();
                                        MessageBox.Show("连接已断开！");
                                    };
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                                else
                                {
                                    // Any other complete frame calls ConnectionClose.
                                    ConnectionClose();
                                }
                                tcpFrame.Initialize();

                            }
                            break;

                        // Mode 28 accepts a scan frame, command 9 with sub-command 19, and turns
                        // it into points for drawing.
                        case 28:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 9 && tcpFrame.SubCmdType == 19)
                                {
                                    // For point i, two payload bytes at offset 4 + 2i, low byte
                                    // first, give a value that is then doubled: 100 and 0 give
                                    // 200. The angle in degrees is i × dAngleResolution −
                                    // dStartAngle; with a resolution of 0.5, a start of 45 and i =
                                    // 180 that is 45°, so X and Y are both about 141.4. The
                                    // payload must hold 4 + 2 × iPointCount bytes.
                                    for (int i = 0; i < Program.iPointCount; ++i)
                                    {
                                        iRecvScanData[i] = (tcpFrame.Data[4 + 2 * i] + tcpFrame.Data[5 + 2 * i] * 256) * 2;
                                        ptsScan[i].X = (float)(iRecvScanData[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180.0));
                                        ptsScan[i].Y = (float)(iRecvScanData[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180.0));
                                    }
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        picMain.Invalidate();
                                    };
                                    // BeginInvoke queues the repaint without waiting for it, so
                                    // the loop goes straight on to the next request while picMain
                                    // repaints on the UI thread.
                                    this.BeginInvoke(myDelegateWithoutParameter);
                                    // While BeingScanning is set, each scan frame requests the
                                    // next one straight away; once it is cleared, the next frame
                                    // returns the loop to mode 2.
                                    if (BeingScanning)
                                    {
                                        ReadScanBoundary(0, Program.iPointCount);
                                    }
                                    else
                                    {
                                        iCommunictionMode = 2;
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                        };
                                        // InitTools is queued with BeginInvoke here, so the worker
                                        // does not wait for it to finish.
                                        this.BeginInvoke(myDelegateWithoutParameter);
                                    }
                                }
                                else
                                {
                                    // Any other complete frame requests the scan again over the
                                    // full point range.
                                    ReadScanBoundary(0, Program.iPointCount);
                                }
                                tcpFrame.Initialize();
                            }
                            break;

                        // Mode 29 reads profile data as a chain of frames. Command 9 with
                        // sub-command 43 is a status reply, and any other complete frame is
                        // treated as profile data and passed to GetMinBoundary.
                        case 29:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                if (tcpFrame.CmdType == 9 && tcpFrame.SubCmdType == 43)
                                {
                                    // A status byte of 1 requests more profile data. Any other
                                    // value ends the exchange, and the UI thread then records an
                                    // undo step and clears bSaved.
                                    if (tcpFrame.Data[0] == 1)
                                    {
                                        ReadMiniProfileData();
                                    }
                                    else 
                                    {
                                        iCommunictionMode = 2;
                                        myDelegateWithoutParameter = delegate ()
                                        {
                                            InitTools();
                                            saveRedoOrUndoStep();
                                            bSaved = false;
                                        };
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                }
                                else
                                {
                                    // GetMinBoundary receives the payload of whatever frame
                                    // arrived, and bPointsEdited is set on the worker before the
                                    // repaint is queued.
                                    GetMinBoundary(tcpFrame.Data);

                                    bPointsEdited = true;
                                    myDelegateWithoutParameter = delegate ()
                                    {
                                        picMain.Invalidate();
                                        // iCurrentFieldSet is read when the delegate runs on the
                                        // UI thread, not when it is queued. Values 0–15 repaint
                                        // picView1 to picView16, and any other value repaints only
                                        // picMain.
                                        switch (iCurrentFieldSet)
                                        {
                                            case 0:
                                                picView1.Invalidate();
                                                break;
                                            case 1:
                                                picView2.Invalidate();
                                                break;
                                            case 2:
                                                picView3.Invalidate();
                                                break;
                                            case 3:
                                                picView4.Invalidate();
                                                break;
                                            case 4:
                                                picView5.Invalidate();
                                                break;
                                            case 5:
                                                picView6.Invalidate();
                                                break;
                                            case 6:
                                                picView7.Invalidate();
                                                break;
                                            case 7:
                                                picView8.Invalidate();
                                                break;
                                            case 8:
                                                picView9.Invalidate();
                                                break;
                                            case 9:
                                                picView10.Invalidate();
                                                break;
                                            case 10:
                                                picView11.Invalidate();
                                                break;
                                            case 11:
                                                picView12.Invalidate();
                                                break;
                                            case 12:
                                                picView13.Invalidate();
                                                break;
                                            case 13:
                                                picView14.Invalidate();
                                                break;
                                            case 14:
                                                picView15.Invalidate();
                                                break;
                                            case 15:
                                                picView16.Invalidate();
                                                break;
                                        }

                                    };
                                    this.BeginInvoke(myDelegateWithoutParameter);
                                    // While scanning, the next block of profile data is requested;
                                    // otherwise MiniProfileMeasure(false) is called.
                                    if (BeingScanning)
                                    {
                                        ReadMiniProfileData();
                                    }
                                    else
                                    {
                                        MiniProfileMeasure(false);
                                    }
                                }
                                // The frame is reset after both branches, so the next chunk starts
                                // an empty frame.
                                tcpFrame.Initialize();
                            }
                            break;

                        // Modes 30, 40, 50 and 60 pass every complete frame to one method each
                        // without checking its command. They do not call tcpFrame.Initialize, so
                        // the frame is still filled when that method runs.
                        case 30:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                // UploadConfiguration is called once for each completed frame
                                // while the loop stays in mode 30.
                                UploadConfiguration();
                            }
                            break;

                        case 40:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                // DownloadConfiguration is called once for each completed frame in
                                // mode 40.
                                DownloadConfiguration();
                            }
                            break;

                        case 50:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                // UploadConfigurationRealTime is called once for each completed
                                // frame in mode 50.
                                UploadConfigurationRealTime();
                            }
                            break;

                        case 60:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                ++iTimesToBreak;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while ((n < iReceiveBytesCount) && (iCount < 10))
                                {
                                    Thread.Sleep(50);
                                    n = serialPort1.BytesToRead;
                                    ++iCount;
                                }
                                iCount = 0;
                                try
                                {
                                    n = serialPort1.Read(g, m, 30000 - m);
                                }
                                catch (TimeoutException)
                                {
                                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                                    tcpFrame.Initialize();
                                    m = 0;
                                    continue;
                                }
                                m += n;
                                SerialPortTcpDataHandle(g, ref m, tcpFrame);
                                if (!tcpFrame.RecvAll) continue;

                                if (m == 0) Array.Clear(g, 0, g.Length);
                                // RealTimeDiagnose is called once for each completed frame in mode
                                // 60.
                                RealTimeDiagnose();
                            }
                            break;
                        // Any mode without a case, including a value set by a request method
                        // before its case exists, does nothing here.
                        default:
                            break;
                    }


                    // A bBreak set by a case, including one set inside an Invoke delegate, ends
                    // the loop here before the give-up check can show a second message.
                    if (bBreak) break;

                    // iTimesToBreak grows only on the resend path, and it is cleared only here and
                    // in idle mode 2, so it counts resends since the last idle pass; the sixth one
                    // ends the loop.
                    if (iTimesToBreak > 5)
                    {
                        bBreak = true;
                        iSendCount = 0;
                        iTimesToBreak = 0;

                        // The loop stops in every mode, and the message depends on the mode. In
                        // mode 1 only a failure message is shown, and the mode is left at 1.
                        if (iCommunictionMode == 1)
                        {
                            myDelegateWithoutParameter = delegate ()
                            {
                                MessageBox.Show(this, "设备连接失败！");
                            };
                            this.Invoke(myDelegateWithoutParameter);
                        }
                        else if (iCommunictionMode == 30 || iCommunictionMode == 40 || iCommunictionMode == 60)
                        {
                            // For modes 30, 40 and 60, bOverTime is also set before the mode
                            // returns to 0 and the views are refreshed.
                            bOverTime = true;
                            iCommunictionMode = 0;
                            myDelegateWithoutParameter = delegate ()
                            {
                                InitTools();
                                AllViewWindowsRefresh();
                                MessageBox.Show("通信异常！");
                            };
                            this.Invoke(myDelegateWithoutParameter);
                        }
                        else
                        {
                            // Every other mode, 50 included, returns to mode 0 with the same
                            // refresh and message but leaves bOverTime unchanged.
                            iCommunictionMode = 0;
                            myDelegateWithoutParameter = delegate ()
                            {
                                InitTools();
                                AllViewWindowsRefresh();
                                MessageBox.Show("通信异常！");
                            };
                            this.Invoke(myDelegateWithoutParameter);
                        }
                    }
                }

                // These lines run when the loop exits normally; the general catch below repeats
                // them, the ThreadAbortException catch does not.
                strRadarSerialPortName = "";
                serialPort1.Close();
            }
            catch (ThreadAbortException)
            { }
            catch (Exception ex)
            {
                // The port name is cleared and the port closed as on a normal exit. The exception
                // is then captured by the delegate and shown on the UI thread, and Invoke waits
                // until the message box is closed before the thread ends.
                strRadarSerialPortName = "";
                serialPort1.Close();
                myDelegateWithoutParameter = delegate ()
                {
                    MessageBox.Show(ex.Message);
                };
                this.Invoke(myDelegateWithoutParameter);
            }
        }
        #endregion
    }
}
