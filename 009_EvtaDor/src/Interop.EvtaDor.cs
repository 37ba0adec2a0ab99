/*
 * Declares the COM interop surface for the scip2 control: the dual Iscip2 interface for calls and
 * properties, the _Iscip2Events dispatch source interface, and the .NET event plumbing that lets
 * managed code subscribe to those events. A subscriber's delegate is stored in a
 * _Iscip2Events_SinkHelper, which the event provider advises on the control's connection point.
 * When the control fires an event, COM calls the matching sink method by DispId, and that method
 * invokes the stored delegate. The provider keeps its sinks and connection point as shared state,
 * and the cleanup method here unadvises whatever is still connected when it is disposed.
 */
using System;
using System.Runtime.InteropServices;
namespace EvtaDor
{
	/// <summary>
	/// Receives the scip2 control's COM events and forwards each one to the matching public
	/// delegate field; a field left null makes that event a no-op.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _Iscip2Events_SinkHelper : EvtaDor._Iscip2Events
	{
		/// <summary>
		/// Each sink is created for one subscription, so the provider sets just one of these four
		/// delegate fields per instance; the remove methods find a sink by comparing the field for
		/// their own event.
		/// </summary>
		public _Iscip2Events_OnPutFileFinishedEventHandler m_OnPutFileFinishedDelegate;
		public _Iscip2Events_OnGetFolderFinishedEventHandler m_OnGetFolderFinishedDelegate;
		public _Iscip2Events_OnGetVersionFinishedEventHandler m_OnGetVersionFinishedDelegate;
		public _Iscip2Events_OnPostFinishedEventHandler m_OnPostFinishedDelegate;
		/// <summary>
		/// Connection cookie returned by IConnectionPoint.Advise; the provider hands it back to
		/// Unadvise when this sink's subscription ends or the provider is disposed. It stays zero
		/// until the sink is advised.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Internal, so only code in this assembly, such as the event provider, creates sinks;
		/// every field starts empty and is filled in after Advise.
		/// </summary>
		internal _Iscip2Events_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnPutFileFinishedDelegate = null;
			m_OnGetFolderFinishedDelegate = null;
			m_OnGetVersionFinishedDelegate = null;
			m_OnPostFinishedDelegate = null;
		}

		public void OnPutFileFinished()
		{
			// Every advised sink receives every event, so this null check is what keeps sinks
			// subscribed for another event silent; only a sink holding this delegate forwards the
			// call.
			if (m_OnPutFileFinishedDelegate != null)
			{
				m_OnPutFileFinishedDelegate();
			}
		}

		public void OnGetFolderFinished()
		{
			// Same pattern for DispId 2; a sink made by add_OnGetFolderFinished is the only kind
			// with this field set.
			if (m_OnGetFolderFinishedDelegate != null)
			{
				m_OnGetFolderFinishedDelegate();
			}
		}

		public void OnGetVersionFinished()
		{
			// Same pattern for DispId 3, forwarding only when add_OnGetVersionFinished filled this
			// field.
			if (m_OnGetVersionFinishedDelegate != null)
			{
				m_OnGetVersionFinishedDelegate();
			}
		}

