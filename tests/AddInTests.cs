using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Extensibility;
using PowerPointStandIn;
using SydeTo;
using SydeToPPT;
using Xunit;

[CollectionDefinition("AddIn", DisableParallelization = true)]
public class AddInCollection { }

// The add-in on the stand-in PowerPoint with a presentation of three titled slides. Modal windows the jobs
// open are noted and answered (Cancel unless a test says otherwise); programs the jobs start are noted and
// not run, except those a test lets run.
[Collection("AddIn")]
public class AddInTests : IDisposable
{
    private static readonly string[] Titles = { "Welcome", "Agenda", "Summary" };
    private static string s_recorded;

    private PptApplication m_app;
    private PptPresentation m_pres;
    private Connect m_addIn;
    private string m_dir;
    private string m_dateP5 = SydeTo.Register.ReadRegINI("DateP5");
    private Timer m_tmrDialogs = new Timer();
    private List<string> m_seen = new List<string>();
    private Func<Form, DialogResult> m_answer = f => DialogResult.Cancel;
    private Func<string, bool> m_run = exe => false;

    public AddInTests()
    {
        foreach (string key in new[] { "chkSetVolBefRec", "chkRecPathPromote", "msgExpire", "chkAutoRecord", "chkLowVolDetect", "chkShowRecStatus", "chkSkipPres" })
        {
            FsRegistry.SaveSetting("configure", key, "0");
        }
        FsRegistry.SaveSetting("tokens\\PowerPoint", "recording", "0");
        FsRegistry.SaveSetting("tokens\\SydeTo", "project", "");
        SetTrial(0);
        // PowerPoint keeps its quick access toolbar here; the add-in edits it on load and unload.
        string qat = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Office", "PowerPoint.officeUI");
        Directory.CreateDirectory(Path.GetDirectoryName(qat));
        File.WriteAllText(qat, "<mso:customUI xmlns:mso=\"http://schemas.microsoft.com/office/2009/07/customui\"><mso:ribbon><mso:qat><mso:sharedControls /></mso:qat></mso:ribbon></mso:customUI>");
        m_dir = Path.Combine(Path.GetTempPath(), "addin_test_" + Path.GetRandomFileName());
        Directory.CreateDirectory(m_dir);
        File.WriteAllLines(Path.Combine(m_dir, "Talk.pptx"), Titles);
        m_tmrDialogs.Interval = 10;
        m_tmrDialogs.Tick += AnswerDialogs;
        m_tmrDialogs.Enabled = true;
    }

    public void Dispose()
    {
        if (m_app != null)
        {
            foreach (PptShowWindow show in m_app.Shows.ToList())
                show.Exit();
            Array custom = new object[0];
            m_addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }
        m_tmrDialogs.Enabled = false;
        SydeTo.Register.WriteRegINI("DateP5", m_dateP5);
        // The add-in's hand-offs stay in Global after it unloads: the other tests run as DalvoTro does.
        Global.Recorder = null;
        Global.F12Stop = Global.LMB_Drawing = null;
        Global.SendPenOp = null;
        Global.IsSlideShowRunning = null;
    }

    // Install date days ago: 0 is a fresh 30-day trial, 40 an expired one.
    private static void SetTrial(int nDaysAgo)
    {
        SydeTo.Register.WriteRegINI("DateP5", Global.StrToHex(DateTime.Now.AddDays(-nDaysAgo).ToString("yyyy/M/d")));
        SydeTo.Register.WriteRegINI("LastDate5", "");
    }

