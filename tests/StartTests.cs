using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The windows share Program's statics, the registry and the UI thread's events.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALTAVEL.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs Program.Main with the start dialog turned off and closes the first window it
        /// opens; returns that window's type.
        /// </summary>
        internal static Type StartWith(string model)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey("SoftWare", true).CreateSubKey("RALTAVEL");
            key.SetValue("StartPage", false);
            key.SetValue("ModelNumber", model, RegistryValueKind.String);
            key.Close();

            Type opened = null;
            EventHandler close = null;
            close = (s, e) =>
            {
                if (Application.OpenForms.Count == 0) return;
                Application.Idle -= close;
                opened = Application.OpenForms[0].GetType();
                Application.OpenForms[0].Close();
            };
            Application.Idle += close;
            typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            return opened;
        }

        [Fact]
        public void MainOpensTheDeWindowWithTheGeometryOfItsModel()
        {
            double start = Program.dStartAngle, end = Program.dEndAngle, zone1 = Program.dLaserZone1Distance;
            int countM = Program.iPointCountM;
            try
            {
                Assert.Equal(typeof(frmMainM), StartWith("RALTAVEL-3036DE"));
                Assert.Equal(0, Program.dStartAngle);
                Assert.Equal(360, Program.dEndAngle);
                Assert.Equal(3000, Program.iPointCountM);
                Assert.Equal(30000, Program.dLaserZone1Distance);
            }
            finally
            {
                // The tests run in any order; the BP/PE windows of the others start from Program's geometry.
                Program.dStartAngle = start;
                Program.dEndAngle = end;
                Program.dLaserZone1Distance = zone1;
                Program.iPointCountM = countM;
            }
        }
    }
}
