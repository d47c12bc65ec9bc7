/*
 * Part of the main form that manages zone geometry for each field set. It blanks the current field
 * set, rebuilds the list as sixteen empty field sets, finds the first enabled set, keeps a
 * start-page flag and the model number in the current user's registry, switches the device model,
 * and turns a received boundary frame into zone radii and points. All of it works on shared form
 * state: ps.alFieldSets holds the stored sets, fsCurrent the set being edited, and pProtectField,
 * pAlarmField and pProtectZone3 its screen points. iFieldSelected, set by toolbar handlers such as
 * tsbProtectZone3_Click, decides which of the three zones GetMinBoundary fills.
 */
using System;
using System.Data;
using System.Drawing;
using System.Management;
using System.Media; //use SystemSounds
using System.Drawing.Imaging; //use ImageFormat
using System.Drawing.Drawing2D; //use AdjustableArrowCap
using System.IO;  //use Path
using System.IO.Ports;
using System.Linq; //use Any
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        #region splitstructuresingle
        /// <summary>
        /// Clears the drawing for edit page 14. A new, blank FieldSet replaces the stored entry at
        /// iCurrentFieldSet, so the previous FieldSet object is not modified, only dropped from the
        /// list. The page's own undo list alEdit14 and the shared selection are also emptied.
        /// </summary>
        private void btClear14_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit14.Clear();
            // The three screen point arrays are reallocated at Program.iPointCount entries, each
            // entry (0,0), so the next paint has no outline left from the old set.
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            // bSaved goes false while bPointsEdited goes true, so the blank set counts as an
            // unsaved edit; the full rebuild in afterChangeOperateModeProtectZoneInitial sets
            // bPointsEdited false instead.
            bSaved = false;
            bPointsEdited = true;
            fsCurrent = new FieldSet();
            // The name is the one-based index with no prefix: index 13 gives "14".
            fsCurrent.field_Name = (iCurrentFieldSet + 1).ToString();
            // Every zone, all-zone and radius array is allocated, so code that indexes any of them
            // up to Program.iPointCount - 1 finds an array of zeros rather than null.
            fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.AllPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss3 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            // Storing the fsCurrent object itself in the list makes later changes to fsCurrent
            // visible through ps.alFieldSets[iCurrentFieldSet]; an index outside the list throws
            // here, before the tools and canvas are touched.
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;

            InitTools();

            // The two tracking points go back to PointF.Empty, the same value the full rebuild
            // uses for them.
            pStart = PointF.Empty;
            pNow = PointF.Empty;

            // Both the main canvas and page 14's preview are invalidated so each repaints from the
            // emptied arrays.
            picMain.Invalidate();

            picView14.Invalidate();
        }

        /// <summary>
        /// Same reset as btClear14_Click but for edit page 15: alEdit15 is emptied and picView15
        /// repainted, and the stored set at iCurrentFieldSet is again replaced by a fresh, fully
        /// allocated blank FieldSet.
        /// </summary>
        private void btClear15_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit15.Clear();
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            bSaved = false;
            bPointsEdited = true;
            fsCurrent = new FieldSet();
            // As on page 14, the name is the bare one-based index, e.g. index 14 gives "15".
            fsCurrent.field_Name = (iCurrentFieldSet + 1).ToString();
            fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.AllPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss3 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;

            InitTools();

            pStart = PointF.Empty;
            pNow = PointF.Empty;

            picMain.Invalidate();

            picView15.Invalidate();
        }

        /// <summary>
        /// Same reset again for edit page 16, emptying alEdit16 and repainting picView16; the
        /// current set's slot in ps.alFieldSets receives the new blank object.
        /// </summary>
        private void btClear16_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit16.Clear();
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            bSaved = false;
            bPointsEdited = true;
            fsCurrent = new FieldSet();
            fsCurrent.field_Name = (iCurrentFieldSet + 1).ToString();
            fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.AllPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss3 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;

            InitTools();

            pStart = PointF.Empty;
            pNow = PointF.Empty;

            picMain.Invalidate();

            picView16.Invalidate();
        }
        #endregion splitstructuresingle

        #region splitBeforesendCommon    
        /// <summary>
        /// Returns the lowest field set index whose ps.caseset entry has bEnabled set, or -1 when
        /// none is enabled or ps.alFieldSets is empty. The loop bound comes from ps.alFieldSets
        /// while the flag is read from ps.caseset, so both lists are indexed by the same field set
        /// number; with sets 0 and 1 disabled and set 2 enabled, the result is 2.
        /// </summary>
        private int getMinEnableFieldSetNumber()
        {
            int iMinNo = -1;
            for (int i = 0; i < ps.alFieldSets.Count; i++)
            {
                if (ps.caseset[i].bEnabled)
                {
                    iMinNo = i;
                    // Stopping at the first match means later enabled sets never change the
                    // result.
                    break;
                }
            }
            return iMinNo;
        }
        #endregion splitBeforesendCommon

        #region splitstationSetting
        /// <summary>
        /// Sets the start page menu check from the StartPage value under the current user's
        /// SoftWare\RALTAVEL key each time the device menu opens; CreateSubKey opens that subkey or
        /// creates it when absent, so a first run sees an empty key.
        /// </summary>
        private void tsmDevice_DropDownOpened(object sender, EventArgs e)
        {
            RegistryKey hklm = Registry.CurrentUser;
            RegistryKey software = hklm.OpenSubKey("SoftWare", true);
            RegistryKey aimdir = software.CreateSubKey("RALTAVEL");
            // RegistryKey.SetValue with a bool stores its text form as a string, so the value
            // reads back as "True" or "False"; a missing value comes back null, fails the
            // comparison and leaves the item unchecked.
            string strPageShow = (String)aimdir.GetValue("StartPage");
            if (strPageShow=="True")
            {
                startPopWindow.Checked = true;
            }
            else
            {
                startPopWindow.Checked = false;
            }
        }

        /// <summary>
        /// Toggles the start page option: the registry flag is written as the opposite of the
        /// current check state and the check is flipped to match, keeping registry and menu in
        /// step. Both branches also write ps.ModelNumber as a string, so either click saves the
        /// current model number too.
        /// </summary>
        private void startPopWindow_Click(object sender, EventArgs e)
        {
            RegistryKey hklm = Registry.CurrentUser;
            RegistryKey software = hklm.OpenSubKey("SoftWare", true);
            RegistryKey aimdir = software.CreateSubKey("RALTAVEL");
            if (startPopWindow.Checked)
            {
                // A checked item means the option was on, so it is turned off here.
                aimdir.SetValue("StartPage",false);
                aimdir.SetValue("ModelNumber", ps.ModelNumber, RegistryValueKind.String);
                startPopWindow.Checked = false;
                
            }
            else
            {
                aimdir.SetValue("StartPage", true);
                aimdir.SetValue("ModelNumber", ps.ModelNumber, RegistryValueKind.String);
                startPopWindow.Checked = true;
            }
            software.Close();
            aimdir.Close();
        }

        /// <summary>
        /// Opens the model picker preset to ps.ModelNumber; only an OK result with a different
        /// number changes anything, so Cancel or choosing the same model keeps all current data.
        /// </summary>
        private void changeDeviceType_Click(object sender, EventArgs e)
        {
            changeDeviceType frmChangeDeviceType = new changeDeviceType(ps.ModelNumber);
            if (frmChangeDeviceType.ShowDialog() == DialogResult.OK)
            {
                if (ps.ModelNumber != frmChangeDeviceType.ModelNumberChanged)
                {
                    // InitialUserData runs while ps.ModelNumber still holds the old number. The
                    // new number is then put into ps and saved under the same registry key the
                    // start page option uses, before GetConfiguration(ps) and InitTools run with
                    // it.
                    InitialUserData();
                    ps.ModelNumber = frmChangeDeviceType.ModelNumberChanged;
                    RegistryKey hklm = Registry.CurrentUser;
                    RegistryKey software = hklm.OpenSubKey("SoftWare", true);
                    RegistryKey aimdir = software.CreateSubKey("RALTAVEL");
                    aimdir.SetValue("ModelNumber", ps.ModelNumber, RegistryValueKind.String);
                    GetConfiguration(ps);
                    InitTools();
                }
            }
        }
        #endregion splitstationSetting

        #region splitcalculation
        /// <summary>
        /// Selects zone 3: value 2 falls to the final else branch in GetMinBoundary, where 0 means
        /// zone 1 and 1 means zone 2. The selection is cleared, then tools are re-initialised and
        /// the main canvas repainted.
        /// </summary>
        private void tsbProtectZone3_Click(object sender, EventArgs e)
        {
            iFieldSelected = 2;
            alSelected.Clear();
            InitTools();
            picMain.Invalidate();
        }
        #endregion splitcalculation

        #region splitSystemSet
        /// <summary>
        /// Discards every stored field set and rebuilds ps.alFieldSets as sixteen blank sets with
        /// fixed names, each with all six point arrays and six radius arrays allocated at
        /// Program.iPointCount entries. It then resets the current set, the screen point arrays,
        /// the drawing and selection state, and all sixteen undo lists and their step counters.
        /// </summary>
        private void afterChangeOperateModeProtectZoneInitial()
        {
            ps.alFieldSets.Clear();
            FieldSet fs;

            // Each block creates a new FieldSet before filling it, so reusing the variable fs
            // still gives sixteen distinct list entries; list order is the field set index, and
            // this first block is index 0.
            fs = new FieldSet();
            fs.field_Name = "区域组一";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组二";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组三";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组四";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组五";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组六";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组七";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组八";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组九";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组十";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组十一";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组十二";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组十三";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组十四";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组十五";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            fs = new FieldSet();
            fs.field_Name = "区域组十六";
            fs.pfProtectZone2 = new PointF[Program.iPointCount];
            fs.pfProtectZone1 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fs.pfProtectZone3 = new PointF[Program.iPointCount];
            fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fs.AllPolarRadiuss1 = new int[Program.iPointCount];
            fs.AllPolarRadiuss2 = new int[Program.iPointCount];
            fs.AllPolarRadiuss3 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fs.DefinedPolarRadiuss3 = new int[Program.iPointCount];
            ps.alFieldSets.Add(fs);

            // fsCurrent is a separate new object that is not added to the list, so after this call
            // it is not the same object as ps.alFieldSets[iCurrentFieldSet]. Its name joins the
            // prefix used by the list names with a digit; index 0 gives that prefix followed by
            // "1".
            fsCurrent = new FieldSet();
            fsCurrent.field_Name = "区域组" + (iCurrentFieldSet + 1).ToString();
            fsCurrent.pfAllProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfAllProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
            fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
            fsCurrent.AllPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.AllPolarRadiuss3 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss1 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss2 = new int[Program.iPointCount];
            fsCurrent.DefinedPolarRadiuss3 = new int[Program.iPointCount];

            // Besides the three zone arrays, the matching All arrays are reallocated too; the page
            // clear handlers leave pProtectAll, pAlarmAll and pProtectZone3All unchanged.
            pProtectField = new PointF[Program.iPointCount];
            pProtectAll = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pAlarmAll = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            pProtectZone3All = new PointF[Program.iPointCount];

            // An empty rectangle drops the selection box, and every tracking, segment and pie
            // corner point returns to PointF.Empty below.
            recSelected = new RectangleF();

            bSaved = false;
            // Here bPointsEdited ends false, so the rebuilt list does not count as an edit, while
            // bSaved false still marks it unsaved.
            bPointsEdited = false;
            iNoStart = 0;
            iNoEnd = 0;
            pNow = PointF.Empty;
            pNext = PointF.Empty;
            pStart = PointF.Empty;
            pEnd = PointF.Empty;
            pPieStart = PointF.Empty;
            pPieEnd = PointF.Empty;

            // Any point move in progress is cancelled, with its start point cleared.
            bMovePoint = false;
            pMoveStart = PointF.Empty;
            alSelected.Clear();

            // Copied points and every page's edit history are discarded, so no undo step can bring
            // back geometry from before the rebuild.
            alCopied.Clear();
            alEdit1.Clear();
            alEdit2.Clear();
            alEdit3.Clear();
            alEdit4.Clear();
            alEdit5.Clear();
            alEdit6.Clear();
            alEdit7.Clear();
            alEdit8.Clear();
            alEdit9.Clear();
            alEdit10.Clear();
            alEdit11.Clear();
            alEdit12.Clear();
            alEdit13.Clear();
            alEdit14.Clear();
            alEdit15.Clear();
            alEdit16.Clear();

            // Each step counter restarts at -1, one below the first index of its now empty edit
            // list.
            iCurrentStep1 = -1;
            iCurrentStep2 = -1;
            iCurrentStep3 = -1;
            iCurrentStep4 = -1;
            iCurrentStep5 = -1;
            iCurrentStep6 = -1;
            iCurrentStep7 = -1;
            iCurrentStep8 = -1;
            iCurrentStep9 = -1;
            iCurrentStep10 = -1;
            iCurrentStep11 = -1;
            iCurrentStep12 = -1;
            iCurrentStep13 = -1;
            iCurrentStep14 = -1;
            iCurrentStep15 = -1;
            iCurrentStep16 = -1;
        }
        #endregion splitSystemSet

        #region splitReceivedData
        /// <summary>
        /// Decodes a received frame into the zone chosen by iFieldSelected. For each of
        /// Program.iPointCount angles it reads a distance, clamps it to that zone's limit, stores
        /// it as both the defined and the full radius, converts it to a Cartesian point, and fills
        /// the zone's screen array. The frame needs at least 2 × Program.iPointCount + 7 bytes; a
        /// shorter or null buffer throws inside the try, and points written before the failure stay
        /// in place.
        /// </summary>
        private void GetMinBoundary(byte[] bDatasHaveRead)
        {
            try
            {
                int iDistance = 0;
                PointF pf;
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    // Each distance is two bytes, low byte first, starting at offset 7, and the
                    // raw value is doubled: bytes 0x10 then 0x02 give 0x0210 = 528, stored as
                    // 1056.
                    iDistance = ((int)bDatasHaveRead[2 * i + 7]
                                    + ((int)bDatasHaveRead[2 * i + 8] << 8)) * 2;
                    // 0 fills zone 1 and the protect field screen points, 1 fills zone 2 and the
                    // alarm field screen points, and any other value, such as the 2 set by
                    // tsbProtectZone3_Click, fills zone 3.
                    if (iFieldSelected == 0)
                    {
                        // Distances above the zone's limit are cut to it; the cast to int drops
                        // any fraction of the limit, so a limit of 1999.7 stores 1999.
                        if (iDistance > Program.dLaserZone1Distance)
                        {
                            iDistance = (int)Program.dLaserZone1Distance;
                        }
                        fsCurrent.DefinedPolarRadiuss1[i] = iDistance;
                        fsCurrent.AllPolarRadiuss1[i] = iDistance;
                        // Point i lies at i × Program.dAngleResolution − Program.dStartAngle
                        // degrees, converted to radians. With a resolution of 0.5 and a start
                        // angle of 45, point 90 lies at 0 degrees, so a distance of 1056 gives
                        // (1056, 0), while point 270 lies at 90 degrees and gives about (0, 1056).
                        pf = new PointF((float)(iDistance
                                        * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180))
                                        , (float)(iDistance
                                        * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI /
                                                   180)));
                        // The same point goes into both the zone and all-zone arrays, just as the
                        // radius went into both the defined and full radius arrays, so after a
                        // read the two outlines of this zone match.
                        fsCurrent.pfProtectZone1[i] = pf;
                        fsCurrent.pfAllProtectZone1[i] = pf;
                        // PhysicsToScreen maps the physical point into picture coordinates, and
                        // the result is kept in the array drawn for zone 1.
                        pProtectField[i] = PhysicsToScreen(pf);

                    }
                    else if (iFieldSelected == 1)
                    {
                        // In _HEAD_TAIL work mode, zone 2 is limited by the zone 1 distance
                        // instead of its own.
                        if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                        {
                            if (iDistance > Program.dLaserZone1Distance)
                            {
                                iDistance = (int)Program.dLaserZone1Distance;
                            }

                        }
                        else
                        {
                            if (iDistance > Program.dLaserZone2Distance)
                            {
                                iDistance = (int)Program.dLaserZone2Distance;
                            }

                        }

                        fsCurrent.DefinedPolarRadiuss2[i] = iDistance;
                        fsCurrent.AllPolarRadiuss2[i] = iDistance;
                        pf = new PointF((float)(iDistance
                                        * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180))
                                        , (float)(iDistance
                                        * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI /
                                                   180)));
                        fsCurrent.pfProtectZone2[i] = pf;
                        fsCurrent.pfAllProtectZone2[i] = pf;
                        pAlarmField[i] = PhysicsToScreen(pf);
                    }
                    else
                    {
                        // Zone 3 uses its own limit whatever the work mode.
                        if (iDistance > Program.dLaserZone3Distance)
                        {
                            iDistance = (int)Program.dLaserZone3Distance;
                        }
                        fsCurrent.DefinedPolarRadiuss3[i] = iDistance;
                        fsCurrent.AllPolarRadiuss3[i] = iDistance;
                        pf = new PointF((float)(iDistance
                                        * Math.Cos((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI / 180))
                                        , (float)(iDistance
                                        * Math.Sin((i * Program.dAngleResolution - Program.dStartAngle) * Math.PI /
                                                   180)));
                        fsCurrent.pfProtectZone3[i] = pf;
                        fsCurrent.pfAllProtectZone3[i] = pf;
                        pProtectZone3[i] = PhysicsToScreen(pf);
                    }

                }
            }
            catch
            {
                // Invoke runs the message box on the thread that owns the form and waits until it
                // closes, so the error can be shown even when this method runs on another thread.
                myDelegateWithoutParameter = delegate ()

                {
                    MessageBox.Show("最小轮廓数据处理异常");
                };
                this.Invoke(myDelegateWithoutParameter);
            }
        }
        #endregion splitReceivedData
    }


}
