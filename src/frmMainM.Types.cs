/*
 * Defines the nested data types used by the main form: a point tagged with an id, a snapshot of
 * curve coordinate arrays for edit steps, a serializable administrator record with default field
 * values, delegate signatures, and structs laid out for native device-broadcast marshaling.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Resources;
using System.Security.Cryptography;//加密解密

using System.Xml.Serialization; //用于存取二进制文件

using Color = System.Drawing.Color;//colorbar

using System.Management;//获取U盘序列号


using System.Windows.Forms.DataVisualization.Charting;//chart
using Microsoft.Reporting.WinForms;
using VT = Microsoft.Reporting.WinForms;    //CMD5040 打印

using System.Reflection.Emit;


//被选中的点数据结构
namespace RALTAVEL
{
    public partial class frmMainM:System.Windows.Forms.Form
    {

        public struct Selectedpoint          //添加click形成 多边形或 Ellipse/Pie型控制制动区
        {
            public int id;
            public PointF p;
        }
        //编辑步骤数据结构
        public struct EditStep
        {
            /// <summary>
            /// The array fields are references, so copying an EditStep shares the same arrays
            /// unless new ones are assigned.
            /// </summary>
            public PointF[] pProtect;//第一组防护曲线坐标数组
            public PointF[] pAlarm;//第一组预警曲线坐标数组
            public PointF[] pProtect3;//第二组防护曲线
            public int iCurrentField;//保存当前的操作字段
            public int iFieldSelected;//记录字段是否已选中，粗线显示
        }

        /// <summary>
        /// Serializable lets runtime serializers store instances; field initializers supply the
        /// defaults on construction.
        /// </summary>
        [Serializable]
        public class Adminuser
        {
            public string User = "管理员";
            public string password = "<ADMIN_PASSWORD>";
        };

        //声明委托：用作线程实体过程的委托（无参无返回值类型）
        public delegate void myDedegateControl();
        //定义无参、无返回值委托与有返回值委托
        private delegate bool IncreaseHandle(int nValue);
        private delegate void ChangeTitleHandle(string nValue); 

        private struct DEV_BROADCAST_HDR
        {
            public uint dbch_size;
            public uint dbch_devicetype;
            public uint dbch_reserved;
            /// <summary>
            /// The name is marshaled inline as a fixed 20-character buffer, so longer text is
            /// truncated.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]  
            public string dbcp_name;
        };
        /// <summary>
        /// Sequential layout keeps the three uint fields in order as a 12-byte header with no name
        /// field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        protected struct DEV_BROADCAST_PORT_Fixed
        {
            public uint dbcp_size;
            public uint dbcp_devicetype;
            public uint dbcp_reserved;
        }
    }
}
