/*
 * Implements the add and remove operations for the scip2 control's four events by managing
 * connection-point subscriptions. The provider wraps the control object as an
 * IConnectionPointContainer, and on the first add Init looks up the event connection point and
 * creates the sink list. Each add then advises a fresh sink holding one delegate and records it
 * along with its cookie. A remove unadvises the first sink whose delegate for that event equals
 * the given one; if that sink was the only one in the list, it also releases the connection point
 * so a later add starts over. All four event pairs run the same steps and share the one connection
 * point and list under lock(this).
 */
#pragma warning disable 1591

namespace EvtaDor {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    internal sealed partial class _Iscip2Events_EventProvider : _Iscip2Events_Event, IDisposable {
        /// <summary>
        /// Kept for the provider's whole lifetime so Init can run again after the connection point
        /// has been released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sinks in subscription order, covering all four events; null until the first add and
        /// again after the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null before the first add and after release; the add methods treat null as the signal to
        /// call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        private void Init() {
            IConnectionPoint pCP = null;
            // The connection point is looked up by this IID, which has to be the control's event
            // source interface for the advised sinks to receive these four events.
            Guid tmp = new Guid(new byte[] { 0xeb, 0x24, 0xcc, 0xce, 0x7e, 0xe4, 0xa6, 0x41, 0x94, 0x44, 0x42, 0x63, 0x50, 0x7d
                    , 0xee, 0x54 });
            // FindConnectionPoint takes the IID by ref, which is why it is held in a local.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            m_ConnectionPoint = ((IConnectionPoint)(pCP));
            // Each Init pairs a new connection point with a new, empty sink list.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_OnPutFileFinished(_Iscip2Events_OnPutFileFinishedEventHandler value) {
            // Locks the provider instance that the remove methods and Finalize also lock, so the
            // lazy Init and the list update happen as one step.
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _Iscip2Events_SinkHelper tmp;
                int cookie;
                // A new sink per subscription, even when the same delegate is added twice; each
                // copy then needs its own remove.
                tmp = new _Iscip2Events_SinkHelper();
                // Advise hands the sink to the control and returns the cookie that later
                // identifies it to Unadvise; if Advise throws, the sink is never added to the
                // list.
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                // If the control fires before this assignment, the sink's null check turns the
                // call into a no-op.
                tmp.m_OnPutFileFinishedDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        public void remove_OnPutFileFinished(_Iscip2Events_OnPutFileFinishedEventHandler value) {
            lock (this) {
                // Null when nothing is subscribed, in which case the remove does nothing.
                if ((m_aEventSinkHelpers != null)) {
                    int len;
                    int i;
                    _Iscip2Events_SinkHelper tmp;
                    // Count is read once; every match breaks out right after RemoveAt, so the
                    // shifted list is never indexed again.
                    len = m_aEventSinkHelpers.Count;
                    for (i = 0; (i < len); i = (i + 1)) {
                        tmp = ((_Iscip2Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        // Only sinks carrying a delegate for this event can match, and
                        // Delegate.Equals compares target and method, so a separate delegate
                        // instance for the same method on the same object still matches. Only the
                        // first match is removed.
                        if ((((tmp.m_OnPutFileFinishedDelegate != null) && ((tmp.m_OnPutFileFinishedDelegate.Equals(value) == true)) ? 1 : 0) != 0)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // len is the count before removal, so len > 1 means other sinks, for
                            // this or any other event, remain on the connection point. Example:
                            // with two sinks, removing one breaks here; removing the last one
                            // later (len 1) falls through to the release.
                            if ((len > 1)) {
                                break;
                            }
                            // The removed sink was the last one, so the connection point is
                            // released and both fields reset; the next add runs Init again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_OnPutFileFinished, with the delegate stored in the sink's GetFolder
        /// field.
        /// </summary>
        public void add_OnGetFolderFinished(_Iscip2Events_OnGetFolderFinishedEventHandler value) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _Iscip2Events_SinkHelper tmp;
                int cookie;
                tmp = new _Iscip2Events_SinkHelper();
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnGetFolderFinishedDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Same search and release logic as remove_OnPutFileFinished, matching on the GetFolder
        /// field only.
        /// </summary>
        public void remove_OnGetFolderFinished(_Iscip2Events_OnGetFolderFinishedEventHandler value) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int len;
                    int i;
                    _Iscip2Events_SinkHelper tmp;
                    len = m_aEventSinkHelpers.Count;
                    for (i = 0; (i < len); i = (i + 1)) {
                        tmp = ((_Iscip2Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if ((((tmp.m_OnGetFolderFinishedDelegate != null) && ((tmp.m_OnGetFolderFinishedDelegate.Equals(value) == true)) ? 1 : 0) != 0)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            if ((len > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the other adds, storing the delegate in the GetVersion field.
        /// </summary>
        public void add_OnGetVersionFinished(_Iscip2Events_OnGetVersionFinishedEventHandler value) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _Iscip2Events_SinkHelper tmp;
                int cookie;
                tmp = new _Iscip2Events_SinkHelper();
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnGetVersionFinishedDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Matches on the GetVersion field only; releases the connection point when the list held
        /// just this sink.
        /// </summary>
        public void remove_OnGetVersionFinished(_Iscip2Events_OnGetVersionFinishedEventHandler value) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int len;
                    int i;
                    _Iscip2Events_SinkHelper tmp;
                    len = m_aEventSinkHelpers.Count;
                    for (i = 0; (i < len); i = (i + 1)) {
                        tmp = ((_Iscip2Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if ((((tmp.m_OnGetVersionFinishedDelegate != null) && ((tmp.m_OnGetVersionFinishedDelegate.Equals(value) == true)) ? 1 : 0) != 0)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            if ((len > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the other adds, storing the delegate in the PostFinished field.
        /// </summary>
        public void add_OnPostFinished(_Iscip2Events_OnPostFinishedEventHandler value) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _Iscip2Events_SinkHelper tmp;
                int cookie;
                tmp = new _Iscip2Events_SinkHelper();
                m_ConnectionPoint.Advise(tmp, out cookie);
                tmp.m_dwCookie = cookie;
                tmp.m_OnPostFinishedDelegate = value;
                m_aEventSinkHelpers.Add(tmp);
            }
        }

        /// <summary>
        /// Matches on the PostFinished field only; a sink advised for another event is skipped even
        /// if it holds the same delegate.
        /// </summary>
        public void remove_OnPostFinished(_Iscip2Events_OnPostFinishedEventHandler value) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int len;
                    int i;
                    _Iscip2Events_SinkHelper tmp;
                    len = m_aEventSinkHelpers.Count;
                    for (i = 0; (i < len); i = (i + 1)) {
                        tmp = ((_Iscip2Events_SinkHelper)(m_aEventSinkHelpers[i]));
                        if ((((tmp.m_OnPostFinishedDelegate != null) && ((tmp.m_OnPostFinishedDelegate.Equals(value) == true)) ? 1 : 0) != 0)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            if ((len > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The container must implement IConnectionPointContainer or this cast throws
        /// InvalidCastException; no COM call is made until the first add.
        /// </summary>
        public _Iscip2Events_EventProvider(object container) {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }

        public void Dispose() {
            // Finalize is an ordinary private method in the other part of this partial class, not
            // a destructor, so the garbage collector never calls it and cleanup happens only here.
            // A second Dispose finds a null connection point and does nothing.
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
