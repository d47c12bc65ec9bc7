/*
 * Reads a project from an XML file in the constructor and reports the result in its label; on
 * failure bSuccess stays false and ps stays the passed-in project.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RALTAVEL
{
    /// <summary>
    /// 导入区域：读取 frmExport 写的 XML 文件，bSuccess 表示是否读取成功，ps 为读到的项目。
    /// </summary>
    public partial class frmImport : Form
    {
        /// <summary>
        /// Shared with frmExport so both directions use one mapping; FieldSet is registered as an
        /// extra type the serializer must recognise.
        /// </summary>
        internal static readonly XmlSerializer xs = new XmlSerializer(typeof(ProjectSerialize), new Type[] { typeof(FieldSet) });

        public bool bSuccess = false;
        public ProjectSerialize ps;

        public frmImport(ProjectSerialize ps, string file)
        {
            InitializeComponent();
            this.ps = ps;
            try
            {
                using (FileStream fs = File.OpenRead(file))
                {
                    // After this, alFieldSets holds the constructor's entries followed by the
                    // file's; e.g. with iFieldCount 3 and 19 entries, the removal keeps only the
                    // last 3.
                    this.ps = (ProjectSerialize)xs.Deserialize(fs);
                }
                // 反序列化时构造函数已建了 16 个区域组，文件中的区域组接在其后
                this.ps.alFieldSets.RemoveRange(0, this.ps.alFieldSets.Count - this.ps.iFieldCount);
                bSuccess = true;
                lblFile.Text = "型号：" + this.ps.ModelNumber + "\r\n文件：" + file + "\r\n读取完成。";
            }
            catch (Exception)
            {
                lblFile.Text = "文件：" + file + "\r\n读取失败！";
            }
        }
    }
}
