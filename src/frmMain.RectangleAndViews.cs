/*
 * Handles the main form's drawing toolbar, its preview boxes and the start of a configuration
 * download. Shapes are written into one of three point arrays chosen by iFieldSelected (0, 1 or
 * 2). Each array holds Program.iPointCount slots, and a point's slot comes from its angle. After
 * an edit, the handlers call SerializeNow and invalidate the picture boxes so their Paint handlers
 * redraw. The four preview boxes and the full-area box draw through shared helpers. The download
 * handler resets shared status fields before it starts ThreadFun on a worker thread, which then
 * works on those same fields.
 */
using System;
using System.Management;
using System.Net.Sockets;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Microsoft.Reporting.WinForms;

namespace RALTAVEL
{
    /// <summary>
    /// frmMain 主窗体类，实现画图、读取数据、写入数据的交互界面
    /// </summary>
    public partial class frmMain : Form
    {
        #region 控件事件

        /// <summary>
        /// 画矩形工具按钮处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRectangle_Click(object sender, EventArgs e)
        {
            // Switches to the rectangle tool. It drops the selection and every in-progress line
            // point before the dialog opens, so no half-drawn line is left behind; the Invalidate
            // erases its preview from the canvas.
            iToolType = 4;
            alSelected.Clear();
            InitTools();
            pNow = pNext = pStart = pEnd = PointF.Empty;
            iNoEnd = 0;
            iNoStart = 0;
            pMoveStart = PointF.Empty;
            pPieStart = pPieEnd = new PointF();
            picMain.Invalidate();
            // The dialog is given the field being edited and the work mode. Nothing changes unless
            // it returns OK.
            frmRectangle frmR = new frmRectangle(iFieldSelected, ps.WorkMode);
            if (frmR.ShowDialog() == DialogResult.OK)
            {
                EditStep stepEdit = new EditStep();
                stepEdit.pProtect = new PointF[Program.iPointCount];
                stepEdit.pAlarm = new PointF[Program.iPointCount];


                double dLength = Convert.ToDouble(frmR.txtLength.Text);
                double dLeft = Convert.ToDouble(frmR.txtLeft.Text);
                double dRight = Convert.ToDouble(frmR.txtRight.Text);
                PointF[] ptsScreen = new PointF[4];
                // Corners go counter-clockwise in physical space: right edge at +dRight, left edge
                // at -dLeft, from 0 out to dLength. For example, length 2000, left 500 and right
                // 700 give (700,0), (700,2000), (-500,2000) and (-500,0) before conversion to
                // screen coordinates.
                ptsScreen[0] = PhysicsToScreen(new PointF((float)dRight, 0));
                ptsScreen[1] = PhysicsToScreen(new PointF((float)dRight, (float)dLength));
                ptsScreen[2] = PhysicsToScreen(new PointF((float)-dLeft, (float)dLength));
                ptsScreen[3] = PhysicsToScreen(new PointF((float)-dLeft, 0));

                // The chosen field array is replaced, not merged, so any earlier points in it are
                // lost. Only the four corner slots get values and every other slot stays at the
                // default (0,0).
                if (iFieldSelected == 0)
                {
                    pProtectField = new PointF[Program.iPointCount];
                    for (int i = 0; i < 4; ++i)
                    {
                        // The slot is the getAngel value plus Program.dStartAngle, divided by
                        // Program.dAngleResolution and truncated; the two factors of 100 cancel.
                        // For example, 10.3 + 45 with a resolution of 0.5 gives 55.3 / 0.5 =
                        // 110.6, which is slot 110. A result outside 0..iPointCount-1 throws. Two
                        // corners that land in the same slot leave only the later one.
                        int tt = (int)((getAngel(ptsScreen[i].X, ptsScreen[i].Y) + Program.dStartAngle) * 100 / (Program.dAngleResolution * 100));
                        pProtectField[tt] = ptsScreen[i];
                    }
                }
                else if (iFieldSelected == 1)
                {
                    pAlarmField = new PointF[Program.iPointCount];
                    for (int i = 0; i < 4; ++i)
                    {
                        int tt = (int)((getAngel(ptsScreen[i].X, ptsScreen[i].Y) + Program.dStartAngle) * 100 / (Program.dAngleResolution * 100));
                        pAlarmField[tt] = ptsScreen[i];
                    }
                }
                else if (iFieldSelected == 2)
                {
                    pProtectZone3 = new PointF[Program.iPointCount];
                    for (int i = 0; i < 4; ++i)
                    {
                        int tt = (int)((getAngel(ptsScreen[i].X, ptsScreen[i].Y) + Program.dStartAngle) * 100 / (Program.dAngleResolution * 100));
                        pProtectZone3[tt] = ptsScreen[i];
                    }
                }
                // With no current field set, the new array stays in place, but the edited flag,
                // serialization, undo step and the unchecking of the button are all skipped.
                if (iCurrentFieldSet == -1) return;
                // SerializeNow runs before saveRedoOrUndoStep, and bSaved is cleared last to mark
                // that there are unsaved changes.
                bPointsEdited = true;
                SerializeNow();
                saveRedoOrUndoStep();
                bSaved = false;
            }
            tsbRectangle.Checked = false;
        }

