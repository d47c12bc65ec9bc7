/*
 * Lets the user add, edit and delete the rail points held in the main form's ps.HandRails list,
 * shown in listView1 as number, angle, distance, X, Y and width. Load copies the shared list into
 * the view. Save reads Cartesian or polar input from whichever tab is showing, snaps the point
 * onto the angular grid set by Program.dStartAngle and Program.dAngleResolution, and writes the
 * result to both the view row and the shared list, replacing any entry with the same number. The
 * list selection decides whether Save edits or adds, and selecting a row marks the matching
 * HandRail as Selected and repaints the main form's picMain. The key filters and ± buttons set
 * bEdit, which lets the next tab switch convert the values between the two coordinate forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace RALTAVEL
{
    public partial class frmHandRail : Form
    {
        //绑定主程序窗口
        frmMain MainFrmPE = null;
        //编辑判定开关
        public bool bEdit = false;

        /// <summary>
        /// This constructor leaves MainFrmPE null. Load, Delete, Save and row selection all read
        /// MainFrmPE.ps, so the form needs to be built with the constructor that takes the main
        /// form.
        /// </summary>
        public frmHandRail()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Keeps a reference to the main form, not a copy. Every add, edit, delete and selection
        /// change is made directly on its ps.HandRails list, and its picMain is asked to repaint.
        /// </summary>
        public frmHandRail(frmMain pMainFrm)
        {
            MainFrmPE = pMainFrm;
            InitializeComponent();
        }
        //窗口加载
        private void frmHandRail_Load(object sender, EventArgs e)
        {
            // Rows follow list order. The number is the item text, and subitems 1 to 5 hold angle,
            // distance, X, Y and width to two decimals. The other handlers read the subitems by
            // these indexes, so the column order must stay in step.
            for(int i = 0; i < MainFrmPE.ps.HandRails.Count; i ++)
            {
                ListViewItem listViewItem;
                listViewItem = new ListViewItem(MainFrmPE.ps.HandRails[i].OrderIndex.ToString());
                listViewItem.SubItems.Add(MainFrmPE.ps.HandRails[i].Angle.ToString("0.00"));
                listViewItem.SubItems.Add(MainFrmPE.ps.HandRails[i].PolarDistance.ToString("0.00"));
                listViewItem.SubItems.Add(MainFrmPE.ps.HandRails[i].X.ToString("0.00"));
                listViewItem.SubItems.Add(MainFrmPE.ps.HandRails[i].Y.ToString("0.00"));
                listViewItem.SubItems.Add(MainFrmPE.ps.HandRails[i].Width.ToString("0.00"));
                this.listView1.Items.Add(listViewItem);
            }
            // The sorter is installed after filling so that the later listView1.Sort() calls in
            // Delete and Save have it. Setting tab 1 right after this fires
            // tabControl1_SelectedIndexChanged, which returns at once because bEdit is still
            // false.
            listView1.ListViewItemSorter = new ListViewItemComparer(0);
            //坐标类型默认
            tabControl1.SelectedIndex = 1;
        }
        //增加点
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            // Clearing the selection is what makes the next Save add a new point instead of
            // editing one. The width box keeps its current value.
            listView1.SelectedItems.Clear();
            tbX.Text = "0";
            tbY.Text = "0";
            tbA.Text = "0";
            tbP.Text = "0";
        }
        //删除点
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            int id = 0;
            // With nothing selected there is nothing to delete. The button also starts disabled
            // and is only enabled once a row has been selected.
            if (listView1.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listView1.SelectedItems[0];
            // The first column's number is the key shared with HandRail.OrderIndex. Only the first
            // HandRail with that number is removed, because the loop stops at the first match.
            id = Convert.ToInt32(item.SubItems[0].Text);
            listView1.Items.Remove(item);
            for (int i = 0; i < MainFrmPE.ps.HandRails.Count; i++)
            {
                if (id == MainFrmPE.ps.HandRails[i].OrderIndex)
                {
                    MainFrmPE.ps.HandRails.RemoveAt(i);
                    break;
                }
            }
            listView1.Sort();
        }
        //计算坐标点编号
        private int GetId(PointF p)
        {
            // Converts a point into the nearest grid index. The polar angle in degrees is wrapped,
            // shifted by dStartAngle and divided by dAngleResolution, then rounded to the nearest
            // step, with an exact half rounding down. Example with a start angle of 45 and a
            // resolution of 0.5: (10, -100) gives -84.29°. That wraps to 275.71, which gives
            // 320.71 / 0.5 = 641.4, so the index is 641.
            int rtn;
            double angle;
            try
            {
                rtn = 0;
                // After scaling, Atan2 gives degrees in (-180, 180]. At the origin it returns 0,
                // so (0, 0) gets the index of angle 0.
                angle = 180 * Math.Atan2(p.Y, p.X) / Math.PI;
                // Angles below -dStartAngle gain a full turn, so the shifted value angle +
                // dStartAngle used below is not negative.
                if (angle < -Program.dStartAngle)
                    angle = angle + 360;
                // Truncation plus a bump when the remainder passes half a step gives rounding to
                // nearest. With start 45 and resolution 0.5, 10.3° gives 55.3 / 0.5 = 110.6 → 110.
                // The remainder 0.3 is above 0.25, so the index becomes 111.
                rtn = (int)((angle + Program.dStartAngle) / Program.dAngleResolution);
                if (angle + Program.dStartAngle - rtn * Program.dAngleResolution > Program.dAngleResolution / 2)
                    rtn++;
                // An index that rounded up to a full turn wraps to 0. With resolution 0.5, that is
                // 720 becoming 0.
                if (rtn >= 360 / Program.dAngleResolution)
                    rtn = 0;
                return rtn;
            }
            catch (Exception)
            {
                // Any exception shows a message and yields index 0, which callers use like any
                // other index.
                MessageBox.Show("坐标点角度计算错误！");
                return 0;
            }
        }
        //保存设置
        private void btSave_Click(object sender, EventArgs e)
        {
            // Save has four near-copies: edit or add, each taking Cartesian input on tab 0 or
            // polar input otherwise. Each path parses and checks its inputs and derives the grid
            // index id. It snaps the angle to that index, recomputes X and Y from the typed
            // distance, and then writes the view and the shared list.
            double dX, dY, dPolarDistance, dAngle, dWidth;
            int id, idEdit;
            try
            {
                // hr is filled only after all checks pass. The comparer is passed to List.Sort to
                // reorder the shared list after each change.
                HandRail hr = new HandRail();
                HandRailComparer comparer = new HandRailComparer();
                //编辑既有点
                if (listView1.SelectedItems.Count > 0)
                {
                    // The selected row's number is read before the row is overwritten. It
                    // identifies the HandRail being replaced.
                    if (!Int32.TryParse(listView1.SelectedItems[0].SubItems[0].Text, out idEdit))
                    {
                        MessageBox.Show("当前栏杆解析异常！");
                        return;
                    }
                    //直角坐标设置数值校验
                    if (tabControl1.SelectedIndex == 0)
                    {
                        // X, Y and width must all parse before any range check runs.
                        if (!Double.TryParse(tbX.Text, out dX))
                        {
                            MessageBox.Show("X坐标输入错误，请重新输入！");
                            tbX.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbY.Text, out dY))
                        {
                            MessageBox.Show("Y坐标输入错误，请重新输入！");
                            tbY.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbWidth.Text, out dWidth))
                        {
                            MessageBox.Show("宽度输入错误，请重新输入！");
                            tbWidth.Focus();
                            return;
                        }
                        // The origin has no direction, so it cannot be given an index.
                        if (dX == 0 && dY == 0)
                        {
                            MessageBox.Show("XY坐标输入错误，请重新输入！");
                            return;
                        }
                        // The maximum distance depends on the main form's field selection. Field 0
                        // uses zone 1. Field 1 uses zone 2 in _ALONG_LINE work mode and zone 1
                        // otherwise. Any other field uses zone 3.
                        dPolarDistance = Math.Sqrt(Math.Pow(dX, 2) + Math.Pow(dY, 2));
                        if (MainFrmPE.iFieldSelected == 0)
                        {
                            if (dPolarDistance > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (MainFrmPE.iFieldSelected == 1)
                        {
                            if (MainFrmPE.ps.WorkMode == WORKMODE._ALONG_LINE)
                            {
                                if (dPolarDistance > Program.dLaserZone2Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else
                            {
                                if (dPolarDistance > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (dPolarDistance > Program.dLaserZone3Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        // Distances below 50 are refused. Exactly 50 passes, even though the
                        // message asks for more than 50.
                        if (dPolarDistance < 50)
                        {
                            MessageBox.Show("边界距离必须大于50MM！");
                            return;
                        }
                        id = GetId(new PointF((float)dX, (float)dY));

                        // Indexes past the last point, iPointCount - 1, are pulled back. Those up
                        // to the index of 270° after the start shift go to the last point. Those
                        // above it, up to a full turn, go to 0. Example with start 45, resolution
                        // 0.5 and a point count of 541: 630 becomes 540, and 641 becomes 0.
                        if ((id > Program.iPointCount - 1) && (id <= (270 + Program.dStartAngle) / Program.dAngleResolution))
                        {
                            id = Program.iPointCount - 1;
                        }
                        else if ((id > (270 + Program.dStartAngle) / Program.dAngleResolution) && (id <= 360 / Program.dAngleResolution))
                        {
                            id = 0;
                        }
                        // The angle is replaced by the grid angle of the final index, and X and Y
                        // are recomputed from the unchanged distance, so the point moves onto the
                        // nearest grid ray. With the numbers above, (10, -100) ends at index 0,
                        // angle -45, about (71.06, -71.06).
                        dAngle = id * Program.dAngleResolution - Program.dStartAngle;
                        dX = dPolarDistance * Math.Cos(dAngle * Math.PI / 180);
                        dY = dPolarDistance * Math.Sin(dAngle * Math.PI / 180);
                    }
                    else
                    {
                        //极坐标设置数值校验
                        if (!Double.TryParse(tbP.Text, out dPolarDistance))
                        {
                            MessageBox.Show("极径输入错误，请重新输入！");
                            tbP.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbA.Text, out dAngle))
                        {
                            MessageBox.Show("极角输入错误，请重新输入！");
                            tbA.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbWidth.Text, out dWidth))
                        {
                            MessageBox.Show("宽度输入错误，请重新输入！");
                            tbWidth.Focus();
                            return;
                        }
                        // Rejects the input when both the distance and the angle are zero.
                        if (dPolarDistance == 0 && dAngle == 0)
                        {
                            MessageBox.Show("极坐标输入错误，请重新输入！");
                            return;
                        }
                        // Negative distances also fail this check. In the polar path it runs
                        // before the range check.
                        if (dPolarDistance < 50)
                        {
                            MessageBox.Show("边界距离必须大于50MM！");
                            return;
                        }
                        if (MainFrmPE.iFieldSelected == 0)
                        {
                            if (dPolarDistance > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (MainFrmPE.iFieldSelected == 1)
                        {
                            if (MainFrmPE.ps.WorkMode == WORKMODE._ALONG_LINE)
                            {
                                if (dPolarDistance > Program.dLaserZone2Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else
                            {
                                if (dPolarDistance > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (dPolarDistance > Program.dLaserZone3Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        // Moves the typed angle by whole turns until angle + dStartAngle lies in
                        // [0, 360). With start 45, an input of 400 becomes 40 and -100 becomes
                        // 260.
                        while (true)
                        {
                            if (dAngle < -Program.dStartAngle)
                                dAngle += 360;
                            else if (dAngle >= 360 - Program.dStartAngle)
                                dAngle -= 360;
                            else
                                break;
                        }

                        // Rounds to the nearest index as GetId does. Unlike GetId, it does not
                        // wrap a full-turn index to 0 itself; it leaves that to the clamp that
                        // follows.
                        id = (int)((dAngle + Program.dStartAngle) / Program.dAngleResolution);
                        if ((dAngle + Program.dStartAngle) - id * Program.dAngleResolution > Program.dAngleResolution / 2)
                        {
                            id++;
                        }
                        //补点代码
                        if ((id > Program.iPointCount - 1) && (id <= (270 + Program.dStartAngle) / Program.dAngleResolution))
                        {
                            id = Program.iPointCount - 1;
                        }
                        else if ((id > (270 + Program.dStartAngle) / Program.dAngleResolution) && (id <= 360 / Program.dAngleResolution))
                        {
                            id = 0;
                        }

                        dAngle = id * Program.dAngleResolution - Program.dStartAngle;
                        dX = dPolarDistance * Math.Cos(dAngle * Math.PI / 180);
                        dY = dPolarDistance * Math.Sin(dAngle * Math.PI / 180);
                    }
                    // The selected row is overwritten in place, including its number, before the
                    // view is sorted again.
                    listView1.SelectedItems[0].SubItems[0].Text = id.ToString();
                    listView1.SelectedItems[0].SubItems[1].Text = dAngle.ToString("0.00");
                    listView1.SelectedItems[0].SubItems[2].Text = dPolarDistance.ToString("0.00");
                    listView1.SelectedItems[0].SubItems[3].Text = dX.ToString("0.00");
                    listView1.SelectedItems[0].SubItems[4].Text = dY.ToString("0.00");
                    listView1.SelectedItems[0].SubItems[5].Text = dWidth.ToString("0.00");

                    //点赋值
                    hr.OrderIndex = id;
                    // The stored point carries the snapped angle and recomputed X and Y, not the
                    // typed values, and is marked Selected as the point just edited.
                    hr.Angle = dAngle;
                    hr.PolarDistance = dPolarDistance;
                    hr.X = dX;
                    hr.Y = dY;
                    hr.Width = dWidth;
                    hr.Selected = true;

                    //更换原有编号
                    for (int i = 0; i < listView1.Items.Count;i ++)
                    {
                        // Removes other rows that show the edited row's new number. The edited row
                        // itself is skipped by reference comparison.
                        if(listView1.Items[i] == listView1.SelectedItems[0])
                        {
                            continue;
                        }
                        if(listView1.SelectedItems[0].Text == listView1.Items[i].Text)
                        listView1.Items.Remove(listView1.Items[i]);
                    }
                    // Re-sorts because the edited row's number may have changed.
                    listView1.Sort();
                    //清除重复编号的数据
                    //删除原有点
                    for (int i = 0; i < MainFrmPE.ps.HandRails.Count; i++)
                    {
                        // Removes the HandRail that had the old number, and the next loop removes
                        // any that already had the new number. When the number did not change,
                        // both loops look for the same value.
                        if (idEdit == MainFrmPE.ps.HandRails[i].OrderIndex)
                        {
                            MainFrmPE.ps.HandRails.RemoveAt(i);
                        }
                    }
                    //删除重复编号
                    for (int i = 0; i < MainFrmPE.ps.HandRails.Count; i++)
                    {
                        if (id == MainFrmPE.ps.HandRails[i].OrderIndex)
                        {
                            MainFrmPE.ps.HandRails.RemoveAt(i);
                        }
                    }
                    // The replacement is appended and then put back in order by the comparer.
                    MainFrmPE.ps.HandRails.Add(hr);
                    MainFrmPE.ps.HandRails.Sort(comparer);
                }
                //增加新的点
                else
                {
                    //直角坐标设置数值校验
                    if (tabControl1.SelectedIndex == 0)
                    {
                        // Adding runs the same Cartesian checks in the same order as editing, and
                        // derives id, angle, distance, X and Y the same way.
                        if (!Double.TryParse(tbX.Text, out dX))
                        {
                            MessageBox.Show("X坐标输入错误，请重新输入！");
                            tbX.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbY.Text, out dY))
                        {
                            MessageBox.Show("Y坐标输入错误，请重新输入！");
                            tbY.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbWidth.Text, out dWidth))
                        {
                            MessageBox.Show("宽度输入错误，请重新输入！");
                            tbWidth.Focus();
                            return;
                        }
                        if (dX == 0 && dY == 0)
                        {
                            MessageBox.Show("XY坐标输入错误，请重新输入！");
                            return;
                        }
                        dPolarDistance = Math.Sqrt(Math.Pow(dX, 2) + Math.Pow(dY, 2));
                        
                        if (MainFrmPE.iFieldSelected == 0)
                        {
                            if (dPolarDistance > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (MainFrmPE.iFieldSelected == 1)
                        {
                            if (MainFrmPE.ps.WorkMode == WORKMODE._ALONG_LINE)
                            {
                                if (dPolarDistance > Program.dLaserZone2Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else
                            {
                                if (dPolarDistance > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (dPolarDistance > Program.dLaserZone3Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        if (dPolarDistance < 50)
                        {
                            MessageBox.Show("边界距离必须大于50MM！");
                            return;
                        }
                        // Same grid index, clamp and snap as in the edit path.
                        id = GetId(new PointF((float)dX, (float)dY));

                        if ((id > Program.iPointCount - 1) && (id <= (270 + Program.dStartAngle) / Program.dAngleResolution))
                        {
                            id = Program.iPointCount - 1;
                        }
                        else if ((id > (270 + Program.dStartAngle) / Program.dAngleResolution) && (id <= 360 / Program.dAngleResolution))
                        {
                            id = 0;
                        }
                        dAngle = id * Program.dAngleResolution - Program.dStartAngle;
                        dX = dPolarDistance * Math.Cos(dAngle * Math.PI / 180);
                        dY = dPolarDistance * Math.Sin(dAngle * Math.PI / 180);
                    }
                    else
                    {
                        //极坐标设置数值校验
                        if (!Double.TryParse(tbP.Text, out dPolarDistance))
                        {
                            // The polar add path mirrors the edit path: zero pair check, minimum
                            // distance, range, angle wrapping, rounding and clamping.
                            MessageBox.Show("极径输入错误，请重新输入！");
                            tbP.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbA.Text, out dAngle))
                        {
                            MessageBox.Show("极角输入错误，请重新输入！");
                            tbA.Focus();
                            return;
                        }
                        if (!Double.TryParse(tbWidth.Text, out dWidth))
                        {
                            MessageBox.Show("宽度输入错误，请重新输入！");
                            tbWidth.Focus();
                            return;
                        }
                        if (dPolarDistance == 0 && dAngle == 0)
                        {
                            MessageBox.Show("极坐标输入错误，请重新输入！");
                            return;
                        }
                        if (dPolarDistance < 50)
                        {
                            MessageBox.Show("边界距离必须大于50MM！");
                            return;
                        }
                        if (MainFrmPE.iFieldSelected == 0)
                        {
                            if (dPolarDistance > Program.dLaserZone1Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        else if (MainFrmPE.iFieldSelected == 1)
                        {
                            if (MainFrmPE.ps.WorkMode == WORKMODE._ALONG_LINE)
                            {
                                if (dPolarDistance > Program.dLaserZone2Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                            else
                            {
                                if (dPolarDistance > Program.dLaserZone1Distance)
                                {
                                    MessageBox.Show("坐标输入超出范围请重新输入");
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (dPolarDistance > Program.dLaserZone3Distance)
                            {
                                MessageBox.Show("坐标输入超出范围请重新输入");
                                return;
                            }
                        }
                        // Same whole-turn wrapping as in the edit path.
                        while (true)
                        {
                            if (dAngle < -Program.dStartAngle)
                                dAngle += 360;
                            else if (dAngle >= 360 - Program.dStartAngle)
                                dAngle -= 360;
                            else
                                break;
                        }

                        id = (int)((dAngle + Program.dStartAngle) / Program.dAngleResolution);
                        if ((dAngle + Program.dStartAngle) - id * Program.dAngleResolution > Program.dAngleResolution / 2)
                        {
                            id++;
                        }
                        //补点代码
                        if ((id > Program.iPointCount - 1) && (id <= (270 + Program.dStartAngle) / Program.dAngleResolution))
                        {
                            id = Program.iPointCount - 1;
                        }
                        else if ((id > (270 + Program.dStartAngle) / Program.dAngleResolution) && (id <= 360 / Program.dAngleResolution))
                        {
                            id = 0;
                        }

                        dAngle = id * Program.dAngleResolution - Program.dStartAngle;
                        dX = dPolarDistance * Math.Cos(dAngle * Math.PI / 180);
                        dY = dPolarDistance * Math.Sin(dAngle * Math.PI / 180);
                    }
                    //列表显示
                    ListViewItem item = new ListViewItem(id.ToString());
                    // The new row uses the same column order that Load and the edit path rely on.
                    item.SubItems.Add(dAngle.ToString("0.00"));
                    item.SubItems.Add(dPolarDistance.ToString("0.00"));
                    item.SubItems.Add(dX.ToString("0.00"));
                    item.SubItems.Add(dY.ToString("0.00"));
                    item.SubItems.Add(dWidth.ToString("0.00"));
                    //点赋值
                    hr.OrderIndex = id;
                    hr.Angle = dAngle;
                    hr.PolarDistance = dPolarDistance;
                    hr.X = dX;
                    hr.Y = dY;
                    hr.Width = dWidth;
                    hr.Selected = true;
                    //清除重复编号的数据
                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        // Drops any existing row with the new number, so adding a point at a
                        // number already in use replaces that point in the view.
                        if (item.Text == listView1.Items[i].Text)
                        {
                            listView1.Items.RemoveAt(i);
                        }
                    }
                    // The new row is flagged selected before it is added and sorted.
                    item.Selected = true;
                    listView1.Items.Add(item);
                    listView1.Sort();
                    //清除重复编号的数据
                    for (int i = 0; i < MainFrmPE.ps.HandRails.Count; i++)
                    {
                        // Replaces in the shared list the same way: any HandRail with this number
                        // is removed before hr is appended and the list sorted.
                        if (id == MainFrmPE.ps.HandRails[i].OrderIndex)
                        {
                            MainFrmPE.ps.HandRails.RemoveAt(i);
                        }
                    }
                    MainFrmPE.ps.HandRails.Add(hr);
                    MainFrmPE.ps.HandRails.Sort(comparer);
 
                }      
            // The repaint happens only when Save gets this far. Every validation return and an
            // exception skip it.
            MainFrmPE.picMain.Invalidate();
            }
            catch (Exception)
            {
                // One generic message covers any exception in Save. Changes made before the throw
                // are kept, since nothing is rolled back.
                MessageBox.Show("栏杆保存错误！");
            }
        }
        //选择成员变更
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItems[0] is read before the count check. When the selection becomes
                // empty it throws, and the empty catch ends the handler, leaving the boxes and
                // Selected flags as they were.
                ListViewItem item = listView1.SelectedItems[0];
                // Both tabs' boxes and the width are filled from the row, so Save sees this row's
                // values whichever tab is showing.
                tbA.Text = item.SubItems[1].Text;
                tbP.Text = item.SubItems[2].Text;
                tbX.Text = item.SubItems[3].Text;
                tbY.Text = item.SubItems[4].Text;
                tbWidth.Text = item.SubItems[5].Text;
                if (listView1.SelectedItems.Count > 0)
                {
                    // Delete becomes available once a row is selected. This handler never disables
                    // it again.
                    tsbDelete.Enabled = true;
                    // Each HandRail whose number matches is marked Selected and every other one is
                    // cleared. Then the main form's picMain is asked to repaint.
                    int id = Convert.ToInt32(listView1.SelectedItems[0].Text);
                    HandRail hr;
                    for (int i = 0; i < MainFrmPE.ps.HandRails.Count; i++)
                    {
                        if (MainFrmPE.ps.HandRails[i].OrderIndex == id)
                        {
                            // The element is read out, changed and stored back. This keeps the
                            // change in the list whether HandRail is a class or a struct.
                            hr = MainFrmPE.ps.HandRails[i];
                            hr.Selected = true;
                            MainFrmPE.ps.HandRails[i] = hr;
                        }
                        else
                        {
                            hr = MainFrmPE.ps.HandRails[i];
                            hr.Selected = false;
                            MainFrmPE.ps.HandRails[i] = hr;
                        }
                    }
                    MainFrmPE.picMain.Invalidate();
                }
            }
            catch
            {
            }
        }
        //按键校验
        private void tbX_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, backspace (8), minus and the decimal point reach the box, and every
            // other typed key is swallowed. Allowed characters can still form text such as "1-2"
            // or "..", which Save's TryParse rejects. Each allowed key sets bEdit, so the next tab
            // switch converts the values.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                //编辑判定置TRUE
                bEdit = true;
            }
            else
            {
                e.Handled = true;
            }
            return;
        }
        //按键校验
        private void tbY_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter and bEdit rule as tbX_KeyPress, for the Y box.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                //编辑判定置TRUE
                bEdit = true;
            }
            else
            {
                e.Handled = true;
            }
            return;
        }
        //按键校验
        private void tbP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter and bEdit rule as tbX_KeyPress, for the distance box.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                //编辑判定置TRUE
                bEdit = true;
            }
            else
            {
                e.Handled = true;
            }
            return;
        }
        //按键校验
        private void tbA_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter and bEdit rule as tbX_KeyPress, for the angle box.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '-' || e.KeyChar == '.')
            {
                e.Handled = false;
                //编辑判定置TRUE
                bEdit = true;
            }
            else
            {
                e.Handled = true;
            }
            return;
        }
        //X坐标额增加
        private void bnXAdd_Click(object sender, EventArgs e)
        {
            double dX;
            try
            {
                dX = Convert.ToDouble(tbX.Text);
                dX++;
                tbX.Text = dX.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch(Exception)
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }
        //X坐标额减少
        private void bnXSub_Click(object sender, EventArgs e)
        {
            double dX;
            try
            {
                // Steps X down by 1, with the same parsing and formatting as the + button.
                dX = Convert.ToDouble(tbX.Text);
                dX--;
                tbX.Text = dX.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }
        //Y坐标额增加
        private void bnYAdd_Click(object sender, EventArgs e)
        {
            double dY;
            try
            {
                // Steps Y up by 1, with the same parsing and formatting as the X buttons.
                dY = Convert.ToDouble(tbY.Text);
                dY++;
                tbY.Text = dY.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }
        //Y坐标额减少
        private void bnYSub_Click(object sender, EventArgs e)
        {
            double dY;
            try
            {
                // Steps Y down by 1. Like the other step buttons, it marks the values as edited
                // for the next tab switch.
                dY = Convert.ToDouble(tbY.Text);
                dY--;
                tbY.Text = dY.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }
        //P坐标额增加
        private void bnPAdd_Click(object sender, EventArgs e)
        {
            double dP;
            try
            {
                // Steps the distance up by 1. The result is not range-checked until Save.
                dP = Convert.ToDouble(tbP.Text);
                dP++;
                tbP.Text = dP.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }
        //P坐标额减少
        private void bnPSub_Click(object sender, EventArgs e)
        {
            double dP;
            try
            {
                // Steps the distance down by 1. It can go below 50 or negative, which Save then
                // refuses.
                dP = Convert.ToDouble(tbP.Text);
                dP--;
                tbP.Text = dP.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }
        //A坐标额增加
        private void bnAAdd_Click(object sender, EventArgs e)
        {
            double dA;
            try
            {
                // Steps the angle up by 1 degree. Snapping onto the grid only happens on a tab
                // switch or Save.
                dA = Convert.ToDouble(tbA.Text);
                dA++;
                tbA.Text = dA.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }
        //A坐标额减少
        private void bnASub_Click(object sender, EventArgs e)
        {
            double dA;
            try
            {
                // Steps the angle down by 1 degree. Values outside one turn are allowed here and
                // wrapped later by Save.
                dA = Convert.ToDouble(tbA.Text);
                dA--;
                tbA.Text = dA.ToString("F2");
                //编辑判定置TRUE
                bEdit = true;
            }
            catch
            {
                MessageBox.Show("坐标值输入错误！");
            }
        }

        //tab切换
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Converts only if a key press or ± click happened since the last conversion.
                // Selecting a row does not set bEdit, so switching tabs right after a selection
                // leaves the boxes untouched.
                if (!bEdit)
                {
                    return;
                }
                double dX, dY, dAngle, dPolarDistance;
                int tempPolarDistance;
                // Moving to tab 0 converts the polar boxes into X and Y.
                if (tabControl1.SelectedIndex == 0)
                {
                    bool valuePolarDistance = double.TryParse(tbP.Text, out dPolarDistance);
                    bool valueAngle = double.TryParse(tbA.Text, out dAngle);
                    // Only "distance parses, angle does not" resets all four boxes to 0. In every
                    // other case a failed TryParse leaves its value at 0, so an unreadable
                    // distance yields X = Y = 0.
                    if (valuePolarDistance && !valueAngle)
                    {
                        tbP.Text = "0";
                        tbA.Text = "0";
                        tbX.Text = "0";
                        tbY.Text = "0";
                    }
                    else
                    {
                        // tempPolarDistance holds a grid index, not a distance. The angle is
                        // rounded onto the grid as in Save but without wrapping or clamping. With
                        // start 45 and resolution 0.5, 10.3 becomes 10.50.
                        tempPolarDistance = (int)((dAngle + Program.dStartAngle) / Program.dAngleResolution);
                        if ((dAngle + Program.dStartAngle) - tempPolarDistance * Program.dAngleResolution > Program.dAngleResolution / 2)
                        {
                            tempPolarDistance++;
                        }
                        dAngle = tempPolarDistance * Program.dAngleResolution - Program.dStartAngle;
                        tbA.Text = dAngle.ToString("F2");
                        dX = dPolarDistance * Math.Cos(dAngle * Math.PI / 180);
                        dY = dPolarDistance * Math.Sin(dAngle * Math.PI / 180);
                        // Math.Round(…, 2).ToString() drops trailing zeros, so 3.1 shows as "3.1",
                        // not "3.10" as the F2 format elsewhere would give.
                        tbX.Text = Math.Round(dX, 2).ToString();
                        tbY.Text = Math.Round(dY, 2).ToString();
                    }

                }
                else
                {
                    // Moving to tab 1 converts X and Y into polar boxes. As above, only "X parses,
                    // Y does not" resets everything to 0.
                    bool valueX = double.TryParse(tbX.Text, out dX);
                    bool valueY = double.TryParse(tbY.Text, out dY);
                    if (valueX && !valueY)
                    {
                        tbP.Text = "0";
                        tbA.Text = "0";
                        tbX.Text = "0";
                        tbY.Text = "0";
                    }
                    else
                    {
                        // The distance is exact. The angle comes from GetId's nearest index, so it
                        // is already snapped and wrapped, and at the origin it is the angle of
                        // index for 0°.
                        dPolarDistance = Math.Sqrt(dX * dX + dY * dY);
                        tempPolarDistance = GetId(new PointF((float)dX, (float)dY));
                        dAngle = Program.dAngleResolution * tempPolarDistance - Program.dStartAngle;
                        tbP.Text = Math.Round(dPolarDistance, 2).ToString();
                        tbA.Text = Math.Round(dAngle, 2).ToString();
                    }
                }
                //编辑判定置FALSE
                bEdit = false;
            }
            catch 
            {
                // bEdit is cleared on failure too, so a failed conversion is not tried again on
                // the next switch without a new edit.
                bEdit = false;
            }
        }


    }
}
