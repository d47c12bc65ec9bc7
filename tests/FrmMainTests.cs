using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RALTAVEL.Tests
{
    public class FrmMainTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Get(frmMain f, string name) => typeof(frmMain).GetField(name, Any).GetValue(f);
        static void Set(frmMain f, string name, object value) => typeof(frmMain).GetField(name, Any).SetValue(f, value);
        static void Call(frmMain f, string name, params object[] args) => typeof(frmMain).GetMethod(name, Any).Invoke(f, args);

        /// <summary>
        /// Runs the job and closes each modal window that it opens; returns those windows.
        /// </summary>
        static List<Form> ClosingModals(Action job)
        {
            List<Form> shown = new List<Form>();
            EventHandler close = (s, e) =>
            {
                foreach (Form d in Application.OpenForms)
                    if (d.Modal) { shown.Add(d); d.Close(); return; }
            };
            Application.Idle += close;
            try { job(); }
            finally { Application.Idle -= close; }
            return shown;
        }

        /// <summary>
        /// Opens a 0827BP window, runs the job on it and closes the window as saved.
        /// </summary>
        static void WithWindow(Action<frmMain> job)
        {
            frmMain f = new frmMain("RALTAVEL-0827BP");
            try
            {
                f.Show();
                job(f);
            }
            finally
            {
                CloseSaved(f);
            }
        }

        /// <summary>
        /// Loading the window sets the case combos, which marks the project unsaved; the
        /// closing question would then block, so the tests close it as saved.
        /// </summary>
        static void CloseSaved(frmMain f)
        {
            Set(f, "bSaved", true);
            f.Close();
        }

        [Fact]
        public void MainOpensTheBpPeWindow()
        {
            EventHandler saved = (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is frmMain) Set((frmMain)f, "bSaved", true);
            };
            Application.Idle += saved;
            try
            {
                Assert.Equal(typeof(frmMain), StartTests.StartWith("RALTAVEL-1227PE"));
            }
            finally
            {
                Application.Idle -= saved;
            }
        }

        [Fact]
        public void ADrawnZoneIsSavedToAProjectAndOpenedAgain()
        {
            string file = Path.Combine(Path.GetTempPath(), "frmMainTest.bin");
            frmMain f = new frmMain("RALTAVEL-1227PE");
            try
            {
                Assert.Empty(ClosingModals(() => Draw(f, file)));
                Assert.Contains("12米", ((Label)Get(f, "label15")).Text);
            }
            finally
            {
                CloseSaved(f);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Draws a sector of the field that the button selects with the pie tool, from the angle
        /// of the first point to that of the second, each given as x and dy above the centre.
        /// </summary>
        static void Pie(frmMain f, string field, int fromX, int fromDy, int toX, int toDy)
        {
            ((ToolStripButton)Get(f, field)).PerformClick();
            ((ToolStripButton)Get(f, "tsbPie")).PerformClick();
            int cx = f.picMain.Width / 2, cy = f.picMain.Height - 200;
            Mouse(f, "Down", MouseButtons.Left, cx + fromX, cy - fromDy);
            Mouse(f, "Up", MouseButtons.Left, cx + toX, cy - toDy);
        }

        static void Mouse(frmMain f, string what, MouseButtons button, float x, float y) =>
            typeof(Control).GetMethod("OnMouse" + what, Any).Invoke(f.picMain, new object[] { new MouseEventArgs(button, 1, (int)Math.Round(x), (int)Math.Round(y), 0) });

        /// <summary>
        /// Draws both zones from 45° to 135°, saves the project, starts a new one, draws the
        /// protective field from 0° to 45° there and opens the saved one again.
        /// </summary>
        static void Draw(frmMain f, string file)
        {
            f.Show();
            Pie(f, "tsbAlarmField1", 100, 100, -100, 100);
            Pie(f, "tsbProtectField", 100, 100, -100, 100);
            int up = (int)(135 / Program.dAngleResolution), aside = (int)(10 / Program.dAngleResolution);   // 90° and -35°
            int right = (int)(65 / Program.dAngleResolution);   // 20°
            PointF drawn = ((FieldSet)f.ps.alFieldSets[0]).pfProtectZone1[up];
            Assert.False(drawn.IsEmpty);

            Set(f, "strfile", file);
            ((ToolStripMenuItem)Get(f, "tsmImport")).PerformClick();
            Call(f, "NewProject");
            Pie(f, "tsbProtectField", 100, 0, 100, 100);
            FieldSet drawnNew = (FieldSet)f.ps.alFieldSets[0];
            Assert.False(drawnNew.pfProtectZone1[right].IsEmpty);
            Assert.True(drawnNew.pfProtectZone1[up].IsEmpty);
            Assert.DoesNotContain(drawnNew.pfProtectZone2, p => !p.IsEmpty);

            Set(f, "strfile", file);
            Call(f, "LoadProject");
            FieldSet opened = (FieldSet)f.ps.alFieldSets[0];
            Assert.Equal(drawn, opened.pfProtectZone1[up]);
            Assert.False(opened.pfProtectZone2[up].IsEmpty);
            Assert.True(opened.pfProtectZone1[aside].IsEmpty);
            Assert.True(opened.pfProtectZone1[right].IsEmpty);
        }

        /// <summary>
        /// Selects the points around the top of a drawn sector with a box first dragged past its
        /// anchor and back, then drags them to the left, to higher angles.
        /// </summary>
        [Fact]
        public void DraggingSelectedPointsAlongTheZoneKeepsEveryPoint()
        {
            WithWindow(f =>
            {
                Pie(f, "tsbProtectField", 100, 100, -100, 100);
                PointF top = ((PointF[])Get(f, "pProtectField"))[(int)(135 / Program.dAngleResolution)];
                ((ToolStripButton)Get(f, "tsbSelect")).PerformClick();
                Mouse(f, "Down", MouseButtons.Left, top.X - 10, top.Y - 10);
                Mouse(f, "Move", MouseButtons.Left, top.X - 40, top.Y + 10);
                Mouse(f, "Move", MouseButtons.Left, top.X + 10, top.Y + 10);
                Mouse(f, "Up", MouseButtons.Left, top.X + 10, top.Y + 10);
                Mouse(f, "Down", MouseButtons.Left, top.X, top.Y);
                Mouse(f, "Move", MouseButtons.Left, top.X - 3, top.Y);
                Mouse(f, "Up", MouseButtons.Left, top.X - 3, top.Y);
                Assert.True(f.alSelected.Count > 20);
                PointF[] field = (PointF[])Get(f, "pProtectField");
                Assert.All(f.alSelected.Cast<Selectedpoint>(), sp => Assert.False(field[sp.id].IsEmpty));
            });
        }

        /// <summary>
        /// No device answers, so the read waits until its progress window, once shown, is closed,
        /// which cancels it; the drawn zone stays in the project. A timer closes the windows, as
        /// they run in the read's own message loops.
        /// </summary>
        [Fact]
        public void ACancelledDeviceReadKeepsTheProject()
        {
            WithWindow(f =>
            {
                Pie(f, "tsbProtectField", 100, 100, -100, 100);
                int up = (int)(135 / Program.dAngleResolution);
                PointF drawn = ((FieldSet)f.ps.alFieldSets[0]).pfProtectZone1[up];
                var closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form d in Application.OpenForms)
                        if (d.Modal && f.bShow) { d.Close(); return; }
                };
                closer.Start();
                Call(f, "tsbUpload_Click", null, EventArgs.Empty);
                while (((System.Threading.Thread)Get(f, "thdSub")).IsAlive) Application.DoEvents();
                closer.Dispose();
                Assert.Equal(drawn, ((FieldSet)f.ps.alFieldSets[0]).pfProtectZone1[up]);
            });
        }

        /// <summary>
        /// A click inside the dead radius with the line tool places no point and clears none.
        /// </summary>
        [Fact]
        public void ALineClickInsideTheDeadRadiusKeepsTheZone()
        {
            WithWindow(f =>
            {
                Pie(f, "tsbProtectField", 100, 0, -100, 0);
                Func<int> points = () => ((PointF[])Get(f, "pProtectField")).Count(p => !p.IsEmpty);
                int drawn = points();
                ((ToolStripButton)Get(f, "tsbLine")).PerformClick();
                Mouse(f, "Down", MouseButtons.Left, f.picMain.Width / 2, f.picMain.Height - 200);
                Assert.Equal(drawn, points());
            });
        }

        /// <summary>
        /// A rail at point 0 reaches below the scan; the rail after it is still cut out of the
        /// protective zone.
        /// </summary>
        [Fact]
        public void ClippingWithARailAtTheStartStillClipsTheRailsAfterIt()
        {
            WithWindow(f =>
            {
                Pie(f, "tsbProtectField", 100, 100, -100, 100);
                int up = (int)(135 / Program.dAngleResolution);
                f.ps.HandRails.Add(new HandRail { OrderIndex = 0, PolarDistance = 2000, Width = 50 });
                f.ps.HandRails.Add(new HandRail { OrderIndex = up, PolarDistance = 2000, Width = 50 });
                Call(f, "tsbClipProtectZoneWithHandRails_Click", null, EventArgs.Empty);
                Assert.True(((FieldSet)Get(f, "fsCurrent")).pfProtectZone1[up].IsEmpty);
            });
        }

        [Fact]
        public void SavingAfterAFailedOpenWritesAProjectThatOpens()
        {
            string file = Path.Combine(Path.GetTempPath(), "frmMainNoProject.bin");
            File.WriteAllText(file, "no project");
            frmMain f = new frmMain("RALTAVEL-0827BP");
            try
            {
                f.Show();
                Set(f, "strfile", file);
                Assert.NotEmpty(ClosingModals(() => Call(f, "LoadProject")));
                ((ToolStripMenuItem)Get(f, "tsmImport")).PerformClick();
                Assert.Empty(ClosingModals(() => Call(f, "LoadProject")));
            }
            finally
            {
                CloseSaved(f);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Editing the last of three rails onto the index of the first replaces the first; the
        /// edited row stays in the dialog's list.
        /// </summary>
        [Fact]
        public void AHandRailEditedOntoTheIndexOfAnEarlierRailReplacesIt()
        {
            WithWindow(f =>
            {
                frmHandRail d = new frmHandRail(f);
                foreach (int i in new[] { 100, 200, 300 })
                    f.ps.HandRails.Add(new HandRail { OrderIndex = i, PolarDistance = 3000, Width = 50 });
                d.Show(f);
                Func<string, object> field = name => typeof(frmHandRail).GetField(name, Any).GetValue(d);
                ListView rows = (ListView)field("listView1");
                rows.Items[2].Selected = true;
                ((TextBox)field("tbA")).Text = "-33";   // point 100
                typeof(frmHandRail).GetMethod("btSave_Click", Any).Invoke(d, new object[] { null, EventArgs.Empty });
                Assert.Equal(new[] { "100", "200" }, rows.Items.Cast<ListViewItem>().Select(r => r.Text));
                Assert.Equal(new[] { 100, 200 }, f.ps.HandRails.Select(r => r.OrderIndex));
                d.Close();
            });
        }

        [Fact]
        public void HandRailsAndSpeedResolutionOpenTheirDialogsOnTheWindow()
        {
            WithWindow(f =>
            {
                List<Form> dialogs = ClosingModals(() =>
                {
                    ((ToolStripButton)Get(f, "tsbHandRails")).PerformClick();
                    ((ToolStripMenuItem)Get(f, "tsmSpeedAngleResolution")).PerformClick();
                });
                Assert.Collection(dialogs, d => Assert.IsType<frmHandRail>(d), d => Assert.IsType<frmMotorSpeedAngleResolution>(d));
                Assert.All(dialogs, d => Assert.Same(f, d.Owner));
            });
        }
    }
}
