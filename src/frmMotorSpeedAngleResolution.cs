/*
 * Lets the user view and change a motor speed and an angle resolution held in the parent form's
 * ps.devicePars, and read or write them on a device through the parent. initialTool rebuilds the
 * resolution list for the stored speed and selects the stored resolution. The resolution handler
 * maps a picked index back to a value. The speed handler stores the speed, fixes the resolution
 * and calls initialTool again. The lists in initialTool, the allowed sets in the speed handler and
 * the index chains in the resolution handler must stay in step. The buttons clear the parent's
 * bDone flag and wait for it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace RALTAVEL
{
    public class frmMotorSpeedAngleResolution : Form
    {
        /// <summary>
        /// Parent form, set once in the constructor; every value this form shows or changes lives
        /// in its ps.devicePars, and the buttons use its bDone flag, its MotorSpeedPar and
        /// AngleResolutionPar fields and its ReadDevicePars and WriteDevicePars methods.
        /// </summary>
        frmMain fppe;

        /// <summary>
        /// initialTool reads fppe.ps.devicePars during construction and nothing here catches
        /// errors, so a null parent or null ps makes the constructor throw.
        /// </summary>
        public frmMotorSpeedAngleResolution(frmMain frmParent)
        {
            fppe = frmParent;
            InitializeComponent();

            // Runs after InitializeComponent because it sets SelectedIndex on cmbMotorSpeed, whose
            // seven designer items must already exist, and it replaces the designer's resolution
            // items with the list for the stored speed.
            initialTool();
        }

        private void frmMotorSpeedAngleResolution_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the resolution list for the current speed and selects the entry matching the
        /// stored resolution, so both combo boxes show devicePars; it only reads devicePars and
        /// never changes it. The constructor, the speed handler and both buttons call it, since the
        /// items differ per speed: 10 has eleven entries, 15 has nine, 20 eight, 25 and 30 seven
        /// each, 40 four and 50 six.
        /// </summary>
        private void initialTool()
        {
            // Each case selects the speed item at the index the speed handler maps back to that
            // speed, 10 to index 0 through 50 to index 6. Any other speed hits the default and
            // nothing changes, so the designer's resolution items stay.
            switch (fppe.ps.devicePars.MotorSpeed)
            {
                case 10:
                    cmbMotorSpeed.SelectedIndex = 0;
                    // Clearing first keeps repeated calls from stacking lists; it also drops the
                    // selection, which the chain below sets again.
                    cmbAngleResolution.Items.Clear();
                    cmbAngleResolution.Items.Add("0.012");
                    cmbAngleResolution.Items.Add("0.024");
                    cmbAngleResolution.Items.Add("0.036");
                    cmbAngleResolution.Items.Add("0.048");
                    cmbAngleResolution.Items.Add("0.060");
                    cmbAngleResolution.Items.Add("0.072");
                    cmbAngleResolution.Items.Add("0.096");
                    cmbAngleResolution.Items.Add("0.120");
                    cmbAngleResolution.Items.Add("0.240");
                    cmbAngleResolution.Items.Add("0.360");
                    cmbAngleResolution.Items.Add("0.480");

                    // Matching is by exact equality with each literal, checked in list order, and
                    // in every case the else branch selects the last item. With 0.096 stored, the
                    // first six tests fail and the seventh selects index 6. A stored value missing
                    // from the list, such as 0.05, also selects index 10, so 0.480 is shown while
                    // devicePars still holds 0.05.
                    if (fppe.ps.devicePars.AngleResolution == 0.012)
                        cmbAngleResolution.SelectedIndex = 0;
                    else if (fppe.ps.devicePars.AngleResolution == 0.024)
                        cmbAngleResolution.SelectedIndex = 1;
                    else if (fppe.ps.devicePars.AngleResolution == 0.036)
                        cmbAngleResolution.SelectedIndex = 2;
                    else if (fppe.ps.devicePars.AngleResolution == 0.048)
                        cmbAngleResolution.SelectedIndex = 3;
                    else if (fppe.ps.devicePars.AngleResolution == 0.060)
                        cmbAngleResolution.SelectedIndex = 4;
                    else if (fppe.ps.devicePars.AngleResolution == 0.072)
                        cmbAngleResolution.SelectedIndex = 5;
                    else if (fppe.ps.devicePars.AngleResolution == 0.096)
                        cmbAngleResolution.SelectedIndex = 6;
                    else if (fppe.ps.devicePars.AngleResolution == 0.12)
                        cmbAngleResolution.SelectedIndex = 7;
                    else if (fppe.ps.devicePars.AngleResolution == 0.24)
                        cmbAngleResolution.SelectedIndex = 8;
                    else if (fppe.ps.devicePars.AngleResolution == 0.36)
                        cmbAngleResolution.SelectedIndex = 9;
                    else
                        cmbAngleResolution.SelectedIndex = 10;

                    break;
                // Fifteen uses the multiples of 0.020 up to 0.120 and then 0.240, 0.360 and 0.480;
                // the chain for 15 in the resolution handler must follow this order.
                case 15:
                    cmbMotorSpeed.SelectedIndex = 1;
                    cmbAngleResolution.Items.Clear();
                    cmbAngleResolution.Items.Add("0.020");
                    cmbAngleResolution.Items.Add("0.040");
                    cmbAngleResolution.Items.Add("0.060");
                    cmbAngleResolution.Items.Add("0.080");
                    cmbAngleResolution.Items.Add("0.100");
                    cmbAngleResolution.Items.Add("0.120");
                    cmbAngleResolution.Items.Add("0.240");
                    cmbAngleResolution.Items.Add("0.360");
                    cmbAngleResolution.Items.Add("0.480");

                    if (fppe.ps.devicePars.AngleResolution == 0.020)
                        cmbAngleResolution.SelectedIndex = 0;
                    else if (fppe.ps.devicePars.AngleResolution == 0.040)
                        cmbAngleResolution.SelectedIndex = 1;
                    else if (fppe.ps.devicePars.AngleResolution == 0.060)
                        cmbAngleResolution.SelectedIndex = 2;
                    else if (fppe.ps.devicePars.AngleResolution == 0.080)
                        cmbAngleResolution.SelectedIndex = 3;
                    else if (fppe.ps.devicePars.AngleResolution == 0.100)
                        cmbAngleResolution.SelectedIndex = 4;
                    else if (fppe.ps.devicePars.AngleResolution == 0.120)
                        cmbAngleResolution.SelectedIndex = 5;
                    else if (fppe.ps.devicePars.AngleResolution == 0.24)
                        cmbAngleResolution.SelectedIndex = 6;
                    else if (fppe.ps.devicePars.AngleResolution == 0.36)
                        cmbAngleResolution.SelectedIndex = 7;
                    else
                        cmbAngleResolution.SelectedIndex = 8;
                    break;
                case 20:
                    cmbMotorSpeed.SelectedIndex = 2;
                    cmbAngleResolution.Items.Clear();
                    cmbAngleResolution.Items.Add("0.024");
                    cmbAngleResolution.Items.Add("0.048");
                    cmbAngleResolution.Items.Add("0.072");
                    cmbAngleResolution.Items.Add("0.096");
                    cmbAngleResolution.Items.Add("0.120");
                    cmbAngleResolution.Items.Add("0.240");
                    cmbAngleResolution.Items.Add("0.360");
                    cmbAngleResolution.Items.Add("0.480");

                    if (fppe.ps.devicePars.AngleResolution == 0.024)
                        cmbAngleResolution.SelectedIndex = 0;
                    else if (fppe.ps.devicePars.AngleResolution == 0.048)
                        cmbAngleResolution.SelectedIndex = 1;
                    else if (fppe.ps.devicePars.AngleResolution == 0.072)
                        cmbAngleResolution.SelectedIndex = 2;
                    else if (fppe.ps.devicePars.AngleResolution == 0.096)
                        cmbAngleResolution.SelectedIndex = 3;
                    else if (fppe.ps.devicePars.AngleResolution == 0.120)
                        cmbAngleResolution.SelectedIndex = 4;
                    else if (fppe.ps.devicePars.AngleResolution == 0.24)
                        cmbAngleResolution.SelectedIndex = 5;
                    else if (fppe.ps.devicePars.AngleResolution == 0.36)
                        cmbAngleResolution.SelectedIndex = 6;
                    else
                        cmbAngleResolution.SelectedIndex = 7;
                    break;
                case 25:
                    cmbMotorSpeed.SelectedIndex = 3;
                    cmbAngleResolution.Items.Clear();
                    cmbAngleResolution.Items.Add("0.030");
                    cmbAngleResolution.Items.Add("0.060");
                    cmbAngleResolution.Items.Add("0.090");
                    cmbAngleResolution.Items.Add("0.120");
                    cmbAngleResolution.Items.Add("0.240");
                    cmbAngleResolution.Items.Add("0.360");
                    cmbAngleResolution.Items.Add("0.480");

                    if (fppe.ps.devicePars.AngleResolution == 0.030)
                        cmbAngleResolution.SelectedIndex = 0;
                    else if (fppe.ps.devicePars.AngleResolution == 0.060)
                        cmbAngleResolution.SelectedIndex = 1;
                    else if (fppe.ps.devicePars.AngleResolution == 0.090)
                        cmbAngleResolution.SelectedIndex = 2;
                    else if (fppe.ps.devicePars.AngleResolution == 0.120)
                        cmbAngleResolution.SelectedIndex = 3;
                    else if (fppe.ps.devicePars.AngleResolution == 0.24)
                        cmbAngleResolution.SelectedIndex = 4;
                    else if (fppe.ps.devicePars.AngleResolution == 0.36)
                        cmbAngleResolution.SelectedIndex = 5;
                    else
                        cmbAngleResolution.SelectedIndex = 6;
                    break;
                // The 30 list is not evenly spaced: it goes from 0.040 straight to 0.120, so index
                // 1 means 0.120 here and in the resolution handler's case 30.
                case 30:
                    cmbMotorSpeed.SelectedIndex = 4;
                    cmbAngleResolution.Items.Clear();
                    cmbAngleResolution.Items.Add("0.040");
                    cmbAngleResolution.Items.Add("0.120");
                    cmbAngleResolution.Items.Add("0.160");
                    cmbAngleResolution.Items.Add("0.200");
                    cmbAngleResolution.Items.Add("0.240");
                    cmbAngleResolution.Items.Add("0.360");
                    cmbAngleResolution.Items.Add("0.480");

                    if (fppe.ps.devicePars.AngleResolution == 0.040)
                        cmbAngleResolution.SelectedIndex = 0;
                    else if (fppe.ps.devicePars.AngleResolution == 0.120)
                        cmbAngleResolution.SelectedIndex = 1;
                    else if (fppe.ps.devicePars.AngleResolution == 0.160)
                        cmbAngleResolution.SelectedIndex = 2;
                    else if (fppe.ps.devicePars.AngleResolution == 0.200)
                        cmbAngleResolution.SelectedIndex = 3;
                    else if (fppe.ps.devicePars.AngleResolution == 0.240)
                        cmbAngleResolution.SelectedIndex = 4;
                    else if (fppe.ps.devicePars.AngleResolution == 0.360)
                        cmbAngleResolution.SelectedIndex = 5;
                    else
                        cmbAngleResolution.SelectedIndex = 6;
                    break;
                // Forty has only four entries and no 0.360, so a stored 0.36 falls to the else
                // branch and selects 0.480.
                case 40:
                    cmbMotorSpeed.SelectedIndex = 5;
                    cmbAngleResolution.Items.Clear();
                    cmbAngleResolution.Items.Add("0.048");
                    cmbAngleResolution.Items.Add("0.144");
                    cmbAngleResolution.Items.Add("0.240");
                    cmbAngleResolution.Items.Add("0.480");

                    if (fppe.ps.devicePars.AngleResolution == 0.048)
                        cmbAngleResolution.SelectedIndex = 0;
                    else if (fppe.ps.devicePars.AngleResolution == 0.144)
                        cmbAngleResolution.SelectedIndex = 1;
                    else if (fppe.ps.devicePars.AngleResolution == 0.240)
                        cmbAngleResolution.SelectedIndex = 2;
                    else
                        cmbAngleResolution.SelectedIndex = 3;
                    break;
                case 50:
                    cmbMotorSpeed.SelectedIndex = 6;
                    cmbAngleResolution.Items.Clear();
                    cmbAngleResolution.Items.Add("0.060");
                    cmbAngleResolution.Items.Add("0.120");
                    cmbAngleResolution.Items.Add("0.180");
                    cmbAngleResolution.Items.Add("0.240");
                    cmbAngleResolution.Items.Add("0.360");
                    cmbAngleResolution.Items.Add("0.480");

                    if (fppe.ps.devicePars.AngleResolution == 0.060)
                        cmbAngleResolution.SelectedIndex = 0;
                    else if (fppe.ps.devicePars.AngleResolution == 0.120)
                        cmbAngleResolution.SelectedIndex = 1;
                    else if (fppe.ps.devicePars.AngleResolution == 0.180)
                        cmbAngleResolution.SelectedIndex = 2;
                    else if (fppe.ps.devicePars.AngleResolution == 0.240)
                        cmbAngleResolution.SelectedIndex = 3;
                    else if (fppe.ps.devicePars.AngleResolution == 0.360)
                        cmbAngleResolution.SelectedIndex = 4;
                    else
                        cmbAngleResolution.SelectedIndex = 5;
                    break;
                // A speed outside the seven cases leaves both combo boxes untouched; the
                // resolution handler's default then stores nothing either.
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the speed for the picked item and replaces the resolution with the first entry of
        /// that speed's list when the stored one is not in it. It then rebuilds the lists. Only
        /// user picks raise SelectionChangeCommitted, so the SelectedIndex assignments in
        /// initialTool do not call back in here. An exception ends the handler without a message,
        /// keeping whatever was already assigned.
        /// </summary>
        private void cmbMotorSpeed_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            try
            {
                // Indexes 0 to 6 follow the designer's item order, 10HZ to 50HZ; reordering those
                // items means changing this switch and the cases in initialTool together.
                switch (cmbMotorSpeed.SelectedIndex)
                {
                    case 0:
                        fppe.ps.devicePars.MotorSpeed = 10;
                        // Each allowed set equals the list initialTool builds for that speed.
                        // Going from 10 with 0.036 to 15: 0.036 is not in the set for 15, so 0.02
                        // is stored and index 0 is later selected. Going from 10 with 0.060 to 15
                        // keeps 0.060, which initialTool shows at index 2.
                        if (fppe.ps.devicePars.AngleResolution != 0.012 && fppe.ps.devicePars.AngleResolution != 0.024 && fppe.ps.devicePars.AngleResolution != 0.036 && fppe.ps.devicePars.AngleResolution != 0.048 && fppe.ps.devicePars.AngleResolution != 0.060 && fppe.ps.devicePars.AngleResolution != 0.072 && fppe.ps.devicePars.AngleResolution != 0.096 && fppe.ps.devicePars.AngleResolution != 0.120 && fppe.ps.devicePars.AngleResolution != 0.24 && fppe.ps.devicePars.AngleResolution != 0.36 && fppe.ps.devicePars.AngleResolution != 0.48)
                            fppe.ps.devicePars.AngleResolution = 0.012;
                        break;
                    case 1:
                        fppe.ps.devicePars.MotorSpeed = 15;
                        if (fppe.ps.devicePars.AngleResolution != 0.020 && fppe.ps.devicePars.AngleResolution != 0.040 && fppe.ps.devicePars.AngleResolution != 0.060 && fppe.ps.devicePars.AngleResolution != 0.080 && fppe.ps.devicePars.AngleResolution != 0.100 && fppe.ps.devicePars.AngleResolution != 0.120 && fppe.ps.devicePars.AngleResolution != 0.24 && fppe.ps.devicePars.AngleResolution != 0.36 && fppe.ps.devicePars.AngleResolution != 0.48)
                            fppe.ps.devicePars.AngleResolution = 0.02;
                        break;
                    case 2:
                        fppe.ps.devicePars.MotorSpeed = 20;
                        if (fppe.ps.devicePars.AngleResolution != 0.024 && fppe.ps.devicePars.AngleResolution != 0.048 && fppe.ps.devicePars.AngleResolution != 0.072 && fppe.ps.devicePars.AngleResolution != 0.096 && fppe.ps.devicePars.AngleResolution != 0.12 && fppe.ps.devicePars.AngleResolution != 0.24 && fppe.ps.devicePars.AngleResolution != 0.36 && fppe.ps.devicePars.AngleResolution != 0.48)
                            fppe.ps.devicePars.AngleResolution = 0.024;
                        break;
                    case 3:
                        fppe.ps.devicePars.MotorSpeed = 25;
                        if (fppe.ps.devicePars.AngleResolution != 0.03 && fppe.ps.devicePars.AngleResolution != 0.06 && fppe.ps.devicePars.AngleResolution != 0.09 && fppe.ps.devicePars.AngleResolution != 0.12 && fppe.ps.devicePars.AngleResolution != 0.24 && fppe.ps.devicePars.AngleResolution != 0.36 && fppe.ps.devicePars.AngleResolution != 0.48)
                            fppe.ps.devicePars.AngleResolution = 0.03;
                        break;
                    case 4:
                        fppe.ps.devicePars.MotorSpeed = 30;
                        if (fppe.ps.devicePars.AngleResolution != 0.04 && fppe.ps.devicePars.AngleResolution != 0.12 && fppe.ps.devicePars.AngleResolution != 0.16 && fppe.ps.devicePars.AngleResolution != 0.2 && fppe.ps.devicePars.AngleResolution != 0.24 && fppe.ps.devicePars.AngleResolution != 0.36 && fppe.ps.devicePars.AngleResolution != 0.48)
                            fppe.ps.devicePars.AngleResolution = 0.04;
                        break;
                    case 5:
                        fppe.ps.devicePars.MotorSpeed = 40;
                        // Going from 10 with 0.36 to 40: 0.36 is not in this four-value set, so
                        // 0.048 is stored; 0.24 or 0.48 would be kept.
                        if (fppe.ps.devicePars.AngleResolution != 0.048 && fppe.ps.devicePars.AngleResolution != 0.144 && fppe.ps.devicePars.AngleResolution != 0.24 && fppe.ps.devicePars.AngleResolution != 0.48)
                            fppe.ps.devicePars.AngleResolution = 0.048;
                        break;
                    case 6:
                        fppe.ps.devicePars.MotorSpeed = 50;
                        if (fppe.ps.devicePars.AngleResolution != 0.06 && fppe.ps.devicePars.AngleResolution != 0.12 && fppe.ps.devicePars.AngleResolution != 0.18 && fppe.ps.devicePars.AngleResolution != 0.24 && fppe.ps.devicePars.AngleResolution != 0.36 && fppe.ps.devicePars.AngleResolution != 0.48)
                            fppe.ps.devicePars.AngleResolution = 0.06;
                        break;
                    default:
                        break;
                }
                // Rebuilds the list for the new speed and selects the possibly reset value;
                // without it the old speed's list stays on screen while the resolution handler
                // maps indexes with the new speed's table.
                initialTool();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns the picked index into a value using the table for the stored speed. Each chain
        /// lists the same values in the same order as the matching case in initialTool, so index
        /// and value stay paired. The last item, and any index past the chain, falls to the else
        /// branch and stores 0.48. An exception ends the handler without a message.
        /// </summary>
        private void cmbAngleResolution_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            try
            {
                // Switches on the stored speed, not on cmbMotorSpeed, so it relies on initialTool
                // having built the list for that same speed.
                switch (fppe.ps.devicePars.MotorSpeed)
                {
                    case 10:
                        // At speed 10, index 7 stores 0.120, and index 10 reaches the else branch
                        // and stores 0.48.
                        if (cmbAngleResolution.SelectedIndex == 0)
                            fppe.ps.devicePars.AngleResolution = 0.012;
                        else if (cmbAngleResolution.SelectedIndex == 1)
                            fppe.ps.devicePars.AngleResolution = 0.024;
                        else if (cmbAngleResolution.SelectedIndex == 2)
                            fppe.ps.devicePars.AngleResolution = 0.036;
                        else if (cmbAngleResolution.SelectedIndex == 3)
                            fppe.ps.devicePars.AngleResolution = 0.048;
                        else if (cmbAngleResolution.SelectedIndex == 4)
                            fppe.ps.devicePars.AngleResolution = 0.060;
                        else if (cmbAngleResolution.SelectedIndex == 5)
                            fppe.ps.devicePars.AngleResolution = 0.072;
                        else if (cmbAngleResolution.SelectedIndex == 6)
                            fppe.ps.devicePars.AngleResolution = 0.096;
                        else if (cmbAngleResolution.SelectedIndex == 7)
                            fppe.ps.devicePars.AngleResolution = 0.120;
                        else if (cmbAngleResolution.SelectedIndex == 8)
                            fppe.ps.devicePars.AngleResolution = 0.24;
                        else if (cmbAngleResolution.SelectedIndex == 9)
                            fppe.ps.devicePars.AngleResolution = 0.36;
                        else
                            fppe.ps.devicePars.AngleResolution = 0.48;
                        break;
                    case 15:
                        if (cmbAngleResolution.SelectedIndex == 0)
                            fppe.ps.devicePars.AngleResolution = 0.020;
                        else if (cmbAngleResolution.SelectedIndex == 1)
                            fppe.ps.devicePars.AngleResolution = 0.040;
                        else if (cmbAngleResolution.SelectedIndex == 2)
                            fppe.ps.devicePars.AngleResolution = 0.060;
                        else if (cmbAngleResolution.SelectedIndex == 3)
                            fppe.ps.devicePars.AngleResolution = 0.080;
                        else if (cmbAngleResolution.SelectedIndex == 4)
                            fppe.ps.devicePars.AngleResolution = 0.100;
                        else if (cmbAngleResolution.SelectedIndex == 5)
                            fppe.ps.devicePars.AngleResolution = 0.120;
                        else if (cmbAngleResolution.SelectedIndex == 6)
                            fppe.ps.devicePars.AngleResolution = 0.24;
                        else if (cmbAngleResolution.SelectedIndex == 7)
                            fppe.ps.devicePars.AngleResolution = 0.36;
                        else
                            fppe.ps.devicePars.AngleResolution = 0.48;
                        break;
                    case 20:
                        if (cmbAngleResolution.SelectedIndex == 0)
                            fppe.ps.devicePars.AngleResolution = 0.024;
                        else if (cmbAngleResolution.SelectedIndex == 1)
                            fppe.ps.devicePars.AngleResolution = 0.048;
                        else if (cmbAngleResolution.SelectedIndex == 2)
                            fppe.ps.devicePars.AngleResolution = 0.072;
                        else if (cmbAngleResolution.SelectedIndex == 3)
                            fppe.ps.devicePars.AngleResolution = 0.096;
                        else if (cmbAngleResolution.SelectedIndex == 4)
                            fppe.ps.devicePars.AngleResolution = 0.120;
                        else if (cmbAngleResolution.SelectedIndex == 5)
                            fppe.ps.devicePars.AngleResolution = 0.24;
                        else if (cmbAngleResolution.SelectedIndex == 6)
                            fppe.ps.devicePars.AngleResolution = 0.36;
                        else
                            fppe.ps.devicePars.AngleResolution = 0.48;
                        break;
                    case 25:
                        if (cmbAngleResolution.SelectedIndex == 0)
                            fppe.ps.devicePars.AngleResolution = 0.030;
                        else if (cmbAngleResolution.SelectedIndex == 1)
                            fppe.ps.devicePars.AngleResolution = 0.060;
                        else if (cmbAngleResolution.SelectedIndex == 2)
                            fppe.ps.devicePars.AngleResolution = 0.090;
                        else if (cmbAngleResolution.SelectedIndex == 3)
                            fppe.ps.devicePars.AngleResolution = 0.120;
                        else if (cmbAngleResolution.SelectedIndex == 4)
                            fppe.ps.devicePars.AngleResolution = 0.24;
                        else if (cmbAngleResolution.SelectedIndex == 5)
                            fppe.ps.devicePars.AngleResolution = 0.36;
                        else
                            fppe.ps.devicePars.AngleResolution = 0.48;
                        break;
                    // Index 1 here is 0.12, matching the gap in the 30 list built by initialTool.
                    case 30:
                        if (cmbAngleResolution.SelectedIndex == 0)
                            fppe.ps.devicePars.AngleResolution = 0.04;
                        else if (cmbAngleResolution.SelectedIndex == 1)
                            fppe.ps.devicePars.AngleResolution = 0.12;
                        else if (cmbAngleResolution.SelectedIndex == 2)
                            fppe.ps.devicePars.AngleResolution = 0.16;
                        else if (cmbAngleResolution.SelectedIndex == 3)
                            fppe.ps.devicePars.AngleResolution = 0.2;
                        else if (cmbAngleResolution.SelectedIndex == 4)
                            fppe.ps.devicePars.AngleResolution = 0.24;
                        else if (cmbAngleResolution.SelectedIndex == 5)
                            fppe.ps.devicePars.AngleResolution = 0.36;
                        else
                            fppe.ps.devicePars.AngleResolution = 0.48;
                        break;
                    case 40:
                        if (cmbAngleResolution.SelectedIndex == 0)
                            fppe.ps.devicePars.AngleResolution = 0.048;
                        else if (cmbAngleResolution.SelectedIndex == 1)
                            fppe.ps.devicePars.AngleResolution = 0.144;
                        else if (cmbAngleResolution.SelectedIndex == 2)
                            fppe.ps.devicePars.AngleResolution = 0.24;
                        else
                            fppe.ps.devicePars.AngleResolution = 0.48;
                        break;
                    // At 50, index 2 stores 0.18 and index 5, the last item, stores 0.48.
                    case 50:
                        if (cmbAngleResolution.SelectedIndex == 0)
                            fppe.ps.devicePars.AngleResolution = 0.06;
                        else if (cmbAngleResolution.SelectedIndex == 1)
                            fppe.ps.devicePars.AngleResolution = 0.12;
                        else if (cmbAngleResolution.SelectedIndex == 2)
                            fppe.ps.devicePars.AngleResolution = 0.18;
                        else if (cmbAngleResolution.SelectedIndex == 3)
                            fppe.ps.devicePars.AngleResolution = 0.24;
                        else if (cmbAngleResolution.SelectedIndex == 4)
                            fppe.ps.devicePars.AngleResolution = 0.36;
                        else
                            fppe.ps.devicePars.AngleResolution = 0.48;
                        break;
                    // An unknown speed stores nothing, leaving AngleResolution as it was.
                    default:
                        break;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Asks the parent to read the two values from the device and waits on the UI thread until
        /// the parent sets bDone. It then copies the results into devicePars and refreshes both
        /// lists. The finally block re-enables the group box on every path. An exception skips the
        /// copy and the success message without any notice.
        /// </summary>
        private void bnReadDevicePars_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Cleared before the request so the loop below waits for this exchange; a true
                // left over from an earlier one would end the wait at once.
                fppe.bDone = false;
                // The value 17 is stored on the parent before ReadDevicePars; the write button
                // stores 18 instead.
                fppe.iCommunictionMode = 17;
                fppe.ReadDevicePars();

                // The group stays disabled while the loop waits, so neither button can start
                // another exchange over this one.
                groupBox7.Enabled = false;
                while (!fppe.bDone)
                {
                    // Polls every 10 milliseconds instead of spinning without pause.
                    System.Threading.Thread.Sleep(10);
                    // DoEvents keeps the window responsive while waiting.
                    Application.DoEvents();
                }
                // The read fills fppe's MotorSpeedPar and AngleResolutionPar; only after bDone, so
                // that the lists are built from the values the device returned.
                fppe.ps.devicePars.MotorSpeed = fppe.MotorSpeedPar;
                fppe.ps.devicePars.AngleResolution = fppe.AngleResolutionPar;
                // Rebuilds the lists from the values just read; a speed outside the seven cases
                // leaves them unchanged.
                initialTool();

                // Shown as soon as bDone turns true; nothing here inspects the values read before
                // it.
                MessageBox.Show("读取设备参数成功！");
            }
            catch { }
            finally { groupBox7.Enabled = true; }
        }

        /// <summary>
        /// Copies devicePars into the parent's transfer fields and asks the parent to write them to
        /// the device. It then waits for bDone with the group box disabled, as the read button
        /// does, and the finally block re-enables the group box on every path.
        /// </summary>
        private void bnWriteDevicePars_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Cleared before WriteDevicePars for the same reason as in the read handler: the
                // loop below must not see a stale true.
                fppe.bDone = false;
                fppe.iCommunictionMode = 18;
                // WriteDevicePars sends fppe's MotorSpeedPar and AngleResolutionPar.
                fppe.MotorSpeedPar = fppe.ps.devicePars.MotorSpeed;
                fppe.AngleResolutionPar = fppe.ps.devicePars.AngleResolution;
                // Must run after the two assignments above, so the transfer fields hold the
                // current choices.
                fppe.WriteDevicePars();

                // Re-enabled only in the finally block below.
                groupBox7.Enabled = false;
                while (!fppe.bDone)
                {
                    System.Threading.Thread.Sleep(10);
                    Application.DoEvents();
                }
                // Redraws from devicePars, which this handler did not change, so the lists show
                // what was sent.
                initialTool();

                MessageBox.Show("修改设备参数成功！");
            }
            catch { }
            finally { groupBox7.Enabled = true; }
        }

        /// <summary>
        /// Designer container; nothing here assigns it, so Dispose finds it null and only the base
        /// call does any work.
        /// </summary>
        private IContainer components = null;

        private GroupBox groupBox7;
        private Label label38;
        private ComboBox cmbAngleResolution;
        private Button bnWriteDevicePars;
        private Label label39;
        private Button bnReadDevicePars;
        private ComboBox cmbMotorSpeed;
        /// <summary>
        /// The components container is disposed only when disposing is true, and base.Dispose runs
        /// on every path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the two SelectionChangeCommitted handlers and the two
        /// button clicks. The resolution items listed here show only until initialTool replaces
        /// them. The order of the seven speed items fixes the indexes used by both handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.cmbAngleResolution = new System.Windows.Forms.ComboBox();
            this.bnWriteDevicePars = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.bnReadDevicePars = new System.Windows.Forms.Button();
            this.cmbMotorSpeed = new System.Windows.Forms.ComboBox();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label38);
            this.groupBox7.Controls.Add(this.cmbAngleResolution);
            this.groupBox7.Controls.Add(this.bnWriteDevicePars);
            this.groupBox7.Controls.Add(this.label39);
            this.groupBox7.Controls.Add(this.bnReadDevicePars);
            this.groupBox7.Controls.Add(this.cmbMotorSpeed);
            this.groupBox7.Location = new System.Drawing.Point(134, 55);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(482, 113);
            this.groupBox7.TabIndex = 10;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "设备参数";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(12, 24);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(65, 12);
            this.label38.TabIndex = 8;
            this.label38.Text = "电机转速：";
            // 
            // cmbAngleResolution
            // 
            this.cmbAngleResolution.FormattingEnabled = true;
            this.cmbAngleResolution.Items.AddRange(new object[] {
            "0.012",
            "0.020",
            "0.024",
            "0.030",
            "0.040",
            "0.048",
            "0.060",
            "0.120",
            "0.240"});
            this.cmbAngleResolution.Location = new System.Drawing.Point(309, 23);
            this.cmbAngleResolution.Name = "cmbAngleResolution";
            this.cmbAngleResolution.Size = new System.Drawing.Size(100, 20);
            this.cmbAngleResolution.TabIndex = 7;
            this.cmbAngleResolution.SelectionChangeCommitted += new System.EventHandler(this.cmbAngleResolution_SelectionChangeCommitted);
            // 
            // bnWriteDevicePars
            // 
            this.bnWriteDevicePars.Location = new System.Drawing.Point(309, 64);
            this.bnWriteDevicePars.Name = "bnWriteDevicePars";
            this.bnWriteDevicePars.Size = new System.Drawing.Size(100, 21);
            this.bnWriteDevicePars.TabIndex = 4;
            this.bnWriteDevicePars.Text = "配置设备参数";
            this.bnWriteDevicePars.UseVisualStyleBackColor = true;
            this.bnWriteDevicePars.Click += new System.EventHandler(this.bnWriteDevicePars_Click);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(238, 26);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(65, 12);
            this.label39.TabIndex = 8;
            this.label39.Text = "角分辨率：";
            // 
            // bnReadDevicePars
            // 
            this.bnReadDevicePars.Location = new System.Drawing.Point(83, 64);
            this.bnReadDevicePars.Name = "bnReadDevicePars";
            this.bnReadDevicePars.Size = new System.Drawing.Size(100, 21);
            this.bnReadDevicePars.TabIndex = 4;
            this.bnReadDevicePars.Text = "读取设备参数";
            this.bnReadDevicePars.UseVisualStyleBackColor = true;
            this.bnReadDevicePars.Click += new System.EventHandler(this.bnReadDevicePars_Click);
            // 
            // cmbMotorSpeed
            // 
            this.cmbMotorSpeed.FormattingEnabled = true;
            this.cmbMotorSpeed.Items.AddRange(new object[] {
            "10HZ",
            "15HZ",
            "20HZ",
            "25HZ",
            "30HZ",
            "40HZ",
            "50HZ"});
            this.cmbMotorSpeed.Location = new System.Drawing.Point(84, 23);
            this.cmbMotorSpeed.Name = "cmbMotorSpeed";
            this.cmbMotorSpeed.Size = new System.Drawing.Size(100, 20);
            this.cmbMotorSpeed.TabIndex = 7;
            this.cmbMotorSpeed.SelectionChangeCommitted += new System.EventHandler(this.cmbMotorSpeed_SelectionChangeCommitted);
            // 
            // frmMotorSpeedAngleResolution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(706, 347);
            this.Controls.Add(this.groupBox7);
            this.Name = "frmMotorSpeedAngleResolution";
            this.Text = "frmMotorSpeedAngleResolution";
            this.Load += new System.EventHandler(this.frmMotorSpeedAngleResolution_Load);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
