using System;
using System.Runtime.InteropServices;
namespace FSEDITORLib
{
	/// <summary>
	/// Receives the editor's COM events and forwards each one to the matching public delegate
	/// field; a field left null makes that event a no-op.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IEditorEvents_SinkHelper : FSEDITORLib._IEditorEvents
	{
		public _IEditorEvents_OnSplitFinishedEventHandler m_OnSplitFinishedDelegate;
		public _IEditorEvents_OnAppendFinishEventHandler m_OnAppendFinishDelegate;
		public int m_dwCookie;

		internal _IEditorEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnSplitFinishedDelegate = null;
			m_OnAppendFinishDelegate = null;
		}

		public void OnSplitFinished()
		{
			if (m_OnSplitFinishedDelegate != null)
			{
				m_OnSplitFinishedDelegate();
			}
		}

		public void OnAppendFinish()
		{
			if (m_OnAppendFinishDelegate != null)
			{
				m_OnAppendFinishDelegate();
			}
		}
	}
	/// <summary>
	/// The editor control's interface, with only the members its callers use. Split starts
	/// cutting a project into the parts a list file names and returns at once; SplitFrameTime
	/// is the position reached on the source (ms), and OnSplitFinished fires when all parts are
	/// written.
	/// </summary>
	[Guid("EEED877B-9A44-46A0-944D-AB5ACC113D4D")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IEditor
	{
		[DispId(1)]
		int SplitFrameTime { get; }
		[DispId(2)]
		void Split([In, MarshalAs(UnmanagedType.BStr)] string bstrSrcFile, [In, MarshalAs(UnmanagedType.BStr)] string bstrSplitList);
		[DispId(3)]
		void CancelSplit();
	}
	/// <summary>
	/// Dispatch-only source interface; its IID is the one _IEditorEvents_EventProvider.Init asks
	/// the container for.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("BDB8EE5D-218C-4447-917D-6C24B6C11CA6")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport()]
	public interface _IEditorEvents
	{
		[DispId(1)]
		void OnSplitFinished();
		[DispId(2)]
		void OnAppendFinish();
	}
	/// <summary>
	/// The add_/remove_ pairs are plain methods, as _IEditorEvents_EventProvider implements them.
	/// </summary>
	[ComEventInterface(typeof(_IEditorEvents), typeof(_IEditorEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _IEditorEvents_Event
	{
		void add_OnSplitFinished(_IEditorEvents_OnSplitFinishedEventHandler handler);
		void remove_OnSplitFinished(_IEditorEvents_OnSplitFinishedEventHandler handler);
		void add_OnAppendFinish(_IEditorEvents_OnAppendFinishEventHandler handler);
		void remove_OnAppendFinish(_IEditorEvents_OnAppendFinishEventHandler handler);
	}
	[ComVisible(false)]
	public delegate void _IEditorEvents_OnSplitFinishedEventHandler();
	[ComVisible(false)]
	public delegate void _IEditorEvents_OnAppendFinishEventHandler();

	internal sealed partial class _IEditorEvents_EventProvider
	{
		/// <summary>
		/// Called by Dispose: unadvises every sink still connected and releases the connection
		/// point, so the next add starts over through Init.
		/// </summary>
		private void ReleaseConnectionPoint()
		{
			lock (this)
			{
				if (m_ConnectionPoint != null)
				{
					for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
					{
						m_ConnectionPoint.Unadvise(((_IEditorEvents_SinkHelper)m_aEventSinkHelpers[i]).m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
		}
	}
}