        /// <summary>
        /// 点之间连线工具按钮处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbEdit_Click(object sender, EventArgs e)
        {
            // Converts every slot of the selected field to physical coordinates. Any
            // iFieldSelected other than 0 or 1 selects pProtectZone3. The source array must hold
            // at least iPointCount entries or the loop throws.
            PointF[] p = new PointF[Program.iPointCount];
            PointF[] pOut;
            if (iFieldSelected == 0)
            {
                for (int i = 0; i < Program.iPointCount; ++i)
                {
                    p[i] = ScreenToPhysics(pProtectField[i]);
                }
                pOut = pProtectField;
            }
            else if (iFieldSelected == 1)
            {
                for (int i = 0; i < Program.iPointCount; ++i)
                {
                    p[i] = ScreenToPhysics(pAlarmField[i]);
                }
                pOut = pAlarmField;
            }
            else
            {
                for (int i = 0; i < Program.iPointCount; ++i)
                {
                    p[i] = ScreenToPhysics(pProtectZone3[i]);
                }
                pOut = pProtectZone3;
            }
            EditStep stepEdit = new EditStep();
            stepEdit.pProtect = new PointF[Program.iPointCount];
        

            // Clears the selection and redraws, then unchecks the button so that it acts as a
            // one-shot command, not a mode.
            alSelected.Clear();
            picMain.Invalidate();
            tsbEdit.Checked = false;
        }

        /// <summary>
        /// 获取最大的矩形
        /// </summary>
        /// <param name="pProtect"></param>
        /// <param name="pAlarm"></param>
        /// <param name="pProtect3"></param>
        /// <returns></returns>
        private RectangleF GetMaxRectangle(PointF[] pProtect, PointF[] pAlarm, PointF[] pProtect3)
        {
            // Returns the bounding box, in the arrays' own coordinates, of every slot of the zone
            // arrays. It is used by tsbShowAll_Click to choose the zoom.
            try
            {
                // All four bounds start at 0, so the box always contains the origin, and the empty
                // (0,0) slots of sparse arrays add nothing beyond it.
                float left = 0;
                float right = 0;
                float top = 0;
                float bottom = 0;
                // In _HEAD_TAIL mode only the first two arrays are scanned, so pProtect3 is never
                // read there. In any other mode all three must hold iPointCount entries.
                if (ps.WorkMode == WORKMODE._HEAD_TAIL)
                {
                    for (int i = 0; i < Program.iPointCount; ++i)
                    {
                        if (left > pProtect[i].X)
                            left = pProtect[i].X;
                        if (left > pAlarm[i].X)
                            left = pAlarm[i].X;

                        if (right < pProtect[i].X)
                            right = pProtect[i].X;
                        if (right < pAlarm[i].X)
                            right = pAlarm[i].X;

                        if (top > pProtect[i].Y)
                            top = pProtect[i].Y;
                        if (top > pAlarm[i].Y)
                            top = pAlarm[i].Y;

                        if (bottom < pProtect[i].Y)
                            bottom = pProtect[i].Y;
                        if (bottom < pAlarm[i].Y)
                            bottom = pAlarm[i].Y;
                    }
                }
                else
                {
                    for (int i = 0; i < Program.iPointCount; ++i)
                    {
                        if (left > pProtect[i].X)
                            left = pProtect[i].X;
                        if (left > pAlarm[i].X)
                            left = pAlarm[i].X;
                        if (left > pProtect3[i].X)
                            left = pProtect3[i].X;

                        if (right < pProtect[i].X)
                            right = pProtect[i].X;
                        if (right < pAlarm[i].X)
                            right = pAlarm[i].X;
                        if (right < pProtect3[i].X)
                            right = pProtect3[i].X;
                        if (top > pProtect[i].Y)
                            top = pProtect[i].Y;
                        if (top > pAlarm[i].Y)
                            top = pAlarm[i].Y;
                        if (top > pProtect3[i].Y)
                            top = pProtect3[i].Y;
                        if (bottom < pProtect[i].Y)
                            bottom = pProtect[i].Y;
                        if (bottom < pAlarm[i].Y)
                            bottom = pAlarm[i].Y;
                        if (bottom < pProtect3[i].Y)
                            bottom = pProtect3[i].Y;
                    }
                }
                // For example, X values from -300 to 500 and Y values from 100 to 900 give left
                // -300, right 500, top 0 and bottom 900, so the result is (-300, 0, 800, 900).
                return new RectangleF(left, top, right - left, bottom - top);
            }
            catch (Exception)
            {
                // Any failure, such as a null or short array, shows a message and returns an empty
                // rectangle, which converts implicitly to RectangleF.
                MessageBox.Show("获得最大显示区域错误！");
                return new Rectangle(0, 0, 0, 0);
            }
        }


