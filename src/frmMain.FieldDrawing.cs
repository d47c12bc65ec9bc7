/*
 * Edits and paints field outlines that are stored as arrays of screen points indexed by angle, one
 * slot per dAngleResolution step counted from -dStartAngle, where an empty point means no vertex
 * at that angle. getAngel turns a click into a grid-snapped angle around (iCenterX, iCenterY) for
 * the current iRotateAngle, and getAngleID turns that angle into a slot. getPoint goes the other
 * way, turning an angle and a click distance into a range-limited point on screen. The
 * click-driven InsertLine keeps a start vertex between two calls, then writes the end vertex and
 * clears the slots between them; SetPieStart and SetPieEnd place sector edge points along snapped
 * directions. DrawAllField paints the three field arrays as fan polygons from the centre, and all
 * these methods share form fields such as dAngel, iNoStart, iNoEnd, pStart and pEnd, so one call
 * can change what the next one sees.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Windows.Forms;
namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        #region 绘图区域
        /// <summary>
        /// 绘制所有选择点
        /// </summary>
        private void DrawAllSelected(PointF[] pSelected, Graphics g)
        {
            // Marks each stored vertex with a 6-by-6 blue square centred on it. pSelected must
            // hold at least Program.iPointCount entries; a shorter array throws, and the catch
            // below turns that into a message box and stops marking the remaining points.
            int i = 0;
            try
            {
                for (i = 0; i < Program.iPointCount; i++)
                {
                    // Empty slots at (0,0) are angles with no vertex, so nothing is drawn for
                    // them.
                    if (pSelected[i].IsEmpty)
                        continue;
                    // A point is marked when either coordinate lies strictly inside the picture
                    // box. Points with both coordinates outside it are skipped, and anything drawn
                    // past the edge is clipped by the drawing surface.
                    if ((pSelected[i].X > 0 && pSelected[i].X < picMain.Width) || (pSelected[i].Y > 0 && pSelected[i].Y < picMain.Height))
                    {
                        RectangleF rect = new RectangleF(pSelected[i].X - 3, pSelected[i].Y - 3, 6, 6);
                        g.DrawRectangle(new Pen(new SolidBrush(Color.Blue), 1f), rect.X, rect.Y, rect.Width, rect.Height);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends the loop, so later points are not marked during this paint.
                MessageBox.Show("选择点绘制错误！");
            }
        }

        /// <summary>
        /// 绘制所有区域
        /// </summary>
        private void DrawAllField(Graphics g)
        {
            // Turns the per-angle arrays pProtectField, pAlarmField and pProtectZone3 into filled
            // fan polygons and paints them half transparent. In every branch, the field chosen by
            // iFieldSelected is drawn last in its own colour, so it sits on top of the grey ones.
            try
            {
                Color color;
                SolidBrush brush;
                // Each field gets two vertex lists: the main one and an S list that takes over
                // after a large angular gap. A field can therefore become two separate polygons.
                ArrayList alTmpProtect = new ArrayList();
                ArrayList alTmpAlarm = new ArrayList();
                ArrayList alTmpProtectZ3 = new ArrayList();
                ArrayList alTmpProtectS = new ArrayList();
                ArrayList alTmpAlarmS = new ArrayList();
                ArrayList alTmpProtectZ3S = new ArrayList();
                int iStart = -1;
                int iStart1 = -1;
                int iStart2 = -1;
                bool bFullPieChart = false;
                bool bFullPieChart1 = false;
                bool bFullPieChart2 = false;
                // Every list starts with the centre, so each polygon is a fan from the centre
                // through the field's points in angle order, and its closing edge returns to the
                // centre.
                alTmpProtect.Add(new PointF(this.iCenterX, this.iCenterY));
                alTmpAlarm.Add(new PointF(this.iCenterX, this.iCenterY));
                alTmpProtectZ3.Add(new PointF(this.iCenterX, this.iCenterY));
                alTmpProtectS.Add(new PointF(this.iCenterX, this.iCenterY));
                alTmpAlarmS.Add(new PointF(this.iCenterX, this.iCenterY));
                alTmpProtectZ3S.Add(new PointF(this.iCenterX, this.iCenterY));
                // One pass over the angle indices feeds all three fields independently. Each field
                // keeps its own last index, its own gap flag and its own pair of lists.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    if (!this.pProtectField[i].IsEmpty)
                    {
                        if (!bFullPieChart)
                        {
                            // iStart holds the index of the last point added, not the first, so
                            // the test below measures the gap from the previous non-empty slot.
                            if (iStart == -1)
                            {
                                iStart = i;
                                alTmpProtect.Add(this.pProtectField[i]);
                            }
                            else
                            {
                                // A gap of fewer indices than half a turn keeps the point in the
                                // main polygon. Example: with dAngleResolution 0.5 the limit is
                                // 360 indices, so points at indices 100 and 400 stay together,
                                // while points at 100 and 460 split.
                                if (i - iStart < 180 / Program.dAngleResolution)
                                {
                                    iStart = i;
                                    alTmpProtect.Add(this.pProtectField[i]);
                                }
                                else
                                {
                                    // Once a gap reaches half a turn, this point and every later
                                    // non-empty point of the field go to the S list. The flag
                                    // never resets within one call.
                                    bFullPieChart = true;
                                    alTmpProtectS.Add(this.pProtectField[i]);
                                }
                            }
                        }
                        else
                            alTmpProtectS.Add(this.pProtectField[i]);
                    }
                    // Same grouping for the alarm field, using its own iStart1 and bFullPieChart1.
                    if (!this.pAlarmField[i].IsEmpty)
                    {
                        if (!bFullPieChart1)
                        {
                            if (iStart1 == -1)
                            {
                                iStart1 = i;
                                alTmpAlarm.Add(this.pAlarmField[i]);
                            }
                            else
                            {
                                if (i - iStart1 < 180 / Program.dAngleResolution)
                                {
                                    iStart1 = i;
                                    alTmpAlarm.Add(this.pAlarmField[i]);
                                }
                                else
                                {
                                    bFullPieChart1 = true;
                                    alTmpAlarmS.Add(this.pAlarmField[i]);
                                }
                            }
                        }
                        else
                            alTmpAlarmS.Add(this.pAlarmField[i]);
                    }
                    // Same grouping for zone 3, using iStart2 and bFullPieChart2.
                    if (!this.pProtectZone3[i].IsEmpty)
                    {
                        if (!bFullPieChart2)
                        {
                            if (iStart2 == -1)
                            {
                                iStart2 = i;
                                alTmpProtectZ3.Add(this.pProtectZone3[i]);
                            }
                            else
                            {
                                if (i - iStart2 < 180 / Program.dAngleResolution)
                                {
                                    iStart2 = i;
                                    alTmpProtectZ3.Add(this.pProtectZone3[i]);
                                }
                                else
                                {
                                    bFullPieChart2 = true;
                                    alTmpProtectZ3S.Add(this.pProtectZone3[i]);
                                }
                            }
                        }
                        else
                            alTmpProtectZ3S.Add(this.pProtectZone3[i]);
                    }
                }

                // A list holding only the centre has a count of 1, and the greater-than-1 checks
                // below skip drawing such a field.
                int iPartAllProtect = alTmpProtect.Count;
                int iPartAllAlarm = alTmpAlarm.Count;
                int iPartAllProtectZ3 = alTmpProtectZ3.Count;
                int iPartAllProtectS = alTmpProtectS.Count;
                int iPartAllAlarmS = alTmpAlarmS.Count;
                int iPartAllProtectZ3S = alTmpProtectZ3S.Count;

                // The ArrayList holds boxed points, so each one is unboxed into a PointF array,
                // the form that DrawPolygon and FillPolygon take.
                PointF[] p1t = new PointF[iPartAllProtect];
                PointF[] p2t = new PointF[iPartAllAlarm];
                PointF[] p3t = new PointF[iPartAllProtectZ3];
                PointF[] p1ts = new PointF[iPartAllProtectS];
                PointF[] p2ts = new PointF[iPartAllAlarmS];
                PointF[] p3ts = new PointF[iPartAllProtectZ3S];
                for (int j = 0; j < iPartAllProtect; j++)
                {
                    p1t[j] = (PointF)alTmpProtect[j];
                }
                for (int j = 0; j < iPartAllProtectS; j++)
                {
                    p1ts[j] = (PointF)alTmpProtectS[j];
                }
                for (int j = 0; j < iPartAllAlarm; j++)
                {
                    p2t[j] = (PointF)alTmpAlarm[j];
                }
                for (int j = 0; j < iPartAllAlarmS; j++)
                {
                    p2ts[j] = (PointF)alTmpAlarmS[j];
                }
                for (int j = 0; j < iPartAllProtectZ3; j++)
                {
                    p3t[j] = (PointF)alTmpProtectZ3[j];
                }
                for (int j = 0; j < iPartAllProtectZ3S; j++)
                {
                    p3ts[j] = (PointF)alTmpProtectZ3S[j];
                }
                // Anti-aliasing applies to every outline and fill below. It also stays set on g
                // for any later drawing the caller does with it.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The order of calls sets the stacking: each later polygon is painted over the
                // earlier ones with alpha 128, so overlaps blend and the last field shows most
                // strongly. Values of iFieldSelected other than 0, 1 and 2 draw nothing.
                if (iFieldSelected == 0)
                {
                    // Zone 3 appears under field 0 only in along-line mode, and then beneath the
                    // others.
                    if (ps.WorkMode == WORKMODE._ALONG_LINE)
                    {
                        if (iPartAllProtectZ3 > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p3t);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p3t);
                        }
                        if (iPartAllProtectZ3S > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p3ts);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p3ts);
                        }
                    }
                    if (iPartAllAlarm > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p2t);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p2t);
                    }
                    if (iPartAllAlarmS > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p2ts);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p2ts);
                    }
                    // With field 0 selected, the protect field is drawn last in dark red over the
                    // grey alarm field.
                    if (iPartAllProtect > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p1t);
                        color = Color.FromArgb(128, Color.DarkRed);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p1t);
                    }
                    if (iPartAllProtectS > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p1ts);
                        color = Color.FromArgb(128, Color.DarkRed);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p1ts);
                    }
                }
                else if (iFieldSelected == 1)
                {
                    // Field 1 in head-tail mode draws only the protect and alarm fields, with the
                    // alarm field on top in dark red; zone 3 is not shown.
                    if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                    {
                        if (iPartAllProtect > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p1t);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p1t);
                        }
                        if (iPartAllProtectS > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p1ts);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p1ts);
                        }
                        if (iPartAllAlarm > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p2t);
                            color = Color.FromArgb(128, Color.DarkRed);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p2t);
                        }
                        if (iPartAllAlarmS > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p2ts);
                            color = Color.FromArgb(128, Color.DarkRed);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p2ts);
                        }
                    }
                    else
                    {
                        // In any other mode all three fields are drawn. Zone 3 and protect are
                        // grey, and the alarm field comes last in dark orange.
                        if (iPartAllProtectZ3 > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p3t);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p3t);
                        }
                        if (iPartAllProtectZ3S > 1)
                        {

                            g.DrawPolygon(Pens.DarkGray, p3ts);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p3ts);
                        }
                        if (iPartAllProtect > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p1t);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p1t);
                        }
                        if (iPartAllProtectS > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p1ts);
                            color = Color.FromArgb(128, Color.Gray);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p1ts);
                        }
                        if (iPartAllAlarm > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p2t);
                            color = Color.FromArgb(128, Color.DarkOrange);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p2t);
                        }
                        if (iPartAllAlarmS > 1)
                        {
                            g.DrawPolygon(Pens.DarkGray, p2ts);
                            color = Color.FromArgb(128, Color.DarkOrange);
                            brush = new SolidBrush(color);
                            g.FillPolygon(brush, p2ts);
                        }
                    }
                }
                else if (iFieldSelected == 2)
                {
                    // With field 2 selected, zone 3 is drawn last in yellow regardless of work
                    // mode.
                    if (iPartAllProtect > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p1t);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p1t);
                    }
                    if (iPartAllProtectS > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p1ts);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p1ts);
                    }
                    if (iPartAllAlarm > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p2t);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p2t);
                    }
                    if (iPartAllAlarmS > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p2ts);
                        color = Color.FromArgb(128, Color.Gray);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p2ts);
                    }
                    if (iPartAllProtectZ3 > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p3t);
                        color = Color.FromArgb(128, Color.Yellow);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p3t);
                    }
                    if (iPartAllProtectZ3S > 1)
                    {
                        g.DrawPolygon(Pens.DarkGray, p3ts);
                        color = Color.FromArgb(128, Color.Yellow);
                        brush = new SolidBrush(color);
                        g.FillPolygon(brush, p3ts);
                    }
                }
            }
            catch (Exception)
            {
                // An exception leaves whatever was already painted on g and skips the rest.
                MessageBox.Show("绘制所有区域错误！");
            }
        }

        /// <summary>
        /// 获取角度ID
        /// </summary>
        private int getAngleID(double dAngle)
        {
            // Rounds (dAngle + dStartAngle) / dAngleResolution to the nearest index, and an exact
            // half rounds down because the test is strictly greater. Example: dStartAngle 45,
            // resolution 0.5 and dAngle 10.3 give 55.3 / 0.5 = 110.6, truncated to 110; the
            // remainder 55.3 - 55 = 0.3 exceeds 0.25, so the result is 111.
            int iAngleID = 0;
            // The int cast truncates toward zero, so a negative sum would leave a negative
            // remainder and skip the rounding. Callers pass angles from getAngel, which are never
            // below -dStartAngle, so the index is never negative.
            iAngleID = (int)((dAngle + Program.dStartAngle) / Program.dAngleResolution);
            if (dAngle + Program.dStartAngle - iAngleID * Program.dAngleResolution > Program.dAngleResolution / 2)
                iAngleID++;
            return iAngleID;
        }

        /// <summary>
        /// 获取当前选中角度
        /// </summary>
        private double getAngel(float x, float y)
        {
            try
            {
                // Measures the click's direction around the centre in degrees, then snaps it to
                // the angle grid. For any rotation other than -90, 0, 90 and 180 the raw angle
                // stays 0.
                double dAngle = 0.0;
                // Every case measures angles counterclockwise on screen, starting from a different
                // direction. getPoint and SetPieStart use the inverse formulas for the same
                // iRotateAngle, so their points read back to the same angle.
                switch (iRotateAngle)
                {
                    // Zero degrees points straight up from the centre, and 90 points left.
                    case -90:       // 鼻尖向左
                        dAngle = Math.Atan2(iCenterX - x, iCenterY - y) * 180 / Math.PI;
                        break;
                    // Zero degrees points straight down, and 90 points right.
                    case 90:        // 鼻尖向右
                        dAngle = Math.Atan2(-iCenterX + x, -iCenterY + y) * 180 / Math.PI;
                        break;
                    // Zero degrees points right, and 90 points up; cy - y is used because screen y
                    // grows downward.
                    case 0:         // 鼻尖向下
                        dAngle = Math.Atan2(iCenterY - y, x - iCenterX) * 180 / Math.PI;
                        break;
                    // Zero degrees points left, and 90 points down.
                    case 180:       // 鼻尖向上
                        dAngle = Math.Atan2(-iCenterY + y, -x + iCenterX) * 180 / Math.PI;
                        break;
                    default:            //手动
                        break;
                }
                // Atan2 gives values in (-180, 180]. Angles below -dStartAngle move up by a full
                // turn, so index 0 corresponds to -dStartAngle. Example: with dStartAngle 45, -100
                // becomes 260.
                if (dAngle < -Program.dStartAngle)
                    dAngle += 360;

                // Repeats the rounding of getAngleID inline, then converts the index back to an
                // angle, so the result lies on the resolution grid.
                int iAngleID = (int)((dAngle + Program.dStartAngle) / Program.dAngleResolution);
                if (dAngle + Program.dStartAngle - iAngleID * Program.dAngleResolution > Program.dAngleResolution / 2)
                    iAngleID++;
                dAngle = iAngleID * Program.dAngleResolution - Program.dStartAngle;

                // Rounding up can land exactly one full turn past index 0, and such angles wrap to
                // -dStartAngle. Example: with dStartAngle 45 and resolution 0.5, a raw -45.1
                // becomes 314.9, rounds to index 720 and angle 315, and wraps to -45.
                if (dAngle >= 360 - Program.dStartAngle)
                {
                    dAngle = -Program.dStartAngle;
                }

                return dAngle;
            }
            catch (Exception)
            {
                // After reporting the error, 0 degrees is returned, and callers use it like any
                // other angle.
                MessageBox.Show("角度计算错误！");
                return 0.0;
            }

        }

        /// <summary>
        /// 获取当前选中点的序号
        /// </summary>
        private PointF getCurrentSelectedPointF(Point p)
        {
            return new PointF();
        }

        /// <summary>
        /// 获取当前点
        /// </summary>
        private PointF getPoint(double angel, float x, float y)
        {
            try
            {
                // Turns a click at (x, y) in direction angel into a vertex. The distance is
                // limited to the active zone's range, points inside the dead radius are rejected,
                // and angles outside the scan sector are pulled onto its nearest edge.
                PointF pRes = PointF.Empty;
                double dDistance = 0;
                // This is the distance from the centre in pixels. Multiplying by dScale / 100
                // converts it to the units of the zone distances, and the inverse converts back.
                // Example: dScale 5 and a zone distance of 400 cap the radius at 400 * 100 / 5 =
                // 8000 pixels.
                dDistance = Math.Sqrt(Math.Pow(x - iCenterX, 2) + Math.Pow(y - iCenterY, 2));
                // Head-tail mode uses the zone 1 range. Along-line mode picks zone 1, 2 or 3 by
                // iFieldSelected and leaves the distance unlimited for any other selection. Every
                // other mode uses zone 1.
                if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                {
                    if ((dDistance * dScale / 100) > Program.dLaserZone1Distance)
                    {
                        dDistance = Program.dLaserZone1Distance * 100 / dScale;
                    }
                }
                else if (ps.WorkMode == WORKMODE._ALONG_LINE)
                {
                    if (iFieldSelected == 0)
                    {
                        if ((dDistance * dScale / 100) > Program.dLaserZone1Distance)
                        {
                            dDistance = Program.dLaserZone1Distance * 100 / dScale;
                        }
                    }
                    else if (iFieldSelected == 1)
                    {
                        if ((dDistance * dScale / 100) > Program.dLaserZone2Distance)
                        {
                            dDistance = Program.dLaserZone2Distance * 100 / dScale;
                        }
                    }
                    else if (iFieldSelected == 2)
                    {
                        if ((dDistance * dScale / 100) > Program.dLaserZone3Distance)
                        {
                            dDistance = Program.dLaserZone3Distance * 100 / dScale;
                        }
                    }
                }
                else
                {
                    if ((dDistance * dScale / 100) > Program.dLaserZone1Distance)
                    {
                        dDistance = Program.dLaserZone1Distance * 100 / dScale;
                    }
                }
                // A click closer than the dead radius yields Empty, which InsertLine treats as no
                // point.
                double dR = ps.dRadiusDead * 100 / dScale;
                if (dDistance < dR)
                    return PointF.Empty;
                // Angles here come from getAngel and lie in [-dStartAngle, 360 - dStartAngle).
                // Angles from 275 up to the wrap snap onto the -dStartAngle ray, and angles
                // between dEndAngle and 275 snap onto the dEndAngle ray. Example: with dStartAngle
                // 45 and dEndAngle 225, 300 maps to -45 and 250 maps to 225.
                if (angel >= 275 && angel < 360 - Program.dStartAngle)
                {
                    // Tool type 1 rejects out-of-sector clicks. Tool types 0, 2, 3 and 6 keep the
                    // limited distance on the edge ray, and any other tool type leaves the result
                    // Empty.
                    if (iToolType == 1)
                        pRes = PointF.Empty;
                    else if (iToolType == 0 || iToolType == 2 || iToolType == 3 || iToolType == 6)
                    {
                        // Uses the same placement formulas as the in-sector branch, with the angle
                        // fixed at -dStartAngle.
                        switch (iRotateAngle)
                        {
                            case -90:
                                pRes.X = iCenterX - (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180));
                                pRes.Y = iCenterY - (float)(dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180));
                                break;
                            case 90:
                                pRes.X = iCenterX + (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180));
                                pRes.Y = iCenterY + (float)(dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180));
                                break;
                            case 0:
                                pRes.X = (float)(dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180)) + iCenterX;
                                pRes.Y = iCenterY - (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180));
                                break;
                            case 180:
                                pRes.X = -(float)(dDistance * Math.Cos(-Program.dStartAngle * Math.PI / 180)) + iCenterX;
                                pRes.Y = iCenterY + (float)(dDistance * Math.Sin(-Program.dStartAngle * Math.PI / 180));
                                break;
                            default: //自定义 
                                break;
                        }
                    }
                }
                else if (angel > Program.dEndAngle && angel < 275)
                {
                    if (iToolType == 1)
                        pRes = PointF.Empty;
                    else if (iToolType == 0 || iToolType == 2 || iToolType == 3 || iToolType == 6)
                    {
                        // Uses the same placement formulas, with the angle fixed at dEndAngle.
                        switch (iRotateAngle)
                        {
                            case -90:
                                pRes.X = iCenterX - (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180));
                                pRes.Y = iCenterY - (float)(dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180));
                                break;
                            case 90:
                                pRes.X = iCenterX + (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180));
                                pRes.Y = iCenterY + (float)(dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180));
                                break;
                            case 0:
                                pRes.X = (float)(dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180)) + iCenterX;
                                pRes.Y = iCenterY - (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180));
                                break;
                            case 180:
                                pRes.X = -(float)(dDistance * Math.Cos(Program.dEndAngle * Math.PI / 180)) + iCenterX;
                                pRes.Y = iCenterY + (float)(dDistance * Math.Sin(Program.dEndAngle * Math.PI / 180));
                                break;
                            default: //自定义 
                                break;
                        }
                    }
                }
                else
                {
                    // Each case inverts the matching getAngel case, so the angle read back from
                    // pRes equals angel up to rounding. Example, rotation 0: distance 100 at 90
                    // degrees gives (iCenterX, iCenterY - 100), straight above the centre.
                    switch (iRotateAngle)
                    {
                        case -90:       // 鼻尖向左
                            pRes.X = iCenterX - (float)(dDistance * Math.Sin(angel * Math.PI / 180));
                            pRes.Y = iCenterY - (float)(dDistance * Math.Cos(angel * Math.PI / 180));
                            break;
                        case 90:        // 鼻尖向右
                            pRes.X = iCenterX + (float)(dDistance * Math.Sin(angel * Math.PI / 180));
                            pRes.Y = iCenterY + (float)(dDistance * Math.Cos(angel * Math.PI / 180));
                            break;
                        case 0:             // 鼻尖向下
                            pRes.X = (float)(dDistance * Math.Cos(angel * Math.PI / 180)) + iCenterX;
                            pRes.Y = iCenterY - (float)(dDistance * Math.Sin(angel * Math.PI / 180));
                            break;
                        case 180:       // 鼻尖向上
                            pRes.X = -(float)(dDistance * Math.Cos(angel * Math.PI / 180)) + iCenterX;
                            pRes.Y = iCenterY + (float)(dDistance * Math.Sin(angel * Math.PI / 180));
                            break;
                        // An unhandled rotation leaves pRes Empty, so no vertex is produced.
                        default: //自定义 
                            break;
                    }
                }
                return pRes;
            }
            catch (Exception)
            {
                MessageBox.Show("计算点坐标错误！");
                // Point.Empty converts to an empty PointF, so callers see the same no-point result
                // as for a rejected click.
                return Point.Empty;
            }
        }
        #endregion
        #region 画图操作
        /// <summary>
        /// 绘制临时线段
        /// </summary>
        private void DrawTempLine(Point pS, Point pE, Graphics g)
        {
            try
            {
                // A Point at (0,0) counts as unset, so the line is drawn only once both ends
                // exist.
                if (!pS.IsEmpty && !pE.IsEmpty)
                    g.DrawLine(Pens.DarkGray, pS, pE);
            }
            catch (Exception)
            {
                MessageBox.Show("绘制临时线错误！");
            }
        }

        /// <summary>
        /// 插入直线序列数据
        /// </summary>
        private void InsertLine(PointF pS, PointF pE, PointF[] pPoints)
        {
            try
            {
                // Clears every slot strictly between the angle indices of two existing vertices.
                // When the array is drawn, the two become neighbouring polygon vertices joined by
                // a straight edge. The end slots are not written, and the shared dAngel field is
                // overwritten.
                if (pS.IsEmpty || pE.IsEmpty)
                    return;
                dAngel = getAngel(pS.X, pS.Y);
                int iNoStart = getAngleID(dAngel);
                // Indices past the array are clamped to the last slot, so the loops below stay in
                // bounds.
                if (iNoStart >= Program.iPointCount)
                    iNoStart = Program.iPointCount - 1;
                dAngel = getAngel(pE.X, pE.Y);
                int iNoEnd = getAngleID(dAngel);
                if (iNoEnd >= Program.iPointCount)
                    iNoEnd = Program.iPointCount - 1;
                // Equal or adjacent indices have nothing between them. There is no half-turn limit
                // here, and the cleared span runs between the lower and higher index without
                // wrapping past index 0.
                if (Math.Abs(iNoStart - iNoEnd) > 1)
                {
                    if (iNoEnd > iNoStart)
                    {
                        for (int i = iNoStart + 1; i < iNoEnd; i++)
                        {
                            pPoints[i] = PointF.Empty;
                        }
                    }
                    else
                    {
                        for (int i = iNoEnd + 1; i < iNoStart; i++)
                        {
                            pPoints[i] = PointF.Empty;
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("插入直线段数据错误！");
            }
        }

        private void InsertLine(float x, float y, PointF[] pPoints)
        {
            try
            {
                // Enters a line with two clicks. The first call stores a start vertex; the second
                // stores the end vertex, clears the slots between and commits the change. State is
                // kept in pStart and iNoStart between calls, so any call made while pStart is
                // empty begins a new line.
                dAngel = getAngel(x, y);
                // getPoint may shorten the distance or move the point onto a sector edge, so the
                // index is taken from the adjusted point, not from the raw click.
                PointF pRes = getPoint(dAngel, x, y);
                // A rejected click changes nothing, and a pending start vertex is kept.
                if (pRes.IsEmpty)
                    return;
                dAngel = getAngel(pRes.X, pRes.Y);
                int iAngleID = getAngleID(dAngel);
                // Indices past the array, up to (360 - dStartAngle) / dAngleResolution, are
                // clamped to the last slot; larger ones go to slot 0. Example: dStartAngle 45 and
                // resolution 0.5 give 630, so index 650 becomes 0.
                if (iAngleID >= Program.iPointCount && iAngleID <= (360 - Program.dStartAngle) / Program.dAngleResolution)
                    iAngleID = Program.iPointCount - 1;
                else if (iAngleID > (360 - Program.dStartAngle) / Program.dAngleResolution)
                    iAngleID = 0;
                // With no start vertex yet, this click writes its vertex straight into the array
                // and waits for the second click.
                if (pStart.IsEmpty)
                {
                    bPointsEdited = true;
                    pStart = pRes;
                    iNoStart = iAngleID;
                    pPoints[iAngleID] = pStart;
                }
                else
                {
                    // The end vertex is written even when the clearing below is skipped.
                    pEnd = pRes;
                    pPoints[iAngleID] = pEnd;
                    iNoEnd = iAngleID;
                    // Spans of half a turn or more are left as they are, matching the gap at which
                    // DrawAllField starts a second polygon. Shorter spans lose their inner
                    // vertices, so the two clicks are joined directly. Example: with resolution
                    // 0.5, a start at 100 and an end at 40 clear slots 41 through 99.
                    if (Math.Abs(iNoEnd - iNoStart) < 180 / Program.dAngleResolution)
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
                            for (int i = iNoEnd + 1; i < iNoStart; i++)
                            {
                                // Point.Empty converts to the same empty PointF used in the other
                                // loop.
                                pPoints[i] = Point.Empty;
                            }
                        }
                    }
                    // The state is reset before the field-set check, so the next click starts a
                    // fresh line even when nothing is committed.
                    iNoStart = 0;
                    pNow = PointF.Empty;
                    pNext = PointF.Empty;
                    pStart = PointF.Empty;
                    pEnd = PointF.Empty;
                    iNoEnd = 0;
                    // With no field set chosen, the edit stays in the array but is not serialized,
                    // not recorded for undo and not marked unsaved.
                    if (iCurrentFieldSet == -1)
                        return;
                    bPointsEdited = true;
                    // The commit happens once per completed line, not per click: the array is
                    // serialized, an undo step is recorded and the data is flagged as unsaved.
                    SerializeNow();
                    saveRedoOrUndoStep();
                    bSaved = false;
                }
            }
            catch (Exception)
            {
                // An exception after the end vertex is written can leave pStart set, so the next
                // click would be taken as an end point.
                MessageBox.Show("插入直线段数据错误！");
            }
        }
        #endregion

        #region 扇形区域
        /// <summary>
        /// 设置扇区起始点
        /// </summary>
        private void SetPieStart(Point p, PointF[] pPoints)
        {
            try
            {
                // Snaps the click to an angle index, stores it in iNoStart and places pPieStart
                // 1000 pixels out along that snapped direction, however far away the click was.
                // The point array is not changed.
                dAngel = getAngel(p.X, p.Y);
                int iAngleID = getAngleID(dAngel);
                // Clamps the same way as the click-driven InsertLine: indices past the array up to
                // (360 - dStartAngle) / dAngleResolution go to the last slot, and larger ones go
                // to 0.
                if (iAngleID >= Program.iPointCount && iAngleID <= (360 - Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = Program.iPointCount - 1;
                }
                else if (iAngleID > (360 - Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = 0;
                }
                iNoStart = iAngleID;
                // dAngel is recomputed from the clamped index, so the edge follows the slot
                // actually used rather than the raw click direction.
                dAngel = iAngleID * Program.dAngleResolution - Program.dStartAngle;
                // Uses the same placement formulas as getPoint with a fixed radius of 1000. An
                // unhandled rotation leaves pPieStart as it was.
                switch (iRotateAngle)
                {
                    case -90:   // 鼻尖向左
                        pPieStart.X = iCenterX - (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        pPieStart.Y = iCenterY - (float)(1000 * Math.Cos(dAngel * Math.PI / 180));
                        break;
                    case 90:        // 鼻尖向右
                        pPieStart.X = iCenterX + (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        pPieStart.Y = iCenterY + (float)(1000 * Math.Cos(dAngel * Math.PI / 180));
                        break;
                    case 0:     // 鼻尖向下
                        pPieStart.X = (float)(1000 * Math.Cos(dAngel * Math.PI / 180)) + iCenterX;
                        pPieStart.Y = iCenterY - (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        break;
                    case 180:       // 鼻尖向上
                        pPieStart.X = -(float)(1000 * Math.Cos(dAngel * Math.PI / 180)) + iCenterX;
                        pPieStart.Y = iCenterY + (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        break;
                    default: //自定义
                        break;
                }
            }
            catch (Exception)
            {
                // On failure, iNoStart or pPieStart may already hold values from this click.
                MessageBox.Show("设置扇区起始点错误！");
            }
        }

        /// <summary>
        /// 设置扇区终止点
        /// </summary>
        private double SetPieEnd(Point p, PointF[] pPoints)
        {
            try
            {
                // Works like SetPieStart for the second edge. It also measures the click's
                // distance, limits it to the active zone's range and returns it in pixels as the
                // sector radius.
                dAngel = getAngel(p.X, p.Y);
                int iAngleID = getAngleID(dAngel);
                // The wrap threshold here is (270 + dStartAngle) / dAngleResolution rather than
                // SetPieStart's; the two are equal only when dStartAngle is 45. Example: with
                // resolution 0.5 and dStartAngle 45, both are 630.
                if (iAngleID >= Program.iPointCount && iAngleID <= (270 + Program.dStartAngle) / Program.dAngleResolution)
                {
                    iAngleID = Program.iPointCount - 1;
                    dAngel = 180 + Program.dStartAngle;
                }
                else if (iAngleID > (270 + Program.dStartAngle) / Program.dAngleResolution)
                    iAngleID = 0;
                // The distance is limited by the same zone rule as getPoint, but no dead-radius
                // check is made here.
                double dDist = Math.Sqrt(Math.Pow(p.X - iCenterX, 2) + Math.Pow(p.Y - iCenterY, 2));
                // iRadiusTmp is updated only when the limit applies, to the capped radius in whole
                // pixels. A click within range leaves its previous value.
                if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                {
                    if ((dDist * dScale / 100) > Program.dLaserZone1Distance)
                    {
                        dDist = Program.dLaserZone1Distance * 100 / dScale;
                        iRadiusTmp = (int)(Program.dLaserZone1Distance * 100 / dScale);
                    }
                }
                else if (ps.WorkMode == WORKMODE._ALONG_LINE)
                {
                    if (iFieldSelected == 0)
                    {
                        if ((dDist * dScale / 100) > Program.dLaserZone1Distance)
                        {
                            dDist = Program.dLaserZone1Distance * 100 / dScale;
                            iRadiusTmp = (int)(Program.dLaserZone1Distance * 100 / dScale);
                        }
                    }
                    else if (iFieldSelected == 1)
                    {
                        if ((dDist * dScale / 100) > Program.dLaserZone2Distance)
                        {
                            dDist = Program.dLaserZone2Distance * 100 / dScale;
                            iRadiusTmp = (int)(Program.dLaserZone2Distance * 100 / dScale);
                        }
                    }
                    else if (iFieldSelected == 2)
                    {
                        if ((dDist * dScale / 100) > Program.dLaserZone3Distance)
                        {
                            dDist = Program.dLaserZone3Distance * 100 / dScale;
                            iRadiusTmp = (int)(Program.dLaserZone3Distance * 100 / dScale);
                        }
                    }
                }
                else
                {
                    if ((dDist * dScale / 100) > Program.dLaserZone1Distance)
                    {
                        dDist = Program.dLaserZone1Distance * 100 / dScale;
                        iRadiusTmp = (int)(Program.dLaserZone1Distance * 100 / dScale);
                    }
                }
                // dAngel ends up as the snapped direction of the final index, and pPieEnd is
                // placed 1000 pixels out along it.
                dAngel = iAngleID * Program.dAngleResolution - Program.dStartAngle;
                switch (iRotateAngle)
                {
                    case -90:   // 鼻尖向左
                        pPieEnd.X = iCenterX - (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        pPieEnd.Y = iCenterY - (float)(1000 * Math.Cos(dAngel * Math.PI / 180));
                        break;
                    case 90:        // 鼻尖向右
                        pPieEnd.X = iCenterX + (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        pPieEnd.Y = iCenterY + (float)(1000 * Math.Cos(dAngel * Math.PI / 180));
                        break;
                    case 0:     // 鼻尖向下
                        pPieEnd.X = (float)(1000 * Math.Cos(dAngel * Math.PI / 180)) + iCenterX;
                        pPieEnd.Y = iCenterY - (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        break;
                    case 180:       // 鼻尖向上
                        pPieEnd.X = -(float)(1000 * Math.Cos(dAngel * Math.PI / 180)) + iCenterX;
                        pPieEnd.Y = iCenterY + (float)(1000 * Math.Sin(dAngel * Math.PI / 180));
                        break;
                    default: //自定义
                        break;
                }
                // iNoEnd is written only when the method succeeds, after pPieEnd, and pairs with
                // the iNoStart set by SetPieStart.
                iNoEnd = iAngleID;
                return dDist;
            }
            catch (Exception)
            {
                MessageBox.Show("设置扇区终止点错误！");
                // NaN on failure cannot be mistaken for a real distance. It compares false with
                // every number, so only double.IsNaN detects it.
                return double.NaN;
            }
        }
        #endregion
    }
}
