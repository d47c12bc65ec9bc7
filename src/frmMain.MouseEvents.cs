/*
 * Handles clicks and painting for the small preview boxes and the clear buttons of the field-set
 * editor form, and keeps a separate undo history for each field set. Clicking a preview box calls
 * SerializeNow, stores that box's zero-based index in iCurrentFieldSet and calls smallViewPaint.
 * Each preview's Paint handler draws its field set through DrawPreview, and outlines the box in
 * blue when it is current and its matching case check box is checked. saveRedoOrUndoStep snapshots
 * the three zone arrays of fsCurrent into the current set's history list, first dropping any steps
 * past the current one. Clear handlers replace fsCurrent and its ps.alFieldSets slot with an empty
 * FieldSet, wipe the button's history list and the working point arrays, then invalidate the main
 * view and the button's preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;


namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Selects field set 9 for the tenth preview box, because indexes are zero-based.
        /// SerializeNow runs before the index changes, so it still sees the field set being left.
        /// Every exception is swallowed. If SerializeNow throws, the selection stays as it was and
        /// nothing repaints. If smallViewPaint throws, the new index is already stored.
        /// </summary>
        private void picView10_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                // This index must match the one picView10_Paint compares against, or the blue
                // outline will mark the wrong box.
                iCurrentFieldSet = 9;
                smallViewPaint();
            }
            catch (Exception)
            { ;}
        }
        /// <summary>
        /// Same save, select and repaint sequence as picView10_Click, here for field set 10.
        /// picView11_Paint outlines this box when iCurrentFieldSet is 10.
        /// </summary>
        private void picView11_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                // The index is one less than the box number; picView11 maps to 10.
                iCurrentFieldSet = 10;
                smallViewPaint();
            }
            catch (Exception)
            { ;}
        }
        /// <summary>
        /// Same sequence for field set 11, the box that picView12_Paint outlines.
        /// </summary>
        private void picView12_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 11;
                smallViewPaint();
            }
            catch (Exception)
            { ;}
        }
        /// <summary>
        /// Same sequence for field set 12. Errors from either call are hidden, so a failed click
        /// leaves no trace.
        /// </summary>
        private void picView13_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 12;
                smallViewPaint();
            }
            catch (Exception)
            { ;}
        }
        /// <summary>
        /// Same sequence for field set 13, paired with picView14_Paint.
        /// </summary>
        private void picView14_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 13;
                smallViewPaint();
            }
            catch (Exception)
            { ;}
        }
        /// <summary>
        /// Same sequence for field set 14, paired with picView15_Paint.
        /// </summary>
        private void picView15_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                iCurrentFieldSet = 14;
                smallViewPaint();
            }
            catch (Exception)
            { ;}
        }
        /// <summary>
        /// Same sequence for field set 15, the highest index. saveRedoOrUndoStep's last branch
        /// serves this set.
        /// </summary>
        private void picView16_Click(object sender, EventArgs e)
        {
            try
            {
                SerializeNow();
                // With 15 stored, saveRedoOrUndoStep falls through to its else branch and records
                // into alEdit16.
                iCurrentFieldSet = 15;
                smallViewPaint();
            }
            catch (Exception)
            { ;}
        }
        /// <summary>
        /// Draws field set 4 into the fifth preview box. DrawPreview receives this paint pass's
        /// Graphics, the constant 120, the set index, and the values Width/2 and Height-20. For a
        /// 160×120 box those are 80 and 100; integer division truncates, so a 161-wide box also
        /// gives 80.
        /// </summary>
        private void picView5_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 4, picView5.Width / 2, picView5.Height - 20);
            // Both conditions must hold. If ckbCase5 is unchecked, no outline is drawn even when
            // set 4 is current.
            if (iCurrentFieldSet == 4 && ckbCase5.Checked)
            {
                // The outline starts 2 px in and is 9 px smaller than the box. DrawRectangle with
                // a one-pixel pen covers x through x+width, so a 160×120 box gets an outline from
                // 2 to 153 across and from 2 to 113 down.
                Rectangle rect = new Rectangle(2, 2, picView5.Width - 9, picView5.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Same drawing as picView5_Paint for field set 5. The outline depends on ckbCase6.
        /// </summary>
        private void picView6_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 5, picView6.Width / 2, picView6.Height - 20);
            if (iCurrentFieldSet == 5 && ckbCase6.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView6.Width - 9, picView6.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 6. It is outlined when 6 is current and ckbCase7 is checked.
        /// </summary>
        private void picView7_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 6, picView7.Width / 2, picView7.Height - 20);
            if (iCurrentFieldSet == 6 && ckbCase7.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView7.Width - 9, picView7.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 7. It is outlined when 7 is current and ckbCase8 is checked.
        /// </summary>
        private void picView8_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 7, picView8.Width / 2, picView8.Height - 20);
            if (iCurrentFieldSet == 7 && ckbCase8.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView8.Width - 9, picView8.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 8. It is outlined when 8 is current and ckbCase9 is checked.
        /// </summary>
        private void picView9_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 8, picView9.Width / 2, picView9.Height - 20);
            if (iCurrentFieldSet == 8 && ckbCase9.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView9.Width - 9, picView9.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 9, the set that picView10_Click selects. The outline depends on
        /// ckbCase10.
        /// </summary>
        private void picView10_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 9, picView10.Width / 2, picView10.Height - 20);
            if (iCurrentFieldSet == 9 && ckbCase10.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView10.Width - 9, picView10.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 10. It is outlined when that set is current and ckbCase11 is checked.
        /// </summary>
        private void picView11_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 10, picView11.Width / 2, picView11.Height - 20);
            if (iCurrentFieldSet == 10 && ckbCase11.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView11.Width - 9, picView11.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 11. It is outlined when that set is current and ckbCase12 is checked.
        /// </summary>
        private void picView12_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 11, picView12.Width / 2, picView12.Height - 20);
            if (iCurrentFieldSet == 11 && ckbCase12.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView12.Width - 9, picView12.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 12. It is outlined when that set is current and ckbCase13 is checked.
        /// </summary>
        private void picView13_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 12, picView13.Width / 2, picView13.Height - 20);
            if (iCurrentFieldSet == 12 && ckbCase13.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView13.Width - 9, picView13.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 13. It is outlined when that set is current and ckbCase14 is checked.
        /// </summary>
        private void picView14_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 13, picView14.Width / 2, picView14.Height - 20);
            if (iCurrentFieldSet == 13 && ckbCase14.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView14.Width - 9, picView14.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 14. It is outlined when that set is current and ckbCase15 is checked.
        /// </summary>
        private void picView15_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120d, 14, picView15.Width / 2, picView15.Height - 20);
            if (iCurrentFieldSet == 14 && ckbCase15.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView15.Width - 9, picView15.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Draws field set 15. It is outlined when that set is current and ckbCase16 is checked.
        /// </summary>
        private void picView16_Paint(object sender, PaintEventArgs e)
        {
            // The index here must agree with the 15 stored by picView16_Click.
            DrawPreview(e.Graphics, 120d, 15, picView16.Width / 2, picView16.Height - 20);
            if (iCurrentFieldSet == 15 && ckbCase16.Checked)
            {
                Rectangle rect = new Rectangle(2, 2, picView16.Width - 9, picView16.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, rect);
            }
        }
        /// <summary>
        /// Records fsCurrent's three zones as a new history step for the set named by
        /// iCurrentFieldSet. Indexes 0 to 14 each select their own list (alEdit1 to alEdit15) and
        /// step counter. Any other value, negatives included, reaches the final branch and uses
        /// alEdit16. Every path ends with the undo button enabled.
        /// </summary>
        private void saveRedoOrUndoStep()
        {
            //Make a step
            EditStep edStep = new EditStep();
            //save current fieldset
            edStep.pProtect = new PointF[Program.iPointCount];
            // Every snapshot array has Program.iPointCount entries. CopyTo throws if the matching
            // zone array in fsCurrent is longer, and leaves the trailing entries at zero if it is
            // shorter.
            edStep.pAlarm = new PointF[Program.iPointCount];
            edStep.pProtect3 = new PointF[Program.iPointCount];
            // PointF is a struct, so copying into new arrays stores the values themselves. Later
            // edits to fsCurrent's zones do not alter recorded steps. Zone 2 is kept in the step
            // field named pAlarm.
            fsCurrent.pfProtectZone1.CopyTo(edStep.pProtect, 0);
            fsCurrent.pfProtectZone2.CopyTo(edStep.pAlarm, 0);
            fsCurrent.pfProtectZone3.CopyTo(edStep.pProtect3, 0);
            if (iCurrentFieldSet == 0)
            {
                // The redo button's state, not the list contents, decides whether the list is
                // trimmed. The same button serves all sixteen branches.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit1.Count;
                    // Removes every entry after iCurrentStep1, walking from the end so the
                    // remaining indexes stay valid. Example: with 5 entries and iCurrentStep1 = 2,
                    // indexes 4 and 3 go, leaving 0 to 2, and the Add below returns 3. If the
                    // counter is already at the last index, nothing is removed.
                    for (int i = iBackCount - 1; i > iCurrentStep1; i--) alEdit1.RemoveAt(i);
                    // Once the tail is gone there is nothing to redo, so the button is switched
                    // off.
                    tsbRedo.Enabled = false;
                }
                // Add returns the new entry's index, which becomes the current step. After a save
                // the counter therefore points at the newest snapshot.
                iCurrentStep1 = alEdit1.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 1)
            {
                // Same trim-then-append as for field set 0, using alEdit2 and iCurrentStep2.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit2.Count;
                    // Keeps entries 0 through iCurrentStep2 and drops the rest, last first.
                    for (int i = iBackCount - 1; i > iCurrentStep2; i--) alEdit2.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                // The counter moves to the index Add returns, which equals the list's count before
                // the append.
                iCurrentStep2 = alEdit2.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 2)
            {
                // Field set 2 uses alEdit3 and iCurrentStep3.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit3.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep3; i--) alEdit3.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                // With an empty alEdit3, Add returns 0, so the first step of a set always has
                // index 0.
                iCurrentStep3 = alEdit3.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 3)
            {
                // Field set 3 uses alEdit4 and iCurrentStep4.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit4.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep4; i--) alEdit4.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep4 = alEdit4.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 4)
            {
                // Field set 4 uses alEdit5, the list that btClear5_Click empties.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit5.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep5; i--) alEdit5.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                // After btClear5_Click has cleared alEdit5, this Add starts the list again at
                // index 0.
                iCurrentStep5 = alEdit5.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 5)
            {
                // Field set 5 uses alEdit6 and iCurrentStep6.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit6.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep6; i--) alEdit6.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep6 = alEdit6.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 6)
            {
                // Field set 6 uses alEdit7 and iCurrentStep7.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit7.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep7; i--) alEdit7.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep7 = alEdit7.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 7)
            {
                // Field set 7 uses alEdit8 and iCurrentStep8.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit8.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep8; i--) alEdit8.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep8 = alEdit8.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 8)
            {
                // Field set 8 uses alEdit9 and iCurrentStep9.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit9.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep9; i--) alEdit9.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep9 = alEdit9.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 9)
            {
                // Field set 9 uses alEdit10 and iCurrentStep10.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit10.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep10; i--) alEdit10.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep10 = alEdit10.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 10)
            {
                // Field set 10 uses alEdit11 and iCurrentStep11.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit11.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep11; i--) alEdit11.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep11 = alEdit11.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 11)
            {
                // Field set 11 uses alEdit12 and iCurrentStep12.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit12.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep12; i--) alEdit12.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep12 = alEdit12.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 12)
            {
                // Field set 12 uses alEdit13 and iCurrentStep13.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit13.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep13; i--) alEdit13.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep13 = alEdit13.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 13)
            {
                // Field set 13 uses alEdit14 and iCurrentStep14.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit14.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep14; i--) alEdit14.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep14 = alEdit14.Add(edStep);//add it to the list
            }
            else if (iCurrentFieldSet == 14)
            {
                // Field set 14 uses alEdit15 and iCurrentStep15.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit15.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep15; i--) alEdit15.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep15 = alEdit15.Add(edStep);//add it to the list
            }
            else
            {
                // Reached for field set 15 and for any index outside 0 to 14, so any such index
                // appends to alEdit16.
                if (tsbRedo.Enabled == true)//if already did any undo
                {
                    int iBackCount = alEdit16.Count;
                    for (int i = iBackCount - 1; i > iCurrentStep16; i--) alEdit16.RemoveAt(i);
                    tsbRedo.Enabled = false;
                }
                iCurrentStep16 = alEdit16.Add(edStep);//add it to the list
            }
            // Every path above has just appended a step, so undo is enabled unconditionally.
            tsbUndo.Enabled = true;
        }
        /// <summary>
        /// Empties a field set and its history. alEdit5 and picView5 are fixed by this button, but
        /// the FieldSet slot replaced in ps.alFieldSets is whichever one iCurrentFieldSet names.
        /// The two refer to the same set only when index 4 is current.
        /// </summary>
        private void btClear5_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            // Only this button's history list is emptied. The undo and redo buttons keep whatever
            // state they had.
            alEdit5.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            // New arrays are zero-filled, so every working point starts at (0,0). The old arrays
            // are replaced, not cleared, so anything still holding a reference keeps the old
            // points.
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            // The clear counts as an unsaved edit even though no point was drawn.
            bPointsEdited = true;
            //reflect to FieldSet toool
            fsCurrent = new FieldSet();
            // The name is the one-based set number as text; iCurrentFieldSet 4 gives "5".
            fsCurrent.field_Name = (iCurrentFieldSet + 1).ToString();
            // All twelve arrays are allocated at Program.iPointCount and zero-filled. Readers get
            // full-length arrays rather than whatever a new FieldSet holds by default.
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            // pStart and pNow return to PointF.Empty, which is (0,0).
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            // Only the main view and this button's preview are invalidated. Other previews keep
            // their last drawing until something else repaints them.
            picView5.Invalidate();
        }
        /// <summary>
        /// Same clear as btClear5_Click, with alEdit6 and picView6. The replaced ps.alFieldSets
        /// slot still follows iCurrentFieldSet.
        /// </summary>
        private void btClear6_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit6.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            bPointsEdited = true;
            //reflect to FieldSet toool
            fsCurrent = new FieldSet();
            // iCurrentFieldSet 5 gives the name "6"; the name follows the current index, not the
            // button.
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            // Repaints the sixth preview, which picView6_Paint draws for set 5.
            picView6.Invalidate();
        }
        /// <summary>
        /// Same clear, with alEdit7 and picView7.
        /// </summary>
        private void btClear7_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit7.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            bPointsEdited = true;
            //reflect to FieldSet toool
            fsCurrent = new FieldSet();
            // The name is iCurrentFieldSet plus one, as text.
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            picView7.Invalidate();
        }
        /// <summary>
        /// Same clear, with alEdit8 and picView8.
        /// </summary>
        private void btClear8_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit8.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            // Marks the set as edited and unsaved, as every clear handler does.
            bPointsEdited = true;
            //reflect to FieldSet toool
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            picView8.Invalidate();
        }
        /// <summary>
        /// Same clear, with alEdit9 and picView9.
        /// </summary>
        private void btClear9_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit9.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            bPointsEdited = true;
            //reflect to FieldSet toool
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            // Repaints the ninth preview, which draws set 8.
            picView9.Invalidate();
        }
        /// <summary>
        /// Same clear, with alEdit10 and picView10.
        /// </summary>
        private void btClear10_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit10.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            bPointsEdited = true;
            //reflect to FieldSet toool
            fsCurrent = new FieldSet();
            // With iCurrentFieldSet 9, the set picView10_Click selects, the name becomes "10".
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            picView10.Invalidate();
        }
        /// <summary>
        /// Same clear, with alEdit11 and picView11.
        /// </summary>
        private void btClear11_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit11.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            bPointsEdited = true;
            //reflect to FieldSet toool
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            // Repaints the eleventh preview, which draws set 10.
            picView11.Invalidate();
        }
        /// <summary>
        /// Same clear, with alEdit12 and picView12.
        /// </summary>
        private void btClear12_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit12.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            bPointsEdited = true;
            //reflect to FieldSet toool
            fsCurrent = new FieldSet();
            // The one-based name matches the box number only when iCurrentFieldSet is 11.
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            picView12.Invalidate();
        }
        /// <summary>
        /// Same clear, with alEdit13 and picView13. The slot replaced is still the one
        /// iCurrentFieldSet names.
        /// </summary>
        private void btClear13_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit13.Clear();
            //clear edit tools too..not forget to save before
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            //now this current field is not saved
            bSaved = false;
            bPointsEdited = true;
            //reflect to FieldSet toool
            fsCurrent = new FieldSet();
            // iCurrentFieldSet 12 gives the name "13".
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
            //also save it to the field set list
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            //also redraw selected points
            InitTools();
            // Resetting both points to (0,0) means nothing carries over from an earlier mouse
            // action into the empty set.
            pStart = PointF.Empty;
            pNow = PointF.Empty;
            //and redraw it
            picMain.Invalidate();
            // Repaints the thirteenth preview, which picView13_Paint draws for set 12.
            picView13.Invalidate();
        }
    }
}
