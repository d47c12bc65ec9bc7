/*
 * Builds the request frames used to talk to the scanner over a serial port or a TCP socket, and
 * works out the ten detect-zone flags from the field sets. Every request method fills the shared
 * buffer bsnd with the same layout: the header FA 5A A5 AA at bytes 0–3, then a little-endian
 * length at 4–5 that counts every byte from index 6 to the end. Next come a little-endian 16-bit
 * sum of all bytes from index 8 on at 6–7, a command pair at 8–9 and any payload after that. Each
 * method zeroes iSendCount, iTimesToBreak and iCount and records the request and expected reply
 * lengths. It then writes to serialPort1 when iCommunicationSelection is 0, and to TcpSocket
 * otherwise, so a new request overwrites the previous frame and counters. WriteDetectZones only
 * copies ps.DetectZones, which CalculateDetectZones rebuilds, so the two must run in that order.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace RALTAVEL {
    public partial class frmMain : Form {
        #region Communication

        /// <summary>
        /// 保持心跳消息
        /// </summary>
        private void HeartBeatKeep() {
            // Sends the 10-byte frame with command pair 0B 01 and no payload. Its length field of
            // 4 covers the two checksum bytes plus the two command bytes. Any exception, such as a
            // closed port or an unset socket, is caught and dropped, so a failed send leaves only
            // the counters already reset.
            try {
                // These three counters are set to zero at the start of every request method in
                // this file, before any byte is built.
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                // Fixed four-byte header that begins every frame built here.
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x0B; this.bsnd[9] = 0x01;
                // The checksum is the plain sum of bytes 8 onward. Here 0x0B + 0x01 = 0x0C, so
                // byte 6 becomes 0x0C and byte 7 becomes 0x00.
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                // The sum is stored low byte first, the same order as the length at bytes 4–5.
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                // The reply is expected to be the same size as the request, 10 bytes.
                this.iReceiveBytesCount = 10;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    // On serial, DataReceived is raised once 10 bytes are buffered. Both buffers
                    // are emptied before writing, so stale bytes from an earlier exchange do not
                    // count toward this reply.
                    this.serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    // The TCP path sends the same bytes but does not clear any pending received
                    // data first.
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// 发送系统初始化指令
        /// </summary>
        public void Reboot() {
            // Command pair 0C 01 carries a 16-byte payload, so the length field is 20 (2 checksum
            // + 2 command + 16) and the whole frame is 26 bytes.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 20; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x0C; this.bsnd[9] = 0x01;
                // The payload is four groups of four bytes alternating AA and 55 at indices 10–25.
                // These are fixed values and are not taken from any setting.
                for (int i = 10; i < 14; i++) {
                    this.bsnd[i] = 0xAA;
                }
                for (int i = 14; i < 18; i++) {
                    this.bsnd[i] = 0x55;
                }
                for (int i = 18; i < 22; i++) {
                    this.bsnd[i] = 0xAA;
                }
                for (int i = 22; i < 26; i++) {
                    this.bsnd[i] = 0x55;
                }
                // Sum over bytes 8–25: 0x0C + 0x01 + 8×0xAA + 8×0x55 = 13 + 2040 = 2053 = 0x0805,
                // giving byte 6 = 0x05 and byte 7 = 0x08.
                ushort usTemp = 0;
                for (int i = 8; i < 26; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                // A 26-byte reply is expected, and the serial threshold is raised to the same
                // count.
                this.iReceiveBytesCount = 26;
                this.iSendBytesCount = 26;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 26;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 26);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 26, SocketFlags.None);
                }
            } catch {
            }
        }

        /// <summary>
        /// 发送校准命令
        /// </summary>
        public void CalibrateSmudgeData() {
            // Command pair 08 02 with no payload. The reply is expected to be 30 bytes, three
            // times the size of the request.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x08; this.bsnd[9] = 0x02;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 30;
                this.iSendBytesCount = 10;
                // ReceivedBytesThreshold is not set here, so the serial port keeps whatever
                // threshold the previous request left.
                if (this.iCommunicationSelection == 0) {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// 读取雷达简洁配置
        /// </summary>
        private void ReadDetectZones() {
            // Command pair 08 03 with no payload. The expected 20-byte reply is the same size as
            // the frame WriteDetectZones sends, which carries ten zone bytes.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                // Checksum here is 0x08 + 0x03 = 0x0B in byte 6 and 0 in byte 7.
                this.bsnd[8] = 0x08; this.bsnd[9] = 0x03;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 20;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// 写入雷达简洁配置
        /// </summary>
        private void WriteDetectZones() {
            // Sends command pair 08 04 with ps.DetectZones[0..9] as payload, so the length is 14
            // (4 + 10) and the frame is 20 bytes. If ps.DetectZones is null or has fewer than ten
            // entries, the copy throws, the catch swallows it and nothing is sent.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x0E; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x08; this.bsnd[9] = 0x04;
                // Zone n goes to byte 10 + n, so zone 0 is the first payload byte.
                for (int i = 10; i < 20; i++) {
                    this.bsnd[i] = ps.DetectZones[i - 10];
                }

                // Example: with only zones 1 and 3 flagged, the sum is 0x08 + 0x04 + 1 + 1 = 0x0E,
                // so byte 6 = 0x0E and byte 7 = 0x00.
                ushort usTemp = 0;
                for (int i = 8; i < 20; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 20;
                this.iSendBytesCount = 20;
                if (this.iCommunicationSelection == 0) {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 20);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 20, SocketFlags.None);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Turns the outer boundary of each enabled field set into ten on/off flags in
        /// ps.DetectZones. A zone gets 1 when any of its points has AllPolarRadiuss1 above zero.
        /// Flags from different field sets add up, because a flag is only ever set and never
        /// cleared during the scan. ps.caseset is indexed in step with ps.alFieldSets, so it must
        /// hold at least as many entries. An exception stops the scan and leaves the flags set so
        /// far in place.
        /// </summary>
        private void CalculateDetectZones(ProjectSerialize projectSerialize) {
            try {
                FieldSet fieldset;
                CaseSet caseset;
                // One zone spans 36 divided by the angle resolution in point indices. The offset
                // turns (zone + 1) × width into the start of the following zone, because zone k
                // (1–9) ends at 36k + 12 = 36(k + 1) − 24.
                int detectZonesCount = (int)(36d / Program.dAngleResolution);
                int offset = (int)(24d / Program.dAngleResolution);
                int tniodx = 0;
                // A fresh ten-byte array clears every flag before the scan, and its length matches
                // the ten bytes WriteDetectZones copies.
                ps.DetectZones = new byte[10];
                for (int k = 0; k < ps.alFieldSets.Count; k++) {
                    fieldset = (FieldSet)ps.alFieldSets[k];
                    caseset = (CaseSet)ps.caseset[k];
                    // A disabled case set adds no flags, even when its field set has a boundary.
                    if (caseset.bEnabled) {
                        for (int i = 0; i < Program.iPointCount; i++) {
                            // Points whose AllPolarRadiuss1 is zero or negative leave their zone
                            // unflagged, unless another point or field set flags it.
                            if (fieldset.AllPolarRadiuss1[i] > 0) {
                                tniodx = CalculateDetectZonesIndex(i);
                                ps.DetectZones[tniodx] = 1;
                                // Once a zone is flagged, the rest of its points need no check. i
                                // jumps to that zone's last index, and the loop's i++ moves it to
                                // the next zone's first index. With a resolution of 0.5: width =
                                // 72, offset = 48, and a hit at i = 30 lies in zone 1 (indices
                                // 24–95). So i = 2×72 − 48 − 1 = 95, and the scan resumes at 96,
                                // where zone 2 starts.
                                i = (tniodx + 1) * detectZonesCount - offset - 1;
                            }
                        }
                    }
                }
            } catch {
            }
        }
        /// <summary>
        /// Maps a point index to one of ten zones by comparing it with cut points at 12, 48, 84, …,
        /// 336 divided by the angle resolution. Zones 1–9 are each 36 units wide. Zone 0 takes both
        /// the first 12 units and everything from 336 on, so it wraps across the two ends of the
        /// scan. With a resolution of 1, index 50 is not below 48 but is below 84, so it returns 2,
        /// and index 340 returns 0.
        /// </summary>
        private int CalculateDetectZonesIndex(int index) {
            try {
                int zoneIndex = 0;
                int detectZonesCount = (int)(36d / Program.dAngleResolution);
                // Each cut point is truncated to int before the comparison, so a resolution of 0.7
                // makes the first cut 17 instead of 17.14.
                if (index >= 0 && index < (int)(12d / Program.dAngleResolution)) {
                    zoneIndex = 0;
                } else if (index < (int)(48d / Program.dAngleResolution)) {
                    zoneIndex = 1;
                } else if (index < (int)(84d / Program.dAngleResolution)) {
                    zoneIndex = 2;
                } else if (index < (int)(120d / Program.dAngleResolution)) {
                    zoneIndex = 3;
                } else if (index < (int)(156d / Program.dAngleResolution)) {
                    zoneIndex = 4;
                } else if (index < (int)(192d / Program.dAngleResolution)) {
                    zoneIndex = 5;
                } else if (index < (int)(228d / Program.dAngleResolution)) {
                    zoneIndex = 6;
                } else if (index < (int)(264d / Program.dAngleResolution)) {
                    zoneIndex = 7;
                } else if (index < (int)(300d / Program.dAngleResolution)) {
                    zoneIndex = 8;
                } else if (index < (int)(336d / Program.dAngleResolution)) {
                    zoneIndex = 9;
                } else if (index >= (int)(336d / Program.dAngleResolution)) {
                    zoneIndex = 0;
                } else {
                    zoneIndex = -1;
                }
                return zoneIndex;
            } catch {
                // An exception gives -1 instead of a zone number.
                return -1;
            }
        }

        /// <summary>
        ///  读取工作模式
        /// </summary>
        private void ReadWorkMode() {
            // Command pair 09 03 with no payload. The 11-byte expected reply is the same size as
            // the frame WriteWorkMode sends, which carries one mode byte.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x03;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 11;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch (System.Exception) {
            }
        }
        /// <summary>
        /// 写入工作模式
        /// </summary>
        private void WriteWorkMode() {
            // Command pair 09 04 carries one payload byte, so the length is 5 and the frame is 11
            // bytes. A reply of the same length is expected.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x05; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x04;
                // The cast keeps only the low eight bits in the default unchecked context, so a
                // mode value of 258 would go out as 2.
                this.bsnd[10] = (byte)ps.WorkMode;

                // Example: mode 1 gives 0x09 + 0x04 + 0x01 = 0x0E in byte 6 and 0 in byte 7.
                ushort usTemp = 0;
                for (int i = 8; i < 11; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 11;
                this.iSendBytesCount = 11;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 11;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 11);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 11, SocketFlags.None);
                }
            } catch {
            }
        }


        /// <summary>
        /// 读取扫描边界
        /// </summary>
        /// <param name="StartIndex">扫描点起始行号</param>
        /// <param name="Count">读取的行数</param>
        private void ReadScanBoundary(int StartIndex, int Count) {
            // Asks for Count boundary rows starting at StartIndex, with command pair 09 13 and a
            // four-byte payload, so the length is 8 and the frame is 14 bytes. Both values go out
            // as 16-bit little-endian, so only their low 16 bits reach the device.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x08; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x13;
                // StartIndex 300 (0x012C) becomes bytes 0x2C, 0x01.
                this.bsnd[10] = (byte)StartIndex;
                this.bsnd[11] = (byte)(StartIndex >> 8);
                this.bsnd[12] = (byte)Count;
                this.bsnd[13] = (byte)(Count >> 8);
                ushort usTemp = 0;
                for (int i = 8; i < 14; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                // The reply is expected to hold 14 bytes plus two per row: Count = 100 gives 214.
                this.iReceiveBytesCount = 14 + Count * 2;
                this.iSendBytesCount = 14;
                if (this.iCommunicationSelection == 0) {
                    // The serial threshold stays at 10, below the expected reply length, so
                    // DataReceived can be raised before the whole reply has arrived. The full
                    // length is kept in iReceiveBytesCount.
                    this.serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 14);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 14, SocketFlags.None);
                }
            } catch {
            }
        }

        /// <summary>
        /// 读取当前布防区
        /// </summary>
        private void ReadCurProtectZone() {
            // Command pair 09 15 with no payload.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x15;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                // Expects 16 bytes plus two per point, where the point count is (dEndAngle +
                // dStartAngle) / dAngleResolution + 1 truncated to int. Start 45, end 45 and
                // resolution 1 give 91 points and a 198-byte reply.
                this.iReceiveBytesCount = 16 + (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolution + 1) * 2;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch {
            }
        }
        /// <summary>
        /// 读取当前预警区1
        /// </summary>
        private void ReadCurAlarmZone1() {
            // Same request layout and reply size as ReadCurProtectZone, differing only in command
            // byte 0x16.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x16;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 16 + (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolution + 1) * 2;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch {
            }
        }
        /// <summary>
        /// 读取当前预警区2
        /// </summary>
        private void ReadCurAlarmZone2() {
            // Differs from ReadCurAlarmZone1 only in command byte 0x17.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x17;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 16 + (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolution + 1) * 2;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch {
            }
        }

        /// <summary>
        /// 读取IO检测状态
        /// </summary>
        private void ReadInOutStatus() {
            // Command pair 09 1A with no payload, and a 16-byte reply is expected.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x1A;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 16;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 10;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch (System.Exception) {
            }
        }
        /// <summary>
        /// 读取IO检测状态
        /// </summary>
        private void ReadCurStatus() {
            // Builds exactly the frame ReadInOutStatus builds. Only the recorded reply length
            // differs, 19 instead of 16, and the serial threshold is left as it was.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x04; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x1A;
                ushort usTemp = 0;
                for (int i = 8; i < 10; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 19;
                this.iSendBytesCount = 10;
                if (this.iCommunicationSelection == 0) {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 10);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 10, SocketFlags.None);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// 读取某一片的当前状态
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void ReadZoneGroupActivate(int ZoneGroupIndex) {
            // Sends command pair 09 20 with the group index as one byte, so the length is 5 and
            // the frame is 11 bytes. The 15-byte expected reply is the same size as the frame
            // WriteZoneGroupActivate sends, which holds the index and four state bytes.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x05; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x20;
                // Indices above 255 keep only their low byte.
                this.bsnd[10] = (byte)ZoneGroupIndex;
                ushort usTemp = 0;
                for (int i = 8; i < 11; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 15;
                this.iSendBytesCount = 11;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 15;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 11);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 11, SocketFlags.None);
                }
            } catch {
            }
        }
        /// <summary>
        /// 写入某一片的当前状态
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void WriteZoneGroupActivate(int ZoneGroupIndex) {
            // Sends command pair 09 21 with the group index and four state bytes, so the length is
            // 9 and the frame is 15 bytes. The device is expected to answer with 15 bytes.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x09; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x21;
                this.bsnd[10] = (byte)ZoneGroupIndex;
                // The four bytes come from bZ1–bZ4 of ps.caseset[ZoneGroupIndex]. An index outside
                // that collection throws inside the try, and nothing is sent.
                this.bsnd[11] = ps.caseset[ZoneGroupIndex].bZ1;
                this.bsnd[12] = ps.caseset[ZoneGroupIndex].bZ2;
                this.bsnd[13] = ps.caseset[ZoneGroupIndex].bZ3;
                this.bsnd[14] = ps.caseset[ZoneGroupIndex].bZ4;
                ushort usTemp = 0;
                for (int i = 8; i < 15; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 15;
                this.iSendBytesCount = 15;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 15;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 15);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 15, SocketFlags.None);
                }
            } catch {
            }
        }

        /// <summary>
        /// 读取布防区域
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void ReadProtectZoneBoundary(int ZoneGroupIndex) {
            // Requests one group's boundary with command pair 09 22 and the group index.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x05; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x22;
                this.bsnd[10] = (byte)ZoneGroupIndex;
                ushort usTemp = 0;
                for (int i = 8; i < 11; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                // The expected reply is 17 + 2 × Program.iPointCount bytes, the same size as the
                // frame WriteProtectZoneBoundary builds. With 541 points that is 1099 bytes, while
                // the serial threshold below is 15.
                this.iReceiveBytesCount = 17 + (Program.iPointCount) * 2;
                this.iSendBytesCount = 11;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 15;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 11);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 11, SocketFlags.None);
                }
            } catch {
            }
        }
        /// <summary>
        /// 读取预警1区域
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void ReadAlarmZone1Boundary(int ZoneGroupIndex) {
            // Same as ReadProtectZoneBoundary except for command byte 0x23.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x05; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x23;
                this.bsnd[10] = (byte)ZoneGroupIndex;
                ushort usTemp = 0;
                for (int i = 8; i < 11; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 17 + (Program.iPointCount) * 2;
                this.iSendBytesCount = 11;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 15;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 11);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 11, SocketFlags.None);
                }
            } catch {
            }
        }
        /// <summary>
        /// 读取预警2区域
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void ReadAlarmZone2Boundary(int ZoneGroupIndex) {
            // Same as ReadProtectZoneBoundary except for command byte 0x24.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = 0x05; this.bsnd[5] = 0x00;
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x24;
                this.bsnd[10] = (byte)ZoneGroupIndex;
                ushort usTemp = 0;
                for (int i = 8; i < 11; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 17 + (Program.iPointCount) * 2;
                this.iSendBytesCount = 11;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 15;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, 11);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, 11, SocketFlags.None);
                }
            } catch {
            }
        }

        /// <summary>
        /// 写入布防区域
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void WriteProtectZoneBoundary(int ZoneGroupIndex) {
            // Builds a variable-length frame with command pair 09 25. It holds the group index at
            // 10, four fixed bytes at 11–14 and the 16-bit point count at 15–16, then one 16-bit
            // little-endian value per point from index 17. bsnd must hold at least 17 + 2 ×
            // Program.iPointCount bytes. If it does not, or the group index is outside
            // ps.alFieldSets, the exception is swallowed and nothing is sent.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                // Length counts everything from byte 6: 2 checksum + 2 command + 1 index + 4 fixed
                // + 2 count + 2 per point. With 541 points that is 1093 = 0x0445, so byte 4 = 0x45
                // and byte 5 = 0x04.
                this.bsnd[4] = (byte)(11 + (Program.iPointCount) * 2); this.bsnd[5] = (byte)((11 + (Program.iPointCount) * 2) >> 8);
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x25;
                this.bsnd[10] = (byte)ZoneGroupIndex;
                // 分辨率
                this.bsnd[11] = (byte)120;
                this.bsnd[12] = (byte)0;
                this.bsnd[13] = (byte)0;
                this.bsnd[14] = (byte)0;
                // 点数
                this.bsnd[15] = (byte)(Program.iPointCount);
                this.bsnd[16] = (byte)(Program.iPointCount >> 8);
                // Entries of ps.alFieldSets are cast to FieldSet. ZoneGroupIndex picks the same
                // group that was written to byte 10.
                FieldSet fs = (FieldSet)ps.alFieldSets[ZoneGroupIndex];
                // Each radius is halved with integer division before packing. Both 1001 and 1000
                // go out as 500 = 0x01F4, written as 0xF4 then 0x01, and a halved value above
                // 65535 loses its upper bits.
                for (int i = 0; i < Program.iPointCount; i++) {
                    // 布防区边界
                    this.bsnd[17 + 2 * i] = (byte)(fs.AllPolarRadiuss1[i] / 2);
                    this.bsnd[17 + 2 * i + 1] = (byte)((fs.AllPolarRadiuss1[i] / 2) >> 8);
                }
                // The checksum covers bytes 8 up to the last point byte. Each addition is cast to
                // ushort, so on long frames the sum wraps modulo 65536 and only its low 16 bits
                // are stored.
                ushort usTemp = 0;
                for (int i = 8; i < 17 + 2 * Program.iPointCount; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                // The acknowledgement is expected to be 18 bytes, and on serial the threshold is
                // set to that same count.
                this.iReceiveBytesCount = 18;
                // iSendBytesCount must be assigned before the send, because the Write and Send
                // calls below take their length from it.
                this.iSendBytesCount = 17 + (Program.iPointCount) * 2;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, this.iSendBytesCount);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, this.iSendBytesCount, SocketFlags.None);
                }
            } catch {
            }
        }
        /// <summary>
        /// 写入预警1区域
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void WriteAlarmZone1Boundary(int ZoneGroupIndex) {
            // Same frame layout, length and reply size as WriteProtectZoneBoundary, but with
            // command byte 0x26. The point values come from AllPolarRadiuss2, halved the same way.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = (byte)(11 + (Program.iPointCount) * 2); this.bsnd[5] = (byte)((11 + (Program.iPointCount) * 2) >> 8);
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x26;
                this.bsnd[10] = (byte)ZoneGroupIndex;
                // 分辨率
                this.bsnd[11] = (byte)120;
                this.bsnd[12] = (byte)0;
                this.bsnd[13] = (byte)0;
                this.bsnd[14] = (byte)0;
                // 点数
                this.bsnd[15] = (byte)(Program.iPointCount);
                this.bsnd[16] = (byte)(Program.iPointCount >> 8);
                FieldSet fs = (FieldSet)ps.alFieldSets[ZoneGroupIndex];
                for (int i = 0; i < Program.iPointCount; i++) {
                    // 预警区1边界
                    this.bsnd[17 + 2 * i] = (byte)(fs.AllPolarRadiuss2[i] / 2);
                    this.bsnd[17 + 2 * i + 1] = (byte)((fs.AllPolarRadiuss2[i] / 2) >> 8);
                }
                ushort usTemp = 0;
                for (int i = 8; i < 17 + 2 * Program.iPointCount; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 18;
                this.iSendBytesCount = 17 + (Program.iPointCount) * 2;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, this.iSendBytesCount);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, this.iSendBytesCount, SocketFlags.None);
                }
            } catch {
            }
        }
        /// <summary>
        /// 写入预警2区域
        /// </summary>
        /// <param name="ZoneGroupIndex">分区组</param>
        private void WriteAlarmZone2Boundary(int ZoneGroupIndex) {
            // Same as WriteAlarmZone1Boundary except for command byte 0x27 and point values taken
            // from AllPolarRadiuss3.
            try {
                this.iSendCount = 0;
                this.iTimesToBreak = 0;
                this.iCount = 0;
                this.bsnd[0] = 0xFA;
                this.bsnd[1] = 0x5A;
                this.bsnd[2] = 0xA5;
                this.bsnd[3] = 0xAA;
                this.bsnd[4] = (byte)(11 + (Program.iPointCount) * 2); this.bsnd[5] = (byte)((11 + (Program.iPointCount) * 2) >> 8);
                this.bsnd[8] = 0x09; this.bsnd[9] = 0x27;
                this.bsnd[10] = (byte)ZoneGroupIndex;
                // 分辨率
                this.bsnd[11] = (byte)120;
                this.bsnd[12] = (byte)0;
                this.bsnd[13] = (byte)0;
                this.bsnd[14] = (byte)0;
                // 点数
                this.bsnd[15] = (byte)(Program.iPointCount);
                this.bsnd[16] = (byte)(Program.iPointCount >> 8);
                FieldSet fs = (FieldSet)ps.alFieldSets[ZoneGroupIndex];
                for (int i = 0; i < Program.iPointCount; i++) {
                    // 预警区2边界
                    this.bsnd[17 + 2 * i] = (byte)(fs.AllPolarRadiuss3[i] / 2);
                    this.bsnd[17 + 2 * i + 1] = (byte)((fs.AllPolarRadiuss3[i] / 2) >> 8);
                }
                ushort usTemp = 0;
                for (int i = 8; i < 17 + 2 * Program.iPointCount; i++) {
                    usTemp = (ushort)(usTemp + this.bsnd[i]);
                }
                this.bsnd[6] = (byte)(usTemp & 0x00ff);
                this.bsnd[7] = (byte)((usTemp >> 8) & 0x00ff);
                this.iReceiveBytesCount = 18;
                this.iSendBytesCount = 17 + (Program.iPointCount) * 2;
                if (this.iCommunicationSelection == 0) {
                    this.serialPort1.ReceivedBytesThreshold = 18;
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    this.serialPort1.Write(this.bsnd, 0, this.iSendBytesCount);
                } else {
                    this.TcpSocket.Send(this.bsnd, 0, this.iSendBytesCount, SocketFlags.None);
                }
            } catch {
            }
        }
        #endregion
    }
}
