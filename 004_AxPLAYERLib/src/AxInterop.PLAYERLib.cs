using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PLAYERLib;

namespace AxPLAYERLib
{
    /// <summary>
    /// This class contains the event parameters for the OnMenuClick event.
    /// </summary>
	public class _IocxPlayerEvents_OnMenuClickEvent
	{

        /// <summary>
        /// The <c>index</c> parameter for the OnMenuClick event.
        /// </summary>
		public int index;
		
		/// <summary>
		/// Creates a new instance of the _IocxPlayerEvents_OnMenuClickEvent class.
		/// </summary>
		/// <param name="index">The <c>index</c> parameter for the OnMenuClick event.</param>
		public _IocxPlayerEvents_OnMenuClickEvent(int index)
		{
			// The field is public and writable, so a handler can change it; nothing in this file
			// reads it back after the event is raised.
			this.index = index;
		}
	}


    /// <summary>
    /// This class contains the event parameters for the OnDownloadFinish event.
    /// </summary>
	public class _IocxPlayerEvents_OnDownloadFinishEvent
	{

        /// <summary>
        /// The <c>dst</c> parameter for the OnDownloadFinish event.
        /// </summary>
		public string dst;
		
		/// <summary>
		/// Creates a new instance of the _IocxPlayerEvents_OnDownloadFinishEvent class.
		/// </summary>
		/// <param name="dst">The <c>dst</c> parameter for the OnDownloadFinish event.</param>
		public _IocxPlayerEvents_OnDownloadFinishEvent(string dst)
		{
			// Holds the player's string unchanged, null included.
			this.dst = dst;
		}
	}


    /// <summary>
    /// This class contains the event parameters for the OnPlayStateChange event.
    /// </summary>
	public class _IocxPlayerEvents_OnPlayStateChangeEvent
	{

        /// <summary>
        /// The <c>nPlayState</c> parameter for the OnPlayStateChange event.
        /// </summary>
		public int nPlayState;
		
		/// <summary>
		/// Creates a new instance of the _IocxPlayerEvents_OnPlayStateChangeEvent class.
		/// </summary>
		/// <param name="nPlayState">The <c>nPlayState</c> parameter for the OnPlayStateChange event.</param>
		public _IocxPlayerEvents_OnPlayStateChangeEvent(int nPlayState)
		{
			this.nPlayState = nPlayState;
		}
	}

    /// <summary>
    /// This delegate is used for the OnDownloadFinish event.
    /// </summary>
	public delegate void _IocxPlayerEvents_OnDownloadFinishEventHandler(
        System.Object sender,
        _IocxPlayerEvents_OnDownloadFinishEvent e
    );

    /// <summary>
    /// This delegate is used for the OnMenuClick event.
    /// </summary>
	public delegate void _IocxPlayerEvents_OnMenuClickEventHandler(
        System.Object sender,
        _IocxPlayerEvents_OnMenuClickEvent e
    );

    /// <summary>
    /// This delegate is used for the OnPlayStateChange event.
    /// </summary>
	public delegate void _IocxPlayerEvents_OnPlayStateChangeEventHandler(
        System.Object sender,
        _IocxPlayerEvents_OnPlayStateChangeEvent e
    );

    /// <summary>
    /// This class forwards events from the underlying ActiveX control to
    /// the .NET container control.
    /// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class AxocxPlayerEventMulticaster : _IocxPlayerEvents
	{

        /// <summary>
        /// The parent is also passed as the sender, so handlers see the hosting control rather than
        /// this forwarder.
        /// </summary>
        AxocxPlayer parent;

        /// <summary>
        /// Every callback from the player is passed on to this parent, so it must not be null; a
        /// null parent makes each callback throw a NullReferenceException.
        /// </summary>
        public AxocxPlayerEventMulticaster(AxocxPlayer parent)
		{
			this.parent = parent;
		}
		
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnMenuClick
		public virtual void OnMenuClick(int index)
		{
            _IocxPlayerEvents_OnMenuClickEvent e = new _IocxPlayerEvents_OnMenuClickEvent(index);
            // The index reaches handlers exactly as the player sent it; no range check or mapping
            // happens here.
            parent.RaiseOnOnMenuClick(parent, e);
		}
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnDownloadFinish
		public virtual void OnDownloadFinish(string dst)
		{
            _IocxPlayerEvents_OnDownloadFinishEvent e = new _IocxPlayerEvents_OnDownloadFinishEvent(dst);
            // dst is forwarded as received, whether null or empty; nothing here checks it.
            parent.RaiseOnOnDownloadFinish(parent, e);
		}
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnSeekFinish
		public virtual void OnSeekFinish()
		{
            // These notifications carry no parameters, so handlers get an empty EventArgs, created
            // anew for each call.
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnSeekFinish(parent, e);
		}
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnLoadingFinish
		public virtual void OnLoadingFinish()
		{
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnLoadingFinish(parent, e);
		}
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnDataFinish
		public virtual void OnDataFinish()
		{
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnDataFinish(parent, e);
		}
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnCreateFinish
		public virtual void OnCreateFinish()
		{
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnCreateFinish(parent, e);
		}
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnPlayStateChange
		public virtual void OnPlayStateChange(int nPlayState)
		{
            // nPlayState stays the player's raw integer code; no translation to named states
            // happens here.
            _IocxPlayerEvents_OnPlayStateChangeEvent e = new _IocxPlayerEvents_OnPlayStateChangeEvent(nPlayState);
            parent.RaiseOnOnPlayStateChange(parent, e);
		}
		
		/// Summary:
		///	Implements PLAYERLib._IocxPlayerEvents.OnLeaveFullScreen
		public virtual void OnLeaveFullScreen()
		{
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnLeaveFullScreen(parent, e);
		}
	}
}
