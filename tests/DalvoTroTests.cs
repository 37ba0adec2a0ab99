using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DalvoTro;
using SydeTo;
using Xunit;

// The recorder's bar as DalvoTro runs it: a project opened by Project.OpenProject, the bar shown (its Load hooks it
// into Global), its own private handlers called, messages sent through the Windows stand-in.
public class DalvoTroTests
{
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    private static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, Any).Invoke(o, args);
    }

    private static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, Any).GetValue(o);
    }

    private static void Pump(int ms = 100)
    {
        int end = Environment.TickCount + ms;
        do
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
        while (Environment.TickCount < end);
    }

    // Runs act; each dialog that opens meanwhile is answered and its type and texts are returned.
    private static List<string> Answering(DialogResult answer, Action act)
    {
        List<string> seen = new List<string>();
        HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
        t.Interval = 50;
        t.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!before.Contains(f) && f.Modal && f.DialogResult == DialogResult.None)
                {
                    seen.Add(f.GetType().Name + ": " + Texts(f));
                    f.DialogResult = answer;
                }
            }
        };
        t.Start();
        try
        {
            act();
        }
        finally
        {
            t.Dispose();
        }
        return seen;
    }

    private static string Texts(Control c)
    {
        // Mono's message box draws its text itself.
        FieldInfo text = c.GetType().GetField("msgbox_text", Any);
        StringBuilder sb = new StringBuilder(c.Text + (text != null ? (string)text.GetValue(c) : ""));
        foreach (Control child in c.Controls)
        {
            sb.Append(' ').Append(Texts(child));
        }
        return sb.ToString();
    }

    private static void Setting(string key, string value)
    {
        FsRegistry.SaveSetting("configure", key, value);
    }

    // The trial as the licence check sees it: started today, or with the clock seen going back (expired).
    private static void Trial(bool expired)
    {
        string today = DateTime.Now.ToString("yyyy/M/d");
        SydeTo.Register.SetInstallDate(today);
        SydeTo.Register.WriteRegINI("LastDate5", expired ? DateTime.Now.AddDays(2).ToString("yyyy/M/d") : today);
    }

    // A new project, as the chooser makes it, and the bar over it; no question comes up while recording.
    private static frmMainBar OpenBar(out string ecm)
    {
        string dir = Path.Combine(Path.GetTempPath(), "dalvotro_test_" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        ecm = Path.Combine(dir, "lesson.ecm");
        Global.Caller = "";
        Global.ProjectFolder = "";
        Global.RecAreaMode = RecMode.RECTANGLE;
        Assert.True(Project.OpenProject(ecm));
        Setting("chkSetVolBefRec", "0");
        Setting("chkLayeredWin", "0");
        Setting("chkHideTool", "0");
        Setting("chkEditTitle", "0");
        Setting("chkTrialPromote", "1");
        frmMainBar bar = new frmMainBar();
        Answering(DialogResult.OK, delegate { bar.Show(); Pump(); });
        return bar;
    }

    private static void CloseBar(frmMainBar bar)
    {
        if (Global.IsRecording)
        {
            Call(bar, "StopWinRecord");
        }
        Answering(DialogResult.No, delegate { bar.Close(); Pump(); });
    }

    private static string ProjectFileText(string ecm)
    {
        return Encoding.UTF8.GetString(File.ReadAllBytes(ecm));
    }

    [Fact]
    public void F12RecordsAndStopsIntoTheProjectFile_CutAddsAChapter()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            // F12 pressed on the display while File > Open's chooser or the WMV dialog is up: hot keys are off.
            foreach (string menu in new[] { "mnuOpenProject_Click", "mnuWMV_Click" })
            {
                int ticks = 0;
                using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
                {
                    t.Interval = 50;
                    t.Tick += delegate
                    {
                        Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.DialogResult == DialogResult.None);
                        if (dlg != null && ticks++ == 0)
                        {
                            Process.Start("xdotool", "key F12").WaitForExit();
                        }
                        else if (dlg != null && ticks > 8)
                        {
                            dlg.DialogResult = DialogResult.Cancel;
                        }
                    };
                    t.Start();
                    Call(bar, menu, null, EventArgs.Empty);
                }
                Pump(300);
                Assert.True(ticks > 8);
                Assert.False(Global.IsRecording);
            }

            // F12 as the hot-key hook posts it: through Global's subclass of the bar.
            WinApi.PostMessage(bar.Handle, 32780, IntPtr.Zero, IntPtr.Zero);
            Pump(300);
            Assert.True(Global.IsRecording);
            Assert.Single(Global.Fsp.IndexList);
            Pump(1100);
            Call(bar, "Cut");
            Assert.Equal(2, Global.Fsp.IndexList.Count);
            Assert.StartsWith("index ", Global.Fsp.IndexList[1].Title);
            Assert.True(Global.Fsp.IndexList[1].Pos > 0);

            WinApi.PostMessage(bar.Handle, 32780, IntPtr.Zero, IntPtr.Zero);
            Pump(500);
            Assert.False(Global.IsRecording);
            Assert.True(FsApi.GetLength(ecm) > 0);
            Assert.Equal(0, FsApi.IsEmptyProject(ecm));
            string text = ProjectFileText(ecm);
            Assert.Contains("title=\"" + Global.Fsp.IndexList[0].Title + "\"", text);
            Assert.Contains("title=\"" + Global.Fsp.IndexList[1].Title + "\"", text);
        }
        finally
        {
            CloseBar(bar);
        }
    }

    [Fact]
    public void TitleDialogRenamesTheLastIndex_CancelKeepsIt()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            Setting("chkEditTitle", "1");
            Call(bar, "StartWinRecord");
            Answering(DialogResult.Cancel, delegate { Call(bar, "StopWinRecord"); });
            Assert.Equal("index 1", Global.Fsp.IndexList.Last().Title);

            frmEditTitle frm = new frmEditTitle();
            Assert.Equal("index 1", frm.m_strTitle);
            frm.Show();
            frm.Controls.Find("txtTitle", true)[0].Text = "Intro";
            Call(frm, "cmdOK_Click", null, EventArgs.Empty);
            Assert.Equal("Intro", frm.m_strTitle);
        }
        finally
        {
            Setting("chkEditTitle", "0");
            CloseBar(bar);
        }
    }

    [Fact]
    public void SlideTitleByWmCopyDataBecomesAnIndexOnlyWhileRecording()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            Assert.Equal("SydeToWin", bar.Text);
            Send(bar.Handle, "Ignored");
            Assert.Empty(Global.Fsp.IndexList);

            Call(bar, "StartWinRecord");
            Pump(1100);
            Send(bar.Handle, "Slide 2");
            Assert.Equal("Slide 2", Global.Fsp.IndexList.Last().Title);
            Assert.True(Global.IsPowerPointEvent);
            Send(bar.Handle, "** after deck.pptx");
            Assert.False(Global.IsPowerPointEvent);
            Call(bar, "StopWinRecord");
            Assert.Contains("title=\"Slide 2\"", ProjectFileText(ecm));
        }
        finally
        {
            CloseBar(bar);
        }
    }

    // As the PowerPoint add-in sends it (SendEventToSydeTo).
    private static void Send(IntPtr hWnd, string title)
    {
        COPYDATASTRUCT cd = new COPYDATASTRUCT();
        cd.dwData = (IntPtr)3;
        cd.cbData = Encoding.Unicode.GetBytes(title).Length;
        cd.lpData = Marshal.StringToHGlobalUni(title);
        WinApi.SendMessage(hWnd, WinApi.WM_COPYDATA, IntPtr.Zero, ref cd);
        Marshal.FreeHGlobal(cd.lpData);
    }

    [Fact]
    public void LowLevelsFromTheEngineRaiseTheLowVolumeWarning()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            Call(bar, "StartWinRecord");
            // The level as the engine reports it to the meter's window, through Global's subclass.
            WinApi.SendMessage(bar.Handle, 1143, (IntPtr)3, IntPtr.Zero);
            Assert.Equal(3, Global.RecVol);
            Assert.Equal(3, Get<int>(bar, "m_nCurVolume"));
            Global.LVDTimes = 0;
            for (int i = 0; i < 60 && Global.frmVolMsgObj == null; i++)
            {
                Global.RecVol = 3;
                Call(bar, "tmrLowVolTest_Tick", null, EventArgs.Empty);
            }
            Assert.NotNull(Global.frmVolMsgObj);
            Call(bar, "StopWinRecord");
        }
        finally
        {
            CloseBar(bar);
        }
    }

    [Fact]
    public void HiddenBarShowsItsIndicatorWhichBringsItBack_StopHidesIt()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            Setting("chkHideTool", "1");
            Setting("chkShowToolBarIndicator", "1");
            Call(bar, "StartWinRecord");
            Pump(100);
            frmToolbarIndicator indicator = Get<frmToolbarIndicator>(bar, "m_frmToolbarIndicator");
            Assert.True(bar.Top < 0);
            Assert.True(indicator.Visible);
            Assert.Equal(0, indicator.Top);

            Call(indicator, "frmToolbarIndicator_MouseEnter", null, EventArgs.Empty);
            Assert.True(Get<System.Windows.Forms.Timer>(bar, "tmrFadeIn").Enabled);
            Call(bar, "StopWinRecord");
            Assert.Equal(0, bar.Top);
            Assert.False(indicator.Visible);
        }
        finally
        {
            Setting("chkHideTool", "0");
            CloseBar(bar);
        }
    }

    [Fact]
    public void RegionModeRecordsTheFramesAreaAndAreaSettingSavesIt()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            // The dialog is modal, as the bar shows it; the frame made in its Load must take the mouse, and a
            // second opening replaces the first frame.
            MethodInfo isEnabled = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
                .GetMethod("IsEnabled", BindingFlags.NonPublic | BindingFlags.Static);
            List<frmRecRgn> frames = new List<frmRecRgn>();
            bool bFrameEnabled = true;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 500 };
            t.Tick += delegate
            {
                t.Stop();
                frames.Add(frmRecRgn.Current);
                bFrameEnabled &= (bool)isEnabled.Invoke(null, new object[] { frmRecRgn.Current.Handle });
                frmRecRgn.Current.SetRecSize(640, 360);
                frmRecRgn.Current.SetRecCoordByDisplay(100, 200);
                Call(frmAreaSetting.Current, "cmdOK_Click", null, EventArgs.Empty);
            };
            for (int i = 0; i < 2; i++)
            {
                t.Start();
                Call(bar, "mnuAreaSetting_Click", null, EventArgs.Empty);
            }
            Assert.True(bFrameEnabled);
            Assert.True(frames[0].IsDisposed);
            Assert.Equal(RecMode.rmWndRegion, Global.RecAreaMode);
            Assert.Equal("100", FsRegistry.GetSetting("configure", "recLeft", ""));
            Assert.Equal("200", FsRegistry.GetSetting("configure", "recTop", ""));
            Assert.Equal("640", FsRegistry.GetSetting("configure", "recWidth", ""));
            Assert.Equal("360", FsRegistry.GetSetting("configure", "recHeight", ""));

            // Not full screen: the frame's area goes to the engine and the frame locks while recording.
            Answering(DialogResult.Yes, delegate { Call(bar, "StartWinRecord"); });
            Assert.True(Global.IsRecording);
            Assert.Equal(100, Global.RecRgnLeft);
            Assert.Equal(640, Global.RecRgnWidth);
            Assert.True(Get<bool>(frmRecRgn.Current, "m_bRecMode"));
            Call(bar, "StopWinRecord");
            Assert.False(Get<bool>(frmRecRgn.Current, "m_bRecMode"));
        }
        finally
        {
            if (frmRecRgn.Current != null)
            {
                frmRecRgn.Current.Close();
            }
            Global.RecAreaMode = RecMode.RECTANGLE;
            CloseBar(bar);
        }
    }

    [Fact]
    public void RegionFrameFollowsAResolutionChangeWhenActivated()
    {
        frmRecRgn frame = new frmRecRgn();
        frame.Show();
        Pump();
        try
        {
            Call(frame, "OnActivated", EventArgs.Empty);
            Global.ApplyRes(Global.hRecMonitor, 1024, 768);
            Call(frame, "OnActivated", EventArgs.Empty);
            Assert.Equal(1024 + 3, frame.Width);
        }
        finally
        {
            Global.ApplyRes(Global.hRecMonitor, 1280, 1024);
            frame.Close();
        }
    }

    [Fact]
    public void ExpiredLicenceRefusesExportsAndAsksBeforeRecording_RecordingsAfterExpiryAreTagged()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            Trial(true);
            List<string> seen = Answering(DialogResult.OK, delegate { Call(bar, "mnuMP4_Click", null, EventArgs.Empty); });
            Assert.Single(seen);
            Assert.Contains(Lang.GetResource("frmRegMp4", "msgExpired", ""), seen[0]);
            seen = Answering(DialogResult.OK, delegate { Call(bar, "mnuWMV_Click", null, EventArgs.Empty); });
            Assert.Contains(Lang.GetResource("frmWMV", "msgExpired", ""), seen.Single());
            seen = Answering(DialogResult.OK, delegate { Call(bar, "mnuYtUpload_Click", null, EventArgs.Empty); });
            Assert.Contains(Lang.GetResource("frmYtUpload", "msgExpired", ""), seen.Single());

            seen = Answering(DialogResult.Cancel, delegate { Call(bar, "StartWinRecord"); });
            Assert.Equal("frmTrialMsg", seen.Single().Split(':')[0]);
            Assert.False(Global.IsRecording);

            // With the trial prompt switched off the recording goes ahead, tagged as made after expiry.
            Setting("chkTrialPromote", "0");
            Global.IsExpired = true;
            Call(bar, "StartWinRecord");
            Pump(1100);
            Call(bar, "StopWinRecord");
            Assert.Equal(1, FsApi.GetFreeTag(ecm));
        }
        finally
        {
            Trial(false);
            Setting("chkTrialPromote", "1");
            Global.IsExpired = false;
            CloseBar(bar);
        }
    }

    [Fact]
    public void DecliningTheYouTubeLengthWarningKeepsTheWorkingFolder()
    {
        Trial(false);
        string ecm;
        frmMainBar bar = OpenBar(out ecm);
        try
        {
            Call(bar, "StartWinRecord");
            Call(bar, "StopWinRecord");
            // A 16-minute project: the container's duration field (stubs/native/common.h).
            byte[] b = File.ReadAllBytes(ecm);
            BitConverter.GetBytes(960000).CopyTo(b, 8);
            File.WriteAllBytes(ecm, b);
            Setting("alertYtLimit", "1");

            List<string> seen = Answering(DialogResult.No, delegate { Call(bar, "mnuYtUpload_Click", null, EventArgs.Empty); });
            Assert.Equal("frmMsgBox", seen.Single().Split(':')[0]);
            Assert.Contains("Continue upload", seen.Single());
            Assert.True(File.Exists(Path.Combine(Global.ProjectFolder, "project.fsp")));
        }
        finally
        {
            CloseBar(bar);
        }
    }

    [Fact]
    public void ProjectPathsOnTheWebOrAnUnknownDriveAreRefused()
    {
        List<string> seen = Answering(DialogResult.OK, delegate { Assert.True(Global.IsOnOneDriveOrNetWork("http://host/lesson.ecm")); });
        Assert.Single(seen);
        Assert.False(Global.IsOnOneDriveOrNetWork(Path.Combine(Path.GetTempPath(), "lesson.ecm")));

        FsRegistry.SaveSetting("configure", "CheckDriveType_SuggestMove", "1");
        seen = Answering(DialogResult.No, delegate { Assert.False(Global.CheckDriveType_DalvadexSpecialForMacVer("Q:\\lesson.ecm")); });
        Assert.Equal("frmMsgBox", seen.Single().Split(':')[0]);
        Assert.True(Global.CheckDriveType_DalvadexSpecialForMacVer(Path.Combine(Path.GetTempPath(), "lesson.ecm")));
    }
}
