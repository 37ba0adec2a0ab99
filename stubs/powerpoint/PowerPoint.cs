// Stand-in: PowerPoint's object model (Microsoft.Office.Interop.PowerPoint as declared in 008_Extensibility),
// the part the add-in reaches. A presentation is a text file holding one slide title per line. A slide show
// is a window showing the current slide's title: Run starts it and raises SlideShowBegin and SlideShowNextSlide,
// GotoSlide and Next raise SlideShowNextSlide, Exit raises SlideShowEnd and closes it. "Use timings" advances
// the show by itself every AdvanceTime seconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using PowerPointApplication = Microsoft.Office.Interop.PowerPoint.Application;
using PptFont = Microsoft.Office.Interop.PowerPoint.Font;

namespace PowerPointStandIn
{
    public class PptApplication : PowerPointApplication, DocumentWindow, Selection, SlideRange
    {
        public List<PptPresentation> Opened = new List<PptPresentation>();
        public List<PptShowWindow> Shows = new List<PptShowWindow>();
        public int SelectedSlide = 1;
        public int AdvanceTime = 0;
        public string Version { get; set; }
        public int HWND { get; set; }
        public CommandBars CommandBars { get; } = new Bars();

        public event EApplication_WindowActivateEventHandler WindowActivate;
        public event EApplication_PresentationCloseEventHandler PresentationClose;
        public event EApplication_PresentationOpenEventHandler PresentationOpen;
        public event EApplication_SlideShowBeginEventHandler SlideShowBegin;
        public event EApplication_SlideShowNextSlideEventHandler SlideShowNextSlide;
        public event EApplication_SlideShowEndEventHandler SlideShowEnd;

        public PptApplication(string version = "16.0")
        {
            Version = version;
        }

        public PptPresentation Open(string path)
        {
            PptPresentation pres = new PptPresentation(this, path);
            Opened.Add(pres);
            SelectedSlide = 1;
            if (PresentationOpen != null) PresentationOpen(pres);
            if (WindowActivate != null) WindowActivate(pres, this);
            return pres;
        }

        public void Close(PptPresentation pres)
        {
            if (PresentationClose != null) PresentationClose(pres);
            Opened.Remove(pres);
        }

        public Presentations Presentations { get { return new Items<PptPresentation>(Opened); } }
        public Presentation ActivePresentation { get { return Opened[Opened.Count - 1]; } }
        public DocumentWindow ActiveWindow { get { return this; } }
        public SlideShowWindows SlideShowWindows { get { return new Items<PptShowWindow>(Shows); } }

        // The editing window: one slide selected.
        public Selection Selection { get { return this; } }
        public SlideRange SlideRange { get { return this; } }
        public int SlideIndex { get { return SelectedSlide; } }
        int SlideRange.Count { get { return 1; } }
        public void Activate() { }
        IEnumerator IEnumerable.GetEnumerator() { yield return ActivePresentation.Slides[SelectedSlide]; }

        internal void OnBegin(PptShowWindow wn) { if (SlideShowBegin != null) SlideShowBegin(wn); }
        internal void OnNext(PptShowWindow wn) { if (SlideShowNextSlide != null) SlideShowNextSlide(wn); }
        internal void OnEnd(PptShowWindow wn) { if (SlideShowEnd != null) SlideShowEnd(wn.Pres); }
    }

