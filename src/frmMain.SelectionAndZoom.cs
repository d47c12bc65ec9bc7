/*
 * Scrolls and zooms the main drawing panel, and handles rubber-band selection and deletion of zone
 * points and hand rails. The three screen-space point arrays come from fsCurrent's physical points
 * through PhysicsToScreen. Zooming changes the grid's real width, recomputes dScale and rebuilds
 * those arrays. Scrolling shifts the same arrays, the copied points and the calibration points by
 * one pixel offset. Selection collects the screen points inside recSelected into alSelected, which
 * the drawing and delete handlers then read.
 */
namespace RALTAVEL
{
    public partial class frmMain
    {
        private void btLeft_Click(object sender, System.EventArgs e)
        {

#region Scroll Panel Left


            // Selected entries hold screen coordinates taken before the shift, so they are dropped
            // rather than left pointing at old positions.
            alSelected.Clear();

            //The amount that we'll scroll right
            //visible part plus the amount in pixels that the distance on the other side of grid
            System.Drawing.PointF p = new System.Drawing.Point(picMain.Width + ps.iGridWidth, 10);

            double d;
            // The step is normally one grid width. When the point one grid past the right edge
            // maps beyond ±150000 physical units, d becomes the gap between the panel's right edge
            // and the screen X of physical 150000.
            if (System.Math.Abs(ScreenToPhysics(p).X) > 150000)
            {
                System.Drawing.PointF p2 = new System.Drawing.PointF(150000, 10);
                d = PhysicsToScreen(p2).X - picMain.Width;
            }
            else
            {
                d = ps.iGridWidth;
            }

            //Move the center
            iCenterX -= (float)d;

            //Move the points
            //Protect field has changed
            for (int i = 0; i < Program.iPointCount; i++)
            {
                // Empty entries mark deleted points and are skipped. Shifting X would make them
                // non-empty and bring the point back.
                if (!pAlarmField[i].IsEmpty) pAlarmField[i].X -= (float)d;

                if (!pProtectField[i].IsEmpty) pProtectField[i].X -= (float)d;

                if (!pProtectZone3[i].IsEmpty) pProtectZone3[i].X -= (float)d;
            }

            //Paste points
            if (alCopied.Count > 0)
            {
                Selectedpoint s;
                for (int i = 0; i < alCopied.Count; i++)
                {
                    // Copied points move by the same offset, so they stay aligned with the shifted
                    // field points.
                    s = (Selectedpoint)alCopied[i];
                    s.p.X -= (float)d;
                    alCopied[i] = s;
                }
            }

            //Calibration points
            if (iToolType == 2 && !pStart.IsEmpty)
            {
                pStart.X -= (float)d;
                pNext.X -= (float)d;
            }

            picMain.Invalidate();
#endregion
        }

        private void tsbZoomout_Click(object sender, System.EventArgs e)
        {
            // Order matters here: RebuildPoints discards the screen arrays and regenerates them
            // from fsCurrent.
            SerializeNow();

            // Halves, rounds down to a multiple of 5, and keeps at least 5. For example, 35
            // becomes 17 and then 15, while 5 becomes 2, then 0, and is raised back to 5.
            ps.iGridWidthReal /= 2;
            ps.iGridWidthReal = (ps.iGridWidthReal / 5) * 5;
            if (ps.iGridWidthReal < 5) ps.iGridWidthReal = 5;

            RebuildPoints();

            // The calibration line's ends are re-read from the rebuilt array at iNext and
            // iNoStart, because the old values are at the previous scale. Field 0 is the protect
            // field, 1 the alarm field and 2 the third zone.
            if (iToolType == 2 && !pStart.IsEmpty)
            {
                if (iFieldSelected == 0)
                {
                    pNext = pProtectField[iNext];
                    pStart = pProtectField[iNoStart];
                }
                else if (iFieldSelected == 1)
                {
                    pNext = pAlarmField[iNext];
                    pStart = pAlarmField[iNoStart];
                }
                else if (iFieldSelected == 2)
                {
                    pNext = pProtectZone3[iNext];
                    pStart = pProtectZone3[iNoStart];
                }
            }

            picMain.Invalidate();

        }

        private void tsbZoomin_Click(object sender, System.EventArgs e)
        {
            SerializeNow();

            // Zooming in doubles the width up to 5000 and does not round to a multiple of 5, so in
            // and out steps are not exact inverses.
            ps.iGridWidthReal *= 2;
            if (ps.iGridWidthReal > 5000) ps.iGridWidthReal = 5000;
            RebuildPoints();

            if (iToolType == 2 && !pStart.IsEmpty)
            {
                if (iFieldSelected == 0)
                {
                    pNext = pProtectField[iNext];
                    pStart = pProtectField[iNoStart];
                }
                else if (iFieldSelected == 1)
                {
                    pNext = pAlarmField[iNext];
                    pStart = pAlarmField[iNoStart];
                }
                else if (iFieldSelected == 2)
                {
                    pNext = pProtectZone3[iNext];
                    pStart = pProtectZone3[iNoStart];
                }
            }

            picMain.Invalidate();
        }

