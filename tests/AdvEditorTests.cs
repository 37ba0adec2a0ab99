using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AdvEditor;
using AxPLAYERLib;
using SydeTo;
using Xunit;

/// <summary>
/// fsAdvEditor.exe through its own Main and its form's handlers, on a project recorded by DalvoTro's code.
/// </summary>
public class AdvEditorTests
{
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    private static string s_recorded;

    private static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, Any).GetValue(o);
    }

    private static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, Any).Invoke(o, args);
    }

    private static void Click(frmAdvEditor ed, string handler)
    {
        Call(ed, handler, ed, EventArgs.Empty);
    }

    private static AxocxPlayer Player(frmAdvEditor ed)
    {
        return Get<AxocxPlayer>(ed, "fsPlayer");
    }

    private static CWaveTrack Track(frmAdvEditor ed, int n)
    {
        return Get<CWaveTrack[]>(ed, "m_WaveTrack")[n];
    }

    private static CSlideList Slides(frmAdvEditor ed)
    {
        return Get<CSlideList>(ed, "m_SlideList");
    }

    private static void Pump(int ms)
    {
        Stopwatch sw = Stopwatch.StartNew();
        do
        {
            Application.DoEvents();
            Thread.Sleep(10);
        } while (sw.ElapsedMilliseconds < ms);
    }

    /// <summary>
    /// Lets the player finish the seek the editor started.
    /// </summary>
    private static void Settle(frmAdvEditor ed)
    {
        do
        {
            Pump(50);
        } while (Get<bool>(ed, "m_bSeeking"));
    }

    private static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "adv_test_" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    private static void OnUiThread(Action action)
    {
        Exception error = null;
        Thread t = new Thread(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                error = e is TargetInvocationException ? e.InnerException : e;
            }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        Assert.True(t.Join(180000), "UI thread timed out");
        if (error != null)
        {
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    /// <summary>
    /// A copy of a project with two slides of about 1.6 s, recorded once the way DalvoTro's
    /// StartWinRecord/StopWinRecord do; the second slide holds a note, a zoom and a quiz as the
    /// fseditor writes them.
    /// </summary>
    private static string Recorded()
    {
        if (s_recorded == null)
        {
            OnUiThread(() =>
            {
                string file = Path.Combine(NewFolder(), "lesson.ecm");
                Global.Caller = "";
                Global.ProjectFolder = "";
                Global.SydeToInit();
                Assert.True(Project.OpenProject(file));
                for (int i = 0; i < 2; i++)
                {
                    Assert.True(Global.InitEncoder());
                    int nFrame = 0;
                    Assert.True(Global.StartEncoder(ref nFrame));
                    Global.TopicSN++;
                    Global.Fsp.AddIndex("index " + Global.TopicSN, nFrame.ToString(), DateTime.Now.ToString(), "", "", "", false);
                    Thread.Sleep(1600);
                    Assert.True(Global.StopEncoder());
                    Global.Fsp.Duration = FsApi.GetLength(file);
                    int w = 0, h = 0;
                    FsApi.GetFileHeaderDim(file, ref w, ref h);
                    Global.Fsp.MaxScreenSize = w + "x" + h;
                    Global.FspSaveInSingleProj();
                }
                int pos = Global.Fsp.IndexList[1].Pos;
                XmlDocumentFragment frag = Global.Fsp.XmlDoc.CreateDocumentFragment();
                frag.InnerXml = "<note><item start=\"" + (pos + 100) + "\" end=\"" + (pos + 900) + "\"><text>n</text></item></note>" +
                    "<quiz><item time=\"" + (pos + 500) + "\" type=\"0\" answer=\"1\" /></quiz>";
                Global.Fsp.XmlDoc.SelectSingleNode("sydeto/project").AppendChild(frag);
                ZoomPosInfo zoom = new ZoomPosInfo();
                zoom.nTime = pos + 300;
                Global.Fsp.ZoomList.Add(zoom);
                Global.FspSaveInSingleProj();
                Global.FsDeleteFolder(Global.ProjectFolder);
                s_recorded = file;
            });
        }
        string copy = Path.Combine(NewFolder(), "lesson.ecm");
        File.Copy(s_recorded, copy);
        return copy;
    }

    /// <summary>
    /// Runs fsAdvEditor's Main. Once the editor shows its first slide, steps runs on the editor's
    /// thread and the editor is closed. Message boxes and dialogs are passed to answer first; what is
    /// left gets No. Returns the texts of the messages shown.
    /// </summary>
    private static List<string> Run(string[] args, Action<frmAdvEditor> steps, Func<Form, bool> answer = null)
    {
        List<string> shown = new List<string>();
        // The installed strings (another test may have loaded its own).
        BasicUtility.Lang.Init(Path.Combine(Path.GetDirectoryName(typeof(BasicUtility.Lang).Assembly.Location), "res.xml"));
        OnUiThread(() =>
        {
            Exception failure = null;
            bool started = false;
            HashSet<Form> answered = new HashSet<Form>();
            System.Windows.Forms.Timer tmrAnswer = new System.Windows.Forms.Timer();
            tmrAnswer.Interval = 100;
            tmrAnswer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (answered.Contains(f) || (answer != null && answer(f)))
                    {
                        continue;
                    }
                    if (f.GetType().Name == "MessageBoxForm" || f is frmMsgBox)
                    {
                        FieldInfo fi = f.GetType().GetField("msgbox_text", Any);
                        shown.Add(fi != null ? (string)fi.GetValue(f) : string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text)));
                        answered.Add(f);
                        f.DialogResult = DialogResult.No;
                    }
                }
            };
            System.Windows.Forms.Timer tmrSteps = new System.Windows.Forms.Timer();
            tmrSteps.Interval = 200;
            tmrSteps.Tick += delegate
            {
                frmAdvEditor ed = Application.OpenForms.OfType<frmAdvEditor>().FirstOrDefault();
                if (started || ed == null || !ed.Enabled || Track(ed, 0) == null || Track(ed, 0).Count == 0 || Get<bool>(ed, "m_bSeeking"))
                {
                    return;
                }
                started = true;
                try
                {
                    steps(ed);
                }
                catch (Exception e)
                {
                    failure = e is TargetInvocationException ? e.InnerException : e;
                }
                if (!ed.IsDisposed)
                {
                    ed.Close();
                }
            };
            ThreadExceptionEventHandler onError = (s, e) => failure = failure ?? e.Exception;
            Application.ThreadException += onError;
            tmrAnswer.Start();
            tmrSteps.Start();
            try
            {
                typeof(frmAdvEditor).Assembly.GetType("AdvEditor.Program").GetMethod("Main", Any).Invoke(null, new object[] { args });
            }
            finally
            {
                Application.ThreadException -= onError;
                tmrAnswer.Dispose();
                tmrSteps.Dispose();
            }
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        });
        return shown;
    }

    private static Func<Form, bool> OpenFile(string path)
    {
        return f =>
        {
            if (f.GetType().Name != "DialogForm")
            {
                return false;
            }
            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            return true;
        };
    }

    private static Func<Form, bool> Reply(string text, DialogResult result)
    {
        return f =>
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", Any);
            if (fi == null || !((string)fi.GetValue(f)).Contains(text))
            {
                return false;
            }
            f.DialogResult = result;
            return true;
        };
    }

    private static void SelectTrack(frmAdvEditor ed, int n)
    {
        Call(ed, "panelTrackHeader_Click", Get<Panel>(ed, "panelTrackHeader" + (n + 1)), EventArgs.Empty);
    }

    /// <summary>
    /// Splits slide 1's Track1 segment at nAt ms and cuts the part after it: slide 1 then ends there.
    /// </summary>
    private static void SplitAndCut(frmAdvEditor ed, int nAt)
    {
        Call(ed, "SeekOnMouseUp", nAt);
        Settle(ed);
        SelectTrack(ed, 0);
        Click(ed, "mnuSplit_Click");
        Assert.Equal(new[] { 0, nAt }, Track(ed, 0).m_Item.Where(x => x.m_nSlideIndex == 0).Select(x => x.pos).ToArray());
        Assert.True(Track(ed, 0).m_Item[1].Selected);
        Click(ed, "mnuRemove_Click");
        Settle(ed);
        Assert.Equal(nAt, Slides(ed).GetLen(0));
        Assert.Equal(nAt, Slides(ed).GetPos(1));
    }

    [Fact]
    public void OpensFromCommandLineAndKeepsTheEditorHeartbeat()
    {
        string ecm = Recorded();
        string folder = null;
        Run(new[] { ecm }, ed =>
        {
            folder = Global.ProjectFolder;
            Assert.Equal(2, Get<CGrid>(ed, "m_List").Rows());
            Assert.Equal(1, Track(ed, 0).Count);
            Assert.Equal(Slides(ed).GetLen(0) / 64, Track(ed, 0).m_Item[0].m_Samples.Length);
            Pump(2300);
            Assert.True(Global.IsEditorTouching());
        });
        Assert.False(Directory.Exists(folder));
        Assert.False(Global.IsEditorTouching());

        // An editor started in another process, seen by a process that had read a setting it lacks before.
        string before = FsRegistry.GetSetting("configure", "touchTime", "");
        FsRegistry.GetSetting("configure", "noSuchSetting", "");
        string seen;
        using (Process other = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Global.AppPath, "fsAdvEditor.exe") + "\" \"" + Recorded() + "\"") { UseShellExecute = false }))
        {
            Thread.Sleep(10000);
            seen = FsRegistry.GetSetting("configure", "touchTime", "");
            other.Kill();
        }
        FsRegistry.SaveSetting("configure", "touchTime", before);
        Assert.NotEqual(before, seen);
    }

    [Fact]
    public void OpensThroughTheProjectChooser()
    {
        string ecm = Recorded();
        bool clicked = false;
        Func<Form, bool> pick = OpenFile(ecm);
        Run(new string[0], ed =>
        {
            Assert.Equal(ecm, Global.SingleProjectFile);
            Assert.Equal(2, Get<CGrid>(ed, "m_List").Rows());
        }, f =>
        {
            if (f is frmNewProject && !clicked)
            {
                clicked = true;
                f.BeginInvoke((Action)(() => Call(f, "imgOpenBtn_MouseUp", f, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0))));
                return true;
            }
            return pick(f);
        });
        Assert.True(clicked);
    }

    [Fact]
    public void RefusesADriveItCannotEditAndAFileThatFailsVerification()
    {
        // A network path (\\tmp\... is /tmp/... here) is a drive the editor cannot edit.
        string unc = @"\\" + Recorded().TrimStart('/').Replace('/', '\\');
        List<string> shown = Run(new[] { unc }, ed => Assert.True(false, "editor opened"));
        Assert.Contains(shown, m => m.Contains(Lang.GetResource("frmMainBar", "msgDriveType", "")));

        string bad = Path.Combine(NewFolder(), "bad.ecm");
        File.WriteAllText(bad, "not a project");
        shown = Run(new[] { bad }, ed => Assert.True(false, "editor opened"));
        Assert.Equal(Lang.GetResource("frmCommon", "msgVerifyProjectErr", ""), shown.Last());
    }

    [Fact]
    public void PlaysSeeksSplitsCutsAndUndoes()
    {
        Run(new[] { Recorded() }, ed =>
        {
            AxocxPlayer player = Player(ed);
            int nLen0 = Slides(ed).GetLen(0);
            Click(ed, "cmdPlay_Click");
            Assert.Equal(1, player.PlayState);
            Pump(300);
            Click(ed, "cmdPlay_Click");
            Assert.Equal(2, player.PlayState);
            Assert.InRange(player.GetPos(), 250, nLen0);
            Click(ed, "cmdStop_Click");
            Settle(ed);
            Assert.Equal(0, player.PlayState);
            Assert.Equal(0, player.GetPos());

            // The timeline: half of the slide, snapped down to 64 ms.
            Get<FsAdvProgCtrl>(ed, "ProgCtrl").value = 0.5f;
            Click(ed, "fsAdvProgCtrl_ValueChange");
            Settle(ed);
            Assert.Equal(nLen0 / 2 - nLen0 / 2 % 64, player.GetPos());

            SplitAndCut(ed, 768);
            // Every Track1 segment of a slide cannot go.
            SelectTrack(ed, 0);
            Click(ed, "mnuRemove_Click");
            Assert.Single(Track(ed, 0).m_Item);

            // The set-position dialog seeks in the edited slide 2: 320 ms after its new start.
            Click(ed, "cmdNext_Click");
            Settle(ed);
            Assert.Equal(768, player.GetPos());
            Click(ed, "lPlayInfo_Click");
            frmSetPos setPos = Get<frmSetPos>(ed, "m_frmSetPos");
            setPos.Timespan = 320;
            Call(setPos, "cmdSet_Click", setPos, EventArgs.Empty);
            Settle(ed);
            Assert.Equal(768 + 320, player.GetPos());

            // Undo gives back the cut and then the split (Ctrl+Z too), redo splits again.
            Click(ed, "cmdPrev_Click");
            Settle(ed);
            Click(ed, "ToolbarUndo_Click");
            Settle(ed);
            Assert.Equal(nLen0, Slides(ed).GetPos(1));
            Assert.Equal(2, Track(ed, 0).m_Item.Count(x => x.m_nSlideIndex == 0));
            Call(ed, "frmAdvEditor_KeyDown", ed, new KeyEventArgs(Keys.Control | Keys.Z));
            Settle(ed);
            Assert.Equal(1, Track(ed, 0).m_Item.Count(x => x.m_nSlideIndex == 0));
            Assert.False(Get<CHistory>(ed, "m_History").CanUndo());
            Click(ed, "ToolbarRedo_Click");
            Settle(ed);
            Assert.Equal(new[] { 0, 768 }, Track(ed, 0).m_Item.Where(x => x.m_nSlideIndex == 0).Select(x => x.pos).ToArray());
        });
    }

    [Fact]
    public void ImportsAudioThenZoomsDragsSetsVolumeAndDeletes()
    {
        string mp3 = Path.Combine(NewFolder(), "voice.mp3");
        Process.Start(new ProcessStartInfo("ffmpeg", "-v quiet -f lavfi -i sine=duration=120 -ac 1 \"" + mp3 + "\"") { UseShellExecute = false }).WaitForExit();
        Assert.True(File.Exists(mp3));
        Func<Form, bool> pick = OpenFile(mp3);
        Run(new[] { Recorded() }, ed =>
        {
            int nLen0 = Slides(ed).GetLen(0);
            Click(ed, "cmdImportAudio_Click");
            Settle(ed);
            FsWaveSegment seg = Track(ed, 1).m_Item.Single();
            Assert.EndsWith("voice.mp3.fsa", seg.m_strSrcFile);
            Assert.InRange(seg.Duration, 119000, 121000);
            Assert.Equal(seg.posEnd, Slides(ed).GetEnd(0));
            Assert.True(seg.Selected);

            // 120 s is wider than the track panel: zoom out halves it, zoom in gives it back.
            Click(ed, "cmdZoomOut_Click");
            Assert.Equal(2, Get<List<int>>(ed, "m_listSlideZoomOutRations")[0]);
            Click(ed, "cmdZoomIn_Click");
            Assert.Equal(1, Get<List<int>>(ed, "m_listSlideZoomOutRations")[0]);

            // Dragged 10 px right: 640 ms later; undone.
            Call(ed, "waveSeg_OnCanvasMouseDown", seg, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Call(ed, "waveSeg_OnCanvasMouseMove", seg, new MouseEventArgs(MouseButtons.Left, 0, 15, 5, 0));
            Call(ed, "waveSeg_OnCanvasMouseUp", seg, new MouseEventArgs(MouseButtons.Left, 1, 15, 5, 0));
            Settle(ed);
            Assert.Equal(640, seg.pos);
            Click(ed, "ToolbarUndo_Click");
            Settle(ed);
            Assert.Equal(0, Track(ed, 1).m_Item.Single().pos);

            seg = Track(ed, 1).m_Item.Single();
            SelectTrack(ed, 1);
            Click(ed, "cmdVolUp_Click");
            Settle(ed);
            Assert.Equal(125, seg.m_nVolPercent);
            Click(ed, "cmdVolDown_Click");
            Settle(ed);
            Assert.Equal(100, seg.m_nVolPercent);
            Click(ed, "mnuSetVol_Click");
            Settle(ed);
            Assert.Equal(60, seg.m_nVolPercent);

            Click(ed, "mnuRemove_Click");
            Settle(ed);
            Assert.Empty(Track(ed, 1).m_Item);
            Assert.Equal(nLen0, Slides(ed).GetLen(0));
        }, f =>
        {
            if (f is frmSetVol)
            {
                Call(Get<object>(f, "VolUpDown"), "SetVolume", 60);
                Call(f, "cmdSet_Click", f, EventArgs.Empty);
                return true;
            }
            return pick(f);
        });
    }

    [Fact]
    public void RecordsNarrationOntoTrack2()
    {
        int clicks = 0;
        Stopwatch sw = new Stopwatch();
        Run(new[] { Recorded() }, ed =>
        {
            Click(ed, "cmdRecAudio_Click");
            Settle(ed);
            FsWaveSegment seg = Track(ed, 1).m_Item.Single();
            Assert.EndsWith("Rec(0).fsa", seg.m_strSrcFile);
            Assert.Equal(0, seg.pos);
            Assert.InRange(seg.Duration, 900, 1500);
        }, f =>
        {
            frmRecAudio rec = f as frmRecAudio;
            if (rec == null)
            {
                return false;
            }
            // Rec, then Stop a second later.
            if (clicks == 0 || (clicks == 1 && sw.ElapsedMilliseconds > 1000))
            {
                clicks++;
                sw.Restart();
                rec.BeginInvoke((Action)Get<Button>(rec, "cmdRec").PerformClick);
            }
            return true;
        });
        Assert.Equal(2, clicks);
    }

    [Fact]
    public void SavesTheEditIntoTheProjectAndAsksAtClose()
    {
        string ecm = Recorded();
        FsApi.SetFreeTag(ecm);
        bool cancelled = false;
        int nPos1 = 0, nDuration = 0;
        Run(new[] { ecm }, ed =>
        {
            nPos1 = Slides(ed).GetPos(1);
            nDuration = Slides(ed).Duration;
            SplitAndCut(ed, 1024);

            // Cancel at the close question keeps the editor, and its next save reloads the slide.
            ed.Close();
            Assert.True(cancelled);
            Assert.False(ed.IsDisposed);
            Click(ed, "ToolbarSave_Click");
            Settle(ed);
            Assert.False(Get<CHistory>(ed, "m_History").CanUndo());
            Assert.Single(Track(ed, 0).m_Item);
            Assert.Equal(nDuration - nPos1 + 1024, FsApi.GetLength(ecm));

            // Yes at the close question saves the next edit.
            SplitAndCut(ed, 512);
        }, f =>
        {
            string msgIsSave = Lang.GetResource("frmAdvEditor", "msgIsSave", "");
            if (!cancelled && Reply(msgIsSave, DialogResult.Cancel)(f))
            {
                cancelled = true;
                return true;
            }
            return cancelled && Reply(msgIsSave, DialogResult.Yes)(f);
        });

        // Slide 2 now starts at 512: its note, zoom and quiz moved with it, the free tag stays.
        int nDiff = nPos1 - 512;
        Assert.Equal(nDuration - nDiff, FsApi.GetLength(ecm));
        Assert.Equal(1, FsApi.GetFreeTag(ecm));
        string dir = NewFolder();
        string fsp = Path.Combine(dir, "project.fsp");
        FsApi.GetExtendDataFromProject(ecm, fsp, Path.Combine(dir, "c.gif"), Path.Combine(dir, "p.gif"), Path.Combine(dir, "i.txt"), Path.Combine(dir, "b.fsa"), Path.Combine(dir, "images"));
        ProjectFsp saved = new ProjectFsp();
        Assert.True(saved.Load(fsp, false, "project/"));
        Assert.Equal(nDuration - nDiff, saved.Duration);
        Assert.Equal(512, saved.IndexList[1].Pos);
        XmlElement note = (XmlElement)saved.XmlDoc.SelectSingleNode("sydeto/project/note/item");
        Assert.Equal(new[] { 612, 1412 }, new[] { note.GetAttribute("start"), note.GetAttribute("end") }.Select(int.Parse).ToArray());
        Assert.Equal(812, saved.ZoomList.Single().nTime);
        Assert.Equal("1012", ((XmlElement)saved.XmlDoc.SelectSingleNode("sydeto/project/quiz/item")).GetAttribute("time"));
    }
}