    public class Items<T> : Presentations, SlideShowWindows, Slides
    {
        private List<T> m_list;
        public Items(List<T> list) { m_list = list; }
        public int Count { get { return m_list.Count; } }
        public SlideShowWindow this[int Index] { get { return (SlideShowWindow)m_list[Index - 1]; } }
        public Slide this[object Index] { get { return (Slide)m_list[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    public class PptPresentation : Presentation, SlideShowSettings, PageSetup
    {
        public PptApplication App;
        public List<PptSlide> SlideList = new List<PptSlide>();
        public PptShowWindow Show;
        public string FullName { get; private set; }
        public MsoTriState Saved { get; set; } = MsoTriState.msoTrue;
        public PpSlideShowType ShowType { get; set; }
        public float SlideWidth { get; set; } = 720;
        public float SlideHeight { get; set; } = 540;
        public dynamic BuiltInDocumentProperties { get; private set; }

        public PptPresentation(PptApplication app, string path)
        {
            App = app;
            FullName = Path.GetFullPath(path);
            foreach (string title in File.ReadAllLines(path))
            {
                SlideList.Add(new PptSlide(title));
            }
            BuiltInDocumentProperties = new DocProps(Path.GetFileNameWithoutExtension(path));
        }

        public Slides Slides { get { return new Items<PptSlide>(SlideList); } }
        public PageSetup PageSetup { get { return this; } }
        public SlideShowSettings SlideShowSettings { get { return this; } }

        public SlideShowWindow Run()
        {
            if (Show == null)
            {
                Show = new PptShowWindow(this);
                App.Shows.Add(Show);
                App.OnBegin(Show);
                Show.GotoSlide(1);
            }
            return Show;
        }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            throw new NotSupportedException("SaveAs");
        }
    }

    public class PptSlide : Slide, Shapes, Shape, TextFrame, TextRange, PptFont, SlideShowTransition, Master
    {
        public PptSlide(string title) { Text = title; }
        public string Text { get; set; }
        public PpEntryEffect EntryEffect { get; set; } = PpEntryEffect.ppEffectNone;
        public float Duration { get; set; }
        public Shapes Shapes { get { return this; } }
        public SlideShowTransition SlideShowTransition { get { return this; } }
        public Master Master { get { return this; } }
        public float Height { get { return 540; } }
        // One shape: the title placeholder.
        public int Count { get { return 1; } }
        public MsoTriState HasTitle { get { return MsoTriState.msoTrue; } }
        public Shape Title { get { return this; } }
        public Shape this[object Index] { get { return this; } }
        public IEnumerator GetEnumerator() { yield return this; }
        public MsoTriState HasTextFrame { get { return MsoTriState.msoTrue; } }
        public TextFrame TextFrame { get { return this; } }
        public MsoTriState HasText { get { return Text != "" ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public TextRange TextRange { get { return this; } }
        public float BoundTop { get { return 30; } }
        public PptFont Font { get { return this; } }
        public float Size { get; set; } = 44;
    }

    public class PptShowWindow : Form, SlideShowWindow, SlideShowView, ColorFormat
    {
        public PptPresentation Pres;
        private int m_nPos;
        private bool m_bDone;
        private Label lTitle = new Label();
        private System.Windows.Forms.Timer tmrAdvance = new System.Windows.Forms.Timer();

        public PptShowWindow(PptPresentation pres)
        {
            Pres = pres;
            Text = "Slide Show - " + Path.GetFileName(pres.FullName);
            BackColor = Color.Black;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(200, 150, 640, 480);
            KeyPreview = true;
            lTitle.Dock = DockStyle.Fill;
            lTitle.ForeColor = Color.White;
            lTitle.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 28);
            lTitle.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lTitle);
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Exit(); else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Space || e.KeyCode == Keys.PageDown) Next(); };
            lTitle.Click += (s, e) => Next();
            tmrAdvance.Tick += (s, e) => Next();
            UseTimings(pres.App.AdvanceTime);
            Show();
            HWND = (int)Handle;
        }

        public int HWND { get; private set; }
        public SlideShowView View { get { return this; } }
        public Presentation Presentation { get { return Pres; } }
        public new float Left { get { return base.Left * 0.75f; } set { base.Left = (int)(value / 0.75f); } }
        public new float Top { get { return base.Top * 0.75f; } set { base.Top = (int)(value / 0.75f); } }
        public new void Activate() { base.Activate(); }

        public int CurrentShowPosition { get { return m_nPos; } }
        public Slide Slide { get { return Pres.SlideList[m_nPos - 1]; } }
        public PpSlideShowPointerType PointerType { get; set; } = PpSlideShowPointerType.ppSlideShowPointerArrow;
        public ColorFormat PointerColor { get { return this; } }
        public int RGB { get; set; }

        // Reading the state of a closed show throws, as a released COM object would.
        public PpSlideShowState State
        {
            get { if (m_bDone) throw new System.Runtime.InteropServices.COMException("The show has ended."); return PpSlideShowState.ppSlideShowRunning; }
            set { }
        }

        // Advances every nSeconds seconds (0: by hand only).
        public void UseTimings(int nSeconds)
        {
            tmrAdvance.Enabled = false;
            if (nSeconds > 0)
            {
                tmrAdvance.Interval = nSeconds * 1000;
                tmrAdvance.Enabled = true;
            }
        }

        public void GotoSlide(int Index, MsoTriState ResetSlide = MsoTriState.msoFalse)
        {
            m_nPos = Index;
            lTitle.Text = Pres.SlideList[Index - 1].Text;
            Pres.App.OnNext(this);
        }

        public void Next()
        {
            if (m_bDone)
                return;
            if (m_nPos < Pres.SlideList.Count)
                GotoSlide(m_nPos + 1);
            else
                Exit();
        }

        public void Exit()
        {
            if (m_bDone)
                return;
            tmrAdvance.Enabled = false;
            Pres.App.OnEnd(this);
            m_bDone = true;
            Pres.App.Shows.Remove(this);
            Pres.Show = null;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            Exit();
            base.OnFormClosing(e);
        }
    }

    // BuiltInDocumentProperties: reached late-bound, names and "value" in any case, as through IDispatch.
    public class DocProps : System.Dynamic.DynamicObject, DocumentProperties
    {
        private Dictionary<string, DocumentProperty> m_props = new Dictionary<string, DocumentProperty>(StringComparer.OrdinalIgnoreCase);
        public DocProps(string title)
        {
            m_props["Title"] = new DocProp(title);
            m_props["Author"] = new DocProp(Environment.UserName);
            m_props["Comments"] = new DocProp("");
        }
        public DocumentProperty this[object Index] { get { return m_props[(string)Index]; } }
        public IEnumerator GetEnumerator() { return m_props.Values.GetEnumerator(); }
    }

    public class DocProp : System.Dynamic.DynamicObject, DocumentProperty
    {
        public DocProp(object value) { Value = value; }
        public object Value { get; set; }
        public override bool TryGetMember(System.Dynamic.GetMemberBinder binder, out object result)
        {
            result = Value;
            return string.Equals(binder.Name, "Value", StringComparison.OrdinalIgnoreCase);
        }
    }
}
