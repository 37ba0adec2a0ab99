using System;
using System.Runtime.InteropServices;
namespace FSEDITORLib
{
    /// <summary>
    /// Provides access to _IEditorEvents_Event events
    /// </summary>
    internal sealed partial class _IEditorEvents_EventProvider : global::FSEDITORLib._IEditorEvents_Event, IDisposable
    {

        #region Local variables
        // Connection point container object for the connectable object
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        // List of sinks
        private System.Collections.ArrayList m_aEventSinkHelpers;

        // Connection point for the _IEditorEvents interface
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for provider
        /// </summary>
        /// <param name="pUnk">The connectable object</param>
        public _IEditorEvents_EventProvider(object pUnk)
        {
            // Get a reference to the connection point container
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)pUnk;
        }
        #endregion

        #region Private functions

        // Gets the connection point for the _IEditorEvents interface
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // This is the interface id of the event interface whose connection point is requested.
            System.Guid tmpGuid = new Guid("BDB8EE5D-218C-4447-917D-6C24B6C11CA6");

            // If the container lacks this connection point the call throws. Init then leaves both
            // fields unset, so the next add retries the lookup.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pCP);
            // The connection point is cached until the last sink is removed.
            m_ConnectionPoint = pCP;

            // Initialize sink helper list
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        #endregion Private functions

        #region _IEditorEvents_Event Members

        // Adding event OnSplitFinished
        public void add_OnSplitFinished(global::FSEDITORLib._IEditorEvents_OnSplitFinishedEventHandler handler)
        {
            // Our sink helper
            global::FSEDITORLib._IEditorEvents_SinkHelper pSh;
            // Unsigned long for cookie
            int dwCookie = 0;

            // Add and remove share this lock, so Init runs once and the list, cookies and
            // connection point change together.
            lock (this)
            {

                // Do we have a valid connection point?
                if (m_ConnectionPoint == null)
                    Init();

                // Create a new sink.
                pSh = new global::FSEDITORLib._IEditorEvents_SinkHelper();

                // Advise the sink.
                m_ConnectionPoint.Advise(pSh, out dwCookie);
                // Set properties for _IEditorEvents_SinkHelper
                pSh.m_dwCookie = dwCookie;
                // Each add creates its own sink and cookie with only this one delegate set. Adding
                // the same handler twice gives two sinks, and each remove detaches only the first
                // match.
                pSh.m_OnSplitFinishedDelegate = handler;

                // Add sink helper to our list
                m_aEventSinkHelpers.Add(pSh);
            }
        }

        // Removing event OnSplitFinished
        public void remove_OnSplitFinished(global::FSEDITORLib._IEditorEvents_OnSplitFinishedEventHandler handler)
        {
            // Sink helper and counter
            int nSinkHelpers, nIndex = 0;
            global::FSEDITORLib._IEditorEvents_SinkHelper pSinkHelper;

            // The count is cached and indices shift after RemoveAt, so the loop must stop right
            // after the first match. A handler never added, or null, matches nothing and leaves
            // everything unchanged.
            lock (this)
            {

                // If we have any SinkHelper
                if (m_aEventSinkHelpers != null)
                {

                    // Get SinkHelper count
                    nSinkHelpers = m_aEventSinkHelpers.Count;

                    // Loop through all SinkHelper items
                    for (nIndex = 0; nIndex < nSinkHelpers; nIndex++)
                    {
                        // Get current SinkHelper
                        pSinkHelper = (FSEDITORLib._IEditorEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
                        // Check if current SinkHelper has the same event handler as the parameter
                        if (pSinkHelper.m_OnSplitFinishedDelegate != null && pSinkHelper.m_OnSplitFinishedDelegate.Equals(handler) == true)
                        {

                            // It does, remove the SinkHelper from the list
                            m_aEventSinkHelpers.RemoveAt(nIndex);

                            // Unadvise the connection
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // If we have no more SinkHelpers, release and clean up
                            if (nSinkHelpers == 1)
                            {
                                // Release the connection point
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);

                                // Clean up connection point
                                m_ConnectionPoint = null;
                                // nSinkHelpers was read before RemoveAt, so a value of 1 means the
                                // list is now empty. Nulling the list and the connection point
                                // makes the next add call Init again for a fresh lookup and list.
                                // A remove arriving while the list is null does nothing.
                                m_aEventSinkHelpers = null;
                            }

                            // and quit the loop
                            break;
                        }
                    }
                }
            }
        }

        // Adding event OnAppendFinish
        public void add_OnAppendFinish(global::FSEDITORLib._IEditorEvents_OnAppendFinishEventHandler handler)
        {
            // Our sink helper
            global::FSEDITORLib._IEditorEvents_SinkHelper pSh;
            // Unsigned long for cookie
            int dwCookie = 0;

            // The same lock as the other add and remove methods keeps Init and list updates from
            // interleaving.
            lock (this)
            {

                // Do we have a valid connection point?
                if (m_ConnectionPoint == null)
                    Init();

                // Create a new sink.
                pSh = new global::FSEDITORLib._IEditorEvents_SinkHelper();

                // Advise the sink.
                m_ConnectionPoint.Advise(pSh, out dwCookie);
                // Set properties for _IEditorEvents_SinkHelper
                pSh.m_dwCookie = dwCookie;
                // Each add advises a separate sink carrying only this delegate. Duplicates stay
                // separate entries, one removed per remove call.
                pSh.m_OnAppendFinishDelegate = handler;

                // Add sink helper to our list
                m_aEventSinkHelpers.Add(pSh);
            }
        }

        // Removing event OnAppendFinish
        public void remove_OnAppendFinish(global::FSEDITORLib._IEditorEvents_OnAppendFinishEventHandler handler)
        {
            // Sink helper and counter
            int nSinkHelpers, nIndex = 0;
            global::FSEDITORLib._IEditorEvents_SinkHelper pSinkHelper;

            // The count is cached before the loop, so breaking right after RemoveAt is required.
            // An unknown or null handler leaves the list and connection untouched.
            lock (this)
            {

                // If we have any SinkHelper
                if (m_aEventSinkHelpers != null)
                {

                    // Get SinkHelper count
                    nSinkHelpers = m_aEventSinkHelpers.Count;

                    // Loop through all SinkHelper items
                    for (nIndex = 0; nIndex < nSinkHelpers; nIndex++)
                    {
                        // Get current SinkHelper
                        pSinkHelper = (FSEDITORLib._IEditorEvents_SinkHelper)m_aEventSinkHelpers[nIndex];
                        // Check if current SinkHelper has the same event handler as the parameter
                        if (pSinkHelper.m_OnAppendFinishDelegate != null && pSinkHelper.m_OnAppendFinishDelegate.Equals(handler) == true)
                        {

                            // It does, remove the SinkHelper from the list
                            m_aEventSinkHelpers.RemoveAt(nIndex);

                            // Unadvise the connection
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // If we have no more SinkHelpers, release and clean up
                            if (nSinkHelpers == 1)
                            {
                                // Release the connection point
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);

                                // Clean up connection point
                                m_ConnectionPoint = null;
                                // nSinkHelpers is the count before removal, so 1 means the last
                                // sink just went. Nulling both fields makes the next add re-run
                                // Init, and removes in the meantime are no-ops.
                                m_aEventSinkHelpers = null;
                            }

                            // and quit the loop
                            break;
                        }
                    }
                }
            }
        }
        #endregion _IEditorEvents_Event Members

        #region IDisposable Members

        public void Dispose()
        {
            ReleaseConnectionPoint();
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
