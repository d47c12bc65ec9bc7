using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RALTAVEL.Tests
{
    /// <summary>
    /// Each test opens a DE window; the modal windows it opens are closed as they come and kept
    /// in Boxes, but for 改变设备类型, which chooses RALTAVEL-2036DE. A box hides the window, so a
    /// repaint that fails does not show one box after the other. Program's geometry is given
    /// back at the end, for the tests run in any order.
    /// </summary>
    public class FrmMainMTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly double start = Program.dStartAngle, end = Program.dEndAngle, zone1 = Program.dLaserZone1Distance, resolution = Program.dAngleResolutionM;
        readonly int countM = Program.iPointCountM;
        readonly List<Form> Boxes = new List<Form>();
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
        frmMainM f;

        static object Call(frmMainM f, string name, params object[] args) => typeof(frmMainM).GetMethod(name, Any).Invoke(f, args);

        public FrmMainMTests()
        {
            closer.Tick += CloseModal;
            closer.Start();
        }

        void CloseModal(object s, EventArgs e)
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form d = Application.OpenForms[i];
                if (d is changeDeviceType c) { c.ModelNumberChanged = "RALTAVEL-2036DE"; c.DialogResult = DialogResult.OK; return; }
                if (d.Modal) { Boxes.Add(d); d.Close(); f.Hide(); return; }
            }
        }

        /// <summary>Runs the window's events until done, for 30 s at most.</summary>
        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++) { Application.DoEvents(); Thread.Sleep(100); }
            Assert.True(done());
        }

        frmMainM Open(string model)
        {
            f = new frmMainM(model);
            f.Show();
            return f;
        }

        public void Dispose()
        {
            closer.Dispose();
            typeof(frmMainM).GetField("bSaved", Any).SetValue(f, true);
            f.Close();
            Program.dStartAngle = start;
            Program.dEndAngle = end;
            Program.dLaserZone1Distance = zone1;
            Program.dAngleResolutionM = resolution;
            Program.iPointCountM = countM;
        }

        /// <summary>
        /// Opens a 2027DE window and connects it to 127.0.0.1 as tsbConnect_Click does once
        /// frmEthernetConnect has chosen the device.
        /// </summary>
        void Connect()
        {
            Open("RALTAVEL-2027DE").iCommunicationSelection = 1;
            new byte[] { 127, 0, 0, 1 }.CopyTo(f.CurrentIP, 0);
            typeof(frmMainM).GetField("tcpClient", Any).SetValue(f, new TcpClient());
            f.threadReceiveAndSend = new Thread(() => Call(f, "ReceiveAndSendThreadTcp")) { IsBackground = true };
            f.threadReceiveAndSend.Start();
        }

        [Fact]
        public void AChangeFromA27DeToA36DeModelRepaintsWithoutAnError()
        {
            Call(Open("RALTAVEL-2027DE"), "changeDeviceType_Click", null, EventArgs.Empty);
            f.picMain.Refresh();
            Assert.Equal("RALTAVEL-2036DE", f.ps.ModelNumber);
            Assert.Empty(Boxes);
        }

        [Fact]
        public void DeviceParametersWrittenToTheScannerAreReadBack()
        {
            using (Process device = ScannerTests.StartScanner("RALTAVEL-2027DE"))
            {
                try
                {
                    Connect();
                    Until(() => f.iCommunictionMode == 2);

                    f.ps.devicePars.MotorSpeed = 20;
                    f.ps.devicePars.AngleResolution = 0.24;
                    Call(f, "bnWriteDevicePars_Click", null, EventArgs.Empty);
                    Until(() => f.iCommunictionMode == 2);
                    f.ps.devicePars.MotorSpeed = 0;
                    f.ps.devicePars.AngleResolution = 0;
                    Call(f, "bnReadDevicePars_Click", null, EventArgs.Empty);
                    Until(() => f.iCommunictionMode == 2);
                    Assert.Equal(20, f.ps.devicePars.MotorSpeed);
                    Assert.Equal(0.24, f.ps.devicePars.AngleResolution);
                }
                finally
                {
                    Call(f, "tsbDisconnect_Click", null, EventArgs.Empty);
                    Until(() => !f.threadReceiveAndSend.IsAlive);
                    device.Kill();
                }
            }
        }

        /// <summary>
        /// A device that closes the connection instead of answering ends the receive loop.
        /// </summary>
        [Fact]
        public void AConnectionClosedByTheDeviceEndsTheReceiveLoop()
        {
            TcpListener device = new TcpListener(IPAddress.Loopback, 1002);
            device.Start();
            try
            {
                Connect();
                // The handshake is read first, so the close ends the connection in order.
                using (TcpClient link = device.AcceptTcpClient()) link.GetStream().Read(new byte[10], 0, 10);
                Until(() => !f.threadReceiveAndSend.IsAlive);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// Opening a project keeps the chosen device's address and mask.
        /// </summary>
        [Fact]
        public void OpeningAProjectKeepsTheDeviceAddress()
        {
            string file = Path.Combine(Path.GetTempPath(), "frmMainMProject.bin");
            Open("RALTAVEL-2027DE");
            new byte[] { 127, 0, 0, 1 }.CopyTo(f.CurrentIP, 0);
            new byte[] { 255, 255, 0, 0 }.CopyTo(f.CurrentSubNet, 0);
            typeof(frmMainM).GetField("strfile", Any).SetValue(f, file);
            Call(f, "SaveToFile", file);
            Call(f, "LoadProject");
            File.Delete(file);
            Assert.Equal(new byte[] { 127, 0, 0, 1 }, f.CurrentIP);
            Assert.Equal(new byte[] { 255, 255, 0, 0 }, f.CurrentSubNet);
        }

        [Fact]
        public void ANewProjectKeepsTheModel()
        {
            Call(Open("RALTAVEL-3027DE"), "NewProject");
            Assert.Equal("RALTAVEL-3027DE", f.ps.ModelNumber);
        }
    }
}
