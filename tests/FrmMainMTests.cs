using System;
using System.Collections.Generic;
using System.Reflection;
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
        frmMainM f;

        static object Call(frmMainM f, string name, params object[] args) => typeof(frmMainM).GetMethod(name, Any).Invoke(f, args);

        public FrmMainMTests() => Application.Idle += CloseModal;

        void CloseModal(object s, EventArgs e)
        {
            foreach (Form d in Application.OpenForms)
                if (d is changeDeviceType c) { c.ModelNumberChanged = "RALTAVEL-2036DE"; c.DialogResult = DialogResult.OK; return; }
                else if (d.Modal) { Boxes.Add(d); d.Close(); f.Hide(); return; }
        }

        frmMainM Open(string model)
        {
            f = new frmMainM(model);
            f.Show();
            return f;
        }

        public void Dispose()
        {
            Application.Idle -= CloseModal;
            typeof(frmMainM).GetField("bSaved", Any).SetValue(f, true);
            f.Close();
            Program.dStartAngle = start;
            Program.dEndAngle = end;
            Program.dLaserZone1Distance = zone1;
            Program.dAngleResolutionM = resolution;
            Program.iPointCountM = countM;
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
        public void ANewProjectKeepsTheModel()
        {
            Call(Open("RALTAVEL-3027DE"), "NewProject");
            Assert.Equal("RALTAVEL-3027DE", f.ps.ModelNumber);
        }
    }
}
