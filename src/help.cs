/*
 * Help dialog showing only the fixed usage text and an OK button.
 */
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 帮助窗口：简要的使用说明。
    /// </summary>
    public partial class help : Form
    {
        public help()
        {
            InitializeComponent();
        }
    }
}
