using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SydeTo;
using Xunit;
using zaldaTo;

/// <summary>
/// zaldaTo's commands as the program starts them (its Main), on a project recorded by the suite's
/// own code. A timer on the test thread answers the message boxes (kept in m_msgs) and the file
/// dialog, and runs each test's steps on the open forms.
/// </summary>
public class ZaldaToTests
{
    private List<string> m_msgs = new List<string>();
    private List<string> m_links = new List<string>();
    private string m_strOpenFile = "";
    private Action m_onMessage = () => { };
    private HashSet<Form> m_dialogs = new HashSet<Form>();

    public ZaldaToTests()
    {
        // The installed strings, whatever another test loaded into Lang before.
        Lang.Init(Path.Combine(Path.GetDirectoryName(typeof(Lang).Assembly.Location), "res.xml"));
    }

    private static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "zaldato_test_" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// A new project with a 2 s recording and two indexes, as DalvoTro makes it.
    /// </summary>
    private string MakeProject(string dir)
    {
        string ecm = Path.Combine(dir, "demo.ecm");
        Assert.True(Project.OpenProject(ecm));
        Global.CapLeft = 0;
        Global.CapTop = 0;
        Global.CapRight = 799;
        Global.CapBottom = 599;
        int pos = 0;
        Assert.True(Global.StartEncoder(ref pos));
        Global.Fsp.AddIndex("one", pos.ToString(), "", "", "", "", false);
        Thread.Sleep(1000);
        Global.Fsp.AddIndex("two", FsApi.AddKeyFrame(0).ToString(), "", "", "", "", false);
        Thread.Sleep(1000);
        Assert.True(Global.StopEncoder());
        Global.Fsp.Duration = FsApi.GetLength(ecm);
        Global.FspSaveInSingleProj();
        return ecm;
    }

    private static T Find<T>(Form frm, string name) where T : Control
    {
        return (T)frm.Controls.Find(name, true)[0];
    }

