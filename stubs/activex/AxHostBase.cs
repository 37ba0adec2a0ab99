// Stand-in: the ActiveX host, System.Windows.Forms.AxHost, whose window Mono cannot make. The wrappers
// AxocxPlayer, Axscip2 and AxEditor derive from it through an AxHost class in their own namespace
// (ax/*.cs). It hosts the managed control that the CLSID names (a class of this assembly carrying that
// Guid) and connects the wrapper's event sink to it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ActiveXHost
{
    public class AxHostBase : Control, ISupportInitialize
    {
        private Guid m_clsid;
        private object m_ocx;

        public AxHostBase(string clsid)
        {
            m_clsid = new Guid(clsid);
        }

        public System.Windows.Forms.AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            CreateOcx();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            CreateOcx();
            base.OnHandleCreated(e);
        }

        private void CreateOcx()
        {
            if (m_ocx != null)
            {
                return;
            }
            m_ocx = Activator.CreateInstance(typeof(AxHostBase).Assembly.GetTypes().First(t => t.GUID == m_clsid));
            AttachInterfaces();
            CreateSink();
        }

        public object GetOcx()
        {
            return m_ocx;
        }

        protected virtual void AttachInterfaces()
        {
        }

        protected virtual void CreateSink()
        {
        }

        protected virtual void DetachSink()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_ocx != null)
            {
                DetachSink();
                ((IDisposable)m_ocx).Dispose();
                m_ocx = null;
            }
            base.Dispose(disposing);
        }

        [AttributeUsage(AttributeTargets.Class, Inherited = false)]
        public sealed class ClsidAttribute : Attribute
        {
            private string m_strValue;

            public ClsidAttribute(string clsid)
            {
                m_strValue = clsid;
            }

            public string Value
            {
                get { return m_strValue; }
            }
        }

        public enum ActiveXInvokeKind
        {
            MethodInvoke,
            PropertyGet,
            PropertySet
        }

        public class InvalidActiveXStateException : Exception
        {
            public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
                : base("The ActiveX control is not created: " + kind + " " + name)
            {
            }
        }

        /// <summary>
        /// Connects the sink to the hosted control's events; the control calls the sink's
        /// event interface methods.
        /// </summary>
        public class ConnectionPointCookie
        {
            private StandIn m_source;
            private object m_sink;

            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                m_source = (StandIn)source;
                m_sink = sink;
                m_source.Advise(sink);
            }

            public void Disconnect()
            {
                m_source.Unadvise(m_sink);
            }
        }
    }

    /// <summary>
    /// Base of the hosted controls: keeps the connected sinks and raises their events on the UI
    /// thread (the thread that made the control), through a timer, after the call that caused them.
    /// </summary>
    public class StandIn : IDisposable
    {
        private List<object> m_sinks = new List<object>();
        private Queue<Action> m_events = new Queue<Action>();
        private Timer m_tmrEvents = new Timer();

        public StandIn()
        {
            m_tmrEvents.Interval = 15;
            m_tmrEvents.Tick += tmrEvents_Tick;
            m_tmrEvents.Enabled = true;
        }

        internal void Advise(object sink)
        {
            m_sinks.Add(sink);
        }

        internal void Unadvise(object sink)
        {
            m_sinks.Remove(sink);
        }

        /// <summary>
        /// May be called from any thread.
        /// </summary>
        protected void Raise<T>(Action<T> fire)
        {
            lock (m_events)
            {
                m_events.Enqueue(() =>
                {
                    foreach (T sink in m_sinks.OfType<T>().ToList())
                    {
                        fire(sink);
                    }
                });
            }
        }

        private void tmrEvents_Tick(object sender, EventArgs e)
        {
            OnTick();
            while (true)
            {
                Action fire;
                lock (m_events)
                {
                    if (m_events.Count == 0)
                    {
                        return;
                    }
                    fire = m_events.Dequeue();
                }
                fire();
            }
        }

        protected virtual void OnTick()
        {
        }

        public virtual void Dispose()
        {
            m_tmrEvents.Dispose();
            m_sinks.Clear();
        }
    }
}
