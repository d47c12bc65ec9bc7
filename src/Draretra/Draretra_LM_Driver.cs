/*
 * Opens a UDP link to a sensor, sends it a start command, and rebuilds each measurement frame from
 * several sub-packets that arrive as separate datagrams. Each receive method drops datagrams that
 * fail the header size checks or the 16-bit byte-sum checksum. It stores each payload in the
 * sensorPkgs slot named by its sub-packet index and stops once slots 0 to SubPkgNum-1 all carry
 * the same frame index. The last sub-packet is copied into ExtraInfo, from which frame metadata
 * and the distance unit are read. Little-endian 16-bit values in type 1 sub-packets become
 * distances and those in type 2 become intensities. open must succeed before any receive, and
 * set_scanning_parameters bounds which points the windowed methods return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Net;
using System.Net.Sockets;

namespace Draretra
{
    internal class SensorPkg
    {
        public byte SubPkgNum;
        public byte SubPkgIndex;
        public byte SubPkgDataType;
        public int DataLen;
        /// <summary>
        /// -1 can never equal a frame index read from two packet bytes (0 to 65535), so a slot that
        /// was never filled keeps a frame from counting as complete.
        /// </summary>
        public int TotalIndex = -1;
        public byte[] Datas;
    }

    /// <summary>
    /// An instance holds one connection plus reassembly state that lasts across calls. Because
    /// sensorPkgs slots keep their frame index between calls, sub-packets received in one call can
    /// help complete a frame in the next.
    /// </summary>
    public class Draretra_LM_Driver
    {
        // Sensor Command Buffer
        private byte[] bStartScan = {0xFA, 0x5A, 0xA5, 0xAA, 0x03, 0x00, 0x01, 0x00, 0x01};
        /// <summary>
        /// Each command message is 9 bytes, the length StartMeasureData passes to Send.
        /// </summary>
        private byte[] bEndScan = {0xFA, 0x5A, 0xA5, 0xAA, 0x00, 0x02, 0x00, 0x02, 0x02};
        private byte[] bReboot = { 0xFA, 0x5A, 0xA5, 0xAA, 0x00, 0x02, 0x00, 0x03, 0x03 };
        private byte[] bReadDeviceState = { 0xFA, 0x5A, 0xA5, 0xAA, 0x00, 0x02, 0x00, 0x04, 0x04 };
        private byte[] bReadDeviceSerialNumber = { 0xFA, 0x5A, 0xA5, 0xAA, 0x00, 0x02, 0x00, 0x05, 0x05 };
        private byte[] bReadDeviceHeartBeat = { 0xFA, 0x5A, 0xA5, 0xAA, 0x00, 0x02, 0x00, 0x06, 0x06 };



        // Udp Connection
        private UdpClient udpConnect;
        /// <summary>
        /// Set by open; each Receive(ref) overwrites it with the sender of the datagram just read.
        /// </summary>
        private IPEndPoint ipRemoteEndPoint;
        /// <summary>
        /// Holds only the most recent datagram; every Receive replaces it.
        /// </summary>
        byte[] bDataReceived;




        // MAX SubPkgNum of Radar Output
        private const int MaxSubPkgNum = 100;
        private const int MaxDataLen = 1460;
        /// <summary>
        /// These are byte offsets into every datagram: 2-byte little-endian total length at 4,
        /// checksum at 6-7, command type at 8, frame index at 9-10, sub-packet count at 11,
        /// sub-packet index at 12, data type at 13, payload length at 14-15, and payload from 16.
        /// </summary>
        private const int FrameHeaderLenth = 4;
        private const int FrameHeaderCheckSum = 6;
        private const int FrameHeaderCmdType = 8;
        private const int FrameHeaderTotalIndex = 9;
        private const int FrameHeaderSubPkgNum = 11;
        private const int FrameHeaderSubPkgIndex = 12;
        private const int FrameHeaderDataType = 13;
        private const int FrameHeaderDataLen = 14;
        private const int FrameHeaderData = 16;



        /// <summary>
        /// Byte offsets into ExtraInfo, which is the payload of a frame's last sub-packet. Angular
        /// resolution and sample count are read little-endian, while motor period and timestamp are
        /// read big-endian.
        /// </summary>
        private const int ExtraInfoDirty                 = 0;
        private const int ExtraInfoType                  = 40;
        private const int ExtraInfoAngResolution         = 72;
        private const int ExtraInfoSampleCount           = 76;
        private const int ExtraInfoSV                    = 78;
        private const int ExtraInfoHV                    = 82;
        private const int ExtraInfoCarIntensity          = 86;
        private const int ExtraInfoSendStatus            = 87;
        private const int ExtraInfoRecvStatus            = 91;
        private const int ExtraInfoMotorPeriod           = 91;
        private const int ExtraInfoTimeStamp             = 97;
        private const int ExtraInfoDistUnitIndex         = 107;

        private const int iExtraInfoRunStatus            = 68;

        /// <summary>
        /// Sizes the initial ExtraInfo at 128 bytes, enough for every offset read below (the
        /// largest is 107). Getters called before any frame arrives therefore read zeros instead of
        /// throwing.
        /// </summary>
        private const int iExtraInfoDataStart            = 128;

        // SensorPackeages Need to Accomplish this Instance
        List<SensorPkg> sensorPkgs = new List<SensorPkg>();
        private int MotorPeriod;
        /// <summary>
        /// Set to 1.5 times MotorPeriod in get_distance_intensity and exposed through
        /// DelayCriterion.
        /// </summary>
        private int TimeDelayCriterion;
        /// <summary>
        /// Replaced by a larger array when a last sub-packet is longer, and never shrunk. Bytes
        /// past the current last sub-packet's length can therefore remain from an earlier frame.
        /// </summary>
        private byte[] ExtraInfo = new byte[iExtraInfoDataStart];

        // get data index
        private int iFirstStepIndex = 0;
        /// <summary>
        /// The window is inclusive, so the default 0..29999 covers 30000 points, the size of
        /// LocalDistances.
        /// </summary>
        private int iLastStepIndex = 30000 - 1;
        /// <summary>
        /// get_distance_intensity1003 outputs 0 for any distance above this value.
        /// </summary>
        private int iMaxDistance = 999999;


        /// <summary>
        /// get_distance and get_distance_intensity overwrite this with the frame's sample count.
        /// get_distance_intensity1003 reads it but does not update it, so it uses whatever value
        /// one of the other two last left.
        /// </summary>
        private int PointsCount = 1081;

        // sensor properties
        private int iRunStatus = 0;

        // sensor status
        private StatusCode statusCode = StatusCode.Ok;


        // Time For Recv Each Frame
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// -1 marks that no frame has been timed yet; the first frame's interval then falls back to
        /// MotorPeriod.
        /// </summary>
        private int LastTimeStamp = -1;
        private int CurTimeStamp = -1;
        private int EllapseTime = 0;

        // 高精度
        private bool bHighPrecision = false;

        /*
        * On older devices the data was given in mm, while on all newer devices it is sent 
        * in 1/10 of mm. To determine the proper unit for displaying the distance, it is 
        * necessary to check the flag "Distance unit" in byte 107 of the "extra information". 
        * A '1' means 'mm', a '2' stands for '1/10 mm'.
        *
        *
        * Distance unit is 2
        */
        private int DistanceUnit = 0;

        // blocked until all data required were received
        private bool bBreak = false;

        /// <summary>
        /// Shared parse state for get_distance_intensity1003 and get_distance_intensity.
        /// get_distance declares locals with the same names, so it leaves these fields unchanged.
        /// </summary>
        private int TotalLenth = 0;
        private UInt16 CheckSum = 0;
        private byte CmdType = 0;
        private int TotalIndex = 0;
        private byte SubPkgNum = 0;
        private byte SubPkgIndex = 0;
        private byte SubPkgDataType = 0;
        private int DataLenth = 0;

        /// <summary>
        /// Decode buffers used only by get_distance_intensity1003; decoding stops at their length,
        /// so at most 30000 values of each kind are kept.
        /// </summary>
        private int[] LocalDistances = new int[30000];
        private int[] LocalIntensitys = new int[30000];
        private int DistDataIndex = 0;
        private int IntenDataIndex = 0;


        // record frames
        public int CurFrameNumber = -1;
        /// <summary>
        /// Copied from CurFrameNumber at the start of every get_distance_intensity call, so
        /// LostFrameCount compares the frame just received with the one before it.
        /// </summary>
        public int LastSucFrameNumber = -1;
        public int RejectedFrameNumber = -1;

        System.IO.StreamWriter infoPrint;


        public Draretra_LM_Driver()
        {
            // Pre-creates MaxSubPkgNum slots. The receive methods add more whenever a packet
            // announces a larger count, up to the byte limit of 255.
            for (int i = 0; i < MaxSubPkgNum; i++)
            {

                SensorPkg Pkg = new SensorPkg();
                this.sensorPkgs.Add(Pkg);

            }
        }

        /// <summary>
        ///  Write Radar Info Stream
        /// </summary>
        /// <param name="infoStream"></param>
        public Draretra_LM_Driver(System.IO.StreamWriter infoStream)
        {
            // Init Sensor Packet
            for (int i = 0; i < MaxSubPkgNum; i++)
            {

                SensorPkg Pkg = new SensorPkg();
                this.sensorPkgs.Add(Pkg);
                
            }

           infoPrint = infoStream;
        }

        /// <summary>
        /// Connect sensor
        /// </summary>
        /// <param name="strIp">sensor ip address</param>
        /// <param name="iPortNum">sensors port number</param>
        /// <returns></returns>
        public bool open(string strIp, int iPortNum)
        {
            try
            {
                // A malformed address makes Parse throw; the catch turns that into false.
                IPAddress remote = IPAddress.Parse(strIp);
                ipRemoteEndPoint = new IPEndPoint(remote, iPortNum);
                udpConnect = new UdpClient();
                // Connect on UDP only fixes the default destination for Send and the source
                // accepted by Receive. No packet is exchanged, so true does not prove the sensor
                // answers.
                udpConnect.Connect(ipRemoteEndPoint);

                Socket socket;
                socket = udpConnect.Client;
                // After 5000 ms without a datagram, Receive throws. The receive methods catch this
                // and report failure.
                socket.ReceiveTimeout = 5000;
                socket.ReceiveBufferSize = 20 * 1024 * 1024;

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// satart sensor scanning
        /// </summary>
        /// <returns>return true if command was successful response</returns>
        public bool StartMeasureData()
        {
            bool bSuccessful = false;
            if (udpConnect != null)
            {
                // Success here only means all 9 bytes were handed to the socket; no reply from the
                // sensor is read.
                if (udpConnect.Send(bStartScan, 9) == 9)
                {
                    bSuccessful = true;
                }
                else
                {
                    bSuccessful = false;
                }
            }
            else
            {
                bSuccessful = false;
            }

            return bSuccessful;
        }


        /// <summary>
        /// Calculate Byte Sum 
        /// </summary>
        /// <param name="bDataToCheck"></param>
        /// <param name="iNumber"></param>
        /// <returns></returns>
        private byte DoDataCheck(byte[] bDataToCheck, int iNumber)
        {

            // Adds every byte of the whole array and wraps modulo 256. For example, 0xFA + 0x10 =
            // 0x10A gives 0x0A.
            byte bSum = 0x00;
            for (int i = 0; i < bDataToCheck.Length; i++)
            {
                bSum = (byte)(bSum + bDataToCheck[i]);
            }

            return bSum;
        }

        /// <summary>
        /// Check that the header fields of a received packet are consistent with its size
        /// </summary>
        private bool IsValidPacket(byte[] packet)
        {
            // Requires the full 16-byte header so that every header field indexed below exists.
            if (packet == null || packet.Length < FrameHeaderData) return false;

            int totalLen = packet[FrameHeaderLenth] | (packet[FrameHeaderLenth + 1] << 8);
            int subNum = packet[FrameHeaderSubPkgNum];
            int subIndex = packet[FrameHeaderSubPkgIndex];
            int dataLen = packet[FrameHeaderDataLen] | (packet[FrameHeaderDataLen + 1] << 8);

            // The checksum loop reads TotalLen-2 bytes starting at offset 8, so the packet must
            // reach offset 8+TotalLen-2. For example, TotalLen 10 needs at least 16 bytes.
            if (FrameHeaderCmdType + totalLen - 2 > packet.Length) return false;
            // A zero count would make the later SubPkgNum-1 slot index negative. Keeping index
            // below count means every stored slot is among those checked for completion.
            if (subNum == 0 || subIndex >= subNum) return false;
            // Keeps the later payload copy of DataLen bytes from offset 16 inside the datagram.
            if (FrameHeaderData + dataLen > packet.Length) return false;

            return true;
        }

        /// <summary>
        /// Set range scanning
        /// </summary>
        /// <param name="first_step_index"></param>
        /// <param name="last_step_index"></param>
        /// <returns></returns>
        public bool set_scanning_parameters(int first_step_index, int last_step_index)
        {
            // The window must lie within 0..29999 and be inclusive and ordered; for example, (0,
            // 1080) yields 1081 points. It is not checked against the device's sample count.
            if (first_step_index < 0 || last_step_index >= 30000)
                return false;

            if (first_step_index > last_step_index)
                return false;

            iFirstStepIndex = first_step_index;
            iLastStepIndex = last_step_index;

            return true;
        }

        public int[] get_distance(out bool bSuccessful)
        {
            // Returns only the distances inside the step window, decoded from the leading run of
            // type 1 sub-packets. On any exception, including a receive timeout, it returns null
            // with bSuccessful false and leaves statusCode untouched.
            try
            {
                
                bSuccessful = true;
                bool bBreak = false;

                int TotalLenth = 0;
                UInt16 CheckSum = 0;
                byte CmdType = 0;
                int TotalIndex = 0;
                byte SubPkgNum = 0;
                byte SubPkgIndex = 0;
                byte SubPkgDataType = 0;
                int DataLenth = 0;

                int[] distances;

                // Becomes false when any slot's frame index differs from slot 0's, meaning the
                // frame is not yet complete.
                bool bFirstSucceed = true;

                while (!bBreak)
                {
                    // Blocks until a datagram arrives or the 5 s timeout throws into the catch
                    // below.
                    bDataReceived = udpConnect.Receive(ref ipRemoteEndPoint);
                    if (!IsValidPacket(bDataReceived)) { continue; }

                    TotalLenth = bDataReceived[4] | (bDataReceived[5] << 8);
                    CmdType = bDataReceived[8];
                    TotalIndex = bDataReceived[9] + (bDataReceived[10] << 8);
                    SubPkgNum = bDataReceived[FrameHeaderSubPkgNum];
                    SubPkgIndex = bDataReceived[FrameHeaderSubPkgIndex];
                    SubPkgDataType = bDataReceived[FrameHeaderDataType];
                    DataLenth = bDataReceived[FrameHeaderDataLen] + (bDataReceived[15] << 8);

                    // Sub-packet counts can differ between frames, so slots are added before
                    // SubPkgIndex is used as a list index.
                    if (sensorPkgs.Count < SubPkgNum)
                    {
                        while (sensorPkgs.Count < SubPkgNum)
                        {
                            sensorPkgs.Add(new SensorPkg());
                        }
                    }
                    // check the received data is valid or not
                    CheckSum = 0;
                    // Sums TotalLen-2 bytes from offset 8 into a 16-bit value that wraps modulo
                    // 65536, then compares it with the little-endian value at bytes 6-7. For
                    // example, covered bytes 0x03, 0x00, 0x01 sum to 4, so bytes 6-7 must be 0x04,
                    // 0x00.
                    for (int i = 0; i < TotalLenth - 2; i++) { CheckSum += bDataReceived[8 + i]; } 
                    if(CheckSum != (bDataReceived[FrameHeaderCheckSum] + (bDataReceived[FrameHeaderCheckSum + 1] << 8)))
                    {
                        continue;
                    }

                    // A newer packet for the same sub-packet index overwrites the slot, so only
                    // the latest frame's data survives there.
                    sensorPkgs[SubPkgIndex].TotalIndex = TotalIndex;
                    sensorPkgs[SubPkgIndex].SubPkgNum = SubPkgNum;
                    sensorPkgs[SubPkgIndex].SubPkgIndex = SubPkgIndex;
                    sensorPkgs[SubPkgIndex].SubPkgDataType = SubPkgDataType;
                    sensorPkgs[SubPkgIndex].DataLen = DataLenth;
                    // A buffer is reused when it is already large enough, so Datas can be longer
                    // than DataLen; DataLen, not Datas.Length, bounds all later decoding.
                    if ( sensorPkgs[SubPkgIndex].Datas == null || sensorPkgs[SubPkgIndex].Datas.Length < DataLenth)
                    {
                        sensorPkgs[SubPkgIndex].Datas = new byte[DataLenth];
                    }
                    
                    Array.Copy(bDataReceived, FrameHeaderData, sensorPkgs[SubPkgIndex].Datas, 0, DataLenth);
                    bFirstSucceed = true;
                        
                        // The frame is complete when slots 0..SubPkgNum-1 all share slot 0's
                        // index, using the count from the latest packet. For example, with 3
                        // sub-packets holding indexes 7, 7, 6, receiving continues until slot 2
                        // also holds 7.
                        TotalIndex = sensorPkgs[0].TotalIndex;
                    
                        for (int i = 0; i < SubPkgNum; i++)
                        {
                            if (sensorPkgs[i].TotalIndex != TotalIndex)
                            {
                                bFirstSucceed = false;
                                break;
                            }
                        }

                        if (!bFirstSucceed)
                        {
                            continue;
                        }

                        // The last sub-packet of the frame carries the extra information block.
                        if (sensorPkgs[SubPkgNum - 1].DataLen > ExtraInfo.Length)
                        {
                            ExtraInfo = new byte[sensorPkgs[SubPkgNum - 1].DataLen];
                        }

                        Array.Copy(sensorPkgs[SubPkgNum - 1].Datas, ExtraInfo, sensorPkgs[SubPkgNum - 1].DataLen);
                        bSuccessful = true;
                        bBreak = true;
                }

                // 总帧号
                CurFrameNumber = sensorPkgs[0].TotalIndex;

                // 采样点数
                PointsCount = ExtraInfo[ExtraInfoSampleCount] + (ExtraInfo[ExtraInfoSampleCount + 1] << 8);
                // 距离单位 0: mm; 1: 100um
                DistanceUnit = ((ExtraInfo[ExtraInfoDistUnitIndex] == 1) ? 1 : 2);

                // Sized by the frame's sample count; entries not filled by decoding stay 0.
                int[] sDistances = new int[PointsCount];
                
                int iDataIndex = 0;
                for (int sub = 0; sub < SubPkgNum; sub++)
                {
                    // Decoding stops at the first sub-packet that is not type 1, so only distance
                    // sub-packets at the start of the index order are used.
                    if (sensorPkgs[sub].SubPkgDataType != 1)  break;

                    for (int i = 0; i + 1 < sensorPkgs[sub].DataLen && iDataIndex < sDistances.Length; i += 2)
                    {
                        // Two bytes form a little-endian value scaled by the unit. For example,
                        // 0x10, 0x27 is 10000, which becomes 20000 when the unit is 2.
                        sDistances[iDataIndex] = (sensorPkgs[sub].Datas[i] + (sensorPkgs[sub].Datas[i + 1] << 8)) * DistanceUnit;
                        iDataIndex++;
                    }
                }

                // Window length. Window positions at or beyond PointsCount are never written and
                // stay 0.
                distances = new int[iLastStepIndex - iFirstStepIndex + 1];
                for (int i = 0; i < PointsCount; i++)
                {
                    if (i >= iFirstStepIndex && i <= iLastStepIndex)
                    {
                        distances[i - iFirstStepIndex] = sDistances[i];
                    }
                    else if (i > iLastStepIndex)
                    {
                        break;
                    }
                }

                return distances;
            }
            catch (System.Exception)
            {
                // Any failure, including a timeout or a bad index, ends here.
                bSuccessful = false;
                return null;
            }
        }

        /* 
        * Data Parsing
        * 1003 New Mode: Range and Intensity 
        * Step 1: Parse data packages several times, until all data are detected.
        * Step 2: Unpack data.
        * Step 3: Check optional "distance unit". If value is 1, distances are
                  represented in mm; otherwise the distance unit is 1/10 of mm.
        */
        public bool get_distance_intensity1003(int[] iDistance, int[] iIntensity)
        {
            // Fills the caller's arrays with the window of distances and intensities and returns
            // true. On any exception, it fills the window with 1s, sets statusCode to TimeOut and
            // returns false.
            try
            {
                // Reset on every call, because this field is also the loop's completion flag.
                bBreak = false;
                while (!bBreak)
                {
                    bDataReceived = udpConnect.Receive(ref ipRemoteEndPoint);
                    if (!IsValidPacket(bDataReceived)) { continue; }
                    TotalLenth = (int)bDataReceived[FrameHeaderLenth] | (bDataReceived[FrameHeaderLenth + 1] << 8);
                    CmdType = (byte)bDataReceived[FrameHeaderCmdType];
                    TotalIndex = (int)bDataReceived[FrameHeaderTotalIndex] + (bDataReceived[FrameHeaderTotalIndex + 1] << 8);
                    SubPkgNum = (byte)bDataReceived[FrameHeaderSubPkgNum];
                    SubPkgIndex = (byte)bDataReceived[FrameHeaderSubPkgIndex];
                    SubPkgDataType = (byte)bDataReceived[FrameHeaderDataType];
                    // Data length is 2 byte (little Endian)
                    DataLenth = (int)bDataReceived[FrameHeaderDataLen] + (bDataReceived[FrameHeaderDataLen + 1] << 8);

                    if (sensorPkgs.Count < SubPkgNum)
                    {
                        while (sensorPkgs.Count < SubPkgNum)
                        {
                            sensorPkgs.Add(new SensorPkg());
                        }
                    }

                    // check the received data is valid or not
                    CheckSum = 0;
                    for (int i = 0; i < TotalLenth - 2; i++) { CheckSum += bDataReceived[8 + i]; } 
                    if (CheckSum != (bDataReceived[FrameHeaderCheckSum] + (bDataReceived[FrameHeaderCheckSum + 1] << 8)))
                    {
                        continue;
                    }

                    sensorPkgs[SubPkgIndex].TotalIndex = TotalIndex;
                    sensorPkgs[SubPkgIndex].SubPkgNum = SubPkgNum;
                    sensorPkgs[SubPkgIndex].SubPkgIndex = SubPkgIndex;
                    sensorPkgs[SubPkgIndex].SubPkgDataType = SubPkgDataType;
                    sensorPkgs[SubPkgIndex].DataLen = DataLenth;
                    if (sensorPkgs[SubPkgIndex].Datas == null || sensorPkgs[SubPkgIndex].Datas.Length < DataLenth)
                    {
                        sensorPkgs[SubPkgIndex].Datas = new byte[DataLenth];
                    }

                    Array.Copy(bDataReceived, FrameHeaderData, sensorPkgs[SubPkgIndex].Datas, 0, DataLenth);

                    // Assume the frame is complete, then clear the flag if any slot belongs to
                    // another frame.
                    bBreak = true;
                    TotalIndex = sensorPkgs[0].TotalIndex;
                    for (int i = 0; i < SubPkgNum; i++)
                    {
                        if (sensorPkgs[i].TotalIndex != TotalIndex)
                        {
                            bBreak = false;
                            break;
                        }
                    }

                    if (!bBreak) { continue; }

                    if (sensorPkgs[SubPkgNum - 1].DataLen > ExtraInfo.Length)
                    {
                        ExtraInfo = new byte[sensorPkgs[SubPkgNum - 1].DataLen];
                    }

                    Array.Copy(sensorPkgs[SubPkgNum - 1].Datas, ExtraInfo, sensorPkgs[SubPkgNum - 1].DataLen);
                        bBreak = true;
                }


                // 帧ID
                CurFrameNumber = sensorPkgs[0].TotalIndex;

                // 距离单位 0: mm; 1: 100um
                DistanceUnit = ((ExtraInfo[ExtraInfoDistUnitIndex] == 1) ? 1 : 2);

                // Counters restart for each frame. Values from an earlier, longer frame past the
                // new counts stay in the local buffers.
                DistDataIndex = 0;
                IntenDataIndex = 0;
                for (int sub = 0; sub < SubPkgNum; sub++)
                {
                    // Type 1 sub-packets fill distances and type 2 fill intensities; other types
                    // are skipped. Unlike get_distance, the two types may appear in any order.
                    if (sensorPkgs[sub].SubPkgDataType == 1)
                    {
                        for (int i = 0; i + 1 < sensorPkgs[sub].DataLen && DistDataIndex < LocalDistances.Length; i += 2)
                        {
                            LocalDistances[DistDataIndex] = (sensorPkgs[sub].Datas[i] + (sensorPkgs[sub].Datas[i + 1] << 8)) * DistanceUnit;
                            DistDataIndex++;
                        }
                    }
                    else if (sensorPkgs[sub].SubPkgDataType == 2)
                    {
                        for (int i = 0; i + 1 < sensorPkgs[sub].DataLen && IntenDataIndex < LocalIntensitys.Length; i += 2)
                        {
                            LocalIntensitys[IntenDataIndex] = sensorPkgs[sub].Datas[i] + (sensorPkgs[sub].Datas[i + 1] << 8);
                            IntenDataIndex++;
                        }
                    }
                }

                if (iDistance.Length < (iLastStepIndex - iFirstStepIndex + 1))
                {
                    iDistance = new int[(iLastStepIndex - iFirstStepIndex + 1)];
                    iIntensity = new int[(iLastStepIndex - iFirstStepIndex + 1)];
                }

                // Reads points only up to PointsCount, which this method never updates.
                for (int i = 0; i < PointsCount; i++)
                {
                    if (i >= iFirstStepIndex && i <= iLastStepIndex)
                    {
                        // Distances above iMaxDistance are reported as 0.
                        iDistance[i - iFirstStepIndex] = (LocalDistances[i] > iMaxDistance) ? 0 : LocalDistances[i];
                        iIntensity[i - iFirstStepIndex] = LocalIntensitys[i];
                    }
                    else if (i > iLastStepIndex)
                    {
                        break;
                    }
                }

                return true;
            }
            catch (System.Exception)
            {

                // Runs for any exception, not only timeouts, yet always records TimeOut.
                if (iDistance.Length < (iLastStepIndex - iFirstStepIndex + 1))
                {
                    iDistance = new int[(iLastStepIndex - iFirstStepIndex + 1)];
                    iIntensity = new int[(iLastStepIndex - iFirstStepIndex + 1)];
                }

                for (int i = 0; i < iLastStepIndex - iFirstStepIndex + 1; i++)
                {
                    iDistance[i] = 1;
                    iIntensity[i] = 1;
                }

                statusCode = StatusCode.TimeOut;
                return false;
            }

        }

        /// <summary>
        /// Get Distance and Intensity From One Frame Data
        /// </summary>
        /// <param name="iDistance"></param>
        /// <param name="iIntensity"></param>
        /// <returns></returns>
        public bool get_distance_intensity(ref int[] iDistance, ref int[] iIntensity)
        {
            // Returns every point of the frame from index 0, ignoring the step window. The ref
            // arrays are replaced by larger ones when they are shorter than the sample count.
            try
            {
                
               // Saves the previous frame number and timestamp before receiving, so LostFrameCount
               // and RecvEllapseTime compare this frame with the one before.
               LastSucFrameNumber = CurFrameNumber;
               LastTimeStamp = CurTimeStamp;

               // Status is reset to Ok at the start of every call and set to TimeOut only by the
               // catch.
               this.statusCode = StatusCode.Ok;
               bBreak = false;
                while (!bBreak)
                {

                    this.bDataReceived = udpConnect.Receive(ref this.ipRemoteEndPoint);
                    if (!IsValidPacket(bDataReceived)) { continue; }
                    this.TotalLenth = (int)bDataReceived[FrameHeaderLenth] | (bDataReceived[FrameHeaderLenth + 1] << 8);
                    this.CmdType = (byte)bDataReceived[FrameHeaderCmdType];
                    this.TotalIndex = (int)bDataReceived[FrameHeaderTotalIndex] + (bDataReceived[FrameHeaderTotalIndex + 1] << 8);
                    this.SubPkgNum = (byte)bDataReceived[FrameHeaderSubPkgNum];
                    this.SubPkgIndex = (byte)bDataReceived[FrameHeaderSubPkgIndex];
                    this.SubPkgDataType = (byte)bDataReceived[FrameHeaderDataType];
                    this.DataLenth = (int)bDataReceived[FrameHeaderDataLen] + (bDataReceived[FrameHeaderDataLen + 1] << 8);

                    // Output number of Sensor Pkgs maybe Changing
                    if (sensorPkgs.Count < SubPkgNum)
                    {
                        while (sensorPkgs.Count < SubPkgNum)
                        {
                            sensorPkgs.Add(new SensorPkg());
                        }
                    }


                    
                    // check the received data is valid or not
                    CheckSum = 0;
                    for (int i = 0; i < TotalLenth - 2; i++) { CheckSum += bDataReceived[8 + i]; } 
                    if (CheckSum != (bDataReceived[FrameHeaderCheckSum] + (bDataReceived[FrameHeaderCheckSum + 1] << 8)))
                    {
                        continue;
                    }

                    sensorPkgs[SubPkgIndex].TotalIndex = TotalIndex;
                    sensorPkgs[SubPkgIndex].SubPkgNum = SubPkgNum;
                    sensorPkgs[SubPkgIndex].SubPkgIndex = SubPkgIndex;
                    sensorPkgs[SubPkgIndex].SubPkgDataType = SubPkgDataType;
                    sensorPkgs[SubPkgIndex].DataLen = DataLenth;
                    if (sensorPkgs[SubPkgIndex].Datas == null || sensorPkgs[SubPkgIndex].Datas.Length < DataLenth)
                    {
                        sensorPkgs[SubPkgIndex].Datas = new byte[DataLenth];
                    }

                    Array.Copy(bDataReceived, FrameHeaderData, sensorPkgs[SubPkgIndex].Datas, 0, DataLenth);

                    // Assume the frame is complete, then clear the flag if any slot belongs to
                    // another frame.
                    bBreak = true;
                    TotalIndex = sensorPkgs[0].TotalIndex;
                    for (int i = 0; i < SubPkgNum; i++)
                    {
                        if (sensorPkgs[i].TotalIndex != TotalIndex)
                        {
                            bBreak = false;
                            break;
                        }
                    }

                    if (!bBreak) { continue; }

                    if (sensorPkgs[SubPkgNum - 1].DataLen > ExtraInfo.Length)
                    {
                        ExtraInfo = new byte[sensorPkgs[SubPkgNum - 1].DataLen];
                    }

                    Array.Copy(sensorPkgs[SubPkgNum - 1].Datas, ExtraInfo, sensorPkgs[SubPkgNum - 1].DataLen);

                    
                    bBreak = true;
                }


                // After the frame number, the extra info yields further values. The motor period
                // is a big-endian 32-bit value at 91 scaled by 1e-4 (for example, raw 1000000
                // gives 100). The delay criterion is 1.5 times that (150), and the timestamp is a
                // big-endian 32-bit value at 97.
                CurFrameNumber = sensorPkgs[0].TotalIndex;

                // 扫描机构参考时间 mm
                MotorPeriod = (int)(((ExtraInfo[ExtraInfoMotorPeriod] << 24) + 
                        (ExtraInfo[ExtraInfoMotorPeriod + 1] << 16) +
                        (ExtraInfo[ExtraInfoMotorPeriod + 2] << 8) +
                        (ExtraInfo[ExtraInfoMotorPeriod + 3])) * Math.Pow(10, -4));// us

                // 回包等待超时时间 mm  设置为理论时间的1.5倍
                TimeDelayCriterion = (int)(1.5 * MotorPeriod);

                // 扫描机构启动FPGA以来到当前帧之间的总时间
                CurTimeStamp = (ExtraInfo[ExtraInfoTimeStamp] << 24) +
                    (ExtraInfo[ExtraInfoTimeStamp + 1] << 16) +
                    (ExtraInfo[ExtraInfoTimeStamp + 2] << 8) +
                    ExtraInfo[ExtraInfoTimeStamp + 3];

                // 当前帧与上一帧的时间间隔 mm
                if (LastTimeStamp == -1)
                {
                    // The first timed frame has no earlier timestamp, so the nominal period is
                    // used as its interval.
                    EllapseTime = MotorPeriod;
                }
                else
                {
                    // The interval is in the sensor's timestamp units, as a plain difference of
                    // the two 32-bit values.
                    EllapseTime = CurTimeStamp - LastTimeStamp;
                }

                // 采样点数
                PointsCount = ExtraInfo[ExtraInfoSampleCount] + (ExtraInfo[ExtraInfoSampleCount + 1] << 8);
                
                // 距离单位 0: mm; 1: 100um
                DistanceUnit = ((ExtraInfo[ExtraInfoDistUnitIndex] == 1) ? 1 : 2);

                DistDataIndex = 0;
                IntenDataIndex = 0;

                // Because the arrays are passed by ref, the caller receives the new arrays when
                // they are reallocated.
                if (iDistance.Length < PointsCount) {
                    iDistance = new int[PointsCount];
                    iIntensity = new int[PointsCount];
                }

                for (int sub = 0; sub < SubPkgNum; sub++)
                {
                    if (sensorPkgs[sub].SubPkgDataType == 1)
                    {
                        // Decoding is bounded by the output array length, so extra sub-packet data
                        // is dropped instead of overflowing.
                        for (int i = 0; i + 1 < sensorPkgs[sub].DataLen && DistDataIndex < iDistance.Length; i += 2)
                        {
                            iDistance[DistDataIndex] = ((sensorPkgs[sub].Datas[i] + (sensorPkgs[sub].Datas[i + 1] << 8)) * DistanceUnit);
                            DistDataIndex++;
                        }
                    }
                    else if (sensorPkgs[sub].SubPkgDataType == 2)
                    {
                        for (int i = 0; i + 1 < sensorPkgs[sub].DataLen && IntenDataIndex < iIntensity.Length; i += 2)
                        {
                            iIntensity[IntenDataIndex] = (sensorPkgs[sub].Datas[i] + (sensorPkgs[sub].Datas[i + 1] << 8));
                            IntenDataIndex++;
                        }
                    }
                }
                
                return true;
            }
            catch (System.Exception)
            {
                // On failure, the window length (not PointsCount) of each array is filled with 1s.
                if (iDistance.Length < (iLastStepIndex - iFirstStepIndex + 1))
                {
                    iDistance = new int[(iLastStepIndex - iFirstStepIndex + 1)];
                    iIntensity = new int[(iLastStepIndex - iFirstStepIndex + 1)];
                }

                for (int i = 0; i < iLastStepIndex - iFirstStepIndex + 1; i++)
                {
                    iDistance[i] = 1;
                    iIntensity[i] = 1;
                }

                statusCode = StatusCode.TimeOut;
                return false;
            }

        }

        /* 
         * high accurate mode: precise 0.025
         * regular accurate mode: precise 0.25
         */
        public bool isHighResolution()
        {
            // Returns the stored flag, which starts false.
            return this.bHighPrecision;
        }

        public double getAngResolution()
        {
            // A little-endian 32-bit value divided by 1000; for example, raw 250 gives 0.25. It
            // reflects the last completed frame.
            double AngResolution = ExtraInfo[ExtraInfoAngResolution] +
                (ExtraInfo[ExtraInfoAngResolution + 1] << 8) +
                 (ExtraInfo[ExtraInfoAngResolution + 2] << 16) +
                 (ExtraInfo[ExtraInfoAngResolution + 3] << 24);

            return AngResolution / 1000.0;
        }

        public int getPointsCount()
        {
            // Read straight from ExtraInfo, so the value follows the last frame from any receive
            // method, including get_distance_intensity1003.
            int PointsCount = ExtraInfo[ExtraInfoSampleCount] +
                (ExtraInfo[ExtraInfoSampleCount + 1] << 8);
            return PointsCount;
        }

        public int getRunStatus()
        {
            return iRunStatus;
        }
        
        /// <summary>
        /// extra information of the last complete frame
        /// </summary>
        public byte[] RadarExtraInfo
        {
            // Returns the live internal array, not a copy. A later frame may replace it with a
            // larger array.
            get { return ExtraInfo; }
        }
        /// <summary>
        /// reset sensor status
        /// </summary>
        public void ResetRunStatus()
        {
            // Clears status and frame counters, but not the timestamps used for RecvEllapseTime.
            statusCode = StatusCode.Ok;

            this.CurFrameNumber = -1;
            this.LastSucFrameNumber = -1;
            this.RejectedFrameNumber = -1;
        }

        /// <summary>
        /// return sensor status
        /// </summary>
        public StatusCode StatusCode
        {
            get { return statusCode; }
        }

        /// <summary>
        /// 输出当前帧到上一帧的时间间隔
        /// </summary>
        public int RecvEllapseTime
        {
            // Set only by get_distance_intensity; measured in the sensor's timestamp units.
            get { return EllapseTime; }
        }

        public int DelayCriterion
        {
            // Set only by get_distance_intensity, as 1.5 times MotorPeriod.
            get { return this.TimeDelayCriterion; }
        }

        public int LostFrameCount
        {
            get {
                // Frame numbers are 16-bit and wrap after 65535, which the cases below handle.
                int iLost = 0;
                // 第一帧无条件接收
                // 出错帧被过滤
                // CurFrames <uint16> 当前帧号
                if (LastSucFrameNumber == -1) {
                    iLost = 0;
                } else if (CurFrameNumber > LastSucFrameNumber) {
                    // For example, previous 5 and current 8 mean frames 6 and 7 were missed,
                    // giving 2.
                    iLost = CurFrameNumber - LastSucFrameNumber - 1;
                } else if (LastSucFrameNumber > CurFrameNumber) {
                    // Wrapped case: previous 65534 and current 1 give 1 + 65536 - 65534 - 1 = 2
                    // (frames 65535 and 0).
                    iLost = CurFrameNumber + 0x10000 - LastSucFrameNumber - 1;
                } else if (CurFrameNumber == LastSucFrameNumber) {
                    // The same frame number again counts as no loss.
                    iLost = 0;
                }

                return iLost;
            }
        }
    }
}
