/*
 * Refreshes the main form's drawing and device controls from its state fields in one pass.
 * InitTools reads the active tab, the tool type, the selection and clipboard lists, the current
 * zone group's edit history, the connection mode, the point display choice and the work mode in
 * ps, and writes only control properties. The steps run top to bottom inside one try block. Later
 * steps never undo an earlier one, except that the handrail test can turn Delete back on after the
 * selection test has turned it off. Because nothing is cached, calling it twice with the same
 * fields gives the same controls.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Brings the drawing cursor, toolbar buttons, zone group label, clear buttons, indicator
        /// images and status bar into line with the current fields. It only reads fields and writes
        /// control properties, so it can be called again after any change to tool, selection, zone
        /// group, undo position or connection mode. Values outside the ranges each switch handles
        /// leave the matching controls as they were.
        /// </summary>
        private void InitTools()
        {
            // Any exception stops the update partway. Controls set before the failing line keep
            // their new state, and the ones after it keep their old state.
            try
            {
                // The cursor is the arrow unless tab index 4 is selected and the mode is not 3.
                // Mode 4 forces the arrow on every tab. For example, tab 4 with mode 2 lets the
                // tool decide, while tab 4 with mode 3 or mode 4 gives the arrow.
                if (!(this.tabControl1.SelectedIndex == 4 && this.iCommunictionMode != 3) || this.iCommunictionMode == 4)
                {
                    // Both halves of the test read iCommunictionMode, so a new mode must be stored
                    // before InitTools runs for the cursor to follow it. On tab 2, for instance,
                    // the first half is already true for any mode, and the arrow is chosen without
                    // looking at iToolType.
                    this.picMain.Cursor = Cursors.Arrow;
                }
                else if (this.iToolType == 1 || this.iToolType == 2 || this.iToolType == 3)
                {
                    // Tool types 1, 2 and 3 are the ones that check tsbFreehand, tsbLine and
                    // tsbPie below. They share the cross cursor.
                    this.picMain.Cursor = Cursors.Cross;
                }
                else if (this.iToolType == 5)
                {
                    // Tool type 5 checks tsbMove below and gets the hand cursor.
                    this.picMain.Cursor = Cursors.Hand;
                }
                else
                {
                    // Tool types 0, 4, 6, 7 and -1 fall through to the arrow here.
                    this.picMain.Cursor = Cursors.Arrow;
                }
                // Copy and Delete follow the shape selection first. The handrail check below can
                // only turn Delete back on, so it must stay after this block.
                if (this.alSelected.Count > 0)
                {
                    // With two shapes in alSelected and no handrails selected, Copy and Delete
                    // both end up enabled, and the handrail test below adds nothing.
                    this.tsbCopy.Enabled = true;
                    this.tsbDelete.Enabled = true;
                }
                else
                {
                    // An empty selection turns both off. For Copy that state is final. Delete can
                    // still come back on below, so zero shapes with one selected handrail gives
                    // Copy off and Delete on.
                    this.tsbCopy.Enabled = false;
                    this.tsbDelete.Enabled = false;
                }
                // Selected handrails enable Delete but not Copy. Copy is decided by alSelected
                // alone.
                if (this.SelectedHandRailsCount > 0)
                {
                    // There is no else branch, so a handrail count of zero never disables Delete,
                    // and its state then comes only from alSelected above.
                    this.tsbDelete.Enabled = true;
                }
                // Paste depends only on the clipboard list alCopied, not on the current selection
                // or zone group.
                if (this.alCopied.Count > 0)
                {
                    // Once anything is in alCopied, Paste stays enabled after the selection is
                    // cleared and across zone group switches, because neither is checked here.
                    this.tsbPaste.Enabled = true;
                }
                else
                {
                    this.tsbPaste.Enabled = false;
                }
                // Each zone group 0..15 has its own history list alEditN and position
                // iCurrentStepN, with the suffix one higher than the index. Case 0 uses alEdit1
                // and iCurrentStep1, and case 15 uses alEdit16. A value outside 0..15 leaves the
                // name box and Undo/Redo unchanged.
                switch (this.iCurrentFieldSet)
                {
                    // The zone group index picks which of the sixteen history pairs is read. Only
                    // the current group's pair affects Undo and Redo, so the other groups'
                    // histories have no effect until their group is selected.
                    case 0:
                        // The name box is overwritten on every call with a valid group index, so
                        // whatever tsTxtName showed before is replaced by the zone group one
                        // label.
                        this.tsTxtName.Text = "区域组一";
                        // With an empty history there is nothing to undo or redo.
                        if (this.alEdit1.Count == 0)
                        {
                            // Both buttons go off together whatever iCurrentStep1 holds, because
                            // the count test runs before the position is read.
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit1.Count == 1)
                        {
                            // With one entry, position 0 means the entry is applied, so only Undo
                            // is offered. Position -1 means it has been undone, so only Redo is
                            // offered. Any other position leaves both buttons as they were.
                            if (this.iCurrentStep1 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep1 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep1 == -1)
                        {
                            // From here the history has two or more entries. Position -1 means
                            // every entry has been undone, so only the forward direction is left,
                            // whether the list holds 2 entries or 20.
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep1 == this.alEdit1.Count - 1)
                        {
                            // Position Count - 1 is the newest entry. With 3 entries that is
                            // position 2, and nothing lies ahead, so Redo goes off.
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            // Every other position lands here, such as 1 of 3, which lies between
                            // the ends. Unlike the single-entry branch, a position outside
                            // -1..Count-1 also reaches this branch, so position 5 with 3 entries
                            // enables both buttons.
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        // No later step in InitTools touches tsbUndo or tsbRedo, so the states set
                        // in this case are the ones the user sees.
                        break;
                    // Same history rules as case 0, applied to alEdit2 and iCurrentStep2.
                    case 1:
                        // Index 1 shows the zone group two label. With alEdit2 holding 4 entries,
                        // position 3 gives Undo only and position 0 gives both buttons, since 0 is
                        // neither -1 nor 3.
                        this.tsTxtName.Text = "区域组二";
                        if (this.alEdit2.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit2.Count == 1)
                        {
                            if (this.iCurrentStep2 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep2 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep2 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep2 == this.alEdit2.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit3 and iCurrentStep3.
                    case 2:
                        // Index 2 shows the zone group three label. With alEdit3 holding 2
                        // entries, position -1 gives Redo only, 0 gives both and 1 gives Undo
                        // only.
                        this.tsTxtName.Text = "区域组三";
                        if (this.alEdit3.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit3.Count == 1)
                        {
                            if (this.iCurrentStep3 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep3 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep3 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep3 == this.alEdit3.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit4 and iCurrentStep4.
                    case 3:
                        // Index 3 shows the zone group four label and reads alEdit4. A one-entry
                        // history at position 1 matches neither inner test, so Undo and Redo keep
                        // the states from the previous call, possibly states set for another
                        // group.
                        this.tsTxtName.Text = "区域组四";
                        if (this.alEdit4.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit4.Count == 1)
                        {
                            if (this.iCurrentStep4 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep4 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep4 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep4 == this.alEdit4.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit5 and iCurrentStep5.
                    case 4:
                        // Index 4 shows the zone group five label. An empty alEdit5 disables both
                        // buttons even if iCurrentStep5 still holds a position left from earlier
                        // edits.
                        this.tsTxtName.Text = "区域组五";
                        if (this.alEdit5.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit5.Count == 1)
                        {
                            if (this.iCurrentStep5 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep5 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep5 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep5 == this.alEdit5.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit6 and iCurrentStep6.
                    case 5:
                        // Index 5 shows the zone group six label. With alEdit6 holding 10 entries,
                        // positions 0 through 8 enable both buttons, and only position 9 turns
                        // Redo off.
                        this.tsTxtName.Text = "区域组六";
                        if (this.alEdit6.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit6.Count == 1)
                        {
                            if (this.iCurrentStep6 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep6 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep6 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep6 == this.alEdit6.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit7 and iCurrentStep7.
                    case 6:
                        // Index 6 shows the zone group seven label. The count of alEdit7 is read
                        // fresh on each call, so entries added or removed since the last refresh
                        // are reflected here.
                        this.tsTxtName.Text = "区域组七";
                        if (this.alEdit7.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit7.Count == 1)
                        {
                            if (this.iCurrentStep7 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep7 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep7 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep7 == this.alEdit7.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit8 and iCurrentStep8.
                    case 7:
                        // Index 7 shows the zone group eight label. A two-entry alEdit8 at
                        // position 1 counts as the newest entry and gives Undo only.
                        this.tsTxtName.Text = "区域组八";
                        if (this.alEdit8.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit8.Count == 1)
                        {
                            if (this.iCurrentStep8 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep8 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep8 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep8 == this.alEdit8.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit9 and iCurrentStep9.
                    case 8:
                        // Index 8 shows the zone group nine label. Here only alEdit9 and
                        // iCurrentStep9 are read. The other fifteen pairs are not consulted.
                        this.tsTxtName.Text = "区域组九";
                        if (this.alEdit9.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit9.Count == 1)
                        {
                            if (this.iCurrentStep9 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep9 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep9 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep9 == this.alEdit9.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit10 and iCurrentStep10.
                    case 9:
                        // Index 9 shows the zone group ten label. The suffix stays one above the
                        // index, so alEdit10 and iCurrentStep10 are read here.
                        this.tsTxtName.Text = "区域组十";
                        if (this.alEdit10.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit10.Count == 1)
                        {
                            if (this.iCurrentStep10 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep10 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep10 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep10 == this.alEdit10.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit11 and iCurrentStep11.
                    case 10:
                        // Index 10 shows the zone group eleven label. With alEdit11 at 3 entries
                        // and position -1, only Redo is enabled.
                        this.tsTxtName.Text = "区域组十一";
                        if (this.alEdit11.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit11.Count == 1)
                        {
                            if (this.iCurrentStep11 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep11 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep11 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep11 == this.alEdit11.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit12 and iCurrentStep12.
                    case 11:
                        // Index 11 shows the zone group twelve label. With alEdit12 at 1 entry and
                        // position 0, Undo is on and Redo off.
                        this.tsTxtName.Text = "区域组十二";
                        if (this.alEdit12.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit12.Count == 1)
                        {
                            if (this.iCurrentStep12 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep12 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep12 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep12 == this.alEdit12.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit13 and iCurrentStep13.
                    case 12:
                        // Index 12 shows the zone group thirteen label. With alEdit13 at 5 entries
                        // and position 2, both buttons are enabled.
                        this.tsTxtName.Text = "区域组十三";
                        if (this.alEdit13.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit13.Count == 1)
                        {
                            if (this.iCurrentStep13 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep13 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep13 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep13 == this.alEdit13.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit14 and iCurrentStep14.
                    case 13:
                        // Index 13 shows the zone group fourteen label. With alEdit14 at 2 entries
                        // and position 0, both buttons are enabled, because 0 is neither -1 nor
                        // the last position 1.
                        this.tsTxtName.Text = "区域组十四";
                        if (this.alEdit14.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit14.Count == 1)
                        {
                            if (this.iCurrentStep14 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep14 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep14 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep14 == this.alEdit14.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit15 and iCurrentStep15.
                    case 14:
                        // Index 14 shows the zone group fifteen label. An alEdit15 of 6 entries at
                        // position 5 is at its newest entry and gives Undo only.
                        this.tsTxtName.Text = "区域组十五";
                        if (this.alEdit15.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit15.Count == 1)
                        {
                            if (this.iCurrentStep15 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep15 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep15 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep15 == this.alEdit15.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                    // Same history rules, applied to alEdit16 and iCurrentStep16.
                    case 15:
                        // Index 15 shows the zone group sixteen label and reads alEdit16 with
                        // iCurrentStep16, the highest pair this switch handles.
                        this.tsTxtName.Text = "区域组十六";
                        if (this.alEdit16.Count == 0)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = false;
                        }
                        else if (this.alEdit16.Count == 1)
                        {
                            if (this.iCurrentStep16 == 0)
                            {
                                this.tsbUndo.Enabled = true;
                                this.tsbRedo.Enabled = false;
                            }
                            else if (this.iCurrentStep16 == -1)
                            {
                                this.tsbUndo.Enabled = false;
                                this.tsbRedo.Enabled = true;
                            }
                        }
                        else if (this.iCurrentStep16 == -1)
                        {
                            this.tsbUndo.Enabled = false;
                            this.tsbRedo.Enabled = true;
                        }
                        else if (this.iCurrentStep16 == this.alEdit16.Count - 1)
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = false;
                        }
                        else
                        {
                            this.tsbUndo.Enabled = true;
                            this.tsbRedo.Enabled = true;
                        }
                        break;
                }
                // Exactly one clear button is shown, the one whose number is iCurrentFieldSet plus
                // one. This line is written the other way round but has the same effect as the
                // lines after it. If the index is outside 0..15, all sixteen buttons are hidden.
                this.btClear1.Visible = (this.iCurrentFieldSet != 0 ? false : true);
                // Each comparison is evaluated on its own, so at most one of these sixteen
                // assignments yields true on any call.
                this.btClear2.Visible = (this.iCurrentFieldSet == 1 ? true : false);
                this.btClear3.Visible = (this.iCurrentFieldSet == 2 ? true : false);
                this.btClear4.Visible = (this.iCurrentFieldSet == 3 ? true : false);
                this.btClear5.Visible = (this.iCurrentFieldSet == 4 ? true : false);
                this.btClear6.Visible = (this.iCurrentFieldSet == 5 ? true : false);
                this.btClear7.Visible = (this.iCurrentFieldSet == 6 ? true : false);
                this.btClear8.Visible = (this.iCurrentFieldSet == 7 ? true : false);
                this.btClear9.Visible = (this.iCurrentFieldSet == 8 ? true : false);
                // For iCurrentFieldSet 9, only btClear10 gets true, and every other line in this
                // run writes false, including btClear1.
                this.btClear10.Visible = (this.iCurrentFieldSet == 9 ? true : false);
                this.btClear11.Visible = (this.iCurrentFieldSet == 10 ? true : false);
                this.btClear12.Visible = (this.iCurrentFieldSet == 11 ? true : false);
                this.btClear13.Visible = (this.iCurrentFieldSet == 12 ? true : false);
                this.btClear14.Visible = (this.iCurrentFieldSet == 13 ? true : false);
                this.btClear15.Visible = (this.iCurrentFieldSet == 14 ? true : false);
                this.btClear16.Visible = (this.iCurrentFieldSet == 15 ? true : false);
                // These indicator images are reset to fixed resources on every call. Any code that
                // sets them from device state must run after InitTools, or its images are replaced
                // here.
                this.pbReset.Image = RALTAVEL.Properties.Resources.RESET_NO;
                // pbReset gets RESET_NO, while this and the two alarm images get their OK
                // resources. The panel therefore begins every refresh in that fixed combination.
                this.pbOSSD.Image = RALTAVEL.Properties.Resources.OSSD_OK;
                // picDigital is reset to the 数码管 resource on each call as well.
                this.picDigital.Image = RALTAVEL.Properties.Resources.数码管;
                this.pbAlarm1.Image = RALTAVEL.Properties.Resources.ALARM1_OK;
                this.pbAlarm2.Image = RALTAVEL.Properties.Resources.ALARM2_OK;
                // Assigning SelectedIndex raises the combo's SelectedIndexChanged event when the
                // value differs. An index outside the item range throws
                // ArgumentOutOfRangeException, which the catch below reports, and the rest of the
                // update is skipped.
                this.tscmbCommunicationMode.SelectedIndex = this.iCommunicationSelection;
                // Each mode value sets its own mix of enabled connect, transfer and scan controls.
                // A value not listed here leaves them all untouched.
                switch (this.iCommunictionMode)
                {
                    // Modes 0 and 1 share the offline layout. Only Connect, the communication mode
                    // combo and device type change are usable. Both scan captions go back to their
                    // start wording.
                    case 0:
                    // Case 0 has no statements of its own and falls into case 1, so both values
                    // run the same lines.
                    case 1:
                        // Of the connection buttons, only tsbConnect is on. btConnect and
                        // btDisconnect are both off here, unlike mode 2, which turns btConnect on.
                        this.tsbConnect.Enabled = true;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        this.tspScan.Enabled = false;
                        this.tspScanContour.Enabled = false;
                        this.btConnect.Enabled = false;
                        this.btDisconnect.Enabled = false;
                        this.tspScan.Text = "扫描最小轮廓";
                        this.tspScanContour.Text = "开始扫描";
                        // This is the only mode that writes the offline text. Every other listed
                        // mode writes the online text to tslConnection.
                        this.tslConnection.Text = "设备离线！";
                        // The mode combo and device type change are enabled only in this case.
                        // Mode 2 turns them off, and the remaining modes leave them alone, so they
                        // stay locked from mode 2 until mode 0 or 1 runs.
                        this.tscmbCommunicationMode.Enabled = true;
                        this.changeDeviceType.Enabled = true;
                        // Window calibration goes off here. Mode 2 is the only case that turns it
                        // on.
                        this.tsmWindowCalibrate.Enabled = false;
                        break;
                    // Mode 2 enables upload, download, both scan commands and window calibration.
                    // It locks the communication mode and device type while connected and resets
                    // both scan captions.
                    case 2:
                        // The toolbar pair is set opposite to the offline layout. tsbConnect is
                        // off and tsbDisconnect is on, while btConnect and btDisconnect below get
                        // on and off.
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = true;
                        this.tsmUpLoad.Enabled = true;
                        this.tsbUpload.Enabled = true;
                        this.tsbDownload.Enabled = true;
                        this.tsmDownload.Enabled = true;
                        // Both scan commands are enabled with their start captions. Mode 28
                        // followed by mode 2 therefore leaves tspScanContour enabled and back on
                        // its start caption.
                        this.tspScan.Enabled = true;
                        this.tspScan.Text = "扫描最小轮廓";
                        this.tspScanContour.Enabled = true;
                        this.tspScanContour.Text = "开始扫描";
                        this.btConnect.Enabled = true;
                        this.btDisconnect.Enabled = false;
                        this.tslConnection.Text = "设备在线！";
                        this.tscmbCommunicationMode.Enabled = false;
                        this.changeDeviceType.Enabled = false;
                        this.tsmWindowCalibrate.Enabled = true;
                        break;
                    // Modes 3, 4 and 7 disable every connect, transfer and scan control. They do
                    // not touch the captions, the mode combo, device type or calibration, so those
                    // keep whatever the previous mode set.
                    case 3:
                    // Cases 3 and 4 fall through to case 7 with no statements of their own. Mode 4
                    // is also the value that forces the arrow cursor at the top, and mode 3 does
                    // the same on tab 4.
                    case 4:
                    case 7:
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        this.tspScan.Enabled = false;
                        this.tspScanContour.Enabled = false;
                        this.btConnect.Enabled = false;
                        this.btDisconnect.Enabled = false;
                        // Although every connection control is disabled, the status label still
                        // shows the online text in these modes.
                        this.tslConnection.Text = "设备在线！";
                        break;
                    // Mode 5 leaves only tspScan usable. Its caption is not set here, so it keeps
                    // the last value written.
                    case 5:
                        // Mode 5 differs from mode 8 only in which single control stays enabled:
                        // tspScan here, btDisconnect there.
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        // tspScan is enabled with whatever caption was last written. For example,
                        // it shows the stop caption if mode 29 ran earlier and no mode 0, 1 or 2
                        // came between.
                        this.tspScan.Enabled = true;
                        this.tspScanContour.Enabled = false;
                        this.btConnect.Enabled = false;
                        this.btDisconnect.Enabled = false;
                        this.tslConnection.Text = "设备在线！";
                        break;
                    // Mode 6 leaves only tspScanContour usable.
                    case 6:
                        // The assignments here come in a slightly different order, with tspScan
                        // before the download controls, but order has no effect because each
                        // property is written once.
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tspScan.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        // tspScanContour keeps its last caption here, unlike mode 28, which writes
                        // the stop caption. Window calibration also keeps its previous state.
                        this.tspScanContour.Enabled = true;
                        this.btConnect.Enabled = false;
                        this.btDisconnect.Enabled = false;
                        this.tslConnection.Text = "设备在线！";
                        break;
                    // Mode 8 leaves only btDisconnect usable.
                    case 8:
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        this.tspScan.Enabled = false;
                        this.tspScanContour.Enabled = false;
                        this.btConnect.Enabled = false;
                        // tsbDisconnect stays off while btDisconnect is on, so in this mode
                        // disconnecting is offered only through btDisconnect.
                        this.btDisconnect.Enabled = true;
                        this.tslConnection.Text = "设备在线！";
                        break;
                    // Mode 9 matches mode 6: only tspScanContour is usable.
                    case 9:
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        this.tspScan.Enabled = false;
                        // The caption of tspScanContour and the state of window calibration are
                        // left as the previous mode set them.
                        this.tspScanContour.Enabled = true;
                        this.btConnect.Enabled = false;
                        this.btDisconnect.Enabled = false;
                        this.tslConnection.Text = "设备在线！";
                        break;
                    // Mode 28 turns the contour scan button into its stop command. The caption
                    // stays in that form until mode 0, 1 or 2 writes the start wording back,
                    // because the other modes never set it.
                    case 28:
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        this.tspScan.Enabled = false;
                        this.tspScanContour.Enabled = true;
                        // The stop caption written here remains if the mode then moves to 6 or 9,
                        // since those modes enable the same button without rewriting its text.
                        this.tspScanContour.Text = "停止扫描";
                        this.btConnect.Enabled = false;
                        this.btDisconnect.Enabled = false;
                        this.tslConnection.Text = "设备在线！";
                        // Calibration is switched off during this mode. Modes 6 and 9, by
                        // contrast, leave it untouched.
                        this.tsmWindowCalibrate.Enabled = false;
                        break;
                    // Mode 29 does the same for tspScan. Its stop caption likewise stays until
                    // mode 0, 1 or 2 restores it.
                    case 29:
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        this.tspScan.Enabled = true;
                        // tspScan gets the stop caption. tspScanContour is disabled and keeps its
                        // text, so a start caption left from mode 2 stays on the disabled button.
                        this.tspScan.Text = "停止扫描";
                        this.tspScanContour.Enabled = false;
                        this.btConnect.Enabled = false;
                        this.btDisconnect.Enabled = false;
                        this.tslConnection.Text = "设备在线！";
                        this.tsmWindowCalibrate.Enabled = false;
                        break;
                    // Mode 60 matches mode 8 for the buttons and also disables window calibration.
                    case 60:
                        this.tsbConnect.Enabled = false;
                        this.tsbDisconnect.Enabled = false;
                        this.tsmUpLoad.Enabled = false;
                        this.tsbUpload.Enabled = false;
                        this.tsbDownload.Enabled = false;
                        this.tsmDownload.Enabled = false;
                        this.tspScan.Enabled = false;
                        this.tspScanContour.Enabled = false;
                        this.btConnect.Enabled = false;
                        // tsbDisconnect stays off, and btDisconnect is again the only route to
                        // disconnect.
                        this.btDisconnect.Enabled = true;
                        this.tslConnection.Text = "设备在线！";
                        this.tsmWindowCalibrate.Enabled = false;
                        break;
                }
                // Each tool type from 0 to 7 checks exactly one tool button, and -1 clears them
                // all. Any other value leaves the checks as they were, even though the cursor
                // above has already been set to the arrow.
                switch (this.iToolType)
                {
                    // Tool type -1 unchecks all eight buttons, and the cursor step above gave it
                    // the arrow, so no tool appears active in either place.
                    case -1:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    // Tool type 0 checks tsbSelect. The cursor step treats 0 like -1, so the
                    // select tool also shows the arrow.
                    case 0:
                        this.tsbSelect.Checked = true;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    // Every case writes all eight Checked values, so no check from a previous tool
                    // survives. The check here does not depend on the tab or connection mode, so
                    // tsbFreehand is checked for tool type 1 even when the cursor test forced the
                    // arrow.
                    case 1:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = true;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    case 2:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = true;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    case 3:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = true;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    // Tool type 4 checks tsbRectangle, yet the cursor step gives it the arrow
                    // rather than the cross used by types 1 to 3.
                    case 4:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = true;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    case 5:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = true;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    // Tool types 6 and 7 check tsbHandRails and tsbProtectRectangle. Both also get
                    // the arrow cursor from the first step.
                    case 6:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = true;
                        this.tsbProtectRectangle.Checked = false;
                        break;
                    case 7:
                        this.tsbSelect.Checked = false;
                        this.tsbMove.Checked = false;
                        this.tsbFreehand.Checked = false;
                        this.tsbLine.Checked = false;
                        this.tsbPie.Checked = false;
                        this.tsbRectangle.Checked = false;
                        this.tsbHandRails.Checked = false;
                        this.tsbProtectRectangle.Checked = true;
                        break;
                }
                // The three point display buttons act as one choice group for iShowAllPoints 0, 1
                // and 2. Other values leave them unchanged.
                switch (this.iShowAllPoints)
                {
                    // Each case writes all three buttons, so after any of them exactly one of
                    // tsbNoPoint, tsbUserDefined and tsbAllPoints is checked.
                    case 0:
                        this.tsbNoPoint.Checked = true;
                        this.tsbUserDefined.Checked = false;
                        this.tsbAllPoints.Checked = false;
                        break;
                    case 1:
                        this.tsbNoPoint.Checked = false;
                        this.tsbUserDefined.Checked = true;
                        this.tsbAllPoints.Checked = false;
                        break;
                    // Value 2 checks tsbAllPoints and clears the other two.
                    case 2:
                        this.tsbNoPoint.Checked = false;
                        this.tsbUserDefined.Checked = false;
                        this.tsbAllPoints.Checked = true;
                        break;
                }
                // Which field buttons and status label apply depends on the work mode. Only work
                // mode 2 has a third field.
                if (this.ps.WorkMode == WORKMODE._HEAD_TAIL)
                {
                    // In work mode 1, field 0 and field 1 are both labelled as protective fields
                    // and drawn in dark red. Field 1 still uses tsbAlarmField1 as its button.
                    if (this.iFieldSelected == 0)
                    {
                        // An iFieldSelected of 2 or more matches neither branch under _HEAD_TAIL,
                        // so the three field buttons, the label and the colour keep their last
                        // values. For example, tsbAlarmField2 stays checked if the previous call
                        // ran under _ALONG_LINE with field 2.
                        this.tsbProtectField.Checked = true;
                        this.tsbAlarmField1.Checked = false;
                        this.tsbAlarmField2.Checked = false;
                        this.tsslField.Text = "保护区1";
                        this.tsslColor.BackColor = Color.DarkRed;
                    }
                    else if (this.iFieldSelected == 1)
                    {
                        // Field 1 gets the second protective label and keeps the dark red used for
                        // field 0, so the status colour alone does not tell the two apart in this
                        // work mode.
                        this.tsbProtectField.Checked = false;
                        this.tsbAlarmField1.Checked = true;
                        this.tsbAlarmField2.Checked = false;
                        this.tsslField.Text = "保护区2";
                        this.tsslColor.BackColor = Color.DarkRed;
                    }
                }
                else if (this.ps.WorkMode == WORKMODE._ALONG_LINE)
                {
                    // In work mode 2, field 0 is the protective field (dark red), field 1 is the
                    // first warning field (dark orange), and every other value maps to the second
                    // warning field (yellow).
                    if (this.iFieldSelected == 0)
                    {
                        // Under _ALONG_LINE, field 0 is labelled without a number, as the single
                        // protective field, and shown in dark red.
                        this.tsbProtectField.Checked = true;
                        this.tsbAlarmField1.Checked = false;
                        this.tsbAlarmField2.Checked = false;
                        this.tsslField.Text = "保护区";
                        this.tsslColor.BackColor = Color.DarkRed;
                    }
                    else if (this.iFieldSelected == 1)
                    {
                        this.tsbProtectField.Checked = false;
                        this.tsbAlarmField1.Checked = true;
                        this.tsbAlarmField2.Checked = false;
                        this.tsslField.Text = "告警区1";
                        this.tsslColor.BackColor = Color.DarkOrange;
                    }
                    else
                    {
                        // The else catches every value other than 0 and 1, so iFieldSelected 2, or
                        // equally 5 or -1, selects the second warning field in yellow.
                        this.tsbProtectField.Checked = false;
                        this.tsbAlarmField1.Checked = false;
                        this.tsbAlarmField2.Checked = true;
                        this.tsslField.Text = "告警区2";
                        this.tsslColor.BackColor = Color.Yellow;
                    }
                }
                else if (this.iFieldSelected == 0)
                {
                    // Any work mode other than _HEAD_TAIL and _ALONG_LINE lands in this chain. It
                    // gets the same buttons, labels and colours as _HEAD_TAIL, including leaving
                    // everything unchanged for a field value of 2.
                    this.tsbProtectField.Checked = true;
                    this.tsbAlarmField1.Checked = false;
                    this.tsbAlarmField2.Checked = false;
                    this.tsslField.Text = "保护区1";
                    this.tsslColor.BackColor = Color.DarkRed;
                }
                else if (this.iFieldSelected == 1)
                {
                    // As under _HEAD_TAIL, field 1 checks tsbAlarmField1 but shows the second
                    // protective label in dark red.
                    this.tsbProtectField.Checked = false;
                    this.tsbAlarmField1.Checked = true;
                    this.tsbAlarmField2.Checked = false;
                    this.tsslField.Text = "保护区2";
                    this.tsslColor.BackColor = Color.DarkRed;
                }
            }
            catch (Exception exception_0)
            {
                // Errors are shown to the user instead of being thrown further. The caller cannot
                // tell that the refresh stopped partway through.
                MessageBox.Show(exception_0.Message);
            }
        }
    }
}