		public void OnPostFinished()
		{
			// Same pattern for DispId 4, forwarding only when add_OnPostFinished filled this
			// field.
			if (m_OnPostFinishedDelegate != null)
			{
				m_OnPostFinishedDelegate();
			}
		}
	}
	/// <summary>
	/// Properties carry the DispIds Axscip2 gives them; the methods fill the free numbers in the
	/// order Axscip2 declares them. Declaration order is the vtable order of the dual interface.
	/// </summary>
	[Guid("CA079533-BF1B-43C1-B6A2-377F3628A8C6")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface Iscip2
	{
		[DispId(1)]
		void GetFolder([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl, [In, MarshalAs(UnmanagedType.BStr)] string bstrAccount, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In, MarshalAs(UnmanagedType.BStr)] string bstrExParam);
		[DispId(2)]
		void PutFile([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl, [In, MarshalAs(UnmanagedType.BStr)] string bstrAccount, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In] int folderID, [In] int docID, [In, MarshalAs(UnmanagedType.BStr)] string bstrPath);
		[DispId(3)]
		int UploadingProgress { get; }
		[DispId(4)]
		string Response { [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(5)]
		void getVersion([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);
		[DispId(6)]
		void CancelPutFile();
		[DispId(7)]
		void GetVersion2([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl, [In, MarshalAs(UnmanagedType.BStr)] string bstrAccount, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword, [In] int folderID, [In] int docID, [In, MarshalAs(UnmanagedType.BStr)] string bstrVer, [In, MarshalAs(UnmanagedType.BStr)] string bstrExParam);
		[DispId(8)]
		void Post([In, MarshalAs(UnmanagedType.BStr)] string bstrUrl, [In, MarshalAs(UnmanagedType.BStr)] string bstrParam);
		[DispId(9)]
		void LoginYouTube([In, MarshalAs(UnmanagedType.BStr)] string username, [In, MarshalAs(UnmanagedType.BStr)] string password);
		[DispId(10)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetYouTubeCategoryList();
		[DispId(11)]
		void PutYouTubeFile([In, MarshalAs(UnmanagedType.BStr)] string category, [In, MarshalAs(UnmanagedType.BStr)] string title, [In, MarshalAs(UnmanagedType.BStr)] string keyword, [In, MarshalAs(UnmanagedType.BStr)] string description, [In, MarshalAs(UnmanagedType.BStr)] string bstrPath, [In] int nPrivacy);
		[DispId(12)]
		int YouTubeUploadingProgress { get; }
		[DispId(13)]
		string YouTubeReponse { [return: MarshalAs(UnmanagedType.BStr)] get; }
		/// <summary>
		/// ExecStatus is the one property with a setter, so it takes both a get and a put slot in
		/// the vtable between its neighbours.
		/// </summary>
		[DispId(14)]
		int ExecStatus { get; set; }
		[DispId(15)]
		int GetYouTubeCategoryCount_API3();
		[DispId(16)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetYouTubeCategoryName_API3([In] int nIndex);
		[DispId(17)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLoginURL_API3();
		/// <summary>
		/// Nonzero return: the title carried a login result, and pLoginSuccess tells which.
		/// </summary>
		[DispId(18)]
		int CheckLoginResult_API3([In, MarshalAs(UnmanagedType.BStr)] string title, out int pLoginSuccess);
		[DispId(19)]
		void PutYouTubeFile_API3([In, MarshalAs(UnmanagedType.BStr)] string category, [In, MarshalAs(UnmanagedType.BStr)] string title, [In, MarshalAs(UnmanagedType.BStr)] string keyword, [In, MarshalAs(UnmanagedType.BStr)] string description, [In, MarshalAs(UnmanagedType.BStr)] string bstrPath, [In] int nPrivacy);
		[DispId(20)]
		void SetYouTubeRegion_API3([In, MarshalAs(UnmanagedType.BStr)] string region);
	}
	/// <summary>
	/// Dispatch-only source interface; its IID is the one _Iscip2Events_EventProvider.Init asks
	/// the container for.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("CECC24EB-E47E-41A6-9444-4263507DEE54")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport()]
	public interface _Iscip2Events
	{
		/// <summary>
		/// The sink helper implements these four methods and COM calls them by these DispIds, so
		/// renumbering one would route that event to another handler.
		/// </summary>
		[DispId(1)]
		void OnPutFileFinished();
		[DispId(2)]
		void OnGetFolderFinished();
		[DispId(3)]
		void OnGetVersionFinished();
		[DispId(4)]
		void OnPostFinished();
	}
	/// <summary>
	/// The add_/remove_ pairs are plain methods, as _Iscip2Events_EventProvider implements them.
	/// </summary>
	[ComEventInterface(typeof(_Iscip2Events), typeof(_Iscip2Events_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _Iscip2Events_Event
	{
		/// <summary>
		/// Each add creates a new sink and COM subscription; each remove drops at most one matching
		/// subscription.
		/// </summary>
		void add_OnPutFileFinished(_Iscip2Events_OnPutFileFinishedEventHandler value);
		void remove_OnPutFileFinished(_Iscip2Events_OnPutFileFinishedEventHandler value);
		void add_OnGetFolderFinished(_Iscip2Events_OnGetFolderFinishedEventHandler value);
		void remove_OnGetFolderFinished(_Iscip2Events_OnGetFolderFinishedEventHandler value);
		void add_OnGetVersionFinished(_Iscip2Events_OnGetVersionFinishedEventHandler value);
		void remove_OnGetVersionFinished(_Iscip2Events_OnGetVersionFinishedEventHandler value);
		void add_OnPostFinished(_Iscip2Events_OnPostFinishedEventHandler value);
		void remove_OnPostFinished(_Iscip2Events_OnPostFinishedEventHandler value);
	}
	/// <summary>
	/// The events pass no arguments, so these handlers take none.
	/// </summary>
	[ComVisible(false)]
	public delegate void _Iscip2Events_OnPutFileFinishedEventHandler();
	[ComVisible(false)]
	public delegate void _Iscip2Events_OnGetFolderFinishedEventHandler();
	[ComVisible(false)]
	public delegate void _Iscip2Events_OnGetVersionFinishedEventHandler();
	[ComVisible(false)]
	public delegate void _Iscip2Events_OnPostFinishedEventHandler();

	internal sealed partial class _Iscip2Events_EventProvider
	{
#pragma warning disable 465
		/// <summary>
		/// Called by Dispose: unadvises every sink still connected and releases the connection
		/// point, so the next add starts over through Init.
		/// </summary>
		private void Finalize()
		{
			// Takes the same lock as the add and remove methods, so disposal cannot interleave
			// with a subscription change.
			lock (this)
			{
				// Null when nothing was ever added or the last sink was already removed; then
				// there is nothing to unadvise and the call does nothing.
				if (m_ConnectionPoint != null)
				{
					for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
					{
						// Each sink's cookie ends its own subscription: with three sinks advised,
						// three Unadvise calls are made before the single release.
						m_ConnectionPoint.Unadvise(((_Iscip2Events_SinkHelper)m_aEventSinkHelpers[i]).m_dwCookie);
					}
					// Drops the wrapper's reference to the connection point; nulling both fields
					// afterwards puts the provider back in its starting state.
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
		}
#pragma warning restore 465
	}
}
