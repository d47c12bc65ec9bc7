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
