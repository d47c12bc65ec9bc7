/*
 * Handles mouse releases in the main field editor, the pie and freehand insert tools,
 * pixel-to-physical coordinate mapping, field-set thumbnails and the panning buttons of frmMain.
 * Field outlines are kept as screen-space PointF arrays indexed by angle step (pProtectField,
 * pAlarmField, pProtectZone3), and iFieldSelected chooses which one the tools edit. Each mouse-up
 * branch finishes the action that iToolType started and writes into the chosen array; most edit
 * branches then call saveRedoOrUndoStep and clear bSaved. ScreenToPhysics and PhysicsToScreen map
 * through iCenterX, iCenterY, dScale and iRotateAngle, so panning must move the centre and every
 * cached screen point by the same offset.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Management;
using System.Resources;
using System.Windows.Forms;

namespace RALTAVEL
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Fills the indices between iNoStart and iNoEnd of pPoints with points on a circle of
		/// radius r pixels around (iCenterX, iCenterY), turning a dragged sector into an arc of the
		/// outline. Index i stands for i * dAngleResolution - dStartAngle degrees. For example,
		/// with a resolution of 0.5 and a start angle of 45, index 270 gives 90 degrees, which at
		/// rotation 0 lands at (iCenterX, iCenterY - r), straight up on screen.
		/// </summary>
		private void InsertPie(double r, PointF[] pPoints)
		{
			try
			{
				// Nothing is inserted unless both pie ends are set and they lie on different
				// indices.
				if (pPieStart.IsEmpty || pPieEnd.IsEmpty || Math.Abs(iNoEnd - iNoStart) < 1)
					return;
				PointF point = new PointF();
				double angle = 0.0;
				// When the start comes before the end, one run fills iNoStart to iNoEnd, both ends
				// inclusive.
				if (iNoStart < iNoEnd)
				{
					for (int i = iNoStart; i <= iNoEnd; i++)
					{
						angle = i * Program.dAngleResolution - Program.dStartAngle;
						// Each rotation places the angle on the screen axes the same way
						// PhysicsToScreen places physical axes, so the arc lines up with the
						// rotated view; at rotation 90, angle 0 lands at (iCenterX, iCenterY + r),
						// below the centre.
						switch (iRotateAngle)
						{
							case 0:
								point.X = (float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
								point.Y = iCenterY - (float)(r * Math.Sin(angle * Math.PI / 180.0));
								break;

							case 90:
								point.X = iCenterX + (float)(r * Math.Sin(angle * Math.PI / 180.0));
								point.Y = iCenterY + (float)(r * Math.Cos(angle * Math.PI / 180.0));
								break;

							case -90:
								point.X = iCenterX - (float)(r * Math.Sin(angle * Math.PI / 180.0));
								point.Y = iCenterY - (float)(r * Math.Cos(angle * Math.PI / 180.0));
								break;

							case 180:
								point.X = -(float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
								point.Y = iCenterY + (float)(r * Math.Sin(angle * Math.PI / 180.0));
								break;
						}
						pPoints[i] = point;
					}
				}
				else
				{

					// When the start comes after the end, the sector wraps past the last index:
					// this loop fills 0 to iNoEnd and the next fills iNoStart to the last point.
					// For example, with 541 points, iNoStart 530 and iNoEnd 5 fill indices 0-5 and
					// 530-540.
					for (int i = 0; i <= iNoEnd; i++)
					{
						angle = i * Program.dAngleResolution - Program.dStartAngle;
						switch (iRotateAngle)
						{
							case 0:
								point.X = (float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
								point.Y = iCenterY - (float)(r * Math.Sin(angle * Math.PI / 180.0));
								break;

							case 90:
								point.X = iCenterX + (float)(r * Math.Sin(angle * Math.PI / 180.0));
								point.Y = iCenterY + (float)(r * Math.Cos(angle * Math.PI / 180.0));
								break;

							case -90:
								point.X = iCenterX - (float)(r * Math.Sin(angle * Math.PI / 180.0));
								point.Y = iCenterY - (float)(r * Math.Cos(angle * Math.PI / 180.0));
								break;

							case 180:
								point.X = -(float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
								point.Y = iCenterY + (float)(r * Math.Sin(angle * Math.PI / 180.0));
								break;
						}
						pPoints[i] = point;
					}
					for (int i = iNoStart; i < Program.iPointCount; i++)
					{
						angle = i * Program.dAngleResolution - Program.dStartAngle;
						switch (iRotateAngle)
						{
							case 0:
								point.X = (float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
								point.Y = iCenterY - (float)(r * Math.Sin(angle * Math.PI / 180.0));
								break;

							case 90:
								point.X = iCenterX + (float)(r * Math.Sin(angle * Math.PI / 180.0));
								point.Y = iCenterY + (float)(r * Math.Cos(angle * Math.PI / 180.0));
								break;

							case -90:
								point.X = iCenterX - (float)(r * Math.Sin(angle * Math.PI / 180.0));
								point.Y = iCenterY - (float)(r * Math.Cos(angle * Math.PI / 180.0));
								break;

							case 180:
								point.X = -(float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
								point.Y = iCenterY + (float)(r * Math.Sin(angle * Math.PI / 180.0));
								break;
						}
						pPoints[i] = point;
					}
				}
				// With no field set chosen, the inserted points stay in the array but are not
				// serialized or added to the undo history.
				if (iCurrentFieldSet == -1)
					return;
				bPointsEdited = true;
				SerializeNow();
				saveRedoOrUndoStep();
				bSaved = false;
				tsbUndo.Enabled = true;
			}
			catch (Exception)
			{
				MessageBox.Show("插入扇区数据错误！");
			}
		}
		/// <summary>
		/// Puts the freehand stroke end pEnd into ps at the index of its angle from the centre,
		/// then joins it to pStart with InsertLine. The index comes from the field pEnd; the
		/// argument p is only tested for Empty.
		/// </summary>
		private void InsertFreehandPoint(PointF p, PointF[] ps)
		{
			try
			{
				dAngel = getAngel(pEnd.X, pEnd.Y);
				int iNo = getAngleID(dAngel);

				// Indices past the last point but within 270 degrees plus the start angle clamp to
				// the last point; anything further wraps to index 0. For example, with resolution
				// 0.5, start angle 45 and 541 points, the limit is 630, so index 600 becomes 540
				// and index 700 becomes 0.
				if (iNo >= Program.iPointCount && iNo <= (270.0 + Program.dStartAngle) / Program.dAngleResolution)
					iNo = Program.iPointCount - 1;
				if (iNo > (270.0 + Program.dStartAngle) / Program.dAngleResolution)
					iNo = 0;
				if (!p.IsEmpty && !pStart.IsEmpty)
				{
					ps[iNo] = pEnd;
					InsertLine(pStart, pEnd, ps);
				}
			}
			catch (Exception)
			{
				MessageBox.Show("插入自由画笔数据错误！");
			}
		}
		/// <summary>
		/// Switches editing to the protect field (0) and drops any selection made in the previous
		/// field.
		/// </summary>
		private void tsbProtectField_Click(object sender, EventArgs e)
		{
			alSelected.Clear();
			iFieldSelected = 0;
			InitTools();
			picMain.Invalidate();
		}

		/// <summary>
		/// Same as tsbProtectField_Click, for the alarm field (1).
		/// </summary>
		private void tsbAlarmField_Click(object sender, EventArgs e)
		{
			iFieldSelected = 1;
			alSelected.Clear();
			InitTools();
			picMain.Invalidate();
		}

		/// <summary>
		/// Completes the left-button action for the current iToolType. Tool 0 selects or moves
		/// points, 1 ends a line, 3 inserts a pie, 5 clears pMoveStart, and 7 clears protect points
		/// outside a rectangle; tool 2 does nothing on release.
		/// </summary>
		private void picMain_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && iToolType == 0)
			{
				if (bMovePoint)
				{
					if (alSelected.Count > 0)
					{
						// Resets the move state; iRight and iLeft go to -1 and iPointCount, just
						// outside the valid index range at each end.
						bFirstMove = true;
						iRight = -1;
						iLeft = Program.iPointCount;
						bPointsEdited = true;
						//保存数据
						SerializeNow();
						saveRedoOrUndoStep();
					}
					bSaved = false;
					bMovePoint = false;
				}
				else
				{
					// Builds the rectangle from the press point pSelRectLeft to the release point,
					// normalised so that dragging up or left also works. For example, press
					// (200,150) and release (120,90) give X 120, Y 90, width 80 and height 60.
					recSelected.Width = Math.Abs(e.X - pSelRectLeft.X);
					recSelected.Height = Math.Abs(e.Y - pSelRectLeft.Y);
					recSelected.X = Math.Min(e.X, pSelRectLeft.X);
					recSelected.Y = Math.Min(e.Y, pSelRectLeft.Y);
					if (iFieldSelected == 0)
					{
						GetSelectedPoints(pProtectField);
					}
					else if (iFieldSelected == 1)
					{
						GetSelectedPoints(pAlarmField);
					}
					else if (iFieldSelected == 2)
					{
						GetSelectedPoints(pProtectZone3);
					}
					// Handrails are tested against the same rectangle, whichever field is
					// selected.
					GetSelectedHandRails(ps.HandRails);
					InitTools();
				}
				// Clearing the rectangle stops the selection frame from being drawn after the
				// release.
				recSelected = new RectangleF();
				picMain.Invalidate();
			}
			else if (e.Button == MouseButtons.Left && iToolType == 2)
			{
			}
			else if (e.Button == MouseButtons.Left && iToolType == 5)
			{
				pMoveStart = PointF.Empty;
			}
			else if (e.Button == MouseButtons.Left && iToolType == 3 && !pPieStart.IsEmpty)
			{
				// SetPieEnd takes the release point and the target array and returns the radius
				// passed to InsertPie; any field other than 0 or 1 edits zone 3.
				if (iFieldSelected == 1)
				{
					InsertPie(SetPieEnd(e.Location, pAlarmField), pAlarmField);
				}
				else if (iFieldSelected == 0)
				{
					InsertPie(SetPieEnd(e.Location, pProtectField), pProtectField);
				}
				else
				{
					InsertPie(SetPieEnd(e.Location, pProtectZone3), pProtectZone3);
				}
				// The pie state is reset so that DrawTmpArc, which returns while pPieStart is
				// Empty, stops drawing the preview.
				iNoStart = 0;
				iNoEnd = 0;
				pPieStart = PointF.Empty;
				pPieEnd = PointF.Empty;
				picMain.Invalidate();
			}
			else if (e.Button == MouseButtons.Left && iToolType == 1)
			{
				// The line tool keeps no anchor across releases; with no field set chosen, it
				// returns before redrawing or recording.
				pStart = PointF.Empty;
				pEnd = PointF.Empty;
				if (iCurrentFieldSet == -1) return;
				bPointsEdited = true;
				SerializeNow();
				saveRedoOrUndoStep();
				bSaved = false;
				picMain.Invalidate();
			}
			// This is a separate if, outside the chain above. It clears each protect-field point
			// outside SelectedProtectZoneRect in the screen array and in the current field set's
			// point and radius arrays, keeping all of them in step.
			if (e.Button == MouseButtons.Left && iToolType == 7)
			{
				for (int i = 0; i < Program.iPointCount; i++)
				{
					if (!SelectedProtectZoneRect.Contains(pProtectField[i]))
					{
						pProtectField[i] = PointF.Empty;
						fsCurrent.pfProtectZone1[i] = PointF.Empty;
						fsCurrent.pfAllProtectZone1[i] = PointF.Empty;
						fsCurrent.DefinedPolarRadiuss1[i] = 0;
						fsCurrent.AllPolarRadiuss1[i] = 0;
					}
				}
				picMain.Invalidate();
				// Only the thumbnail of the current field set is repainted, with 0 to 15 mapping
				// to picView1 to picView16; any other value repaints none.
				switch (iCurrentFieldSet)
				{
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
				saveRedoOrUndoStep();
				bSaved = false;
			}
		}

		/// <summary>
		/// Draws the sector being dragged: a grey ray to pPieStart, one to pPieEnd once it exists,
		/// and the pie between them at radius r. GDI+ pie angles are in degrees, clockwise from the
		/// positive x axis, so they are built from dStartAngle, iRotateAngle and index times
		/// dAngleResolution.
		/// </summary>
		private void DrawTmpArc(Graphics g, int r)
		{
			try
			{
				if (pPieStart.IsEmpty)
					return;
				if (!pPieStart.IsEmpty)
				{
					g.DrawLine(Pens.Gray, new PointF(iCenterX, iCenterY), pPieStart);
				}
				if (!pPieEnd.IsEmpty)
					g.DrawLine(Pens.Gray, new PointF(iCenterX, iCenterY), pPieEnd);
				if (!pPieStart.IsEmpty && !pPieEnd.IsEmpty)
				{
					RectangleF ell = new RectangleF(iCenterX - r, iCenterY - r, 2 * r, 2 * r);
					// A start after the end means the sector wraps across index 0, so it is drawn
					// as two pies, one on each side of the wrap.
					if (iNoStart > iNoEnd)
					{
						g.DrawPie(Pens.Gray, ell, (float)(180.0 - Program.dStartAngle + iRotateAngle), (float)((Program.iPointCount - iNoStart - 1) * Program.dAngleResolution));
						g.DrawPie(Pens.Gray, ell, (float)(Program.dStartAngle + iRotateAngle), (float)(-iNoEnd * Program.dAngleResolution));
					}

					else
					{
						g.DrawPie(Pens.Gray, ell, (float)(Program.dStartAngle + iRotateAngle - iNoEnd * Program.dAngleResolution), (float)((iNoEnd - iNoStart) * Program.dAngleResolution));
					}
				}
			}
			catch (Exception)
			{
				MessageBox.Show("绘制临时弧错误！");
			}
		}
		/// <summary>
		/// Intersects the infinite lines through p1-p2 and p3-p4 by solving each coordinate from
		/// the two line equations. For example, p1 (0,0), p2 (2,2), p3 (0,2) and p4 (2,0) give X =
		/// 8 / 8 = 1 and Y = -8 / -8 = 1. An Empty p3 or p4 returns Empty; p1 and p2 are not
		/// checked.
		/// </summary>
		private PointF GetIntersectPoint(PointF p1, PointF p2, PointF p3, PointF p4)
		{
			try
			{
				if (p3.IsEmpty || p4.IsEmpty)
					return PointF.Empty;
				PointF pf = new PointF();
				double res11 = (p2.Y - p1.Y) * (p4.X - p3.X) - (p4.Y - p3.Y) * (p2.X - p1.X);
				double res12 = (p3.Y - p1.Y) * (p2.X - p1.X) * (p4.X - p3.X) + (p2.Y - p1.Y) * (p4.X - p3.X) * p1.X - (p4.Y - p3.Y) * (p2.X - p1.X) * p3.X;
				pf.X = (float)(res12 / res11);

				res11 = (p2.X - p1.X) * (p4.Y - p3.Y) - (p4.X - p3.X) * (p2.Y - p1.Y);
				res12 = (p3.X - p1.X) * (p2.Y - p1.Y) * (p4.Y - p3.Y) + p1.Y * (p2.X - p1.X) * (p4.Y - p3.Y) - p3.Y * (p4.X - p3.X) * (p2.Y - p1.Y);
				pf.Y = (float)(res12 / res11);
				// Nearly parallel lines make the denominator tiny and the result huge, so any
				// coordinate beyond 200000 either way is returned as Empty.
				if (pf.X > 200000 || pf.X < -200000 || pf.Y > 200000 || pf.Y < -200000)
					pf = PointF.Empty;
				return pf;
			}
			catch (Exception)
			{
				MessageBox.Show("直线段交点计算错误！");
				return Point.Empty;
			}
		}

		/// <summary>
		/// Converts a pixel to physical units: the offset from the centre is multiplied by dScale /
		/// 100, screen Y is flipped so physical Y grows upward, and axes are swapped or negated by
		/// iRotateAngle. For example, at rotation 0 with centre (400,300) and dScale 50, pixel
		/// (500,200) becomes (50,50).
		/// </summary>
		public PointF ScreenToPhysics(PointF p)
		{
			try
			{
				// Any point with a zero coordinate counts as unset, so pixels in column 0 or row 0
				// have no physical position.
				if (p.IsEmpty || p.X == 0 || p.Y == 0)
					return PointF.Empty;
				PointF pf = new PointF();
				switch (iRotateAngle)
				{
					case 0:
						pf.X = (float)((p.X - iCenterX) * dScale / 100.0);
						pf.Y = (float)((iCenterY - p.Y) * dScale / 100.0);
						break;
					case 90:
						pf.Y = (float)((p.X - iCenterX) * dScale / 100.0);
						pf.X = -(float)((iCenterY - p.Y) * dScale / 100.0);
						break;
					case -90:
						pf.Y = -(float)((p.X - iCenterX) * dScale / 100.0);
						pf.X = (float)((iCenterY - p.Y) * dScale / 100.0);
						break;
					case 180:
						pf.X = -(float)((p.X - iCenterX) * dScale / 100.0);
						pf.Y = -(float)((iCenterY - p.Y) * dScale / 100.0);
						break;
				}
				return pf;
			}
			catch (Exception)
			{
				MessageBox.Show("像素点转换物理位置错误！");
				return Point.Empty;
			}
		}
		/// <summary>
		/// Inverse of ScreenToPhysics for each of the four rotations: it divides by dScale / 100
		/// and adds the centre. With the numbers above, (50,50) maps back to (500,200).
		/// </summary>
		public PointF PhysicsToScreen(PointF pf)
		{
			try
			{
				if (pf.IsEmpty)
					return PointF.Empty;
				PointF p = new PointF();
				switch (iRotateAngle)
				{
					case 0:
						p.X = (float)(pf.X * 100 / dScale + iCenterX);
						p.Y = (float)(iCenterY - pf.Y * 100 / dScale);
						break;
					case 90:
						p.Y = (float)(iCenterY + pf.X * 100 / dScale);
						p.X = (float)(iCenterX + pf.Y * 100 / dScale);
						break;
					case -90:
						p.Y = (float)(iCenterY - pf.X * 100 / dScale);
						p.X = (float)(iCenterX - pf.Y * 100 / dScale);
						break;
					case 180:
						p.X = (float)(iCenterX - pf.X * 100 / dScale);
						p.Y = (float)(iCenterY + pf.Y * 100 / dScale);
						break;
				}
				return p;
			}
			catch (Exception)
			{
				MessageBox.Show("物理位置转换像素点错误！");
				return Point.Empty;
			}
		}
		/// <summary>
		/// 物理坐标象预览素点
		/// </summary>
		/// <param name="pf"></param>
		/// <param name="dSl"></param>
		/// <param name="iCenterx"></param>
		/// <param name="iCentery"></param>
		/// <returns></returns>
		private PointF PhysicsToScreen(PointF pf, double dSl, int iCenterx, int iCentery)
		{
			try
			{

				if (pf.IsEmpty)
					return PointF.Empty;
				PointF p = new PointF();
				// This mapping ignores iRotateAngle and uses the scale and centre passed in
				// instead of dScale, iCenterX and iCenterY.
				p.X = (float)(pf.X * 100 / dSl + iCenterx);
				p.Y = (float)(iCentery - pf.Y * 100 / dSl);
				return p;
			}
			catch (Exception)
			{
				MessageBox.Show("物理位置转换像素点错误！");
				return Point.Empty;
			}
		}
		/// <summary>
		/// Draws a thumbnail of field set iCur. It picks a scale so that all three zones fit around
		/// the centre (iCtx, iCty), builds fan polygons from that centre, fills them
		/// half-transparent and adds axes.
		/// </summary>
		private void DrawPreview(Graphics g, double dS, int iCur, int iCtx, int iCty)
		{
			try
			{
				FieldSet fs1 = (FieldSet)ps.alFieldSets[iCur];
				Color c;
				RectangleF rect = GetMaxRectangle(fs1.pfProtectZone1, fs1.pfProtectZone2, fs1.pfProtectZone3);
				// The scale s is physical units per 100 pixels, as in PhysicsToScreen, and the
				// wider of the left and right extents must fit in iCtx - 10 pixels. For example,
				// an extent of 2000 with iCtx 60 gives s = 200000 / 50 = 4000.
				double dX = (Math.Abs(rect.Left) > Math.Abs(rect.Right)) ? Math.Abs(rect.Left) : Math.Abs(rect.Right);
				double dY = rect.Height;
				double s = dX * 100 / (iCtx - 10);
				// The vertical fit allows 18 pixels below the centre and iCty - 5 above it. s only
				// ever grows here, so the tightest axis wins. Continuing the example, Bottom 3000
				// with iCty 65 needs 300000 / 60 = 5000, so s becomes 5000.
				if (rect.Bottom <= 0 && rect.Top < 0)
				{
					if (s < Math.Abs(rect.Top) * 100 / 18) s = Math.Abs(rect.Top) * 100 / 18;
				}
				else if (rect.Bottom > 0 && rect.Top >= 0)
				{
					if (s < Math.Abs(rect.Bottom) * 100 / (iCty - 5)) s = Math.Abs(rect.Bottom) * 100 / (iCty - 5);
				}
				else
				{
					if (s < Math.Abs(rect.Bottom) * 100 / (iCty - 5)) s = Math.Abs(rect.Bottom) * 100 / (iCty - 5);
					if (s < Math.Abs(rect.Top) * 100 / 18) s = Math.Abs(rect.Top) * 100 / 18;
				}
				ArrayList ptShadow = new ArrayList(), ptArea = new ArrayList(), ptAlarm = new ArrayList();
				ArrayList ptMulArea = new ArrayList(), ptMulShadow = new ArrayList(), ptMulpfAlarm = new ArrayList();
				PointF[] ptS, ptA, ptAlm, ptMulS, ptMulA, ptMulAlm;
				int iS, iA, iAlm, iMulS, iMulA, iMulAlm;
				int s1 = -1, s2 = -1, s3 = -1;
				bool ss1 = false, ss2 = false, ss3 = false;

				// Every polygon starts at the centre, so each zone is drawn as a fan from the
				// origin.
				ptShadow.Add(new PointF(iCtx, iCty));
				ptArea.Add(new PointF(iCtx, iCty));
				ptAlarm.Add(new PointF(iCtx, iCty));

				ptMulpfAlarm.Add(new PointF(iCtx, iCty));
				ptMulArea.Add(new PointF(iCtx, iCty));
				ptMulShadow.Add(new PointF(iCtx, iCty));
				// Points are added to a zone's first polygon until the gap from the last point
				// added there reaches 180 / dAngleResolution indices; that point and all later
				// ones go to the second polygon. For example, at resolution 0.5, points at 10-50
				// and 500-520 split because 450 is not below 360.
				for (int i = 0; i < Program.iPointCount; i++)
				{
					if (!fs1.pfProtectZone1[i].IsEmpty)
					{
						if (!ss1)
						{
							if (s1 == -1 || (i - s1 < 180 / Program.dAngleResolution))
							{
								s1 = i;
								ptShadow.Add(PhysicsToScreen(fs1.pfProtectZone1[i], s, iCtx, iCty));
							}
							else
							{
								ss1 = true;
								ptMulShadow.Add(PhysicsToScreen(fs1.pfProtectZone1[i], s, iCtx, iCty));

							}
						}
						else
						{
							ptMulShadow.Add(PhysicsToScreen(fs1.pfProtectZone1[i], s, iCtx, iCty));
						}
					}
					if (!fs1.pfProtectZone2[i].IsEmpty)
					{
						if (!ss2)
						{
							if (s2 == -1 || (i - s2 < 180 / Program.dAngleResolution))
							{
								s2 = i;
								ptArea.Add(PhysicsToScreen(fs1.pfProtectZone2[i], s, iCtx, iCty));
							}
							else
							{
								ss2 = true;
								ptMulArea.Add(PhysicsToScreen(fs1.pfProtectZone2[i], s, iCtx, iCty));
							}
						}
						else
						{
							ptMulArea.Add(PhysicsToScreen(fs1.pfProtectZone2[i], s, iCtx, iCty));
						}
					}
					if (!fs1.pfProtectZone3[i].IsEmpty)
					{
						if (!ss3)
						{
							if (s3 == -1 || (i - s3 < 180 / Program.dAngleResolution))
							{
								s3 = i;
								ptAlarm.Add(PhysicsToScreen(fs1.pfProtectZone3[i], s, iCtx, iCty));
							}
							else
							{
								ss3 = true;
								ptMulpfAlarm.Add(PhysicsToScreen(fs1.pfProtectZone3[i], s, iCtx, iCty));
							}
						}
						else
						{
							ptMulpfAlarm.Add(PhysicsToScreen(fs1.pfProtectZone3[i], s, iCtx, iCty));
						}
					}
				}

				// The ArrayList contents are copied into PointF arrays because DrawPolygon and
				// FillPolygon take arrays.
				iS = ptShadow.Count;
				iA = ptArea.Count;
				iAlm = ptAlarm.Count;
				iMulS = ptMulShadow.Count;
				iMulA = ptMulArea.Count;
				iMulAlm = ptMulpfAlarm.Count;
				ptS = new PointF[iS];
				ptA = new PointF[iA];
				ptAlm = new PointF[iAlm];
				ptMulS = new PointF[iMulS];
				ptMulA = new PointF[iMulA];
				ptMulAlm = new PointF[iMulAlm];

				for (int i = 0; i < iS; i++)
				{
					ptS[i] = (PointF)ptShadow[i];
				}
				for (int i = 0; i < iMulS; i++)
				{
					ptMulS[i] = (PointF)ptMulShadow[i];
				}
				for (int i = 0; i < iA; i++)
				{
					ptA[i] = (PointF)ptArea[i];
				}
				for (int i = 0; i < iMulA; i++)
				{
					ptMulA[i] = (PointF)ptMulArea[i];
				}
				for (int i = 0; i < iAlm; i++)
				{
					ptAlm[i] = (PointF)ptAlarm[i];
				}
				for (int i = 0; i < iMulAlm; i++)
				{
					ptMulAlm[i] = (PointF)ptMulpfAlarm[i];
				}
				// A count above 1 means the zone has a point besides the centre. Zone 3 is painted
				// first, then zone 2, then zone 1 on top, each at alpha 128 so the lower layers
				// show through.
				if (iAlm > 1)
				{
					g.DrawPolygon(Pens.DarkGray, ptAlm);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					c = Color.FromArgb(128, Color.Yellow);
					SolidBrush b = new SolidBrush(c);
					g.FillPolygon(b, ptAlm);
				}
				if (iMulAlm > 1)
				{
					g.DrawPolygon(Pens.DarkGray, ptMulAlm);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					c = Color.FromArgb(128, Color.Yellow);
					SolidBrush b = new SolidBrush(c);
					g.FillPolygon(b, ptMulAlm);
				}
				if (iA > 1)
				{
					g.DrawPolygon(Pens.DarkGray, ptA);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					// In head-tail mode zone 2 takes dark red, the colour of zone 1; otherwise it
					// is dark orange.
					if (ps.WorkMode == WORKMODE._HEAD_TAIL)
					{
						c = Color.FromArgb(128, Color.DarkRed);
						SolidBrush a = new SolidBrush(c);
						g.FillPolygon(a, ptA);
					}
					else
					{
						c = Color.FromArgb(128, Color.DarkOrange);
						SolidBrush a = new SolidBrush(c);
						g.FillPolygon(a, ptA);
					}
				}
				if (iMulA > 1)
				{
					g.DrawPolygon(Pens.DarkGray, ptMulA);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					if (ps.WorkMode == WORKMODE._HEAD_TAIL)
					{
						c = Color.FromArgb(128, Color.DarkRed);
						SolidBrush a = new SolidBrush(c);
						g.FillPolygon(a, ptMulA);
					}
					else
					{
						c = Color.FromArgb(128, Color.DarkOrange);
						SolidBrush a = new SolidBrush(c);
						g.FillPolygon(a, ptMulA);
					}
				}
				if (iS > 1)
				{
					g.DrawPolygon(Pens.DarkGray, ptS);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					c = Color.FromArgb(128, Color.DarkRed);
					SolidBrush a = new SolidBrush(c);
					g.FillPolygon(a, ptS);
				}
				if (iMulS > 1)
				{
					g.DrawPolygon(Pens.DarkGray, ptMulS);
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					c = Color.FromArgb(128, Color.DarkRed);
					SolidBrush a = new SolidBrush(c);
					g.FillPolygon(a, ptMulS);
				}
				// The axes use picView1's size for every thumbnail.
				g.DrawLine(Pens.Black, new Point(iCtx, picView1.Height - 5), new Point(iCtx, 5));
				g.DrawLine(Pens.Black, new Point(5, iCty), new Point(picView1.Width - 5, iCty));
			}
			catch (Exception)
			{
				MessageBox.Show("绘制缩略图错误！");
			}
		}

		/// <summary>
		/// Cycles the edited field. Head-tail mode goes from 0 to 1 and from anything else to 0;
		/// other modes go 0, 1, 2, then any other value back to 0.
		/// </summary>
		private void tsbChange_Click(object sender, EventArgs e)
		{
			alSelected.Clear();
			if (ps.WorkMode == WORKMODE._HEAD_TAIL)
			{
				if (iFieldSelected == 0)
				{
					iFieldSelected = 1;
				}
				else
					iFieldSelected = 0;
			}
			else
			{
				if (iFieldSelected == 0)
				{
					iFieldSelected = 1;
				}
				else if (iFieldSelected == 1)
					iFieldSelected = 2;
				else
					iFieldSelected = 0;
			}
			InitTools();
			picMain.Invalidate();
		}

		/// <summary>
		/// Pans the view up by one grid step, capped at 150000 physical units. The centre and every
		/// cached screen point shift by the same pixel offset, so they stay matched to their
		/// physical positions.
		/// </summary>
		private void btUp_Click(object sender, EventArgs e)
		{
			alSelected.Clear();
			// Tests the physical Y of a pixel one grid step below the bottom edge; X is 10 because
			// ScreenToPhysics returns Empty for a zero coordinate.
			PointF p = new Point(10, picMain.Height + ps.iGridWidth);
			double iY;
			// Past the cap, the step shrinks to the pixel distance between the bottom edge and
			// where physical Y -150000 is drawn, which moves that line onto the bottom edge.
			if (Math.Abs(ScreenToPhysics(p).Y) > 150000)
			{
				PointF pf = new PointF(10, -150000);
				iY = PhysicsToScreen(pf).Y - picMain.Height;
			}
			else
			{
				iY = ps.iGridWidth;
			}
			iCenterY -= (float)iY;
			for (int i = 0; i < Program.iPointCount; i++)
			{
				if (!pAlarmField[i].IsEmpty)
					pAlarmField[i].Y -= (float)iY;
				if (!pProtectField[i].IsEmpty)
					pProtectField[i].Y -= (float)iY;
				if (!pProtectZone3[i].IsEmpty)
					pProtectZone3[i].Y -= (float)iY;
			}
			// Copied points and an unfinished tool 2 line are also stored in screen pixels, so
			// they move with the view.
			if (alCopied.Count > 0)
			{
				for (int i = 0; i < alCopied.Count; i++)
				{
					// Selectedpoint is copied out, changed and written back, which updates the
					// list whether it is a struct or a class.
					Selectedpoint s = (Selectedpoint)alCopied[i];
					s.p.Y -= (float)iY;
					alCopied[i] = s;
				}
			}
			if (iToolType == 2 && !pStart.IsEmpty)
			{
				pStart.Y -= (float)iY;
				pNext.Y -= (float)iY;
			}
			picMain.Invalidate();
		}

		/// <summary>
		/// Pans down by one grid step. When the pixel one step above the top edge lies beyond
		/// 150000 physical units, it shows a message and does not move, instead of shortening the
		/// step.
		/// </summary>
		private void btDown_Click(object sender, EventArgs e)
		{
			alSelected.Clear();
			PointF p = new PointF(10, -ps.iGridWidth);
			if (Math.Abs(ScreenToPhysics(p).Y) > 150000)
			{
				MessageBox.Show("到达最大边界！");
				return;
			}
			else
			{
				iCenterY += ps.iGridWidth;
				for (int i = 0; i < Program.iPointCount; i++)
				{
					if (!pAlarmField[i].IsEmpty)
						pAlarmField[i].Y += ps.iGridWidth;
					if (!pProtectField[i].IsEmpty)
						pProtectField[i].Y += ps.iGridWidth;
					if (!pProtectZone3[i].IsEmpty)
					{
						pProtectZone3[i].Y += ps.iGridWidth;
					}
				}
				if (alCopied.Count > 0)
				{
					for (int i = 0; i < alCopied.Count; i++)
					{
						Selectedpoint s = (Selectedpoint)alCopied[i];
						s.p.Y += ps.iGridWidth;
						alCopied[i] = s;
					}
				}
				if (iToolType == 2 && !pStart.IsEmpty)
				{
					pStart.Y += ps.iGridWidth;
					pNext.Y += ps.iGridWidth;
				}
				pProtectAll = GetAllPoints(pProtectField);
				pAlarmAll = GetAllPoints(pAlarmField);
				pProtectZone3All = GetAllPoints(pProtectZone3);
				picMain.Invalidate();
			}
		}

		/// <summary>
		/// Pans right by one grid step, testing the pixel one view width left of the left edge.
		/// Past 150000 physical units, the step becomes the distance that puts physical X -150000
		/// at screen X 0; the centre and all cached screen points then shift by that amount.
		/// </summary>
		private void btRight_Click(object sender, EventArgs e)
		{
			alSelected.Clear();
			PointF p = new Point(-picMain.Width, 10);
			double iX;
			if (Math.Abs(ScreenToPhysics(p).X) > 150000)
			{
				PointF pf = new PointF(-150000, 10);
				iX = -PhysicsToScreen(pf).X;
			}
			else
			{
				iX = ps.iGridWidth;
			}
			iCenterX += (float)iX;
			for (int i = 0; i < Program.iPointCount; i++)
			{
				if (!pAlarmField[i].IsEmpty)
					pAlarmField[i].X += (float)iX;
				if (!pProtectField[i].IsEmpty)
					pProtectField[i].X += (float)iX;
				if (!pProtectZone3[i].IsEmpty)
					pProtectZone3[i].X += (float)iX;
			}
			if (alCopied.Count > 0)
			{
				for (int i = 0; i < alCopied.Count; i++)
				{
					Selectedpoint s = (Selectedpoint)alCopied[i];
					s.p.X += (float)iX;
					alCopied[i] = s;
				}
			}
			if (iToolType == 2 && !pStart.IsEmpty)
			{
				pStart.X += (float)iX;
				pNext.X += (float)iX;
			}
			picMain.Invalidate();
		}
	}
}
