/*
 * A dialog that lets the user pick a device model, keeps the choice in ModelNumber, and on OK
 * writes it to the current user's registry with the start-page preference. The combo box's change
 * handler keeps ModelNumber in step with the selection, so setting SelectedIndex in code also
 * updates the field.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using Microsoft.Win32;

namespace RALTAVEL
{
    public partial class startWindow : Form
    {
        public string ModelNumber = "";
        public startWindow()
        {
            InitializeComponent();
            // Setting index 0 fires the change handler, so ModelNumber becomes the first listed
            // model.
            cmbModelNumber.SelectedIndex=0;
        }

        public startWindow(string pModelNumber)
        {
            InitializeComponent();
            // Only the string is stored here; the Load handler makes the matching selection.
            ModelNumber = pModelNumber;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            if (cmbModelNumber.SelectedIndex == -1)
            {
                MessageBox.Show("请选择合适的设备类型！");
            }
            else
            {
                // Values go under HKEY_CURRENT_USER\SoftWare\RALTAVEL. StartPage holds the inverse
                // of the checkbox, so checking the box stores false.
                RegistryKey Win = Registry.CurrentUser.OpenSubKey("SoftWare", true);	//打开HKEY_CURRENT_USER下的software子项
                RegistryKey Win2 = Win.CreateSubKey("RALTAVEL");							        //创建"RALTAVEL"子项
                if (ckNoStartWindow.Checked == true)
                {
                    Win2.SetValue("StartPage", false);
                }
                else
                {
                    Win2.SetValue("StartPage", true);
                }

                Win2.SetValue("ModelNumber", ModelNumber, RegistryValueKind.String);
                Win2.Close();
                Win.Close();
            }
        }

        private void startWindow_Load(object sender, EventArgs e)
        {
            // A name not in the list falls back to index 0, and the change handler then replaces
            // ModelNumber with the first model's name.
            switch (ModelNumber)
            {
                case "RALTAVEL-0827BP":
                    cmbModelNumber.SelectedIndex = 0;
                    break;
                case "RALTAVEL-1227BP":
                    cmbModelNumber.SelectedIndex = 1;
                    break;
                case "RALTAVEL-2027DE":
                    cmbModelNumber.SelectedIndex = 2;
                    break;
                case "RALTAVEL-3027DE":
                    cmbModelNumber.SelectedIndex = 3;
                    break;
                case "RALTAVEL-2036DE":
                    cmbModelNumber.SelectedIndex = 4;
                    break;
                case "RALTAVEL-3036DE":
                    cmbModelNumber.SelectedIndex = 5;
                    break;
                case "RALTAVEL-0827PE":
                    cmbModelNumber.SelectedIndex = 6;
                    break;
                case "RALTAVEL-1227PE":
                    cmbModelNumber.SelectedIndex = 7;
                    break;
                default:
                    cmbModelNumber.SelectedIndex = 0;
                    break;
            }
            
        }

        private void cmbDeviceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is read whenever the index changes, so the field always mirrors the
            // text of the chosen item.
            ModelNumber = cmbModelNumber.SelectedItem.ToString();
        }
    }
}
