/*
 * Edits three angle-indexed outline arrays (pProtectField, pAlarmField, pProtectZone3;
 * iFieldSelected picks which one) with the mouse on picMain, and draws scan data and intersects
 * lines. The mouse-down and mouse-up handlers switch on iToolType: 0 selects or moves points, 1
 * sets single points, 2 builds a straight segment over two clicks, and 3 builds an arc from a
 * press and a release. getAngel, getAngleID and getPoint turn a screen position into a snapped
 * angle, an array index and a point clamped to range. The fields pStart, pEnd, iNoStart, iNoEnd,
 * pPieStart and pPieEnd carry a gesture from one call to the next. A finished edit usually ends
 * with SerializeNow, saveRedoOrUndoStep and bSaved = false, which are skipped when
 * iCurrentFieldSet is -1.
 */
using RALTAVEL.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class frmMainM : Form
    {
        /// <summary>
        /// Begins a gesture for the current tool. For tools 2 and 3 it does only the first half of
        /// the gesture; the second half runs on a later click (tool 2) or in picMain_MouseUp (tool
        /// 3).
        /// </summary>
        private void picMain_MouseDown(object sender, MouseEventArgs e)
        {
            switch (iToolType)
            {
                case 0:
                    {
                        // A press inside the current selection keeps alSelected unchanged and
                        // starts a move from here, so dragging a group of points doesn't drop the
                        // group.
                        if (IsInSelectedPoints(e.Location))
                        {
                            bMovePoint = true;
                            pMoveStart = e.Location;
                        }
                        else
                        {
                            bMovePoint = false;
                            pMoveStart = PointF.Empty;
                            // Any other press starts over: the old selection is cleared and the
                            // press becomes one corner of a rubber-band rectangle, which
                            // picMain_MouseUp finishes from pSelRectLeft.
                            alSelected.Clear();
                            recSelected = default(RectangleF);
                            recSelected.X = e.Location.X;
                            recSelected.Y = e.Location.Y;
                            pSelRectLeft = e.Location;
                            // Hit-tests the active array with a box of ±3 pixels around each
                            // point. Only the lowest-index hit is taken because of the break, so a
                            // click between two close points picks the earlier index.
                            if (iFieldSelected == 0)
                            {
                                for (int i = 0; i < Program.iPointCount; i++)
                                {
                                    if (e.X <= pProtectField[i].X + 3f &&
                                        e.X >= pProtectField[i].X - 3f && e.Y <= pProtectField[i].Y + 3f &&
                                        e.Y >= pProtectField[i].Y - 3f)
                                    {
                                        Selectedpoint sp = default(Selectedpoint);
                                        sp.id = i;
                                        sp.p = pProtectField[i];
                                        pCurrentSelectPoint = sp.p;
                                        iCurrentSelectPointId = sp.id;
                                        alSelected.Add(sp);
                                        break;
                                    }
                                }
                            }
                            else if (iFieldSelected == 1)
                            {
                                for (int j = 0; j < Program.iPointCount; j++)
                                {
                                    if (e.X <= pAlarmField[j].X + 3f &&
                                        e.X >= pAlarmField[j].X - 3f &&
                                        e.Y <= pAlarmField[j].Y + 3f &&
                                        e.Y >= pAlarmField[j].Y - 3f)
                                    {
                                        Selectedpoint sp = default(Selectedpoint);
                                        sp.id = j;
                                        sp.p = pAlarmField[j];
                                        pCurrentSelectPoint = sp.p;
                                        iCurrentSelectPointId = sp.id;
                                        alSelected.Add(sp);
                                        break;
                                    }
                                }
                            }
                            else if (iFieldSelected == 2)
                            {
                                for (int k = 0; k < Program.iPointCount; k++)
                                {
                                    if (e.X <= pProtectZone3[k].X + 3f &&
                                        e.X >= pProtectZone3[k].X - 3f &&
                                        e.Y <= pProtectZone3[k].Y + 3f &&
                                        e.Y >= pProtectZone3[k].Y - 3f)
                                    {
                                        Selectedpoint sp = default(Selectedpoint);
                                        sp.id = k;
                                        sp.p = pProtectZone3[k];
                                        pCurrentSelectPoint = sp.p;
                                        iCurrentSelectPointId = sp.id;
                                        alSelected.Add(sp);
                                        break;
                                    }
                                }
                            }
                        }
                        // alSelected is non-empty here either because the first branch kept an
                        // existing selection or because the hit test just added a point. Either
                        // way the press becomes a move rather than a rubber-band drag.
                        if (alSelected.Count > 0)
                        {
                            bMovePoint = true;
                            pMoveStart = e.Location;
                        }
                        InitTools();
                        picMain.Invalidate();
                        break;
                    }
                case 1:
                    {
                        // Tools 1 to 3 react only to the left button; any other button leaves all
                        // state alone.
                        if (e.Button != MouseButtons.Left)
                        {
                            break;
                        }
                        pEnd = PointF.Empty;
                        // The click is snapped to an angle step and projected to a clamped radius.
                        // An empty result means getPoint rejected it (inside the dead radius, or
                        // in an excluded sector for this tool), and then nothing is written.
                        dAngel = getAngel(e.X, e.Y);
                        pStart = getPoint(dAngel, e.X, e.Y);
                        if (!pStart.IsEmpty)
                        {
                            iNoStart = getAngleID(dAngel);
                            // Unlike tool 0, which needs iFieldSelected to be exactly 2, here
                            // every value other than 0 or 1 writes into pProtectZone3.
                            if (iFieldSelected == 0)
                            {
                                pProtectField[iNoStart] = pStart;
                            }
                            else if (iFieldSelected == 1)
                            {
                                pAlarmField[iNoStart] = pStart;
                            }
                            else
                            {
                                pProtectZone3[iNoStart] = pStart;
                            }
                        }
                        picMain.Invalidate();
                        break;
                    }
                case 2:
                    {
                        if (e.Button != MouseButtons.Left)
                        {
                            break;
                        }
                        if (iFieldSelected == 0)
                        {
                            // InsertLine keeps its own state between calls: the first click stores
                            // a start point and the second closes the segment.
                            InsertLine(e.X, e.Y, pProtectField);
                        }
                        else if (iFieldSelected == 1)
                        {
                            InsertLine(e.X, e.Y, pAlarmField);
                        }
                        else
                        {
                            InsertLine(e.X, e.Y, pProtectZone3);
                        }
                        break;
                    }
                case 3:
                    {
                        if (e.Button != MouseButtons.Left)
                        {
                            break;
                        }
                        if (iFieldSelected == 0)
                        {
                            // Only the arc's start ray is set here. picMain_MouseUp calls
                            // SetPieEnd and InsertPie, which need this pPieStart to be non-empty.
                            SetPieStart(e.Location, pProtectField);
                        }
                        else if (iFieldSelected == 1)
                        {
                            SetPieStart(e.Location, pAlarmField);
                        }
                        else
                        {
                            SetPieStart(e.Location, pProtectZone3);
                        }
                        picMain.Invalidate();
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws one scan. In mode 0 each point is a 4×4 square coloured by cls indexed with its
        /// Intensity1 value; in any other mode the points form one cyan closed polygon. Any
        /// exception is shown in a message box rather than thrown.
        /// </summary>
        private void DrawScanData(PointF[] pts, Graphics g)
        {
            try
            {
                // Mode 0 reads the ptsScan field, not the pts argument, and skips points whose
                // screen position comes back empty, so gaps are simply left out.
                if (iScanDrawMode == 0)
                {
                    for (int i = 0; i < Program.iPointCountM; i++)
                    {
                        PointF p = PhysicsToScreen(ptsScan[i]);
                        if (p.IsEmpty)
                        {
                            continue;
                        }
                        RectangleF rec = new RectangleF(p.X - 2f, p.Y - 2f, 4f, 4f);
                        SolidBrush sb = new SolidBrush(cls[Intensity1[i]]);
                        g.FillRectangle(sb, rec);
                    }
                    return;
                }
                // The polygon needs a vertex for every index, so an unmappable point is replaced
                // by the centre (iCenterX, iCenterY). The outline then dips to the origin there
                // instead of jumping to the next valid point. ptsScanScreen is also filled as a
                // side effect.
                PointF[] pPolygon = new PointF[Program.iPointCountM];
                for (int j = 0; j < Program.iPointCountM; j++)
                {
                    ptsScanScreen[j] = PhysicsToScreen(pts[j]);
                    if (ptsScanScreen[j].IsEmpty)
                    {
                        pPolygon[j] = new PointF(iCenterX, iCenterY);
                    }
                    else
                    {
                        pPolygon[j] = ptsScanScreen[j];
                    }
                }
                g.DrawPolygon(Pens.Cyan, pPolygon);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rounds an angle in degrees to the nearest index of dAngleResolutionM. Example at 0.5:
        /// 10.3 / 0.5 = 20.6 truncates to 20; the remainder 0.3 is above 0.25, so the result is 21.
        /// A remainder of exactly half rounds down.
        /// </summary>
        private int getAngleID(double dAngle)
        {
            int iAngleID = 0;
            iAngleID = (int)(dAngle / Program.dAngleResolutionM);
            if (dAngle - iAngleID * Program.dAngleResolutionM > Program.dAngleResolutionM / 2.0)
            {
                iAngleID++;
            }
            // An index of a full turn or more wraps to 0, so at 0.5 an angle of 359.9 gives 720
            // and returns 0.
            if (iAngleID >= (int)(360.0 / Program.dAngleResolutionM))
            {
                iAngleID = 0;
            }
            return iAngleID;
        }

        /// <summary>
        /// Converts a screen position to an angle around (iCenterX, iCenterY), snapped to a
        /// multiple of dAngleResolutionM and kept in [0, 360).
        /// </summary>
        private double getAngel(float x, float y)
        {
            try
            {
                double dAngle = 0.0;
                // Screen Y grows downward, so case 0 negates dy to get counter-clockwise angles: a
                // point straight above the centre gives 90 and (cx+10, cy+10) gives atan2(-10, 10)
                // = -45, which becomes 315. The other cases rotate the frame to match the
                // projections in getPoint. Any other iRotateAngle leaves the angle at 0.
                switch (iRotateAngle)
                {
                    case 0:
                        dAngle = 180.0 * Math.Atan2(iCenterY - y, x - iCenterX) / Math.PI;
                        break;
                    case 180:
                        dAngle = 180.0 * Math.Atan2(-iCenterY + y, -x + iCenterX) / Math.PI;
                        break;
                    case -90:
                        dAngle = 180.0 * Math.Atan2(iCenterX - x, iCenterY - y) / Math.PI;
                        break;
                    case 90:
                        dAngle = 180.0 * Math.Atan2(-iCenterX + x, -iCenterY + y) / Math.PI;
                        break;
                }
                if (dAngle < 0.0)
                {
                    dAngle += 360.0;
                }
                // Rounds the same way getAngleID does, then turns the index back into degrees. An
                // angle that rounds up to 360 is stored as 0, so callers never see 360.
                int iAngleID = (int)(dAngle / Program.dAngleResolutionM);
                if (dAngle - iAngleID * Program.dAngleResolutionM > Program.dAngleResolutionM / 2.0)
                {
                    iAngleID++;
                }
                dAngle = iAngleID * Program.dAngleResolutionM;
                if (dAngle == 360.0)
                {
                    dAngle = 0.0;
                }
                return dAngle;
            }
            catch (Exception)
            {
                MessageBox.Show("角度计算错误！");
                return 0.0;
            }
        }

        /// <summary>
        /// Projects a screen point onto the ray at the given snapped angle. The radius is the
        /// click's distance from the centre, capped by the zone limit and rejected inside the dead
        /// radius. PointF.Empty means the click was rejected.
        /// </summary>
        private PointF getPoint(double angel, float x, float y)
        {
            try
            {
                PointF pRes = PointF.Empty;
                // dDistance is in pixels. Multiplying by dScale / 100 converts it to the units of
                // the zone limits, and limit × 100 / dScale converts a limit back. Example: with
                // dScale 50 and a limit of 4000, the radius is capped at 8000 pixels.
                double dDistance = Math.Sqrt(Math.Pow(x - iCenterX, 2.0) + Math.Pow(y - iCenterY, 2.0));
                // Head-tail mode, and every mode other than along-line, caps every field at zone
                // 1. Along-line mode caps each field at its own zone distance, chosen by
                // iFieldSelected.
                if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                {
                    if (dDistance * dScale / 100.0 > Program.dLaserZone1Distance)
                    {
                        dDistance = Program.dLaserZone1Distance * 100.0 / dScale;
                    }
                }
                else if (ps.WorkMode == WORKMODE._ALONG_LINE)
                {
                    if (iFieldSelected == 0)
                    {
                        if (dDistance * dScale / 100.0 > Program.dLaserZone1Distance)
                        {
                            dDistance = Program.dLaserZone1Distance * 100.0 / dScale;
                        }
                    }
                    else if (iFieldSelected == 1)
                    {
                        if (dDistance * dScale / 100.0 > Program.dLaserZone2Distance)
                        {
                            dDistance = Program.dLaserZone2Distance * 100.0 / dScale;
                        }
                    }
                    else if (iFieldSelected == 2 && dDistance * dScale / 100.0 > Program.dLaserZone3Distance)
                    {
                        dDistance = Program.dLaserZone3Distance * 100.0 / dScale;
                    }
                }
                else if (dDistance * dScale / 100.0 > Program.dLaserZone1Distance)
                {
                    dDistance = Program.dLaserZone1Distance * 100.0 / dScale;
                }
                // Checked after the cap, so a click inside ps.dRadiusDead is rejected whatever the
                // zone limit.
                double dR = ps.dRadiusDead * 100.0 / dScale;
                if (dDistance < dR)
                {
                    return PointF.Empty;
                }
                // The band from 275 up to 360 - dStartAngle lies past the start edge of the scan.
                // Tool 1 rejects a click there; tools 0, 2 and 3 pull it onto the start edge at
                // angle -dStartAngle, keeping its radius. Other tool values leave pRes empty.
                if (angel >= 275.0 && angel < 360.0 - Program.dStartAngle)
                {
                    if (iToolType == 1)
                    {
                        pRes = PointF.Empty;
                    }
                    else if (iToolType == 2 || iToolType == 3 || iToolType == 0)
                    {
                        switch (iRotateAngle)
                        {
                            case 0:
                                pRes.X = (float)(dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180.0)) + iCenterX;
                                pRes.Y = iCenterY - (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180.0));
                                break;
                            case 180:
                                pRes.X = (float)(-dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180.0)) + iCenterX;
                                pRes.Y = iCenterY + (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180.0));
                                break;
                            case -90:
                                pRes.X = iCenterX - (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180.0));
                                pRes.Y = iCenterY - (float)(dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180.0));
                                break;
                            case 90:
                                pRes.X = iCenterX + (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180.0));
                                pRes.Y = iCenterY + (float)(dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180.0));
                                break;
                        }
                    }
                }
                else if (angel > Program.dEndAngle && angel < 275.0)
                {
                    if (iToolType == 1)
                    {
                        pRes = PointF.Empty;
                    }
                    else if (iToolType == 0 || iToolType == 2 || iToolType == 3)
                    {
                        switch (iRotateAngle)
                        {
                            case 0:
                                pRes.X = (float)(dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180.0)) + iCenterX;
                                pRes.Y = iCenterY - (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180.0));
                                break;
                            case 180:
                                pRes.X = (float)(-dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180.0)) + iCenterX;
                                pRes.Y = iCenterY + (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180.0));
                                break;
                            case -90:
                                pRes.X = iCenterX - (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180.0));
                                pRes.Y = iCenterY - (float)(dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180.0));
                                break;
                            case 90:
                                pRes.X = iCenterX + (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180.0));
                                pRes.Y = iCenterY + (float)(dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180.0));
                                break;
                        }
                    }
                }
                else
                {
                    // Inside the scan range the point is placed on the snapped ray, not at the raw
                    // click. Callers that want an index must re-read the angle of this point, as
                    // InsertLine does.
                    switch (iRotateAngle)
                    {
                        case 0:
                            pRes.X = (float)(dDistance * Math.Cos(angel * Math.PI / 180.0)) + iCenterX;
                            pRes.Y = iCenterY - (float)(dDistance * Math.Sin(angel * Math.PI / 180.0));
                            break;
                        case 180:
                            pRes.X = (float)(-dDistance * Math.Cos(angel * Math.PI / 180.0)) + iCenterX;
                            pRes.Y = iCenterY + (float)(dDistance * Math.Sin(angel * Math.PI / 180.0));
                            break;
                        case -90:
                            pRes.X = iCenterX - (float)(dDistance * Math.Sin(angel * Math.PI / 180.0));
                            pRes.Y = iCenterY - (float)(dDistance * Math.Cos(angel * Math.PI / 180.0));
                            break;
                        case 90:
                            pRes.X = iCenterX + (float)(dDistance * Math.Sin(angel * Math.PI / 180.0));
                            pRes.Y = iCenterY + (float)(dDistance * Math.Cos(angel * Math.PI / 180.0));
                            break;
                    }
                }
                return pRes;
            }
            catch (Exception)
            {
                MessageBox.Show("计算点坐标错误！");
                // Point.Empty converts to an empty PointF, so callers see the failure the same way
                // as a rejection.
                return Point.Empty;
            }
        }

        /// <summary>
        /// Two-click straight-segment tool. The first call records pStart and iNoStart; the second
        /// writes the end point and clears the array entries between the two indices, so only the
        /// endpoints remain set in that span. It then resets the gesture and records an undo step.
        /// </summary>
        private void InsertLine(float x, float y, PointF[] pPoints)
        {
            try
            {
                dAngel = getAngel(x, y);
                PointF point = getPoint(dAngel, x, y);
                if (point.IsEmpty)
                    return;
                // The angle is taken again from the projected point, because getPoint may have
                // moved a click in an excluded band onto the start or end edge. The index then
                // follows that edge, not the raw click.
                dAngel = getAngel(point.X, point.Y);
                int iAngleID = getAngleID(dAngel);
                // Indices past the last array slot are clamped. For example, if iPointCount is 541
                // and (360 - dStartAngle) / dAngleResolution is 630, index 600 becomes 540 (end
                // side) and 650 becomes 0 (start side).
                if (iAngleID >= Program.iPointCount && iAngleID <= (360.0 - Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = Program.iPointCount - 1;
                }
                else if (iAngleID > (360.0 - Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = 0;
                }
                // pStart empty marks the first click of a pair. The whole gesture lives in fields,
                // so a click with another tool in between changes how the next tool-2 click is
                // read.
                if (pStart.IsEmpty)
                {
                    bPointsEdited = true;
                    pStart = point;
                    iNoStart = iAngleID;
                    pPoints[iAngleID] = pStart;
                }
                else
                {
                    pEnd = point;
                    iNoEnd = iAngleID;
                    pPoints[iAngleID] = pEnd;
                    // Entries are cleared only when the endpoints are less than half a turn of
                    // indices apart. The cleared span never wraps through index 0; for start 100
                    // and end 40, entries 41 to 99 are cleared.
                    if (Math.Abs(iNoEnd - iNoStart) < 180.0 / Program.dAngleResolution)
                    {
                        if (iNoStart < iNoEnd)
                        {
                            for (int i = iNoStart + 1; i < iNoEnd; i++)
                            {
                                pPoints[i] = PointF.Empty;
                            }
                        }
                        else
                        {
                            for (int j = iNoEnd + 1; j < iNoStart; j++)
                            {
                                pPoints[j] = Point.Empty;
                            }
                        }
                    }
                    // Clears the gesture fields so the next click starts a new segment. A value of
                    // -1 in iCurrentFieldSet then returns before the edit is serialized or added
                    // to undo history.
                    iNoStart = 0;
                    pNow = PointF.Empty;
                    pNext = PointF.Empty;
                    pStart = PointF.Empty;
                    pEnd = PointF.Empty;
                    iNoEnd = 0;
                    if (iCurrentFieldSet == -1)
                    {
                        return;
                    }
                    bPointsEdited = true;
                    SerializeNow();
                    saveRedoOrUndoStep();
                    bSaved = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("插入直线段数据错误！");
            }
        }

        /// <summary>
        /// First half of the arc tool. The press is snapped to an index with the same clamp as
        /// InsertLine, saved in iNoStart, and turned into pPieStart, a point 1000 pixels out along
        /// that index's ray. pPoints is not read.
        /// </summary>
        private void SetPieStart(Point p, PointF[] pPoints)
        {
            try
            {
                dAngel = getAngel(p.X, p.Y);
                int iAngleID = getAngleID(dAngel);
                if (iAngleID >= Program.iPointCount && iAngleID <= (360.0 - Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = Program.iPointCount - 1;
                }
                else if (iAngleID > (360.0 - Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = 0;
                }
                iNoStart = iAngleID;
                // Index i maps to angle i × dAngleResolution - dStartAngle, so index 0 lies on the
                // start edge at -dStartAngle. InsertPie uses the same mapping when it fills the
                // arc.
                dAngel = iAngleID * Program.dAngleResolution - Program.dStartAngle;
                switch (iRotateAngle)
                {
                    case 0:
                        pPieStart.X = (float)(1000.0 * Math.Cos(dAngel * Math.PI / 180.0)) + iCenterX;
                        pPieStart.Y = iCenterY - (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        break;
                    case 180:
                        pPieStart.X = (float)(-1000.0 * Math.Cos(dAngel * Math.PI / 180.0)) + iCenterX;
                        pPieStart.Y = iCenterY + (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        break;
                    case -90:
                        pPieStart.X = iCenterX - (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        pPieStart.Y = iCenterY - (float)(1000.0 * Math.Cos(dAngel * Math.PI / 180.0));
                        break;
                    case 90:
                        pPieStart.X = iCenterX + (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        pPieStart.Y = iCenterY + (float)(1000.0 * Math.Cos(dAngel * Math.PI / 180.0));
                        break;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("设置扇区起始点错误！");
            }
        }

        /// <summary>
        /// Second half of the arc tool. It sets iNoEnd and pPieEnd like SetPieStart, and returns
        /// the release point's distance from the centre, capped by the zone limit, as the arc
        /// radius in pixels. It returns NaN if an exception is caught.
        /// </summary>
        private double SetPieEnd(Point p, PointF[] pPoints)
        {
            try
            {
                dAngel = getAngel(p.X, p.Y);
                int iAngleID = getAngleID(dAngel);
                // The upper bound here is (270 + dStartAngle) / dAngleResolution, unlike the 360 -
                // dStartAngle used for the start index. Indices past the last slot up to that
                // bound go to the last slot, and higher ones go to 0.
                if (iAngleID >= Program.iPointCount && iAngleID <= (270.0 + Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = Program.iPointCount - 1;
                    dAngel = 180.0 + Program.dStartAngle;
                }
                else if (iAngleID > (270.0 + Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = 0;
                }
                // The cap follows the same mode and field rules as getPoint. iRadiusTmp is updated
                // only when the cap applies. No dead-radius check is made, so a small radius is
                // still returned.
                double dDistance = Math.Sqrt(Math.Pow(p.X - iCenterX, 2.0) + Math.Pow(p.Y - iCenterY, 2.0));
                if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                {
                    if (dDistance * dScale / 100.0 > Program.dLaserZone1Distance)
                    {
                        dDistance = Program.dLaserZone1Distance * 100.0 / dScale;
                        iRadiusTmp = (int)(Program.dLaserZone1Distance * 100.0 / dScale);
                    }
                }
                else if (ps.WorkMode == WORKMODE._ALONG_LINE)
                {
                    if (iFieldSelected == 0)
                    {
                        if (dDistance * dScale / 100.0 > Program.dLaserZone1Distance)
                        {
                            dDistance = Program.dLaserZone1Distance * 100.0 / dScale;
                            iRadiusTmp = (int)(Program.dLaserZone1Distance * 100.0 / dScale);
                        }
                    }
                    else if (iFieldSelected == 1)
                    {
                        if (dDistance * dScale / 100.0 > Program.dLaserZone2Distance)
                        {
                            dDistance = Program.dLaserZone2Distance * 100.0 / dScale;
                            iRadiusTmp = (int)(Program.dLaserZone2Distance * 100.0 / dScale);
                        }
                    }
                    else if (iFieldSelected == 2 && dDistance * dScale / 100.0 > Program.dLaserZone3Distance)
                    {
                        dDistance = Program.dLaserZone3Distance * 100.0 / dScale;
                        iRadiusTmp = (int)(Program.dLaserZone3Distance * 100.0 / dScale);
                    }
                }
                else if (dDistance * dScale / 100.0 > Program.dLaserZone1Distance)
                {
                    dDistance = Program.dLaserZone1Distance * 100.0 / dScale;
                    iRadiusTmp = (int)(Program.dLaserZone1Distance * 100.0 / dScale);
                }
                dAngel = iAngleID * Program.dAngleResolution - Program.dStartAngle;
                switch (iRotateAngle)
                {
                    case 0:
                        pPieEnd.X = (float)(1000.0 * Math.Cos(dAngel * Math.PI / 180.0)) + iCenterX;
                        pPieEnd.Y = iCenterY - (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        break;
                    case 180:
                        pPieEnd.X = (float)(-1000.0 * Math.Cos(dAngel * Math.PI / 180.0)) + iCenterX;
                        pPieEnd.Y = iCenterY + (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        break;
                    case -90:
                        pPieEnd.X = iCenterX - (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        pPieEnd.Y = iCenterY - (float)(1000.0 * Math.Cos(dAngel * Math.PI / 180.0));
                        break;
                    case 90:
                        pPieEnd.X = iCenterX + (float)(1000.0 * Math.Sin(dAngel * Math.PI / 180.0));
                        pPieEnd.Y = iCenterY + (float)(1000.0 * Math.Cos(dAngel * Math.PI / 180.0));
                        break;
                }
                iNoEnd = iAngleID;
                return dDistance;
            }
            catch (Exception)
            {
                MessageBox.Show("设置扇区终止点错误！");
                return double.NaN;
            }
        }

        /// <summary>
        /// Writes an arc of radius r pixels into pPoints, one point per index from iNoStart to
        /// iNoEnd inclusive. Nothing is written unless both pie markers are set and the two indices
        /// differ, so a press and release on the same step is ignored.
        /// </summary>
        private void InsertPie(double r, PointF[] pPoints)
        {
            try
            {
                if (pPieStart.IsEmpty || pPieEnd.IsEmpty || Math.Abs(iNoEnd - iNoStart) < 1.0)
                {
                    return;
                }
                PointF point = default(PointF);
                double angle = 0.0;
                // Forward case: for start 90 and end 270 with 0.5 steps and dStartAngle 45,
                // indices 90 to 270 get angles 0 to 90 degrees.
                if (iNoStart < iNoEnd)
                {
                    for (int i = iNoStart; i <= iNoEnd; i++)
                    {
                        angle = i * Program.dAngleResolution - Program.dStartAngle;
                        switch (iRotateAngle)
                        {
                            case 0:
                                point.X = (float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
                                point.Y = iCenterY - (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                break;
                            case 180:
                                point.X = (float)(r * (-Math.Cos(angle * Math.PI / 180.0))) + iCenterX;
                                point.Y = iCenterY + (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                break;
                            case -90:
                                point.X = iCenterX - (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                point.Y = iCenterY - (float)(r * Math.Cos(angle * Math.PI / 180.0));
                                break;
                            case 90:
                                point.X = iCenterX + (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                point.Y = iCenterY + (float)(r * Math.Cos(angle * Math.PI / 180.0));
                                break;
                        }
                        pPoints[i] = point;
                    }
                }
                else
                {
                    // When the start index is above the end index, the arc wraps around the
                    // array's ends. It fills indices 0 to iNoEnd and then iNoStart to the last
                    // slot, leaving the indices in between unchanged.
                    for (int j = 0; j <= iNoEnd; j++)
                    {
                        angle = j * Program.dAngleResolution - Program.dStartAngle;
                        switch (iRotateAngle)
                        {
                            case 0:
                                point.X = (float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
                                point.Y = iCenterY - (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                break;
                            case 180:
                                point.X = (float)(r * (-Math.Cos(angle * Math.PI / 180.0))) + iCenterX;
                                point.Y = iCenterY + (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                break;
                            case -90:
                                point.X = iCenterX - (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                point.Y = iCenterY - (float)(r * Math.Cos(angle * Math.PI / 180.0));
                                break;
                            case 90:
                                point.X = iCenterX + (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                point.Y = iCenterY + (float)(r * Math.Cos(angle * Math.PI / 180.0));
                                break;
                        }
                        pPoints[j] = point;
                    }
                    for (int k = iNoStart; k < Program.iPointCount; k++)
                    {
                        angle = k * Program.dAngleResolution - Program.dStartAngle;
                        switch (iRotateAngle)
                        {
                            case 0:
                                point.X = (float)(r * Math.Cos(angle * Math.PI / 180.0)) + iCenterX;
                                point.Y = iCenterY - (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                break;
                            case 180:
                                point.X = (float)(r * (-Math.Cos(angle * Math.PI / 180.0))) + iCenterX;
                                point.Y = iCenterY + (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                break;
                            case -90:
                                point.X = iCenterX - (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                point.Y = iCenterY - (float)(r * Math.Cos(angle * Math.PI / 180.0));
                                break;
                            case 90:
                                point.X = iCenterX + (float)(r * Math.Sin(angle * Math.PI / 180.0));
                                point.Y = iCenterY + (float)(r * Math.Cos(angle * Math.PI / 180.0));
                                break;
                        }
                        pPoints[k] = point;
                    }
                }
                // The arc is added to undo history and marked unsaved only when a field set is
                // active (iCurrentFieldSet not -1).
                if (iCurrentFieldSet != -1)
                {
                    bPointsEdited = true;
                    SerializeNow();
                    saveRedoOrUndoStep();
                    bSaved = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("插入扇区数据错误！");
            }
        }

        /// <summary>
        /// Finishes the gesture of the current tool on a left-button release. Other buttons, and
        /// tools with no case here, do nothing.
        /// </summary>
        private void picMain_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left when iToolType == 0:
                    {
                        // Commits the point move begun in picMain_MouseDown as one undo step.
                        // iRight and iLeft go back to -1 and iPointCount, values just outside the
                        // valid index range.
                        if (bMovePoint)
                        {
                            iRight = -1;
                            iLeft = Program.iPointCount;
                            bPointsEdited = true;
                            SerializeNow();
                            saveRedoOrUndoStep();
                            bSaved = false;
                            bMovePoint = false;
                        }
                        else
                        {
                            // Normalises the rubber band so it has a positive width and height
                            // whichever way it was dragged. For a press at (50, 40) and a release
                            // at (20, 70) the result is X 20, Y 40, width 30, height 30.
                            recSelected.Width = Math.Abs(e.X - pSelRectLeft.X);
                            recSelected.Height = Math.Abs(e.Y - pSelRectLeft.Y);
                            if (e.X < pSelRectLeft.X)
                            {
                                recSelected.X = e.X;
                            }
                            if (e.Y < pSelRectLeft.Y)
                            {
                                recSelected.Y = e.Y;
                            }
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
                        }
                        // The rectangle is cleared after use so the next repaint no longer draws
                        // the band.
                        recSelected = default(RectangleF);
                        picMain.Invalidate();
                        break;
                    }
                // Tool 2 builds its segment only on presses, so a release does nothing.
                case MouseButtons.Left when iToolType == 2:
                    {
                        break;
                    }
                case MouseButtons.Left when iToolType == 5:
                    {
                        pMoveStart = PointF.Empty;
                        break;
                    }
                case MouseButtons.Left when iToolType == 3:
                    {
                        // A release with no pPieStart (for example, the press was not with the
                        // left button) does nothing. Otherwise SetPieEnd gives the radius,
                        // InsertPie fills the arc, and the pie state is reset so the next press
                        // starts a new arc.
                        if (!pPieStart.IsEmpty)
                        {
                            if (iFieldSelected == 1)
                            {
                                InsertPie(SetPieEnd((Point)e.Location, pAlarmField), pAlarmField);
                            }
                            else if (iFieldSelected == 0)
                            {
                                InsertPie(SetPieEnd((Point)e.Location, pProtectField), pProtectField);
                            }
                            else
                            {
                                InsertPie(SetPieEnd((Point)e.Location, pProtectZone3), pProtectZone3);
                            }
                            iNoStart = 0;
                            iNoEnd = 0;
                            pPieStart = PointF.Empty;
                            pPieEnd = PointF.Empty;
                            picMain.Invalidate();
                        }
                        break;
                    }
                case MouseButtons.Left when iToolType == 1:
                    {
                        // Tool 1 edits points directly on press. The release only ends the gesture
                        // and records it as one undo step when a field set is active.
                        pStart = PointF.Empty;
                        pEnd = PointF.Empty;
                        if (iCurrentFieldSet != -1)
                        {
                            bPointsEdited = true;
                            SerializeNow();
                            saveRedoOrUndoStep();
                            bSaved = false;
                            picMain.Invalidate();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns where the infinite line through p1 and p2 meets the line through p3 and p4,
        /// solved in closed form. Example: p1 (0,0), p2 (10,10), p3 (0,10), p4 (10,0) gives X =
        /// 1000 / 200 = 5 and Y = -1000 / -200 = 5, so (5,5).
        /// </summary>
        private PointF GetIntersectPoint(PointF p1, PointF p2, PointF p3, PointF p4)
        {
            try
            {
                // An empty p3 or p4 gives PointF.Empty. Only these two are checked, not p1 or p2.
                if (p3.IsEmpty || p4.IsEmpty)
                {
                    return PointF.Empty;
                }
                PointF pf = PointF.Empty;
                double res11 = (p2.Y - p1.Y) * (p4.X - p3.X) - (p4.Y - p3.Y) * (p2.X - p1.X);
                double res12 = (p3.Y - p1.Y) * (p2.X - p1.X) * (p4.X - p3.X) + (p2.Y - p1.Y) * (p4.X - p3.X) * p1.X - (p4.Y - p3.Y) * (p2.X - p1.X) * p3.X;
                pf.X = (float)(res12 / res11);
                res11 = (p2.X - p1.X) * (p4.Y - p3.Y) - (p4.X - p3.X) * (p2.Y - p1.Y);
                res12 = (p3.X - p1.X) * (p2.Y - p1.Y) * (p4.Y - p3.Y) + p1.Y * (p2.X - p1.X) * (p4.Y - p3.Y) - p3.Y * (p4.X - p3.X) * (p2.Y - p1.Y);
                pf.Y = (float)(res12 / res11);
                // The sums are doubles, so parallel distinct lines give an infinite result rather
                // than an exception. The ±200000 bound turns that result, and any very distant
                // crossing, into PointF.Empty.
                if (pf.X > 200000f || pf.X < -200000f || pf.Y > 200000f || pf.Y < -200000f)
                {
                    pf = PointF.Empty;
                }
                return pf;
            }
            catch (Exception)
            {
                MessageBox.Show("直线段交点计算错误！");
                return Point.Empty;
            }
        }
    }
}
