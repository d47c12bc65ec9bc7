/*
 * Moves settings between a ProjectSerialize and the main form. GetConfiguration pushes a project
 * into the controls, picks the zone buttons and list columns for the work mode, sets the device
 * description and Program.dLaserZone1Distance from the model, derives dScale and fills the sixteen
 * case blocks. SerializeNow goes the other way for the zone being edited, converting its screen
 * points into physical points and radii and storing the field set back into ps.alFieldSets.
 * DeSerializeNow loads a binary project file into psOpenFile, while the tab and closing handlers
 * keep the tree selection in step and guard unsaved edits through bSaved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace RALTAVEL
{
    public partial class frmMain : Form
    {
        //--获取配置
        private bool GetConfiguration(ProjectSerialize ps)
        {
            // Any exception from the updates below, for example a stored index outside a combo's
            // range, is caught, reported and turned into false; controls already set keep their
            // new values. The scan count is stored from 2 upward, so iScanTtimes 2 selects the
            // first entry of cmbScanTimes, while FilterDiameter is used directly as an index.
            try
            {
                bool bRt = false;

                //输出滤波
                this.cmbScanTimes.SelectedIndex = ps.resolution.iScanTtimes - 2;
                //外部检查
                this.ckEDM.Checked = ps.restart.bExternalMonitorActive;
                //复位模式
                if (ps.restart.RestartLocal == 1)
                {
                    // RestartLocal 1 means automatic reset; every other value, 0 included, selects
                    // manual reset.
                    rbAutoReset.Checked = true;
                }
                else
                {
                    rbManualReset.Checked = true;
                }
                //雨雾模式  
                if (ps.RainFogMode == 1)//关闭
                {
                    // The stored flag is 1 for off, so any other value, including 0, checks the
                    // rain and fog box.
                    ckRainFog.Checked = false;
                }
                else
                {
                    ckRainFog.Checked = true;
                }
                //输出滤波
                this.cmbFilterDiameter.SelectedIndex = ps.FilterDiameter;
                //工作模式
                switch (ps.WorkMode)
                {
                    // WorkMode 1 shows two zone buttons with the 模式2 images, labelled as
                    // protection zones 1 and 2, and hides the third button.
                    case 1://一级保护一级警告区
                        rbWorkMode1.Checked = true;
                        //显示界面区域
                        tsbProtectField.Image = global::RALTAVEL.Properties.Resources.模式2A;
                        tsbProtectField.ToolTipText = "保护区1";
                        tsbAlarmField1.Image = global::RALTAVEL.Properties.Resources.模式2B;
                        tsbAlarmField1.ToolTipText = "保护区2";
                        tsbAlarmField2.Visible = false;
                        break;
                    case 2://两级保护一级警告区
                        // WorkMode 2 shows all three buttons with the 模式3 images: one protection
                        // zone and two alarm zones.
                        rbWorkMode2.Checked = true;
                        //显示界面区域
                        tsbProtectField.Image = global::RALTAVEL.Properties.Resources.模式3A;
                        tsbProtectField.ToolTipText = "保护区";
                        tsbAlarmField1.Image = global::RALTAVEL.Properties.Resources.模式3B;
                        tsbAlarmField1.ToolTipText = "告警区1";
                        // Visible has to be set back to true here because mode 1 and the default
                        // branch hide this button.
                        tsbAlarmField2.Visible = true;
                        tsbAlarmField2.Image = global::RALTAVEL.Properties.Resources.模式3C;
                        tsbAlarmField2.ToolTipText = "告警区2";
                        break;
                    // WorkMode 0, 3 and any other value get the same buttons as mode 1, although
                    // the column step below groups 3 with 2.
                    default://默认模式为一级保护一级警告
                        //工作模式
                        rbWorkMode1.Checked = true;
                        //显示界面区域
                        tsbProtectField.Image = global::RALTAVEL.Properties.Resources.模式2A;
                        tsbProtectField.ToolTipText = "保护区1";
                        tsbAlarmField1.Image = global::RALTAVEL.Properties.Resources.模式2B;
                        tsbAlarmField1.ToolTipText = "保护区2";
                        tsbAlarmField2.Visible = false;
                        break;
                }

                //根据当前通讯方式:是否显示区域3（三级）
                if (iCommunictionMode != 8)//不是X86 通讯方式(X86通讯方式只有二级区域)
                {
                    // Outside mode 8 the Protect3 column is present only for work modes 2 and 3;
                    // in mode 8, or for other work modes, the column set is left as it was.
                    switch (ps.WorkMode)
                    {
                        case 0:
                        case 1:
                            //本区域是否显示
                            if (listView1.Columns.IndexOf(Protect3) != -1)
                            {
                                // The presence check lets this run on every load without a second
                                // removal; the header object stays in the Protect3 field, so it
                                // can be inserted again later.
                                listView1.Columns.Remove(Protect3);
                            }
                            break;
                        case 2:
                        case 3:
                            //本区域是否显示
                            if (listView1.Columns.IndexOf(Protect3) == -1)
                            {
                                // Index 5 and DisplayIndex 5 keep the column after the first five
                                // both in the collection and on screen; the check above stops it
                                // being added twice.
                                listView1.Columns.Insert(5, Protect3);
                                Protect3.DisplayIndex = 5;
                            }
                            break;
                    }
                }

                //默认展开treeView
                treeView.ExpandAll();

                //设备型号以及描述：
                switch (ps.ModelNumber)
                {
                    // An unlisted model keeps the previous description and distance. The distance
                    // is 1000 per metre of the stated radius, so "RALTAVEL-1227PE" sets 12000.
                    case "RALTAVEL-0427BP":
                        strCurDevDescription = "设备描述：实现半径4米、16区域组、角度270度二维区域防护";
                        // Program.dLaserZone1Distance is a static value, so the model loaded last
                        // sets it for every reader.
                        Program.dLaserZone1Distance = (double)4000;
                        break;
                    case "RALTAVEL-0827BP":
                    case "RALTAVEL-0827PE":
                        strCurDevDescription = "设备描述：实现半径8米、16区域组、角度270度二维区域防护";
                        Program.dLaserZone1Distance = (double)8000;
                        break;
                    case "RALTAVEL-1227BP":
                    case "RALTAVEL-1227PE":
                        strCurDevDescription = "设备描述：实现半径12米、16区域组、角度270度二维区域防护";
                        Program.dLaserZone1Distance = (double)12000;
                        break;
                    case "RALTAVEL-1627BP":
                        strCurDevDescription = "设备描述：实现半径16米、16区域组、角度270度二维区域防护";
                        Program.dLaserZone1Distance = (double)16000;
                        break;
                }

                //型号
                label7.Text = "设备类型：" + ps.ModelNumber; ;
                // Right after this, dScale becomes iGridWidthReal × 100 / iGridWidth in floating
                // point; e.g. 500 and 50 give 1000. Because the cast makes it a double division,
                // an iGridWidth of 0 yields infinity or NaN instead of an exception.
                label15.Text = strCurDevDescription;

                //scale
                dScale = (double)ps.iGridWidthReal * 100 / ps.iGridWidth;

                //***case1
                this.ckbCase1.Checked = ps.caseset[0].bEnabled;
                //启用预览区
                this.picView1.Enabled = ps.caseset[0].bEnabled;
                // A disabled preview turns WhiteSmoke and, being disabled, takes no mouse input,
                // which marks the case as unused.
                this.picView1.BackColor = this.picView1.Enabled ? Color.White : Color.WhiteSmoke;
                //区域
                if (ps.caseset[0].bEnabled)
                {
                    // Stored zone numbers are 1-based and combo indexes 0-based, so bZ1 = 3
                    // selects index 2; a 0 gives -1, which clears the selection, and a value past
                    // the list end throws into the catch.
                    this.cmbC1z1.SelectedIndex = ps.caseset[0].bZ1 - 1;
                    this.cmbC1z2.SelectedIndex = ps.caseset[0].bZ2 - 1;
                    this.cmbC1z3.SelectedIndex = ps.caseset[0].bZ3 - 1;
                    this.cmbC1z4.SelectedIndex = ps.caseset[0].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    // A disabled case is reset to index 2, the entry a stored value of 3 would
                    // select, so choices left from an earlier project are not shown.
                    this.cmbC1z1.SelectedIndex = 2;
                    this.cmbC1z2.SelectedIndex = 2;
                    this.cmbC1z3.SelectedIndex = 2;
                    this.cmbC1z4.SelectedIndex = 2;
                }
                // Enablement follows the checkbox just set, so only enabled cases have editable
                // zone combos.
                this.cmbC1z1.Enabled = ckbCase1.Checked;
                this.cmbC1z2.Enabled = ckbCase1.Checked;
                this.cmbC1z3.Enabled = ckbCase1.Checked;
                this.cmbC1z4.Enabled = ckbCase1.Checked;

                //***case2
                //启用
                this.ckbCase2.Checked = ps.caseset[1].bEnabled;
                //启用预览区
                this.picView2.Enabled = ps.caseset[1].bEnabled;
                // Each block maps caseset[n-1] to ckbCase n, picView n and cmbC n z1 to z4; a
                // change to the mapping has to be made in all sixteen blocks alike.
                this.picView2.BackColor = this.picView2.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[1].bEnabled)
                {
                    this.cmbC2z1.SelectedIndex = ps.caseset[1].bZ1 - 1;
                    this.cmbC2z2.SelectedIndex = ps.caseset[1].bZ2 - 1;
                    this.cmbC2z3.SelectedIndex = ps.caseset[1].bZ3 - 1;
                    this.cmbC2z4.SelectedIndex = ps.caseset[1].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC2z1.SelectedIndex = 2;
                    this.cmbC2z2.SelectedIndex = 2;
                    this.cmbC2z3.SelectedIndex = 2;
                    this.cmbC2z4.SelectedIndex = 2;
                }
                this.cmbC2z1.Enabled = ckbCase2.Checked;
                this.cmbC2z2.Enabled = ckbCase2.Checked;
                this.cmbC2z3.Enabled = ckbCase2.Checked;
                this.cmbC2z4.Enabled = ckbCase2.Checked;

                //***case3
                this.ckbCase3.Checked = ps.caseset[2].bEnabled;
                //启用预览区
                this.picView3.Enabled = ps.caseset[2].bEnabled;
                this.picView3.BackColor = this.picView3.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[2].bEnabled)
                {
                    // Disabled cases keep their stored bZ values in caseset; only the combos show
                    // index 2, and nothing is written back to ps here.
                    this.cmbC3z1.SelectedIndex = ps.caseset[2].bZ1 - 1;
                    this.cmbC3z2.SelectedIndex = ps.caseset[2].bZ2 - 1;
                    this.cmbC3z3.SelectedIndex = ps.caseset[2].bZ3 - 1;
                    this.cmbC3z4.SelectedIndex = ps.caseset[2].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC3z1.SelectedIndex = 2;
                    this.cmbC3z2.SelectedIndex = 2;
                    this.cmbC3z3.SelectedIndex = 2;
                    this.cmbC3z4.SelectedIndex = 2;
                }
                this.cmbC3z1.Enabled = ckbCase3.Checked;
                this.cmbC3z2.Enabled = ckbCase3.Checked;
                this.cmbC3z3.Enabled = ckbCase3.Checked;
                this.cmbC3z4.Enabled = ckbCase3.Checked;

                //***case4
                this.ckbCase4.Checked = ps.caseset[3].bEnabled;
                //启用预览区
                this.picView4.Enabled = ps.caseset[3].bEnabled;
                this.picView4.BackColor = this.picView4.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[3].bEnabled)
                {
                    this.cmbC4z1.SelectedIndex = ps.caseset[3].bZ1 - 1;
                    this.cmbC4z2.SelectedIndex = ps.caseset[3].bZ2 - 1;
                    this.cmbC4z3.SelectedIndex = ps.caseset[3].bZ3 - 1;
                    this.cmbC4z4.SelectedIndex = ps.caseset[3].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC4z1.SelectedIndex = 2;
                    this.cmbC4z2.SelectedIndex = 2;
                    this.cmbC4z3.SelectedIndex = 2;
                    this.cmbC4z4.SelectedIndex = 2;
                }
                this.cmbC4z1.Enabled = ckbCase4.Checked;
                this.cmbC4z2.Enabled = ckbCase4.Checked;
                this.cmbC4z3.Enabled = ckbCase4.Checked;
                this.cmbC4z4.Enabled = ckbCase4.Checked;
                //***case5
                this.ckbCase5.Checked = ps.caseset[4].bEnabled;
                //启用预览区
                this.picView5.Enabled = ps.caseset[4].bEnabled;
                this.picView5.BackColor = this.picView5.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[4].bEnabled)
                {
                    this.cmbC5z1.SelectedIndex = ps.caseset[4].bZ1 - 1;
                    this.cmbC5z2.SelectedIndex = ps.caseset[4].bZ2 - 1;
                    this.cmbC5z3.SelectedIndex = ps.caseset[4].bZ3 - 1;
                    this.cmbC5z4.SelectedIndex = ps.caseset[4].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC5z1.SelectedIndex = 2;
                    this.cmbC5z2.SelectedIndex = 2;
                    this.cmbC5z3.SelectedIndex = 2;
                    this.cmbC5z4.SelectedIndex = 2;
                }
                this.cmbC5z1.Enabled = ckbCase5.Checked;
                this.cmbC5z2.Enabled = ckbCase5.Checked;
                this.cmbC5z3.Enabled = ckbCase5.Checked;
                this.cmbC5z4.Enabled = ckbCase5.Checked;
                //***case6
                this.ckbCase6.Checked = ps.caseset[5].bEnabled;
                //启用预览区
                this.picView6.Enabled = ps.caseset[5].bEnabled;
                this.picView6.BackColor = this.picView6.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[5].bEnabled)
                {
                    this.cmbC6z1.SelectedIndex = ps.caseset[5].bZ1 - 1;
                    this.cmbC6z2.SelectedIndex = ps.caseset[5].bZ2 - 1;
                    this.cmbC6z3.SelectedIndex = ps.caseset[5].bZ3 - 1;
                    this.cmbC6z4.SelectedIndex = ps.caseset[5].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC6z1.SelectedIndex = 2;
                    this.cmbC6z2.SelectedIndex = 2;
                    this.cmbC6z3.SelectedIndex = 2;
                    this.cmbC6z4.SelectedIndex = 2;
                }
                this.cmbC6z1.Enabled = ckbCase6.Checked;
                this.cmbC6z2.Enabled = ckbCase6.Checked;
                this.cmbC6z3.Enabled = ckbCase6.Checked;
                this.cmbC6z4.Enabled = ckbCase6.Checked;
                //***case7
                this.ckbCase7.Checked = ps.caseset[6].bEnabled;
                //启用预览区
                this.picView7.Enabled = ps.caseset[6].bEnabled;
                this.picView7.BackColor = this.picView7.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[6].bEnabled)
                {
                    this.cmbC7z1.SelectedIndex = ps.caseset[6].bZ1 - 1;
                    this.cmbC7z2.SelectedIndex = ps.caseset[6].bZ2 - 1;
                    this.cmbC7z3.SelectedIndex = ps.caseset[6].bZ3 - 1;
                    this.cmbC7z4.SelectedIndex = ps.caseset[6].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC7z1.SelectedIndex = 2;
                    this.cmbC7z2.SelectedIndex = 2;
                    this.cmbC7z3.SelectedIndex = 2;
                    this.cmbC7z4.SelectedIndex = 2;
                }
                this.cmbC7z1.Enabled = ckbCase7.Checked;
                this.cmbC7z2.Enabled = ckbCase7.Checked;
                this.cmbC7z3.Enabled = ckbCase7.Checked;
                this.cmbC7z4.Enabled = ckbCase7.Checked;
                //***case8
                this.ckbCase8.Checked = ps.caseset[7].bEnabled;
                //启用预览区
                this.picView8.Enabled = ps.caseset[7].bEnabled;
                this.picView8.BackColor = this.picView8.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[7].bEnabled)
                {
                    this.cmbC8z1.SelectedIndex = ps.caseset[7].bZ1 - 1;
                    this.cmbC8z2.SelectedIndex = ps.caseset[7].bZ2 - 1;
                    this.cmbC8z3.SelectedIndex = ps.caseset[7].bZ3 - 1;
                    this.cmbC8z4.SelectedIndex = ps.caseset[7].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC8z1.SelectedIndex = 2;
                    this.cmbC8z2.SelectedIndex = 2;
                    this.cmbC8z3.SelectedIndex = 2;
                    this.cmbC8z4.SelectedIndex = 2;
                }
                this.cmbC8z1.Enabled = ckbCase8.Checked;
                this.cmbC8z2.Enabled = ckbCase8.Checked;
                this.cmbC8z3.Enabled = ckbCase8.Checked;
                this.cmbC8z4.Enabled = ckbCase8.Checked;
                //***case9
                this.ckbCase9.Checked = ps.caseset[8].bEnabled;
                //启用预览区
                this.picView9.Enabled = ps.caseset[8].bEnabled;
                this.picView9.BackColor = this.picView9.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[8].bEnabled)
                {
                    this.cmbC9z1.SelectedIndex = ps.caseset[8].bZ1 - 1;
                    this.cmbC9z2.SelectedIndex = ps.caseset[8].bZ2 - 1;
                    this.cmbC9z3.SelectedIndex = ps.caseset[8].bZ3 - 1;
                    this.cmbC9z4.SelectedIndex = ps.caseset[8].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC9z1.SelectedIndex = 2;
                    this.cmbC9z2.SelectedIndex = 2;
                    this.cmbC9z3.SelectedIndex = 2;
                    this.cmbC9z4.SelectedIndex = 2;
                }
                this.cmbC9z1.Enabled = ckbCase9.Checked;
                this.cmbC9z2.Enabled = ckbCase9.Checked;
                this.cmbC9z3.Enabled = ckbCase9.Checked;
                this.cmbC9z4.Enabled = ckbCase9.Checked;
                //***case10
                this.ckbCase10.Checked = ps.caseset[9].bEnabled;
                //启用预览区
                this.picView10.Enabled = ps.caseset[9].bEnabled;
                this.picView10.BackColor = this.picView10.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[9].bEnabled)
                {
                    this.cmbC10z1.SelectedIndex = ps.caseset[9].bZ1 - 1;
                    this.cmbC10z2.SelectedIndex = ps.caseset[9].bZ2 - 1;
                    this.cmbC10z3.SelectedIndex = ps.caseset[9].bZ3 - 1;
                    this.cmbC10z4.SelectedIndex = ps.caseset[9].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC10z1.SelectedIndex = 2;
                    this.cmbC10z2.SelectedIndex = 2;
                    this.cmbC10z3.SelectedIndex = 2;
                    this.cmbC10z4.SelectedIndex = 2;
                }
                this.cmbC10z1.Enabled = ckbCase10.Checked;
                this.cmbC10z2.Enabled = ckbCase10.Checked;
                this.cmbC10z3.Enabled = ckbCase10.Checked;
                this.cmbC10z4.Enabled = ckbCase10.Checked;
                //***case11
                this.ckbCase11.Checked = ps.caseset[10].bEnabled;
                //启用预览区
                this.picView11.Enabled = ps.caseset[10].bEnabled;
                this.picView11.BackColor = this.picView11.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[10].bEnabled)
                {
                    this.cmbC11z1.SelectedIndex = ps.caseset[10].bZ1 - 1;
                    this.cmbC11z2.SelectedIndex = ps.caseset[10].bZ2 - 1;
                    this.cmbC11z3.SelectedIndex = ps.caseset[10].bZ3 - 1;
                    this.cmbC11z4.SelectedIndex = ps.caseset[10].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC11z1.SelectedIndex = 2;
                    this.cmbC11z2.SelectedIndex = 2;
                    this.cmbC11z3.SelectedIndex = 2;
                    this.cmbC11z4.SelectedIndex = 2;
                }
                this.cmbC11z1.Enabled = ckbCase11.Checked;
                this.cmbC11z2.Enabled = ckbCase11.Checked;
                this.cmbC11z3.Enabled = ckbCase11.Checked;
                this.cmbC11z4.Enabled = ckbCase11.Checked;
                //***case12
                this.ckbCase12.Checked = ps.caseset[11].bEnabled;
                //启用预览区
                this.picView12.Enabled = ps.caseset[11].bEnabled;
                this.picView12.BackColor = this.picView12.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[11].bEnabled)
                {
                    this.cmbC12z1.SelectedIndex = ps.caseset[11].bZ1 - 1;
                    this.cmbC12z2.SelectedIndex = ps.caseset[11].bZ2 - 1;
                    this.cmbC12z3.SelectedIndex = ps.caseset[11].bZ3 - 1;
                    this.cmbC12z4.SelectedIndex = ps.caseset[11].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC12z1.SelectedIndex = 2;
                    this.cmbC12z2.SelectedIndex = 2;
                    this.cmbC12z3.SelectedIndex = 2;
                    this.cmbC12z4.SelectedIndex = 2;
                }
                this.cmbC12z1.Enabled = ckbCase12.Checked;
                this.cmbC12z2.Enabled = ckbCase12.Checked;
                this.cmbC12z3.Enabled = ckbCase12.Checked;
                this.cmbC12z4.Enabled = ckbCase12.Checked;
                //***case13
                this.ckbCase13.Checked = ps.caseset[12].bEnabled;
                //启用预览区
                this.picView13.Enabled = ps.caseset[12].bEnabled;
                this.picView13.BackColor = this.picView13.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[12].bEnabled)
                {
                    this.cmbC13z1.SelectedIndex = ps.caseset[12].bZ1 - 1;
                    this.cmbC13z2.SelectedIndex = ps.caseset[12].bZ2 - 1;
                    this.cmbC13z3.SelectedIndex = ps.caseset[12].bZ3 - 1;
                    this.cmbC13z4.SelectedIndex = ps.caseset[12].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC13z1.SelectedIndex = 2;
                    this.cmbC13z2.SelectedIndex = 2;
                    this.cmbC13z3.SelectedIndex = 2;
                    this.cmbC13z4.SelectedIndex = 2;
                }
                this.cmbC13z1.Enabled = ckbCase13.Checked;
                this.cmbC13z2.Enabled = ckbCase13.Checked;
                this.cmbC13z3.Enabled = ckbCase13.Checked;
                this.cmbC13z4.Enabled = ckbCase13.Checked;
                //***case14
                this.ckbCase14.Checked = ps.caseset[13].bEnabled;
                //启用预览区
                this.picView14.Enabled = ps.caseset[13].bEnabled;
                this.picView14.BackColor = this.picView14.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[13].bEnabled)
                {
                    this.cmbC14z1.SelectedIndex = ps.caseset[13].bZ1 - 1;
                    this.cmbC14z2.SelectedIndex = ps.caseset[13].bZ2 - 1;
                    this.cmbC14z3.SelectedIndex = ps.caseset[13].bZ3 - 1;
                    this.cmbC14z4.SelectedIndex = ps.caseset[13].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC14z1.SelectedIndex = 2;
                    this.cmbC14z2.SelectedIndex = 2;
                    this.cmbC14z3.SelectedIndex = 2;
                    this.cmbC14z4.SelectedIndex = 2;
                }
                this.cmbC14z1.Enabled = ckbCase14.Checked;
                this.cmbC14z2.Enabled = ckbCase14.Checked;
                this.cmbC14z3.Enabled = ckbCase14.Checked;
                this.cmbC14z4.Enabled = ckbCase14.Checked;
                //***case15
                this.ckbCase15.Checked = ps.caseset[14].bEnabled;
                //启用预览区
                this.picView15.Enabled = ps.caseset[14].bEnabled;
                this.picView15.BackColor = this.picView15.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[14].bEnabled)
                {
                    this.cmbC15z1.SelectedIndex = ps.caseset[14].bZ1 - 1;
                    this.cmbC15z2.SelectedIndex = ps.caseset[14].bZ2 - 1;
                    this.cmbC15z3.SelectedIndex = ps.caseset[14].bZ3 - 1;
                    this.cmbC15z4.SelectedIndex = ps.caseset[14].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC15z1.SelectedIndex = 2;
                    this.cmbC15z2.SelectedIndex = 2;
                    this.cmbC15z3.SelectedIndex = 2;
                    this.cmbC15z4.SelectedIndex = 2;
                }
                this.cmbC15z1.Enabled = ckbCase15.Checked;
                this.cmbC15z2.Enabled = ckbCase15.Checked;
                this.cmbC15z3.Enabled = ckbCase15.Checked;
                this.cmbC15z4.Enabled = ckbCase15.Checked;
                //***case16
                this.ckbCase16.Checked = ps.caseset[15].bEnabled;
                //启用预览区
                this.picView16.Enabled = ps.caseset[15].bEnabled;
                this.picView16.BackColor = this.picView16.Enabled ? Color.White : Color.WhiteSmoke;
                //区域组
                if (ps.caseset[15].bEnabled)
                {
                    // caseset must have at least sixteen entries; a shorter array throws here or
                    // earlier, and the catch then reports a configuration error with the remaining
                    // cases untouched.
                    this.cmbC16z1.SelectedIndex = ps.caseset[15].bZ1 - 1;
                    this.cmbC16z2.SelectedIndex = ps.caseset[15].bZ2 - 1;
                    this.cmbC16z3.SelectedIndex = ps.caseset[15].bZ3 - 1;
                    this.cmbC16z4.SelectedIndex = ps.caseset[15].bZ4 - 1;
                }
                else//未启用清为初始化状态
                {
                    this.cmbC16z1.SelectedIndex = 2;
                    this.cmbC16z2.SelectedIndex = 2;
                    this.cmbC16z3.SelectedIndex = 2;
                    this.cmbC16z4.SelectedIndex = 2;
                }
                this.cmbC16z1.Enabled = ckbCase16.Checked;
                this.cmbC16z2.Enabled = ckbCase16.Checked;
                this.cmbC16z3.Enabled = ckbCase16.Checked;
                this.cmbC16z4.Enabled = ckbCase16.Checked;

                return bRt;
            }
            catch (Exception)
            {
                // The exception details are discarded; only a generic configuration error is
                // shown.
                MessageBox.Show("系统配置错误！");
                return false;
            }
        }

        //--改变设备名称
        private void ChangeDeviceName()
        {
            // Copies strDeviceName into the group box caption; the caption changes only when this
            // runs.
            gbDeviceName.Text = strDeviceName;
        }

        //--选择Tab控件时，同时让treeview选择对应的节点
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // The three loops search the root's children and then the children of its first and
            // second child, comparing trimmed text with the tab title. Each loop stops at its
            // first match, but a later loop's match replaces an earlier one, so the deepest match
            // wins.
            foreach (TreeNode tn in treeView.Nodes[0].Nodes)
            {
                if (tn.Text.Trim() == e.TabPage.Text.Trim())
                {
                    treeView.SelectedNode = tn;
                    break;
                }
            }

            foreach (TreeNode tn in treeView.Nodes[0].Nodes[0].Nodes)
            {
                if (tn.Text.Trim() == e.TabPage.Text.Trim())
                {
                    treeView.SelectedNode = tn;
                    break;
                }
            }

            // The tree needs a root with at least two children, or indexing Nodes[1] throws.
            foreach (TreeNode tn in treeView.Nodes[0].Nodes[1].Nodes)
            {
                if (tn.Text.Trim() == e.TabPage.Text.Trim())
                {
                    treeView.SelectedNode = tn;
                    break;
                }
            }
        }

        //--关闭事件主函数
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only unsaved edits raise the prompt; OK lets the form close and drop the edits,
            // Cancel sets e.Cancel so the form stays open.
            if (bSaved == false)
            {
                if (MessageBox.Show(this, "当前编辑没有保存，是否不保存退出！", "警告！", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {

                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        //--序列化--在添加新的区域组、删除区域组、改变当前区域组时需调用该函数
        public void SerializeNow()
        {
            // Does nothing unless the field-set index is valid and points were edited; because
            // bPointsEdited is cleared at the end, two calls in a row convert only once.
            if (iCurrentFieldSet < ps.alFieldSets.Count && iCurrentFieldSet > -1 && bPointsEdited == true)
            {
                // Only the zone chosen by iFieldSelected is rebuilt from its screen points: 0 uses
                // pProtectField, 1 pAlarmField and any other value pProtectZone3; the other two
                // zones keep their stored points.
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    if (iFieldSelected == 0)
                    {
                        fsCurrent.pfProtectZone1[i] = ScreenToPhysics(pProtectField[i]);
                        // The radius is the point's distance from the origin with the fraction
                        // dropped; e.g. (3000, 4000) gives 5000 and (1, 1) gives 1.
                        fsCurrent.DefinedPolarRadiuss1[i] = (int)Math.Sqrt(Math.Pow(fsCurrent.pfProtectZone1[i].X, 2) + Math.Pow(fsCurrent.pfProtectZone1[i].Y, 2));
                    }
                    else if (iFieldSelected == 1)
                    {
                        fsCurrent.pfProtectZone2[i] = ScreenToPhysics(pAlarmField[i]);
                        fsCurrent.DefinedPolarRadiuss2[i] = (int)Math.Sqrt(Math.Pow(fsCurrent.pfProtectZone2[i].X, 2) + Math.Pow(fsCurrent.pfProtectZone2[i].Y, 2));
                    }
                    else
                    {
                        fsCurrent.pfProtectZone3[i] = ScreenToPhysics(pProtectZone3[i]);
                        fsCurrent.DefinedPolarRadiuss3[i] = (int)Math.Sqrt(Math.Pow(fsCurrent.pfProtectZone3[i].X, 2) + Math.Pow(fsCurrent.pfProtectZone3[i].Y, 2));
                    }
                }

                // All three expanded lists are rebuilt, not only the edited zone's, each from that
                // zone's current defined points.
                fsCurrent.pfAllProtectZone1 = GetAllPhysicsPoints(fsCurrent.pfProtectZone1);
                fsCurrent.pfAllProtectZone2 = GetAllPhysicsPoints(fsCurrent.pfProtectZone2);
                fsCurrent.pfAllProtectZone3 = GetAllPhysicsPoints(fsCurrent.pfProtectZone3);
                for (int i = 0; i < Program.iPointCount; i++)
                {
                    // This loop reads iPointCount entries from each expanded array, so
                    // GetAllPhysicsPoints must return at least that many points.
                    fsCurrent.AllPolarRadiuss1[i] = (int)Math.Sqrt(Math.Pow(fsCurrent.pfAllProtectZone1[i].X, 2) + Math.Pow(fsCurrent.pfAllProtectZone1[i].Y, 2));
                    fsCurrent.AllPolarRadiuss2[i] = (int)Math.Sqrt(Math.Pow(fsCurrent.pfAllProtectZone2[i].X, 2) + Math.Pow(fsCurrent.pfAllProtectZone2[i].Y, 2));
                    fsCurrent.AllPolarRadiuss3[i] = (int)Math.Sqrt(Math.Pow(fsCurrent.pfAllProtectZone3[i].X, 2) + Math.Pow(fsCurrent.pfAllProtectZone3[i].Y, 2));
                }
                // The edited copy is written back at iCurrentFieldSet before bPointsEdited is
                // cleared, so the stored field set and the flag agree.
                ps.alFieldSets[iCurrentFieldSet] = fsCurrent;
                bPointsEdited = false;

                //界面刷新
                picMain.Invalidate();
                // Besides the main picture, only the preview for the current field set is
                // repainted; indexes above 15 have no preview here.
                switch (iCurrentFieldSet)
                {
                    case 0:
                        picView1.Invalidate();
                        break;
                    case 1:
                        picView2.Invalidate();
                        break;
                    case 2:
                        picView3.Invalidate();
                        break;
                    case 3:
                        picView4.Invalidate();
                        break;
                    case 4:
                        picView5.Invalidate();
                        break;
                    case 5:
                        picView6.Invalidate();
                        break;
                    case 6:
                        picView7.Invalidate();
                        break;
                    case 7:
                        picView8.Invalidate();
                        break;
                    case 8:
                        picView9.Invalidate();
                        break;
                    case 9:
                        picView10.Invalidate();
                        break;
                    case 10:
                        picView11.Invalidate();
                        break;
                    case 11:
                        picView12.Invalidate();
                        break;
                    case 12:
                        picView13.Invalidate();
                        break;
                    case 13:
                        picView14.Invalidate();
                        break;
                    case 14:
                        picView15.Invalidate();
                        break;
                    case 15:
                        picView16.Invalidate();
                        break;
                }
            }
        }

        //--反序列--
        public bool DeSerializeNow()
        {
            // Returns true whenever the file exists, even when it is empty, in which case
            // psOpenFile keeps its previous value; a missing file returns false.
            try
            { 
                if (File.Exists(strfile))
                {
                    // FileShare.Read lets other readers open the file at the same time while it is
                    // being loaded.
                    using (FileStream fs = new FileStream(strfile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        if (fs.Length > 0) //开始反序列运算
                        {
                            // A new formatter and binder are built on each call, so no state
                            // carries over between loads.
                            BinaryFormatter BF = new BinaryFormatter();
                            //指定BinaryFormatter序列化和反序列化过程中如何处理装配件(解决名空间在进行序列化和反序列化出现的问题) 
                            ProjectSerializeBinder psb = new ProjectSerializeBinder();
                            BF.Binder = psb;
                            BF.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Full;
                            // A file holding another type fails this cast with
                            // InvalidCastException, which, like I/O errors, is not among the
                            // caught exceptions and leaves the method.
                            psOpenFile = (ProjectSerialize)BF.Deserialize(fs);
                        }
                    }
                    return true;
                }
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (SerializationException e)
            {
                // Corrupt or foreign data arrives here and shows the exception message; the other
                // caught cases return false without a message.
                MessageBox.Show(e.Message);
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }
    }
}
