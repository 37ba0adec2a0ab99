/*
 * Hosts an ActiveX control in a Windows Forms AxHost so managed code can read its properties, call
 * its methods and receive its completion events. Each property and method checks the private ocx
 * interface and forwards to it, throwing InvalidActiveXStateException while ocx is still null.
 * AttachInterfaces sets ocx. CreateSink then passes ocx and a multicaster to a connection point
 * cookie on the control's event interface, and DetachSink disconnects that cookie. The four
 * completion events keep their handlers in private delegate fields, which the internal Raise
 * methods invoke.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxEvtaDor
{
	/// <summary>
	/// 封裝 EvtaDor.Iscip2 的 Ax 主機
	/// </summary>
	[AxHost.ClsidAttribute("{7cbf1125-aeaf-4d83-9d4e-2fb2d7e447ae}")]
	[DesignTimeVisible(true)]
	[DefaultEvent("OnPutFileFinished")]
	public class Axscip2 :  AxHost
	{
		/// <summary>
		/// Typed interface to the running control. It stays null until AttachInterfaces succeeds,
		/// and every wrapper member tests it before forwarding.
		/// </summary>
		private EvtaDor.Iscip2 ocx;
		/// <summary>
		/// Sink object advised on the control's event interface in CreateSink. It is constructed
		/// with a reference back to this host.
		/// </summary>
		private Axscip2EventMulticaster eventMulticaster;
		/// <summary>
		/// Connection returned when the sink is advised; DetachSink disconnects through it. It
		/// stays null if CreateSink failed before or during the advise.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;
		/// <summary>
		/// Gives AxHost the class id to create the control from; the string matches the
		/// ClsidAttribute value on the class.
		/// </summary>
		public Axscip2()
			:
			base("7cbf1125-aeaf-4d83-9d4e-2fb2d7e447ae")
		{
		}
		/// <summary>
		/// 目前上傳進度百分比
		/// </summary>
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(3)]
		public virtual int UploadingProgress
		{
			// Read-only pass-through: the value comes straight from the control on each read and
			// is not cached here.
			get
			{
				if (ocx == null)
				{
					// The ActiveXInvokeKind argument records that a property read, rather than a
					// method call, hit the detached state.
					throw new AxHost.InvalidActiveXStateException("UploadingProgress", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.UploadingProgress;
			}
		}
		/// <summary>
		/// ERP執行結果
		/// </summary>
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(4)]
		public virtual string Response
		{
			// Returns whatever string the control currently holds, with no parsing or null
			// handling in this wrapper.
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Response", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.Response;
			}
		}
		/// <summary>
		/// 目前上傳進度百分比
		/// </summary>
		
		[DispId(12)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int YouTubeUploadingProgress
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("YouTubeUploadingProgress", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.YouTubeUploadingProgress;
			}
		}
		/// <summary>
		/// YouTube反應
		/// </summary>
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(13)]
		public virtual string YouTubeReponse
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("YouTubeReponse", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.YouTubeReponse;
			}
		}
		/// <summary>
		/// 執行狀態
		/// </summary>

		[DispId(14)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ExecStatus
		{
			get
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ExecStatus", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.ExecStatus;
			}
			// This is the only writable property here; the value goes to the control with no range
			// check in the wrapper.
			set
			{
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ExecStatus", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.ExecStatus = value;
			}
		}
		/// <summary>
		/// Backing delegate for the public event; it is null whenever no handler is subscribed,
		/// which the matching Raise method tests.
		/// </summary>
		event EventHandler OnPutFileFinishedEvent;
		/// <summary>
		/// The explicit add and remove keep handlers in the private field so the Raise methods can
		/// invoke them. Combining onto null yields the new handler, and removing the last handler
		/// sets the field back to null.
		/// </summary>
		public event EventHandler OnPutFileFinished
		{
			add 
			{
				OnPutFileFinishedEvent = (EventHandler)System.Delegate.Combine(OnPutFileFinishedEvent, value);
			}
			remove 
			{
				OnPutFileFinishedEvent = (EventHandler)System.Delegate.Remove(OnPutFileFinishedEvent, value);
			}
		}
		event EventHandler OnGetFolderFinishedEvent;
		/// <summary>
		/// Same add and remove pattern as OnPutFileFinished, backed by OnGetFolderFinishedEvent.
		/// </summary>
		public event EventHandler OnGetFolderFinished
		{
			add 
			{
				OnGetFolderFinishedEvent = (EventHandler)System.Delegate.Combine(OnGetFolderFinishedEvent, value);
			}
			remove 
			{
				OnGetFolderFinishedEvent = (EventHandler)System.Delegate.Remove(OnGetFolderFinishedEvent, value);
			}
		}
		event EventHandler OnGetVersionFinishedEvent;
		/// <summary>
		/// Same pattern, backed by OnGetVersionFinishedEvent.
		/// </summary>
		public event EventHandler OnGetVersionFinished
		{
			add 
			{
				OnGetVersionFinishedEvent = (EventHandler)System.Delegate.Combine(OnGetVersionFinishedEvent, value);
			}
			remove 
			{
				OnGetVersionFinishedEvent = (EventHandler)System.Delegate.Remove(OnGetVersionFinishedEvent, value);
			}
		}
		event EventHandler OnPostFinishedEvent;
		/// <summary>
		/// Same pattern, backed by OnPostFinishedEvent.
		/// </summary>
		public event EventHandler OnPostFinished
		{
			add 
			{
				OnPostFinishedEvent = (EventHandler)System.Delegate.Combine(OnPostFinishedEvent, value);
			}
			remove 
			{
				OnPostFinishedEvent = (EventHandler)System.Delegate.Remove(OnPostFinishedEvent, value);
			}
		}
		
		/// <summary>
		/// 取得目錄
		/// </summary>
		public virtual void GetFolder(string bstrUrl, string bstrAccount, string bstrPassword, string bstrExParam)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetFolder", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The four strings go to the control unchanged; this wrapper validates none of them.
			ocx.GetFolder(bstrUrl, bstrAccount, bstrPassword, bstrExParam);
		}
		
		/// <summary>
		/// 上傳檔案
		/// 參數說明:
		/// bstrUrl In ERP Server的URL
		/// bstrAccount In 帳號
		/// bstrPassword In 密碼
		/// folderID In 目錄 ID
		/// docID In 文件 ID
		/// bstrPath In 檔案在本機磁碟的路徑名稱
		/// </summary>
		public virtual void PutFile(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrPath)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("PutFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The folder id, document id and local path are forwarded as given; the wrapper does
			// not check that the file exists.
			ocx.PutFile(bstrUrl, bstrAccount, bstrPassword, folderID, docID, bstrPath);
		}
		
		/// <summary>
		/// 「巡檢」ERP Server
		/// </summary>
		public virtual void getVersion(string bstrUrl)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("getVersion", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The lowercase name mirrors the control's own method name, since the call forwards to
			// ocx.getVersion.
			ocx.getVersion(bstrUrl);
		}
		
		/// <summary>
		/// 取消 PutFile
		/// </summary>
		public virtual void CancelPutFile()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CancelPutFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwards the cancel request to the control; the wrapper keeps no upload state of its
			// own.
			ocx.CancelPutFile();
		}
		
		/// <summary>
		/// 取得ERP文件版次
		/// </summary>
		public virtual void GetVersion2(string bstrUrl, string bstrAccount, string bstrPassword, int folderID, int docID, string bstrVer, string bstrExParam)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetVersion2", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.GetVersion2(bstrUrl, bstrAccount, bstrPassword, folderID, docID, bstrVer, bstrExParam);
		}
		
		/// <summary>
		/// POST指定xml
		/// </summary>
		public virtual void Post(string bstrUrl, string bstrParam)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Post", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Post(bstrUrl, bstrParam);
		}
		
		/// <summary>
		/// 登入YouTube
		/// </summary>
		public virtual void LoginYouTube(string username, string password)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("LoginYouTube", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.LoginYouTube(username, password);
		}
		
		/// <summary>
		/// 取得類別
		/// </summary>
		public virtual string GetYouTubeCategoryList()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetYouTubeCategoryList", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Returns the control's string as is; no splitting into individual categories happens
			// here.
			string ret = ocx.GetYouTubeCategoryList();
			return ret;
		}
		
		/// <summary>
		/// 上傳YouTube影片
		/// </summary>
		public virtual void PutYouTubeFile(string category, string title, string keyword, string description, string bstrPath, int nPrivacy)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("PutYouTubeFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.PutYouTubeFile(category, title, keyword, description, bstrPath, nPrivacy);
		}
		
		/// <summary>
		/// 取得類別數目API3
		/// </summary>
		public virtual int GetYouTubeCategoryCount_API3()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetYouTubeCategoryCount_API3", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Pairs with GetYouTubeCategoryName_API3. For example, a count of 3 suggests calling
			// the name method with indexes 0, 1 and 2, although that indexing is decided by the
			// control.
			int ret = ocx.GetYouTubeCategoryCount_API3();
			return ret;
		}
		
		/// <summary>
		/// 取得類別名稱API3
		/// </summary>
		public virtual string GetYouTubeCategoryName_API3(int nIndex)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetYouTubeCategoryName_API3", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nIndex is passed through without a bounds check against
			// GetYouTubeCategoryCount_API3, so out-of-range handling is up to the control.
			string ret = ocx.GetYouTubeCategoryName_API3(nIndex);
			return ret;
		}
		
		/// <summary>
		/// 取得Login網址API3
		/// </summary>
		public virtual string GetLoginURL_API3()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetLoginURL_API3", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string ret = ocx.GetLoginURL_API3();
			return ret;
		}
		
		/// <summary>
		/// 檢查登入API3
		/// </summary>
		public virtual int CheckLoginResult_API3(string title, out int pLoginSuccess)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CheckLoginResult_API3", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// pLoginSuccess is filled by the control call. When ocx is null, the exception is
			// thrown first, which C# allows because out parameters need assigning only on normal
			// return.
			int ret = ocx.CheckLoginResult_API3(title, out pLoginSuccess);
			return ret;
		}
		
		/// <summary>
		/// 上傳YouTube影片API3
		/// </summary>
		public virtual void PutYouTubeFile_API3(string category, string title, string keyword, string description, string bstrPath, int nPrivacy)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("PutYouTubeFile_API3", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Takes the same arguments as PutYouTubeFile but calls the control's separate _API3
			// entry point.
			ocx.PutYouTubeFile_API3(category, title, keyword, description, bstrPath, nPrivacy);
		}
		
		/// <summary>
		/// 設定region_API3
		/// </summary>
		public virtual void SetYouTubeRegion_API3(string region)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetYouTubeRegion_API3", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetYouTubeRegion_API3(region);
		}
				
		/// <summary>
		/// Uses ocx, so it depends on AttachInterfaces having set it. If ocx is null or the advise
		/// fails, the exception is swallowed and the four events never fire.
		/// </summary>
		protected override void CreateSink()
		{
			// Create an instance of the event multicaster
			//
			try
			{
				// The multicaster is created before the cookie. If the cookie constructor then
				// throws, eventMulticaster is left set while cookie stays null.
				eventMulticaster = new Axscip2EventMulticaster(this);

				// Wire up the event multicaster.
				//
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(EvtaDor._Iscip2Events));

			}
			catch (Exception )
			{
			}
		}
		/// <summary>
		/// If CreateSink never produced a cookie, Disconnect is called on null and the resulting
		/// exception is swallowed by the empty catch.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				cookie.Disconnect();
			}
			catch (Exception )
			{
			}
		}
		/// <summary>
		/// Runs once the control instance exists; every forwarding member and CreateSink depend on
		/// the ocx value assigned here.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				// The cast to EvtaDor.Iscip2 is the only place ocx is set. Because failures here
				// are swallowed, a failed cast leaves ocx null, and every member below then throws
				// InvalidActiveXStateException instead of calling into the control.
				this.ocx = (EvtaDor.Iscip2) this.GetOcx();
			}
			catch(Exception )
			{
			}
		}
		/// <summary>
		/// The backing field is read twice, for the null test and the call. Handlers run
		/// synchronously on the calling thread, and their exceptions propagate to the caller of
		/// this method.
		/// </summary>
		internal void RaiseOnOnPutFileFinished(object sender, EventArgs e)
		{
			if (OnPutFileFinishedEvent!= null)
			{
				OnPutFileFinishedEvent(sender, e);
			}
		}
		/// <summary>
		/// Same null test and synchronous invoke as RaiseOnOnPutFileFinished, for
		/// OnGetFolderFinished subscribers.
		/// </summary>
		internal void RaiseOnOnGetFolderFinished(object sender, EventArgs e)
		{
			if (OnGetFolderFinishedEvent!= null)
			{
				OnGetFolderFinishedEvent(sender, e);
			}
		}
		/// <summary>
		/// Same pattern for OnGetVersionFinished subscribers; sender and e are forwarded unchanged.
		/// </summary>
		internal void RaiseOnOnGetVersionFinished(object sender, EventArgs e)
		{
			if (OnGetVersionFinishedEvent!= null)
			{
				OnGetVersionFinishedEvent(sender, e);
			}
		}
		/// <summary>
		/// Same pattern for OnPostFinished subscribers; with no subscribers the call does nothing.
		/// </summary>
		internal void RaiseOnOnPostFinished(object sender, EventArgs e)
		{
			if (OnPostFinishedEvent!= null)
			{
				OnPostFinishedEvent(sender, e);
			}
		}
	}
}
