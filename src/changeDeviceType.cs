/*
 * Dialog that shows the current device model and lets the user pick another one from a fixed list.
 * OK asks for confirmation only when the choice differs, and closes with DialogResult.OK once
 * confirmed. An unchanged choice closes with Cancel. Callers read ModelNumberChanged after OK.
 */
using System;
using System.Windows.Forms;

namespace RALTAVEL
{
    public partial class changeDeviceType : Form
    {
        public string ModelNumber = "";
        public string ModelNumberChanged = "";

        public changeDeviceType(string pModelNumber)
        {
            InitializeComponent();
            ModelNumber = pModelNumber;
            ModelNumberChanged = pModelNumber;

        }

        /// <summary>
        /// Preselects the current model. If no list item matches, nothing is selected and
        /// ModelNumberChanged keeps the original value.
        /// </summary>
        private void changeDeviceType_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < cmbModelNumber.Items.Count; i++)
            {
                if (ModelNumber == cmbModelNumber.Items[i].ToString())
                {
                    cmbModelNumber.SelectedIndex = i;
                    break;
                }
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // If the user declines the warning, DialogResult is not set and the dialog stays open.
            if (ModelNumber != ModelNumberChanged) {
                string strSrc = "当前设备型号是：" + ModelNumber + "，是否切换到" + ModelNumberChanged + "？" +
                        "点击【确定】，当前编辑内容将被清除，请先保存项目；反之，请点击【取消】";
                if (MessageBox.Show(this, strSrc, "设备型号改变警示！",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                    this.DialogResult = DialogResult.OK;
                }
            }
            else {
                this.DialogResult = DialogResult.Cancel;
            }

            
        }

        private void cmbChangeDeviceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updated on every selection change, so ModelNumberChanged always holds the latest
            // pick.
            ModelNumberChanged = cmbModelNumber.SelectedItem.ToString();
        }
    }
}