        /// <summary>
        /// 显示所有已经编辑的矩形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbShowAll_Click(object sender, EventArgs e)
        {
            try
            {
                // SerializeNow runs first. The bounding box of fsCurrent's three zones then drives
                // ResetZeroPoint, adjustScale and RebuildPoints, in that order.
                SerializeNow();
                RectangleF rfTmp = GetMaxRectangle(fsCurrent.pfProtectZone1, fsCurrent.pfProtectZone2, fsCurrent.pfProtectZone3);

                ResetZeroPoint();
                adjustScale(rfTmp);
                RebuildPoints();

                // 更新数据
                if (iToolType == 2 && !pStart.IsEmpty)
                {
                    // With the line tool (iToolType 2) in progress, pNext and pStart are read
                    // again from the field array by their stored indices after the rebuild, so the
                    // rubber-band line matches the new scale.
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
            catch (Exception)
            {
                MessageBox.Show("全部显示出现错误!");
            }
        }

        /// <summary>
        /// 画矩形框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picView1_Paint(object sender, PaintEventArgs e)
        {
            // Each preview box draws the field set whose index it passes (0 to 3) into a region
            // based on half its width and its height minus 20.
            DrawPreview(e.Graphics, 120, 0, picView1.Width / 2, picView1.Height - 20);
            if (iCurrentFieldSet == 0 && ckbCase1.Checked)
            {
                // The blue frame marks the preview of the current field set, and only while that
                // set's checkbox is ticked. It is inset 2 px and sized width-9 by height-9 so that
                // it stays inside the client area; a 200×150 box gets (2,2,191,141).
                Rectangle border = new Rectangle(2, 2, picView1.Width - 9, picView1.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, border);
            }
        }

        private void picView2_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120, 1, picView2.Width / 2, picView2.Height - 20);
            if (iCurrentFieldSet == 1 && ckbCase2.Checked)
            {
                Rectangle border = new Rectangle(2, 2, picView2.Width - 9, picView2.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, border);
            }
        }

