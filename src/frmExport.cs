/*
 * Writes a project to the chosen XML file with the serializer shared with frmImport. It tags the
 * file with the device description the import side expects, then puts the project's own
 * description back whether or not the write succeeds.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace RALTAVEL
{
    /// <summary>
    /// 导出区域：确定后把项目（各区域组的区域和工况表）写入所选的 XML 文件，取消则不写。
    /// </summary>
    public partial class frmExport : Form
    {
        ProjectSerialize ps;
        string strFile;

        public frmExport(ProjectSerialize ps, string file)
        {
            InitializeComponent();
            this.ps = ps;
            strFile = file;
            lblFile.Text = "型号：" + ps.ModelNumber + "\r\n文件：" + file;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // 区域文件以 "LSPD-LS" 为设备描述，tsbImport_Click 只接受这样的文件
            string strDescription = ps.sDeviceDescription;
            try
            {
                // The tag lasts only for the write; finally restores the saved value on success
                // and on failure alike.
                ps.sDeviceDescription = "LSPD-LS";
                using (XmlWriter w = XmlWriter.Create(strFile))
                {
                    frmImport.xs.Serialize(w, ps);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception)
            {
                // On failure the dialog stays open showing the message, so the user can retry or
                // cancel.
                lblMsg.Text = "导出异常！";
            }
            finally
            {
                ps.sDeviceDescription = strDescription;
            }
        }
    }
}