        private void RebuildPoints()
        {
            //Re-pop the point arrays
            alSelected.Clear();

            // For example, an iGridWidthReal of 100 and an iGridWidth of 50 give dScale = 10000 /
            // 50 = 200.
            dScale = (ps.iGridWidthReal * 100) / ps.iGridWidth;

            pAlarmField   = new System.Drawing.PointF[Program.iPointCount];
            pProtectField = new System.Drawing.PointF[Program.iPointCount];
            pProtectZone3 = new System.Drawing.PointF[Program.iPointCount];

            for (int i = 0; i < Program.iPointCount; i++)
            {
                // pProtectField is built from zone 1 and pAlarmField from zone 2, and every index
                // is converted, including empty ones.
                pProtectField[i] = PhysicsToScreen(fsCurrent.pfProtectZone1[i]);
                pAlarmField[i] = PhysicsToScreen(fsCurrent.pfProtectZone2[i]);
                pProtectZone3[i] = PhysicsToScreen(fsCurrent.pfProtectZone3[i]);
            }
        }

        //recSelected has scale on screen...
        private void DrawSelectedRectangle(System.Drawing.Graphics g)
        {
            //Draw the rectangle that shows what's selected

            try
            {
                System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Blue, 1);
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                // recSelected is in screen pixels, and any drawing exception is swallowed.
                g.DrawRectangle(p, recSelected.X, recSelected.Y, recSelected.Width, recSelected.Height);
            }
            catch (System.Exception ex) { }
        }

        private void DrawSelectedPoints(System.Drawing.Graphics g)
        {
            //Draw a rectagle around the selected points, if there are selected points
            try
            {
                for (int i = 0; i < alSelected.Count; i++)
                {
                    Selectedpoint sp = (Selectedpoint)alSelected[i];
                    System.Drawing.PointF p = sp.p;

                    // Each selected point gets a 6×6 square centred on it.
                    System.Drawing.RectangleF rec = 
                        new System.Drawing.RectangleF(p.X - 3, p.Y - 3, 6, 6);

                    g.DrawRectangle(
                        new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.Green), 3), 
                        rec.X, rec.Y, rec.Width, rec.Height);
                }
            }
            catch (System.Exception ex) { }
        }
        
        private int GetSelectedPoints(System.Drawing.PointF[] pts)
        {
            //Select points that are encompassed in the rectangle
            try
            {
                // Appends to alSelected without clearing it, so the return value is the total
                // selected count and not just this array's matches. Each sp.id is the index into
                // pts, which delete later uses.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    //See if the point is in the selection
                    if (pts[i].X >= recSelected.Left && pts[i].X <= recSelected.Right &&
                        pts[i].Y >= recSelected.Top && pts[i].Y <= recSelected.Bottom)
                    {
                        Selectedpoint sp = new Selectedpoint();
                        sp.id = i;
                        sp.p = pts[i];
                        alSelected.Add(sp);
                    }
                }

                // Delete and Copy are enabled only while something is selected.
                tsbDelete.Enabled = alSelected.Count > 0;
                tsbCopy.Enabled = alSelected.Count > 0;

                return alSelected.Count;
            }
            catch (System.Exception e)
            {
                return 0;
            }
        }

        private int GetSelectedHandRails(System.Collections.Generic.List<HandRail> hrs)
        {
            //Select points that are encompassed in the rectangle
            try
            {
                System.Drawing.PointF p = new System.Drawing.PointF();
                // Only the counter is reset. Rails already flagged Selected keep their flag even
                // if they now lie outside the rectangle.
                SelectedHandRailsCount = 0;
                HandRail hr;
                for (int i = 0; i < hrs.Count; i++)
                {
                    // Rail positions are physical, so they are mapped to screen before the
                    // rectangle test. An exception returns -1.
                    p = PhysicsToScreen(new System.Drawing.PointF((float)hrs[i].X, (float)hrs[i].Y));

                    if (p.X >= recSelected.Left && p.X <= recSelected.Right &&
                        p.Y >= recSelected.Top && p.Y <= recSelected.Bottom)
                    {
                        hr = hrs[i];
                        hr.Selected = true;
                        hrs[i] = hr;
                        SelectedHandRailsCount++;
                    }
                }

                return SelectedHandRailsCount;
            }
            catch (System.Exception e)
            {
                return -1;
            }
        }

        private void tsbDelete_Click(object sender, System.EventArgs e)
        {
            if (alSelected.Count > 0)
            {
                Selectedpoint sp;
                for (int i = 0; i < alSelected.Count; i++)
                {
                    sp = (Selectedpoint)alSelected[i];

                    // Any value other than 0 or 1 targets the third zone.
                    if (iFieldSelected == 0)
                    {
                        pProtectField[sp.id] = System.Drawing.PointF.Empty;
                    }
                    else if (iFieldSelected == 1)
                    {
                        pAlarmField[sp.id] = System.Drawing.PointF.Empty;
                    }
                    else
                    {
                        pProtectZone3[sp.id] = System.Drawing.PointF.Empty;
                    }
                }

                // The edit flag is set first, then the data is serialized, and only then is the
                // undo step recorded.
                bPointsEdited = true;
                SerializeNow();
                saveRedoOrUndoStep();

                bSaved = false;

                //Clear the field so we don't paste at the old location
                alSelected.Clear();
            }

            if (ps.HandRails.Count > 0)
            {
                // Runs backwards so RemoveAt does not shift indices that have not been visited
                // yet.
                for (int i = ps.HandRails.Count-1; i >=0; i--)
                {
                    if (ps.HandRails[i].Selected)
                    {
                        ps.HandRails.RemoveAt(i);
                        bSaved = false;
                    }
                }
            }

            // Both buttons are disabled whether or not anything was removed.
            tsbDelete.Enabled = false;
            tsbCopy.Enabled = false;
            picMain.Invalidate();
        }
    }
}