        private void picView3_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120, 2, picView3.Width / 2, picView3.Height - 20);
            if (iCurrentFieldSet == 2 && ckbCase3.Checked)
            {
                Rectangle border = new Rectangle(2, 2, picView3.Width - 9, picView3.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, border);
            }
        }

        private void picView4_Paint(object sender, PaintEventArgs e)
        {
            DrawPreview(e.Graphics, 120, 3, picView4.Width / 2, picView4.Height - 20);
            if (iCurrentFieldSet == 3 && ckbCase4.Checked)
            {
                Rectangle border = new Rectangle(2, 2, picView4.Width - 9, picView4.Height - 9);
                e.Graphics.DrawRectangle(Pens.Blue, border);
            }
        }

        /// <summary>
        /// 按无效物体清除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btClear1_Click(object sender, EventArgs e)
        {
            // Clears the selection, this preview's edit list and the three working arrays. It then
            // puts an empty FieldSet in place of the one at iCurrentFieldSet, since the current
            // set is the one replaced. This handler leaves bPointsEdited false, while the other
            // three clear handlers set it to true.
            alSelected.Clear();
            alEdit1.Clear();
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            bSaved = false;
            bPointsEdited = false;

            // Every point and radius array is allocated at iPointCount slots, so later code that
            // indexes up to iPointCount-1 never meets a null array.
            fsCurrent = new FieldSet();
            // The name is the one-based set number, so index 0 is named "1".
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
            // Writing to ps.alFieldSets makes the cleared set the one that is serialized and
            // downloaded.
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            InitTools();
            pStart = pNow = PointF.Empty;
            picMain.Invalidate();
            picView1.Invalidate();
        }

        /// <summary>
        /// Same reset as btClear1_Click, but it clears alEdit4, marks the points as edited and
        /// redraws picView4.
        /// </summary>
        private void btClear4_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit4.Clear();
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            bSaved = false;
            bPointsEdited = true;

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
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            InitTools();
            pStart = pNow = PointF.Empty;
            picMain.Invalidate();
            picView4.Invalidate();
        }

        /// <summary>
        /// Same reset as btClear1_Click, but it clears alEdit3, marks the points as edited and
        /// redraws picView3.
        /// </summary>
        private void btClear3_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit3.Clear();
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            bSaved = false;
            bPointsEdited = true;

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
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            InitTools();
            pStart = pNow = PointF.Empty;
            picMain.Invalidate();
            picView3.Invalidate();
        }

        /// <summary>
        /// Same reset as btClear1_Click, but it clears alEdit2, marks the points as edited and
        /// redraws picView2.
        /// </summary>
        private void btClear2_Click(object sender, EventArgs e)
        {
            alSelected.Clear();
            alEdit2.Clear();
            pProtectField = new PointF[Program.iPointCount];
            pAlarmField = new PointF[Program.iPointCount];
            pProtectZone3 = new PointF[Program.iPointCount];
            bSaved = false;
            bPointsEdited = true;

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
            ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
            InitTools();
            pStart = pNow = PointF.Empty;
            picMain.Invalidate();
            picView2.Invalidate();
        }

        /// <summary>
        /// 用户修改窗口大小之后对区域进行重新布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMain_Resize(object sender, EventArgs e)
        {
            // Puts the four pan buttons at the centres of picMain's edges. The top and bottom ones
            // are moved down by the toolstrip height. For example, with an 800 px wide canvas and
            // a 40 px button, btUp.Left is 380.
            btUp.Top = tspDraw.Height;
            btUp.Left = (picMain.Width - btUp.Width) / 2;
            btLeft.Left = 0;
            btLeft.Top = (picMain.Height - btLeft.Height) / 2;
            btDown.Top = picMain.Height - btDown.Height + tspDraw.Height;
            btDown.Left = (picMain.Width - btDown.Width) / 2;
            btRight.Left = picMain.Width - btRight.Width;
            btRight.Top = (picMain.Height - btRight.Width) / 2;
        }

        #region 全部区域绘制
        private void picMainD_Paint(object sender, PaintEventArgs e)
        {
            // Draw order is background, then all fields, then live data, so each layer paints over
            // the one before it. Live points appear only while iCommunictionMode is 60.
            DrawBackgroundD(e.Graphics, picMainD);
            DrawAllFieldD(e.Graphics);
            if (iCommunictionMode == 60)
            {
                DrawRealData(ptsReal, e.Graphics);
            }
        }
        #endregion

        #region 上传配置到设备控件内容
        /// <summary>
        /// 下载配置到设备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbDownload_Click(object sender, EventArgs e)
        {
            // SerializeNow and CalculateDetectZones run before the case check, so they run even
            // when the download is refused.
            bHaveRead = false;
            SerializeNow();
            CalculateDetectZones(ps);
            // All sixteen caseset entries are checked, and the download starts only if at least
            // one of them is enabled.
            if (!ps.caseset[0].bEnabled && !ps.caseset[1].bEnabled && !ps.caseset[2].bEnabled &&
               !ps.caseset[3].bEnabled && !ps.caseset[4].bEnabled && !ps.caseset[5].bEnabled &&
               !ps.caseset[6].bEnabled && !ps.caseset[7].bEnabled && !ps.caseset[8].bEnabled &&
               !ps.caseset[9].bEnabled && !ps.caseset[10].bEnabled && !ps.caseset[11].bEnabled &&
               !ps.caseset[12].bEnabled && !ps.caseset[13].bEnabled && !ps.caseset[14].bEnabled && !ps.caseset[15].bEnabled)
            {
                MessageBox.Show("请配置有效区域组！");
                return;
            }

            // The title, mode 40 and WriteConfiguration(1) are set up before the worker starts.
            strTitle = "传输配置到设备";
            iCommunictionMode = 40;
            WriteConfiguration(1);

            strContent = "开始清除配置";
            strTranslateResult = "";
            // The progress, count and status flags are reset before the thread starts. ThreadFun
            // works on these same fields, so a value left over from an earlier transfer, such as
            // bCancel or bDone, would otherwise carry into the new one.
            iProgressValue = 0;
            iCount = 0;
            bUsbOut = false;
            bCancel = false;
            bDone = false;
            bShow = false;
            bOverTime = false;
            // ThreadFun runs on its own thread while the UI stays responsive. InitTools then runs
            // on the UI thread alongside it.
            thdSub = new Thread(new ThreadStart(ThreadFun));
            thdSub.Start();
            InitTools();
        }
        #endregion
        #endregion
    }
}
