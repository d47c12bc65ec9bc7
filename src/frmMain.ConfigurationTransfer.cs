/*
 * Runs the request and reply exchanges that write a device configuration, read it back and poll
 * live status, and splits the incoming byte stream into frames. SerialPortTcpDataHandle builds one
 * frame in tcpFrame (header, length, checksum, command, sub-command, data) and stops once the
 * frame is complete. One handler then acts on that frame: it stores any payload and calls the next
 * Write or Read step, so the sub-command of each reply picks the next step. DownloadConfiguration
 * writes from ps, UploadConfiguration reads into psUpdate, and UploadConfigurationRealTime reads
 * into psD and then starts live polling. RealTimeDiagnose alternates status and scan-data requests
 * while BeingScanning is set. The handlers share form fields such as tcpFrame, iProgressValue,
 * strContent, iCommunictionMode, bDone and bOverTime, which report progress and how a transfer
 * ended.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;

namespace RALTAVEL
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles one reply frame of a configuration download and issues the next write. The order
        /// is: work mode, scan times, rain/fog mode, EDM, reset, filter diameter, the activation of
        /// 16 zone groups, the boundaries of each enabled group, detect zones, hand rails, then
        /// WriteConfiguration(2). iProgressValue runs 1 to 7 for the single settings, 8 to 22 for
        /// activations after the first, 23 to 38 for boundaries and 41 for detect zones.
        /// </summary>
        private void DownloadConfiguration()
        {
            try
            {
                // Cancel is checked before the frame is looked at, so a cancelled download ends on
                // the next reply with mode 2 and no further write, and the reply's content is
                // discarded.
                if (bCancel)
                {
                    iCommunictionMode = 2;
                    tcpFrame.Initialize();
                    return;
                }
                // Only command 9 replies and the command 8 / sub-command 4 reply lead to a write;
                // every other frame is just cleared by tcpFrame.Initialize below.
                if (tcpFrame.CmdType == 9)
                {
                    switch (tcpFrame.SubCmdType)
                    {
                        case 2:
                            // Sub-command 2 both starts and ends the sequence: a first data byte
                            // of 1 begins with the work mode write, and any other value marks the
                            // whole download as done and successful with mode 2.
                            if (tcpFrame.Data[0] == 1)
                            {
                                iProgressValue = 1;
                                strContent = "配置工作模式";
                                WriteWorkMode();
                            }
                            else
                            {
                                bDone = true;
                                strTranslateResult = "配置成功！";
                                iCommunictionMode = 2;
                            }
                            break;            
                        // The replies for sub-commands 4 to 16 carry nothing that is read here;
                        // each only moves progress on by one, sets the status text and issues the
                        // next write.
                        case 4:
                            iProgressValue = 2;
                            strContent = "配置响应时间";
                            WriteScanTimes();
                            break;       
                        case 6:
                            iProgressValue = 3;
                            strContent = "配置雨雾模式";
                            WriteRainFogMode();
                            break;    
                        case 8:
                            iProgressValue = 4;
                            strContent = "配置EDM";
                            WriteEDM();
                            break;
                        case 12:
                            iProgressValue = 5;
                            strContent = "配置复位模式";
                            WriteReset();
                            break;   
                        case 14:
                            iProgressValue = 6;
                            strContent = "配置过滤直径";
                            WriteFilterDiameter();
                            break;
                        case 16:
                            iProgressValue = 7;
                            strContent = "配置区域组1激活";
                            // The 16 activation writes run from group index 0 here through index
                            // 15 in sub-command 33 below.
                            WriteZoneGroupActivate(0);
                            break;
                        case 33:
                            // Data[0] echoes the group that was just written. Data[0]=0 gives
                            // index 1, progress 8 and the text for group 2; Data[0]=14 gives index
                            // 15 and progress 22; Data[0]=15 gives 16, which ends activation and
                            // moves on to boundaries.
                            int iIndex = tcpFrame.Data[0];
                            iIndex += 1;
                            if (iIndex < 16)
                            {
                                iProgressValue = 7 + iIndex;
                                strContent = $"配置区域组{iIndex + 1}激活";
                                WriteZoneGroupActivate(iIndex);
                            }
                            else
                            {
                                // Picks the lowest enabled group in ps, with progress 23 plus its
                                // index; this gives the same group as
                                // GetNextActiveZoneGroupIndex(ps, 0). Only groups with bEnabled
                                // get their boundaries written.
                                if (ps.caseset[0].bEnabled)
                                {
                                    iProgressValue = 23;
                                    strContent = "配置区域组1防区配置";
                                    WriteProtectZoneBoundary(0);
                                }
                                else if (ps.caseset[1].bEnabled)
                                {
                                    iProgressValue = 24;
                                    strContent = "配置区域组2防区配置";
                                    WriteProtectZoneBoundary(1);
                                }
                                else if (ps.caseset[2].bEnabled)
                                {
                                    iProgressValue = 25;
                                    strContent = "配置区域组3防区配置";
                                    WriteProtectZoneBoundary(2);
                                }
                                else if (ps.caseset[3].bEnabled)
                                {
                                    iProgressValue = 26;
                                    strContent = "配置区域组4防区配置";
                                    WriteProtectZoneBoundary(3);
                                }
                                else if (ps.caseset[4].bEnabled)
                                {
                                    iProgressValue = 27;
                                    strContent = "配置区域组5防区配置";
                                    WriteProtectZoneBoundary(4);
                                }
                                else if (ps.caseset[5].bEnabled)
                                {
                                    iProgressValue = 28;
                                    strContent = "配置区域组6防区配置";
                                    WriteProtectZoneBoundary(5);
                                }
                                else if (ps.caseset[6].bEnabled)
                                {
                                    iProgressValue = 29;
                                    strContent = "配置区域组7防区配置";
                                    WriteProtectZoneBoundary(6);
                                }
                                else if (ps.caseset[7].bEnabled)
                                {
                                    iProgressValue = 30;
                                    strContent = "配置区域组8防区配置";
                                    WriteProtectZoneBoundary(7);
                                }
                                else if (ps.caseset[8].bEnabled)
                                {
                                    iProgressValue = 31;
                                    strContent = "配置区域组9防区配置";
                                    WriteProtectZoneBoundary(8);
                                }
                                else if (ps.caseset[9].bEnabled)
                                {
                                    iProgressValue = 32;
                                    strContent = "配置区域组10防区配置";
                                    WriteProtectZoneBoundary(9);
                                }
                                else if (ps.caseset[10].bEnabled)
                                {
                                    iProgressValue = 33;
                                    strContent = "配置区域组11防区配置";
                                    WriteProtectZoneBoundary(10);
                                }
                                else if (ps.caseset[11].bEnabled)
                                {
                                    iProgressValue = 34;
                                    strContent = "配置区域组12防区配置";
                                    WriteProtectZoneBoundary(11);
                                }
                                else if (ps.caseset[12].bEnabled)
                                {
                                    iProgressValue = 35;
                                    strContent = "配置区域组13防区配置";
                                    WriteProtectZoneBoundary(12);
                                }
                                else if (ps.caseset[13].bEnabled)
                                {
                                    iProgressValue = 36;
                                    strContent = "配置区域组14防区配置";
                                    WriteProtectZoneBoundary(13);
                                }
                                else if (ps.caseset[14].bEnabled)
                                {
                                    iProgressValue = 37;
                                    strContent = "配置区域组15防区配置";
                                    WriteProtectZoneBoundary(14);
                                }
                                else if (ps.caseset[15].bEnabled)
                                {
                                    iProgressValue = 38;
                                    strContent = "配置区域组16防区配置";
                                    WriteProtectZoneBoundary(15);
                                }
                                else
                                {
                                    // No group is enabled, so the boundary writes are skipped
                                    // entirely and progress jumps straight to 41.
                                    strContent = "配置检污区域";
                                    iProgressValue = 41;
                                    WriteDetectZones();
                                }
                            }
                            break;
                        case 37:
                            // Sub-command 37 passes the group index from Data[0] on to the next
                            // boundary write; progress and status text stay as they were set for
                            // that group.
                            int iStep = tcpFrame.Data[0];
                            WriteAlarmZone1Boundary(iStep);
                            break;
                        case 38:
                            int iSize1 = tcpFrame.Data[0];
                            // In HEAD_TAIL mode the zone 2 write is skipped and this reply moves
                            // on to the next enabled group; in other modes zone 2 is written, and
                            // sub-command 39 later moves on.
                            if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                            {
                                iSize1 += 1;
                                if(iSize1 < 16)
                                {
                                    // Example: Data[0]=3 with groups 5 and 9 enabled gives start 4
                                    // and next index 5, so progress is 28 and group 6 appears in
                                    // the text. If no group after the current one is enabled, 16
                                    // comes back and detect zones follow.
                                    iSize1 = GetNextActiveZoneGroupIndex(ps, iSize1);
                                    if(iSize1 < 16)
                                    {
                                        iProgressValue = 23 + iSize1;
                                        strContent = $"配置区域组{iSize1 + 1}防区配置";
                                        WriteProtectZoneBoundary(iSize1);
                                    }
                                    else
                                    {
                                        strContent = "配置检污区域";
                                        iProgressValue = 41;
                                        WriteDetectZones();
                                    }
                                }
                                else
                                {
                                    // Data[0] was 15, so this was the last group and only detect
                                    // zones remain.
                                    strContent = "配置检污区域";
                                    iProgressValue = 41;
                                    WriteDetectZones();
                                }
                            }
                            else
                            {
                                WriteAlarmZone2Boundary(iSize1);
                            }
                            break;
                        case 39:
                            // Follows the zone 2 write in the modes other than HEAD_TAIL and picks
                            // the next group the same way as the HEAD_TAIL branch of sub-command
                            // 38.
                            int iSize2 = tcpFrame.Data[0];
                            iSize2 += 1;
                            if (iSize2 < 16)
                            {
                                iSize2 = GetNextActiveZoneGroupIndex(ps, iSize2);
                                if(iSize2 < 16)
                                {
                                    iProgressValue = 23 + iSize2;
                                    strContent = $"配置区域组{iSize2 + 1}防区配置";
                                    WriteProtectZoneBoundary(iSize2);
                                }
                                else
                                {
                                    strContent = "配置检污区域";
                                    iProgressValue = 41;
                                    WriteDetectZones();
                                }
                            }
                            else
                            {
                                strContent = "配置检污区域";
                                iProgressValue = 41;
                                WriteDetectZones();
                            }
                            break;
                        case 49:
                            // The hand rails follow the detect zones (command 8, sub-command 04)
                            // and are the last write before WriteConfiguration(2).
                            WriteConfiguration(2);
                            break;
                    }
                }
                else if(tcpFrame.CmdType == 8 && tcpFrame.SubCmdType == 04)
                {
                    // Reached only when CmdType is not 9; this reply leads to the hand rail write.
                    WriteHandRailsSettings();
                }
                // Every frame that gets this far, whether it matched a case or not, is followed by
                // tcpFrame.Initialize, as are the cancel and failure paths.
                tcpFrame.Initialize();
            }
            catch
            {
                // A reply that cannot be handled ends the transfer as a communication failure.
                bOverTime = true;
                // Any exception ends up here, for example Data being null or shorter than an index
                // read above, or a write step throwing. The download then ends with bOverTime set
                // and mode 2.
                iCommunictionMode = 2;
                tcpFrame.Initialize();
                
            }
        }

        /// <summary>
        /// Returns the index of the first group from StartIndex on whose bEnabled is set, or 16
        /// when there is none. Example: with only groups 2 and 5 enabled, start 3 gives 5 and start
        /// 6 gives 16.
        /// </summary>
        private int GetNextActiveZoneGroupIndex(ProjectSerialize ps, int StartIndex)
        {
            try
            {
                int i = 0;
                for(i = StartIndex; i < 16; i++)
                {
                    if (ps.caseset[i].bEnabled)
                        break;
                }
                // When no enabled group is found, i ends at 16. A StartIndex of 16 or more skips
                // the loop and returns StartIndex itself, so callers check for below 16 first or
                // pass 0.
                return i;
            }
            catch
            {
                // An exception, such as caseset holding fewer than 16 entries or a null entry, is
                // reported the same way as "no more groups".
                return 16;
            }
        }
        /// <summary>
        /// Handles one reply frame of a configuration read into psUpdate. Each reply carries the
        /// value asked for by the previous step, so a value is stored one step after its request:
        /// sub-command 3 gives WorkMode, 5 gives resolution.iScanTtimes, 7 gives RainFogMode, 11
        /// gives restart.bExternalMonitorActive, 13 gives restart.RestartLocal and 15 gives
        /// FilterDiameter. After that come the 16 activations, the boundaries of the enabled
        /// groups, detect zones and hand rails, and the hand rail reply ends the read.
        /// </summary>
        private void UploadConfiguration()
        {
            try
            {
                if(bCancel)
                {
                    iCommunictionMode = 2;
                    tcpFrame.Initialize();
                    return;
                }
                if (tcpFrame.CmdType == 9)
                {
                    switch (tcpFrame.SubCmdType)
                    {
                        case 1:
                            // Sub-command 1 stores nothing; it starts the read with the work mode
                            // request.
                            iProgressValue = 1;
                            strContent = "读取工作模式";
                            ReadWorkMode();
                            break;
                        case 3:
                            iProgressValue = 2;
                            strContent = "读取响应时间";
                            psUpdate.WorkMode = tcpFrame.Data[0];
                            ReadScanTimes();
                            break;
                        case 5:
                            iProgressValue = 3;
                            strContent = "读取雨雾模式";
                            psUpdate.resolution.iScanTtimes = tcpFrame.Data[0];
                            ReadRainFogMode();
                            break;
                        case 7:
                            iProgressValue = 4;
                            strContent = "读取EDM";
                            psUpdate.RainFogMode = tcpFrame.Data[0];
                            ReadEDM();
                            break;
                        case 11:
                            iProgressValue = 5;
                            strContent = "读取复位模式";
                            // Only the value 2 maps to false; 0, 1 and every other byte give true.
                            psUpdate.restart.bExternalMonitorActive = tcpFrame.Data[0] == 2 ? false : true;
                            ReadReset();
                            break;
                        case 13:
                            iProgressValue = 6;
                            strContent = "读取过滤直径";
                            psUpdate.restart.RestartLocal = tcpFrame.Data[0];
                            ReadFilterDiameter();
                            break;
                        case 15:
                            iProgressValue = 7;
                            strContent = "读取区域组1激活设置";
                            psUpdate.FilterDiameter = tcpFrame.Data[0];
                            ReadZoneGroupActivate(0);
                            break;
                        case 32:
                            // Data[0] is the group index and Data[1] to Data[4] are its four zone
                            // flags. The group counts as enabled when the flags add up to more
                            // than zero, so 0,0,1,0 gives enabled and all zeros gives disabled.
                            // The index is not range-checked: one outside caseset throws and the
                            // read ends as a failure.
                            int iIndex = tcpFrame.Data[0];
                            psUpdate.caseset[iIndex].bZ1 = tcpFrame.Data[1];
                            psUpdate.caseset[iIndex].bZ2 = tcpFrame.Data[2];
                            psUpdate.caseset[iIndex].bZ3 = tcpFrame.Data[3];
                            psUpdate.caseset[iIndex].bZ4 = tcpFrame.Data[4];
                            psUpdate.caseset[iIndex].bEnabled = (psUpdate.caseset[iIndex].bZ1 + psUpdate.caseset[iIndex].bZ2 + psUpdate.caseset[iIndex].bZ3 + psUpdate.caseset[iIndex].bZ4) > 0 ? true : false;
                            // Progress is 8 plus the index just stored, so group 0 gives 8 and
                            // group 15 gives 23.
                            iProgressValue = 8 + iIndex;
                            iIndex += 1;
                            if (iIndex < 16)
                            {
                                strContent = $"读取读取区域组{iIndex + 1}激活设置";
                                ReadZoneGroupActivate(iIndex);
                            }
                            else
                            {
                                // The search runs over the psUpdate values just read, so
                                // boundaries are requested only for groups the device reported as
                                // enabled. Progress stays as it is until the sub-command 34 reply
                                // sets it.
                                iIndex = GetNextActiveZoneGroupIndex(psUpdate, 0);
                                if (iIndex < 16)
                                {
                                    ReadProtectZoneBoundary(iIndex);
                                }
                                else
                                {
                                    iProgressValue = 41;
                                    strContent = "读取检污区域设置";
                                    ReadDetectZones();
                                }
                            }
                            break;
                        case 34:
                            // The first boundary set starts at Data[7], with one little-endian
                            // 16-bit value per point, doubled. Example: bytes 0x10, 0x02 give 16 +
                            // 2×256 = 528 and a radius of 1056. Data must hold 7 +
                            // 2×Program.iPointCount bytes, or the read fails.
                            iIndex = tcpFrame.Data[0];
                            FieldSet tmpfs = (FieldSet)psUpdate.alFieldSets[iIndex];
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                tmpfs.AllPolarRadiuss1[i] = (tcpFrame.Data[7 + 2 * i] + (tcpFrame.Data[8 + 2 * i] * 256)) * 2;
                                // The same radius goes into both the All and the Defined array,
                                // and the same point into both point arrays, so a field set read
                                // back has its defined zone equal to its full zone.
                                tmpfs.DefinedPolarRadiuss1[i] = tmpfs.AllPolarRadiuss1[i];
                                // Point i lies at i×dAngleResolution − dStartAngle degrees, turned
                                // into radians for Cos and Sin. The scan data and hand rails below
                                // use the same conversion.
                                tmpfs.pfAllProtectZone1[i].X = (float)(tmpfs.AllPolarRadiuss1[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfAllProtectZone1[i].Y = (float)(tmpfs.AllPolarRadiuss1[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfProtectZone1[i] = tmpfs.pfAllProtectZone1[i];
                            }
                            // Progress for a group's boundaries is 23 plus its index, set once its
                            // first set is stored.
                            iProgressValue = 23 + iIndex;
                            strContent = $"读取区域组{iIndex + 1}防区设置";
                            ReadAlarmZone1Boundary(iIndex);
                            break;
                        case 35:
                            iIndex = tcpFrame.Data[0];
                            // The second boundary set uses the same layout and decoding as the
                            // first, into the set-2 arrays.
                            tmpfs = (FieldSet)psUpdate.alFieldSets[iIndex];
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                tmpfs.AllPolarRadiuss2[i] = (tcpFrame.Data[7 + 2 * i] + (tcpFrame.Data[8 + 2 * i] * 256)) * 2;
                                tmpfs.DefinedPolarRadiuss2[i] = tmpfs.AllPolarRadiuss2[i];
                                tmpfs.pfAllProtectZone2[i].X = (float)(tmpfs.AllPolarRadiuss2[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfAllProtectZone2[i].Y = (float)(tmpfs.AllPolarRadiuss2[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfProtectZone2[i] = tmpfs.pfAllProtectZone2[i];
                            }
                            // HEAD_TAIL mode reads no third set, which matches the download, and
                            // moves on to the next enabled group or to detect zones.
                            if (psUpdate.WorkMode == WORKMODE._HEAD_TAIL)
                            {
                                iIndex = iIndex + 1;
                                if (iIndex < 16)
                                {
                                    iIndex = GetNextActiveZoneGroupIndex(psUpdate, iIndex);
                                    if(iIndex < 16)
                                    {
                                        ReadProtectZoneBoundary(iIndex);
                                    }
                                    else
                                    {
                                        iProgressValue = 41;
                                        strContent = "读取检污区域设置";
                                        ReadDetectZones();
                                    }
                                }
                                else
                                {
                                    iProgressValue = 41;
                                    strContent = "读取检污区域设置";
                                    ReadDetectZones();
                                }
                            }
                            else
                            {
                                ReadAlarmZone2Boundary(iIndex);
                            }
                            break;
                        case 36:
                            iIndex = tcpFrame.Data[0];
                            // The third set is the last one per group; after it the read moves on
                            // to the next enabled group or, if there is none, to detect zones at
                            // progress 41.
                            tmpfs = (FieldSet)psUpdate.alFieldSets[iIndex];
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                tmpfs.AllPolarRadiuss3[i] = (tcpFrame.Data[7 + 2 * i] + (tcpFrame.Data[8 + 2 * i] * 256)) * 2;
                                tmpfs.DefinedPolarRadiuss3[i] = tmpfs.AllPolarRadiuss3[i];
                                tmpfs.pfAllProtectZone3[i].X = (float)(tmpfs.AllPolarRadiuss3[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfAllProtectZone3[i].Y = (float)(tmpfs.AllPolarRadiuss3[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfProtectZone3[i] = tmpfs.pfAllProtectZone3[i];
                            }
                            iIndex = iIndex + 1;
                            if (iIndex < 16)
                            {
                                iIndex = GetNextActiveZoneGroupIndex(psUpdate, iIndex);
                                if (iIndex < 16)
                                {
                                    ReadProtectZoneBoundary(iIndex);
                                }
                                else
                                {
                                    iProgressValue = 41;
                                    strContent = "读取检污区域设置";
                                    ReadDetectZones();
                                }
                            }
                            else
                            {
                                iProgressValue = 41;
                                strContent = "读取检污区域设置";
                                ReadDetectZones();
                            }
                            break;
                        case 48:
                            // Data[0] is the rail count. Each rail takes 4 bytes starting at
                            // Data[1]: the order index, then the polar distance, both
                            // little-endian 16-bit. Example: 0x2C,0x01,0xF4,0x01 gives index 300
                            // and distance 500. Unlike the boundary radii, the distance is not
                            // doubled, and Width is always 50.
                            psUpdate.HandRails.Clear();
                            HandRail hr = new HandRail();
                            for (int i = 0; i < tcpFrame.Data[0]; i++)
                            {
                                hr.OrderIndex = tcpFrame.Data[1 + 4 * i] + tcpFrame.Data[1 + 4 * i + 1] * 256;
                                hr.PolarDistance = tcpFrame.Data[1 + 4 * i + 2] + tcpFrame.Data[1 + 4 * i + 3] * 256;
                                hr.X = hr.PolarDistance * Math.Cos((hr.OrderIndex * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180);
                                hr.Y = hr.PolarDistance * Math.Sin((hr.OrderIndex * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180);
                                hr.Angle = hr.OrderIndex * Program.dAngleResolution - Program.dStartAngle;
                                hr.Width = 50;
                                psUpdate.HandRails.Add(hr);
                            }
                            // The hand rail reply is the last step of the read, so the transfer is
                            // marked done with mode 2 here.
                            bDone = true;
                            iCommunictionMode = 2;
                            strTranslateResult = "读取配置成功！";
                            break;
                    }
                }else if(tcpFrame.CmdType == 8 && tcpFrame.SubCmdType == 3)
                {
                    // Exactly DetectZones.Length bytes are copied, so Data must hold at least that
                    // many. Otherwise Array.Copy throws and the read ends as a communication
                    // failure.
                    Array.Copy(tcpFrame.Data, psUpdate.DetectZones, psUpdate.DetectZones.Length);
                    // Detect zones arrive as command 8 / sub-command 3, and the hand rail read
                    // follows them.
                    ReadHandRailsSettings();
                }
                else
                {
                    // Any frame that is neither command 9 nor command 8 / sub-command 3 triggers
                    // ReadConfiguration. A command 9 frame with a sub-command not listed above
                    // does nothing.
                    ReadConfiguration();
                }
                tcpFrame.Initialize();
            }
            catch
            {
                bOverTime = true;
                iCommunictionMode = 2;
                tcpFrame.Initialize();


            }
        }
        
        /// <summary>
        /// Runs the same read steps and decoding as UploadConfiguration, but into psD, and stops
        /// after the zone-group boundaries without reading detect zones or hand rails. When it
        /// finishes it sets mode 60, bHaveRead and BeingScanning and sends a status request. It
        /// also queues UI work that applies psD, calls InitTools and starts timer1.
        /// </summary>
        private void UploadConfigurationRealTime()
        {
            try
            {
                if (bCancel)
                {
                    iCommunictionMode = 2;
                    tcpFrame.Initialize();
                    return;
                }
                if (tcpFrame.CmdType == 9)
                {
                    switch (tcpFrame.SubCmdType)
                    {
                        case 1:
                            iProgressValue = 1;
                            strContent = "读取工作模式";
                            ReadWorkMode();
                            break;
                        case 3:
                            iProgressValue = 2;
                            strContent = "读取响应时间";
                            psD.WorkMode = tcpFrame.Data[0];
                            ReadScanTimes();
                            break;
                        case 5:
                            iProgressValue = 3;
                            strContent = "读取雨雾模式";
                            psD.resolution.iScanTtimes = tcpFrame.Data[0];
                            ReadRainFogMode();
                            break;
                        case 7:
                            iProgressValue = 4;
                            strContent = "读取EDM";
                            psD.RainFogMode = tcpFrame.Data[0];
                            ReadEDM();
                            break;
                        case 11:
                            iProgressValue = 5;
                            strContent = "读取复位模式";
                            psD.restart.bExternalMonitorActive = tcpFrame.Data[0] == 2 ? false : true;
                            ReadReset();
                            break;
                        case 13:
                            iProgressValue = 6;
                            strContent = "读取过滤直径";
                            psD.restart.RestartLocal = tcpFrame.Data[0];
                            ReadFilterDiameter();
                            break;
                        case 15:
                            iProgressValue = 7;
                            strContent = "读取区域组1激活设置";
                            psD.FilterDiameter = tcpFrame.Data[0];
                            ReadZoneGroupActivate(0);
                            break;
                        case 32:
                            int iIndex = tcpFrame.Data[0];
                            // Same layout as in UploadConfiguration: Data[0] is the group index
                            // and Data[1] to Data[4] are the zone flags, whose sum decides
                            // bEnabled.
                            psD.caseset[iIndex].bZ1 = tcpFrame.Data[1];
                            psD.caseset[iIndex].bZ2 = tcpFrame.Data[2];
                            psD.caseset[iIndex].bZ3 = tcpFrame.Data[3];
                            psD.caseset[iIndex].bZ4 = tcpFrame.Data[4];
                            psD.caseset[iIndex].bEnabled = (psD.caseset[iIndex].bZ1 + psD.caseset[iIndex].bZ2 + psD.caseset[iIndex].bZ3 + psD.caseset[iIndex].bZ4) > 0 ? true : false;
                            iProgressValue = 8 + iIndex;
                            iIndex += 1;
                            if (iIndex < 16)
                            {
                                strContent = $"读取读取区域组{iIndex + 1}激活设置";
                                ReadZoneGroupActivate(iIndex);
                            }
                            else
                            {
                                // When no group is enabled the read ends at once; the same ending
                                // appears after sub-commands 35 and 36, and all copies set the
                                // same fields.
                                iIndex = GetNextActiveZoneGroupIndex(psD, 0);
                                if (iIndex < 16)
                                {
                                    ReadProtectZoneBoundary(iIndex);
                                }
                                else
                                {
                                    bDone = true;
                                    bHaveRead = true;
                                    iProgressValue = 41;
                                    iCommunictionMode = 60;
                                    // BeingScanning must be set before ReadCurStatus, because
                                    // RealTimeDiagnose keeps requesting status after each scan
                                    // frame only while it is true.
                                    BeingScanning = true;
                                    ReadCurStatus();
                                    // BeginInvoke posts this work to the UI thread and does not
                                    // wait for it, so the status request above has already gone
                                    // out before psD is applied and timer1 is started.
                                    myDelegateWithoutParameter = new DelegateWithoutParameter(delegate ()
                                    {
                                        serialPortRealTimeGetConfig(psD);
                                        InitTools();
                                        timer1.Enabled = true;
                                    });
                                    BeginInvoke(myDelegateWithoutParameter);
                                }
                            }                         
                            break;
                        case 34:
                            iIndex = tcpFrame.Data[0];
                            FieldSet tmpfs = (FieldSet)psD.alFieldSets[iIndex];
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                tmpfs.AllPolarRadiuss1[i] = (tcpFrame.Data[7 + 2 * i] + (tcpFrame.Data[8 + 2 * i] * 256)) * 2;
                                tmpfs.DefinedPolarRadiuss1[i] = tmpfs.AllPolarRadiuss1[i];
                                tmpfs.pfAllProtectZone1[i].X = (float)(tmpfs.AllPolarRadiuss1[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfAllProtectZone1[i].Y = (float)(tmpfs.AllPolarRadiuss1[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfProtectZone1[i] = tmpfs.pfAllProtectZone1[i];
                            }
                            iProgressValue = 23 + iIndex;
                            strContent = $"读取区域组{iIndex + 1}防区设置";
                            ReadAlarmZone1Boundary(iIndex);
                            break;
                        case 35:
                            iIndex = tcpFrame.Data[0];
                            tmpfs = (FieldSet)psD.alFieldSets[iIndex];
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                tmpfs.AllPolarRadiuss2[i] = (tcpFrame.Data[7 + 2 * i] + (tcpFrame.Data[8 + 2 * i] * 256)) * 2;
                                tmpfs.DefinedPolarRadiuss2[i] = tmpfs.AllPolarRadiuss2[i];
                                tmpfs.pfAllProtectZone2[i].X = (float)(tmpfs.AllPolarRadiuss2[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfAllProtectZone2[i].Y = (float)(tmpfs.AllPolarRadiuss2[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfProtectZone2[i] = tmpfs.pfAllProtectZone2[i];
                            }
                            // As in UploadConfiguration, HEAD_TAIL mode skips the third set; after
                            // the last enabled group the read ends with the same switch to live
                            // polling.
                            if (psD.WorkMode == WORKMODE._HEAD_TAIL)
                            {
                                iIndex = iIndex + 1;
                                if (iIndex < 16)
                                {
                                    iIndex = GetNextActiveZoneGroupIndex(psD, iIndex);
                                    if(iIndex < 16)
                                    {
                                        ReadProtectZoneBoundary(iIndex);
                                    }
                                    else
                                    {
                                        bDone = true;
                                        bHaveRead = true;
                                        iProgressValue = 41;
                                        iCommunictionMode = 60;
                                        BeingScanning = true;
                                        ReadCurStatus();
                                        myDelegateWithoutParameter = new DelegateWithoutParameter(delegate ()
                                        {
                                            serialPortRealTimeGetConfig(psD);
                                            InitTools();
                                            timer1.Enabled = true;
                                        });
                                        BeginInvoke(myDelegateWithoutParameter);
                                    }

                                }
                                else
                                {
                                    bDone = true;
                                    bHaveRead = true;
                                    iProgressValue = 41;
                                    iCommunictionMode = 60;
                                    BeingScanning = true;
                                    ReadCurStatus();
                                    myDelegateWithoutParameter = new DelegateWithoutParameter(delegate ()
                                    {
                                        serialPortRealTimeGetConfig(psD);
                                        InitTools();
                                        timer1.Enabled = true;
                                    });
                                    BeginInvoke(myDelegateWithoutParameter);
                                }
                            }
                            else
                            {
                                ReadAlarmZone2Boundary(iIndex);
                            }
                            break;
                        case 36:
                            iIndex = tcpFrame.Data[0];
                            // The last set per group; the next enabled group follows, or the read
                            // ends and live polling starts.
                            tmpfs = (FieldSet)psD.alFieldSets[iIndex];
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                tmpfs.AllPolarRadiuss3[i] = (tcpFrame.Data[7 + 2 * i] + (tcpFrame.Data[8 + 2 * i] * 256)) * 2;
                                tmpfs.DefinedPolarRadiuss3[i] = tmpfs.AllPolarRadiuss3[i];
                                tmpfs.pfAllProtectZone3[i].X = (float)(tmpfs.AllPolarRadiuss3[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfAllProtectZone3[i].Y = (float)(tmpfs.AllPolarRadiuss3[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                                tmpfs.pfProtectZone3[i] = tmpfs.pfAllProtectZone3[i];
                            }
                            iIndex = iIndex + 1;
                            if (iIndex < 16)
                            {
                                iIndex = GetNextActiveZoneGroupIndex(psD, iIndex);
                                if (iIndex < 16)
                                {
                                    ReadProtectZoneBoundary(iIndex);
                                }
                                else
                                {
                                    bDone = true;
                                    bHaveRead = true;
                                    iProgressValue = 41;
                                    iCommunictionMode = 60;
                                    BeingScanning = true;
                                    ReadCurStatus();
                                    myDelegateWithoutParameter = new DelegateWithoutParameter(delegate ()
                                    {
                                        serialPortRealTimeGetConfig(psD);
                                        InitTools();
                                        timer1.Enabled = true;
                                    });
                                    BeginInvoke(myDelegateWithoutParameter);
                                }
                            }
                            else
                            {
                                bDone = true;
                                bHaveRead = true;
                                iProgressValue = 41;
                                iCommunictionMode = 60;
                                BeingScanning = true;
                                ReadCurStatus();
                                myDelegateWithoutParameter = new DelegateWithoutParameter(delegate ()
                                {
                                    serialPortRealTimeGetConfig(psD);
                                    InitTools();
                                    timer1.Enabled = true;
                                });
                                BeginInvoke(myDelegateWithoutParameter);
                            }
                            break;
                    }
                }
                else
                {
                    // Any frame that is not command 9 triggers ReadConfiguration; here command 8
                    // frames are included, since detect zones are not read.
                    ReadConfiguration();
                }

                tcpFrame.Initialize();
            }
            catch
            {
                bOverTime = true;
                iCommunictionMode = 2;
                tcpFrame.Initialize();
            }
        }

        /// <summary>
        /// Handles one frame of the live status loop. Sub-command 26 is a status reply: it is
        /// decoded into flags, then scan data for all points is requested. Sub-command 19 is scan
        /// data: it is drawn, then status is requested again while BeingScanning is true. Any other
        /// command starts again with a status request, and other command 9 sub-commands are
        /// ignored.
        /// </summary>
        private void RealTimeDiagnose()
        {
            try
            {
                if (tcpFrame.CmdType == 9)
                {
                    if (tcpFrame.SubCmdType == 26)
                    {
                        iCurrentMachineActiveFieldSet = tcpFrame.Data[0];
                        // Bits 0 to 3 of Data[1] become CurInputZs[0] to [3], each 0 or 1.
                        CurInputZs[0] = (byte)((tcpFrame.Data[1] >> 0) & 0x01);
                        CurInputZs[1] = (byte)((tcpFrame.Data[1] >> 1) & 0x01);
                        CurInputZs[2] = (byte)((tcpFrame.Data[1] >> 2) & 0x01);
                        CurInputZs[3] = (byte)((tcpFrame.Data[1] >> 3) & 0x01);
                        // The protect bits are active low: a zone is shaded when its bit is 0, and
                        // zone 1 is shaded when either bit 0 or bit 1 is 0. Example: Data[2]=0x1D
                        // (0001 1101) has bit 1 at 0, so bProtect1Shade is true; bits 2 and 3 are
                        // 1, so zones 2 and 3 are clear; bit 4 is 1, so bReset is true.
                        bProtect1Shade = ((tcpFrame.Data[2] >> 0) & 0x01) == 0 || ((tcpFrame.Data[2] >> 1) & 0x01) == 0;
                        bProtect2Shade = ((tcpFrame.Data[2] >> 2) & 0x01) == 0;
                        bProtect3Shade = ((tcpFrame.Data[2] >> 3) & 0x01) == 0;
                        bReset = ((tcpFrame.Data[2] >> 4) & 0x01) == 1;
                        // The remaining flags are active high: in Data[4], bit 0 is EDM, bit 1 or
                        // 2 is OSSD and bit 5 is dirty; Data[3] bit 0 or 1 is communicating;
                        // Data[5] bit 0 is system error; Data[6] bit 1 is config.
                        bEDMerr = ((tcpFrame.Data[4] >> 0) & 0x01) == 1;
                        bOSSDerr = ((tcpFrame.Data[4] >> 1) & 0x01) == 1 || ((tcpFrame.Data[4] >> 2) & 0x01) == 1;
                        bCommunicating = ((tcpFrame.Data[3] >> 0) & 0x01) == 1 || ((tcpFrame.Data[3] >> 1) & 0x01) == 1;
                        bDirty = ((tcpFrame.Data[4] >> 5) & 0x01) == 1;
                        bConfig = ((tcpFrame.Data[6] >> 1) & 0x01) == 1;
                        bSystemErr = ((tcpFrame.Data[5] >> 0) & 0x01) == 1;
                        ReadScanBoundary(0, Program.iPointCount);
                    }
                    else if (tcpFrame.SubCmdType == 19)
                    {
                        for (int i = 0; i < Program.iPointCount; i++)
                        {
                            // Scan data starts at Data[4], with two little-endian bytes per point,
                            // doubled as for the boundaries, so Data needs 4 + 2×iPointCount
                            // bytes. Example: 0xE8,0x03 gives 1000 and a distance of 2000.
                            iRecvScanData[i] = (tcpFrame.Data[4 + 2 * i] + (tcpFrame.Data[5 + 2 * i] * 256)) * 2;
                            ptsReal[i].X = (float)(iRecvScanData[i] * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                            ptsReal[i].Y = (float)(iRecvScanData[i] * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180));
                        }
                        // Only the repaint is posted to the UI thread; iRecvScanData and ptsReal
                        // are written on this thread first.
                        myDelegateWithoutParameter = delegate ()
                        {
                            picMainD.Invalidate();
                        };
                        BeginInvoke(myDelegateWithoutParameter);
                        // Once BeingScanning is false, the loop stops after the next scan frame:
                        // mode goes back to 2 and InitTools runs on the UI thread.
                        if (BeingScanning)
                            ReadCurStatus();
                        else
                        {
                            iCommunictionMode = 2;
                            myDelegateWithoutParameter = delegate ()
                            {
                                InitTools();
                            };
                            BeginInvoke(myDelegateWithoutParameter);
                        }
                    }
                }
                else
                {
                    // A frame of another command starts polling again with a status request.
                    ReadCurStatus();
                }
                tcpFrame.Initialize();
            }
            catch (Exception ex)
            {
                // Unlike the transfer handlers, a failure here does not set bOverTime, does not
                // change the mode and does not call tcpFrame.Initialize. It only shows the message
                // through Invoke, which waits until the UI thread has handled it.
                myDelegateWithoutParameter = delegate ()
                {
                    MessageBox.Show(ex.Message);
                };
                Invoke(myDelegateWithoutParameter);
            }
        }


        /// <summary>
        /// Feeds Count buffered bytes into the frame state in tcpFrame and stops once a frame is
        /// complete, with RecvAll set. Bytes that were not consumed are moved to the front of the
        /// buffer, and Count is reduced to how many remain. Frame state lives in tcpFrame between
        /// calls, so a frame can span several reads. The handlers above call tcpFrame.Initialize
        /// after each frame.
        /// </summary>
        private void SerialPortTcpDataHandle(byte[] bDatasHaveRead, ref int Count,TcpFrameStruct tcpFrame)
        {
            try
            {
                int i = 0;
                for (i = 0; i < Count; )
                {
                    // Fields are taken strictly in order, each only once per frame: a 4-byte
                    // header, 2 length bytes, 2 checksum bytes, the command, the sub-command, then
                    // the data.
                    if(tcpFrame.CurHeaderIndex != 3)
                    {
                        // The header needs all four bytes FA 5A A5 AA in this buffer.
                        if (i + 3 < Count && bDatasHaveRead[i] == 0xFA && bDatasHaveRead[i + 1] == 0x5A && bDatasHaveRead[i + 2] == 0xA5 && bDatasHaveRead[i + 3] == 0xAA)
                        {
                            tcpFrame.CurHeaderIndex = 3;
                            i = i + 4;
                        }
                        else if (i + 3 < Count)
                        {
                            // No header at i, so the search moves forward one byte; bytes skipped
                            // this way are dropped.
                            i = i + 1;
                        }
                        else
                        {
                            // Fewer than four bytes are left. They stay in the buffer, so a header
                            // split across two reads is found on the next call.
                            break;
                        }
                    }
                    else if(tcpFrame.CurLenthIndex < 2)
                    {
                        tcpFrame.FrameLenth[tcpFrame.CurLenthIndex] = bDatasHaveRead[i];
                        tcpFrame.CurLenthIndex++;
                        i = i + 1;
                        if(tcpFrame.CurLenthIndex == 2)
                        {
                            // The length is little-endian and covers 4 bytes more than the data.
                            // Example: 0x0A, 0x00 gives 10 − 4 = 6 data bytes.
                            tcpFrame.DataLenth = tcpFrame.FrameLenth[0] + tcpFrame.FrameLenth[1] * 256 - 4;
                            // A new array is made only when there is none or it is too small; a
                            // larger one is reused, so Data.Length can be bigger than DataLenth.
                            if ((tcpFrame.Data == null && tcpFrame.DataLenth > 0) || (tcpFrame.Data != null && tcpFrame.Data.Length < tcpFrame.DataLenth))
                                tcpFrame.Data = new byte[tcpFrame.DataLenth];
                        }
                    }
                    else if (tcpFrame.CurSumIndex < 2)
                    {
                        // The checksum bytes are only stored; no check is made in this method.
                        tcpFrame.FrameCheckSum[tcpFrame.CurSumIndex] = bDatasHaveRead[i];
                        tcpFrame.CurSumIndex++;
                        i = i + 1;
                    }
                    else if(!tcpFrame.HaveFindCmd)
                    {
                        tcpFrame.CmdType = bDatasHaveRead[i];
                        tcpFrame.HaveFindCmd = true;
                        i = i + 1;
                    }
                    else if (!tcpFrame.HaveFindSubCmd)
                    {
                        tcpFrame.SubCmdType = bDatasHaveRead[i];
                        tcpFrame.HaveFindSubCmd = true;
                        i = i + 1;
                        // A frame with no data is complete right after its sub-command.
                        if(tcpFrame.DataLenth == 0)
                        {
                            tcpFrame.RecvAll = true;
                            break;
                        }                     
                    }
                    else if(tcpFrame.CurDataIndex < tcpFrame.DataLenth)
                    {
                        // If the rest of the data is all in the buffer, only what is needed is
                        // copied and parsing stops, leaving any following bytes for the next call.
                        // Otherwise everything left is copied and CurDataIndex records how far the
                        // data has got.
                        if(tcpFrame.DataLenth - tcpFrame.CurDataIndex <= (Count-i))
                        {
                            Array.Copy(bDatasHaveRead, i, tcpFrame.Data, tcpFrame.CurDataIndex, tcpFrame.DataLenth - tcpFrame.CurDataIndex);
                            i = i + tcpFrame.DataLenth - tcpFrame.CurDataIndex;
                            tcpFrame.CurDataIndex = tcpFrame.DataLenth;
                            tcpFrame.RecvAll = true;
                            break;
                        }
                        else
                        {
                            Array.Copy(bDatasHaveRead, i, tcpFrame.Data, tcpFrame.CurDataIndex, Count - i);
                            tcpFrame.CurDataIndex += Count - i;
                            i = Count;
                        }
                    }
                    else
                    {
                        // Reached when the data is already complete, or when DataLenth is negative
                        // because the length field was below 4. This marks the frame as complete
                        // without consuming a byte.
                        tcpFrame.RecvAll = true;
                        break;
                    }
                }
                // Moves the bytes that were not consumed to the front. Example: Count 20 with 14
                // consumed moves 6 bytes to index 0, and Count becomes 6.
                if(i<Count)
                {
                    Array.Copy(bDatasHaveRead, i, bDatasHaveRead, 0, Count - i);
                }
                // If an exception happens earlier, this line is skipped and Count stays as it was.
                Count = Count - i;
            }
            catch
            { 
            }
        }
    }
}
