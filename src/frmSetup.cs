/*
 * Dialog for picking the display rotation from four fixed angles, handed back in iRotation.
 */
using System;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 显示设置：选择画面旋转角度，取值为 ResetZeroPoint 所用的 0、90、180、-90 度之一。
    /// </summary>
    public partial class frmSetup : Form
    {
        public int iRotation = 0;

        public frmSetup(int rotation)
        {
            InitializeComponent();
            iRotation = rotation;
            // An angle not in the list gives IndexOf -1, so item 0 is shown, but iRotation keeps
            // the passed value unless OK is pressed.
            cmbRotation.SelectedIndex = Math.Max(0, cmbRotation.Items.IndexOf(rotation.ToString()));
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // The list is a DropDownList holding four numbers, so the parse only ever sees one of
            // them.
            iRotation = int.Parse(cmbRotation.Text);
            DialogResult = DialogResult.OK;
        }
    }
}
