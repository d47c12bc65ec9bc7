/*
 * Builds and sends request frames that read or write device settings over either a serial port or
 * a TCP socket, plus one helper that reshapes the result list's columns for a work mode. Every
 * request method fills the shared buffer bsnd in place: four fixed leading bytes, a little-endian
 * length at 4-5 counting the bytes from index 6 to the end, a 16-bit additive checksum at 6-7 over
 * bytes 8 onward, a two-byte selector at 8-9, then any payload. Before sending, each request
 * method zeroes iSendCount and iCount and records the frame size in iSendBytesCount and the
 * expected reply size in iReceiveBytesCount. An iCommunicationSelection of 0 picks serialPort1 and
 * any other value picks TcpSocket. Because bsnd and these fields are shared, each call overwrites
 * what the previous request left, so they always describe only the most recent request.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Adjusts listView1's columns to psConfig.WorkMode: mode 1 shows two protect columns, mode
        /// 2 shows three, and any other value leaves both the columns and the header texts
        /// untouched. The IndexOf checks make each branch idempotent, so applying the same mode
        /// twice neither removes a column that is already gone nor inserts Protect3 a second time.
        /// </summary>
        private void serialPortRealTimeGetConfig(ProjectSerialize psConfig)
        {
            switch (psConfig.WorkMode)
            {
                case 1://保护区模式
                    if (-1 != listView1.Columns.IndexOf(Protect3))
                    {
                        listView1.Columns.Remove(Protect3);
                    }
                    // Mode 2 gives Protect1 and Protect2 different header texts, so mode 1 has to
                    // set them back as well as drop the third column.
                    Protect1.Text = "保护区1";
                    Protect2.Text = "保护区2";
                    break;
                case 2://告警模式
                    if (-1 == listView1.Columns.IndexOf(Protect3))
                    {
                        listView1.Columns.Insert(5, Protect3);//不能用add，物理位置依然不在'输出时间'的下一列，依然显示在最后 add的作用只是把container里面的protect3
                        Protect3.DisplayIndex = 5;//然后添加到界面上,而insert的意思是把protect3插入到第五列以后的位置上 正确的
                    }
                    // All three headers are rewritten each time, so switching from mode 1 to mode
                    // 2 relabels the two columns that were already showing.
                    Protect1.Text = "保护区";
                    Protect2.Text = "告警区1";
                    Protect3.Text = "告警区2";
                    break;
            }
        }

        /// <summary>
        /// Sends the bare request selected by 0x01, 0x01 and expects a 102-byte reply. Worked
        /// checksum: bytes 8 and 9 sum to 0x01 + 0x01 = 2, so bsnd[6] = 0x02 and bsnd[7] = 0x00.
        /// </summary>
        private void ReadDeviceInfo()        //读取设备信息
        {
            // Any exception from the port or the socket is caught and dropped, so a closed port or
            // a broken connection ends the method silently, possibly after the counters and size
            // fields have already been updated.
            try
            {
                // The counters are zeroed before the frame is built so that the tracking of this
                // exchange starts from zero and not from the previous request's count.
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                // Bytes 4-5 hold, low byte first, the number of frame bytes from index 6 onward:
                // checksum (2) + selector (2) = 4, which gives a 10-byte frame.
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x01;
                bsnd[9] = 0x01;
                // The checksum is a running UInt16 sum of every byte from index 8 to the end of
                // the frame. The compound addition wraps modulo 65536 in the default unchecked
                // context, and the result is split low byte first into bytes 6 and 7.
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                // iReceiveBytesCount records the reply size this request expects (52 + 50 = 102
                // bytes) and iSendBytesCount records the frame size; the next request overwrites
                // both.
                iReceiveBytesCount = 52 + 50;
                iSendBytesCount = 10;
                // Only the serial path sets a receive threshold and clears buffers; the TCP branch
                // just sends the same 10 bytes.
                if (0 == iCommunicationSelection)
                {
                    // ReceivedBytesThreshold makes the SerialPort raise DataReceived only once
                    // that many bytes are buffered, so it is matched to the expected reply size
                    // before writing.
                    serialPort1.ReceivedBytesThreshold = 52 + 50;
                    // Discarding both buffers before Write keeps leftover bytes from an earlier
                    // exchange from being read as the start of this reply. Doing it after Write
                    // could throw away part of the reply itself.
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Writes the model number and serial number as one 82-byte frame: 10 header and selector
        /// bytes, a 40-byte model field at 10-49 and a 32-byte serial field at 50-81, with 76
        /// (0x4C) bytes counted from index 6.
        /// </summary>
        private void WriteDeviceInfo()      //写入设备信息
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
                bsnd[4] = 0x4C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x01;
                bsnd[9] = 0x02;
                // Zeroing 10-81 first pads both text fields. A value that is shorter than its
                // field, or that stops early at a zero element, leaves zeros in bsnd rather than
                // bytes from the previous frame.
                Array.Clear(bsnd, 10, 72);
                // Copies ModelNumber until 40 elements or the first zero element, whichever comes
                // first. Each element is cast to byte, which keeps only its low eight bits.
                // Example: a 12-element value fills 10-21 and leaves 22-49 at zero.
                for (int i = 0; i < ModelNumber.Length; i++)
                {
                    if (i >= 40)
                    {
                        break;
                    }
                    if (ModelNumber[i] == 0)
                    {
                        break;
                    }
                    bsnd[10 + i] = (byte)ModelNumber[i];
                }
                // SN follows the same rule with a 32-element cap, starting at index 50 so that it
                // cannot run into the model field. A 40-element SN stops after 32 elements, at
                // index 81.
                for (int i = 0; i < SN.Length; i++)
                {
                    if (i >= 32)
                    {
                        break;
                    }
                    if (SN[i] == 0)
                    {
                        break;
                    }
                    bsnd[50 + i] = (byte)SN[i];
                }
                UInt16 tmp = 0;
                // The checksum covers all 74 bytes from 8 to 81. Even at 255 each the total is
                // 18870, which fits in UInt16 without wrapping.
                for (int j = 8; j < 82; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                // A reply of 82 bytes is expected, the same length as the frame sent.
                iReceiveBytesCount = 76 + 6;
                iSendBytesCount = 82;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 76 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 82);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 82, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Asks for EepromDataLenth bytes starting at EepromAddress, so both must be set before the
        /// call. The request body is 12 bytes (the selector plus two 32-bit values), so the frame
        /// is always 18 bytes while the expected reply grows with the requested length.
        /// </summary>
        private void ReadEepromData()                               //读取存储器数据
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
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x02;
                bsnd[9] = 0x01;
                // The address and then the length are each split into four bytes, least
                // significant first. Example: address 0x00001234 becomes 0x34, 0x12, 0x00, 0x00 in
                // bytes 10-13.
                bsnd[10] = (byte)this.EepromAddress;
                bsnd[11] = (byte)(this.EepromAddress >> 8);
                bsnd[12] = (byte)(this.EepromAddress >> 16);
                bsnd[13] = (byte)(this.EepromAddress >> 24);
                bsnd[14] = (byte)this.EepromDataLenth;
                bsnd[15] = (byte)(this.EepromDataLenth >> 8);
                bsnd[16] = (byte)(this.EepromDataLenth >> 16);
                bsnd[17] = (byte)(this.EepromDataLenth >> 24);
                UInt16 tmp = 0;
                for (int j = 8; j < 18; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                // The expected reply is 18 bytes plus the data. For EepromDataLenth = 64 that is
                // 82, and the serial threshold is set to the same 82.
                iReceiveBytesCount = 18 + this.EepromDataLenth;
                iSendBytesCount = 18;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 18 + this.EepromDataLenth;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Writes EepromDataLenth bytes from EepromDatas to the device at EepromAddress, using the
        /// same 18-byte prefix as ReadEepromData with the data appended from index 18. EepromDatas
        /// must hold at least that many bytes and bsnd at least 18 + EepromDataLenth, otherwise the
        /// copy throws and the catch ends the call with nothing sent.
        /// </summary>
        private void WriteEepromData()    //写入存储器数据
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
                // Only the low byte of 12 + EepromDataLenth is stored and byte 5 stays zero, so
                // the length field matches the body only while EepromDataLenth is at most 243.
                // Example: a length of 64 gives 0x0C + 64 = 76 = 0x4C.
                bsnd[4] = (byte)(0x0C + this.EepromDataLenth);
                bsnd[5] = 0x00;
                bsnd[8] = 0x02;
                bsnd[9] = 0x02;
                bsnd[10] = (byte)this.EepromAddress;
                bsnd[11] = (byte)(this.EepromAddress >> 8);
                bsnd[12] = (byte)(this.EepromAddress >> 16);
                bsnd[13] = (byte)(this.EepromAddress >> 24);
                bsnd[14] = (byte)this.EepromDataLenth;
                bsnd[15] = (byte)(this.EepromDataLenth >> 8);
                bsnd[16] = (byte)(this.EepromDataLenth >> 16);
                bsnd[17] = (byte)(this.EepromDataLenth >> 24);
                for (int i = 0; i < this.EepromDataLenth; i++)
                {
                    bsnd[18 + i] = EepromDatas[i];
                }
                UInt16 tmp = 0;
                // Unlike the fixed-size commands, the checksum range ends at 18 + EepromDataLenth,
                // so it includes every data byte. With many large bytes the UInt16 sum wraps: 300
                // bytes of 0xFF alone add 76500, which is stored as 76500 - 65536 = 10964.
                for (int j = 8; j < (18 + this.EepromDataLenth); j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                // The reply is expected to be as long as the frame sent, 18 + EepromDataLenth
                // bytes, and the serial threshold uses the same count.
                iReceiveBytesCount = 18 + this.EepromDataLenth;
                iSendBytesCount = 18 + this.EepromDataLenth;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 18 + this.EepromDataLenth;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18 + this.EepromDataLenth);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18 + this.EepromDataLenth, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds the same frame as ReadEepromData, reusing EepromAddress and EepromDataLenth, and
        /// differs only in selector byte 9 (0x03 instead of 0x01). The reply size is computed the
        /// same way, 18 plus the requested length.
        /// </summary>
        private void ReadHackerData()                               //读取加密信息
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
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x02;
                bsnd[9] = 0x03;
                bsnd[10] = (byte)this.EepromAddress;
                bsnd[11] = (byte)(this.EepromAddress >> 8);
                bsnd[12] = (byte)(this.EepromAddress >> 16);
                bsnd[13] = (byte)(this.EepromAddress >> 24);
                bsnd[14] = (byte)this.EepromDataLenth;
                bsnd[15] = (byte)(this.EepromDataLenth >> 8);
                bsnd[16] = (byte)(this.EepromDataLenth >> 16);
                bsnd[17] = (byte)(this.EepromDataLenth >> 24);
                UInt16 tmp = 0;
                for (int j = 8; j < 18; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 18 + this.EepromDataLenth;
                iSendBytesCount = 18;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 18 + this.EepromDataLenth;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uses the same layout and length rules as WriteEepromData, including the copy from
        /// EepromDatas and the 243-byte limit on the one-byte length field, with selector byte 9
        /// set to 0x04.
        /// </summary>
        private void WriteHackerData()     //写入密钥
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
                bsnd[4] = (byte)(0x0C + this.EepromDataLenth);
                bsnd[5] = 0x00;
                bsnd[8] = 0x02;
                bsnd[9] = 0x04;
                bsnd[10] = (byte)this.EepromAddress;
                bsnd[11] = (byte)(this.EepromAddress >> 8);
                bsnd[12] = (byte)(this.EepromAddress >> 16);
                bsnd[13] = (byte)(this.EepromAddress >> 24);
                bsnd[14] = (byte)this.EepromDataLenth;
                bsnd[15] = (byte)(this.EepromDataLenth >> 8);
                bsnd[16] = (byte)(this.EepromDataLenth >> 16);
                bsnd[17] = (byte)(this.EepromDataLenth >> 24);
                for (int i = 0; i < this.EepromDataLenth; i++)
                {
                    bsnd[18 + i] = EepromDatas[i];
                }
                UInt16 tmp = 0;
                for (int j = 8; j < (18 + this.EepromDataLenth); j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 18 + this.EepromDataLenth;
                iSendBytesCount = 18 + this.EepromDataLenth;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 18 + this.EepromDataLenth;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18 + this.EepromDataLenth);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18 + this.EepromDataLenth, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Requests the network configuration with an empty body and expects a 26-byte reply, the
        /// same size as the frame WriteNetworkSettings sends.
        /// </summary>
        public void ReadNetworkSettings()     //读取网络连接配置
        {
            try
            {
                // Only iSendCount and iCount are reset here; iTimesToBreak keeps whatever value it
                // already had.
                iSendCount = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x03;
                bsnd[9] = 0x01;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 20 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 20 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Sends the address, mask, gateway and two ports as a 26-byte frame whose body from index
        /// 6 is 20 (0x14) bytes.
        /// </summary>
        public void WriteNetworkSettings()     //写入网络连接配置
        {
            try
            {
                iSendCount = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                bsnd[4] = 0x14;
                bsnd[5] = 0x00;
                bsnd[8] = 0x03;
                bsnd[9] = 0x02;
                // CurrentIP, CurrentSubNet and DefaultNetGate are each copied as four bytes in
                // array order into 10-13, 14-17 and 18-21. Each array needs at least four
                // elements, otherwise the indexing throws and nothing is sent.
                for (int i = 10; i < 14; i++)
                {
                    bsnd[i] = CurrentIP[i - 10];
                }
                for (int i = 14; i < 18; i++)
                {
                    bsnd[i] = CurrentSubNet[i - 14];
                }
                for (int i = 18; i < 22; i++)
                {
                    bsnd[i] = DefaultNetGate[i - 18];
                }
                // Ports are sent low byte first and only their low 16 bits are kept. Example:
                // TcpPort 5000 = 0x1388 gives bsnd[24] = 0x88 and bsnd[25] = 0x13.
                bsnd[22] = (byte)UdpPort;
                bsnd[23] = (byte)(UdpPort >> 8);
                bsnd[24] = (byte)TcpPort;
                bsnd[25] = (byte)(TcpPort >> 8);
                UInt16 tmp = 0;
                // The checksum runs over bytes 8-25, so it covers the selector, all twelve address
                // bytes and both ports.
                for (int j = 8; j < 26; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 20 + 6;
                iSendBytesCount = 26;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 20 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 26);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 26, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Requests the calibration parameters with selector 0x04, 0x02 and an empty body; a
        /// 22-byte reply is recorded as expected.
        /// </summary>
        public void ReadCalibratePars()       //读取校准参数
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x02;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 16 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Sends both calibration values in a 22-byte frame: a fixed four-byte word at 10-13,
        /// DistCalibratePars at 14-17 and AnglCalibratePars at 18-21. This write uses selector byte
        /// 9 = 0x01, while ReadCalibratePars uses 0x02.
        /// </summary>
        public void WriteCalibratePars()      //写入校准参数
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
                bsnd[4] = 0x10;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x01;
                // Bytes 10-13 are constant for this command and still fall inside the checksum
                // range 8-21.
                bsnd[10] = 0xAA;
                bsnd[11] = 0x00;
                bsnd[12] = 0x00;
                bsnd[13] = 0x00;
                bsnd[14] = (byte)this.DistCalibratePars;      //采用的小端模式传输程序
                // Example: DistCalibratePars = 1000 (0x3E8) is sent as 0xE8, 0x03, 0x00, 0x00.
                bsnd[15] = (byte)(this.DistCalibratePars >> 8);
                bsnd[16] = (byte)(this.DistCalibratePars >> 16);
                bsnd[17] = (byte)(this.DistCalibratePars >> 24);
                bsnd[18] = (byte)this.AnglCalibratePars;
                bsnd[19] = (byte)(this.AnglCalibratePars >> 8);
                bsnd[20] = (byte)(this.AnglCalibratePars >> 16);
                bsnd[21] = (byte)(this.AnglCalibratePars >> 24);
                UInt16 tmp = 0;
                for (int j = 8; j < 22; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 16 + 6;
                iSendBytesCount = 22;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 22);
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
        /// Triggers distance calibration with selector 0x04, 0x04 and no body; 18 bytes are
        /// expected back. Checksum example: 0x04 + 0x04 = 8, so bytes 6-7 are 0x08, 0x00.
        /// </summary>
        public void DistanceCalibrate()       //距离校准命令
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x04;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 12 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 12 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Same as DistanceCalibrate except that selector byte 9 is 0x05, which also makes the
        /// checksum 0x09.
        /// </summary>
        public void AngleCalibrate()          //角度校准命令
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x05;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 12 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 12 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Sends a step adjustment: AngleDirection in byte 10 with 11-13 zero, and AngleSteps as a
        /// 32-bit little-endian count in 14-17. The frame is 18 bytes and a 22-byte reply is
        /// expected.
        /// </summary>
        public void AngleSmallChange()        //角度微调命令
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
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x06;
                // Only the low eight bits of AngleDirection are sent, so values above 255 wrap;
                // for example, 257 would go out as 0x01.
                bsnd[10] = (byte)(this.AngleDirection);
                bsnd[11] = 0x00;
                bsnd[12] = 0x00;
                bsnd[13] = 0x00;
                // Example: AngleSteps = 300 (0x12C) is sent as 0x2C, 0x01, 0x00, 0x00. With
                // selector 0x04, 0x06 and direction 1, the checksum is 4 + 6 + 1 + 0x2C + 1 = 56 =
                // 0x38.
                bsnd[14] = (byte)(this.AngleSteps);
                bsnd[15] = (byte)(this.AngleSteps >> 8);
                bsnd[16] = (byte)(this.AngleSteps >> 16);
                bsnd[17] = (byte)(this.AngleSteps >> 24);
                UInt16 tmp = 0;
                for (int j = 8; j < 18; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 16 + 6;
                iSendBytesCount = 18;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same frame as AngleSmallChange, with selector byte 9 = 0x07 and DistanceDirection and
        /// DistanceSteps in place of the angle fields; the direction likewise keeps only its low
        /// byte.
        /// </summary>
        public void DistanceSmallChange()       //距离微调命令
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
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x07;
                bsnd[10] = (byte)(this.DistanceDirection);
                bsnd[11] = 0x00;
                bsnd[12] = 0x00;
                bsnd[13] = 0x00;
                bsnd[14] = (byte)(this.DistanceSteps);
                bsnd[15] = (byte)(this.DistanceSteps >> 8);
                bsnd[16] = (byte)(this.DistanceSteps >> 16);
                bsnd[17] = (byte)(this.DistanceSteps >> 24);
                UInt16 tmp = 0;
                for (int j = 8; j < 18; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 16 + 6;
                iSendBytesCount = 18;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Asks the device to restore its defaults with selector 0x04, 0x03. Only a 10-byte reply
        /// is expected, the same size as the request.
        /// </summary>
        public void RecoveryDefaultPars()       //恢复默认参数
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x03;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 10;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Requests status with selector 0x05, 0x01 and expects 22 bytes; the serial threshold is
        /// set to that same size.
        /// </summary>
        private void ReadDeviceStatus()       //读取设备状态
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x05;
                bsnd[9] = 0x01;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 16 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 16 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Requests SampleCount samples starting at StartAngleIndex. Both values go out as 32-bit
        /// little-endian fields, at 10-13 and 14-17.
        /// </summary>
        private void ReadSamplePoints()      //取样数据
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
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x06;
                bsnd[9] = 0x01;
                bsnd[10] = (byte)(this.StartAngleIndex);
                bsnd[11] = (byte)(this.StartAngleIndex >> 8);
                bsnd[12] = (byte)(this.StartAngleIndex >> 16);
                bsnd[13] = (byte)(this.StartAngleIndex >> 24);
                bsnd[14] = (byte)(this.SampleCount);
                bsnd[15] = (byte)(this.SampleCount >> 8);
                bsnd[16] = (byte)(this.SampleCount >> 16);
                bsnd[17] = (byte)(this.SampleCount >> 24);
                UInt16 tmp = 0;
                for (int j = 8; j < 18; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                // The expected reply is a 22-byte fixed part plus two bytes per sample. Example:
                // SampleCount = 100 gives 22 + 200 = 222 bytes.
                iReceiveBytesCount = 16 + 6 + this.SampleCount * 2;
                iSendBytesCount = 18;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Requests the run parameters with selector 0x07, 0x01 and an empty body; 18 bytes are
        /// expected back.
        /// </summary>
        public void ReadDevicePars()         //读取设备运行参数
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x07;
                bsnd[9] = 0x01;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 12 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 12 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Sends MotorSpeedPar as a 32-bit integer at 10-13 and AngleResolutionPar, scaled to
        /// thousandths, at 14-17. The frame is 18 bytes with a 12-byte body.
        /// </summary>
        public void WriteDevicePars()        //写入设备运行参数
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
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x07;
                bsnd[9] = 0x02;
                bsnd[10] = (byte)(this.MotorSpeedPar);
                bsnd[11] = (byte)(this.MotorSpeedPar >> 8);
                bsnd[12] = (byte)(this.MotorSpeedPar >> 16);
                bsnd[13] = (byte)(this.MotorSpeedPar >> 24);
                // The double is multiplied by 1000 and cast to int, which drops any fraction
                // toward zero. Example: 0.25 becomes 250 = 0xFA, so bytes 14-17 are 0xFA, 0x00,
                // 0x00, 0x00; a value such as 0.3333 becomes 333 and the remainder is lost.
                bsnd[14] = (byte)(int)(AngleResolutionPar * 1000d);
                bsnd[15] = (byte)((int)(AngleResolutionPar * 1000d) >> 8);
                bsnd[16] = (byte)((int)(AngleResolutionPar * 1000d) >> 16);
                bsnd[17] = (byte)((int)(AngleResolutionPar * 1000d) >> 24);
                UInt16 tmp = 0;
                for (int j = 8; j < 18; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 12 + 6;
                iSendBytesCount = 18;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 12 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 18);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 18, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Requests echo data with selector 0x07, 0x03 and expects a 30-byte reply, the same size
        /// as the WriteEchoData frame.
        /// </summary>
        private void ReadEchoData()          //读取回波数据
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x07;
                bsnd[9] = 0x03;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 24 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 24 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Sends a single value in a 30-byte frame: the low byte of EchoData at index 10, then 19
        /// zero bytes at 11-29, which gives a 24-byte (0x18) body from index 6.
        /// </summary>
        private void WriteEchoData()         //写入回波数据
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
                bsnd[4] = 0x18;
                bsnd[5] = 0x00;
                bsnd[8] = 0x07;
                bsnd[9] = 0x04;
                bsnd[10] = (byte)this.EchoData;
                // Bytes 11-29 are zeroed explicitly because bsnd still holds the previous frame.
                // Without this, leftover bytes would be sent and added into the checksum.
                for (int i = 11; i < 30; i++)
                {
                    bsnd[i] = 0x00;
                }
                UInt16 tmp = 0;
                for (int j = 8; j < 30; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 24 + 6;
                iSendBytesCount = 30;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.ReceivedBytesThreshold = 24 + 6;
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
                    serialPort1.Write(bsnd, 0, 30);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 30, SocketFlags.None);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Requests smudge data with selector 0x08, 0x01 and records a 30-byte expected reply.
        /// </summary>
        public void ReadSmudgeData()         //读取污染数据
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x08;
                bsnd[9] = 0x01;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 24 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    // ReceivedBytesThreshold is not set here, so the serial port keeps the
                    // threshold left by the previous request.
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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
        /// Requests the smudge result with selector 0x08, 0x07 and records a 20-byte expected
        /// reply. As in ReadSmudgeData, the serial threshold keeps its previous value.
        /// </summary>
        public void ReadSmudgeResult()       //读取污染结果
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
                bsnd[4] = 0x04;
                bsnd[5] = 0x00;
                bsnd[8] = 0x08;
                bsnd[9] = 0x07;
                UInt16 tmp = 0;
                for (int j = 8; j < 10; j++)
                {
                    tmp += bsnd[j];
                }
                bsnd[6] = (byte)tmp;
                bsnd[7] = (byte)(tmp >> 8);
                iReceiveBytesCount = 14 + 6;
                iSendBytesCount = 10;
                if (0 == iCommunicationSelection)
                {
                    serialPort1.DiscardInBuffer();                                      //清空接收缓冲区 
                    serialPort1.DiscardOutBuffer();                                     //清空发送缓冲区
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


    }
}
