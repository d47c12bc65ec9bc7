/*
 * Login dialog that lets the operator group through at once and the administrator only when the
 * typed password matches the one passed in.
 */
using System;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 用户组登录：操作员无需密码，管理员须输入保存的密码，密码错误不能登录。
    /// </summary>
    public partial class frmUser : Form
    {
        string strPassword = "";

        public frmUser(string password)
        {
            InitializeComponent();
            strPassword = password;
            cmbUser.SelectedIndex = 0;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Only the typed text is trimmed, so " abc " matches a stored abc. A mismatch clears
            // the box and keeps the dialog open.
            if (cmbUser.Text == "管理员" && txtPwd.Text.Trim() != strPassword)
            {
                lblMsg.Text = "密码错误！";
                txtPwd.Clear();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
