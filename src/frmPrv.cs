/*
 * Fills the list view with one row per zone group, paired by index with the project's case
 * entries. Each row shows whether the case is enabled, the four inputs as letters from Input, and,
 * for each zone named for the work mode, the distance of its farthest point from the origin as
 * worked out by MaxDistance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 项目总览：每个区域组一行，列出工况表（启用，Z1~Z4 的输入 L/H/X）和各区域的最远距离（mm，0 表示未画）。
    /// </summary>
    public partial class frmPrv : Form
    {
        public frmPrv(ProjectSerialize ps)
        {
            InitializeComponent();
            string[] names = frmRectangle.ZoneNames(ps.WorkMode);
            foreach (string s in names)
                listView1.Columns.Add(s + "(mm)", 90);
            Text += "（" + ps.ModelNumber + "）";
            // Stops at the shorter of the two collections, so a group without a case entry, or a
            // case without a group, gets no row.
            for (int i = 0; i < ps.alFieldSets.Count && i < ps.caseset.Length; i++)
            {
                FieldSet fs = (FieldSet)ps.alFieldSets[i];
                CaseSet cs = ps.caseset[i];
                ListViewItem lvi = new ListViewItem(fs.field_Name);
                lvi.SubItems.AddRange(new string[] { cs.bEnabled ? "是" : "否", Input(cs.bZ1), Input(cs.bZ2), Input(cs.bZ3), Input(cs.bZ4) });
                PointF[][] zones = { fs.pfProtectZone1, fs.pfProtectZone2, fs.pfProtectZone3 };
                // Only as many zones as ZoneNames returns are shown, so work mode 1 leaves out
                // pfProtectZone3, and values are rounded to whole millimetres.
                for (int n = 0; n < names.Length; n++)
                    lvi.SubItems.Add(MaxDistance(zones[n]).ToString("0"));
                listView1.Items.Add(lvi);
            }
        }

        // 工况表下拉框的值：1 为 L，2 为 H，3 为 X（任意），0 为未用
        private static string Input(byte b)
        {
            // For example, 2 gives Substring(1, 1), which is H, while 0 and anything above 3 give
            // a dash.
            return b >= 1 && b <= 3 ? "LHX".Substring(b - 1, 1) : "-";
        }

        private static double MaxDistance(PointF[] pts)
        {
            // Starts at 0, so a null array or one holding only empty (0, 0) points gives 0, and a
            // point at (300, 400) gives 500.
            double d = 0;
            if (pts != null)
                foreach (PointF p in pts)
                    d = Math.Max(d, Math.Sqrt(p.X * p.X + p.Y * p.Y));
            return d;
        }
    }
}
