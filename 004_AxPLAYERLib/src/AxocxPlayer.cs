/*
 * Wraps an ActiveX player control in a Windows Forms AxHost so .NET code can set its properties,
 * call its methods and receive its events. The constructor passes a class ID to AxHost, which
 * creates the COM object and then calls AttachInterfaces to cast it to PLAYERLib.IocxPlayer and
 * store it in ocx. Every property and method first checks that ocx is not null and then forwards
 * to the same call on the control. Events flow the other way: CreateSink connects an
 * AxocxPlayerEventMulticaster to the control's _IocxPlayerEvents connection point, DetachSink
 * releases that link, and the internal RaiseOn methods re-raise notifications as the public
 * events.
 */
namespace AxPLAYERLib
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	using System.Windows.Forms;

	
	/// <summary>
	/// DefaultEvent makes OnMenuClick the event the Forms designer wires up on a double-click. The
	/// Clsid attribute carries the same GUID as the constructor, and AxHost uses that GUID to
	/// create the COM object, so the two strings must change together.
	/// </summary>
	[DefaultEvent("OnMenuClick")]
	[AxHost.Clsid("{c57cd033-c092-4b50-bbc9-69e4629411e3}")]
	[DesignTimeVisible(true)]
	public class AxocxPlayer : AxHost
	{
		/// <summary>
		/// Only the class ID is handed to the base class here; the COM object does not exist yet,
		/// so ocx stays null and every member below throws until AxHost has called
		/// AttachInterfaces.
		/// </summary>
		public AxocxPlayer()
			: base("c57cd033-c092-4b50-bbc9-69e4629411e3")
		{
		}
		/// <summary>
		/// Typed handle to the live COM object, assigned only in AttachInterfaces; it stays null
		/// before then and also stays null if the cast there fails.
		/// </summary>
		private PLAYERLib.IocxPlayer ocx = null;

		/// <summary>
		/// Receiver handed to the connection point in CreateSink; it is constructed with a
		/// reference back to this wrapper.
		/// </summary>
		private AxocxPlayerEventMulticaster eventMulticaster = null;
		/// <summary>
		/// Open connection-point link created in CreateSink and released in DetachSink; null until
		/// CreateSink succeeds.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie = null;
		
        /// <summary>
        /// All properties follow one pattern: if ocx is null, throw InvalidActiveXStateException
        /// naming the property and whether a get or set was attempted, otherwise forward to the
        /// control. DesignerSerializationVisibility.Hidden keeps the Forms designer from writing
        /// these values into generated code, where reading them before the control exists would
        /// throw.
        /// </summary>
        [DispId(1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string CtlCursor
        {
            get
            {
                if (ocx == null)
                {
                    // The exception names CtlCursor, the wrapper's public name, even though the
                    // interface member is called Cursor.
                    throw new AxHost.InvalidActiveXStateException("CtlCursor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The public name differs from the interface member it reads, so it does not clash
                // with the Cursor property that Control passes down through AxHost.
                return ocx.Cursor;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CtlCursor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Cursor = value;
            }
        }

		        /// <summary>
		        /// The string reaches the control exactly as given; null or empty values are not
		        /// filtered in this wrapper.
		        /// </summary>
		        [DispId(2)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string FileName
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FileName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.FileName;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FileName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.FileName = value;
            }
        }

		        /// <summary>
		        /// Get-only in this wrapper, so assigning it does not compile; every read asks the
		        /// control again and nothing is cached here.
		        /// </summary>
		        [DispId(5)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int DecodedFrameTime
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DecodedFrameTime", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DecodedFrameTime;
            }
        }

		        /// <summary>
		        /// Read fresh from the control on each access; this class neither stores nor
		        /// range-checks the number.
		        /// </summary>
		        [DispId(6)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int DownloadProgress
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DownloadProgress", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DownloadProgress;
            }
        }

		        /// <summary>
		        /// Typed as int rather than bool because the interface declares it so; any integer
		        /// passes through unchanged in both directions.
		        /// </summary>
		        [DispId(7)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ShowCursor
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ShowCursor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ShowCursor;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ShowCursor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ShowCursor = value;
            }
        }

		        /// <summary>
		        /// Get-only; like the other read-only values it is fetched live on each access.
		        /// </summary>
		        [DispId(17)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int LoadingPercent
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LoadingPercent", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.LoadingPercent;
            }
        }

		        /// <summary>
		        /// Typed as ushort, so the type alone limits values to 0..65535 and no further
		        /// check is made. For example, 70000 cannot be assigned without a cast, and an
		        /// unchecked cast wraps it to 4464 (70000 - 65536).
		        /// </summary>
		        [DispId(29)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ushort Volume
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Volume", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Volume;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Volume", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Volume = value;
            }
        }

		        /// <summary>
		        /// Typed as short, covering -32768..32767; the value is passed straight through
		        /// without clamping. It is a different member of the control from the one
		        /// SetAudioNoiseSuppressionLevel calls.
		        /// </summary>
		        [DispId(30)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short Noise
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Noise", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Noise;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Noise", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Noise = value;
            }
        }

		        /// <summary>
		        /// An int passed through unchanged; the wrapper applies no meaning or range to it.
		        /// </summary>
		        [DispId(35)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int AutoStart
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AutoStart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.AutoStart;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AutoStart", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.AutoStart = value;
            }
        }

		        /// <summary>
		        /// Get-only and read live. The class defines no constants for its values, so
		        /// callers compare against the raw integers the control returns.
		        /// </summary>
		        [DispId(36)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int PlayState
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PlayState", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.PlayState;
            }
        }

		        /// <summary>
		        /// Get-only; full-screen mode is changed through the EnterFullScreen and
		        /// LeaveFullScreen methods below, not through a setter.
		        /// </summary>
		        [DispId(37)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int FullScreen
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FullScreen", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.FullScreen;
            }
        }

		        /// <summary>
		        /// The lower-case name matches the interface member ocx.isReady that it forwards
		        /// to.
		        /// </summary>
		        [DispId(38)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int isReady
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("isReady", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.isReady;
            }
        }

		        [DispId(39)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ShowMenu
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ShowMenu", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ShowMenu;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ShowMenu", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ShowMenu = value;
            }
        }

		        /// <summary>
		        /// A string property separate from FileName; each forwards to its own member on the
		        /// control, and setting one does not touch the other here.
		        /// </summary>
		        [DispId(40)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SRC
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SRC", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.SRC;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SRC", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.SRC = value;
            }
        }

		        /// <summary>
		        /// An int forwarded both ways with no validation.
		        /// </summary>
		        [DispId(41)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int uiMode
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("uiMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.uiMode;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("uiMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.uiMode = value;
            }
        }

		        /// <summary>
		        /// An int forwarded both ways; the wrapper does not interpret or bound it.
		        /// </summary>
		        [DispId(42)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ByteRange
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ByteRange", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ByteRange;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ByteRange", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ByteRange = value;
            }
        }

		        /// <summary>
		        /// Passed to the control unchanged; no minimum or maximum is enforced here.
		        /// </summary>
		        [DispId(43)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int Speed
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Speed", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Speed;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Speed", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Speed = value;
            }
        }

		        /// <summary>
		        /// An int property separate from the string CtlCursor; each forwards to its own
		        /// member on the control.
		        /// </summary>
		        [DispId(44)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int RealCursor
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RealCursor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.RealCursor;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RealCursor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.RealCursor = value;
            }
        }

		        /// <summary>
		        /// An int forwarded unchanged in both directions.
		        /// </summary>
		        [DispId(59)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int CursorYellowBG
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CursorYellowBG", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.CursorYellowBG;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CursorYellowBG", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.CursorYellowBG = value;
            }
        }

		        /// <summary>
		        /// An int forwarded unchanged in both directions.
		        /// </summary>
		        [DispId(60)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int CursorRedBorder
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CursorRedBorder", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.CursorRedBorder;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CursorRedBorder", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.CursorRedBorder = value;
            }
        }

		/// <summary>
		/// Delegate types with custom argument classes carry data from the control, while the
		/// EventHandler events carry only System.EventArgs. Each event is raised through the
		/// matching internal RaiseOn method further down.
		/// </summary>
		public event _IocxPlayerEvents_OnMenuClickEventHandler OnMenuClick;
		public event _IocxPlayerEvents_OnDownloadFinishEventHandler OnDownloadFinish;
		public event EventHandler OnSeekFinish;
		public event EventHandler OnLoadingFinish;
		public event EventHandler OnDataFinish;
		public event EventHandler OnCreateFinish;
		public event _IocxPlayerEvents_OnPlayStateChangeEventHandler OnPlayStateChange;
		public event EventHandler OnLeaveFullScreen;
		/// <summary>
		/// Every method uses the same guard as the properties, with ActiveXInvokeKind.MethodInvoke,
		/// and then forwards its arguments unchanged to ocx.
		/// </summary>
		public virtual void SetFile(string szFilename)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetFile(szFilename);

		}
		public virtual void Stop()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Stop", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Stop();

		}
		/// <summary>
		/// The string comes back exactly as the control returns it; the local variable adds no
		/// conversion.
		/// </summary>
		public virtual string GetVersion()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetVersion", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string ret = ocx.GetVersion();
			return ret;

		}
		public virtual void InitPlayer()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("InitPlayer", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.InitPlayer();

		}
		/// <summary>
		/// Width and height go to the control as given; zero or negative sizes are not rejected
		/// here.
		/// </summary>
		public virtual void ResizeTo(int nWidth, int nHeight)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("ResizeTo", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ResizeTo(nWidth, nHeight);

		}
		public virtual void EnableStatus()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("EnableStatus", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.EnableStatus();

		}
		public virtual void DisableStatus()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("DisableStatus", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.DisableStatus();

		}
		public virtual void SetStatus(string szMessage)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetStatus", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetStatus(szMessage);

		}
		/// <summary>
		/// The FullScreen property is get-only, so this call and LeaveFullScreen are the only ways
		/// this wrapper changes that state.
		/// </summary>
		public virtual void EnterFullScreen()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("EnterFullScreen", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.EnterFullScreen();

		}
		public virtual void LeaveFullScreen()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("LeaveFullScreen", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.LeaveFullScreen();

		}
		/// <summary>
		/// The flag is an int, not a bool, so any integer value reaches the control.
		/// </summary>
		public virtual void EnableLoadingStatus(int bEnable)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("EnableLoadingStatus", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.EnableLoadingStatus(bEnable);

		}
		/// <summary>
		/// The URI string is not parsed or checked here; a malformed value is left for the control
		/// to handle.
		/// </summary>
		public virtual void DownloadFile(string szURI)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("DownloadFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.DownloadFile(szURI);

		}
		/// <summary>
		/// As with DownloadFile, the string is handed through untouched.
		/// </summary>
		public virtual void LoadCursorFile(string szURI)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("LoadCursorFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.LoadCursorFile(szURI);

		}
		public virtual void Play()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Play", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Play();

		}
		/// <summary>
		/// The position is not clamped against GetDuration, so a value past it reaches the control
		/// unchanged.
		/// </summary>
		public virtual void SetPos(int lTimestamp)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetPos", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetPos(lTimestamp);

		}
		/// <summary>
		/// Returns the control's int result directly, without conversion.
		/// </summary>
		public virtual int GetPos()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetPos", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int ret = ocx.GetPos();
			return ret;

		}
		/// <summary>
		/// Returned as the raw int from the control; the wrapper does not cache it, so each call
		/// queries the control again.
		/// </summary>
		public virtual int GetDuration()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetDuration", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int ret = ocx.GetDuration();
			return ret;

		}
		public virtual void Pause()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Pause", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Pause();

		}
		public virtual void Resume()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Resume", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Resume();

		}
		/// <summary>
		/// The result is an int as returned by the control, not converted to bool.
		/// </summary>
		public virtual int VideoExist()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("VideoExist", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int ret = ocx.VideoExist();
			return ret;

		}
		/// <summary>
		/// All four values go to the control as given, with no check that offsets or sizes are
		/// positive.
		/// </summary>
		public virtual void SetVideoWindowOffset(int nOffsetX, int nOffsetY, int nSizeX, int nSizeY)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetVideoWindowOffset", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetVideoWindowOffset(nOffsetX, nOffsetY, nSizeX, nSizeY);

		}
		/// <summary>
		/// The int result from the control is returned as is, and so is the result of GotoPrevFrame
		/// below.
		/// </summary>
		public virtual int GotoNextFrame()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GotoNextFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int ret = ocx.GotoNextFrame();
			return ret;

		}
		public virtual int GotoPrevFrame()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GotoPrevFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int ret = ocx.GotoPrevFrame();
			return ret;

		}
		/// <summary>
		/// Each ref byte passes the address of a single byte variable into the COM call, and the
		/// control may change it. The counts audioSegNum and frameSegNum travel separately, and
		/// nothing here checks them against the data those bytes begin.
		/// </summary>
		public virtual void SetPlayList(string bstrSrcFiles, int srcFileNum, ref byte pAudioSeg, int audioSegNum, ref byte pFrameSeg, int frameSegNum)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetPlayList", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetPlayList(bstrSrcFiles, srcFileNum, ref pAudioSeg, audioSegNum, ref pFrameSeg, frameSegNum);

		}
		public virtual void RefreshPlayList()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("RefreshPlayList", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.RefreshPlayList();

		}
		/// <summary>
		/// The file name is forwarded unchanged; this call is separate from SetFile.
		/// </summary>
		public virtual void SetFspFile(string szFspFilename)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetFspFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetFspFile(szFspFilename);

		}
		/// <summary>
		/// The flag is an int and is passed through unchanged.
		/// </summary>
		public virtual void SetAutoVideoWindow(int bEnable)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetAutoVideoWindow", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetAutoVideoWindow(bEnable);

		}
		/// <summary>
		/// The language string is not validated before it reaches the control.
		/// </summary>
		public virtual void SetLanguage(string szLanguage)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetLanguage", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetLanguage(szLanguage);

		}
		/// <summary>
		/// All four values go to the control unchanged, including bRepeat, which is an int rather
		/// than a bool.
		/// </summary>
		public virtual void SetBGMFile(string szBGMFilename, int nVolume, int nBitrate, int bRepeat)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetBGMFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetBGMFile(szBGMFilename, nVolume, nBitrate, bRepeat);

		}
		/// <summary>
		/// hdc is a raw device-context handle passed through as an IntPtr. The wrapper neither
		/// checks nor releases it, so the caller keeps ownership and must keep it valid for the
		/// whole call.
		/// </summary>
		public virtual void DrawCurFrame(System.IntPtr hdc)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("DrawCurFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.DrawCurFrame(hdc);

		}
		/// <summary>
		/// Same handle rules as DrawCurFrame: the caller owns hdc, and it is not checked here.
		/// </summary>
		public virtual void DrawCurCursor(System.IntPtr hdc)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("DrawCurCursor", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.DrawCurCursor(hdc);

		}
		/// <summary>
		/// nFsPos is passed unchanged, and the four results come back through out parameters that
		/// the control fills.
		/// </summary>
		public virtual void GetFsPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetFsPosition", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.GetFsPosition(nFsPos, out pnX, out pnY, out pnWidth, out pnHeight);

		}
		/// <summary>
		/// Like GetFsPosition, but it also returns the source width and height through two more out
		/// parameters.
		/// </summary>
		public virtual void GetFsSrcPosition(int nFsPos, out int pnX, out int pnY, out int pnWidth, out int pnHeight, out int pnSrcWidth, out int pnSrcHeight)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetFsSrcPosition", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.GetFsSrcPosition(nFsPos, out pnX, out pnY, out pnWidth, out pnHeight, out pnSrcWidth, out pnSrcHeight);

		}
		/// <summary>
		/// The buffer string goes to the control unchanged; this call and SetZoomBuffer are
		/// independent.
		/// </summary>
		public virtual void SetNoteBuffer(string szBuffer)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetNoteBuffer", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetNoteBuffer(szBuffer);

		}
		public virtual void SetZoomBuffer(string szBuffer)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetZoomBuffer", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetZoomBuffer(szBuffer);

		}
		/// <summary>
		/// The level is an int passed unchanged and is not bounded here.
		/// </summary>
		public virtual void SetAudioNoiseSuppressionLevel(int nLevel)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetAudioNoiseSuppressionLevel", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetAudioNoiseSuppressionLevel(nLevel);

		}
		/// <summary>
		/// Takes a device-context handle with the same ownership rules as DrawCurCursor, but it
		/// calls a separate member of the control.
		/// </summary>
		public virtual void DrawCurCursorEvent(System.IntPtr hdc)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("DrawCurCursorEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.DrawCurCursorEvent(hdc);

		}

		/// <summary>
		/// AxHost calls this when the control can start sending events, after AttachInterfaces has
		/// set ocx. The multicaster is built first because constructing the cookie connects it to
		/// the _IocxPlayerEvents connection point at once. If either step throws, the exception is
		/// swallowed, cookie stays null, and the control has no link to this wrapper.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				eventMulticaster = new AxocxPlayerEventMulticaster(this);
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(PLAYERLib._IocxPlayerEvents));
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Releases the link made in CreateSink. If CreateSink failed, cookie is null and the call
		/// throws, but the catch absorbs that, so no exception escapes from here.
		/// </summary>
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

		/// <summary>
		/// AxHost calls this once the COM object exists. GetOcx returns it as object, and the cast
		/// gives the typed interface. If the cast fails, the exception is swallowed and ocx stays
		/// null, so later calls throw InvalidActiveXStateException instead of a cast error.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				ocx = (PLAYERLib.IocxPlayer)GetOcx();
			}
			catch(Exception)
			{
			}
		}

		
		/// <summary>
		/// Forwards one notification to subscribers and passes along the sender it was given rather
		/// than substituting this. If nobody has subscribed, the event is null and the call does
		/// nothing.
		/// </summary>
		internal void RaiseOnOnMenuClick(object sender, _IocxPlayerEvents_OnMenuClickEvent e)
		{
			if (OnMenuClick != null) 
			{
				OnMenuClick(sender, e);
			}
		}

		
		/// <summary>
		/// Same pattern as the menu-click method, carrying its own argument type.
		/// </summary>
		internal void RaiseOnOnDownloadFinish(object sender, _IocxPlayerEvents_OnDownloadFinishEvent e)
		{
			if (OnDownloadFinish != null) 
			{
				OnDownloadFinish(sender, e);
			}
		}

		
		/// <summary>
		/// Raises a plain EventHandler event; only the System.EventArgs it is given is passed on.
		/// </summary>
		internal void RaiseOnOnSeekFinish(object sender, System.EventArgs e)
		{
			if (OnSeekFinish != null) 
			{
				OnSeekFinish(sender, e);
			}
		}

		
		internal void RaiseOnOnLoadingFinish(object sender, System.EventArgs e)
		{
			if (OnLoadingFinish != null) 
			{
				OnLoadingFinish(sender, e);
			}
		}

		
		/// <summary>
		/// Does nothing when there are no subscribers; otherwise handlers run synchronously on the
		/// calling thread.
		/// </summary>
		internal void RaiseOnOnDataFinish(object sender, System.EventArgs e)
		{
			if (OnDataFinish != null) 
			{
				OnDataFinish(sender, e);
			}
		}

		
		/// <summary>
		/// Same null check and forwarding as the other raise methods.
		/// </summary>
		internal void RaiseOnOnCreateFinish(object sender, System.EventArgs e)
		{
			if (OnCreateFinish != null) 
			{
				OnCreateFinish(sender, e);
			}
		}

		
		/// <summary>
		/// Passes the typed argument through unchanged; any state value it holds comes from the
		/// caller, not from reading PlayState here.
		/// </summary>
		internal void RaiseOnOnPlayStateChange(object sender, _IocxPlayerEvents_OnPlayStateChangeEvent e)
		{
			if (OnPlayStateChange != null) 
			{
				OnPlayStateChange(sender, e);
			}
		}

		
		/// <summary>
		/// Last of the raise methods; like the rest, it only forwards to subscribers and changes no
		/// state in the wrapper.
		/// </summary>
		internal void RaiseOnOnLeaveFullScreen(object sender, System.EventArgs e)
		{
			if (OnLeaveFullScreen != null) 
			{
				OnLeaveFullScreen(sender, e);
			}
		}
	}
}
