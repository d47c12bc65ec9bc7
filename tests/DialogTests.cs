/*
 * Drives dialogs without showing them by invoking their private OK handlers and reading the
 * DialogResult they leave. One test writes a project's zones and case table to an XML file and
 * reads them back into a fresh project, then expects a malformed file to be refused. The other
 * checks that the login and password dialogs refuse bad input.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RALTAVEL;
using Xunit;

public class DialogTests
{
    // Clicks the dialog's OK button the way the running program does, without showing it modally.
    static DialogResult ClickOk(Form f)
    {
        // The sender is passed as null, which the handlers in frmRectangle, frmSetup and frmUser
        // never read.
        f.GetType().GetMethod("btOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        return f.DialogResult;
    }

    [Fact]
    public void ExportThenImportBringsTheSameZonesBack()
    {
        ProjectSerialize ps = new ProjectSerialize();
        ps.ModelNumber = "RALTAVEL-0827BP";
        foreach (int n in new[] { 0, 3 })
        {
            FieldSet fs = (FieldSet)ps.alFieldSets[n];
            // Groups 0 and 3 get points at different indexes and with different values, so a group
            // read back into the wrong slot would not compare equal.
            fs.pfProtectZone1[100 + n] = new PointF(1000.5f, 200 + n);
            fs.pfProtectZone2[500] = new PointF(-300, 2500);
            // Writing fs back keeps the change in the list whether FieldSet is a class or a
            // struct.
            ps.alFieldSets[n] = fs;
            ps.caseset[n].bEnabled = true;
            ps.caseset[n].bZ2 = 2;
        }
        string file = Path.Combine(Path.GetTempPath(), "dialogtests-zones.xml");

        Assert.Equal(DialogResult.OK, ClickOk(new frmExport(ps, file)));
        frmImport import = new frmImport(new ProjectSerialize(), file);

        // tsbImport_Click accepts only a read that succeeded, with this description and the model.
        Assert.True(import.bSuccess);
        Assert.Equal("LSPD-LS", import.ps.sDeviceDescription);
        Assert.Equal("RALTAVEL", ps.sDeviceDescription);
        Assert.Equal(ps.ModelNumber, import.ps.ModelNumber);
        Assert.Equal(16, import.ps.alFieldSets.Count);
        for (int n = 0; n < 16; n++)
        {
            Assert.Equal(((FieldSet)ps.alFieldSets[n]).pfProtectZone1, ((FieldSet)import.ps.alFieldSets[n]).pfProtectZone1);
            Assert.Equal(((FieldSet)ps.alFieldSets[n]).pfProtectZone2, ((FieldSet)import.ps.alFieldSets[n]).pfProtectZone2);
        }
        Assert.Equal(ps.caseset, import.ps.caseset);

        // A bare element replaces the exported file, and reading it must report failure.
        File.WriteAllText(file, "<x/>");
        Assert.False(new frmImport(new ProjectSerialize(), file).bSuccess);
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        frmUser user = new frmUser("123456");
        user.cmbUser.Text = "管理员";
        user.txtPwd.Text = "654321";
        Assert.NotEqual(DialogResult.OK, ClickOk(user));
        // The same form is reused: the failed click cleared the box, and the padded password
        // passes because the typed text is trimmed.
        user.txtPwd.Text = " 123456 ";
        Assert.Equal(DialogResult.OK, ClickOk(user));

        // The operator group needs no password.
        Assert.Equal(DialogResult.OK, ClickOk(new frmUser("123456")));

        frmPassword pwd = new frmPassword("123456");
        pwd.txtNew.Text = "abc";
        Assert.NotEqual(DialogResult.OK, ClickOk(pwd));
    }
}
