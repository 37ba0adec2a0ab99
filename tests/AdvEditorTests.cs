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
    }
}
