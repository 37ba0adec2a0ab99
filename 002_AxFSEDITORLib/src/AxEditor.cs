namespace AxFSEDITORLib
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	using System.Windows.Forms;


	/// <summary>
	/// Wraps the COM editor registered under this CLSID. All members forward to ocx and throw
	/// InvalidActiveXStateException while the control is not yet created or has been released.
	/// </summary>
	[DefaultEvent("OnSplitFinished")]
	[AxHost.Clsid("{7b86d059-7216-4496-a36d-770f64ae85b3}")]
	[DesignTimeVisible(true)]
	public class AxEditor : AxHost
	{
		public AxEditor()
			: base("7b86d059-7216-4496-a36d-770f64ae85b3")
		{
		}
		private FSEDITORLib.IEditor ocx = null;
		private AxEditorEventMulticaster eventMulticaster = null;
		private AxHost.ConnectionPointCookie cookie = null;

		[DispId(1)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int SplitFrameTime
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SplitFrameTime", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.SplitFrameTime;
			}
		}

		public event EventHandler OnSplitFinished;
		public event EventHandler OnAppendFinish;
		public virtual void Split(string bstrSrcFile, string bstrSplitList)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Split", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Split(bstrSrcFile, bstrSplitList);

		}
		public virtual void CancelSplit()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CancelSplit", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.CancelSplit();

		}

		protected override void CreateSink()
		{
			try
			{
				eventMulticaster = new AxEditorEventMulticaster(this);
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(FSEDITORLib._IEditorEvents));
			}
			catch(Exception)
			{
			}
		}

		protected override void DetachSink()
		{
			try
			{
				cookie.Disconnect();
			}
			catch(Exception)
			{
			}
		}

		protected override void AttachInterfaces()
		{
			try
			{
				ocx = (FSEDITORLib.IEditor)GetOcx();
			}
			catch(Exception)
			{
			}
		}


		internal void RaiseOnOnSplitFinished(object sender, System.EventArgs e)
		{
			if (OnSplitFinished != null)
			{
				OnSplitFinished(sender, e);
			}
		}


		internal void RaiseOnOnAppendFinish(object sender, System.EventArgs e)
		{
			if (OnAppendFinish != null)
			{
				OnAppendFinish(sender, e);
			}
		}
	}
}
