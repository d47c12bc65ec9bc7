/*
 * Keeps the case table in ps.caseset in step with the per-case controls on the main form, and
 * switches which field set is being edited. A case checkbox click enables or disables that case's
 * four zone combo boxes and its thumbnail, resets the combos to index 2, and stores zone value 3
 * when checked or 0 when unchecked. A combo change stores its selection as a 1-based zone value,
 * or 0 while the case is disabled. Both kinds of handler clear bSaved. A thumbnail click runs
 * SerializeNow, sets iCurrentFieldSet and calls smallViewPaint, which reloads fsCurrent, converts
 * its zones to screen points and repaints every view.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.VisualStyles;
using System.Xml.XPath;
namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Turns case 6 on or off; case 6 is stored at zero-based index 5 of ps.caseset. ckbCase7
        /// to ckbCase16 below repeat the same steps for indexes 6 to 15. Control states are set
        /// first, then the stored flag, then the zone values. That order means this method alone
        /// fixes the final stored values, not whatever the combo events wrote along the way.
        /// </summary>
        private void ckbCase6_Click(object sender, EventArgs e)
        {
            // The combo boxes follow the checkbox, so a zone can only be picked while the case is
            // active.
            cmbC6z1.Enabled = ckbCase6.Checked;
            cmbC6z2.Enabled = ckbCase6.Checked;
            cmbC6z3.Enabled = ckbCase6.Checked;
            cmbC6z4.Enabled = ckbCase6.Checked;
            // A disabled control gets no mouse clicks in Windows Forms. While this case is
            // unchecked, picView6_Click cannot fire, so this case's field set cannot be chosen for
            // editing.
            picView6.Enabled = ckbCase6.Checked;
            // WhiteSmoke greys out the thumbnail; the test reads the Enabled value assigned on the
            // line above.
            picView6.BackColor = picView6.Enabled ? Color.White : Color.WhiteSmoke;
            // All four combos return to index 2 on every click, whether the case is being checked
            // or unchecked. Assigning SelectedIndex raises SelectedIndexChanged only when the
            // index actually changes. At this point bEnabled still holds the state from before the
            // click, so a handler such as cmbC6z1_SelectedIndexChanged, if attached, would write 3
            // or 0 based on the old flag.
            cmbC6z1.SelectedIndex = 2;
            cmbC6z2.SelectedIndex = 2;
            cmbC6z3.SelectedIndex = 2;
            cmbC6z4.SelectedIndex = 2;
            // Set only after the combos were reset, so any combo event raised above saw the
            // previous flag. The explicit zone writes that follow settle the final values.
            ps.caseset[5].bEnabled = ckbCase6.Checked;
            if (ckbCase6.Checked)
            {
                // 3 is index 2 plus 1: the same value cmbC6z1_SelectedIndexChanged stores for the
                // reset selection once the case is enabled. The table and the combos therefore
                // agree right after checking.
                ps.caseset[5].bZ1 = 3;
                ps.caseset[5].bZ2 = 3;
                ps.caseset[5].bZ3 = 3;
                ps.caseset[5].bZ4 = 3;
            }
            else
            {
                // 0 is the value the combo handlers store for any zone of a disabled case. An
                // unchecked case holds 0 in all four zones, even though the combos show index 2.
                ps.caseset[5].bZ1 = 0;
                ps.caseset[5].bZ2 = 0;
                ps.caseset[5].bZ3 = 0;
                ps.caseset[5].bZ4 = 0;
            }

            // Marks the settings as changed on every click, whether the case ends checked or
            // unchecked.
            bSaved = false;


        }

        /// <summary>
        /// Same sequence as ckbCase6_Click, for case 7 at index 6: controls first, then bEnabled,
        /// then zone values 3 or 0.
        /// </summary>
        private void ckbCase7_Click(object sender, EventArgs e)
        {
            cmbC7z1.Enabled = ckbCase7.Checked;
            cmbC7z2.Enabled = ckbCase7.Checked;
            cmbC7z3.Enabled = ckbCase7.Checked;
            cmbC7z4.Enabled = ckbCase7.Checked;
            picView7.Enabled = ckbCase7.Checked;
            picView7.BackColor = picView7.Enabled ? Color.White : Color.WhiteSmoke;
            // The reset happens before bEnabled changes, so any SelectedIndexChanged raised here
            // still sees the old flag of index 6.
            cmbC7z1.SelectedIndex = 2;
            cmbC7z2.SelectedIndex = 2;
            cmbC7z3.SelectedIndex = 2;
            cmbC7z4.SelectedIndex = 2;
            ps.caseset[6].bEnabled = ckbCase7.Checked;
            if (ckbCase7.Checked)
            {
                // These writes overwrite whatever combo events stored using the stale flag; 3
                // matches index 2 plus 1.
                ps.caseset[6].bZ1 = 3;
                ps.caseset[6].bZ2 = 3;
                ps.caseset[6].bZ3 = 3;
                ps.caseset[6].bZ4 = 3;
            }
            else
            {
                ps.caseset[6].bZ1 = 0;
                ps.caseset[6].bZ2 = 0;
                ps.caseset[6].bZ3 = 0;
                ps.caseset[6].bZ4 = 0;
            }

            bSaved = false;

        }

        /// <summary>
        /// Case 8 at index 7. The default index 2 and zone value 3 are repeated in each ckbCase
        /// handler rather than taken from a shared constant, so they agree only while every copy
        /// matches.
        /// </summary>
        private void ckbCase8_Click(object sender, EventArgs e)
        {
            cmbC8z1.Enabled = ckbCase8.Checked;
            cmbC8z2.Enabled = ckbCase8.Checked;
            cmbC8z3.Enabled = ckbCase8.Checked;
            cmbC8z4.Enabled = ckbCase8.Checked;
            // Disabling picView8 blocks picView8_Click, so this case's field set cannot be opened
            // while the case is off.
            picView8.Enabled = ckbCase8.Checked;
            picView8.BackColor = picView8.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC8z1.SelectedIndex = 2;
            cmbC8z2.SelectedIndex = 2;
            cmbC8z3.SelectedIndex = 2;
            cmbC8z4.SelectedIndex = 2;
            ps.caseset[7].bEnabled = ckbCase8.Checked;
            if (ckbCase8.Checked)
            {
                ps.caseset[7].bZ1 = 3;
                ps.caseset[7].bZ2 = 3;
                ps.caseset[7].bZ3 = 3;
                ps.caseset[7].bZ4 = 3;
            }
            else
            {
                ps.caseset[7].bZ1 = 0;
                ps.caseset[7].bZ2 = 0;
                ps.caseset[7].bZ3 = 0;
                ps.caseset[7].bZ4 = 0;
            }

            bSaved = false;

        }

        /// <summary>
        /// Case 9 at index 8. When the case is unchecked, the combos still move to index 2 while
        /// the stored zones hold 0. The displayed selection therefore differs from the stored value
        /// until the case is checked again.
        /// </summary>
        private void ckbCase9_Click(object sender, EventArgs e)
        {
            cmbC9z1.Enabled = ckbCase9.Checked;
            cmbC9z2.Enabled = ckbCase9.Checked;
            cmbC9z3.Enabled = ckbCase9.Checked;
            cmbC9z4.Enabled = ckbCase9.Checked;
            // Enabled is assigned before BackColor reads it on the next line.
            picView9.Enabled = ckbCase9.Checked;
            picView9.BackColor = picView9.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC9z1.SelectedIndex = 2;
            cmbC9z2.SelectedIndex = 2;
            cmbC9z3.SelectedIndex = 2;
            cmbC9z4.SelectedIndex = 2;
            ps.caseset[8].bEnabled = ckbCase9.Checked;
            if (ckbCase9.Checked)
            {
                ps.caseset[8].bZ1 = 3;
                ps.caseset[8].bZ2 = 3;
                ps.caseset[8].bZ3 = 3;
                ps.caseset[8].bZ4 = 3;
            }
            else
            {
                ps.caseset[8].bZ1 = 0;
                ps.caseset[8].bZ2 = 0;
                ps.caseset[8].bZ3 = 0;
                ps.caseset[8].bZ4 = 0;
            }

            bSaved = false;


        }

        /// <summary>
        /// Case 10 at index 9. The combo handlers cmbC10z1 to cmbC10z4 below use the same index 9,
        /// and both must match for the combos to write into this case's row.
        /// </summary>
        private void ckbCase10_Click(object sender, EventArgs e)
        {
            cmbC10z1.Enabled = ckbCase10.Checked;
            cmbC10z2.Enabled = ckbCase10.Checked;
            cmbC10z3.Enabled = ckbCase10.Checked;
            cmbC10z4.Enabled = ckbCase10.Checked;
            picView10.Enabled = ckbCase10.Checked;
            picView10.BackColor = picView10.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC10z1.SelectedIndex = 2;
            cmbC10z2.SelectedIndex = 2;
            cmbC10z3.SelectedIndex = 2;
            cmbC10z4.SelectedIndex = 2;
            // Stored after the combos were reset; the zone writes below do not depend on the order
            // in which the combo events ran.
            ps.caseset[9].bEnabled = ckbCase10.Checked;
            if (ckbCase10.Checked)
            {
                ps.caseset[9].bZ1 = 3;
                ps.caseset[9].bZ2 = 3;
                ps.caseset[9].bZ3 = 3;
                ps.caseset[9].bZ4 = 3;
            }
            else
            {
                ps.caseset[9].bZ1 = 0;
                ps.caseset[9].bZ2 = 0;
                ps.caseset[9].bZ3 = 0;
                ps.caseset[9].bZ4 = 0;
            }

            bSaved = false;

        }

        /// <summary>
        /// Case 11 at index 10. Checking a case always resets all four zones to 3, discarding any
        /// selection made before it was last unchecked.
        /// </summary>
        private void ckbCase11_Click(object sender, EventArgs e)
        {
            cmbC11z1.Enabled = ckbCase11.Checked;
            cmbC11z2.Enabled = ckbCase11.Checked;
            cmbC11z3.Enabled = ckbCase11.Checked;
            cmbC11z4.Enabled = ckbCase11.Checked;
            picView11.Enabled = ckbCase11.Checked;
            picView11.BackColor = picView11.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC11z1.SelectedIndex = 2;
            cmbC11z2.SelectedIndex = 2;
            cmbC11z3.SelectedIndex = 2;
            cmbC11z4.SelectedIndex = 2;
            ps.caseset[10].bEnabled = ckbCase11.Checked;
            if (ckbCase11.Checked)
            {
                ps.caseset[10].bZ1 = 3;
                ps.caseset[10].bZ2 = 3;
                ps.caseset[10].bZ3 = 3;
                ps.caseset[10].bZ4 = 3;
            }
            else
            {
                ps.caseset[10].bZ1 = 0;
                ps.caseset[10].bZ2 = 0;
                ps.caseset[10].bZ3 = 0;
                ps.caseset[10].bZ4 = 0;
            }

            bSaved = false;

        }

        /// <summary>
        /// Case 12 at index 11. The zone fields are assigned the constants 3 and 0, which C#
        /// converts to byte implicitly because they are in range.
        /// </summary>
        private void ckbCase12_Click(object sender, EventArgs e)
        {
            cmbC12z1.Enabled = ckbCase12.Checked;
            cmbC12z2.Enabled = ckbCase12.Checked;
            cmbC12z3.Enabled = ckbCase12.Checked;
            cmbC12z4.Enabled = ckbCase12.Checked;
            picView12.Enabled = ckbCase12.Checked;
            picView12.BackColor = picView12.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC12z1.SelectedIndex = 2;
            cmbC12z2.SelectedIndex = 2;
            cmbC12z3.SelectedIndex = 2;
            cmbC12z4.SelectedIndex = 2;
            // The flag is stored before the zone values, so a combo event raised afterwards would
            // see the new state.
            ps.caseset[11].bEnabled = ckbCase12.Checked;
            if (ckbCase12.Checked)
            {
                ps.caseset[11].bZ1 = 3;
                ps.caseset[11].bZ2 = 3;
                ps.caseset[11].bZ3 = 3;
                ps.caseset[11].bZ4 = 3;
            }
            else
            {
                ps.caseset[11].bZ1 = 0;
                ps.caseset[11].bZ2 = 0;
                ps.caseset[11].bZ3 = 0;
                ps.caseset[11].bZ4 = 0;
            }

            bSaved = false;

        }

        /// <summary>
        /// Case 13 at index 12; same steps as ckbCase6_Click.
        /// </summary>
        private void ckbCase13_Click(object sender, EventArgs e)
        {
            cmbC13z1.Enabled = ckbCase13.Checked;
            cmbC13z2.Enabled = ckbCase13.Checked;
            cmbC13z3.Enabled = ckbCase13.Checked;
            cmbC13z4.Enabled = ckbCase13.Checked;
            picView13.Enabled = ckbCase13.Checked;
            picView13.BackColor = picView13.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC13z1.SelectedIndex = 2;
            cmbC13z2.SelectedIndex = 2;
            cmbC13z3.SelectedIndex = 2;
            cmbC13z4.SelectedIndex = 2;
            ps.caseset[12].bEnabled = ckbCase13.Checked;
            if (ckbCase13.Checked)
            {
                ps.caseset[12].bZ1 = 3;
                ps.caseset[12].bZ2 = 3;
                ps.caseset[12].bZ3 = 3;
                ps.caseset[12].bZ4 = 3;
            }
            else
            {
                ps.caseset[12].bZ1 = 0;
                ps.caseset[12].bZ2 = 0;
                ps.caseset[12].bZ3 = 0;
                ps.caseset[12].bZ4 = 0;
            }

            bSaved = false;


        }

        /// <summary>
        /// Case 14 at index 13; same steps as ckbCase6_Click.
        /// </summary>
        private void ckbCase14_Click(object sender, EventArgs e)
        {
            cmbC14z1.Enabled = ckbCase14.Checked;
            cmbC14z2.Enabled = ckbCase14.Checked;
            cmbC14z3.Enabled = ckbCase14.Checked;
            cmbC14z4.Enabled = ckbCase14.Checked;
            picView14.Enabled = ckbCase14.Checked;
            picView14.BackColor = picView14.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC14z1.SelectedIndex = 2;
            cmbC14z2.SelectedIndex = 2;
            cmbC14z3.SelectedIndex = 2;
            cmbC14z4.SelectedIndex = 2;
            // bEnabled and all four zones of index 13 are written on every click, so the row never
            // keeps a mix of old and new values.
            ps.caseset[13].bEnabled = ckbCase14.Checked;
            if (ckbCase14.Checked)
            {
                ps.caseset[13].bZ1 = 3;
                ps.caseset[13].bZ2 = 3;
                ps.caseset[13].bZ3 = 3;
                ps.caseset[13].bZ4 = 3;
            }
            else
            {
                ps.caseset[13].bZ1 = 0;
                ps.caseset[13].bZ2 = 0;
                ps.caseset[13].bZ3 = 0;
                ps.caseset[13].bZ4 = 0;
            }

            bSaved = false;


        }

        /// <summary>
        /// Case 15 at index 14; same steps as ckbCase6_Click.
        /// </summary>
        private void ckbCase15_Click(object sender, EventArgs e)
        {
            cmbC15z1.Enabled = ckbCase15.Checked;
            cmbC15z2.Enabled = ckbCase15.Checked;
            cmbC15z3.Enabled = ckbCase15.Checked;
            cmbC15z4.Enabled = ckbCase15.Checked;
            picView15.Enabled = ckbCase15.Checked;
            picView15.BackColor = picView15.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC15z1.SelectedIndex = 2;
            cmbC15z2.SelectedIndex = 2;
            cmbC15z3.SelectedIndex = 2;
            cmbC15z4.SelectedIndex = 2;
            ps.caseset[14].bEnabled = ckbCase15.Checked;
            if (ckbCase15.Checked)
            {
                ps.caseset[14].bZ1 = 3;
                ps.caseset[14].bZ2 = 3;
                ps.caseset[14].bZ3 = 3;
                ps.caseset[14].bZ4 = 3;
            }
            else
            {
                ps.caseset[14].bZ1 = 0;
                ps.caseset[14].bZ2 = 0;
                ps.caseset[14].bZ3 = 0;
                ps.caseset[14].bZ4 = 0;
            }

            bSaved = false;


        }

        /// <summary>
        /// Case 16 at index 15, the last row handled here. ps.caseset must hold at least 16
        /// entries, or indexing 15 throws.
        /// </summary>
        private void ckbCase16_Click(object sender, EventArgs e)
        {
            cmbC16z1.Enabled = ckbCase16.Checked;
            cmbC16z2.Enabled = ckbCase16.Checked;
            cmbC16z3.Enabled = ckbCase16.Checked;
            cmbC16z4.Enabled = ckbCase16.Checked;
            picView16.Enabled = ckbCase16.Checked;
            picView16.BackColor = picView16.Enabled ? Color.White : Color.WhiteSmoke;
            cmbC16z1.SelectedIndex = 2;
            cmbC16z2.SelectedIndex = 2;
            cmbC16z3.SelectedIndex = 2;
            cmbC16z4.SelectedIndex = 2;
            ps.caseset[15].bEnabled = ckbCase16.Checked;
            if (ckbCase16.Checked)
            {
                ps.caseset[15].bZ1 = 3;
                ps.caseset[15].bZ2 = 3;
                ps.caseset[15].bZ3 = 3;
                ps.caseset[15].bZ4 = 3;
            }
            else
            {
                ps.caseset[15].bZ1 = 0;
                ps.caseset[15].bZ2 = 0;
                ps.caseset[15].bZ3 = 0;
                ps.caseset[15].bZ4 = 0;
            }

            bSaved = false;

        }


        /// <summary>
        /// Stores zone 1 of case 5 (index 4) as a 1-based value: SelectedIndex 0 gives 1, and index
        /// 2 gives 3. With no item selected, SelectedIndex is -1, which gives 0: the same value
        /// written while the case is disabled.
        /// </summary>
        private void cmbC5z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag is read when the event fires. A selection made while the case is off is
            // stored as 0 and is not recovered when the case is turned back on. The checkbox
            // handlers write the zones themselves when toggling.
            if (ps.caseset[4].bEnabled)
            {
                ps.caseset[4].bZ1 = (byte)(cmbC5z1.SelectedIndex + 1);
            }
            else { ps.caseset[4].bZ1 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 2 of case 5 (index 4); for example, SelectedIndex 1 is stored as 2.
        /// </summary>
        private void cmbC5z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[4].bEnabled)
            {
                ps.caseset[4].bZ2 = (byte)(cmbC5z2.SelectedIndex + 1);
            }
            else { ps.caseset[4].bZ2 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 3 of case 5 (index 4); same conversion, SelectedIndex plus 1 or 0.
        /// </summary>
        private void cmbC5z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[4].bEnabled)
            {
                ps.caseset[4].bZ3 = (byte)(cmbC5z3.SelectedIndex + 1);
            }
            else { ps.caseset[4].bZ3 = 0; }
            bSaved = false;
        }

        /// <summary>
        /// Zone 4 of case 5 (index 4); the last of the four zone fields for this row.
        /// </summary>
        private void cmbC5z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[4].bEnabled)
            {
                ps.caseset[4].bZ4 = (byte)(cmbC5z4.SelectedIndex + 1);
            }
            else { ps.caseset[4].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 6 zone 1 writes into index 5, the row ckbCase6_Click manages. ckbCase6_Click can
        /// trigger this handler, if it is attached, while resetting the combo to index 2.
        /// </summary>
        private void cmbC6z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[5].bEnabled)
            {
                ps.caseset[5].bZ1 = (byte)(cmbC6z1.SelectedIndex + 1);
            }
            else { ps.caseset[5].bZ1 = 0; }
            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 6 (index 5).
        /// </summary>
        private void cmbC6z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[5].bEnabled)
            {
                ps.caseset[5].bZ2 = (byte)(cmbC6z2.SelectedIndex + 1);
            }
            else { ps.caseset[5].bZ2 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 3 of case 6 (index 5).
        /// </summary>
        private void cmbC6z3_SelectedIndexChanged(object sender, EventArgs e)
        {


            if (ps.caseset[5].bEnabled)
            {
                ps.caseset[5].bZ3 = (byte)(cmbC6z3.SelectedIndex + 1);
            }
            else { ps.caseset[5].bZ3 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 4 of case 6 (index 5).
        /// </summary>
        private void cmbC6z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[5].bEnabled)
            {
                ps.caseset[5].bZ4 = (byte)(cmbC6z4.SelectedIndex + 1);
            }
            else { ps.caseset[5].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 7 zone 1 at index 6; SelectedIndex 2 stores 3, the same value ckbCase7_Click writes
        /// on checking.
        /// </summary>
        private void cmbC7z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[6].bEnabled)
            {
                ps.caseset[6].bZ1 = (byte)(cmbC7z1.SelectedIndex + 1);
            }
            else { ps.caseset[6].bZ1 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 7 (index 6).
        /// </summary>
        private void cmbC7z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[6].bEnabled)
            {
                ps.caseset[6].bZ2 = (byte)(cmbC7z2.SelectedIndex + 1);
            }
            else { ps.caseset[6].bZ2 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 3 of case 7 (index 6).
        /// </summary>
        private void cmbC7z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[6].bEnabled)
            {
                ps.caseset[6].bZ3 = (byte)(cmbC7z3.SelectedIndex + 1);
            }
            else { ps.caseset[6].bZ3 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 4 of case 7 (index 6).
        /// </summary>
        private void cmbC7z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[6].bEnabled)
            {
                ps.caseset[6].bZ4 = (byte)(cmbC7z4.SelectedIndex + 1);
            }
            else { ps.caseset[6].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 8 zone 1 at index 7; stores 0 whenever caseset[7].bEnabled is false, whatever the
        /// combo shows.
        /// </summary>
        private void cmbC8z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[7].bEnabled)
            {
                ps.caseset[7].bZ1 = (byte)(cmbC8z1.SelectedIndex + 1);
            }
            else { ps.caseset[7].bZ1 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 8 (index 7).
        /// </summary>
        private void cmbC8z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[7].bEnabled)
            {
                ps.caseset[7].bZ2 = (byte)(cmbC8z2.SelectedIndex + 1);
            }
            else { ps.caseset[7].bZ2 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 3 of case 8 (index 7).
        /// </summary>
        private void cmbC8z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[7].bEnabled)
            {
                ps.caseset[7].bZ3 = (byte)(cmbC8z3.SelectedIndex + 1);
            }
            else { ps.caseset[7].bZ3 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 4 of case 8 (index 7).
        /// </summary>
        private void cmbC8z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[7].bEnabled)
            {
                ps.caseset[7].bZ4 = (byte)(cmbC8z4.SelectedIndex + 1);
            }
            else { ps.caseset[7].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 9 zone 1 at index 8; the combo is disabled while the case is unchecked, so user
        /// changes reach this handler only while the flag is true.
        /// </summary>
        private void cmbC9z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[8].bEnabled)
            {
                ps.caseset[8].bZ1 = (byte)(cmbC9z1.SelectedIndex + 1);
            }
            else { ps.caseset[8].bZ1 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 9 (index 8).
        /// </summary>
        private void cmbC9z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[8].bEnabled)
            {
                ps.caseset[8].bZ2 = (byte)(cmbC9z2.SelectedIndex + 1);
            }
            else { ps.caseset[8].bZ2 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 3 of case 9 (index 8).
        /// </summary>
        private void cmbC9z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[8].bEnabled)
            {
                ps.caseset[8].bZ3 = (byte)(cmbC9z3.SelectedIndex + 1);
            }
            else { ps.caseset[8].bZ3 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 4 of case 9 (index 8).
        /// </summary>
        private void cmbC9z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[8].bEnabled)
            {
                ps.caseset[8].bZ4 = (byte)(cmbC9z4.SelectedIndex + 1);
            }
            else { ps.caseset[8].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 10 zone 1 at index 9.
        /// </summary>
        private void cmbC10z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[9].bEnabled)
            {
                ps.caseset[9].bZ1 = (byte)(cmbC10z1.SelectedIndex + 1);
            }
            else { ps.caseset[9].bZ1 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 10 (index 9).
        /// </summary>
        private void cmbC10z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[9].bEnabled)
            {
                ps.caseset[9].bZ2 = (byte)(cmbC10z2.SelectedIndex + 1);
            }
            else { ps.caseset[9].bZ2 = 0; }

            bSaved = false;
        }

        /// <summary>
        /// Zone 3 of case 10 (index 9).
        /// </summary>
        private void cmbC10z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[9].bEnabled)
            {
                ps.caseset[9].bZ3 = (byte)(cmbC10z3.SelectedIndex + 1);
            }
            else { ps.caseset[9].bZ3 = 0; }
            bSaved = false;
        }

        /// <summary>
        /// Zone 4 of case 10 (index 9).
        /// </summary>
        private void cmbC10z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[9].bEnabled)
            {
                ps.caseset[9].bZ4 = (byte)(cmbC10z4.SelectedIndex + 1);
            }
            else { ps.caseset[9].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 11 zone 1 at index 10; SelectedIndex 0 stores 1, the smallest value for an enabled
        /// case.
        /// </summary>
        private void cmbC11z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[10].bEnabled)
            {
                ps.caseset[10].bZ1 = (byte)(cmbC11z1.SelectedIndex + 1);
            }
            else { ps.caseset[10].bZ1 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 11 (index 10).
        /// </summary>
        private void cmbC11z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[10].bEnabled)
            {
                ps.caseset[10].bZ2 = (byte)(cmbC11z2.SelectedIndex + 1);
            }
            else { ps.caseset[10].bZ2 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 3 of case 11 (index 10).
        /// </summary>
        private void cmbC11z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[10].bEnabled)
            {
                ps.caseset[10].bZ3 = (byte)(cmbC11z3.SelectedIndex + 1);
            }
            else { ps.caseset[10].bZ3 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 4 of case 11 (index 10).
        /// </summary>
        private void cmbC11z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[10].bEnabled)
            {
                ps.caseset[10].bZ4 = (byte)(cmbC11z4.SelectedIndex + 1);
            }
            else { ps.caseset[10].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 12 zone 1 at index 11.
        /// </summary>
        private void cmbC12z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[11].bEnabled)
            {
                ps.caseset[11].bZ1 = (byte)(cmbC12z1.SelectedIndex + 1);
            }
            else { ps.caseset[11].bZ1 = 0; }
            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 12 (index 11).
        /// </summary>
        private void cmbC12z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[11].bEnabled)
            {
                ps.caseset[11].bZ2 = (byte)(cmbC12z2.SelectedIndex + 1);
            }
            else { ps.caseset[11].bZ2 = 0; }

            bSaved = false;
        }

        /// <summary>
        /// Zone 3 of case 12 (index 11).
        /// </summary>
        private void cmbC12z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[11].bEnabled)
            {
                ps.caseset[11].bZ3 = (byte)(cmbC12z3.SelectedIndex + 1);
            }
            else { ps.caseset[11].bZ3 = 0; }

            bSaved = false;
        }

        /// <summary>
        /// Zone 4 of case 12 (index 11).
        /// </summary>
        private void cmbC12z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[11].bEnabled)
            {
                ps.caseset[11].bZ4 = (byte)(cmbC12z4.SelectedIndex + 1);
            }
            else { ps.caseset[11].bZ4 = 0; }

            bSaved = false;
        }

        /// <summary>
        /// Case 13 zone 1 at index 12.
        /// </summary>
        private void cmbC13z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[12].bEnabled)
            {
                ps.caseset[12].bZ1 = (byte)(cmbC13z1.SelectedIndex + 1);
            }
            else { ps.caseset[12].bZ1 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 13 (index 12).
        /// </summary>
        private void cmbC13z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[12].bEnabled)
            {
                ps.caseset[12].bZ2 = (byte)(cmbC13z2.SelectedIndex + 1);
            }
            else { ps.caseset[12].bZ2 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 3 of case 13 (index 12).
        /// </summary>
        private void cmbC13z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[12].bEnabled)
            {
                ps.caseset[12].bZ3 = (byte)(cmbC13z3.SelectedIndex + 1);
            }
            else { ps.caseset[12].bZ3 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 4 of case 13 (index 12).
        /// </summary>
        private void cmbC13z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[12].bEnabled)
            {
                ps.caseset[12].bZ4 = (byte)(cmbC13z4.SelectedIndex + 1);
            }
            else { ps.caseset[12].bZ4 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Case 14 zone 1 at index 13.
        /// </summary>
        private void cmbC14z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[13].bEnabled)
            {
                ps.caseset[13].bZ1 = (byte)(cmbC14z1.SelectedIndex + 1);
            }
            else { ps.caseset[13].bZ1 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 2 of case 14 (index 13).
        /// </summary>
        private void cmbC14z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[13].bEnabled)
            {
                ps.caseset[13].bZ2 = (byte)(cmbC14z2.SelectedIndex + 1);
            }
            else { ps.caseset[13].bZ2 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 3 of case 14 (index 13).
        /// </summary>
        private void cmbC14z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[13].bEnabled)
            {
                ps.caseset[13].bZ3 = (byte)(cmbC14z3.SelectedIndex + 1);
            }
            else { ps.caseset[13].bZ3 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 4 of case 14 (index 13).
        /// </summary>
        private void cmbC14z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[13].bEnabled)
            {
                ps.caseset[13].bZ4 = (byte)(cmbC14z4.SelectedIndex + 1);
            }
            else { ps.caseset[13].bZ4 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Case 15 zone 1 at index 14.
        /// </summary>
        private void cmbC15z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[14].bEnabled)
            {
                ps.caseset[14].bZ1 = (byte)(cmbC15z1.SelectedIndex + 1);
            }
            else { ps.caseset[14].bZ1 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 2 of case 15 (index 14).
        /// </summary>
        private void cmbC15z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[14].bEnabled)
            {
                ps.caseset[14].bZ2 = (byte)(cmbC15z2.SelectedIndex + 1);
            }
            else { ps.caseset[14].bZ2 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 3 of case 15 (index 14).
        /// </summary>
        private void cmbC15z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[14].bEnabled)
            {
                ps.caseset[14].bZ3 = (byte)(cmbC15z3.SelectedIndex + 1);
            }
            else { ps.caseset[14].bZ3 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 4 of case 15 (index 14).
        /// </summary>
        private void cmbC15z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[14].bEnabled)
            {
                ps.caseset[14].bZ4 = (byte)(cmbC15z4.SelectedIndex + 1);
            }
            else { ps.caseset[14].bZ4 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Case 16 zone 1 at index 15, the highest index these handlers touch.
        /// </summary>
        private void cmbC16z1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[15].bEnabled)
            {
                ps.caseset[15].bZ1 = (byte)(cmbC16z1.SelectedIndex + 1);
            }
            else { ps.caseset[15].bZ1 = 0; }

            bSaved = false;

        }

        /// <summary>
        /// Zone 2 of case 16 (index 15).
        /// </summary>
        private void cmbC16z2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[15].bEnabled)
            {
                ps.caseset[15].bZ2 = (byte)(cmbC16z2.SelectedIndex + 1);
            }
            else { ps.caseset[15].bZ2 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 3 of case 16 (index 15).
        /// </summary>
        private void cmbC16z3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[15].bEnabled)
            {
                ps.caseset[15].bZ3 = (byte)(cmbC16z3.SelectedIndex + 1);
            }
            else { ps.caseset[15].bZ3 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Zone 4 of case 16 (index 15); bSaved is cleared even when the stored value did not
        /// change.
        /// </summary>
        private void cmbC16z4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ps.caseset[15].bEnabled)
            {
                ps.caseset[15].bZ4 = (byte)(cmbC16z4.SelectedIndex + 1);
            }
            else { ps.caseset[15].bZ4 = 0; }

            bSaved = false;


        }

        /// <summary>
        /// Makes the field set at index 4 of ps.alFieldSets, belonging to case 5, the one being
        /// edited.
        /// </summary>
        private void picView5_Click(object sender, EventArgs e)
        {
            // SerializeNow runs while iCurrentFieldSet still names the previously edited set. The
            // empty catch swallows any exception. If SerializeNow throws, the index stays
            // unchanged and nothing repaints; if smallViewPaint throws, the index already points
            // at the new set.
            try
            {
                SerializeNow();
                iCurrentFieldSet = 4;
                smallViewPaint();
            }

            catch { }
        }
        /// <summary>
        /// Reloads the editor from the field set at iCurrentFieldSet. It drops the selection and
        /// in-progress edit points, copies the zone outlines into screen-coordinate arrays,
        /// rebuilds the tools and queues a repaint of the main view and all sixteen thumbnails.
        /// Callers set iCurrentFieldSet first; this method does not save the previous set.
        /// </summary>
        private void smallViewPaint()
        {
            // The selection, edit points and counters refer to the previously shown set, so they
            // are reset to empty and 0 before the new set is loaded.
            alSelected.Clear();
            pStart = PointF.Empty;
            pEnd = PointF.Empty;
            iNext = 0;
            iNoStart = 0;
            iNoEnd = 0;
            pMoveStart = PointF.Empty;
            pNext = PointF.Empty;
            pNow = PointF.Empty;

            // The element is cast to FieldSet. An index past the end of ps.alFieldSets, or an
            // element of another type, throws here before any point is converted.
            fsCurrent = (FieldSet)ps.alFieldSets[iCurrentFieldSet];
            // Program.iPointCount bounds the loop, so pProtectField, pAlarmField, pProtectZone3
            // and the three zone arrays of fsCurrent each need at least that many entries. Zone 1
            // goes to pProtectField and zone 2 to pAlarmField.
            for (int i = 0; i < Program.iPointCount; i++)
            {
                pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
                pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                // Zone 3 is converted only in the _ALONG_LINE work mode. In any other mode,
                // pProtectZone3 keeps the screen points from the last time it was filled.
                if (ps.WorkMode == WORKMODE._ALONG_LINE)
                    pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
            }
            // Called after the screen points are rebuilt, so the tool setup works on the newly
            // loaded set.
            InitTools();
            // Invalidate only queues a paint. Every view redraws on the next paint cycle, after
            // the current set has changed.
            picMain.Invalidate();
            picView1.Invalidate();
            picView2.Invalidate();
            picView3.Invalidate();
            picView4.Invalidate();
            picView5.Invalidate();
            picView6.Invalidate();
            picView7.Invalidate();
            picView8.Invalidate();
            picView9.Invalidate();
            picView10.Invalidate();
            picView11.Invalidate();
            picView12.Invalidate();
            picView13.Invalidate();
            picView14.Invalidate();
            picView15.Invalidate();
            picView16.Invalidate();
        }

        /// <summary>
        /// Selects the field set at index 5 for case 6; same order as picView5_Click, saving before
        /// switching.
        /// </summary>
        private void picView6_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 5;
                smallViewPaint();
            }

            catch { }
        }

        /// <summary>
        /// Selects the field set at index 6 for case 7; exceptions are swallowed as in
        /// picView5_Click.
        /// </summary>
        private void picView7_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 6;
                smallViewPaint();
            }

            catch { }
        }

        /// <summary>
        /// Selects the field set at index 7 for case 8. It fires only while picView8 is enabled,
        /// that is, while ckbCase8 is checked.
        /// </summary>
        private void picView8_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 7;
                smallViewPaint();
            }

            catch { }
        }

        /// <summary>
        /// Selects the field set at index 8 for case 9; SerializeNow runs before iCurrentFieldSet
        /// changes.
        /// </summary>
        private void picView9_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 8;
                smallViewPaint();
            }

            catch { }
        }

    }
}
