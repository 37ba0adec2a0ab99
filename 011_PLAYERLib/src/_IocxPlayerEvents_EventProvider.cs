/*
 * Bridges .NET event subscriptions to a COM object's connection-point events. The constructor
 * keeps the object as an IConnectionPointContainer, and the first handler added to any of the
 * eight events calls Init to look up one IConnectionPoint for the event interface. Each add
 * advises a fresh sink and records the cookie and handler on it in a shared list. Each remove
 * unadvises the first matching sink; when the list empties, the connection point is released and
 * both fields return to null so a later add starts over with Init. Every add and remove locks on
 * the provider instance.
 */
using System;
using System.Runtime.InteropServices;

namespace PLAYERLib {
    internal sealed partial class _IocxPlayerEvents_EventProvider : _IocxPlayerEvents_Event, System.IDisposable {
        /// <summary>
        /// Set once by the constructor; Init queries it again each time m_ConnectionPoint is null,
        /// so it must stay usable for the provider's whole lifetime.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink per successful add, in add order, shared by all eight events. It is null before
        /// the first add and again after the last sink is removed; the remove_ methods read null as
        /// nothing subscribed and return.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// One connection point serves all eight events, so every handler's advise goes to it. The
        /// add_ methods test this field, not the list, to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Reached only from add_ methods while m_ConnectionPoint is null; the sink list it
        /// replaces is null on every such path. A failure reported by the container surfaces as an
        /// exception, which leaves the add_ call before any sink exists.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            // Identifier of the event interface, built from 16 bytes in the layout Guid's
            // byte-array constructor expects; FindConnectionPoint takes it by ref, hence the
            // local.
            System.Guid IID_Int = new System.Guid(new byte[] { 0xDC, 0xDB, 0xBF, 0xBF, 0xDD, 0xC6, 0xC8, 0x41, 0x99, 0x23, 0x0C, 0x8E, 0x4A, 0xD3, 0x3E, 0x59 });
            m_ConnectionPointContainer.FindConnectionPoint(ref IID_Int, out tempConnectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tempConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call advises a new sink, even for a handler already added. Adding the same delegate
        /// twice gives two sinks and two cookies, and two removes are needed to drop both.
        /// </summary>
        public void add_OnMenuClick(_IocxPlayerEvents_OnMenuClickEventHandler Delegate) {
            lock (this) {
                // First subscription, or the first one after every sink was removed: set up the
                // connection point and a new list.
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                // Advise hands the sink to the COM object and returns the cookie that Unadvise
                // needs later; if it throws, nothing is added to the list.
                m_ConnectionPoint.Advise(EventSink, out Cookie);

                // Cookie and handler live on the sink itself, so a remove can both find the
                // handler and unadvise by cookie from one list entry.
                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnMenuClickDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// Removes at most one sink: the first in list order whose m_OnMenuClickDelegate equals the
        /// argument under Delegate.Equals (same target and method). An unmatched delegate, or a
        /// null list, changes nothing and raises no error.
        /// </summary>
        public void remove_OnMenuClick(_IocxPlayerEvents_OnMenuClickEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    // Count is read before any removal; the break after the first match keeps the
                    // loop from indexing past the list after RemoveAt shifts later items down.
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // The null test keeps sinks without a menu-click handler out of the
                        // comparison.
                        if (EventSink.m_OnMenuClickDelegate != null && EventSink.m_OnMenuClickDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise ends the COM connection for this sink alone; other sinks
                            // keep their cookies and stay connected.
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            // Count still holds the size before RemoveAt, so Count <= 1 means the
                            // list is now empty. Example: with two handlers added, the first
                            // remove sees Count 2 and keeps the point; the second sees Count 1 and
                            // releases it.
                            if (Count <= 1) {
                                // ReleaseComObject drops the runtime wrapper's reference to the
                                // connection point; nulling both fields then makes the next add_
                                // call Init and fetch a fresh one.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same advise steps as add_OnMenuClick, with the handler kept in
        /// m_OnDownloadFinishDelegate, the field remove_OnDownloadFinish compares.
        /// </summary>
        public void add_OnDownloadFinish(_IocxPlayerEvents_OnDownloadFinishEventHandler Delegate) {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                m_ConnectionPoint.Advise(EventSink, out Cookie);

                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnDownloadFinishDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// Only m_OnDownloadFinishDelegate is compared, and add_OnDownloadFinish is the one method
        /// in this class that sets it.
        /// </summary>
        public void remove_OnDownloadFinish(_IocxPlayerEvents_OnDownloadFinishEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (EventSink.m_OnDownloadFinishDelegate != null && EventSink.m_OnDownloadFinishDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            // Release is tied to the last sink of any event, not of this one: with
                            // one download-finish and one seek-finish handler, removing the
                            // download handler sees Count 2 and keeps the point.
                            if (Count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seek-finish subscriptions share the list and connection point with every other event, so
        /// an OnSeekFinish handler alone keeps the point alive.
        /// </summary>
        public void add_OnSeekFinish(_IocxPlayerEvents_OnSeekFinishEventHandler Delegate) {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                m_ConnectionPoint.Advise(EventSink, out Cookie);

                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnSeekFinishDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// Searches the whole shared list, skipping sinks whose m_OnSeekFinishDelegate is null.
        /// </summary>
        public void remove_OnSeekFinish(_IocxPlayerEvents_OnSeekFinishEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (EventSink.m_OnSeekFinishDelegate != null && EventSink.m_OnSeekFinishDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            // Example: a single seek-finish handler added and then removed gives
                            // Count 1, so the point is released and the next add of any event runs
                            // Init again.
                            if (Count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A handler added here is called through its own sink, independent of other handlers for
        /// the same event.
        /// </summary>
        public void add_OnLoadingFinish(_IocxPlayerEvents_OnLoadingFinishEventHandler Delegate) {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                m_ConnectionPoint.Advise(EventSink, out Cookie);

                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnLoadingFinishDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// With the same handler added twice, the earlier sink in add order is removed first; the
        /// later one stays advised until another remove.
        /// </summary>
        public void remove_OnLoadingFinish(_IocxPlayerEvents_OnLoadingFinishEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (EventSink.m_OnLoadingFinishDelegate != null && EventSink.m_OnLoadingFinishDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            // The point is released only once the shared list would be empty.
                            if (Count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the handler in m_OnDataFinishDelegate on a new sink advised with its own cookie.
        /// </summary>
        public void add_OnDataFinish(_IocxPlayerEvents_OnDataFinishEventHandler Delegate) {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                m_ConnectionPoint.Advise(EventSink, out Cookie);

                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnDataFinishDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// A delegate that equals none in the list, such as a new lambda with different captured
        /// state, is silently ignored.
        /// </summary>
        public void remove_OnDataFinish(_IocxPlayerEvents_OnDataFinishEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (EventSink.m_OnDataFinishDelegate != null && EventSink.m_OnDataFinishDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            if (Count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create-finish handlers follow the same lazy Init: the connection point is fetched only
        /// when the first handler of any event arrives.
        /// </summary>
        public void add_OnCreateFinish(_IocxPlayerEvents_OnCreateFinishEventHandler Delegate) {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                m_ConnectionPoint.Advise(EventSink, out Cookie);

                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnCreateFinishDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// Compares m_OnCreateFinishDelegate; exceptions from Unadvise propagate after the sink has
        /// already left the list.
        /// </summary>
        public void remove_OnCreateFinish(_IocxPlayerEvents_OnCreateFinishEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (EventSink.m_OnCreateFinishDelegate != null && EventSink.m_OnCreateFinishDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            if (Count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the handler in m_OnPlayStateChangeDelegate; the lock keeps concurrent adds from
        /// interleaving Init and list updates.
        /// </summary>
        public void add_OnPlayStateChange(_IocxPlayerEvents_OnPlayStateChangeEventHandler Delegate) {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                m_ConnectionPoint.Advise(EventSink, out Cookie);

                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnPlayStateChangeDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// Same lock as the adds, so a remove cannot run while another thread is between Advise and
        /// Add.
        /// </summary>
        public void remove_OnPlayStateChange(_IocxPlayerEvents_OnPlayStateChangeEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (EventSink.m_OnPlayStateChangeDelegate != null && EventSink.m_OnPlayStateChangeDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            if (Count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Last of the eight add_ methods; its sink carries m_OnLeaveFullScreenDelegate.
        /// </summary>
        public void add_OnLeaveFullScreen(_IocxPlayerEvents_OnLeaveFullScreenEventHandler Delegate) {
            lock (this) {
                if (m_ConnectionPoint == null) {
                    Init();
                }

                _IocxPlayerEvents_SinkHelper EventSink = new _IocxPlayerEvents_SinkHelper();
                int Cookie;

                m_ConnectionPoint.Advise(EventSink, out Cookie);

                EventSink.m_dwCookie = Cookie;
                EventSink.m_OnLeaveFullScreenDelegate = Delegate;
                m_aEventSinkHelpers.Add(EventSink);
            }
        }

        /// <summary>
        /// Matches on m_OnLeaveFullScreenDelegate and removes one sink at most.
        /// </summary>
        public void remove_OnLeaveFullScreen(_IocxPlayerEvents_OnLeaveFullScreenEventHandler Delegate) {
            lock (this) {
                if (m_aEventSinkHelpers != null) {
                    int Count;
                    Count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < Count; i++) {
                        _IocxPlayerEvents_SinkHelper EventSink = (_IocxPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (EventSink.m_OnLeaveFullScreenDelegate != null && EventSink.m_OnLeaveFullScreenDelegate.Equals(Delegate)) {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                            if (Count <= 1) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Explicit implementations of _IocxPlayerEvents_Event: += and -= through that interface go
        /// to the matching add_ or remove_ method, so the lock and one-sink-per-handler scheme
        /// apply to every subscription made that way.
        /// </summary>
        event _IocxPlayerEvents_OnMenuClickEventHandler _IocxPlayerEvents_Event.OnMenuClick { add { add_OnMenuClick(value); } remove { remove_OnMenuClick(value); } }
        event _IocxPlayerEvents_OnDownloadFinishEventHandler _IocxPlayerEvents_Event.OnDownloadFinish { add { add_OnDownloadFinish(value); } remove { remove_OnDownloadFinish(value); } }
        event _IocxPlayerEvents_OnSeekFinishEventHandler _IocxPlayerEvents_Event.OnSeekFinish { add { add_OnSeekFinish(value); } remove { remove_OnSeekFinish(value); } }
        event _IocxPlayerEvents_OnLoadingFinishEventHandler _IocxPlayerEvents_Event.OnLoadingFinish { add { add_OnLoadingFinish(value); } remove { remove_OnLoadingFinish(value); } }
        event _IocxPlayerEvents_OnDataFinishEventHandler _IocxPlayerEvents_Event.OnDataFinish { add { add_OnDataFinish(value); } remove { remove_OnDataFinish(value); } }
        event _IocxPlayerEvents_OnCreateFinishEventHandler _IocxPlayerEvents_Event.OnCreateFinish { add { add_OnCreateFinish(value); } remove { remove_OnCreateFinish(value); } }
        event _IocxPlayerEvents_OnPlayStateChangeEventHandler _IocxPlayerEvents_Event.OnPlayStateChange { add { add_OnPlayStateChange(value); } remove { remove_OnPlayStateChange(value); } }
        event _IocxPlayerEvents_OnLeaveFullScreenEventHandler _IocxPlayerEvents_Event.OnLeaveFullScreen { add { add_OnLeaveFullScreen(value); } remove { remove_OnLeaveFullScreen(value); } }

        //////////////////////////////////////////////////
        // Constructor for the event-provider class
        public _IocxPlayerEvents_EventProvider(object container) {
            // The cast fails here with InvalidCastException if the container lacks
            // IConnectionPointContainer; no connection point is looked up until the first add.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        //////////////////////////////////////////////////
        // IDisposable interface implementation
        public void Dispose() {
            // Dispose itself unadvises nothing; sinks are unadvised and the connection point
            // released through the remove_ methods.
            System.GC.SuppressFinalize(this);
        }
    }
}
