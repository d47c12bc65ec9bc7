/*
 * Finds radar devices on the local network over UDP broadcast and lists them. It lets the user
 * rewrite a device's IP settings by hand or by scanning for a free address, and it returns the
 * chosen device once it shares a subnet with this computer. Load and the find button start
 * udpFindThreadMethod on a background thread. That thread broadcasts a find request from each
 * reachable local IPv4 address, runs each reply through SerialPortTcpDataHandle and
 * ParseRadarInfo, and adds new devices to DeviceInfoDic and the list view through Invoke. The
 * manual and automatic modify handlers build one 30-byte settings frame in bsndM, broadcast it,
 * and start udpModifyThreadMethod, which waits for a confirmation and then searches again for the
 * device at its new address. These threads share UdpClientFind, DeviceInfoFrame and
 * CurrentRadarInfo, and the bDoing flag refuses a new search or modify while one is running.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;

namespace RALTAVEL
{
    public partial class frmEthernetConnect : Form
    {
        /// <summary>
        /// Devices found so far, keyed by their MacKey string. The list view shows the same string
        /// in column 3 (SubItems[3]), and every click handler uses that column to look a row's
        /// DeviceInfo up here. Duplicate replies are dropped by AddDeviceInfo, and a successful
        /// modify replaces the entry.
        /// </summary>
        Dictionary<string, DeviceInfo> DeviceInfoDic = new Dictionary<string, DeviceInfo>();
        /// <summary>
        /// This one field holds each UI-thread callback. The worker threads assign it just before
        /// each synchronous Invoke call, so it only carries the delegate for the call in progress.
        /// </summary>
        public DelegateWithoutParameter myDelegateWithoutParameter;
        // for udp find device 
        List<IPAddress> LocalIpAddrs = new List<IPAddress>();
        /// <summary>
        /// Both worker threads write a fresh DeviceInfo here for every received datagram. The
        /// success callback in udpModifyThreadMethod reads this field, which still holds the
        /// matched device because that loop breaks as soon as it finds a match.
        /// </summary>
        DeviceInfo CurrentRadarInfo;  // temp value
        /// <summary>
        /// Parser state shared by the find and modify threads. It is re-initialized before each
        /// datagram, so a reply is only recognised when one datagram carries the whole frame.
        /// </summary>
        TcpFrameStruct DeviceInfoFrame = new TcpFrameStruct();   // for receive radar device info;
        Stopwatch runWatch = new Stopwatch();
        /// <summary>
        /// Every frame this form sends, whether find or modify, goes to this limited-broadcast
        /// endpoint.
        /// </summary>
        IPEndPoint BroadEndPoint = new IPEndPoint(IPAddress.Broadcast, 0x77fc);
        /// <summary>
        /// Find request, sent as exactly these 10 bytes from each local address and again after a
        /// modify.
        /// </summary>
        Byte[] CMD_Radar_Find = new Byte[] { 0xFA, 0x5A, 0xA5, 0xAA, 0x04, 0x00, 0x81, 0x00, 0x80, 0x01 };
        public DeviceInfo SelectRadarInfo;
        /// <summary>
        /// Settings the modify handlers want the device to end up with. udpModifyThreadMethod
        /// compares replies against its MacKey and IpAddr to confirm the change.
        /// </summary>
        DeviceInfo ModifiedRadarInfo;
        Thread FindThead, ModifyThread;
        UdpClient UdpClientFind;
        /// <summary>
        /// Send buffer for the settings frame. Only its first 30 bytes are sent, and the modify
        /// handlers rewrite all of them except the unset indexes, which stay zero.
        /// </summary>
        Byte[] bsndM = new Byte[128];
        /// <summary>
        /// Busy flag. It is set while a search or a modify thread runs and cleared by that thread
        /// when it finishes.
        /// </summary>
        bool bDoing = false;
        /// <summary>
        /// Stays true for the automatic search started by Load, so that search ends without the
        /// "search finished" message box. The find button clears it.
        /// </summary>
        bool bInitialing = true;

        public frmEthernetConnect()
        {
            InitializeComponent();
        }
        public frmEthernetConnect(Byte[] RadarIP)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accepts only the digits 0–9 and backspace (0x8) and swallows any other key. Paste can
        /// still bring in other text, and the Byte.TryParse checks in the modify handler catch
        /// that.
        /// </summary>
        private void tbIP3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') | e.KeyChar == 0x8)
            {
                e.Handled = false;
            }
            else e.Handled = true;
        }

        private void tbIP4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') | e.KeyChar == 0x8)
            {
                e.Handled = false;
            }
            else e.Handled = true;
        }

        private void tbIP1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') | e.KeyChar == 0x8)
            {
                e.Handled = false;
            }
            else e.Handled = true;
        }

        private void tbIP2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') | e.KeyChar == 0x8)
            {
                e.Handled = false;
            }
            else e.Handled = true;
        }

        /// <summary>
        /// Starts the first search without user input. bDoing is set before the thread starts, so
        /// the find and modify buttons are ignored until the thread clears it.
        /// </summary>
        private void frmEthernetConnect_Load(object sender, EventArgs e)
        {
            bInitialing = true;
            bDoing = true;
            progressBarFind.Value = 0;
            progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Marquee;

            FindThead = new Thread(new ThreadStart(udpFindThreadMethod));
            FindThead.IsBackground = true;
            FindThead.Start();
        }

        /// <summary>
        /// Marks the selected row with image 0 of imageList1, after clearing the image on every
        /// row. It then fills all text boxes from the matching DeviceInfoDic entry. When the
        /// selection becomes empty, SelectedItems[0] throws, the empty catch swallows it, and the
        /// boxes keep their previous values.
        /// </summary>
        private void lvDeviceInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < lvDeviceInfo.Items.Count; i++)
                {
                    lvDeviceInfo.Items[i].ImageIndex = -1;
                }
                ListViewItem Item = lvDeviceInfo.SelectedItems[0];

                Item.ImageIndex = 0;
                String key = Item.SubItems[3].Text;
                DeviceInfo RadarInfo = DeviceInfoDic[key];
                tbSN.Text = RadarInfo.SerialNumber;
                tbMac.Text = RadarInfo.MacKey;
                this.tbIPM1.Text = RadarInfo.IpAddr[0].ToString();
                this.tbIPM2.Text = RadarInfo.IpAddr[1].ToString();
                this.tbIPM3.Text = RadarInfo.IpAddr[2].ToString();
                this.tbIPM4.Text = RadarInfo.IpAddr[3].ToString();
                this.tbSubNetMaskM1.Text = RadarInfo.SubNetMask[0].ToString();
                this.tbSubNetMaskM2.Text = RadarInfo.SubNetMask[1].ToString();
                this.tbSubNetMaskM3.Text = RadarInfo.SubNetMask[2].ToString();
                this.tbSubNetMaskM4.Text = RadarInfo.SubNetMask[3].ToString();
                this.tbGateM1.Text = RadarInfo.NetGate[0].ToString();
                this.tbGateM2.Text = RadarInfo.NetGate[1].ToString();
                this.tbGateM3.Text = RadarInfo.NetGate[2].ToString();
                this.tbGateM4.Text = RadarInfo.NetGate[3].ToString();
                this.tbUdpPortM.Text = RadarInfo.PortNumber.ToString();

                // LocalIPAddr is the local interface that received this device's reply. The find
                // thread only keeps IPv4 addresses, so the byte array has four entries here.
                Byte[] b = RadarInfo.LocalIPAddr.GetAddressBytes();
                this.tbIPL1.Text = b[0].ToString();
                this.tbIPL2.Text = b[1].ToString();
                this.tbIPL3.Text = b[2].ToString();
                this.tbIPL4.Text = b[3].ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts a fresh search. The dictionary and list are cleared first, so devices that no
        /// longer reply disappear, and the list numbering restarts at 1.
        /// </summary>
        private void bnRadarFind_Click(object sender, EventArgs e)
        {
            if (bDoing) return;
            bDoing = true;
            bInitialing = false;
            this.lvDeviceInfo.Items.Clear();
            DeviceInfoDic.Clear();
            progressBarFind.Value = 0;
            this.progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            FindThead = new Thread(new ThreadStart(udpFindThreadMethod));
            FindThead.IsBackground = true;
            FindThead.Start();
        }

        /// <summary>
        /// Sends the values typed into the edit boxes to the selected device as a settings frame,
        /// then leaves confirmation to udpModifyThreadMethod. Any exception, such as a failed
        /// socket bind, is swallowed and leaves bDoing unchanged.
        /// </summary>
        private void btIPConfigurateUdp_Click(object sender, EventArgs e)
        {
            try
            {
                if (bDoing) return;
                if (lvDeviceInfo.SelectedItems.Count == 0)
                {
                    MessageBox.Show("请选择要修改设备！");
                    return;
                }
                // SubItems[3] is the MacKey column, which is the dictionary key.
                SelectRadarInfo = DeviceInfoDic[lvDeviceInfo.SelectedItems[0].SubItems[3].Text];
                // The selected device's fields are copied first, so anything the user cannot edit
                // (model, serial number, MAC, versions, local address) carries over into the new
                // settings unchanged.
                ModifiedRadarInfo = new DeviceInfo();
                // copy select info to modify info
                Array.Copy(SelectRadarInfo.SN, ModifiedRadarInfo.SN, 32);
                Array.Copy(SelectRadarInfo.MN, ModifiedRadarInfo.MN, 40);
                Array.Copy(SelectRadarInfo.MacAddr, ModifiedRadarInfo.MacAddr, 6);
                Array.Copy(SelectRadarInfo.IpAddr, ModifiedRadarInfo.IpAddr, 4);
                ModifiedRadarInfo.PortNumber = SelectRadarInfo.PortNumber;
                Array.Copy(SelectRadarInfo.SubNetMask, ModifiedRadarInfo.SubNetMask, 4);
                Array.Copy(SelectRadarInfo.NetGate, ModifiedRadarInfo.NetGate, 4);
                Array.Copy(SelectRadarInfo.FirmWareVersion, ModifiedRadarInfo.FirmWareVersion, 4);
                Array.Copy(SelectRadarInfo.HardWareVersion, ModifiedRadarInfo.HardWareVersion, 4);
                ModifiedRadarInfo.LocalIPAddr = SelectRadarInfo.LocalIPAddr;
                // replace IP
                byte iptemp;
                // Each octet must parse as a byte, so an empty box or a value above 255 stops the
                // whole modify before anything is sent. For example, "256" fails and "255" passes.
                if (!Byte.TryParse(tbIPM1.Text, out iptemp))
                {
                    MessageBox.Show("IP地址设置异常！");
                    return;
                }
                ModifiedRadarInfo.IpAddr[0] = iptemp;
                if (!Byte.TryParse(tbIPM2.Text, out iptemp))
                {
                    MessageBox.Show("IP地址设置异常！");
                    return;
                }
                ModifiedRadarInfo.IpAddr[1] = iptemp;
                if (!Byte.TryParse(tbIPM3.Text, out iptemp))
                {
                    MessageBox.Show("IP地址设置异常！");
                    return;
                }
                ModifiedRadarInfo.IpAddr[2] = iptemp;
                if (!Byte.TryParse(tbIPM4.Text, out iptemp))
                {
                    MessageBox.Show("IP地址设置异常！");
                    return;
                }
                ModifiedRadarInfo.IpAddr[3] = iptemp;
                if (!Byte.TryParse(tbSubNetMaskM1.Text, out iptemp))
                {
                    MessageBox.Show("子网掩码设置异常！");
                    return;
                }
                ModifiedRadarInfo.SubNetMask[0] = iptemp;
                if (!Byte.TryParse(tbSubNetMaskM2.Text, out iptemp))
                {
                    MessageBox.Show("子网掩码设置异常！");
                    return;
                }
                ModifiedRadarInfo.SubNetMask[1] = iptemp;
                if (!Byte.TryParse(tbSubNetMaskM3.Text, out iptemp))
                {
                    MessageBox.Show("子网掩码设置异常！");
                    return;
                }
                ModifiedRadarInfo.SubNetMask[2] = iptemp;
                if (!Byte.TryParse(tbSubNetMaskM4.Text, out iptemp))
                {
                    MessageBox.Show("子网掩码设置异常！");
                    return;
                }
                ModifiedRadarInfo.SubNetMask[3] = iptemp;
                if (!Byte.TryParse(tbGateM1.Text, out iptemp))
                {
                    MessageBox.Show("网关设置异常！");
                    return;
                }
                ModifiedRadarInfo.NetGate[0] = iptemp;
                if (!Byte.TryParse(tbGateM2.Text, out iptemp))
                {
                    MessageBox.Show("网关设置异常！");
                    return;
                }
                ModifiedRadarInfo.NetGate[1] = iptemp;
                if (!Byte.TryParse(tbGateM3.Text, out iptemp))
                {
                    MessageBox.Show("网关设置异常！");
                    return;
                }
                ModifiedRadarInfo.NetGate[2] = iptemp;
                if (!Byte.TryParse(tbGateM4.Text, out iptemp))
                {
                    MessageBox.Show("网关设置异常！");
                    return;
                }
                ModifiedRadarInfo.NetGate[3] = iptemp;
                ushort porttemp;
                // The port must fit in 16 bits (0–65535).
                if (!UInt16.TryParse(tbUdpPortM.Text, out porttemp))
                {
                    MessageBox.Show("UDP端口设置异常！");
                    return;
                }
                ModifiedRadarInfo.PortNumber = porttemp;

                // MacKey has to be computed here because udpModifyThreadMethod matches the
                // re-found device by comparing MacKey strings.
                ModifiedRadarInfo.GetMacKeyString();

                // Frame layout, as SerialPortTcpDataHandle reads it: bytes 0–3 header, 4–5 length
                // (little-endian), 6–7 checksum, 8 command, 9 subcommand, 10 onward data. A length
                // of 24 gives the parser 24 − 4 = 20 data bytes, which are bytes 10–29: MAC 6, IP
                // 4, mask 4, gateway 4, port 2.
                bsndM[0] = 0xFA;
                bsndM[1] = 0x5A;
                bsndM[2] = 0xA5;
                bsndM[3] = 0xAA;
                bsndM[4] = 24;
                bsndM[5] = 0;
                // Command 128 (0x80) with subcommand 2 is the pair udpModifyThreadMethod waits for
                // as the device's confirmation.
                bsndM[8] = 128;
                bsndM[9] = 2;
                Array.Copy(ModifiedRadarInfo.MacAddr, 0, bsndM, 10, 6);
                Array.Copy(ModifiedRadarInfo.IpAddr, 0, bsndM, 16, 4);
                Array.Copy(ModifiedRadarInfo.SubNetMask, 0, bsndM, 20, 4);
                Array.Copy(ModifiedRadarInfo.NetGate, 0, bsndM, 24, 4);
                // The port is stored low byte first. For example, 5000 = 0x1388 gives byte 28 =
                // 0x88 and byte 29 = 0x13.
                bsndM[28] = (byte)(ModifiedRadarInfo.PortNumber);
                bsndM[29] = (byte)((ModifiedRadarInfo.PortNumber) >> 8);
                // The checksum is the plain sum of bytes 8–29 (command, subcommand and data),
                // stored little-endian in bytes 6–7. At most 22 × 255 = 5610, so the ushort cannot
                // wrap.
                ushort sum = 0;
                for (int i = 8; i < 30; i++)
                {
                    sum += bsndM[i];
                }
                bsndM[6] = (byte)sum;
                bsndM[7] = (byte)(sum >> 8);

                // The socket is bound to the local interface that saw this device, with a 3 s
                // receive timeout. udpModifyThreadMethod reads replies from this same
                // UdpClientFind, so it must be assigned before that thread starts.
                UdpClientFind = new UdpClient(new IPEndPoint(ModifiedRadarInfo.LocalIPAddr, 0));
                UdpClientFind.Client.ReceiveTimeout = 3000;
                UdpClientFind.EnableBroadcast = true;
                UdpClientFind.Send(bsndM, 30, BroadEndPoint);

                this.progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                ModifyThread = new Thread(new ThreadStart(udpModifyThreadMethod));
                ModifyThread.IsBackground = true;
                ModifyThread.Start();
                bDoing = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Closes the dialog with OK only when the selected device already shares a subnet with its
        /// local interface. The caller can then read the public SelectRadarInfo.
        /// </summary>
        private void bnConnect_Click(object sender, EventArgs e)
        {
            if(lvDeviceInfo.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择要连接的设备！");
                return;
            }
            SelectRadarInfo = DeviceInfoDic[lvDeviceInfo.SelectedItems[0].SubItems[3].Text];
            if(!SelectRadarInfo.IsInSameNetSegment())
            {
                MessageBox.Show("本机IP跟雷达IP不在同一网段，请点击【自动匹配】或手动修改雷达IP后重新连接！");
                return;
            }

            this.DialogResult = DialogResult.OK;
            return;
        }

        /// <summary>
        /// The designer already sets this button as CancelButton with DialogResult.Cancel, so
        /// clicking it closes the dialog with Cancel.
        /// </summary>
        private void bnCancel_Click(object sender, EventArgs e)
        {
            this.bnCancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Background search. It first collects the local addresses to search from, then broadcasts
        /// the find request from each one and collects replies until a receive times out. Devices
        /// are added as they arrive, and the UI is updated only through Invoke.
        /// </summary>
        private void udpFindThreadMethod()
        {
            try
            {
                // get local IP
                NetworkInterface[] NetCards = NetworkInterface.GetAllNetworkInterfaces();
                IPInterfaceProperties CurIPInterfaceProperties;
                UnicastIPAddressInformationCollection UnicastIPaddressInformationCollection;
                PhysicalAddress pa;
                System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                LocalIpAddrs.Clear();
                // Only Ethernet and Wi-Fi adapters that are up are used. Each of their IPv4
                // unicast addresses is pinged with a 1 s timeout, and only addresses whose ping
                // succeeds are kept as search sources.
                for (int i = 0; i < NetCards.Length; i++)
                {
                    if ((NetCards[i].NetworkInterfaceType == NetworkInterfaceType.Ethernet
                        || NetCards[i].NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                        && NetCards[i].OperationalStatus == OperationalStatus.Up)
                    {
                        CurIPInterfaceProperties = NetCards[i].GetIPProperties();
                        pa = NetCards[i].GetPhysicalAddress();
                        String macKey = pa.ToString();
                        String DeviceName = NetCards[i].Id;
                        UnicastIPaddressInformationCollection = CurIPInterfaceProperties.UnicastAddresses;
                        for (int j = 0; j < UnicastIPaddressInformationCollection.Count; j++)
                        {
                            if (UnicastIPaddressInformationCollection[j].Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                System.Net.NetworkInformation.PingReply reply = pingSender.Send(UnicastIPaddressInformationCollection[j].Address, 1000);
                                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                                {
                                    LocalIpAddrs.Add(UnicastIPaddressInformationCollection[j].Address);
                                }
                            }
                        }
                    }
                }
                // Any remote end point is accepted. Receive overwrites this value with each
                // sender's address, but the reply is matched by its contents, not by who sent it.
                IPEndPoint ReceiveEndPoint = new IPEndPoint(IPAddress.Any, 0);
                runWatch = new Stopwatch();
                // Each local address gets its own socket bound to an ephemeral port, so the
                // broadcast goes out on that interface and replies come back to it. The same
                // device seen on two interfaces is kept only under the first one, because
                // AddDeviceInfo ignores a MacKey it already has.
                for (int i = 0; i < LocalIpAddrs.Count; i++)
                {
                    // 创建监听该监听线程的UDP连接
                    UdpClientFind = new UdpClient(new IPEndPoint(LocalIpAddrs[i], 0));
                    UdpClientFind.EnableBroadcast = true;
                    UdpClientFind.Client.ReceiveTimeout = 1000;
                    UdpClientFind.Send(CMD_Radar_Find, 10, BroadEndPoint);
                    runWatch.Restart();
                    // The loop ends only through the catch: with the 1 s receive timeout, one
                    // second of silence moves the search on to the next local address.
                    while (true)
                    {
                        DeviceInfoFrame.Initialize();
                        CurrentRadarInfo = new DeviceInfo();
                        try
                        {
                            Byte[] receiveBuffer = UdpClientFind.Receive(ref ReceiveEndPoint);
                            int Count = receiveBuffer.Length;
                            SerialPortTcpDataHandle(receiveBuffer, ref Count, this.DeviceInfoFrame);
                            // recv whole cmd
                            if (DeviceInfoFrame.RecvAll && DeviceInfoFrame.CmdType == 0x80)
                            {
                                ParseRadarInfo(DeviceInfoFrame, CurrentRadarInfo, LocalIpAddrs[i]);
                                CurrentRadarInfo.GetModelNumberString();
                                CurrentRadarInfo.GetSerialNumberString();
                                CurrentRadarInfo.GetMacKeyString();
                                AddDeviceInfo(CurrentRadarInfo);
                            }
                        }
                        catch
                        {
                            break;
                        }
                    }
                    UdpClientFind.Close();
                }
                bDoing = false;
                // Runs on the UI thread. It stops the marquee, and it shows the completion message
                // only for searches started from the button.
                myDelegateWithoutParameter = delegate ()
                {
                    this.progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                    progressBarFind.Value = 0;
                    if (!bInitialing)
                    {
                        MessageBox.Show("搜索完毕！");
                    }
                };
                this.Invoke(myDelegateWithoutParameter);
            }
            catch
            {
                bDoing = false;
            }
        }

        /// <summary>
        /// Runs after a modify handler has broadcast bsndM through UdpClientFind. First it waits
        /// for a confirmation frame (0x80/0x02) or a 3 s timeout, and it goes on to the next stage
        /// in both cases. Next it waits 10 s for the device to apply the new settings and
        /// broadcasts the find request again. It then reports success only if a reply arrives with
        /// the same MacKey and the new IP.
        /// </summary>
        private void udpModifyThreadMethod()
        {
            try
            {
                bool bSameIP = false;
                int Count;
                Byte[] buffer;
                IPEndPoint ReceiveEndPoint = new IPEndPoint(IPAddress.Any, 0);
                // bSameIP is never changed inside the loop, so the loop ends only through one of
                // its breaks: a confirmation frame or a receive exception.
                while (!bSameIP)
                {
                    try
                    {
                        DeviceInfoFrame.Initialize();
                        buffer = UdpClientFind.Receive(ref ReceiveEndPoint);
                        Count = buffer.Length;
                        SerialPortTcpDataHandle(buffer, ref Count, this.DeviceInfoFrame);
                        // recv whole cmd
                        if (DeviceInfoFrame.RecvAll && DeviceInfoFrame.CmdType == 0x80 && DeviceInfoFrame.SubCmdType == 0x02)
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
                // Fixed 10 s pause before searching again, during which the progress bar keeps its
                // marquee.
                Thread.Sleep(10000);
                UdpClientFind.Send(CMD_Radar_Find, 10, BroadEndPoint);
                bool bfinded = false;
                runWatch.Restart();
                while (true)
                {
                    DeviceInfoFrame.Initialize();
                    CurrentRadarInfo = new DeviceInfo();
                    try
                    {
                        buffer = UdpClientFind.Receive(ref ReceiveEndPoint);
                        Count = buffer.Length;
                        SerialPortTcpDataHandle(buffer, ref Count, this.DeviceInfoFrame);
                        // recv whole cmd
                        if (DeviceInfoFrame.RecvAll && DeviceInfoFrame.CmdType == 0x80 && DeviceInfoFrame.SubCmdType == 0x01)
                        {
                            // The reply is tagged with the local address used for the modify,
                            // because this socket was bound to that address.
                            ParseRadarInfo(DeviceInfoFrame, CurrentRadarInfo, SelectRadarInfo.LocalIPAddr);
                            CurrentRadarInfo.GetModelNumberString();
                            CurrentRadarInfo.GetSerialNumberString();
                            CurrentRadarInfo.GetMacKeyString();
                            if (CurrentRadarInfo.MacKey == ModifiedRadarInfo.MacKey
                                && CurrentRadarInfo.IpAddr[0] == ModifiedRadarInfo.IpAddr[0]
                                && CurrentRadarInfo.IpAddr[1] == ModifiedRadarInfo.IpAddr[1]
                                && CurrentRadarInfo.IpAddr[2] == ModifiedRadarInfo.IpAddr[2]
                                && CurrentRadarInfo.IpAddr[3] == ModifiedRadarInfo.IpAddr[3])
                            {
                                bfinded = true;
                                // The dictionary entry is replaced, not added, so the list row
                                // keyed by this MacKey stays in place and only its columns are
                                // refreshed below.
                                DeviceInfoDic[CurrentRadarInfo.MacKey] = CurrentRadarInfo;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        runWatch.Stop();
                        break;
                    }
                }

                if (bfinded)
                {
                    myDelegateWithoutParameter = delegate ()
                    {
                        // The row is found by its MacKey column. Its IP, mask and gateway columns
                        // (SubItems 4–6) are rewritten, and the model, serial and local-address
                        // columns stay as they were.
                        for (int i = 0; i < lvDeviceInfo.Items.Count; i++)
                        {
                            if (lvDeviceInfo.Items[i].SubItems[3].Text == CurrentRadarInfo.MacKey)
                            {
                                lvDeviceInfo.Items[i].SubItems[4].Text = CurrentRadarInfo.IpAddr[0].ToString() + "." + CurrentRadarInfo.IpAddr[1].ToString() + "." + CurrentRadarInfo.IpAddr[2].ToString() + "." + CurrentRadarInfo.IpAddr[3].ToString();
                                lvDeviceInfo.Items[i].SubItems[5].Text = CurrentRadarInfo.SubNetMask[0].ToString() + "." + CurrentRadarInfo.SubNetMask[1].ToString() + "." + CurrentRadarInfo.SubNetMask[2].ToString() + "." + CurrentRadarInfo.SubNetMask[3].ToString();
                                lvDeviceInfo.Items[i].SubItems[6].Text = CurrentRadarInfo.NetGate[0].ToString() + "." + CurrentRadarInfo.NetGate[1].ToString() + "." + CurrentRadarInfo.NetGate[2].ToString() + "." + CurrentRadarInfo.NetGate[3].ToString();
                            }
                        }
                        tbIPM1.Text = CurrentRadarInfo.IpAddr[0].ToString();
                        tbIPM2.Text = CurrentRadarInfo.IpAddr[1].ToString();
                        tbIPM3.Text = CurrentRadarInfo.IpAddr[2].ToString();
                        tbIPM4.Text = CurrentRadarInfo.IpAddr[3].ToString();
                        tbSubNetMaskM1.Text = CurrentRadarInfo.SubNetMask[0].ToString();
                        tbSubNetMaskM2.Text = CurrentRadarInfo.SubNetMask[1].ToString();
                        tbSubNetMaskM3.Text = CurrentRadarInfo.SubNetMask[2].ToString();
                        tbSubNetMaskM4.Text = CurrentRadarInfo.SubNetMask[3].ToString();
                        tbGateM1.Text = CurrentRadarInfo.NetGate[0].ToString();
                        tbGateM2.Text = CurrentRadarInfo.NetGate[1].ToString();
                        tbGateM3.Text = CurrentRadarInfo.NetGate[2].ToString();
                        tbGateM4.Text = CurrentRadarInfo.NetGate[3].ToString();
                        tbUdpPortM.Text = CurrentRadarInfo.PortNumber.ToString();
                        this.progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                        MessageBox.Show("IP修改成功！");
                    };
                }
                else
                {
                    myDelegateWithoutParameter = delegate ()
                    {
                        this.progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                        MessageBox.Show("IP修改失败！");
                    };
                }
                // Invoke blocks until the message box is closed. bDoing is cleared only after
                // that, so the buttons stay ignored while the result is shown.
                this.Invoke(myDelegateWithoutParameter);
                bDoing = false;
            }
            catch
            {
                myDelegateWithoutParameter = delegate ()
                {
                    this.progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
                    MessageBox.Show("IP修改失败！");
                };
                // Invoke itself is wrapped because it can throw, for example once the form has
                // been closed. bDoing is then still cleared.
                try
                {
                    this.Invoke(myDelegateWithoutParameter);
                }
                catch
                {
                }
                bDoing = false;
            }
        }

        /// <summary>
        /// Copies fields out of a device-info payload at fixed offsets: model 0–39, serial 40–71,
        /// MAC 72–77, IP 78–81, mask 82–85, gateway 86–89, port 90–91 low byte first, firmware
        /// 92–95, hardware 96–99. The payload therefore needs at least 100 bytes.
        /// </summary>
        void ParseRadarInfo(TcpFrameStruct RadarFrame, DeviceInfo RadarInfo, IPAddress CurIPAddr)
        {
            try
            {
                // If Data is shorter than an offset needs, Array.Copy throws before copying. The
                // catch then leaves that field and every later one, including LocalIPAddr, as the
                // new DeviceInfo had them.
                Array.Copy(RadarFrame.Data, 0, RadarInfo.MN, 0, 40);
                Array.Copy(RadarFrame.Data, 40, RadarInfo.SN, 0, 32);
                Array.Copy(RadarFrame.Data, 72, RadarInfo.MacAddr, 0, 6);
                Array.Copy(RadarFrame.Data, 78, RadarInfo.IpAddr, 0, 4);
                Array.Copy(RadarFrame.Data, 82, RadarInfo.SubNetMask, 0, 4);
                Array.Copy(RadarFrame.Data, 86, RadarInfo.NetGate, 0, 4);
                // For example, Data[90] = 0x34 and Data[91] = 0x12 give 0x34 + 0x12 × 256 = 0x1234
                // = 4660.
                RadarInfo.PortNumber = (UInt16)(RadarFrame.Data[90] + RadarFrame.Data[91] * 256);
                Array.Copy(RadarFrame.Data, 92, RadarInfo.FirmWareVersion, 0, 4);
                Array.Copy(RadarFrame.Data, 96, RadarInfo.HardWareVersion, 0, 4);
                RadarInfo.LocalIPAddr = CurIPAddr;
            }
            catch
            {

            }
        }

        /// <summary>
        /// The first reply for a MacKey wins, so later replies from the same device, including ones
        /// arriving through another local interface, are ignored.
        /// </summary>
        void AddDeviceInfo(DeviceInfo deviceInfo)
        {
            if (!DeviceInfoDic.ContainsKey(deviceInfo.MacKey))
            {
                DeviceInfoDic.Add(deviceInfo.MacKey, deviceInfo);
                this.AddDeviceInfoToListView(deviceInfo);
            }
        }

        /// <summary>
        /// Builds the list row on the UI thread through Invoke, since this is called from the find
        /// thread. Column order is number, model, serial, MacKey, IP, mask, gateway, local address,
        /// and every handler depends on the MacKey being at SubItems[3].
        /// </summary>
        void AddDeviceInfoToListView(DeviceInfo DbInfo)
        {
            try
            {
                myDelegateWithoutParameter = delegate ()
                {
                    ListViewItem lvItem = new ListViewItem();
                    // The row number is one more than the rows already present. After bnRadarFind
                    // clears the list it starts again at 1.
                    int count = lvDeviceInfo.Items.Count;
                    count++;
                    lvItem.Text = count.ToString();
                    lvItem.SubItems.Add(DbInfo.ModelNumber);
                    lvItem.SubItems.Add(DbInfo.SerialNumber);
                    lvItem.SubItems.Add(DbInfo.MacKey);
                    lvItem.SubItems.Add(DbInfo.IpAddr[0].ToString() + "." + DbInfo.IpAddr[1].ToString() + "." + DbInfo.IpAddr[2].ToString() + "." + DbInfo.IpAddr[3].ToString());
                    lvItem.SubItems.Add(DbInfo.SubNetMask[0].ToString() + "." + DbInfo.SubNetMask[1].ToString() + "." + DbInfo.SubNetMask[2].ToString() + "." + DbInfo.SubNetMask[3].ToString());
                    lvItem.SubItems.Add(DbInfo.NetGate[0].ToString() + "." + DbInfo.NetGate[1].ToString() + "." + DbInfo.NetGate[2].ToString() + "." + DbInfo.NetGate[3].ToString());
                    lvItem.SubItems.Add(DbInfo.LocalIPAddr.ToString());
                    lvDeviceInfo.Items.Add(lvItem);
                };
                this.Invoke(myDelegateWithoutParameter);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Tcp数据处理
        /// </summary>
        private void SerialPortTcpDataHandle(Byte[] bDatasHaveRead, ref int Count, TcpFrameStruct tcpFrame)
        {
            // A state machine that walks the buffer from i and records its progress in tcpFrame,
            // in this order: header, two length bytes, two checksum bytes, command, subcommand,
            // data. RecvAll is set once the frame is complete, and then it stops. The checksum
            // bytes are stored in FrameCheckSum and not compared with anything here.
            try
            {
                int i = 0;
                while (i < Count)
                {
                    // fine FA 5A A5 AA
                    if (tcpFrame.CurHeaderIndex != 3)
                    {
                        // The header is found only when all four bytes are inside the buffer. If
                        // fewer than four bytes remain, it stops, leaving them as unconsumed
                        // input.
                        if (i + 3 < Count && bDatasHaveRead[i] == 0xFA && bDatasHaveRead[i + 1] == 0x5A
                            && bDatasHaveRead[i + 2] == 0xA5 && bDatasHaveRead[i + 3] == 0xAA)
                        {
                            tcpFrame.CurHeaderIndex = 3;
                            i = i + 4;
                        }
                        else
                        {
                            if (i + 3 >= Count)
                            {
                                break;
                            }
                            i++;
                        }
                    }
                    // len icon
                    else if (tcpFrame.CurLenthIndex < 2)
                    {
                        tcpFrame.FrameLenth[tcpFrame.CurLenthIndex] = bDatasHaveRead[i];
                        tcpFrame.CurLenthIndex++;
                        i++;
                        if (tcpFrame.CurLenthIndex == 2)  // get data lenth
                        {
                            // The length field is little-endian and counts 4 more bytes than the
                            // data: checksum 2, command 1, subcommand 1. For example, a 110-byte
                            // datagram with a 100-byte payload has length 104, so 104 − 4 = 100
                            // bytes are expected after the subcommand. A length below 4 gives a
                            // negative count, which ends the frame with no data through the final
                            // else branch.
                            tcpFrame.DataLenth = tcpFrame.FrameLenth[0] + (tcpFrame.FrameLenth[1] << 8) - 4;
                            // Data is reallocated only when it is missing or too small, so it may
                            // stay longer than DataLenth from an earlier, bigger frame. Readers
                            // use the fixed offsets, not Data.Length.
                            if ((tcpFrame.Data == null && tcpFrame.DataLenth > 0)
                                || (tcpFrame.Data != null && tcpFrame.Data.Length < tcpFrame.DataLenth))  // malloc space for data
                            {
                                tcpFrame.Data = new Byte[tcpFrame.DataLenth];
                            }
                        }
                    }
                    // check sum
                    else if (tcpFrame.CurSumIndex < 2)
                    {
                        tcpFrame.FrameCheckSum[tcpFrame.CurSumIndex] = bDatasHaveRead[i];
                        tcpFrame.CurSumIndex++;
                        i++;
                    }
                    //  command 
                    else if (!tcpFrame.HaveFindCmd)
                    {
                        tcpFrame.CmdType = bDatasHaveRead[i];
                        tcpFrame.HaveFindCmd = true;
                        i++;
                    }
                    // cub command 
                    else if (!tcpFrame.HaveFindSubCmd)
                    {
                        tcpFrame.SubCmdType = bDatasHaveRead[i];
                        tcpFrame.HaveFindSubCmd = true;
                        i++;
                        if (tcpFrame.DataLenth == 0)
                        {
                            tcpFrame.RecvAll = true;
                            break;
                        }
                    }
                    // data 
                    else if (tcpFrame.CurDataIndex < tcpFrame.DataLenth)
                    {
                        // If the rest of the payload is in this buffer, it copies exactly that
                        // much and finishes the frame. Otherwise it copies everything left and
                        // waits for more input with CurDataIndex advanced.
                        if (tcpFrame.DataLenth - tcpFrame.CurDataIndex <= Count - i)
                        {
                             Array.Copy(bDatasHaveRead, i, tcpFrame.Data, tcpFrame.CurDataIndex,
                            tcpFrame.DataLenth - tcpFrame.CurDataIndex);
                            i = i + tcpFrame.DataLenth - tcpFrame.CurDataIndex;
                            tcpFrame.CurDataIndex = tcpFrame.DataLenth;
                            tcpFrame.RecvAll = true;                           
                            break;
                        }
                        else
                        {
                            Array.Copy(bDatasHaveRead, i, tcpFrame.Data, tcpFrame.CurDataIndex,
                            Count - i);
                            tcpFrame.CurDataIndex = tcpFrame.CurDataIndex + Count - i;
                            i = Count;
                        }
                    }
                    else
                    {
                        tcpFrame.RecvAll = true;
                        break;
                    }
                }
                // Bytes after the end of the frame are moved to the front of the buffer, and Count
                // is set to how many remain, so a caller could pass them back in. Callers in this
                // form pass a fresh datagram every time.
                if (i < Count)
                {
                    Array.Copy(bDatasHaveRead, i, bDatasHaveRead, 0, Count - i);
                }
                Count = Count - i;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Picks a new address for the device in the subnet of its local interface and sends it as
        /// a settings frame, then confirms it through udpModifyThreadMethod. The ping scan runs on
        /// the UI thread, so the form does not respond until the scan ends.
        /// </summary>
        private void bnAutoMatch_Click(object sender, EventArgs e)
        {
            try
            {
                if (bDoing) return;
                if (lvDeviceInfo.SelectedItems.Count == 0)
                {
                    MessageBox.Show("请选择要自动匹配的设备！");
                    return;
                }
                SelectRadarInfo = DeviceInfoDic[lvDeviceInfo.SelectedItems[0].SubItems[3].Text];
                if (SelectRadarInfo.IsInSameNetSegment())
                {
                    MessageBox.Show("电脑IP已跟雷达IP在同一网段!");
                    return;
                }
                // The scan starts from the local interface's address bytes, and only the host part
                // selected by the rank below is changed. The gateway is later copied unchanged
                // from the selected device.
                Byte[] Tempip = SelectRadarInfo.LocalIPAddr.GetAddressBytes();
                Byte[] tempsubmask = new Byte[4];
                Array.Copy(SelectRadarInfo.SubNetMask, tempsubmask, 4);
                int ipRank = SelectRadarInfo.GetLocalIPRank();//0:A type  1:B type  2:C type
                System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingReply reply;
                int last;
                if (ipRank == 0)
                {
                    last = 0xFFFFFE;
                    for (int i = 1; i < last; i++)
                    {
                        // For rank 0, all three low bytes come from the counter. For example, i =
                        // 0x010203 gives x.1.2.3, and the first byte is kept from the local
                        // address.
                        Tempip[1] = (byte)(i >> 16);
                        Tempip[2] = (byte)(i >> 8);
                        Tempip[3] = (byte)(i);
                        reply = pingSender.Send(new IPAddress(Tempip));
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.DestinationHostUnreachable)
                        {
                            break;
                        }
                    }
                    tempsubmask[0] = 0xff;
                    tempsubmask[1] = 0;
                    tempsubmask[2] = 0;
                    tempsubmask[3] = 0;
                }
                else if (ipRank == 1)
                {
                    last = 0xFFFE;
                    for (int i = 1; i < last; i++)
                    {
                        Tempip[2] = (byte)(i >> 8);
                        Tempip[3] = (byte)(i);
                        reply = pingSender.Send(new IPAddress(Tempip));
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.DestinationHostUnreachable)
                        {
                            break;
                        }
                    }
                    tempsubmask[0] = 0xff;
                    tempsubmask[1] = 0xff;
                    tempsubmask[2] = 0;
                    tempsubmask[3] = 0;
                }
                else if (ipRank == 2)
                {
                    last = 0xFE;
                    for (int i = 1; i < last; i++)
                    {
                        Tempip[3] = (byte)(i);
                        reply = pingSender.Send(new IPAddress(Tempip));
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.DestinationHostUnreachable)
                        {
                            break;
                        }
                    }
                    tempsubmask[0] = 0xff;
                    tempsubmask[1] = 0xff;
                    tempsubmask[2] = 0xff;
                    tempsubmask[3] = 0;
                }
                else
                {
                    MessageBox.Show("自动匹配雷达IP地址失败");
                    return;
                }
                // From here on the frame is built exactly as in btIPConfigurateUdp, using the
                // scanned IP and the mask chosen by rank. See that method for the byte layout and
                // checksum.
                ModifiedRadarInfo = new DeviceInfo();
                // copy select info to modify info
                Array.Copy(SelectRadarInfo.SN, ModifiedRadarInfo.SN, 32);
                Array.Copy(SelectRadarInfo.MN, ModifiedRadarInfo.MN, 40);
                Array.Copy(SelectRadarInfo.MacAddr, ModifiedRadarInfo.MacAddr, 6);
                Array.Copy(Tempip, ModifiedRadarInfo.IpAddr, 4);
                ModifiedRadarInfo.PortNumber = SelectRadarInfo.PortNumber;
                Array.Copy(tempsubmask, ModifiedRadarInfo.SubNetMask, 4);
                Array.Copy(SelectRadarInfo.NetGate, ModifiedRadarInfo.NetGate, 4);
                Array.Copy(SelectRadarInfo.FirmWareVersion, ModifiedRadarInfo.FirmWareVersion, 4);
                Array.Copy(SelectRadarInfo.HardWareVersion, ModifiedRadarInfo.HardWareVersion, 4);
                ModifiedRadarInfo.LocalIPAddr = SelectRadarInfo.LocalIPAddr;
                ModifiedRadarInfo.GetMacKeyString();
                bsndM[0] = 0xFA;
                bsndM[1] = 0x5A;
                bsndM[2] = 0xA5;
                bsndM[3] = 0xAA;
                bsndM[4] = 24;
                bsndM[5] = 0;
                bsndM[8] = 128;
                bsndM[9] = 2;
                Array.Copy(ModifiedRadarInfo.MacAddr, 0, bsndM, 10, 6);
                Array.Copy(ModifiedRadarInfo.IpAddr, 0, bsndM, 16, 4);
                Array.Copy(ModifiedRadarInfo.SubNetMask, 0, bsndM, 20, 4);
                Array.Copy(ModifiedRadarInfo.NetGate, 0, bsndM, 24, 4);
                bsndM[28] = (byte)(ModifiedRadarInfo.PortNumber);
                bsndM[29] = (byte)((ModifiedRadarInfo.PortNumber) >> 8);
                ushort sum = 0;
                for (int i = 8; i < 30; i++)
                {
                    sum += bsndM[i];
                }
                bsndM[6] = (byte)sum;
                bsndM[7] = (byte)(sum >> 8);
                UdpClientFind = new UdpClient(new IPEndPoint(ModifiedRadarInfo.LocalIPAddr, 0));
                UdpClientFind.Client.ReceiveTimeout = 3000;
                UdpClientFind.EnableBroadcast = true;
                // The socket is bound to the device's local interface with a 3 s timeout and is
                // then handed to udpModifyThreadMethod through UdpClientFind.
                UdpClientFind.Send(bsndM, 30, BroadEndPoint);

                this.progressBarFind.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                ModifyThread = new Thread(new ThreadStart(udpModifyThreadMethod));
                ModifyThread.IsBackground = true;
                ModifyThread.Start();
                bDoing = true;
            }
            catch
            {

            }
        }

        private void bnAutoMatchCpt_Click(object sender, EventArgs e)
        {
            try
            {
                if (bDoing) return;
                if (lvDeviceInfo.SelectedItems.Count == 0)
                {
                    MessageBox.Show("请选择要自动匹配的设备！");
                    return;
                }
                SelectRadarInfo = DeviceInfoDic[lvDeviceInfo.SelectedItems[0].SubItems[3].Text];
            }
            catch
            {

            }
        }

        /// <summary>
        /// Signature of the parameterless callbacks that the worker threads hand to Invoke.
        /// </summary>
        public delegate void DelegateWithoutParameter();
    }
}
