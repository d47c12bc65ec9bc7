using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RALTAVEL
{
    /// <summary>
    /// Start of the program and the scan geometry shared by every window. The values hold the
    /// BP/PE geometry until frmMainM's constructor sets those of its DE model.
    /// </summary>
    public static class Program
    {
        public static double dStartAngle = 45;                 //起始角，扫描范围 -45°～225°
        public static double dEndAngle = 225;                  //终止角
        public static double dAngleResolution = 0.12;          //角分辨率（BP/PE）
        public static double dAngleResolutionM = 0.12;         //角分辨率（DE）
        public static int iPointCount = (int)((dEndAngle + dStartAngle) / dAngleResolution + 1);
        public static int iPointCountM = (int)((dEndAngle + dStartAngle) / dAngleResolutionM + 1);
        public static double dLaserZone1Distance = 8000;       //区域1（保护区）最大半径 mm
        public static double dLaserZone2Distance = 20000;      //区域2（告警区1）最大半径 mm
        public static double dLaserZone3Distance = 30000;      //区域3（告警区2）最大半径 mm

        /// <summary>
        /// frmMainM's iCommunictionMode values of the Ethernet jobs. The read and write values
        /// are the receive loop cases that wait for their replies; the two data values are the
        /// loop's idle cases, so the TCP loop keeps still while the UDP scan runs, and
        /// RADAR_TOBE_FREE is the connected idle mode.
        /// </summary>
        public enum Radar_Action_Code
        {
            RADAR_TOBE_FREE = 2,
            RADAR_READ_NET = 3,
            RADAR_WRITE_NET = 4,
            RADAR_READ_DEVPARA = 17,
            RADAR_WRITE_DEVPARA = 18,
            RADAR_READ_CHOOSING = 21,
            RADAR_WRITE_CHOOSING = 22,
            RADAR_VIEW_DATA = 23,
            RADAR_GET_DATA = 24
        }

        //回波选择
        public enum Echo_Data
        {
            FIRST_PULSE = 1,
            LAST_PULSE = 2
        }

        /// <summary>
        /// Shows startWindow unless the user turned it off (StartPage "False"), then opens the
        /// main window of the chosen model: frmMainM for the DE models, frmMain for the others.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            RegistryKey software = Registry.CurrentUser.OpenSubKey("SoftWare", true);
            RegistryKey aimdir = software.CreateSubKey("RALTAVEL");
            string strModelNumber = (string)aimdir.GetValue("ModelNumber") ?? "";
            string strPageShow = (string)aimdir.GetValue("StartPage");
            aimdir.Close();
            software.Close();

            if (strPageShow != "False" || strModelNumber == "")
            {
                startWindow sw = new startWindow(strModelNumber);
                if (sw.ShowDialog() != DialogResult.OK)
                    return;
                strModelNumber = sw.ModelNumber;
            }

            if (strModelNumber.EndsWith("DE"))
                Application.Run(new frmMainM(strModelNumber));
            else
                Application.Run(new frmMain(strModelNumber));
        }
    }
}
