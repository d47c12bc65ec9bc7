/*
 * Declares nested helper types of the main form: a serializable class holding a user name and a
 * password with default values, two private delegates, one of them documented for cross-thread
 * control access, a public parameterless delegate, and two sequentially laid out structs for
 * marshalling.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;
using System.Management;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        #region "内部定义结构/变量/常量"

        /// <summary>
        /// New instances start with the field values below; Serializable lets a formatter save and
        /// restore both fields.
        /// </summary>
        [Serializable]
        public class Adminuser
        {
            public string User = "管理员";
            public string password = "123456";
        }

        /// <summary>
        /// 委托声明，使用委托来进行控件属性交叉线程的安全性访问
        /// </summary>
        private delegate void ChangeTitleHandle(string nValue);

        private delegate bool IncreaseHandle(int nValue);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        protected struct DEV_BROADCAST_PORT_Fixed
        {
            public uint dbcp_size;
            public uint dbcp_devicetype;
            public uint dbcp_reserved;
        }

        struct DEV_BROADCAST_HDR
        {
            public uint dbch_size;
            public uint dbch_devicetype;
            public uint dbch_reserved;
            /// <summary>
            /// Marshalled inline as 20 characters, so a longer string is cut to 19 characters plus
            /// a terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string dbcp_name;
        }

        //自定义添加的事件

        public delegate void myDedegateControl();



        #endregion


    }
}
