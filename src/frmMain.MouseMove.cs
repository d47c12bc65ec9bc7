/*
 * Handles pointer movement over the field-editing picture. Every move first shows the cursor's
 * physical position, scaled radius and angle in the status strip. What else happens depends on
 * iToolType: with the left button held, tool 0 drags selected field points and selected handrails
 * or stretches a selection box, tool 3 passes the cursor to SetPieEnd, tool 1 records a freehand
 * stroke, tool 5 pans the view and tool 7 stretches a protect-zone box; with no button, tool 2
 * previews the neighbouring existing point. The arrays pProtectField, pAlarmField and
 * pProtectZone3 are indexed by the angle slot from getAngleID, are moved by pixel offsets like
 * screen positions, and use PointF.Empty for an empty slot; iFieldSelected picks the one being
 * edited. pMoveStart carries the last handled cursor position between events, so drags and pans
 * work in per-event offsets.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Neighbour point shown by the tool 2 preview; each preview pass sets it, falling back to
        /// the view centre (iCenterX, iCenterY) when the search finds no filled slot.
        /// </summary>
        public PointF pNext;
        /// <summary>
        /// Slot index of pNext in the selected field array, or -1 when pNext is the centre
        /// fallback.
        /// </summary>
        public int iNext;
        /// <summary>
        /// Last cursor position seen by the tool 2 preview, stored just before the redraw is
        /// requested.
        /// </summary>
        PointF pNow;

        private void picMain_MouseMove(object sender, MouseEventArgs e)
        {
            PointF pTmp = ScreenToPhysics(e.Location);
            // Integer pixel distance from the view centre, kept in a field; the next line computes
            // the same distance again and scales it by dScale / 100 for the R value shown.
            iRadiusTmp = (int)Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2));
            double dDist = Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2)) * dScale / 100;
            double dAngle = getAngel(e.X, e.Y);

            //显示鼠标坐标到状态条
            tsslStatus.Text = "x:" + pTmp.X.ToString() + "mm,y:" + pTmp.Y.ToString() + "mm,R:" +
                Math.Round(dDist, 2).ToString() + "mm,θ:" + Math.Round(dAngle, 2).ToString("F2");

            //如果选中区域到边线或是点到边线只允许移动到指定范围内
            if (e.Button == MouseButtons.Left && iToolType == 0)
            {
                // bMovePoint chooses between dragging the current selection and drawing a
                // selection box. In the drag branch every offset is measured from pMoveStart,
                // which is moved to the cursor at the end so the next event sees only the new
                // motion.
                if (bMovePoint)
                {
                    if (alSelected.Count > 0)
                    {
                        // Clearing bFirstMove makes findTwoBoundsNumber run once per drag until
                        // the flag is set again; iRight and iLeft are read as exclusive slot
                        // bounds only after that call.
                        if (bFirstMove)
                        {
                            bFirstMove = false;
                            findTwoBoundsNumber();
                        }
                        // A cursor in the gap between dEndAngle and 360 - dStartAngle ends the
                        // event at once: no point or handrail moves, pMoveStart keeps its old
                        // value and no redraw is requested. With dStartAngle 45 and dEndAngle 225,
                        // any angle strictly between 225 and 315 is rejected.
                        if (dAngle > Program.dEndAngle && dAngle < (360 - Program.dStartAngle)) return;
                        Selectedpoint sp;
                        // Slot of the cursor in the field arrays; a slot is accepted only if it is
                        // strictly greater than iRight and strictly less than iLeft.
                        int iId = getAngleID(dAngle);
                        // Same scaled radius as dDist, compared below with each zone's distance
                        // limit.
                        double d = Math.Sqrt(Math.Pow(e.X - iCenterX, 2) + Math.Pow(e.Y - iCenterY, 2)) * dScale / 100;
                        // Pixel offset since the last handled event, added to every other selected
                        // point.
                        float dX = e.X - pMoveStart.X;
                        float dY = e.Y - pMoveStart.Y;
                        int iNewId = 0, iOldId = 0;
                        if (iFieldSelected == 0) //Protect Field
                        {
                            // The grabbed point follows the cursor only inside the zone 1 distance
                            // and the open slot range. Its old slot is cleared before the new one
                            // is written, so when the slot does not change the point is rewritten
                            // rather than lost.
                            if (d <= Program.dLaserZone1Distance && iId > iRight && iId < iLeft)
                            {
                                pCurrentSelectPoint = getPoint(dAngle, e.X, e.Y);
                                pProtectField[iCurrentSelectPointId] = PointF.Empty;
                                pProtectField[iId] = pCurrentSelectPoint;

                                // Each selection entry is updated in place. The grabbed entry
                                // takes the snapped point and its slot; the others move by the raw
                                // offset only if the moved position stays within the zone distance
                                // and falls in a slot inside the open range, and otherwise keep
                                // their old point and slot.
                                for (int i = 0; i < alSelected.Count; i++)
                                {
                                    sp = (Selectedpoint)alSelected[i];
                                    if (sp.id == iCurrentSelectPointId)
                                    {
                                        sp.p = pCurrentSelectPoint;
                                        sp.id = iId;
                                        alSelected[i] = sp;
                                        continue;
                                    }

                                    // The distance test uses the position after the offset, with
                                    // the same pixel-to-length scale as d.
                                    if (Math.Sqrt(Math.Pow(sp.p.X + dX - iCenterX, 2) + Math.Pow(sp.p.Y + dY - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                    {
                                        iNewId = getAngleID(getAngel(sp.p.X + dX, sp.p.Y + dY));
                                        if (iNewId <= iRight || iNewId >= iLeft) continue;
                                        iOldId = sp.id;
                                        // Same order rule as above: clear the old index, then
                                        // write the new one, so a point whose index is unchanged
                                        // is kept. The old index is cleared only while it still
                                        // holds this point.
                                        if (pProtectField[iOldId] == sp.p) pProtectField[iOldId] = PointF.Empty;
                                        sp.p.X += dX;
                                        sp.p.Y += dY;
                                        sp.id = iNewId;
                                        pProtectField[iNewId] = sp.p;
                                        alSelected[i] = sp;
                                    }
                                }
                                // Later events find the grabbed entry under its new slot.
                                iCurrentSelectPointId = iId;
                            }
                            else
                            {
                                // With the cursor outside the limits, the grabbed point stays put,
                                // but the rest of the selection still follows the offset under the
                                // same rules.
                                for (int i = 0; i < alSelected.Count; i++)
                                {
                                    sp = (Selectedpoint)alSelected[i];
                                    if (sp.id == iCurrentSelectPointId) continue;
                                    if (Math.Sqrt(Math.Pow(sp.p.X + dX - iCenterX, 2) + Math.Pow(sp.p.Y + dY - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone1Distance)
                                    {
                                        iNewId = getAngleID(getAngel(sp.p.X + dX, sp.p.Y + dY));
                                        if (iNewId <= iRight || iNewId >= iLeft) continue;
                                        iOldId = sp.id;
                                        if (pProtectField[iOldId] == sp.p) pProtectField[iOldId] = PointF.Empty;
                                        sp.p.X += dX;
                                        sp.p.Y += dY;
                                        sp.id = iNewId;
                                        pProtectField[iNewId] = sp.p;
                                        alSelected[i] = sp;
                                    }
                                }
                            }
                        }
                        else if (iFieldSelected == 1) //Alarm Field
                        {
                            //工作模式等于2时才可以编辑
                            if (ps.WorkMode == WORKMODE._ALONG_LINE)
                            {
                                // Same rules as the protect field, with the zone 2 distance and
                                // pAlarmField; nothing in this field moves unless the work mode is
                                // _ALONG_LINE.
                                if (d <= Program.dLaserZone2Distance && iId > iRight && iId < iLeft)
                                {
                                    pCurrentSelectPoint = getPoint(dAngle, e.X, e.Y);
                                    pAlarmField[iCurrentSelectPointId] = PointF.Empty;
                                    pAlarmField[iId] = pCurrentSelectPoint;

                                    for (int i = 0; i < alSelected.Count; i++)
                                    {
                                        sp = (Selectedpoint)alSelected[i];
                                        if (sp.id == iCurrentSelectPointId)
                                        {
                                            sp.p = pCurrentSelectPoint;
                                            sp.id = iId;
                                            alSelected[i] = sp;
                                            continue;
                                        }
                                        if (Math.Sqrt(Math.Pow(sp.p.X + dX - iCenterX, 2) + Math.Pow(sp.p.Y + dY - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone2Distance)
                                        {
                                            iNewId = getAngleID(getAngel(sp.p.X + dX, sp.p.Y + dY));
                                            if (iNewId <= iRight || iNewId >= iLeft) continue;
                                            iOldId = sp.id;
                                            if (pAlarmField[iOldId] == sp.p) pAlarmField[iOldId] = PointF.Empty;
                                            sp.p.X += dX;
                                            sp.p.Y += dY;
                                            sp.id = iNewId;
                                            pAlarmField[iNewId] = sp.p;
                                            alSelected[i] = sp;
                                        }
                                    }
                                    iCurrentSelectPointId = iId;
                                }
                                else
                                {
                                    for (int i = 0; i < alSelected.Count; i++)
                                    {
                                        sp = (Selectedpoint)alSelected[i];
                                        if (sp.id == iCurrentSelectPointId) continue;
                                        if (Math.Sqrt(Math.Pow(sp.p.X + dX - iCenterX, 2) + Math.Pow(sp.p.Y + dY - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone2Distance)
                                        {
                                            iNewId = getAngleID(getAngel(sp.p.X + dX, sp.p.Y + dY));
                                            if (iNewId <= iRight || iNewId >= iLeft) continue;
                                            iOldId = sp.id;
                                            if (pAlarmField[iOldId] == sp.p) pAlarmField[iOldId] = PointF.Empty;
                                            sp.p.X += dX;
                                            sp.p.Y += dY;
                                            sp.id = iNewId;
                                            pAlarmField[iNewId] = sp.p;
                                            alSelected[i] = sp;
                                        }
                                    }
                                }
                            }
                        }
                        else if (iFieldSelected == 2) //Protect Zone 3
                        {
                            // Same rules again, with the zone 3 distance and pProtectZone3.
                            if (d <= Program.dLaserZone3Distance && iId > iRight && iId < iLeft)
                            {
                                pCurrentSelectPoint = getPoint(dAngle, e.X, e.Y);
                                pProtectZone3[iCurrentSelectPointId] = PointF.Empty;
                                pProtectZone3[iId] = pCurrentSelectPoint;

                                for (int i = 0; i < alSelected.Count; i++)
                                {
                                    sp = (Selectedpoint)alSelected[i];
                                    if (sp.id == iCurrentSelectPointId)
                                    {
                                        sp.p = pCurrentSelectPoint;
                                        sp.id = iId;
                                        alSelected[i] = sp;
                                        continue;
                                    }

                                    if (Math.Sqrt(Math.Pow(sp.p.X + dX - iCenterX, 2) + Math.Pow(sp.p.Y + dY - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone3Distance)
                                    {
                                        iNewId = getAngleID(getAngel(sp.p.X + dX, sp.p.Y + dY));
                                        if (iNewId <= iRight || iNewId >= iLeft) continue;
                                        iOldId = sp.id;
                                        if (pProtectZone3[iOldId] == sp.p) pProtectZone3[iOldId] = PointF.Empty;
                                        sp.p.X += dX;
                                        sp.p.Y += dY;
                                        sp.id = iNewId;
                                        pProtectZone3[iNewId] = sp.p;
                                        alSelected[i] = sp;
                                    }
                                }
                                iCurrentSelectPointId = iId;
                            }
                            else
                            {
                                for (int i = 0; i < alSelected.Count; i++)
                                {
                                    sp = (Selectedpoint)alSelected[i];
                                    if (sp.id == iCurrentSelectPointId) continue;
                                    if (Math.Sqrt(Math.Pow(sp.p.X + dX - iCenterX, 2) + Math.Pow(sp.p.Y + dY - iCenterY, 2)) * dScale / 100 <= Program.dLaserZone3Distance)
                                    {
                                        iOldId = sp.id;
                                        iNewId = getAngleID(getAngel(sp.p.X + dX, sp.p.Y + dY));
                                        if (iNewId <= iRight || iNewId >= iLeft) continue;
                                        if (pProtectZone3[iOldId] == sp.p) pProtectZone3[iOldId] = PointF.Empty;
                                        sp.p.X += dX;
                                        sp.p.Y += dY;
                                        sp.id = iNewId;
                                        pProtectZone3[iNewId] = sp.p;
                                        alSelected[i] = sp;
                                    }
                                }
                            }
                        }
                    }

                    //对HandRails进行移动操作
                    if (SelectedHandRailsCount > 0)
                    {
                        // Handrails are moved in physical units. Both the previous and the current
                        // cursor positions go through ScreenToPhysics, and their difference is
                        // added to each selected handrail.
                        PointF p5 = ScreenToPhysics(pMoveStart);
                        PointF p6 = ScreenToPhysics(e.Location);
                        double dX2 = p6.X - p5.X;
                        double dY2 = p6.Y - p5.Y;
                        HandRail handrail;
                        HandRailComparer comparer = new HandRailComparer();
                        int iAngleIndex = 0;
                        double dAngle2;

                        for (int i = 0; i < ps.HandRails.Count; i++)
                        {
                            if (ps.HandRails[i].Selected)
                            {
                                handrail = ps.HandRails[i];
                                handrail.X += dX2;
                                handrail.Y += dY2;
                                // The polar radius and angle are recomputed from the moved
                                // position; the angle, in degrees, is then snapped to a slot.
                                handrail.PolarDistance = Math.Sqrt(handrail.X * handrail.X + handrail.Y * handrail.Y);
                                dAngle2 = Math.Atan2(handrail.Y, handrail.X) * 180 / Math.PI;
                                // The slot rounds half up: the cast truncates, and a remainder
                                // over half a resolution step adds one. With dStartAngle 45,
                                // dAngleResolution 0.5 and an angle of 10.3, (10.3 + 45) / 0.5 =
                                // 110.6 truncates to 110. The remainder 0.3 exceeds 0.25, so the
                                // slot becomes 111 and the stored angle becomes 111 * 0.5 - 45 =
                                // 10.5.
                                iAngleIndex = (int)((dAngle2 + Program.dStartAngle) / Program.dAngleResolution);
                                if (dAngle2 + Program.dStartAngle - iAngleIndex * Program.dAngleResolution > Program.dAngleResolution / 2) iAngleIndex++;
                                dAngle2 = iAngleIndex * Program.dAngleResolution - Program.dStartAngle;
                                handrail.OrderIndex = iAngleIndex;
                                handrail.Angle = dAngle2;
                                // The changed handrail is written back into the list at the same
                                // index.
                                ps.HandRails[i] = handrail;
                            }
                        }
                        // Sorting waits until every selected handrail has moved, because
                        // reordering the list inside the loop would shift entries while i is still
                        // walking it.
                        ps.HandRails.Sort(comparer);
                    }
                    // Anchor for the next event's offsets, used by both the point drag and the
                    // handrail drag.
                    pMoveStart.X = e.X;
                    pMoveStart.Y = e.Y;
                }
                else
                {
                    // Rubber-band selection: width and height are absolute values, and the origin
                    // moves to the cursor when dragging left or up, and back to the anchor
                    // otherwise. Copy stays disabled while a new box is drawn.
                    recSelected.Width = Math.Abs(e.X - pSelRectLeft.X);
                    recSelected.Height = Math.Abs(e.Y - pSelRectLeft.Y);
                    recSelected.X = Math.Min(e.X, pSelRectLeft.X);
                    recSelected.Y = Math.Min(e.Y, pSelRectLeft.Y);
                    tsbCopy.Enabled = false;
                }
                picMain.Invalidate();
            }
            // With no button pressed, tool 2 previews where a segment from the cursor would join.
            // Once a start point exists, it searches the selected field for the nearest filled
            // slot beyond the cursor's slot, going away from iNoStart.
            if (iToolType == 2 && e.Button == MouseButtons.None)
            {
                //显示下一个点
                if (pStart != PointF.Empty)
                {
                    // The angle is stored in the dAngel field, not in a local.
                    dAngel = getAngel(e.X, e.Y);
                    int iNoEnd = getAngleID(dAngel);
                    // Slots past the last index are folded back. Up to (270 + dStartAngle) /
                    // dAngleResolution they clamp to the last slot, and beyond that they wrap to
                    // slot 0. With dStartAngle 45, dAngleResolution 0.5 and iPointCount 541, slot
                    // 560 becomes 540 and slot 650 becomes 0.
                    if (iNoEnd >= Program.iPointCount && iNoEnd <= (270 + Program.dStartAngle) / Program.dAngleResolution) iNoEnd = Program.iPointCount - 1;
                    if (iNoEnd > (270 + Program.dStartAngle) / Program.dAngleResolution) iNoEnd = 0;
                    if (iNoEnd > iNoStart)
                    {
                        int i;
                        if (iFieldSelected == 0)
                        {
                            // The forward search starts one slot past the cursor; the first filled
                            // slot wins.
                            for (i = iNoEnd + 1; i < Program.iPointCount; i++)
                            {
                                if (!pProtectField[i].IsEmpty)
                                {
                                    pNext = pProtectField[i];
                                    iNext = i;
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            for (i = iNoEnd + 1; i < Program.iPointCount; i++)
                            {
                                if (!pAlarmField[i].IsEmpty)
                                {
                                    pNext = pAlarmField[i];
                                    iNext = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Any iFieldSelected other than 0 or 1 searches pProtectZone3.
                            for (i = iNoEnd + 1; i < Program.iPointCount; i++)
                            {
                                if (!pProtectZone3[i].IsEmpty)
                                {
                                    pNext = pProtectZone3[i];
                                    iNext = i;
                                    break;
                                }
                            }
                        }
                        // The loop ran to the end without a break, which also happens when the
                        // cursor is already on the last slot; pNext then falls back to the centre
                        // and iNext to -1.
                        if (i == Program.iPointCount)
                        {
                            pNext = new PointF(iCenterX, iCenterY);
                            iNext = -1;
                        }
                    }
                    else
                    {
                        int i;
                        if (iFieldSelected == 0)
                        {
                            // The backward search goes from one slot below the cursor down to slot
                            // 0.
                            for (i = iNoEnd - 1; ; i--)
                            {
                                if (i < 0) break;
                                if (!pProtectField[i].IsEmpty)
                                {
                                    pNext = pProtectField[i];
                                    iNext = i;
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            for (i = iNoEnd - 1; ; i--)
                            {
                                if (i < 0) break;
                                if (!pAlarmField[i].IsEmpty)
                                {
                                    pNext = pAlarmField[i];
                                    iNext = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (i = iNoEnd - 1; ; i--)
                            {
                                if (i < 0) break;
                                if (!pProtectZone3[i].IsEmpty)
                                {
                                    pNext = pProtectZone3[i];
                                    iNext = i;
                                    break;
                                }
                            }
                        }
                        // i reaches -1 only when no filled slot was found below the cursor.
                        if (i == -1)
                        {
                            pNext = new PointF(iCenterX, iCenterY);
                            iNext = -1;
                        }
                    }
                    pNow = e.Location;
                    picMain.Invalidate();
                }
            }

            // Tool 3 passes each dragged position to SetPieEnd with the selected field's array.
            // The redraw is requested even when iFieldSelected is outside 0 to 2 and no array is
            // passed.
            if (e.Button == MouseButtons.Left && iToolType == 3)
            {
                if (iFieldSelected == 0)
                {
                    SetPieEnd(e.Location, pProtectField);
                }
                else
                    if (iFieldSelected == 1)
                    {
                        SetPieEnd(e.Location, pAlarmField);
                    }
                    else if (iFieldSelected == 2)
                    {
                        SetPieEnd(e.Location, pProtectZone3);
                    }
                picMain.Invalidate();
            }
            
            //如果是鼠标按下并且选中了自由按钮
            if (e.Button == MouseButtons.Left && iToolType == 1)
            {
                double dAngelMove = getAngel(e.X, e.Y);
                // getPoint turns the cursor into a field point. An empty result ends the stroke by
                // clearing both pStart and pEnd, with no redraw.
                PointF p = getPoint(dAngelMove, e.X, e.Y);
                if (p.IsEmpty)
                {
                    pStart = PointF.Empty;
                    pEnd = PointF.Empty;
                    return;
                }
                // The first point of a stroke is written straight into its angle slot, and the
                // event ends without InsertFreehandPoint or a redraw.
                if (pStart.IsEmpty)
                {
                    pStart = p;
                    int i;
                    i = getAngleID(dAngelMove);
                    if (iFieldSelected == 0)
                        pProtectField[i] = pStart;
                    else
                        if (iFieldSelected == 1)
                            pAlarmField[i] = pStart;
                        else
                            if (iFieldSelected == 2)
                            {
                                pProtectZone3[i] = pStart;
                            }
                    return;
                }
                // After that, pStart and pEnd track the last two points. The first later event
                // only sets pEnd; each one after it moves pEnd into pStart before taking the new
                // point.
                if (pEnd.IsEmpty)
                {
                    pEnd = p;
                }
                else
                {
                    pStart = pEnd;
                    pEnd = p;
                }
                // Only the newest point is passed to InsertFreehandPoint, together with the
                // selected field's array.
                if (iFieldSelected == 0)
                {
                    InsertFreehandPoint(pEnd, pProtectField);
                }
                else
                    if (iFieldSelected == 1)
                    {
                        InsertFreehandPoint(pEnd, pAlarmField);
                    }
                    else if (iFieldSelected == 2)
                    {
                        InsertFreehandPoint(pEnd, pProtectZone3);
                    }
                picMain.Invalidate();
            }
            //如果按下鼠标并且是手形工具
            if (e.Button == MouseButtons.Left && iToolType == 5)
            {
                // The first event of a pan only records the anchor in pMoveStart; later events
                // move the view by the pixel offset from it.
                if (pMoveStart != PointF.Empty)
                {
                    // Each of the four checks below converts a distance between the moved centre
                    // and a view edge into real units with iGridWidthReal / iGridWidth, and
                    // rejects the move if it exceeds 150000. A rejected move returns before
                    // pMoveStart is updated, so the next event measures from the older anchor.
                    // With iGridWidth 50 and iGridWidthReal 1000, each pixel counts as 20 units,
                    // so the limit is 7500 pixels.
                    float dX = e.X - pMoveStart.X;
                    float dY = e.Y - pMoveStart.Y;
                    //x正方向
                    if((iCenterX + dX) * ps.iGridWidthReal / ps.iGridWidth > 150000) return;
                    //x负方向
                    if ((-iCenterX - dX + picMain.Width) * ps.iGridWidthReal / ps.iGridWidth > 150000) return;
                    //y方向
                    if ((-iCenterY - dY + picMain.Height) * ps.iGridWidthReal / ps.iGridWidth > 150000) return;
                    if ((iCenterY + dY) * ps.iGridWidthReal / ps.iGridWidth > 150000) return;
                    
                    // The centre, the anchor and every stored point move by the same offset, so
                    // the drawn fields keep their place relative to the centre.
                    iCenterX += dX;
                    iCenterY += dY;
                    pMoveStart.X = e.X;
                    pMoveStart.Y = e.Y;

                    Selectedpoint sp;
                    // Slots equal to PointF.Empty are skipped so empty slots stay empty; a stored
                    // point at exactly (0, 0) counts as empty and is not moved. The loop reads
                    // iPointCount slots from each of the three arrays.
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        if (pProtectField[i] != PointF.Empty)
                        {
                            pProtectField[i].X += dX;
                            pProtectField[i].Y += dY;
                        }
                        if (pAlarmField[i] != PointF.Empty)
                        {
                            pAlarmField[i].X += dX;
                            pAlarmField[i].Y += dY;
                        }
                        if (pProtectZone3[i] != PointF.Empty)
                        {
                            pProtectZone3[i].X += dX;
                            pProtectZone3[i].Y += dY;
                        }

                    }
                    // Copied entries are shifted by the same pixel offset as the field points.
                    if (alCopied.Count > 0)
                    {
                        for (int i = 0; i < alCopied.Count; i++)
                        {
                            sp = (Selectedpoint)alCopied[i];
                            sp.p.X += dX;
                            sp.p.Y += dY;
                            alCopied[i] = sp;
                        }
                    }
                    picMain.Invalidate();
                }
                else
                {
                    pMoveStart.X = e.X;
                    pMoveStart.Y = e.Y;
                }
            }
            //鼠标按下并且选择工具为框选保护区
            if (e.Button == MouseButtons.Left && iToolType == 7)
            {
                // Builds the same normalised rectangle as the rubber-band selection, measured from
                // pSelRectLeft but kept in SelectedProtectZoneRect.
                SelectedProtectZoneRect.Width = Math.Abs(e.X - pSelRectLeft.X);
                SelectedProtectZoneRect.Height = Math.Abs(e.Y - pSelRectLeft.Y);
                SelectedProtectZoneRect.X = Math.Min(e.X, pSelRectLeft.X);
                SelectedProtectZoneRect.Y = Math.Min(e.Y, pSelRectLeft.Y);
                picMain.Invalidate();
            }
        }

        private void picMain_Click(object sender, EventArgs e)
        {
            picMain.Focus();
        }
    }
}
