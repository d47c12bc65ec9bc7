using System;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;

namespace RALTAVEL
{
    [global::System.Serializable()]
    public struct DevicePars
    {
        public int MotorSpeed;
        public double AngleResolution;
    }

    [global::System.Serializable()]
    public struct CaseSet
    {
        public bool bEnabled;
        public byte bZ1;
        public byte bZ2;
        public byte bZ3;
        public byte bZ4;
    }

    /// <summary>
    /// In a default FieldSet every array is null, so code that reads a zone must allow for that.
    /// </summary>
    [global::System.Serializable()]
    public struct FieldSet
    {
        public String field_Name;

        public PointF[] pfProtectZone1;      // 用于画屏数 
        public int[] DefinedPolarRadiuss1;   // 用于保持屏数数据
        public PointF[] pfAllProtectZone1;   // 用于画屏数 
        public int[] AllPolarRadiuss1;       // 用于保持屏数数据 

        public PointF[] pfProtectZone2;      // 用于画屏数 
        public int[] DefinedPolarRadiuss2;   // 用于保持屏数数据
        public PointF[] pfAllProtectZone2;   // 用于画屏数 
        public int[] AllPolarRadiuss2;       // 用于保持屏数数据 

        public PointF[] pfProtectZone3;      // 用于画屏数 
        public int[] DefinedPolarRadiuss3;   // 用于保持屏数数据
        public PointF[] pfAllProtectZone3;   // 用于画屏数 
        public int[] AllPolarRadiuss3;       // 用于保持屏数数据 
    }

    /// <summary>
    /// Copying an EditStep copies only the array references, so a stored step shares its points
    /// with any later edit made to those same arrays.
    /// </summary>
    public struct EditStep 
    {
        public PointF[] pProtect;
        public PointF[] pAlarm;
        public PointF[] pProtect3;

        public Int32 iCurrentField;    // 当前编辑屏的编号（0）
        public Int32 iFieldSelected;   // 当前编辑屏的模式（0？）
    }

    [global::System.Serializable()]
    public struct HandRail
    {
        public Int32 OrderIndex;
        public double Angle;
        public double PolarDistance;
        public double X;
        public double Y;
        public double Width;
        public Boolean Selected;
    }

    [global::System.Serializable()]
    public struct Resolution
    {
        public Int32 iScanTtimes;
        public string strResolution;
    }

    [global::System.Serializable()]
    public struct Restart
    {
        public Int32 RestartLocal;
        // 冗余扩展
        public bool bExternalMonitorActive; 
    }

    public struct Selectedpoint
    {
        public Int32 id;
        public PointF p;
    }
}

namespace Draretra
{
    //通信状态码
    public enum StatusCode
    {
        /// <summary>
        /// Ok is value 0 and so the default of StatusCode, which means an unset status reads as
        /// success; keep the member order wherever values are stored as numbers.
        /// </summary>
        Ok,
        SubPkgCheckFail,
        SubPkgNotAllRecv,
        LostFrame,
        TimeOut
    }
}

namespace RALTAVEL
{
    //frmMain 的工作模式（ps.WorkMode）：1 一级保护一级警告区，2 两级保护一级警告区
    public enum WorkMode
    {
        EdgeMonitorMode = 1,
        AreaMonitorMode = 2
    }

    /// <summary>
    /// The same two work modes as int constants, compared with ps.WorkMode without a cast.
    /// </summary>
    public static class WORKMODE
    {
        public const int _HEAD_TAIL = 1;
        public const int _ALONG_LINE = 2;
    }

    //frmMain 的绘图工具（iToolType）
    public enum ToolType
    {
        ControlArea = 2,
        DrawHandRail = 6,
        ProtectRectangle = 7
    }

    //frmMainM 的绘图工具（iToolType）
    public enum Tools
    {
        移动 = 5
    }

    //当前编辑的区域（iFieldSelected）
    public enum FieldType
    {
        PROTECT_FIELD = 0,
        ALARM_FIELD = 1
    }

    //复位方式（ps.restart.RestartLocal）
    public enum RestartType
    {
        ManualRestart = 0,
        AutoRestart = 1
    }

    //雨雾模式（ps.RainFogMode），GetConfiguration 把 1 显示为关闭
    public enum RainFogMode
    {
        RainFogAnti = 0,
        NormalEnvironment = 1
    }

    //frmMain 的通信模式（iCommunictionMode）
    public enum send_str
    {
        ReadSmudgeThreshold = 19,
        ReadScanDataContinuously = 28
    }

    //frmMainM 的通信方式（iCommunicationSelection）：0 串口，1 以太网
    public enum CommunicationSelection
    {
        UDP = 1
    }

    /// <summary>
    /// frmMainM's iCommunictionMode values as InitTools reads them: 0 offline, 1 connecting,
    /// 2 the connected idle mode, 3 what tspScanContour_Click sets to scan, the UDP scan of
    /// btnUDPCONNECT_Click and 100 the disconnect. 25 to 27 are states that no sender enters.
    /// </summary>
    public enum CommunictionMode
    {
        离线 = 0,
        在线离线消息处理 = 1,
        串口正常通讯 = 2,
        开始扫描 = 3,
        以太网扫描 = (int)Program.Radar_Action_Code.RADAR_VIEW_DATA,
        停止扫描 = 25,
        网络测试 = 26,
        理还数据 = 27,
        断开串口数据流 = 100
    }
}