    private static Form Open(string type)
    {
        return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && f.Visible);
    }

    /// <summary>
    /// Runs zaldaTo's Main with args; each step runs once per tick until it returns true.
    /// </summary>
    private void RunMain(string[] args, params Func<bool>[] steps)
    {
        Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
        DateTime end = DateTime.Now.AddSeconds(90);
        System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
        tmr.Interval = 100;
        tmr.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                switch (f.GetType().Name)
                {
                    case "MessageBoxForm":
                        m_msgs.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        m_onMessage();
                        f.Close();
                        break;
                    case "frmMsgLink":
                        m_links.Add(Find<LinkLabel>(f, "linkLabel1").Text);
                        f.Close();
                        break;
                    case "DialogForm":
                        if (!m_dialogs.Add(f))
                            break;
                        f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = m_strOpenFile;
                        Button open = f.Controls.OfType<Button>().First(b => b.Text == "Open");
                        f.BeginInvoke((Action)(() => open.PerformClick()));
                        break;
                }
            }
            if (queue.Count > 0 && queue.Peek()())
                queue.Dequeue();
            if (DateTime.Now > end)
            {
                m_msgs.Add("timeout");
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    f.Dispose();
            }
        };
        tmr.Start();
        typeof(frmWMV).Assembly.EntryPoint.Invoke(null, new object[] { args });
        tmr.Dispose();
        Assert.DoesNotContain("timeout", m_msgs);
        Assert.Empty(queue);
    }

    private void Run(string cmd, string ecm, params Func<bool>[] steps)
    {
        RunMain(new[] { cmd, Global.ProjectFolder, ecm }, steps);
    }

    private static Func<bool> Click(string form, string button)
    {
        return () =>
        {
            Form f = Open(form);
            if (f == null || !Find<Button>(f, button).Enabled)
                return false;
            Press(f, button);
            return true;
        };
    }

    /// <summary>
    /// The click runs from the message loop, not inside the timer's tick (which would hold the
    /// timer while the click's work and its dialogs run).
    /// </summary>
    private static void Press(Form f, string button)
    {
        f.BeginInvoke((Action)(() => Find<Button>(f, button).PerformClick()));
    }

    [Fact]
    public void CompressKeepsTheSmallerFileThenRefusesASecondTime()
    {
        string dir = NewFolder();
        string ecm = MakeProject(dir);
        Assert.Equal(0, FsApi.GetOptimizeLevel(ecm));

        Run("compress", ecm);
        string strFinish = Lang.GetResource("frmCompress", "msgFinish");
        Assert.StartsWith(strFinish.Substring(0, strFinish.IndexOf("%s")), m_msgs.Single());
        Assert.True(FsApi.GetOptimizeLevel(ecm) > 0);
        Assert.False(File.Exists(ecm + ".o"));
        Assert.False(File.Exists(ecm + ".o.o"));
        Assert.True(FsApi.GetLength(ecm) > 1000);

        m_msgs.Clear();
        Run("compress", ecm);
        Assert.Equal(new[] { Lang.GetResource("frmCompress", "msgCompressed") }, m_msgs);
    }

    [Fact]
    public void CompressShowsTheFileOpenError()
    {
        string ecm = MakeProject(NewFolder());
        // The optimized copy cannot be written where a folder has its name.
        Directory.CreateDirectory(ecm + ".o");

        Run("compress", ecm);
        Assert.Equal(new[] { Lang.GetResource("frmCompress", "msgFileOpenError") }, m_msgs);
        Assert.Equal(0, FsApi.GetOptimizeLevel(ecm));
    }

    [Fact]
    public void Fs2Mp4WritesThePlayerFolder()
    {
        string ecm = MakeProject(NewFolder());

        Run("fs2mp4", ecm, Click("frmExportMp4", "cmdPublish"));
        string folder = ecm + ".mp4";
        Assert.Equal(new[] { Lang.GetResource("frmExportMp4", "msgExportMp4Success") }, m_msgs);
        Assert.True(new FileInfo(Path.Combine(folder, "media.mp4")).Length > 0);
        Assert.True(File.Exists(Path.Combine(folder, "cover.jpg")));
        Assert.Contains("\"title\":\"two\"", File.ReadAllText(Path.Combine(folder, "config.js")));
        Assert.True(File.Exists(Path.Combine(folder, "config_quiz.js")));
        Assert.Contains("<!-- DalvoTro", File.ReadAllText(Path.Combine(folder, "index.html")));
        Assert.False(File.Exists(Path.Combine(folder, "keyframe.txt")));
    }

    [Fact]
    public void Fs2Mp4ConversionErrorStopsTheExport()
    {
        string ecm = MakeProject(NewFolder());
        string folder = ecm + ".mp4";
        Form frm = null;

        Run("fs2mp4", ecm,
            () =>
            {
                frm = Open("frmExportMp4");
                if (frm == null)
                    return false;
                // The engine cannot read the project once the export starts.
                File.WriteAllText(ecm, "damaged");
                Press(frm, "cmdPublish");
                return true;
            },
            () => !Find<Button>(frm, "cmdPublish").Enabled && Find<Button>(frm, "cmdCancel").Text == Lang.GetResource("frmCommon", "btnExit"),
            Click("frmExportMp4", "cmdCancel"));
        Assert.EndsWith("Conversion error!", Find<Label>(frm, "txtConvert").Text);
        Assert.False(File.Exists(Path.Combine(folder, "project.xml")));
        Assert.Empty(m_msgs);
    }

    [Fact]
    public void Fs2Mp3WritesOneFilePerIndex()
    {
        string ecm = MakeProject(NewFolder());

        Run("fs2mp3", ecm);
        string folder = ecm + ".mp3";
        Assert.Equal(new[] { "1_one.mp3", "2_two.mp3" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
        Assert.True(new FileInfo(Path.Combine(folder, "1_one.mp3")).Length > 0);

        // Without an index there is no chapter: the export stops and removes its folder.
        string bare = MakeProject(NewFolder());
        Global.Fsp.IndexList.Clear();
        Global.FspSaveInSingleProj();
        m_msgs.Clear();
        Run("fs2mp3", bare,
            () => Open("frmMp3") != null && Find<Button>(Open("frmMp3"), "cmdCancel").Text == Lang.GetResource("frmCommon", "btnExit"),
            Click("frmMp3", "cmdCancel"));
        Assert.False(Directory.Exists(bare + ".mp3"));
        Assert.Empty(m_msgs);
    }

    [Fact]
    public void MusicImportsAndSavesTheBackgroundMusic()
    {
        string dir = NewFolder();
        string ecm = MakeProject(dir);
        m_strOpenFile = Path.Combine(dir, "music.mp3");
        Process.Start("ffmpeg", "-v error -f lavfi -i sine=duration=3 \"" + m_strOpenFile + "\"").WaitForExit();

        Run("music", ecm,
            Click("frmConfigSound", "cmdBrowse"),
            () => Open("frmConfigSound") != null && Find<TextBox>(Open("frmConfigSound"), "txtFile").Text == m_strOpenFile,
            Click("frmConfigSound", "cmdSave"));
        Assert.Empty(m_msgs);
        Assert.Equal("BGM.fsa", Global.Fsp.SoundFile);
        string back = NewFolder();
        FsApi.GetExtendDataFromProject(ecm, back + "\\project.fsp", back + "\\cursor.gif", back + "\\photo.gif", back + "\\inteIndex.txt", back + "\\BGM.fsa", back + "\\images");
        Assert.True(File.Exists(Path.Combine(back, "BGM.fsa")));
        Assert.Contains(">BGM.fsa</sound>", File.ReadAllText(Path.Combine(back, "project.fsp")));

        // ffmpeg writes "Duration: 00:00:03.00" whatever the culture, also where a comma is the decimal sign.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            CVideoInfo info = new CVideoInfo();
            Assert.True(info.GetInfo(m_strOpenFile, false));
            Assert.InRange(info.DurationInSec, 3, 4);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void Fs2Ec7WritesTheVersion7Folder()
    {
        string ecm = MakeProject(NewFolder());

        Run("fs2ec7", ecm);
        string folder = ecm + ".fsp";
        Assert.Equal(new[] { Lang.GetResource("frmExportDalvoTro7", "msgExportDalvoTro7Success") }, m_msgs);
        Assert.Equal("7.0.0", ProjectFsp.GetFspVer(Path.Combine(folder, "project.fsp")));
        Assert.Contains("<codec>OGG</codec>", File.ReadAllText(Path.Combine(folder, "project.fsp")));
        Assert.True(File.Exists(Path.Combine(folder, "media.fs")));
        Assert.True(Directory.Exists(Path.Combine(folder, "thumbnails")));
        Assert.False(File.Exists(Path.Combine(folder, "thumbList.txt")));
    }

    [Fact]
    public void ConvertToDalvoTro7AsACall()
    {
        string ecm = MakeProject(NewFolder());
        string ok = NewFolder() + "\\e7";
        string failed = NewFolder() + "\\e7";
        // The downgrade cannot write media.fs where a folder has its name.
        Directory.CreateDirectory(failed + "\\media.fs");
        bool bCancel = false;
        using (Form frm = new Form())
        using (Label txt = new Label())
        using (ProgressBar bar = new ProgressBar())
        {
            Assert.True(CZaldaToHelper.ConvertToDalvoTro7(frm, txt, bar, "", "E7", ok, ref bCancel, CZaldaToHelper.MSG_TYPE.UPLOAD));
            Assert.Equal(100, bar.Value);
            Assert.True(File.Exists(ok + "\\media.fs"));
            Assert.Equal("7.0.0", ProjectFsp.GetFspVer(ok + "\\project.fsp"));

            Assert.False(CZaldaToHelper.ConvertToDalvoTro7(frm, txt, bar, "", "E7", failed, ref bCancel, CZaldaToHelper.MSG_TYPE.EXPORT));
            Assert.False(File.Exists(failed + "\\thumbList.txt"));
        }
    }

    [Fact]
    public void Fs2Ec7FailedDowngradeIsNoSuccess()
    {
        string ecm = MakeProject(NewFolder());
        File.WriteAllText(Global.ProjectFolder + "\\BGM.fsa", "music");
        Global.FspSaveInSingleProj();
        // While the "no background music in DalvoTro 7" message is up, the project becomes
        // unreadable, so the downgrade that follows fails.
        m_onMessage = () => File.WriteAllText(ecm, "damaged");
        string strExit = Lang.GetResource("frmCommon", "btnExit");

        Run("fs2ec7", ecm,
            () => Open("frmExportDalvoTro7") != null && Find<Button>(Open("frmExportDalvoTro7"), "cmdCancel").Text == strExit,
            Click("frmExportDalvoTro7", "cmdCancel"));
        Assert.Equal(new[] { Lang.GetResource("frmExportDalvoTro7", "msgNotSupportBGM") }, m_msgs);
        Assert.False(File.Exists(ecm + ".fsp\\thumbList.txt"));
    }

    [Fact]
    public void Fs2RemoveVideoWritesTheCopy()
    {
        string ecm = MakeProject(NewFolder());

        Run("fs2RemoveVideo", ecm);
        string copy = Path.Combine(Path.GetDirectoryName(ecm), "demo_RemoveVideo.ecm");
        Assert.StartsWith(Lang.GetResource("frmRemoveVideo", "msgExportRemoveVideoSuccess"), m_msgs.Single());
        Assert.Equal(FsApi.GetLength(ecm), FsApi.GetLength(copy));
        Assert.Equal(0, FsApi.GetVideoAttribute(copy));
    }

    [Fact]
    public void Fs2WmvWritesTheMovie()
    {
        string ecm = MakeProject(NewFolder());
        string wmv = Path.Combine(Path.GetDirectoryName(ecm), "demo.wmv");
        File.WriteAllText(wmv, "an earlier export");

        Run("fs2wmv", ecm);
        string movie = Path.Combine(Path.GetDirectoryName(ecm), "demo(1).wmv");
        Assert.EndsWith("demo(1).wmv", m_msgs.Single());
        byte[] head = File.ReadAllBytes(movie).Take(4).ToArray();
        Assert.Equal(new byte[] { 0x30, 0x26, 0xB2, 0x75 }, head);
        Assert.Equal("an earlier export", File.ReadAllText(wmv));
    }

    [Fact]
    public void YtUploadSignsInConvertsAndUploads()
    {
        string ecm = MakeProject(NewFolder());
        string root = NewFolder();
        Environment.SetEnvironmentVariable("SCIP2_ROOT", root);

        Run("ytupload", ecm, Click("frmYtUpload", "cmdStartUpload"));
        string video = Directory.GetFiles(Path.Combine(root, "youtube")).Single();
        Assert.Equal(new[] { new Uri(video).AbsoluteUri }, m_links);
        Assert.True(new FileInfo(video).Length > 0);
    }

    [Fact]
    public void UploadPutsTheE7PackageInTheChosenFolder()
    {
        string ecm = MakeProject(NewFolder());
        string root = NewFolder();
        Environment.SetEnvironmentVariable("SCIP2_ROOT", root);
        Directory.CreateDirectory(Path.Combine(root, "server", "Courses", "Week 1"));

        Func<bool> connect = () =>
        {
            Form f = Open("frmUpload");
            if (f == null)
                return false;
            Find<TextBox>(f, "txtUrl").Text = "http://localhost/erp";
            Find<TextBox>(f, "txtAccount").Text = "teacher";
            Press(f, "cmdConnect");
            return true;
        };
        Run("upload", ecm, connect, Click("frmUpload", "cmdUpload"));
        Assert.Equal(new[] { Lang.GetResource("frmUpload", "msgComplete", "Upload complete!") }, m_msgs);
        // Folders in path order: Courses 1, Courses/Week 1 2; the first uploadable one is chosen.
        string zip = Directory.GetFiles(Path.Combine(root, "server", "Courses")).Single();
        Assert.Equal("1.1.demo.zip", Path.GetFileName(zip));
        using (ZipArchive za = ZipFile.OpenRead(zip))
        {
            Assert.Contains(za.Entries, en => en.FullName == "media.fs");
            Assert.Contains(za.Entries, en => en.FullName == "project.fsp");
        }
        Assert.Equal("1", Global.Fsp.ScipServerFolderID);
        Assert.Equal("1", Global.Fsp.ScipServerContentID);

        // The project goes back to its document: a second version.
        m_msgs.Clear();
        Run("upload", ecm, connect, Click("frmUpload", "cmdUpload"));
        Assert.True(File.Exists(Path.Combine(root, "server", "Courses", "1.2.demo.zip")));
    }

    [Fact]
    public void ArgumentErrors()
    {
        string ecm = MakeProject(NewFolder());
        string folder = Global.ProjectFolder;
        string empty = NewFolder();

        RunMain(new[] { "compress", folder });
        RunMain(new[] { "fs2swf", folder, ecm });
        RunMain(new[] { "compress", empty, ecm });
        Assert.Equal("parameter is not correct", m_msgs[0]);
        Assert.Equal("Incorrect parameters! (\"fs2swf " + folder + " " + ecm + " \")", m_msgs[1]);
        Assert.Equal("File not found! (\"" + empty + "\\project.fsp\")", m_msgs[2]);
    }
}
