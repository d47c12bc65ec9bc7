/*
 * This code paints the editing view of the scan area and turns mouse presses on it into edits.
 * DrawBackground computes dScale (physical units per 100 pixels) from the grid settings, then
 * draws the grid, its labels, the zone circles and the out-of-range sector. picMain_Paint calls it
 * before anything else, so every later drawing step and the next mouse hit test use the dScale
 * from the latest paint. picMain_MouseDown branches on iToolType and writes into one of three
 * angle-indexed point arrays, chosen by iFieldSelected: pProtectField, pAlarmField or
 * pProtectZone3. The toolbar handlers switch the tool and reset the shared editing points (pStart,
 * pNow, pNext, pEnd, pMoveStart) that the preview and mouse code read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Paints the static layer under the fields, using iCenterX/iCenterY as the screen position
        /// of the physical origin and ps.iGridWidth as the pixel spacing of one grid step worth
        /// ps.iGridWidthReal physical units. Besides drawing, it refreshes the shared dScale field
        /// and the four grid bounds UpLine, BottomLine, LeftLine and RightLine.
        /// </summary>
        private void DrawBackground(Graphics g, PictureBox pic)
        {
            try
            {
                // dScale is physical units per 100 pixels, so a physical length D becomes D * 100
                // / dScale pixels further down. For example, iGridWidthReal 1000 and iGridWidth 50
                // give dScale 2000, and a 5000-unit radius becomes 250 pixels. The cast to double
                // comes before the multiplication, so the division is not done in integer
                // arithmetic.
                dScale = (double)ps.iGridWidthReal * 100 / ps.iGridWidth;

                Pen p = new Pen(Color.Gray);
                p.DashStyle = DashStyle.Dash;

                Color colorLaserZone1 = Color.FromArgb(128, Color.Gray);

                SolidBrush sbLaserZone1 = new SolidBrush(colorLaserZone1);

                // Radius of the inner dead zone in pixels: with dRadiusDead 400, iGridWidth 50 and
                // iGridWidthReal 1000 it is 20, so rec3 is a 40-pixel square centred on the
                // origin.
                float f = (float)(ps.dRadiusDead * ps.iGridWidth / ps.iGridWidthReal);

                RectangleF rec3 = new RectangleF(iCenterX - f, iCenterY - f, f * 2, f * 2);

                // A square with a 150000-unit half-side, converted to pixels the same way. It only
                // serves as the bounding box for the out-of-range sector, and its size makes that
                // wedge reach past the picture edges at any practical zoom.
                RectangleF recLaserZone1Stroke = new RectangleF(iCenterX - (float)(150000 * ps.iGridWidth / ps.iGridWidthReal), iCenterY - (float)(150000 * ps.iGridWidth / ps.iGridWidthReal), (float)(300000 * ps.iGridWidth / ps.iGridWidthReal), (float)(300000 * ps.iGridWidth / ps.iGridWidthReal));

                // Each bound counts the whole grid steps from the origin to one edge of picMain,
                // then moves one more step away from zero so the loops also draw the partly
                // visible line past the edge. With iCenterY 300, Top 0, Bottom 600 and step 50,
                // UpLine is 6 then 7, and BottomLine is -6 then -7. A count of exactly 0 becomes
                // +1.
                UpLine = (int)((iCenterY - picMain.Top) / ps.iGridWidth);
                UpLine = UpLine < 0 ? UpLine - 1 : UpLine + 1;
                BottomLine = (int)((iCenterY - picMain.Bottom) / ps.iGridWidth);
                BottomLine = BottomLine < 0 ? BottomLine - 1 : BottomLine + 1;
                LeftLine = (int)((picMain.Left - iCenterX) / ps.iGridWidth);
                LeftLine = LeftLine < 0 ? LeftLine - 1 : LeftLine + 1;
                RightLine = (int)((picMain.Right - iCenterX) / ps.iGridWidth);
                RightLine = RightLine < 0 ? RightLine - 1 : RightLine + 1;

                // The four branches draw the same lines and differ only in the sign of the labels.
                // At 0 degrees both axes count positive up and right, so each label shows the
                // physical coordinate along that screen axis for the current view rotation.
                if (iRotateAngle == 0)
                {
                    for (int i = BottomLine; i <= UpLine; i++)
                    {
                        g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                    }
                    for (int i = LeftLine; i <= RightLine; i++)
                    {
                        g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);
                        // The column at i == 0 is not labelled because its text would land two
                        // pixels under the row label already drawn at the origin.
                        if (i != 0)
                            g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                    }
                }
                else if (iRotateAngle == 90)
                {
                    // At 90 degrees the row labels are negated and the column labels keep their
                    // sign.
                    for (int i = BottomLine; i <= UpLine; i++)
                    {
                        g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                        g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                    }
                    for (int i = LeftLine; i <= RightLine; i++)
                    {
                        g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);
                        if (i != 0)
                            g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                    }
                }
                else if (iRotateAngle == 180)
                {
                    // At 180 degrees both row and column labels are negated.
                    for (int i = BottomLine; i <= UpLine; i++)
                    {
                        g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                        g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                    }
                    for (int i = LeftLine; i <= RightLine; i++)
                    {
                        g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);
                        if (i != 0)
                            g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                    }
                }
                else
                {
                    // Any angle other than 0, 90 or 180 lands here: rows keep their sign and
                    // columns are negated.
                    for (int i = BottomLine; i <= UpLine; i++)
                    {
                        g.DrawLine(p, 0, iCenterY - i * ps.iGridWidth, pic.Width, iCenterY - i * ps.iGridWidth);
                        g.DrawString((i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX, iCenterY - i * ps.iGridWidth);
                    }
                    for (int i = LeftLine; i <= RightLine; i++)
                    {
                        g.DrawLine(p, iCenterX + i * ps.iGridWidth, 0, iCenterX + i * ps.iGridWidth, pic.Height);

                        if (i != 0)
                            g.DrawString((-i * ps.iGridWidthReal).ToString(), this.Font, new SolidBrush(Color.Gray), iCenterX + i * ps.iGridWidth, iCenterY + 2);
                    }
                }

                //雷达会被遮挡的区域
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Antialiasing is switched on after the grid is drawn, so the grid lines stay
                // crisp. The setting stays on this Graphics for the rest of the paint, so the
                // fields, rails and scan points drawn later are smoothed too. The dead zone is
                // filled as a full 360-degree pie in half-transparent gray.
                g.FillPie(sbLaserZone1, rec3.X, rec3.Y, rec3.Width, rec3.Height, 0f, 360f);

                //画雷达内圈距离
                var rectangleF = new RectangleF((float)(iCenterX - Program.dLaserZone2Distance * 100 / dScale),
                    (float)(iCenterY - Program.dLaserZone2Distance * 100 / dScale),
                    (float)(Program.dLaserZone2Distance * 200 / dScale),
                    (float)(Program.dLaserZone2Distance * 200 / dScale));

                // Zone 2 and zone 3 circles are drawn only in the along-line work mode, although
                // their rectangles are computed every time. Each circle's diameter is distance *
                // 200 / dScale, for example 3000 units at dScale 2000 giving a 300-pixel circle.
                if (ps.WorkMode == WORKMODE._ALONG_LINE)
                    g.DrawEllipse(System.Drawing.Pens.DarkOrange,
                    rectangleF);
                rectangleF = new RectangleF((float)(iCenterX - Program.dLaserZone3Distance * 100 / dScale),
                    (float)(iCenterY - Program.dLaserZone3Distance * 100 / dScale),
                    (float)(Program.dLaserZone3Distance * 200 / dScale),
                    (float)(Program.dLaserZone3Distance * 200 / dScale));
                if (ps.WorkMode == WORKMODE._ALONG_LINE)
                    g.DrawEllipse(Pens.Yellow, rectangleF);
                // The zone 1 circle is drawn in every work mode.
                rectangleF = new RectangleF((float)(iCenterX - Program.dLaserZone1Distance * 100 / dScale),
                    (float)(iCenterY - Program.dLaserZone1Distance * 100 / dScale),
                    (float)(Program.dLaserZone1Distance * 200 / dScale),
                    (float)(Program.dLaserZone1Distance * 200 / dScale));
                // After zone 1, the light gray wedge covers the angles outside the scan range: it
                // starts at dStartAngle plus the view rotation and sweeps 360 - dStartAngle -
                // dEndAngle degrees, clockwise from the x axis as GDI+ measures it. With start 45,
                // end 225 and rotation 0, it fills 90 degrees from 45 to 135.
                g.DrawEllipse(Pens.DarkRed, rectangleF);

                //雷达遮挡区域  
                g.FillPie(Brushes.LightGray, recLaserZone1Stroke.X, recLaserZone1Stroke.Y, recLaserZone1Stroke.Width, recLaserZone1Stroke.Height, (float)Program.dStartAngle + iRotateAngle, (float)(360 - Program.dStartAngle - Program.dEndAngle));
            }
            catch (Exception e0)
            {
                // Any failure shows a fixed message box. dScale and the grid bounds may already
                // hold the new values at that point.
                MessageBox.Show("背景绘制出错！");
            }
        }

        /// <summary>
        /// Sets the cursor for the active tool, then paints in a fixed order. The background goes
        /// first because it updates dScale. Then come the fields, the hand rails, the optional point
        /// overlay, the tool preview, the selection rectangle and selected points. The live scan
        /// points go last so they stay on top.
        /// </summary>
        public void picMain_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Cursor by tool: the drawing tools 1 to 3 get a cross, tool 5 a hand, and every
                // other tool, including the select tool 0, an arrow.
                if (iToolType == 1 || iToolType == 2 || iToolType == 3)
                {
                    picMain.Cursor = Cursors.Cross;
                }
                else if (iToolType == 5)
                {
                    picMain.Cursor = Cursors.Hand;
                }
                else
                    picMain.Cursor = Cursors.Arrow;

                // Must stay first: it recomputes dScale, and DrawHandRails and the other
                // converters below depend on it.
                DrawBackground(e.Graphics, picMain);

                DrawAllField(e.Graphics);
                DrawHandRails(ps.HandRails, e.Graphics);

                // iShowAllPoints picks the overlay for the field being edited. 0 draws nothing, 1
                // draws the stored array as it is, and 2 draws the result of GetAllPoints. An
                // iFieldSelected outside 0 to 2 gets no overlay.
                if (iFieldSelected == 0)
                {
                    switch (iShowAllPoints)
                    {
                        case 0:
                            break;
                        case 1:
                            DrawAllSelected(pProtectField, e.Graphics);
                            break;
                        case 2:
                            // The GetAllPoints result is kept in pProtectAll, and likewise
                            // pAlarmAll and pProtectZone3All below, so those fields hold the
                            // latest expansion after each paint in mode 2.
                            pProtectAll = GetAllPoints(pProtectField);
                            DrawAllSelected(pProtectAll, e.Graphics);
                            break;
                        default: break;
                    }
                }
                else if (iFieldSelected == 1)
                {
                    switch (iShowAllPoints)
                    {
                        case 0:
                            break;
                        case 1:
                            DrawAllSelected(pAlarmField, e.Graphics);
                            break;
                        case 2:
                            pAlarmAll = GetAllPoints(pAlarmField);
                            DrawAllSelected(pAlarmAll, e.Graphics);
                            break;
                        default: break;
                    }
                }
                else if (iFieldSelected == 2)
                {
                    switch (iShowAllPoints)
                    {
                        case 0:
                            break;
                        case 1:
                            DrawAllSelected(pProtectZone3, e.Graphics);
                            break;
                        case 2:
                            pProtectZone3All = GetAllPoints(pProtectZone3);
                            DrawAllSelected(pProtectZone3All, e.Graphics);
                            break;
                        default: break;
                    }
                }

                // Only the pie tool (3) and the line tool (2) draw a rubber-band preview. The
                // freehand tool relies on the points that mouse-down has already stored.
                if (iToolType == 3)
                {
                    DrawTmpArc(e.Graphics, iRadiusTmp);
                }
                else if (iToolType == 2)
                {
                    DrawTempLine(e.Graphics);
                }

                //绘制标准矩形
                DrawSelectedRectangle(e.Graphics);
                //绘制选择点
                DrawSelectedPoints(e.Graphics);
                //绘制扫描点
                DrawScanData(ptsScan, e.Graphics);
            }
            catch (Exception e1)
            {
                // Errors from any drawing step are shown with their message, and the remaining
                // steps of this paint are skipped.
                MessageBox.Show(e1.Message);
            }

        }

        /// <summary>
        /// Draws the dotted preview for the line tool from the current pointer position pNow. It
        /// links pNow to pStart, pNext or the origin, and when the pointer has moved at least 360
        /// angle IDs away from iNoStart, also to the nearest point already stored in the edited
        /// field between the two. iNext == -1 marks a single line with no following point (单线), and
        /// any other value a double line (双线).
        /// </summary>
        private void DrawTempLine(Graphics gf)
        {
            // Nothing is drawn until mouse movement has set pNow.
            if (pNow.IsEmpty)
                return;

            // p0 is the screen origin, used as the fallback end of the preview whenever no
            // neighbour applies.
            PointF p0 = new PointF(iCenterX, iCenterY);
            Pen p = new Pen(Brushes.Black);
            p.DashStyle = DashStyle.Dot;
            p.DashPattern = new float[] { 1, 2 };

            // iNo is the angle ID under the pointer, in the same numbering as iNoStart and iNext
            // and as the indexes of the field arrays.
            double dAngel = getAngel(pNow.X, pNow.Y);
            int iNo = getAngleID(dAngel);

            int iIndex = 0;
            PointF pHit = PointF.Empty;

            // The 360-ID threshold separates a short sweep from a long one. With iNoStart 100, an
            // iNo of 300 is short and takes this branch, while 600 is long and takes the search
            // branch below.
            if (Math.Abs(iNo - iNoStart) < 360)
            {
                // With a following point, the preview runs pStart to pNow and then on to pNext if
                // pNext is also within 360 IDs, otherwise back to the origin.
                if (iNext != -1)
                {
                    if (Math.Abs(iNo - iNext) < 360)
                    {
                        gf.DrawLine(p, pStart, pNow);
                        gf.DrawLine(p, pNow, pNext);
                    }
                    else
                    {
                        gf.DrawLine(p, pStart, pNow);
                        gf.DrawLine(p, pNow, p0);
                    }
                }
                else
                {
                    // Single line, short sweep: origin to pointer to start point.
                    gf.DrawLine(p, p0, pNow);
                    gf.DrawLine(p, pNow, pStart);
                }
            }
            else
            {
                // Long sweep: the pointer is joined to pNext first, then the code searches the
                // field named by iFieldSelected. The three field blocks that follow differ only in
                // the array they read.
                gf.DrawLine(p, pNow, pNext);

                ////以下是方向回转动作已标识出
                if (iFieldSelected == 0)//保护区域
                {
                    if (iNext == -1)//单线
                    {
                        if (iNo > iNoStart)//顺时针方向
                        {
                            // Pointer ahead of the start: walk down from iNo - 1 toward iNoStart
                            // and stop at the first non-empty stored point. The loop ends on
                            // iNoStart itself when nothing is found, so iIndex > iNoStart
                            // afterwards means pHit was set.
                            iIndex = iNo - 1;
                            while (iIndex > iNoStart)
                            {
                                // Indexes past the end of the array are stepped over instead of
                                // read, so a pointer ID beyond iPointCount - 1 does not throw.
                                if (iIndex > Program.iPointCount - 1)
                                {
                                    ;
                                }
                                else
                                {
                                    if (!pProtectField[iIndex].IsEmpty)
                                    {
                                        pHit = pProtectField[iIndex];
                                        break;
                                    }
                                }
                                iIndex--;
                            }

                            // The hit is drawn only if it lies within 360 IDs of the pointer. For
                            // example, with iNo 700 and a hit at 500 the gap is 200 and the line
                            // is drawn, while a hit at 300 is skipped.
                            if (iNo - iIndex < 360 && iIndex > iNoStart)
                            {
                                gf.DrawLine(p, pNow, pHit);
                            }
                        }
                        else//逆时针方向
                        {
                            // Pointer behind the start: the same search runs upward from iNo + 1
                            // toward iNoStart. Every index it reads is below iNoStart, so no upper
                            // bound check is needed.
                            iIndex = iNo + 1;
                            while (iIndex < iNoStart)
                            {
                                if (!pProtectField[iIndex].IsEmpty)
                                {
                                    pHit = pProtectField[iIndex];
                                    break;
                                }
                                iIndex++;
                            }

                            if (iIndex < iNoStart && iIndex - iNo < 360)
                            {
                                gf.DrawLine(p, pNow, pHit);
                            }
                        }
                    }
                    else//双线
                    {
                        // Double line: whether the pointer is at or before pNext sets the search
                        // direction. Unlike the single-line case, a missing or too-distant hit
                        // falls back to a line to the origin instead of drawing nothing.
                        if (iNo <= iNext)
                        {
                            iIndex = iNo - 1;
                            while (iIndex > iNoStart)
                            {
                                if (!pProtectField[iIndex].IsEmpty)
                                {
                                    pHit = pProtectField[iIndex];
                                    break;
                                }
                                iIndex--;
                            }
                            // iIndex > iNoStart means a stored point was found, and the 360-ID
                            // check then chooses between that point and the origin.
                            if (iIndex > iNoStart)
                            {
                                if (iNo - iIndex < 360)
                                {
                                    gf.DrawLine(p, pNow, pHit);
                                }
                                else
                                {
                                    gf.DrawLine(p, pNow, p0);
                                }
                            }
                            else
                                gf.DrawLine(p, pNow, p0);
                        }
                        else
                        {
                            // Upward search for the double line when the pointer is past pNext.
                            // The line is drawn from the hit to the pointer, and the end order
                            // does not change the dotted result.
                            iIndex = iNo + 1;
                            while (iIndex < iNoStart)
                            {
                                if (!pProtectField[iIndex].IsEmpty)
                                {
                                    pHit = pProtectField[iIndex];
                                    break;
                                }
                                iIndex++;
                            }

                            if (iIndex < iNoStart)
                            {
                                if (iIndex - iNo < 360)
                                {
                                    gf.DrawLine(p, pHit, pNow);
                                }
                                else
                                {
                                    gf.DrawLine(p, pNow, p0);
                                }
                            }
                            else
                                gf.DrawLine(p, pNow, p0);
                        }
                    }
                }
                else if (iFieldSelected == 1)//警告区域
                {
                    // Same logic as the protect branch above, run on pAlarmField.
                    if (iNext == -1)//单线
                    {
                        if (iNo > iNoStart)//顺时针方向
                        {
                            iIndex = iNo - 1;
                            while (iIndex > iNoStart)
                            {
                                if (iIndex > Program.iPointCount - 1)
                                {
                                    ;
                                }
                                else
                                {
                                    if (!pAlarmField[iIndex].IsEmpty)
                                    {
                                        pHit = pAlarmField[iIndex];
                                        break;
                                    }
                                }
                                iIndex--;
                            }

                            if (iNo - iIndex < 360 && iIndex > iNoStart)
                            {
                                gf.DrawLine(p, pNow, pHit);
                            }
                        }
                        else//逆时针方向
                        {
                            iIndex = iNo + 1;
                            while (iIndex < iNoStart)
                            {
                                if (!pAlarmField[iIndex].IsEmpty)
                                {
                                    pHit = pAlarmField[iIndex];
                                    break;
                                }
                                iIndex++;
                            }

                            if (iIndex < iNoStart && iIndex - iNo < 360)
                            {
                                gf.DrawLine(p, pNow, pHit);
                            }
                        }
                    }
                    else//双线
                    {
                        if (iNo <= iNext)
                        {
                            iIndex = iNo - 1;
                            while (iIndex > iNoStart)
                            {
                                if (!pAlarmField[iIndex].IsEmpty)
                                {
                                    pHit = pAlarmField[iIndex];
                                    break;
                                }
                                iIndex--;
                            }
                            if (iIndex > iNoStart)
                            {
                                if (iNo - iIndex < 360)
                                {
                                    gf.DrawLine(p, pNow, pHit);
                                }
                                else
                                {
                                    gf.DrawLine(p, pNow, p0);
                                }
                            }
                            else
                                gf.DrawLine(p, pNow, p0);
                        }
                        else
                        {
                            iIndex = iNo + 1;
                            while (iIndex < iNoStart)
                            {
                                if (!pAlarmField[iIndex].IsEmpty)
                                {
                                    pHit = pAlarmField[iIndex];
                                    break;
                                }
                                iIndex++;
                            }

                            if (iIndex < iNoStart)
                            {
                                if (iIndex - iNo < 360)
                                {
                                    gf.DrawLine(p, pHit, pNow);
                                }
                                else
                                {
                                    gf.DrawLine(p, pNow, p0);
                                }
                            }
                            else
                                gf.DrawLine(p, pNow, p0);
                        }
                    }
                }
                else//新增的外围检查圈
                {
                    // Same logic run on pProtectZone3, reached for any iFieldSelected other than 0
                    // or 1.
                    if (iNext == -1)//单线
                    {
                        if (iNo > iNoStart)//顺时针方向
                        {
                            iIndex = iNo - 1;
                            while (iIndex > iNoStart)
                            {
                                if (iIndex > Program.iPointCount - 1)
                                {
                                    ;
                                }
                                else
                                {
                                    if (!pProtectZone3[iIndex].IsEmpty)
                                    {
                                        pHit = pProtectZone3[iIndex];
                                        break;
                                    }
                                }
                                iIndex--;
                            }

                            if (iNo - iIndex < 360 && iIndex > iNoStart)
                            {
                                gf.DrawLine(p, pNow, pHit);
                            }
                        }
                        else//逆时针方向
                        {
                            iIndex = iNo + 1;
                            while (iIndex < iNoStart)
                            {
                                if (!pProtectZone3[iIndex].IsEmpty)
                                {
                                    pHit = pProtectZone3[iIndex];
                                    break;
                                }
                                iIndex++;
                            }

                            if (iIndex < iNoStart && iIndex - iNo < 360)
                            {
                                gf.DrawLine(p, pNow, pHit);
                            }
                        }
                    }
                    else//双线
                    {
                        if (iNo <= iNext)
                        {
                            iIndex = iNo - 1;
                            while (iIndex > iNoStart)
                            {
                                if (!pProtectZone3[iIndex].IsEmpty)
                                {
                                    pHit = pProtectZone3[iIndex];
                                    break;
                                }
                                iIndex--;
                            }
                            if (iIndex > iNoStart)
                            {
                                if (iNo - iIndex < 360)
                                {
                                    gf.DrawLine(p, pNow, pHit);
                                }
                                else
                                {
                                    gf.DrawLine(p, pNow, p0);
                                }
                            }
                            else
                                gf.DrawLine(p, pNow, p0);
                        }
                        else
                        {
                            iIndex = iNo + 1;
                            while (iIndex < iNoStart)
                            {
                                if (!pProtectZone3[iIndex].IsEmpty)
                                {
                                    pHit = pProtectZone3[iIndex];
                                    break;
                                }
                                iIndex++;
                            }

                            if (iIndex < iNoStart)
                            {
                                if (iIndex - iNo < 360)
                                {
                                    gf.DrawLine(p, pHit, pNow);
                                }
                                else
                                {
                                    gf.DrawLine(p, pNow, p0);
                                }
                            }
                            else
                                gf.DrawLine(p, pNow, p0);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Switches to the select tool: it drops the current selection and clears the move and end
        /// anchors and the start ID. Unlike the drawing tools, it leaves pNow, pNext and the pie
        /// points as they are and does not request a repaint.
        /// </summary>
        private void tsbSelect_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            iToolType = 0;
            InitTools();
            pMoveStart = PointF.Empty;

            iNoStart = 0;
            pEnd = PointF.Empty;
            iNoEnd = 0;
        }

        /// <summary>
        /// Switches to freehand (tool 1) and clears every shared editing point, so the first press
        /// starts a new stroke. The repaint removes any old preview.
        /// </summary>
        private void tsbFreehand_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            iToolType = 1;
            InitTools();
            pNow = PointF.Empty;
            pNext = PointF.Empty;
            pStart = PointF.Empty;
            pEnd = PointF.Empty;
            iNoEnd = 0;
            iNoStart = 0;
            pMoveStart = PointF.Empty;

            // new PointF() is (0,0), the same value as PointF.Empty, so the pie anchors count as
            // unset.
            pPieStart = new PointF();
            pPieEnd = new PointF();
            picMain.Invalidate();
        }

        /// <summary>
        /// Switches to the line tool (2) with the same reset as freehand. DrawTempLine draws
        /// nothing until pNow is set again.
        /// </summary>
        private void tsbLine_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            iToolType = 2;
            InitTools();
            pNow = PointF.Empty;
            pNext = PointF.Empty;
            pStart = PointF.Empty;
            pEnd = PointF.Empty;
            iNoEnd = 0;
            iNoStart = 0;
            pMoveStart = PointF.Empty;

            pPieStart = new PointF();
            pPieEnd = new PointF();
            picMain.Invalidate();
        }

        private void tsbPie_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            // Here InitTools runs before iToolType changes to 3, so it still sees the previous
            // tool value. The freehand and line handlers set the tool first.
            InitTools();
            iToolType = 3;
            pNow = PointF.Empty;
            pNext = PointF.Empty;
            pStart = PointF.Empty;
            pEnd = PointF.Empty;
            iNoEnd = 0;
            iNoStart = 0;
            pMoveStart = PointF.Empty;
            pPieStart = new PointF();
            pPieEnd = new PointF();
            picMain.Invalidate();
        }

        /// <summary>
        /// Finds the stored points just outside the current selection in the edited field. iRight
        /// becomes the nearest non-empty index below the lowest selected ID, and iLeft the nearest
        /// above the highest. For selected IDs 40, 42 and 45, with stored points at 37 and 50, the
        /// results are iRight 37 and iLeft 50.
        /// </summary>
        private void findTwoBoundsNumber()
        {
            int iMin, iMax;
            // alSelected must hold at least one entry, because item 0 is read before any count
            // check and an empty list throws here.
            Selectedpoint sp = (Selectedpoint)alSelected[0];
            iMin = sp.id;
            iMax = sp.id;
            for (int i = 1; i < alSelected.Count; i++)
            {
                sp = (Selectedpoint)alSelected[i];
                if (iMin > sp.id) iMin = sp.id;
                if (iMax < sp.id) iMax = sp.id;
            }
            // If no stored point exists on a side, the matching iRight or iLeft keeps its earlier
            // value instead of being reset. An iFieldSelected outside 0 to 2 changes neither.
            if (iFieldSelected == 0)
            {
                for (int i = iMin - 1; i >= 0; i--)
                {
                    if (pProtectField[i] != PointF.Empty)
                    {
                        iRight = i;
                        break;
                    }
                }
                for (int i = iMax + 1; i < Program.iPointCount; i++)
                {
                    if (pProtectField[i] != PointF.Empty)
                    {
                        iLeft = i;
                        break;
                    }
                }
            }
            else if (iFieldSelected == 1)
            {
                for (int i = iMin - 1; i >= 0; i--)
                {
                    if (pAlarmField[i] != PointF.Empty)
                    {
                        iRight = i;
                        break;
                    }
                }
                for (int i = iMax + 1; i < Program.iPointCount; i++)
                {
                    if (pAlarmField[i] != PointF.Empty)
                    {
                        iLeft = i;
                        break;
                    }
                }
            }
            else if (iFieldSelected == 2)
            {
                for (int i = iMin - 1; i >= 0; i--)
                {
                    if (pProtectZone3[i] != PointF.Empty)
                    {
                        iRight = i;
                        break;
                    }
                }
                for (int i = iMax + 1; i < Program.iPointCount; i++)
                {
                    if (pProtectZone3[i] != PointF.Empty)
                    {
                        iLeft = i;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Applies the pressed mouse button according to the active tool. Tools 1, 2, 3 and 6 react
        /// only to the left button, and the select tool (0) reacts to any button.
        /// </summary>
        private void picMain_MouseDown(object sender, MouseEventArgs e)
        {
            switch (iToolType)
            {
                case 0:

                    // A press on something already selected starts a drag from this point and
                    // keeps the current selection.
                    if (IsInSelectedPoints(e.Location) || IsInSelectedHandRails(e.Location))
                    {
                        bMovePoint = true;
                        pMoveStart = e.Location;
                    }
                    else
                    {
                        bMovePoint = false;

                        pMoveStart = PointF.Empty;
                        alSelected.Clear();

                        // A press elsewhere begins a new selection rectangle anchored at the
                        // click; its size is set later as the mouse moves.
                        recSelected = new RectangleF();
                        recSelected.X = e.Location.X;
                        recSelected.Y = e.Location.Y;
                        pSelRectLeft = e.Location;
                        #region 显示雷达
                        //删除选中
                        for (int i = 0; i < ps.HandRails.Count; i++)
                        {
                            // Each rail is read, changed and stored back in the list. If HandRail
                            // is a value type, changing only the copy read from the list would
                            // leave the stored entry as it was.
                            HandRail hr = ps.HandRails[i];
                            hr.Selected = false;
                            ps.HandRails[i] = hr;
                        }

                        SelectedHandRailsCount = 0;


                        // Hit test for rails: a square of side Width * 100 / dScale centred on the
                        // rail's screen position. For example, Width 50 at dScale 100 gives a
                        // 50-pixel square, so the click must be within 25 pixels on both axes.
                        // Only the first matching rail is selected.
                        for (int i = 0; i < ps.HandRails.Count; i++)
                        {
                            PointF pTmpLaserScr = PhysicsToScreen(new PointF((float)ps.HandRails[i].X, (float)ps.HandRails[i].Y));
                            double dLaserScrRadius = ps.HandRails[i].Width * 100 / dScale;
                            if (e.Location.X > pTmpLaserScr.X - dLaserScrRadius / 2 &&
                                e.Location.X < pTmpLaserScr.X + dLaserScrRadius / 2 &&
                                e.Location.Y > pTmpLaserScr.Y - dLaserScrRadius / 2 &&
                                e.Location.Y < pTmpLaserScr.Y + dLaserScrRadius / 2)
                            {
                                SelectedHandRailsCount++;
                                HandRail hrTmp = ps.HandRails[i];
                                hrTmp.Selected = true;
                                ps.HandRails[i] = hrTmp;

                                break;
                            }
                        }
                        #endregion

                        // Point hit test in the edited field: a 7-by-7-pixel box (±3) around each
                        // stored point, where the lowest matching index wins. The hit becomes the
                        // current point (pCurrentSelectPoint and iCurrentSelectPointId) and the
                        // only entry in alSelected.
                        if (iFieldSelected == 0)
                        {
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                if (e.X <= pProtectField[i].X + 3 &&
                                   e.X >= pProtectField[i].X - 3 &&
                                   e.Y <= pProtectField[i].Y + 3 &&
                                    e.Y >= pProtectField[i].Y - 3
                                    )
                                {
                                    Selectedpoint srpt = new Selectedpoint();
                                    srpt.id = i;
                                    srpt.p = pProtectField[i];
                                    pCurrentSelectPoint = srpt.p;
                                    iCurrentSelectPointId = srpt.id;
                                    alSelected.Add(srpt);
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 1)
                        {
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                if (e.X <= pAlarmField[i].X + 3 &&
                                   e.X >= pAlarmField[i].X - 3 &&
                                   e.Y <= pAlarmField[i].Y + 3 &&
                                    e.Y >= pAlarmField[i].Y - 3
                                    )
                                {
                                    Selectedpoint sp = new Selectedpoint();
                                    sp.id = i;
                                    sp.p = pAlarmField[i];
                                    pCurrentSelectPoint = sp.p;
                                    iCurrentSelectPointId = sp.id;
                                    alSelected.Add(sp);
                                    break;
                                }
                            }
                        }
                        else if (iFieldSelected == 2)
                        {
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                if (e.X <= pProtectZone3[i].X + 3 &&
                                   e.X >= pProtectZone3[i].X - 3 &&
                                   e.Y <= pProtectZone3[i].Y + 3 &&
                                    e.Y >= pProtectZone3[i].Y - 3
                                    )
                                {
                                    Selectedpoint sp = new Selectedpoint();
                                    sp.id = i;
                                    sp.p = pProtectZone3[i];
                                    pCurrentSelectPoint = sp.p;
                                    iCurrentSelectPointId = sp.id;
                                    alSelected.Add(sp);
                                    break;
                                }
                            }
                        }


                    }
                    // If the click selected a point or rail, a drag starts at once, so a single
                    // press can both select and begin moving. Otherwise the move anchor is cleared
                    // and only the selection rectangle remains.
                    if (alSelected.Count <= 0 && SelectedHandRailsCount <= 0)
                    {
                        pMoveStart = PointF.Empty;
                    }
                    else
                    {
                        bMovePoint = true;
                        pMoveStart = e.Location;
                    }
                    InitTools();
                    picMain.Invalidate();

                    break;
                // Freehand: the click is turned into an angle, stored in the shared dAngel field,
                // and a field point for that angle. A non-empty point is written into the edited
                // array at its angle ID, replacing whatever was stored there, and that ID becomes
                // iNoStart for the previews.
                case 1:
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        pEnd = PointF.Empty;

                        dAngel = getAngel(e.X, e.Y);
                        pStart = getPoint(dAngel, e.X, e.Y);

                        if (!pStart.IsEmpty)
                        {
                            iNoStart = getAngleID(dAngel);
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
                    }
                    break;
                // Line tool: the click goes to InsertLine with the array being edited, where
                // iFieldSelected 0 means protect, 1 alarm and any other value the zone 3 array.
                case 2:
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        if (iFieldSelected == 0)
                        {
                            InsertLine((float)e.X, (float)e.Y, pProtectField);
                        }
                        else if (iFieldSelected == 1)
                        {
                            InsertLine((float)e.X, (float)e.Y, pAlarmField);
                        }
                        else
                        {
                            InsertLine((float)e.X, (float)e.Y, pProtectZone3);
                        }
                    }
                    break;
                // Pie tool: SetPieStart records the pie's starting point from the click in the
                // edited array, and the repaint shows the arc preview.
                case 3://add pie
                    if (e.Button == MouseButtons.Left)
                    {
                        if (iFieldSelected == 0)
                        {
                            SetPieStart(e.Location, pProtectField);
                        }
                        else if (iFieldSelected == 1)
                        {
                            SetPieStart(e.Location, pAlarmField);
                        }
                        else
                            SetPieStart(e.Location, pProtectZone3);

                        picMain.Invalidate();
                    }
                    break;
                // Places a hand rail at the clicked angle, clamped into the scan range running
                // from -dStartAngle to dEndAngle.
                case 6://手柄
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        int iIndex = 0;
                        double dHandRailAngle = 0d;
                        double dHandRailPolarDistance = 0d;
                        HandRail hr = new HandRail();
                        dHandRailAngle = getAngel(e.X, e.Y);
                        // Angles above dEndAngle up to 270 + dStartAngle snap to dEndAngle, and
                        // angles above 270 + dStartAngle snap to -dStartAngle. With start 45 and
                        // end 225, a click at 250 or at 300 degrees becomes 225.
                        if (dHandRailAngle > Program.dEndAngle && dHandRailAngle <= 270 + Program.dStartAngle)
                        {
                            dHandRailAngle = Program.dEndAngle;
                        }
                        else if (dHandRailAngle > 270)
                        {
                            dHandRailAngle = -Program.dStartAngle;
                        }

                        iIndex = getAngleID(dHandRailAngle);

                        // getPoint returns a screen point, which is then converted to physical
                        // units. After this, the shared pStart holds physical coordinates, unlike
                        // the screen point the other tools keep in it.
                        pStart = getPoint(dHandRailAngle, e.X, e.Y);

                        pStart = this.ScreenToPhysics(pStart);

                        // Distance from the physical origin, so a rail at (300, 400) has polar
                        // distance 500. New rails always get width 50 in physical units.
                        dHandRailPolarDistance = Math.Sqrt(pStart.X * pStart.X + pStart.Y * pStart.Y);

                        hr.OrderIndex = iIndex;
                        hr.Angle = dHandRailAngle;
                        hr.PolarDistance = dHandRailPolarDistance;
                        hr.X = pStart.X;
                        hr.Y = pStart.Y;
                        hr.Width = 50;


                        // The first rail already at this angle ID is removed before the new one is
                        // added, so a click on an occupied angle replaces that rail instead of
                        // adding a second one.
                        for (int i = 0; i < ps.HandRails.Count; i++)
                        {
                            if (ps.HandRails[i].OrderIndex == hr.OrderIndex)
                            {
                                ps.HandRails.RemoveAt(i);
                                break;
                            }
                        }

                        ps.HandRails.Add(hr);
                        picMain.Invalidate();
                    }
                    break;
                // Protect-zone rectangle tool: a left press resets the rectangle and anchors both
                // it and pSelRectLeft at the click in screen pixels. Its size is left at zero
                // here.
                case 7://画保护区域

                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        SelectedProtectZoneRect = new RectangleF();
                        pSelRectLeft = e.Location;
                        SelectedProtectZoneRect.Location = e.Location;
                    }
                    break;

                default: break;

            }
        }

        //绘制扫描点
        private void DrawScanData(PointF[] pts, Graphics g)
        {
            // Draws the live scan as 4-by-4-pixel squares in the first colour of cls, centred on
            // each point converted from physical to screen coordinates. It reads ptsScan for
            // indexes 0 to iPointCount - 1, so that array must have at least that many entries.
            // Points that convert to an empty PointF are skipped.
            try
            {
                SolidBrush sb = new SolidBrush(cls[0]);
                RectangleF rec;
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    PointF p = PhysicsToScreen(ptsScan[i]);
                    if (p.IsEmpty)
                        continue;
                    rec = new RectangleF(p.X - 2, p.Y - 2, 4, 4);
                    g.FillRectangle(sb, rec);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("选择点绘制错误！");
            }
        }

        //绘制手柄
        private void DrawHandRails(List<HandRail> hds, Graphics g)
        {
            try
            {
                // Each rail is drawn as a circle whose diameter is its physical Width converted
                // with the current dScale. At dScale 100, a rail of width 50 is 50 pixels across.
                // Selected rails are purple and the rest black.
                double dOffset = 0d;
                SolidBrush sb = new SolidBrush(Color.Black);
                SolidBrush sbSelected = new SolidBrush(Color.Purple);
                RectangleF rec;
                for (int i = 0; i < hds.Count; i++)
                {
                    PointF p = PhysicsToScreen(new PointF((float)hds[i].X, (float)hds[i].Y));
                    // Rails whose screen position comes out empty are skipped, in the same way as
                    // scan points.
                    if (p.IsEmpty)
                        continue;
                    dOffset = hds[i].Width * 100 / dScale;
                    rec = new RectangleF(p.X - (float)dOffset / 2, p.Y - (float)dOffset / 2, (float)dOffset, (float)dOffset);
                    if (!hds[i].Selected)
                    {
                        g.FillEllipse(sb, rec);
                    }
                    else
                    {
                        g.FillEllipse(sbSelected, rec);
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure, the same fixed message box as the scan point drawing is shown,
                // and the rails after the failing one are not drawn.
                MessageBox.Show("选择点绘制错误！");
            }
        }

        //绘制保护区域矩形
        private void DrawSelectedProtectRectangle(Graphics g)
        {
            // Outlines the protect-zone rectangle in gold. The stored Location is read as a
            // physical point and converted to the screen, and the width and height are treated as
            // physical lengths and scaled by 100 / dScale. For example, a width of 2000 at dScale
            // 1000 gives 200 pixels.
            RectangleF rec = new RectangleF();
            rec.Location = PhysicsToScreen(SelectedProtectZoneRect.Location);
            rec.Width = (float)(SelectedProtectZoneRect.Width * 100f / dScale);
            rec.Height = (float)(SelectedProtectZoneRect.Height * 100f / dScale);
            g.DrawRectangle(Pens.Gold, rec.X, rec.Y, rec.Width, rec.Height);
        }
    }
}
