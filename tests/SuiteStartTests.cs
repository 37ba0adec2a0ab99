using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SydeTo;
using Xunit;

/// <summary>
/// Answers the modal dialogs a test's code opens on this thread: each message box's text is kept
/// and its first button pressed; a file dialog gets FileName typed in and accepted.
/// </summary>
public sealed class Dialogs : IDisposable
{
    private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
    private System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
    public List<string> Messages = new List<string>();
    public string FileName;

    public Dialogs()
    {
        m_timer.Interval = 100;
        m_timer.Tick += Tick;
        m_timer.Start();
    }

    private void Tick(object sender, EventArgs e)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToArray())
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", Any);
            if (text != null)
            {
                Messages.Add((string)text.GetValue(f));
                ((Button[])f.GetType().GetField("buttons", Any).GetValue(f))[0].PerformClick();
            }
            else if (f.GetType().Name == "DialogForm" && FileName != null)
            {
                FindComboBox(f).Text = FileName;
                ((Button)f.AcceptButton).PerformClick();
            }
        }
    }

    private static Control FindComboBox(Control c)
    {
        foreach (Control x in c.Controls)
        {
            Control r = (x.GetType() == typeof(ComboBox) && ((ComboBox)x).DropDownStyle == ComboBoxStyle.DropDown) ? x : FindComboBox(x);
            if (r != null)
            {
                return r;
            }
        }
        return null;
    }

    public static void Invoke(object target, string method, params object[] args)
    {
        Type type = target as Type ?? target.GetType();
        type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(target is Type ? null : target, args);
    }

    public void Dispose()
    {
        m_timer.Dispose();
    }
}

[Collection("Suite")]
public class SuiteStartTests
{
    public SuiteStartTests()
    {
        // The installed strings (a test of the collection may have loaded its own).
        Lang.Init(Global.AppPath + "\\res.xml");
    }

    [DllImport("FmtConvert.dll", CharSet = CharSet.Unicode)]
    private static extern int E9DowngradeE7(string strFileNameE8, string strFileNameDowngrade);

    private static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "suite_test_" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// A project opened as DalvoTro opens it, with one recording of the engine and one index.
    private static string RecordedProject(string dir)
    {
        string ecm = Path.Combine(dir, "current.ecm");
        Assert.True(Project.OpenProject(ecm));
        FsApi.EncoderSetFilename(ecm, Global.ProjectFolder + "\\project.fsp", Global.ProjectFolder + "\\inteIndex.txt");
        FsApi.SetCaptureArea(0, 0, 799, 599);
        Assert.Equal(1, FsApi.EncoderStart(0));
        Thread.Sleep(300);
        Assert.Equal(1, FsApi.EncoderStop(0));
        Global.Fsp.Duration = FsApi.GetLength(ecm);
        Global.Fsp.AddIndex("Slide 1", "0", DateTime.Now.ToString(), "", "", "", false);
        Global.FspSaveInSingleProj();
        return ecm;
    }

