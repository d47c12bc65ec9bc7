/*
 * Exercises frmMain against a separate scanner process over TCP on 127.0.0.1. Each test starts
 * that process, runs the window's message loop on the test thread, connects through the window's
 * own receive thread, then drives writes, reads and scans. WithScanner fixes the order: process
 * start, Application.Run, connect and job on a worker thread, disconnect, close, kill. The job
 * runs off the UI thread, so it reaches the window only through Invoke, and it polls fields such
 * as iCommunictionMode and bDone that the receive side sets. Exceptions on the worker are kept and
 * rethrown after the loop ends, so xUnit sees them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RALTAVEL.Tests
{
    public class ScannerTests
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Members).Invoke(o, args);

        /// <summary>
        /// Polls every 100 ms for 300 rounds, so it gives up after about 30 s. It only sleeps and
        /// never pumps messages, so the jobs call it from the worker while Application.Run serves
        /// the window.
        /// </summary>
        static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
            // done is checked once more here, so a condition met during the last sleep still
            // passes.
            Assert.True(done());
        }

        /// <summary>
        /// Starts the scanner stand-in on 127.0.0.1 and returns once it listens. Its output is
        /// redirected, so it holds none of the runner's pipes open.
        /// </summary>
        internal static Process StartScanner(string model)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scanner.exe");
            // UseShellExecute must be false for the streams to be redirected.
            var start = new ProcessStartInfo("mono", $"\"{exe}\" {model} 127.0.0.1") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            Process device = Process.Start(start);
            // Blocks until the process writes its first line. Only the line's arrival matters, not
            // its text. If the process exits first, ReadLine returns null and the method returns
            // anyway.
            device.StandardOutput.ReadLine();
            return device;
        }

        /// <summary>
        /// Starts the scanner stand-in and runs the job on a worker while frmMain runs; the message
        /// boxes the job shows are closed as they come.
        /// </summary>
        static void WithScanner(string model, Action<frmMain> job)
        {
            using (Process device = StartScanner(model))
            {
                try
                {
                    var f = new frmMain(model);
                    Exception failure = null;
                    // Counts every form the timer has closed. The worker reads this count to know
                    // the connect box has gone.
                    int closed = 0;
                    var boxes = new System.Windows.Forms.Timer { Interval = 100 };
                    boxes.Tick += (s, e) =>
                    {
                        // Walks backward because Close removes the form from OpenForms. Each tick
                        // closes every form but f, including dialogs a job opens.
                        for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                            if (Application.OpenForms[i] != f) { Application.OpenForms[i].Close(); closed++; }
                    };
                    // The worker starts on Shown, so the window's handle exists before any Invoke.
                    f.Shown += (s, e) => new Thread(() =>
                    {
                        try
                        {
                            // Connects as tsbConnect_Click does once frmEthernetConnect has chosen the device.
                            f.Invoke((Action)(() =>
                            {
                                f.iCommunicationSelection = 1;
                                new byte[] { 127, 0, 0, 1 }.CopyTo(f.CurrentIP, 0);
                                typeof(frmMain).GetField("tcpClient", Members).SetValue(f, new TcpClient());
                                f.threadReceiveAndSend = new Thread(() => Call(f, "ReceiveAndSendThreadTcp")) { IsBackground = true };
                                f.threadReceiveAndSend.Start();
                            }));
                            // The job starts once the connect box is closed, so that its
                            // calls do not run inside that box's message loop.
                            Wait(() => f.iCommunictionMode == 2 && closed > 0);
                            job(f);
                        }
                        catch (Exception ex) { failure = ex; }
                        // Disconnects as tsbDisconnect_Click does, which ends the receive loop
                        // before the window closes.
                        f.Invoke((Action)(() =>
                        {
                            f.iCommunictionMode = 100;
                            Call(f, "ConnectionClose");
                        }));
                        // A null thread gives null, not false, so only a loop still running after
                        // 30 s is recorded as a timeout. An earlier job exception takes precedence
                        // over it.
                        if (f.threadReceiveAndSend?.Join(30000) == false) failure = failure ?? new TimeoutException("The receive loop did not end.");
                        // Marking the project saved keeps the closing question from blocking the
                        // close.
                        typeof(frmMain).GetField("bSaved", Members).SetValue(f, true);
                        // BeginInvoke posts the close without the worker waiting on the UI thread.
                        // The close ends Application.Run below.
                        f.BeginInvoke((Action)f.Close);
                    }) { IsBackground = true }.Start();
                    boxes.Start();
                    Application.Run(f);
                    boxes.Dispose();
                    if (failure != null) throw failure;
                }
                finally
                {
                    // Runs even if the window or the job throws, so the scanner process does not
                    // outlive the test.
                    device.Kill();
                }
            }
        }

        [Fact]
        public void FieldSetWrittenToTheScannerIsReadBack()
        {
            WithScanner("RALTAVEL-0827BP", f =>
            {
                // Writes field set 3 and a hand rail as tsbDownload_Click does.
                f.Invoke((Action)(() =>
                {
                    f.ps.HandRails.Add(new HandRail { OrderIndex = 700, PolarDistance = 3000, Width = 50 });
                    f.ps.caseset[2].bEnabled = true;
                    f.ps.caseset[2].bZ2 = 1;
                    var fs = (FieldSet)f.ps.alFieldSets[2];
                    // Radii rise by 2 per point, 1000 at point 0 and 1020 at point 10, so a
                    // shifted or reordered read-back fails the comparison.
                    for (int i = 0; i < Program.iPointCount; i++) fs.AllPolarRadiuss1[i] = 1000 + 2 * i;
                    Call(f, "CalculateDetectZones", f.ps);
                    // bDone is cleared first, so the Wait below sees only this exchange finish.
                    f.bDone = false;
                    f.iCommunictionMode = 40;
                    Call(f, "WriteConfiguration", 1);
                }));
                Wait(() => f.bDone);

                // Reads the configuration back as tsbUpload_Click does.
                f.Invoke((Action)(() =>
                {
                    // psUpdate is replaced by an empty project that carries only the model, so the
                    // asserts see what came back rather than what was written.
                    typeof(frmMain).GetField("psUpdate", Members).SetValue(f, new ProjectSerialize { ModelNumber = f.ps.ModelNumber });
                    f.bDone = false;
                    f.iCommunictionMode = 30;
                    Call(f, "ReadConfiguration");
                }));
                Wait(() => f.bDone);
                var read = (ProjectSerialize)typeof(frmMain).GetField("psUpdate", Members).GetValue(f);
                Assert.True(read.caseset[2].bEnabled);
                // Set 2 was never enabled, so this checks that the read keeps the sets apart.
                Assert.False(read.caseset[1].bEnabled);
                Assert.Equal(1, read.caseset[2].bZ2);
                Assert.Equal(((FieldSet)f.ps.alFieldSets[2]).AllPolarRadiuss1, ((FieldSet)read.alFieldSets[2]).AllPolarRadiuss1);
                HandRail rail = Assert.Single(read.HandRails);
                Assert.Equal(700, rail.OrderIndex);
                Assert.Equal(3000, rail.PolarDistance);
                // The angle is derived from the index as index times resolution minus start angle,
                // compared to six decimals.
                Assert.Equal(700 * Program.dAngleResolution - Program.dStartAngle, rail.Angle, 6);
            });
        }

        [Fact]
        public void SpeedAndResolutionChosenInTheirDialogAreWrittenAndReadBack()
        {
            WithScanner("RALTAVEL-0827BP", f => f.Invoke((Action)(() =>
            {
                var dialog = new frmMotorSpeedAngleResolution(f);
                var speed = (ComboBox)typeof(frmMotorSpeedAngleResolution).GetField("cmbMotorSpeed", Members).GetValue(dialog);
                var resolution = (ComboBox)typeof(frmMotorSpeedAngleResolution).GetField("cmbAngleResolution", Members).GetValue(dialog);
                Action<ComboBox, string> choose = (box, text) =>
                {
                    box.SelectedItem = text;
                    // The handler name is built from the box's Name, so the committed choice runs
                    // the same code a user's selection would.
                    Call(dialog, box.Name + "_SelectionChangeCommitted", box, EventArgs.Empty);
                };
                choose(speed, "50HZ");
                choose(resolution, "0.240");
                // While the write waits for its reply, the read button cannot be pressed.
                var read = (Button)typeof(frmMotorSpeedAngleResolution).GetField("bnReadDevicePars", Members).GetValue(dialog);
                bool? readable = null;
                // The whole job runs on the UI thread, so this 1 ms timer can tick only inside a
                // message loop the write runs while it waits. Only the first tick's Enabled value
                // is kept.
                var waiting = new System.Windows.Forms.Timer { Interval = 1 };
                waiting.Tick += (s, e) => { readable = readable ?? read.Enabled; };
                waiting.Start();
                Call(dialog, "bnWriteDevicePars_Click", null, EventArgs.Empty);
                waiting.Dispose();
                // Assert.False on a bool? also fails on null, that is, when no tick came during
                // the write.
                Assert.False(readable);
                // Other values are chosen before the read, so the asserts prove the combos were
                // refilled from the device.
                choose(speed, "10HZ");
                choose(resolution, "0.012");
                Call(dialog, "bnReadDevicePars_Click", null, EventArgs.Empty);
                Assert.Equal("50HZ", speed.Text);
                Assert.Equal("0.240", resolution.Text);
            })));
        }

        [Fact]
        public void ContourScanFillsTheScanPoints()
        {
            WithScanner("RALTAVEL-0827BP", f =>
            {
                var scan = typeof(frmMain).GetField("tspScanContour", Members);
                f.Invoke((Action)(() => ((ToolStripButton)scan.GetValue(f)).PerformClick()));
                Func<PointF[]> points = () => (PointF[])typeof(frmMain).GetField("ptsScan", Members).GetValue(f);
                // Waits until every one of the iPointCount points is non-empty.
                Wait(() => points().Count(p => !p.IsEmpty) == Program.iPointCount);
                // Each point lies inside the stand-in's room, which fits the 8 m range.
                Assert.All(points(), p => Assert.InRange(Math.Sqrt(p.X * p.X + p.Y * p.Y), 100, 8000));
                // A second click on the same button stops the scan, and the wait below then
                // expects the mode the connect step also waits for.
                f.Invoke((Action)(() => ((ToolStripButton)scan.GetValue(f)).PerformClick()));
                Wait(() => f.iCommunictionMode == 2);
            });
        }
    }
}