    private void AnswerDialogs(object sender, EventArgs e)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (f is frmExecCmd)
            {
                string exe = Path.GetFileName(((string)Field(f, "_execFile")).Replace('\\', '/'));
                if (m_seen.Contains("exec " + exe + " " + Field(f, "_param")))
                    continue;
                m_seen.Add("exec " + exe + " " + Field(f, "_param"));
                if (m_run(exe))
                    continue;
                ((Timer)Field(f, "tmrExec")).Enabled = false;
                f.Close();
            }
            else if (f.Modal && f.Visible)
            {
                m_seen.Add(f.GetType().Name + ": " + string.Join(" ", Texts(f)));
                f.DialogResult = m_answer(f);
            }
        }
    }

    private static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    private static IEnumerable<string> Texts(Control c)
    {
        yield return c.Text;
        foreach (FieldInfo fi in c.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(fi => fi.FieldType == typeof(string)))
            yield return (string)fi.GetValue(c);
        foreach (Control child in c.Controls)
            foreach (string s in Texts(child))
                yield return s;
    }

    private static bool Pump(Func<bool> until, int nTimeout = 20000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!until() && sw.ElapsedMilliseconds < nTimeout)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return until();
    }

    private Connect Connected(string version = "16.0", string presentation = null)
    {
        m_app = new PptApplication(version);
        m_app.HWND = 1;
        m_pres = m_app.Open(presentation ?? Path.Combine(m_dir, "Talk.pptx"));
        m_addIn = new Connect();
        Array custom = new object[0];
        m_addIn.OnConnection(m_app, ext_ConnectMode.ext_cm_AfterStartup, new AddInInst(), ref custom);
        m_addIn.Ribbon_onLoad(new RibbonUI());
        return m_addIn;
    }

    private void Click(string id)
    {
        m_addIn.NotesButton(new RibbonControl(id));
    }

    // Records the show from the selected slide, a slide change every 2.5 s, to its end.
    private void RecordShow(int nFromSlide)
    {
        m_app.SelectedSlide = nFromSlide;
        Click("rec");
        Assert.True(Pump(() => Global.IsRecording), string.Join("; ", m_seen));
        for (int i = nFromSlide; i <= Titles.Length; i++)
        {
            Pump(() => false, 2500);
            m_app.Shows[0].Next();
        }
        Assert.True(Pump(() => !Global.IsRecording && m_app.Shows.Count == 0));
    }

    private static List<string> IndexTitles(string ecm)
    {
        string dir = Path.Combine(Path.GetTempPath(), "addin_fsp_" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        FsApi.GetExtendDataFromProject(ecm, dir + "/project.fsp", dir + "/cursor.gif", dir + "/photo.gif", dir + "/inteIndex.txt", dir + "/BGM.fsa", dir + "/images");
        ProjectFsp fsp = new ProjectFsp();
        Assert.True(fsp.Load(dir + "/project.fsp"));
        return fsp.IndexList.Select(idx => idx.Title).ToList();
    }

    // A project recorded by the add-in, made once for the jobs that need one.
    private string Recorded()
    {
        if (s_recorded == null)
        {
            Connected();
            RecordShow(1);
            s_recorded = Path.Combine(m_dir, "Talk.pptx");
            return s_recorded;
        }
        Connected(presentation: s_recorded);
        return s_recorded;
    }

    [Fact]
    public void OnConnectionPicksRibbonOrCommandBarsByVersionAndUnloads()
    {
        string qat = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Office", "PowerPoint.officeUI");
        Connected("16.0");
        string ui = m_addIn.GetCustomUI("Microsoft.PowerPoint.Presentation");
        Assert.Contains("2009/07/customui", ui);
        Assert.Contains("id=\"mnuRemoveCameraVideo\"", ui);
        Assert.Equal("PPT", Global.Recorder);
        Assert.NotNull(Global.SendPenOp);
        Assert.Contains("getImage=\"GetImage\"", File.ReadAllText(qat));
        Array custom = new object[0];
        m_addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        Assert.DoesNotContain("fsp:rec", File.ReadAllText(qat));

        Connected("12.0");
        Assert.Contains("2006/01/customui", m_addIn.GetCustomUI("Microsoft.PowerPoint.Presentation"));

        // Before 2007: a record button and a menu, both gone after unloading.
        Connected("11.0");
        Bars bars = (Bars)m_app.CommandBars;
        Ctl rec = bars.Standard.Items.Single(c => c.Caption == "DalvoTro Record");
        Assert.Equal("!<SydeToPPT.Connect>", rec.OnAction);
        Ctl menu = bars.MenuBar.Items.Single(c => c.Caption == "DalvoTro");
        Assert.Equal(10, menu.SubBar.Items.Count);
        m_addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        Assert.Empty(bars.Standard.Items);
        Assert.Empty(bars.MenuBar.Items);
    }

    [Fact]
    public void OnConnectionReadsExpiryAndRecordingAfterExpiryNeedsTrialMessage()
    {
        Connected();
        Assert.Equal(30, Field(m_addIn, "ExpireDate"));
        Assert.False(Global.IsExpired);
        Assert.True(m_addIn.GetRegisterVisible(new RibbonControl("mnuRegister")));

        SetTrial(40);
        FsRegistry.SaveSetting("configure", "chkTrialPromote", "1");
        Connected();
        Assert.Equal(-1, Field(m_addIn, "ExpireDate"));
        Assert.True(Global.IsExpired);
        Click("rec");
        Assert.Contains(m_seen, s => s.StartsWith("frmTrialMsg"));
        Assert.Empty(m_app.Shows);
    }

    [Fact]
    public void RecordFromStartAndFromCurrentSlideIndexesEachSlideWithItsTitle()
    {
        Connected();
        RecordShow(1);
        string ecm = Path.Combine(m_dir, "Talk.ecm");
        Assert.Equal(Titles, IndexTitles(ecm));
        Assert.Equal(MsoTriStateTrue, m_pres.Saved);

        // A second recording from slide 2 appends its slides.
        RecordShow(2);
        Assert.Equal(Titles.Concat(Titles.Skip(1)), IndexTitles(ecm));
    }

    private const Microsoft.Office.Core.MsoTriState MsoTriStateTrue = Microsoft.Office.Core.MsoTriState.msoTrue;

    [Fact]
    public void AutoRecordWithTimingsRecordsAShowStartedInPowerPoint()
    {
        FsRegistry.SaveSetting("configure", "chkAutoRecord", "1");
        Connected();
        m_pres.SlideShowSettings.Run();
        Assert.True(Pump(() => Global.IsRecording));
        m_app.Shows[0].UseTimings(2);
        Assert.True(Pump(() => m_app.Shows.Count == 0 && !Global.IsRecording, 30000));
        Assert.Equal(Titles, IndexTitles(Path.Combine(m_dir, "Talk.ecm")));
    }

    [Fact]
    public void F8CyclesPenColoursAndPenOpsGoThroughDuringAShow()
    {
        Connected();
        m_pres.SlideShowSettings.Run();
        PptShowWindow show = m_app.Shows[0];
        KeyHook hook = (KeyHook)Field(m_addIn, "KeyHookObj");
        int[] colours = { 0, 0x0000FF, 0x00FF00, 0xFF0000, 0x00FFFF, 0x0000FF };
        foreach (int colour in colours)
        {
            hook.hookProc(0, (int)Keys.F8, -1);
            Pump(() => false, 300);
            Assert.Equal(Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen, show.PointerType);
            Assert.Equal(colour, show.RGB);
        }
        // The hooked left button while not recording goes to the running DalvoTro as a pen operation.
        Global.MyWindowProc((IntPtr)1, 32770, IntPtr.Zero, IntPtr.Zero);
        show.Exit();
        Assert.False(Global.DoHook);
    }

    [Fact]
    public void LowVolumeWarningShowsWhileRecording()
    {
        FsRegistry.SaveSetting("configure", "chkLowVolDetect", "1");
        FsRegistry.SaveSetting("configure", "chkSilentMode", "0");
        Connected();
        Click("rec");
        Assert.True(Pump(() => Global.IsRecording));
        Global.LVDTimes = 50;
        Assert.True(Pump(() => Global.frmVolMsgObj != null));
        m_app.Shows[0].Exit();
        Assert.True(Pump(() => !Global.IsRecording));
    }

    [Fact]
    public void RibbonJobsStartTheirProgramsWithTheProject()
    {
        string pptx = Recorded();
        string ecm = Path.ChangeExtension(pptx, "ecm");
        var jobs = new Dictionary<string, string>
        {
            { "mnuEdit", "exec fseditor.exe \"" + ecm + "\" " },
            { "mnuAdvEdit", "exec fsAdvEditor.exe \"" + ecm + "\"" },
            { "mnuUpload", "exec zaldaTo.exe upload " },
            { "mnuCompress", "exec zaldaTo.exe compress " },
            { "mnuMP4", "exec zaldaTo.exe fs2mp4 " },
            { "mnuWMV", "exec zaldaTo.exe fs2wmv " },
            { "mnuAudio", "exec zaldaTo.exe fs2mp3 " },
            { "mnuDalvoTro7", "exec zaldaTo.exe fs2ec7 " },
            { "mnuRemoveCameraVideo", "exec zaldaTo.exe fs2RemoveVideo " },
            { "mnuYtUpload", "exec zaldaTo.exe ytupload " },
            { "mnuflash", "exec zaldaTo.exe fs2swf " },
            { "mnuConfigure", "frmConfig: " },
            { "mnuDevice", "frmDevice: " },
            { "mnuChangeRes", "frmChangeRes: " },
            { "mnuAbout", "frmAbout: " },
        };
        foreach (var job in jobs)
        {
            m_seen.Clear();
            Click(job.Key);
            string line = m_seen.FirstOrDefault(s => s.StartsWith(job.Value));
            Assert.True(line != null, job.Key + ": " + string.Join("; ", m_seen));
            if (line.StartsWith("exec"))
                Assert.Contains("\"" + ecm + "\"", line);
        }
    }

    [Fact]
    public void PublishingIsRefusedAfterExpiryAndForFreeTaggedProjects()
    {
        string pptx = Recorded();
        SetTrial(40);
        Connected(presentation: pptx);
        foreach (string id in new[] { "mnuWMV", "mnuMP4" })
        {
            m_seen.Clear();
            Click(id);
            Assert.DoesNotContain(m_seen, s => s.StartsWith("exec"));
        }

        // Recorded while expired (past the trial message): tagged free, and Flash refuses it.
        File.WriteAllLines(Path.Combine(m_dir, "Free.pptx"), Titles);
        m_answer = f => DialogResult.OK;
        m_app.Open(Path.Combine(m_dir, "Free.pptx"));
        RecordShow(1);
        Assert.Equal(1, FsApi.GetFreeTag(Path.Combine(m_dir, "Free.ecm")));
        m_seen.Clear();
        Click("mnuflash");
        Assert.DoesNotContain(m_seen, s => s.StartsWith("exec"));
    }

    [Fact]
    public void RegisterRunsRegisterExeAndRereadsExpiry()
    {
        Connected();
        int nOwn = Process.GetCurrentProcess().Id;
        bool bKilled = false;
        System.Threading.Thread killer = new System.Threading.Thread(() =>
        {
            // register.exe is started by the add-in; it is ended here once it runs.
            for (int i = 0; i < 300 && !bKilled; i++)
            {
                System.Threading.Thread.Sleep(100);
                foreach (string proc in Directory.GetDirectories("/proc").Where(d => char.IsDigit(Path.GetFileName(d)[0])))
                {
                    try
                    {
                        string status = File.ReadAllText(proc + "/status");
                        if (File.ReadAllText(proc + "/cmdline").Contains("register.exe") && status.Contains("PPid:\t" + nOwn + "\n"))
                        {
                            System.Threading.Thread.Sleep(2000);
                            Process.GetProcessById(int.Parse(Path.GetFileName(proc))).Kill();
                            bKilled = true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        });
        killer.Start();
        SetTrial(40);
        Click("mnuRegister");
        killer.Join();
        Assert.True(bKilled);
        Assert.Equal(-1, Field(m_addIn, "ExpireDate"));
    }
}
