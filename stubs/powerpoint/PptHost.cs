// Stand-in: PowerPoint as the add-in's host. Loads SydeToPPT.Connect, calls OnConnection and GetCustomUI and
// shows the ribbon's buttons (from the XML GetCustomUI returns), calling the add-in's callbacks by name; before
// 2007 it shows the command bar controls the add-in made. The slide list is the editing window's selection;
// Slide Show, Next and End run the show. In the show window the host also plays Windows' hooks, which the
// Windows stand-in never fires: F8 goes to the add-in's keyboard hook, F12 and the left button to the window
// procedure that SydeTo.Global subclasses PowerPoint's window with, while that hook is installed.
// Closing calls OnDisconnection.
// Usage: PptHost.exe [presentation [version]]. A presentation is a text file, one slide title per line; without
// one, <temp>/PptHost/Demo.pptx is written with three slides. The version defaults to 16.0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace PowerPointStandIn
{
    public class PptHost : Form
    {
        public PptApplication App;
        public object AddIn;
        private RibbonUI m_ribbon = new RibbonUI();
        private Dictionary<Button, XmlElement> m_buttons = new Dictionary<Button, XmlElement>();
        private Dictionary<Button, Ctl> m_bars = new Dictionary<Button, Ctl>();
        private FlowLayoutPanel panelRibbon = new FlowLayoutPanel();
        private ListBox lstSlides = new ListBox();
        private Label lStatus = new Label();
        private string m_strError = "";

        [STAThread]
        static void Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "PptHost", "Demo.pptx");
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, new string[] { "Welcome", "Agenda", "Summary" });
            }
            System.Windows.Forms.Application.Run(new PptHost(path, args.Length > 1 ? args[1] : "16.0"));
        }

        public PptHost(string path, string version)
        {
            Text = "PowerPoint (stand-in) - " + Path.GetFileName(path);
            Size = new System.Drawing.Size(1110, 520);
            panelRibbon.Dock = DockStyle.Top;
            panelRibbon.AutoSize = true;
            lstSlides.Dock = DockStyle.Left;
            lstSlides.Width = 220;
            lStatus.Dock = DockStyle.Bottom;
            lStatus.Height = 40;
            FlowLayoutPanel panelShow = new FlowLayoutPanel();
            panelShow.Dock = DockStyle.Fill;
            AddButton(panelShow, "Slide Show", () => App.ActivePresentation.SlideShowSettings.Run());
            AddButton(panelShow, "Next Slide", () => { if (App.Shows.Count > 0) App.Shows[0].Next(); });
            AddButton(panelShow, "End Show", () => { if (App.Shows.Count > 0) App.Shows[0].Exit(); });
            CheckBox chkTimings = new CheckBox();
            chkTimings.Text = "Use timings (3 s)";
            chkTimings.AutoSize = true;
            chkTimings.CheckedChanged += (s, e) => { App.AdvanceTime = chkTimings.Checked ? 3 : 0; if (App.Shows.Count > 0) App.Shows[0].UseTimings(App.AdvanceTime); };
            panelShow.Controls.Add(chkTimings);
            Controls.AddRange(new Control[] { panelShow, lstSlides, panelRibbon, lStatus });

            App = new PptApplication(version);
            App.HWND = (int)Handle;
            App.SlideShowBegin += App_SlideShowBegin;
            PptPresentation pres = App.Open(path);
            for (int i = 0; i < pres.SlideList.Count; i++)
            {
                lstSlides.Items.Add((i + 1) + ". " + pres.SlideList[i].Text);
            }
            lstSlides.SelectedIndex = 0;
            lstSlides.SelectedIndexChanged += (s, e) => App.SelectedSlide = lstSlides.SelectedIndex + 1;

            Connect(version);
            Timer tmrStatus = new Timer();
            tmrStatus.Interval = 500;
            tmrStatus.Tick += (s, e) => { lStatus.Text = Status(); RefreshBars(); };
            tmrStatus.Enabled = true;
        }

        private void Connect(string version)
        {
            // PowerPoint keeps its quick access toolbar in this file; the add-in adds its record button to it.
            string qat = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Office",
                Convert.ToInt32(version.Split('.')[0]) == 12 ? "PowerPoint.qat" : "PowerPoint.officeUI");
            if (!File.Exists(qat))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(qat));
                File.WriteAllText(qat, "<mso:customUI xmlns:mso=\"http://schemas.microsoft.com/office/2009/07/customui\"><mso:ribbon><mso:qat><mso:sharedControls /></mso:qat></mso:ribbon></mso:customUI>");
            }

            AddIn = Activator.CreateInstance(Type.GetType("SydeToPPT.Connect, SydeToPPT"));
            Array custom = new object[0];
            ((IDTExtensibility2)AddIn).OnConnection(App, ext_ConnectMode.ext_cm_AfterStartup, new AddInInst(), ref custom);
            if (Convert.ToInt32(App.Version.Split('.')[0]) < 12)
            {
                ShowCommandBars();
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(((IRibbonExtensibility)AddIn).GetCustomUI("Microsoft.PowerPoint.Presentation"));
            foreach (XmlElement group in doc.GetElementsByTagName("group"))
            {
                FlowLayoutPanel panel = AddGroup(group.GetAttribute("label"));
                foreach (XmlElement item in group.GetElementsByTagName("button"))
                {
                    RibbonControl ctl = new RibbonControl(item.GetAttribute("id"));
                    Button btn = AddButton(panel, item.GetAttribute("label"), () => Callback(item.GetAttribute("onAction"), ctl));
                    m_buttons[btn] = item;
                    if (item.HasAttribute("getImage"))
                    {
                        Callback(item.GetAttribute("getImage"), ctl);
                    }
                }
            }
            m_ribbon.Invalidated += id => RefreshRibbon();
            Callback(doc.DocumentElement.GetAttribute("onLoad"), m_ribbon);
            RefreshRibbon();
        }

        // getVisible and getEnabled are asked again on each Invalidate.
        private void RefreshRibbon()
        {
            foreach (KeyValuePair<Button, XmlElement> b in m_buttons)
            {
                RibbonControl ctl = new RibbonControl(b.Value.GetAttribute("id"));
                if (b.Value.HasAttribute("getVisible"))
                    b.Key.Visible = (bool)(Callback(b.Value.GetAttribute("getVisible"), ctl) ?? true);
                if (b.Value.HasAttribute("getEnabled"))
                    b.Key.Enabled = (bool)(Callback(b.Value.GetAttribute("getEnabled"), ctl) ?? true);
            }
        }

        private void ShowCommandBars()
        {
            Bars bars = (Bars)App.CommandBars;
            List<Ctl> items = new List<Ctl>(bars.Standard.Items);
            for (int i = 0; i < bars.MenuBar.Items.Count || i < items.Count; i++)
            {
                if (i < bars.MenuBar.Items.Count) items.AddRange(bars.MenuBar.Items[i].SubBar.Items);
                if (i < items.Count) foreach (Ctl sub in items[i].SubBar.Items) if (!items.Contains(sub)) items.Add(sub);
            }
            FlowLayoutPanel panel = AddGroup("Menu");
            foreach (Ctl ctl in items)
            {
                if (ctl.SubBar.Items.Count == 0)
                    m_bars[AddButton(panel, ctl.Caption, () => ClickBar(ctl))] = ctl;
            }
            RefreshBars();
            panel.Parent.Height += panel.GetPreferredSize(new System.Drawing.Size(panel.Width, 0)).Height - panel.Height;
        }

        // As the ribbon's callbacks: a disabled control does nothing, a click that throws is reported.
        private void ClickBar(Ctl ctl)
        {
            try
            {
                if (ctl.Enabled) ctl.DoClick();
            }
            catch (Exception e)
            {
                m_strError = ctl.Caption + ": " + e.GetType().Name + ": " + e.Message;
            }
        }

        // The add-in changes Enabled and Visible at any time; the buttons follow them.
        private void RefreshBars()
        {
            foreach (KeyValuePair<Button, Ctl> b in m_bars)
            {
                b.Key.Visible = b.Value.Visible;
                b.Key.Enabled = b.Value.Enabled;
            }
        }

        private FlowLayoutPanel AddGroup(string label)
        {
            GroupBox box = new GroupBox();
            box.Text = label;
            box.Size = new System.Drawing.Size(350, 125);
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            box.Controls.Add(panel);
            panelRibbon.Controls.Add(box);
            return panel;
        }

        // As PowerPoint, a callback that throws is reported and the host goes on.
        public object Callback(string name, object arg)
        {
            try
            {
                return AddIn.GetType().GetMethod(name).Invoke(AddIn, new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                m_strError = name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
                return null;
            }
        }

        private Button AddButton(Control parent, string text, Action click)
        {
            Button btn = new Button();
            btn.Text = text;
            btn.AutoSize = true;
            btn.Click += (s, e) => click();
            parent.Controls.Add(btn);
            return btn;
        }

        private void App_SlideShowBegin(SlideShowWindow Wn)
        {
            PptShowWindow show = (PptShowWindow)Wn;
            show.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.F8)
                {
                    // The keyboard hook the add-in installed at SlideShowBegin.
                    SydeTo.KeyHook hook = AddIn.GetType().GetField("KeyHookObj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AddIn) as SydeTo.KeyHook;
                    if (hook != null) hook.hookProc(0, (int)Keys.F8, -1);
                }
                else if (e.KeyCode == Keys.F12) HookMessage(show, 32780);
            };
            show.Controls[0].MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) HookMessage(show, 32770); };
            show.Controls[0].MouseUp += (s, e) => { if (e.Button == MouseButtons.Left) HookMessage(show, 32771); };
        }

        private void HookMessage(PptShowWindow show, uint uMsg)
        {
            if (SydeTo.Global.DoHook)
                SydeTo.Global.MyWindowProc((IntPtr)App.HWND, uMsg, IntPtr.Zero, IntPtr.Zero);
        }

        private string Status()
        {
            string s = "Recording: " + (SydeTo.Global.IsRecording ? "yes, " + SydeTo.Global.Fsp.IndexList.Count + " index(es)" : "no");
            if (App.Shows.Count > 0)
                s += " | show at slide " + App.Shows[0].CurrentShowPosition + ", pointer " + App.Shows[0].PointerType + ", colour " + App.Shows[0].RGB.ToString("X6");
            return s + "\n" + m_strError;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            Array custom = new object[0];
            ((IDTExtensibility2)AddIn).OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            base.OnFormClosing(e);
        }
    }
}
