// Stand-in: Office's command bars (Microsoft.Office.Core as declared in 008_Extensibility) for PowerPoint
// before 2007, the add-in's COMAddIn object and the ribbon's IRibbonControl and IRibbonUI. Controls are found
// by caption or one-based index; a name that is not there throws, as Office does. Click raises the button's
// Click event.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace PowerPointStandIn
{
    public class Bars : CommandBars
    {
        public Bar Standard = new Bar();
        public Bar MenuBar = new Bar();
        public CommandBar ActiveMenuBar { get { return MenuBar; } }
        public CommandBar this[object Index] { get { if ((string)Index == "Standard") return Standard; throw new ArgumentException((string)Index); } }
        public IEnumerator GetEnumerator() { yield return Standard; yield return MenuBar; }
    }

    public class Bar : CommandBar, CommandBarControls
    {
        public List<Ctl> Items = new List<Ctl>();
        public bool Visible { get; set; }
        public CommandBarControls Controls { get { return this; } }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            Ctl ctl = new Ctl(this);
            ctl.Caption = Parameter as string;
            Items.Add(ctl);
            return ctl;
        }

        public CommandBarControl this[object Index]
        {
            get
            {
                if (Index is int)
                    return Items[(int)Index - 1];
                return Items.Find(c => c.Caption == (string)Index) ?? throw new ArgumentException((string)Index);
            }
        }

        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            return Items.Find(c => c.Tag == (string)Tag);
        }

        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class Ctl : CommandBarButton, CommandBarPopup
    {
        private Bar m_parent;
        public Bar SubBar = new Bar();
        public Ctl(Bar parent) { m_parent = parent; Visible = true; Enabled = true; }
        public string Caption { get; set; }
        public string Tag { get; set; }
        public string OnAction { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public MsoButtonStyle Style { get; set; }
        public CommandBar CommandBar { get { return SubBar; } }
        public event _CommandBarButtonEvents_ClickEventHandler Click;
        public void PasteFace() { }
        public void Delete(object Temporary) { m_parent.Items.Remove(this); }

        public void DoClick()
        {
            bool bCancel = false;
            if (Click != null) Click(this, ref bCancel);
        }
    }

    public class AddInInst : COMAddIn
    {
        public string ProgId { get { return "SydeToPPT.Connect"; } }
    }

    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id) { Id = id; }
        public string Id { get; private set; }
    }

    public class RibbonUI : IRibbonUI
    {
        public event Action<string> Invalidated;
        public void Invalidate() { if (Invalidated != null) Invalidated(null); }
        public void InvalidateControl(string ControlID) { if (Invalidated != null) Invalidated(ControlID); }
    }
}
