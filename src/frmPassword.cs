/*
 * Checks the typed old password against the one given to the constructor and accepts only a
 * non-empty, matching new entry; a failed check keeps the dialog open with a red message.
 */
using System;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 修改密码：原密码须与当前密码一致，新密码须输入两次且一致，调用方在确定后保存 txtNew。
    /// </summary>
    public partial class frmPassword : Form
    {
        string strPassword = "";

        public frmPassword(string password)
        {
            InitializeComponent();
            strPassword = password;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Every entry is trimmed first, so surrounding spaces are ignored.
            if (txtOld.Text.Trim() != strPassword)
                lblMsg.Text = "原密码错误！";
            else if (txtNew.Text.Trim() == "" || txtNew.Text.Trim() != txtConfirm.Text.Trim())
                lblMsg.Text = "两次输入的新密码不一致！";
            else
                DialogResult = DialogResult.OK;
        }
    }
}
