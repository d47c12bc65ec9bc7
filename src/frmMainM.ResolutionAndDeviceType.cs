/*
 * Keeps the main form's motor speed, angle resolution, device model and startup-window flag
 * consistent with one another. The two combo handlers write into ps.devicePars, and each motor
 * speed allows its own set of resolutions. Changing the speed snaps a resolution that speed does
 * not allow to its smallest entry, then rebuilds the tools through InitTools. Changing the model
 * saves it to the registry, reloads configuration, recomputes the static scan geometry in Program
 * through SetModelGeometry, rebuilds user data and tools, and repaints picMain. The startup-window
 * item flips a registry flag under the same key.
 */
using System;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Policy;
using System.Net.Mime;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Management;
using System.Timers;
using Microsoft.Reporting.WinForms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters;

namespace RALTAVEL
{
    public partial class frmMainM : System.Windows.Forms.Form
    {
        /// <summary>
        /// Maps the chosen index of cmbAngleResolution to a resolution from the table for the
        /// current ps.devicePars.MotorSpeed, so the same index means different angles at different
        /// speeds: index 1 gives 0.024 at speed 10 but 0.06 at speed 25. An index past the listed
        /// ones, including -1 when nothing is selected, falls to the else branch and gives 0.48. A
        /// speed outside the seven cases leaves AngleResolution unchanged. Any exception is
        /// swallowed with no message.
        /// </summary>
        private void cmbAngleResolution_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            try
            {
                // Each list here must match the set that cmbMotorSpeed_SelectionChangeCommitted
                // accepts for the same speed, and the combo's items must list these values in this
                // order. If they drift apart, a speed change could keep a value this handler can
                // never produce.
                switch (ps.devicePars.MotorSpeed)
                {
                    // Speed 10 has eleven choices: indices 0 to 9, plus the else branch for index
                    // 10 and beyond.
                    case 10:
                        if (cmbAngleResolution.SelectedIndex == 0)
                        {
                            ps.devicePars.AngleResolution = 0.012;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 1)
                        {
                            ps.devicePars.AngleResolution = 0.024;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 2)
                        {
                            ps.devicePars.AngleResolution = 0.036;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 3)
                        {
                            ps.devicePars.AngleResolution = 0.048;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 4)
                        {
                            ps.devicePars.AngleResolution = 0.06;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 5)
                        {
                            ps.devicePars.AngleResolution = 0.072;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 6)
                        {
                            ps.devicePars.AngleResolution = 0.096;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 7)
                        {
                            ps.devicePars.AngleResolution = 0.12;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 8)
                        {
                            ps.devicePars.AngleResolution = 0.24;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 9)
                        {
                            ps.devicePars.AngleResolution = 0.36;
                        }
                        else
                        {
                            ps.devicePars.AngleResolution = 0.48;
                        }
                        break;
                    // Speed 15 has nine choices, and 0.08 and 0.1 appear in no other speed's list.
                    case 15:
                        if (cmbAngleResolution.SelectedIndex == 0)
                        {
                            ps.devicePars.AngleResolution = 0.02;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 1)
                        {
                            ps.devicePars.AngleResolution = 0.04;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 2)
                        {
                            ps.devicePars.AngleResolution = 0.06;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 3)
                        {
                            ps.devicePars.AngleResolution = 0.08;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 4)
                        {
                            ps.devicePars.AngleResolution = 0.1;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 5)
                        {
                            ps.devicePars.AngleResolution = 0.12;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 6)
                        {
                            ps.devicePars.AngleResolution = 0.24;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 7)
                        {
                            ps.devicePars.AngleResolution = 0.36;
                        }
                        else
                        {
                            ps.devicePars.AngleResolution = 0.48;
                        }
                        break;
                    // Speed 20 has eight choices, starting at 0.024, which speed 10 also offers.
                    case 20:
                        if (cmbAngleResolution.SelectedIndex == 0)
                        {
                            ps.devicePars.AngleResolution = 0.024;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 1)
                        {
                            ps.devicePars.AngleResolution = 0.048;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 2)
                        {
                            ps.devicePars.AngleResolution = 0.072;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 3)
                        {
                            ps.devicePars.AngleResolution = 0.096;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 4)
                        {
                            ps.devicePars.AngleResolution = 0.12;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 5)
                        {
                            ps.devicePars.AngleResolution = 0.24;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 6)
                        {
                            ps.devicePars.AngleResolution = 0.36;
                        }
                        else
                        {
                            ps.devicePars.AngleResolution = 0.48;
                        }
                        break;

                    // Speed 25 has seven choices, and 0.09 is offered only here.
                    case 25:
                        if (cmbAngleResolution.SelectedIndex == 0)
                        {
                            ps.devicePars.AngleResolution = 0.03;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 1)
                        {
                            ps.devicePars.AngleResolution = 0.06;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 2)
                        {
                            ps.devicePars.AngleResolution = 0.09;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 3)
                        {
                            ps.devicePars.AngleResolution = 0.12;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 4)
                        {
                            ps.devicePars.AngleResolution = 0.24;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 5)
                        {
                            ps.devicePars.AngleResolution = 0.36;
                        }
                        else
                        {
                            ps.devicePars.AngleResolution = 0.48;
                        }
                        break;
                    // Speed 30 goes from 0.04 directly to 0.12, and 0.16 and 0.2 appear only in
                    // this list.
                    case 30:
                        if (cmbAngleResolution.SelectedIndex == 0)
                        {
                            ps.devicePars.AngleResolution = 0.04;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 1)
                        {
                            ps.devicePars.AngleResolution = 0.12;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 2)
                        {
                            ps.devicePars.AngleResolution = 0.16;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 3)
                        {
                            ps.devicePars.AngleResolution = 0.2;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 4)
                        {
                            ps.devicePars.AngleResolution = 0.24;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 5)
                        {
                            ps.devicePars.AngleResolution = 0.36;
                        }
                        else
                        {
                            ps.devicePars.AngleResolution = 0.48;
                        }
                        break;
                    // Speed 40 has only four choices, lacks the 0.36 that every other speed
                    // offers, and is the only speed with 0.144.
                    case 40:
                        if (cmbAngleResolution.SelectedIndex == 0)
                        {
                            ps.devicePars.AngleResolution = 0.048;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 1)
                        {
                            ps.devicePars.AngleResolution = 0.144;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 2)
                        {
                            ps.devicePars.AngleResolution = 0.24;
                        }
                        else
                        {
                            ps.devicePars.AngleResolution = 0.48;
                        }
                        break;

                    // Speed 50 has six choices, and 0.18 is offered only here.
                    case 50:
                        if (cmbAngleResolution.SelectedIndex == 0)
                        {
                            ps.devicePars.AngleResolution = 0.06;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 1)
                        {
                            ps.devicePars.AngleResolution = 0.12;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 2)
                        {
                            ps.devicePars.AngleResolution = 0.18;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 3)
                        {
                            ps.devicePars.AngleResolution = 0.24;
                        }
                        else if (cmbAngleResolution.SelectedIndex == 4)
                        {
                            ps.devicePars.AngleResolution = 0.36;
                        }
                        else
                        {
                            ps.devicePars.AngleResolution = 0.48;
                        }
                        break;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps cmbMotorSpeed indices 0 to 6 to speeds 10, 15, 20, 25, 30, 40 and 50. It keeps the
        /// current AngleResolution only if the new speed allows it, matched by exact double
        /// equality against the same literals the angle handler assigns. Otherwise it falls back to
        /// that speed's first and smallest entry. Example: going from speed 10 at 0.012 to speed 15
        /// resets to 0.02, while 0.12 is kept because both lists contain it.
        /// </summary>
        private void cmbMotorSpeed_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            try
            {
                switch (cmbMotorSpeed.SelectedIndex)
                {
                    case 0:
                        ps.devicePars.MotorSpeed = 10;
                        // The condition is a chain of inequalities, so it is true only when the
                        // value matches none of the eleven resolutions for speed 10.
                        if (ps.devicePars.AngleResolution != 0.012 && ps.devicePars.AngleResolution != 0.024 && ps.devicePars.AngleResolution != 0.036 && ps.devicePars.AngleResolution != 0.048 &&
                            ps.devicePars.AngleResolution != 0.06 && ps.devicePars.AngleResolution != 0.072 && ps.devicePars.AngleResolution != 0.096 && ps.devicePars.AngleResolution != 0.12 && ps.devicePars.AngleResolution != 0.24 &&
                            ps.devicePars.AngleResolution != 0.36 && ps.devicePars.AngleResolution != 0.48)
                        {
                            ps.devicePars.AngleResolution = 0.012;
                        }
                        break;
                    case 1:
                        ps.devicePars.MotorSpeed = 15;
                        if (ps.devicePars.AngleResolution != 0.02 && ps.devicePars.AngleResolution != 0.04 &&
                            ps.devicePars.AngleResolution != 0.06 && ps.devicePars.AngleResolution != 0.08 && ps.devicePars.AngleResolution != 0.1 && ps.devicePars.AngleResolution != 0.12 && ps.devicePars.AngleResolution != 0.24 &&
                            ps.devicePars.AngleResolution != 0.36 && ps.devicePars.AngleResolution != 0.48)
                        {
                            ps.devicePars.AngleResolution = 0.02;
                        }
                        break;
                    case 2:
                        ps.devicePars.MotorSpeed = 20;
                        if (ps.devicePars.AngleResolution != 0.024 && ps.devicePars.AngleResolution != 0.048 &&
                            ps.devicePars.AngleResolution != 0.072 && ps.devicePars.AngleResolution != 0.096 && ps.devicePars.AngleResolution != 0.12 && ps.devicePars.AngleResolution != 0.24 &&
                            ps.devicePars.AngleResolution != 0.36 && ps.devicePars.AngleResolution != 0.48)
                        {
                            ps.devicePars.AngleResolution = 0.024;
                        }
                        break;
                    case 3:
                        ps.devicePars.MotorSpeed = 25;
                        if (ps.devicePars.AngleResolution != 0.03 && ps.devicePars.AngleResolution != 0.06 &&
                            ps.devicePars.AngleResolution != 0.09 && ps.devicePars.AngleResolution != 0.12 && ps.devicePars.AngleResolution != 0.24 &&
                            ps.devicePars.AngleResolution != 0.36 && ps.devicePars.AngleResolution != 0.48)
                        {
                            ps.devicePars.AngleResolution = 0.03;
                        }
                        break;
                    case 4:
                        ps.devicePars.MotorSpeed = 30;
                        if (ps.devicePars.AngleResolution != 0.04 && ps.devicePars.AngleResolution != 0.12 && ps.devicePars.AngleResolution != 0.16 &&
                            ps.devicePars.AngleResolution != 0.2 && ps.devicePars.AngleResolution != 0.24 && ps.devicePars.AngleResolution != 0.36 &&
                            ps.devicePars.AngleResolution != 0.48)
                        {
                            ps.devicePars.AngleResolution = 0.04;
                        }
                        break;
                    case 5:
                        // Because 0.36 is missing from this list, a 0.36 carried over from any
                        // other speed resets to 0.048 here.
                        ps.devicePars.MotorSpeed = 40;
                        if (ps.devicePars.AngleResolution != 0.048 && ps.devicePars.AngleResolution != 0.144 &&
                            ps.devicePars.AngleResolution != 0.24 && ps.devicePars.AngleResolution != 0.48)
                        {
                            ps.devicePars.AngleResolution = 0.048;
                        }
                        break;
                    case 6:
                        ps.devicePars.MotorSpeed = 50;
                        if (ps.devicePars.AngleResolution != 0.06 && ps.devicePars.AngleResolution != 0.12 && ps.devicePars.AngleResolution != 0.18 &&
                            ps.devicePars.AngleResolution != 0.24 && ps.devicePars.AngleResolution != 0.36 && ps.devicePars.AngleResolution != 0.48)
                        {
                            ps.devicePars.AngleResolution = 0.06;
                        }
                        break;
                }
                // InitTools runs even when the index matched no case and the speed stayed as it
                // was, so the tools are rebuilt from whatever ps.devicePars now holds. An
                // exception thrown there is swallowed like the rest.
                InitTools();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Toggles whether the startup window is shown, and stores the choice together with the
        /// current model under HKEY_CURRENT_USER\Software\RALTAVEL.
        /// </summary>
        private void startPopWindow_Click(object sender, System.EventArgs e)
        {
            // Registry key names are case-insensitive, so this opens the current user's Software
            // key for writing. CreateSubKey opens RALTAVEL if it exists and creates it otherwise.
            Microsoft.Win32.RegistryKey SoftWare = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SoftWare", true);
            Microsoft.Win32.RegistryKey TestUi = SoftWare.CreateSubKey("RALTAVEL");
            // The check mark shows the stored state, so a click writes the opposite value and then
            // flips the check to match. ModelNumber is written in both branches, so the key always
            // holds the current model next to the flag.
            if (startPopWindow.Checked == true)
            {
                // A bool passed to SetValue without a value kind is stored as the string "False"
                // or "True", not as a number.
                TestUi.SetValue("StartPage", false);
                TestUi.SetValue("ModelNumber", ps.ModelNumber, Microsoft.Win32.RegistryValueKind.String);
                startPopWindow.Checked = false;
            }
            else
            {
                TestUi.SetValue("StartPage", true);
                TestUi.SetValue("ModelNumber", ps.ModelNumber, Microsoft.Win32.RegistryValueKind.String);
                startPopWindow.Checked = true;
            }
            // Both handles are closed only after both values are written, so the writes go through
            // open keys.
            SoftWare.Close();
            TestUi.Close();
        }

        /// <summary>
        /// Opens the model dialog seeded with the current model. Nothing changes unless it returns
        /// OK with a different model, so picking the same model again skips the whole reload.
        /// </summary>
        private void changeDeviceType_Click(object sender, System.EventArgs e)
        {
            changeDeviceType fDeviceType = new changeDeviceType(ps.ModelNumber);
            if (fDeviceType.ShowDialog() == DialogResult.OK)
            {
                if (ps.ModelNumber != fDeviceType.ModelNumberChanged)
                {
                    // ps.ModelNumber is assigned before anything else, so GetConfiguration, which
                    // receives ps, and SetModelGeometry both work from the new model. The same
                    // value goes into the registry entry that startPopWindow_Click also writes.
                    ps.ModelNumber = fDeviceType.ModelNumberChanged;
                    Microsoft.Win32.RegistryKey SoftWare = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SoftWare", true);
                    Microsoft.Win32.RegistryKey TestUi = SoftWare.CreateSubKey("RALTAVEL");
                    TestUi.SetValue("ModelNumber", ps.ModelNumber, Microsoft.Win32.RegistryValueKind.String);
                    // Configuration is reloaded before the geometry is computed, and the geometry
                    // is computed before user data and tools are rebuilt. The later steps read the
                    // static values in Program that SetModelGeometry sets.
                    GetConfiguration(ps);
                    SetModelGeometry(ps.ModelNumber);
                    // Runs after SetModelGeometry, as Form1_Load runs it after the constructor's,
                    // so the point arrays take the new model's Program.iPointCountM.
                    InitialUserData();
                    InitTools();
                    // Invalidate only queues a repaint, so picMain redraws with the new model's
                    // geometry on its next paint.
                    picMain.Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets the scan angles, point count and zone 1 distance of a model; the constructor,
        /// 改变设备类型, a model change at connect and the opening of another model's project call it.
        /// </summary>
        private void SetModelGeometry(string pModelNumber)
        {
            // Chooses start angle, end angle and zone 1 distance by exact, case-sensitive
            // comparison of the model string. It then derives Program.iPointCountM from
            // Program.dAngleResolutionM, which must already hold the current nonzero resolution.
            // The count adds the two angles rather than subtracting them, divides by the
            // resolution, adds one for the 27DE models, and truncates with the int cast.
            switch (pModelNumber)
            {
                // The four 27DE models share angles 48 and 228 and differ only in
                // dLaserZone1Distance. At a resolution of 0.5, (228 + 48) / 0.5 + 1 = 552 + 1 =
                // 553 points.
                case "RALTAVEL-1227DE":
                    Program.dStartAngle = 48;
                    Program.dEndAngle = 228;
                    // The cast truncates toward zero, so a resolution that does not divide 276
                    // evenly drops the fraction. At 0.7, 276 / 0.7 + 1 ≈ 395.29, which gives 395.
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM + 1);
                    Program.dLaserZone1Distance = 12000;
                    break;
                case "RALTAVEL-2027DE":
                    Program.dStartAngle = 48;
                    Program.dEndAngle = 228;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM + 1);
                    Program.dLaserZone1Distance = 20000;
                    break;
                case "RALTAVEL-3027DE":
                    Program.dStartAngle = 48;
                    Program.dEndAngle = 228;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM + 1);
                    Program.dLaserZone1Distance = 30000;
                    break;
                case "RALTAVEL-4027DE":
                    Program.dStartAngle = 48;
                    Program.dEndAngle = 228;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM + 1);
                    Program.dLaserZone1Distance = 40000;
                    break;
                // The four 36DE models span 0 to 360 and add no one to the count, so at 0.5 the
                // count is 360 / 0.5 = 720 rather than 721.
                case "RALTAVEL-1236DE":
                    Program.dStartAngle = 0;
                    Program.dEndAngle = 360;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM);
                    Program.dLaserZone1Distance = 12000;
                    break;
                case "RALTAVEL-2036DE":
                    Program.dStartAngle = 0;
                    Program.dEndAngle = 360;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM);
                    Program.dLaserZone1Distance = 20000;
                    break;
                case "RALTAVEL-3036DE":
                    Program.dStartAngle = 0;
                    Program.dEndAngle = 360;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM);
                    Program.dLaserZone1Distance = 30000;
                    break;
                case "RALTAVEL-4036DE":
                    Program.dStartAngle = 0;
                    Program.dEndAngle = 360;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM);
                    Program.dLaserZone1Distance = 40000;
                    break;
                // Any model string not listed gets the same angles, point count and
                // distance as RALTAVEL-1227DE.
                default:
                    // Any string that matches no case, including an empty one, ends up here with
                    // start 48, end 228 and zone 1 distance 12000.
                    Program.dStartAngle = 48;
                    Program.dEndAngle = 228;
                    Program.iPointCountM = (int)((Program.dEndAngle + Program.dStartAngle) / Program.dAngleResolutionM + 1);
                    Program.dLaserZone1Distance = 12000;
                    break;
            }
        }

        /// <summary>
        /// disposing is true when the form is disposed through Dispose() and false when called from
        /// a finalizer. The component container is released only in the first case and only if it
        /// was created. base.Dispose runs in every case, so the form's own resources are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
