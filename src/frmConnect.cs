/*
 * Lets the user pick a serial port from the names found at load and preselects the first; OK
 * closes the dialog only when a port is selected.
 */
using System;
using System.Windows.Forms;

namespace RALTAVEL
{
    /// <summary>
    /// 串口选择：cmbPort 列出本机的串口，调用方在确定后用 cmbPort.Text 打开串口。
    /// </summary>
    public partial class frmConnect : Form
    {
        public frmConnect()
        {
            InitializeComponent();
        }

        private void frmConnect_Load(object sender, EventArgs e)
        {
            cmbPort.Items.AddRange(SerialPort.GetPortNames());
            // With no ports the list stays empty and unselected, so OK only shows the prompt.
            if (cmbPort.Items.Count > 0)
                cmbPort.SelectedIndex = 0;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            if (cmbPort.SelectedIndex == -1)
            {
                MessageBox.Show("请选择串口！");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
