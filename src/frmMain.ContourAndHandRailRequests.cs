/*
 * Builds request frames for the measuring device and sends them over a serial port or a TCP
 * socket; iCommunicationSelection picks which, with 0 meaning serial. Each request method fills
 * the shared bsnd buffer in the same layout: four header bytes, a little-endian length, a
 * little-endian 16-bit checksum, then 0x09, a command byte and any payload. Each method also
 * zeroes iSendCount, iTimesToBreak and iCount. It records the sent size in iSendBytesCount and the
 * expected reply size in iReceiveBytesCount. ClearTCPRecvBuffer drains pending socket data with
 * one read.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.Xml.Serialization;
using Microsoft.Reporting.WinForms;
using System.Media;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        #region 手柄设置
        /// <summary>
        /// 清空TCP缓存数据，目的避免数据接收混乱
        /// </summary>
        private void ClearTCPRecvBuffer()
        {
            try
            {
                byte[] bBufferRead = new byte[30000];
                // A single Receive call takes at most 30000 pending bytes and throws them away;
                // any exception it raises is ignored.
                TcpSocket.Receive(bBufferRead, System.Net.Sockets.SocketFlags.None); 
            }
            catch
            {
            }
        }
        /// <summary>
        /// 使能
        /// </summary>
        /// <param name="Start">true，开始迷你采点</param>
        private void MiniProfileMeasure(bool Start)
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xfa;  //包头
                bsnd[1] = 0x5a;  //包头
                bsnd[2] = 0xa5;  //包头
                bsnd[3] = 0xaa;  //包头
                // The length counts bytes 6 through the end of the frame: two checksum bytes plus
                // 0x09, the command and the enable flag, 5 in all, so the frame is 11 bytes.
                bsnd[4] = 5;  //数据长度
                bsnd[5] = 0;  //数据长度	
                bsnd[8] = 0x09; //指令长度
                bsnd[9] = 0x2b;//指令
                if (Start)
                {
                    bsnd[10] = 1;//使能
                }
                else
                {
                    // Passing false sends 2 here instead of 1.
                    bsnd[10] = 2;//使能
                }

                //校验和计算
                ushort iBCC = 0;

                // The checksum is the 16-bit sum of bytes 8 to 10, stored low byte first. Starting
                // gives 0x09 + 0x2B + 1 = 0x35; stopping gives 0x36.
                for (int i = 8; i < 8 + 2 + 1; i++)
                {
                    iBCC += bsnd[i];
                }
                bsnd[6] = (byte)(iBCC);
                bsnd[7] = (byte)(iBCC >> 8);
                // The reply is expected to be 11 bytes, the same size as this request.
                iReceiveBytesCount = 11;
                iSendBytesCount = 11;
                if (iCommunicationSelection == 0)
                {

                    // Setting ReceivedBytesThreshold to the reply size makes DataReceived wait for
                    // that many bytes. Discarding both buffers first drops bytes left over from
                    // earlier exchanges.
                    serialPort1.ReceivedBytesThreshold = iReceiveBytesCount;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                }
                else
                {
                    // In TCP mode no threshold is set; the whole frame goes to Send in one call.
                    TcpSocket.Send(bsnd, 0, iSendBytesCount, System.Net.Sockets.SocketFlags.None);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        private void ReadMiniProfileData()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xfa;  //包头
                bsnd[1] = 0x5a;  //包头
                bsnd[2] = 0xa5;  //包头
                bsnd[3] = 0xaa;  //包头
                // There is no payload, so the length is 4 and the frame is 10 bytes; the checksum
                // is 0x09 + 0x2C = 0x35.
                bsnd[4] = 4;  //数据长度
                bsnd[5] = 0;  //数据长度	
                bsnd[8] = 0x09; //指令长度
                bsnd[9] = 0x2c;//指令

                //校验和计算
                ushort iBCC = 0;

                for (int i = 8; i < 8 + 2; i++)
                {
                    iBCC += bsnd[i];
                }
                bsnd[6] = (byte)(iBCC);
                bsnd[7] = (byte)(iBCC >> 8);

                // The reply grows by two bytes per point: with Program.iPointCount = 100 it is 16
                // + 200 = 216 bytes.
                iReceiveBytesCount = 16 + Program.iPointCount * 2;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {

                    serialPort1.ReceivedBytesThreshold = iReceiveBytesCount;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, iSendBytesCount, System.Net.Sockets.SocketFlags.None);
                }
            }
            catch
            {

            }
        }
        private void ReadHandRailsSettings()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xfa;  //包头
                bsnd[1] = 0x5a;  //包头
                bsnd[2] = 0xa5;  //包头
                bsnd[3] = 0xaa;  //包头
                bsnd[4] = (byte)4;  //数据长度
                bsnd[5] = 0;  //数据长度	
                bsnd[8] = 0x09; //指令长度
                bsnd[9] = 0x30;//读取手柄配置 

                //校验和计算
                ushort iBCC = 0;

                for (int i = 8; i < 8 + 2; i++)
                {
                    iBCC += bsnd[i];
                }
                bsnd[6] = (byte)(iBCC);
                bsnd[7] = (byte)(iBCC >> 8);

                // The reply is a fixed 11 bytes, unlike the profile read; this 10-byte request
                // carries checksum 0x09 + 0x30 = 0x39.
                iReceiveBytesCount = 11;
                iSendBytesCount = 10;
                if (iCommunicationSelection == 0)
                {

                    serialPort1.ReceivedBytesThreshold = iReceiveBytesCount;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, iSendBytesCount, System.Net.Sockets.SocketFlags.None);
                }
            }
            catch
            {

            }
        }
        private void WriteHandRailsSettings()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                bsnd[0] = 0xfa;  //包头
                bsnd[1] = 0x5a;  //包头
                bsnd[2] = 0xa5;  //包头
                bsnd[3] = 0xaa;  //包头
                // The length grows by four bytes per hand rail: with two rails it is 13 and the
                // frame is 19 bytes.
                bsnd[4] = (byte)(5 + ps.HandRails.Count * 4);  //数据长度
                bsnd[5] = (byte)((5 + ps.HandRails.Count * 4) >> 8);  //数据长度	
                bsnd[8] = 0x09; //指令长度
                bsnd[9] = 0x31;//指令
                // The rail count goes out as one byte, so only its low 8 bits reach the device.
                bsnd[10] = (byte)(ps.HandRails.Count);
                for (int i = 0; i < ps.HandRails.Count; i++)
                {
                    // Each rail takes four bytes from offset 11: OrderIndex, then PolarDistance.
                    // Both are cut to 16 bits and written low byte first.
                    bsnd[11 + 4 * i] = (byte)(ps.HandRails[i].OrderIndex);
                    bsnd[11 + 4 * i + 1] = (byte)(ps.HandRails[i].OrderIndex >> 8);
                    bsnd[11 + 4 * i + 2] = (byte)(ps.HandRails[i].PolarDistance);
                    bsnd[11 + 4 * i + 3] = (byte)((int)(ps.HandRails[i].PolarDistance) >> 8);

                }
                //校验和计算
                ushort iBCC = 0;

                // The sum covers 0x09, the command, the count and every rail byte; with two rails
                // that is indices 8 to 18.
                for (int i = 8; i < 8 + 2 + 1 + ps.HandRails.Count * 4; i++)
                {
                    iBCC += bsnd[i];
                }
                bsnd[6] = (byte)(iBCC);
                bsnd[7] = (byte)(iBCC >> 8);
                // The reply is expected to match the request size, which grows with the rail
                // count.
                iReceiveBytesCount = 11 + ps.HandRails.Count * 4;
                iSendBytesCount = 11 + ps.HandRails.Count * 4;
                if (iCommunicationSelection == 0)
                {

                    serialPort1.ReceivedBytesThreshold = iReceiveBytesCount;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                }
                else
                {
                    TcpSocket.Send(bsnd, 0, iSendBytesCount, System.Net.Sockets.SocketFlags.None);
                }
            }
            catch
            {

            }
        }
        #endregion 
    }
}
