/*
 * Builds request frames for a connected device in the shared bsnd buffer and sends them over the
 * serial port or a TCP socket, with one method per request kind. Each frame has a four-byte fixed
 * header and a little-endian length word at indexes 4 and 5. A little-endian 16-bit checksum sits
 * at indexes 6 and 7, two command bytes at 8 and 9, and any payload follows. Before sending, each
 * method zeroes the shared counters and stores the expected reply and request byte counts in
 * shared fields. iCommunicationSelection chooses the transport.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO.Ports;

namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        /// <summary>
        /// Angle small change
        /// </summary>
        private void AngleSmallChange()
        {
            // Any exception from building or sending the frame ends the method without rethrowing,
            // so the caller gets no error signal.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                // The length word equals the byte count from index 8 to the end of the frame plus
                // two: here 10 + 2 = 12. The other requests follow the same rule (2 + 2 = 4, 22 +
                // 2 = 24).
                bsnd[4] = 0x0C;
                bsnd[5] = 0x00;
                bsnd[8] = 0x04;
                bsnd[9] = 0x06;
                // The direction takes one byte, and bytes 11 to 13 are zero padding before the
                // step count.
                bsnd[10] = (byte)AngleDirection;
                bsnd[11] = 0;
                bsnd[12] = 0;
                bsnd[13] = 0;
                // AngleSteps is written as a 32-bit little-endian value, so 300 (0x0000012C)
                // becomes 0x2C, 0x01, 0x00, 0x00 at bytes 14 to 17.
                bsnd[14] = (byte)AngleSteps;
                bsnd[15] = (byte)(AngleSteps >> 8);
                bsnd[16] = (byte)(AngleSteps >> 16);
                bsnd[17] = (byte)(AngleSteps >> 24);
                // The checksum adds bytes 8 to 17. With direction 1 and 300 steps, that is 4 + 6 +
                // 1 + 44 + 1 = 56, so byte 6 is 0x38 and byte 7 is 0x00. Ten bytes can total at
                // most 2550, so the UInt16 never wraps.
                UInt16 sum = 0;
                for (int i = 8; i < 18; i++)
                {
                    sum += (UInt16)(bsnd[i]);
                }
                bsnd[6] = (byte)(sum);
                bsnd[7] = (byte)(sum >> 8);
                // The reply is expected to be 22 bytes long, while the request is 18.
                iReceiveBytesCount = 22;
                iSendBytesCount = 18;
                // A value of 0 selects the serial port, and any other value sends through
                // TcpSocket.
                if (iCommunicationSelection == 0)
                {
                    // The threshold makes the serial DataReceived event wait until that many bytes
                    // are buffered. Discarding both buffers keeps bytes left from an earlier
                    // exchange out of this reply.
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
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Distance small change
        /// </summary>
        private void DistanceSmallChange()
        {
            // Builds the same 18-byte frame as AngleSmallChange, but with command byte 9 set to
            // 0x07 and the distance direction and step count in place of the angle ones.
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
                bsnd[10] = (byte)DistanceDirection;
                bsnd[11] = 0;
                bsnd[12] = 0;
                bsnd[13] = 0;
                bsnd[14] = (byte)DistanceSteps;
                bsnd[15] = (byte)(DistanceSteps >> 8);
                bsnd[16] = (byte)(DistanceSteps >> 16);
                bsnd[17] = (byte)(DistanceSteps >> 24);
                // With direction 0 and 1000 steps (0x03E8), the checksum is 4 + 7 + 0 + 0xE8 +
                // 0x03 = 246, giving 0xF6 and 0x00.
                UInt16 sum = 0;
                for (int i = 8; i < 18; i++)
                {
                    sum += (UInt16)(bsnd[i]);
                }
                bsnd[6] = (byte)(sum);
                bsnd[7] = (byte)(sum >> 8);
                iReceiveBytesCount = 22;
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
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Read Device Information
        /// </summary>
        private void ReadDeviceInfo()
        {
            // This request carries no payload, only the two command bytes, and asks for a 102-byte
            // reply.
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
                bsnd[8] = 0x01;
                bsnd[9] = 0x01;
                // The checksum is 0x01 + 0x01 = 2, stored as 0x02 and 0x00.
                UInt16 sum = 0;
                for (int i = 8; i < 10; i++)
                {
                    sum += (UInt16)(bsnd[i]);
                }
                bsnd[6] = (byte)(sum);
                bsnd[7] = (byte)(sum >> 8);
                iReceiveBytesCount = 102;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 102;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Write Device Information
        /// </summary>
        private void WriteDeviceInfo()
        {
            // The frame length here comes from the iInfo fields instead of a literal, so those
            // fields set the frame layout.
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xFA;
                bsnd[1] = 0x5A;
                bsnd[2] = 0xA5;
                bsnd[3] = 0xAA;
                // The length word's low byte comes from iInfoSampleCountBit and its high byte is
                // zero, so the length must fit in one byte.
                bsnd[4] = iInfoSampleCountBit;
                bsnd[5] = 0x00;
                bsnd[8] = 0x01;
                bsnd[9] = 0x02;
                // The model area is cleared first so a shorter model number is zero-padded instead
                // of keeping bytes from an earlier frame.
                Array.Clear(bsnd, 10, iInfoDevTypeBit);
                for (int i = 0; i < ModelNumber.Length; i++)
                {
                    // Copying stops at the first zero element or after iInfoDevTypeBit elements,
                    // and each element keeps only its low 8 bits. For example, "AB" writes 0x41
                    // and 0x42 at bytes 10 and 11.
                    if (ModelNumber[i] == 0) break;
                    if (i >= iInfoDevTypeBit) break;
                    bsnd[10 + i] = (byte)ModelNumber[i];
                }
                // The serial number uses the fixed 32-byte area from index 50 to 81, cleared and
                // filled by the same rules as the model number.
                Array.Clear(bsnd, 50, 32);
                for (int i = 0; i < SN.Length; i++)
                {
                    if (SN[i] == 0) break;
                    if (i >= 32) break;
                    bsnd[50 + i] = (byte)SN[i];
                }

                // The checksum covers bytes 8 up to but not including iInfoHardVerBit. That same
                // value is also the number of bytes sent and the reply length expected.
                UInt16 sum = 0;
                for (int i = 8; i < (iInfoHardVerBit); i++)
                {
                    sum += (UInt16)(bsnd[i]);
                }
                bsnd[6] = (byte)(sum);
                bsnd[7] = (byte)(sum >> 8);
                iReceiveBytesCount = iInfoHardVerBit;
                iSendBytesCount = iInfoHardVerBit;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = iInfoHardVerBit;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, iInfoHardVerBit);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, iInfoHardVerBit, SocketFlags.None);
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Read Echo Data
        /// </summary>
        private void ReadEchoData()
        {
            // This request carries no payload and waits for a 30-byte reply. Its checksum is 0x07
            // + 0x03 = 10, stored as 0x0A and 0x00.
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
                UInt16 sum = 0;
                for (int i = 8; i < 10; i++)
                {
                    sum += (UInt16)(bsnd[i]);
                }
                bsnd[6] = (byte)(sum);
                bsnd[7] = (byte)(sum >> 8);
                iReceiveBytesCount = 30;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 30;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 10);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 10, SocketFlags.None);
                }
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Write Echo Data
        /// </summary>
        private void WriteEchoData()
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
                // Only the low 8 bits of ps.EchoData are sent. Bytes 11 to 29 are zeroed so the
                // frame is always 30 bytes.
                bsnd[10] = (byte)ps.EchoData;
                for (int i = 11; i < 30; i++)
                {
                    bsnd[i] = 0;
                }
                // Only bytes 8, 9 and 10 can be non-zero, so the sum is 7 + 4 + the echo byte. An
                // echo value of 5 gives 16, stored as 0x10 and 0x00.
                UInt16 sum = 0;
                for (int i = 8; i < 30; i++)
                {
                    sum += (UInt16)(bsnd[i]);
                }
                bsnd[6] = (byte)(sum);
                bsnd[7] = (byte)(sum >> 8);
                // The reply is expected to match the request length of 30 bytes.
                iReceiveBytesCount = 30;
                iSendBytesCount = 30;
                if (iCommunicationSelection == 0)
                {
                    serialPort1.ReceivedBytesThreshold = 30;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 30);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, 30, SocketFlags.None);
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
