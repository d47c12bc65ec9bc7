/*
 * Undoes one edit step on the scanner field set now being edited, and keeps a separate undo
 * history and step counter for each of the sixteen field sets. The current step counter is moved
 * back one. The three protect zones in fsCurrent are then either restored from that step's saved
 * EditStep or, once the counter reaches -1, cleared to zeroed arrays. Only after that are the
 * screen-space copies rebuilt with PhysicsToScreen and the expanded point lists recomputed. The
 * result is written back into ps.alFieldSets, and both the field set's thumbnail view and picMain
 * are repainted. Any exception is caught and its stack trace is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RALTAVEL {
	public partial class frmMain : Form {
		/// <summary>
		/// Handles the Undo toolbar button. The field set is chosen by iCurrentFieldSet: values 0
		/// to 15 pick iCurrentStep1..16 and alEdit1..16 in the same order. Each counter is the
		/// index of the EditStep now shown, so -1 means that field set is back before its first
		/// recorded edit.
		/// </summary>
		private void tsbUndo_Click(object sender, EventArgs e) {
			try {
				// Drops any in-progress selection and drawing anchors first. This keeps points
				// chosen or dragged on the pre-undo shape from being applied to the restored
				// shape.
				alSelected.Clear();
				pNow = PointF.Empty;
				pNext = PointF.Empty;
				pStart = PointF.Empty;
				pEnd = PointF.Empty;
				iNoEnd = 0;
				iNoStart = 0;
				pMoveStart = PointF.Empty;
				// Sets both pie anchors to the origin in one statement through a chained
				// assignment.
				pPieStart = (pPieEnd = new PointF(0f, 0f));
				// Field set 0: step back in its own history, so undoing here leaves the counters
				// of the other fifteen field sets untouched.
				if (iCurrentFieldSet == 0) {
					// Example: with three recorded steps shown at index 2, one click moves to
					// index 1 and loads alEdit1[1]. From index 0 it moves to -1 and takes the
					// clearing branch below.
					iCurrentStep1--;
					// No earlier step exists, so all three physical zones are replaced with fresh
					// arrays of Program.iPointCount points. Every point in a new PointF array is
					// (0,0).
					if (iCurrentStep1 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						// The screen-space arrays are reallocated as well, and the loop after this
						// chain refills them from the cleared zones.
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						// Undo is disabled at the start of the history; Redo stays available so
						// the undone steps can be reapplied.
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						// Copies the saved zones into the existing fsCurrent arrays instead of
						// replacing them. Array.CopyTo needs each destination to be at least as
						// long as its source. The mapping is pProtect to zone 1, pAlarm to zone 2
						// and pProtect3 to zone 3.
						EditStep editStep = (EditStep)alEdit1[iCurrentStep1];
						editStep.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						// A later step was undone and an earlier one remains, so both Undo and
						// Redo are enabled.
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 1) {
					iCurrentStep2--;
					if (iCurrentStep2 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep2 = (EditStep)alEdit2[iCurrentStep2];
						editStep2.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep2.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep2.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 2) {
					iCurrentStep3--;
					if (iCurrentStep3 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep3 = (EditStep)alEdit3[iCurrentStep3];
						editStep3.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep3.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep3.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 3) {
					iCurrentStep4--;
					if (iCurrentStep4 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep4 = (EditStep)alEdit4[iCurrentStep4];
						editStep4.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep4.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep4.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 4) {
					iCurrentStep5--;
					if (iCurrentStep5 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep5 = (EditStep)alEdit5[iCurrentStep5];
						editStep5.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep5.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep5.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 5) {
					iCurrentStep6--;
					if (iCurrentStep6 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep6 = (EditStep)alEdit6[iCurrentStep6];
						editStep6.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep6.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep6.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 6) {
					iCurrentStep7--;
					if (iCurrentStep7 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep7 = (EditStep)alEdit7[iCurrentStep7];
						editStep7.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep7.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep7.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 7) {
					iCurrentStep8--;
					if (iCurrentStep8 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep8 = (EditStep)alEdit8[iCurrentStep8];
						editStep8.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep8.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep8.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 8) {
					iCurrentStep9--;
					if (iCurrentStep9 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep9 = (EditStep)alEdit9[iCurrentStep9];
						editStep9.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep9.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep9.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 9) {
					iCurrentStep10--;
					if (iCurrentStep10 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep10 = (EditStep)alEdit10[iCurrentStep10];
						editStep10.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep10.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep10.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 10) {
					iCurrentStep11--;
					if (iCurrentStep11 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep11 = (EditStep)alEdit11[iCurrentStep11];
						editStep11.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep11.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep11.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 11) {
					iCurrentStep12--;
					if (iCurrentStep12 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep12 = (EditStep)alEdit12[iCurrentStep12];
						editStep12.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep12.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep12.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 12) {
					iCurrentStep13--;
					if (iCurrentStep13 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep13 = (EditStep)alEdit13[iCurrentStep13];
						editStep13.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep13.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep13.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 13) {
					iCurrentStep14--;
					if (iCurrentStep14 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep14 = (EditStep)alEdit14[iCurrentStep14];
						editStep14.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep14.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep14.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 14) {
					iCurrentStep15--;
					if (iCurrentStep15 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep15 = (EditStep)alEdit15[iCurrentStep15];
						editStep15.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep15.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep15.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				} else if (iCurrentFieldSet == 15) {
					iCurrentStep16--;
					if (iCurrentStep16 == -1) {
						fsCurrent.pfProtectZone2 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone1 = new PointF[Program.iPointCount];
						fsCurrent.pfProtectZone3 = new PointF[Program.iPointCount];
						pAlarmField = new PointF[Program.iPointCount];
						pProtectField = new PointF[Program.iPointCount];
						pProtectZone3 = new PointF[Program.iPointCount];
						tsbUndo.Enabled = false;
						tsbRedo.Enabled = true;
					} else {
						EditStep editStep16 = (EditStep)alEdit16[iCurrentStep16];
						editStep16.pProtect.CopyTo(fsCurrent.pfProtectZone1, 0);
						editStep16.pAlarm.CopyTo(fsCurrent.pfProtectZone2, 0);
						editStep16.pProtect3.CopyTo(fsCurrent.pfProtectZone3, 0);
						tsbUndo.Enabled = true;
						tsbRedo.Enabled = true;
					}
				}
				// Rebuilds the drawn outlines from the restored physical points. This must come
				// after the branch above, because both branches change the zones it reads. The
				// index order is kept: pProtectField follows zone 1, pAlarmField follows zone 2
				// and pProtectZone3 follows zone 3.
				for (int i = 0; i < Program.iPointCount; i++) {
					pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
					pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
					pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
				}
				// Resets the editing tools once the zones hold their restored state.
				InitTools();
				// Recomputes the expanded point lists from the restored zones. Without this step
				// they would still describe the undone shape.
				fsCurrent.pfAllProtectZone1 = GetAllPhysicsPoints(fsCurrent.pfProtectZone1);
				fsCurrent.pfAllProtectZone2 = GetAllPhysicsPoints(fsCurrent.pfProtectZone2);
				fsCurrent.pfAllProtectZone3 = GetAllPhysicsPoints(fsCurrent.pfProtectZone3);
				// Writes fsCurrent back into its slot so the collection holds the restored zones
				// for this field set.
				ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
				// Repaints only the thumbnail view that belongs to the edited field set: index 0
				// maps to picView1, and so on up to 15 mapping to picView16.
				switch (iCurrentFieldSet) {
				case 0:
					picView1.Invalidate();
					break;
				case 1:
					picView2.Invalidate();
					break;
				case 2:
					picView3.Invalidate();
					break;
				case 3:
					picView4.Invalidate();
					break;
				case 4:
					picView5.Invalidate();
					break;
				case 5:
					picView6.Invalidate();
					break;
				case 6:
					picView7.Invalidate();
					break;
				case 7:
					picView8.Invalidate();
					break;
				case 8:
					picView9.Invalidate();
					break;
				case 9:
					picView10.Invalidate();
					break;
				case 10:
					picView11.Invalidate();
					break;
				case 11:
					picView12.Invalidate();
					break;
				case 12:
					picView13.Invalidate();
					break;
				case 13:
					picView14.Invalidate();
					break;
				case 14:
					picView15.Invalidate();
					break;
				case 15:
					picView16.Invalidate();
					break;
				}
				// Repaints the main editing view so it draws the restored outlines.
				picMain.Invalidate();
			} catch (Exception ex) {
				// Any failure above, such as a step index with no stored EditStep, is reported as
				// a stack trace. The click then ends without rethrowing, so the fields may be left
				// partly updated.
				MessageBox.Show(ex.StackTrace);
			}
		}
	}
}
