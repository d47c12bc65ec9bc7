/*
 * Shows transfer progress driven by frmMain: the Shown event sets frmMain's bShow flag, and each
 * Increase call reads its bDone, bOverTime and bUsbOut flags.
 */
using System;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 设备传输进度窗口。frmMain 的 ThreadFun 通过 ChangeTitle 和 Increase 更新它；
    /// 传输结束（完成、超时或串口拔出）时它自己关闭，取消按钮关闭它即取消传输。
    /// </summary>
    public partial class frmProgress : Form
    {
        frmMain MainFrm = null;

        public frmProgress(frmMain pMainFrm)
        {
            MainFrm = pMainFrm;
            InitializeComponent();
        }

        // ThreadFun 等到窗口显示后才开始更新进度
        private void frmProgress_Shown(object sender, EventArgs e)
        {
            MainFrm.bShow = true;
        }

        public bool Increase(int nValue)
        {
            // Values above Maximum (41) are clamped, so an overshooting count never throws.
            progressBar1.Value = Math.Min(nValue, progressBar1.Maximum);
            if (MainFrm.bDone || MainFrm.bOverTime || MainFrm.bUsbOut)
            {
                Close();
                // False means the form has just closed; true means the transfer continues.
                return false;
            }
            return true;
        }

        public void ChangeTitle(string nValue)
        {
            lblContent.Text = nValue;
        }
    }
}
