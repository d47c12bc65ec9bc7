/*
 * Dialog that takes a rectangle's left width, right width and length, adds the chosen zone's name
 * to its title, and closes with OK only when all three are positive numbers.
 */
using System;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 按尺寸画矩形区域：扫描仪左侧宽度、右侧宽度和前方长度（mm），标题显示所画的区域。
    /// </summary>
    public partial class frmRectangle : Form
    {
        public frmRectangle(int fieldSelected, int workMode)
        {
            InitializeComponent();
            string[] names = ZoneNames(workMode);
            // An index outside the names for this work mode leaves the title as it is.
            if (fieldSelected >= 0 && fieldSelected < names.Length)
                Text += "（" + names[fieldSelected] + "）";
        }

        /// <summary>
        /// 各工作模式下区域的名称，与 serialPortRealTimeGetConfig 中的列名一致。
        /// </summary>
        internal static string[] ZoneNames(int workMode)
        {
            // Work mode 1 has two zones and any other mode has three, so valid indexes are 0–1 or
            // 0–2.
            return workMode == 1 ? new string[] { "保护区1", "保护区2" } : new string[] { "保护区", "告警区1", "告警区2" };
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            double d;
            foreach (TextBox t in new TextBox[] { txtLeft, txtRight, txtLength })
            {
                // Boxes are checked in the order left, right, length, and the first one that fails
                // gets the message and the focus while the dialog stays open.
                if (!double.TryParse(t.Text, out d) || d <= 0)
                {
                    lblMsg.Text = "请输入大于0的数值！";
                    t.Focus();
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