    private static void SetVersion(string fsp, string ver, bool v5Layout = false)
    {
        ProjectFsp f = new ProjectFsp();
        f.Load(fsp);
        f.Version = ver;
        f.Save("");
        if (v5Layout)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(fsp);
            System.Xml.XmlElement xeProject = doc.DocumentElement["project"];
            while (xeProject.HasChildNodes)
            {
                doc.DocumentElement.AppendChild(xeProject.FirstChild);
            }
            doc.DocumentElement.RemoveChild(xeProject);
            doc.Save(fsp);
        }
    }

    /// A DalvoTro 5 or 6 project folder: project.fsp of that version, media.fs, index.html.
    private static string OldFolder(string dir, string ecm, string ver)
    {
        string folder = Path.Combine(dir, "p" + ver[0]);
        Directory.CreateDirectory(folder);
        File.Copy(Global.ProjectFolder + "\\project.fsp", folder + "\\project.fsp");
        SetVersion(folder + "\\project.fsp", ver, ver[0] == '5');
        Assert.Equal(1, E9DowngradeE7(ecm, folder + "\\media.fs"));
        File.Copy(Global.AppPath + "\\template\\default\\index.html", folder + "\\index.html");
        return folder;
    }

    /// A DalvoTro 7 (the engine's downgrade) or 8 single-file project.
    private static string OldEcm(string dir, string ecm, string ver)
    {
        string old = Path.Combine(dir, "e" + ver[0] + ".ecm");
        string fsp = Path.Combine(dir, "e" + ver[0] + ".fsp");
        if (ver[0] == '7')
        {
            Assert.Equal(1, E9DowngradeE7(ecm, old));
        }
        else
        {
            File.Copy(ecm, old);
        }
        FsApi.GetExtendDataFromProject(old, fsp, "", "", "", "", "");
        SetVersion(fsp, ver);
        FsApi.SetExtendDataInProject(old, fsp, "", "", "", "", "");
        return old;
    }

    private static string State()
    {
        foreach (ManagementObject o in new ManagementClass("Win32_Service").GetInstances())
        {
            return o["State"].ToString();
        }
        return "";
    }

    [Fact]
    public void AeroStopsAndStartsTheService()
    {
        string stateFile = Path.Combine(Path.GetTempPath(), "wmi", "UxSms.state");
        string oldState = File.Exists(stateFile) ? File.ReadAllText(stateFile) : null;
        string oldSetting = FsRegistry.GetSetting("configure", "AeroState", null);
        try
        {
            new Aero.frmAero("stop").ShowDialog();
            Assert.Equal("Stopped", State());
            Assert.Equal("0", FsRegistry.GetSetting("configure", "AeroState"));

            new Aero.frmAero("start").ShowDialog();
            Assert.Equal("Running", State());
            Assert.Equal("1", FsRegistry.GetSetting("configure", "AeroState"));

            using (Dialogs d = new Dialogs())
            {
                Dialogs.Invoke(typeof(Aero.frmAero).Assembly.GetType("Aero.Program"), "Main", new object[] { new string[0] });
                Assert.Equal(new[] { "Parameter Error" }, d.Messages);
            }
        }
        finally
        {
            if (oldState == null) File.Delete(stateFile); else File.WriteAllText(stateFile, oldState);
            if (oldSetting == null) FsRegistry.DeleteValue(Registry.CurrentUser, @"SOFTWARE\VB and VBA Program Settings\SydeTo5\configure", "AeroState");
            else FsRegistry.SaveSetting("configure", "AeroState", oldSetting);
        }
    }

    [Fact]
    public void FmtCvtUpgradesOldProjects()
    {
        string dir = NewFolder();
        string ecm;
        using (Dialogs d = new Dialogs())
        {
            ecm = RecordedProject(dir);
            Assert.Empty(d.Messages);
        }
        string dim = "800x600";
        string current = ProjectFsp.GetFspVer(Global.AppPath + "\\default.fsp");
        string[][] jobs =
        {
            new[] { OldFolder(dir, ecm, "5.0.0"), dir + "\\p5.ecm", "fsp" },
            new[] { OldFolder(dir, ecm, "6.0.2"), dir + "\\p6.ecm", "fsp" },
            new[] { OldEcm(dir, ecm, "7.0.1"), dir + "\\e7.ecm", "ecm" },
            new[] { OldEcm(dir, ecm, "8.0.0"), dir + "\\e8.ecm", "ecm" },
        };
        foreach (string[] job in jobs)
        {
            using (Dialogs d = new Dialogs())
            {
                new fsFmtCvt.frmFmtCvt(job[0], job[1], job[2]).ShowDialog();
                Assert.Equal(new[] { Lang.GetResource("frmFmtCvt", "msgComplete") }, d.Messages);
            }
            Assert.Equal(0x900, FsApi.GetFileFormatVersion(job[1]));
            Assert.Equal(FsApi.GetLength(ecm), FsApi.GetLength(job[1]));
            string fsp = job[1] + ".fsp";
            Assert.Equal(0, FsApi.GetExtendDataFromProject(job[1], fsp, "", "", "", "", ""));
            ProjectFsp back = new ProjectFsp();
            Assert.True(back.Load(fsp));
            Assert.Equal(current, back.Version);
            Assert.Equal("32000", back.AudioSampleRate);
            Assert.Equal("Slide 1", back.IndexList[0].Title);
            // Only a version 5 project takes the screen size from its media.fs header.
            Assert.Equal(job[1].EndsWith("p5.ecm") ? dim : "", back.MaxScreenSize);
        }
        // A single-file source is kept under its version's backup name.
        Assert.Equal("7.0.1", ProjectFsp.GetFspVer(dir + "\\e7.fsp"));
        Assert.Equal(0x700, FsApi.GetFileFormatVersion(dir + "\\e7.e7.ecm"));

        using (Dialogs d = new Dialogs())
        {
            Dialogs.Invoke(typeof(fsFmtCvt.frmFmtCvt).Assembly.GetType("fsFmtCvt.Program"), "Main", new object[] { new[] { "a", "b" } });
            Assert.Equal(new[] { "Input error!" }, d.Messages);
        }
    }

    [Fact]
    public void ProjectChooserCreatesAndOpensANewProject()
    {
        string ecm = Path.Combine(NewFolder(), "lesson.ecm");
        frmNewProject form = new frmNewProject();
        form.Show();
        Application.DoEvents();
        Assert.Equal(Lang.GetResource("frmNewProject", "lRecentProjects"), form.Controls.Find("lRecentProjects", true)[0].Text);
        Assert.Equal(Lang.GetResource("frmNewProject", "quickStart"), form.Controls.Find("lManualLocal", true)[0].Text);
        Assert.NotNull(((PictureBox)form.Controls.Find("imgNewBtn", true)[0]).Image);
        Assert.NotNull(((PictureBox)form.Controls.Find("picTitleBg", true)[0]).Image);

        using (Dialogs d = new Dialogs())
        {
            d.FileName = ecm;
            Dialogs.Invoke(form, "imgNewBtn_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.Empty(d.Messages);
        }
        Assert.True(form.IsDisposed);
        Assert.Equal(ecm, Global.SingleProjectFile);
        Assert.Equal(1, FsApi.IsEmptyProject(ecm));
        Assert.Equal(ProjectFsp.GetFspVer(Global.AppPath + "\\default.fsp"), Global.Fsp.Version);
        Assert.Equal(ecm, FsRegistry.GetSetting("tokens\\SydeTo", "project"));
    }

    [Fact]
    public void ProjectRoundTrip()
    {
        string ecm = Path.Combine(NewFolder(), "round.ecm");
        using (Dialogs d = new Dialogs())
        {
            Assert.True(Project.OpenProject(ecm));
            Global.Fsp.Title = "Changed title";
            Global.Fsp.Author = "Tester";
            Global.FspSaveInSingleProj();

            string first = Global.ProjectFolder;
            Assert.True(Project.OpenProject(ecm));
            Assert.NotEqual(first, Global.ProjectFolder);
            Assert.False(Directory.Exists(first));
            Assert.Equal("Changed title", Global.Fsp.Title);
            Assert.Equal("Tester", Global.Fsp.Author);
            Assert.Empty(d.Messages);
        }
    }

    [Fact]
    public void RegisterOpensAndTheServerRefuses()
    {
        using (RegData reg = new RegData())
        using (Dialogs d = new Dialogs())
        {
            reg.Write(DateTime.Now.AddDays(-10), DateTime.Now.AddDays(-1));
            Register.frmRegister form = new Register.frmRegister();
            form.Show();
            Application.DoEvents();
            Assert.Equal(Lang.GetResource("frmRegister", "btnInternet"), form.Controls.Find("btnInternet", true)[0].Text);
            Assert.Equal(Lang.GetResource("frmRegister", "lSN"), form.Controls.Find("lSN", true)[0].Text);
            Assert.Equal(SydeTo.Register.GetMachineKey(), form.Controls.Find("key5", true)[0].Text);

            // A short serial part never reaches the server.
            Dialogs.Invoke(form, "btnInternet_Click", form, EventArgs.Empty);
            Assert.Equal(Lang.GetResource("frmRegister", "msgKeyin").Replace("%s", "1"), d.Messages.Last());

            // The server's answers: no answer page, then a refusal with its message.
            Dialogs.Invoke(form, "web_DocumentCompleted", form, new WebBrowserDocumentCompletedEventArgs(new Uri("http://localhost/register_v2.php")));
            Assert.Equal(Lang.GetResource("frmRegister", "msgConnectErr"), d.Messages.Last());
            Dialogs.Invoke(form, "web_DocumentCompleted", form, new WebBrowserDocumentCompletedEventArgs(new Uri("http://localhost/ok_v2.php?vkey=-1&vmsg=Refused")));
            Assert.Equal("Refused", d.Messages.Last());
            Assert.False(form.IsDisposed);
            Assert.Equal("", SydeTo.Register.ReadRegINI("activekey"));
            Assert.Equal(20, SydeTo.Register.CheckExpireDate());
            form.Close();
        }
    }

    [Fact]
    public void UnRegisterChecksTheNetworkThenFindsNoRegistration()
    {
        int flags = 0;
        string expected = WinApi.IsNetworkAlive(ref flags) ? "msgNotRegister" : "msgConnectToNetwork";
        using (RegData reg = new RegData())
        using (Dialogs d = new Dialogs())
        {
            reg.Write(DateTime.Now.AddDays(-10), DateTime.Now.AddDays(-1));
            Dialogs.Invoke(typeof(UnRegister.frmUnRegister).Assembly.GetType("UnRegister.Program"), "Main");
            Assert.Equal(new[] { Lang.GetResource("frmUnregister", expected) }, d.Messages);
        }
    }
}
