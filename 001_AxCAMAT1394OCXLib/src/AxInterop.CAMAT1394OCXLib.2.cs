/*
 * Wraps an ActiveX camera control so Windows Forms code can reach its properties, methods and
 * events through AxHost. Each property accessor and method first checks the ocx interface
 * reference and throws InvalidActiveXStateException when it is null. Otherwise it forwards the
 * call unchanged and hands back whatever the COM object returns. The ocx reference is assigned in
 * AttachInterfaces, so none of these members works until AxHost has created the underlying
 * control. Events are wired in CreateSink, which links an event multicaster to the control's
 * connection point. The internal Raise methods invoke whatever handlers the Sync, MpgEncError and
 * DeviceLost accessors have stored.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CAMAT1394OCXLib;
namespace AxCAMAT1394OCXLib
{
	public partial class AxCamAt1394 : AxHost
	{
		/// <summary>
		/// DispId ties this property to dispatch id 220 of the COM interface. Hidden stops the
		/// Forms designer from writing the value into InitializeComponent, so it can only be set
		/// from code at run time, after the control exists.
		/// </summary>
		[DispId(220)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int IidcOpticalFilterValue
		{
			get
			{
				// A null ocx means AttachInterfaces has not yet produced the interface, for
				// example before the handle is created or after the cast there failed. Throwing
				// here reports which member and which access kind was attempted, instead of a bare
				// NullReferenceException.
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("IidcOpticalFilterValue", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// Nothing is cached on the .NET side, so each read is a fresh call into the
				// control and reflects its current state.
				return this.ocx.IidcOpticalFilterValue;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("IidcOpticalFilterValue", AxHost.ActiveXInvokeKind.PropertySet);
				}
				// The value is forwarded with no check here, so the control alone decides what an
				// out-of-range value means.
				this.ocx.IidcOpticalFilterValue = value;
			}
		}

		[DispId(221)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string ImageFileName
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ImageFileName", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.ImageFileName;
			}
			// The string goes to the control as given, including an empty or null string, and
			// whatever follows from that is the control's behaviour, not this wrapper's.
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ImageFileName", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.ImageFileName = value;
			}
		}

		[DispId(222)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual CAMAT1394OCXLib.JpegModeType JpegMode
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("JpegMode", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.JpegMode;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("JpegMode", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.JpegMode = value;
			}
		}

		[DispId(223)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short JpegQuality
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("JpegQuality", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.JpegQuality;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("JpegQuality", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.JpegQuality = value;
			}
		}

		/// <summary>
		/// Browsable(false) also hides this property from the property grid, on top of the
		/// serialization hiding. ComAliasName records that the COM signature used a type aliased to
		/// System.Int32, which is why the .NET type here is a plain int.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(258)]
		[ComAliasName("System.Int32")]
		public virtual int PreviewHwnd
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewHwnd", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.PreviewHwnd;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewHwnd", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.PreviewHwnd = value;
			}
		}

		/// <summary>
		/// PreviewX, PreviewY, PreviewW and PreviewH are four separate COM properties. Changing all
		/// four takes four calls, and the control sees each intermediate combination in turn, for
		/// example a new X with the old W.
		/// </summary>
		[DispId(259)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PreviewX
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewX", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.PreviewX;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewX", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.PreviewX = value;
			}
		}

		[DispId(260)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PreviewY
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewY", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.PreviewY;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewY", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.PreviewY = value;
			}
		}

		[DispId(261)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PreviewW
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewW", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.PreviewW;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewW", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.PreviewW = value;
			}
		}

		[DispId(262)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PreviewH
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewH", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.PreviewH;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreviewH", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.PreviewH = value;
			}
		}

		/// <summary>
		/// Same guard-and-forward pattern, with a bool flag passed straight through.
		/// </summary>
		[DispId(263)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool DisplayMixImage
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("DisplayMixImage", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.DisplayMixImage;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("DisplayMixImage", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.DisplayMixImage = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(264)]
		public virtual string MixImageFileName
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MixImageFileName", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.MixImageFileName;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MixImageFileName", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.MixImageFileName = value;
			}
		}

		/// <summary>
		/// A double is forwarded untouched; zero or negative values are not filtered here.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(265)]
		public virtual double VideoFps
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("VideoFps", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.VideoFps;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("VideoFps", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.VideoFps = value;
			}
		}

		/// <summary>
		/// Methods return the control's int result unchanged. A nonzero or otherwise unexpected
		/// value does not raise an exception, so the caller has to inspect the return value itself.
		/// </summary>
		public virtual int DvcrPrevFrame()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrPrevFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrPrevFrame();
			return result;
		}

		public virtual int MpgEncShowSettingDlg()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("MpgEncShowSettingDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.MpgEncShowSettingDlg();
			return result;
		}

		/// <summary>
		/// This wrapper enforces no order among MpgEncOpen, MpgEncStart, MpgEncStop and
		/// MpgEncClose. Calling them out of sequence is passed on exactly as called, and any
		/// sequencing rule lives inside the control.
		/// </summary>
		public virtual int MpgEncOpen()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("MpgEncOpen", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.MpgEncOpen();
			return result;
		}

		public virtual int MpgEncClose()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("MpgEncClose", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.MpgEncClose();
			return result;
		}

		public virtual int MpgEncStart()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("MpgEncStart", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.MpgEncStart();
			return result;
		}

		public virtual int MpgEncStop()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("MpgEncStop", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.MpgEncStop();
			return result;
		}

		/// <summary>
		/// nSpeed is handed over without range or sign checks, and DvcrRevTrickPlay below behaves
		/// the same way.
		/// </summary>
		public virtual int DvcrTrickPlay(int nSpeed)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrTrickPlay", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrTrickPlay(nSpeed);
			return result;
		}

		public virtual int DvcrRevTrickPlay(int nSpeed)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrRevTrickPlay", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrRevTrickPlay(nSpeed);
			return result;
		}

		/// <summary>
		/// Like the MpgEnc group, the AviCap open, start, stop and close calls are independent
		/// pass-throughs with no state kept in this class.
		/// </summary>
		public virtual int AviCapOpen()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AviCapOpen", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.AviCapOpen();
			return result;
		}

		public virtual int AviCapClose()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AviCapClose", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.AviCapClose();
			return result;
		}

		public virtual int AviCapStart()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AviCapStart", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.AviCapStart();
			return result;
		}

		public virtual int AviCapStop()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AviCapStop", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.AviCapStop();
			return result;
		}

		public virtual int SaveAsBmpFile()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SaveAsBmpFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.SaveAsBmpFile();
			return result;
		}

		public virtual int SaveAsJpegFile()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SaveAsJpegFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.SaveAsJpegFile();
			return result;
		}

		public virtual int IidcShowProperties()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("IidcShowProperties", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.IidcShowProperties();
			return result;
		}

		/// <summary>
		/// Both the shot type and nMultiCount go to the control unchanged; a zero or negative count
		/// is not rejected on the .NET side.
		/// </summary>
		public virtual int IidcVideoStart(CAMAT1394OCXLib.IidcVideoShotType shotType, int nMultiCount)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("IidcVideoStart", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.IidcVideoStart(shotType, nMultiCount);
			return result;
		}

		public virtual int IidcVideoStop()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("IidcVideoStop", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.IidcVideoStop();
			return result;
		}

		/// <summary>
		/// The ref parameters let the control write results back into the caller's variables. C#
		/// requires them to be assigned first: with int v = 0, f = 0, calling CameraControlGet(p,
		/// ref v, ref f) leaves v and f holding whatever the control stored, or still 0 if it wrote
		/// nothing.
		/// </summary>
		public virtual int CameraControlGet(int property, ref int lValue, ref int flags)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CameraControlGet", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.CameraControlGet(property, ref lValue, ref flags);
			return result;
		}

		/// <summary>
		/// Five ref slots receive the range data in one call. Each must be an assigned local or
		/// field, and the int return value is the only signal of whether they were filled.
		/// </summary>
		public virtual int CameraControlGetRange(int property, ref int pMin, ref int pMax, ref int pSteppingDelta, ref int pDefault, ref int pCapsFlags)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CameraControlGetRange", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.CameraControlGetRange(property, ref pMin, ref pMax, ref pSteppingDelta, ref pDefault, ref pCapsFlags);
			return result;
		}

		/// <summary>
		/// Unlike the getter, the value and flags are passed by value here, so nothing comes back
		/// except the int result.
		/// </summary>
		public virtual int CameraControlSet(int property, int lValue, int flags)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CameraControlSet", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.CameraControlSet(property, lValue, flags);
			return result;
		}

		/// <summary>
		/// Mirrors CameraControlGet but addresses the video-proc-amp group. The same ref rules
		/// apply: the values come back in the caller's variables, and the status comes back as the
		/// return value.
		/// </summary>
		public virtual int VideoProcAmpGet(int property, ref int lValue, ref int flags)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("VideoProcAmpGet", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.VideoProcAmpGet(property, ref lValue, ref flags);
			return result;
		}

		public virtual int VideoProcAmpGetRange(int property, ref int pMin, ref int pMax, ref int pSteppingDelta, ref int pDefault, ref int pCapsFlags)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("VideoProcAmpGetRange", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.VideoProcAmpGetRange(property, ref pMin, ref pMax, ref pSteppingDelta, ref pDefault, ref pCapsFlags);
			return result;
		}

		public virtual int VideoProcAmpSet(int property, int lValue, int flags)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("VideoProcAmpSet", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.VideoProcAmpSet(property, lValue, flags);
			return result;
		}

		/// <summary>
		/// Returns nothing, so the only failure visible from here is an exception, either the
		/// null-ocx guard or one thrown through COM.
		/// </summary>
		public virtual void AboutBox()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.AboutBox();
		}

		/// <summary>
		/// COM properties that take an argument appear as get_ and set_ methods because C#
		/// properties cannot take parameters. The inputSource argument selects which list is
		/// counted.
		/// </summary>
		public virtual int get_InputSourcesCount(CAMAT1394OCXLib.InputSourceType inputSource)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_InputSourcesCount", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.get_InputSourcesCount(inputSource);
			return result;
		}

		/// <summary>
		/// nIndex is not compared with get_InputSourcesCount here, so an index outside 0..count-1
		/// reaches the control as is.
		/// </summary>
		public virtual string get_InputSourceName(CAMAT1394OCXLib.InputSourceType inputSource, int nIndex)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_InputSourceName", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string result = this.ocx.get_InputSourceName(inputSource, nIndex);
			return result;
		}

		public virtual string get_CurrentInputSource(CAMAT1394OCXLib.InputSourceType inputSource)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_CurrentInputSource", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string result = this.ocx.get_CurrentInputSource(inputSource);
			return result;
		}

		/// <summary>
		/// param0 is the new value for the indexed property selected by inputSource, matching the
		/// get_CurrentInputSource reader above.
		/// </summary>
		public virtual void set_CurrentInputSource(CAMAT1394OCXLib.InputSourceType inputSource, string param0)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("set_CurrentInputSource", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.set_CurrentInputSource(inputSource, param0);
		}

		/// <summary>
		/// The mode number is an int chosen by the caller and is not validated here; the bool
		/// result is whatever the control reports.
		/// </summary>
		public virtual bool get_IidcVideoModeAvailable(int lMode)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_IidcVideoModeAvailable", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			bool result = this.ocx.get_IidcVideoModeAvailable(lMode);
			return result;
		}

		public virtual bool get_IidcFrameRateAvailable(int lRate)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_IidcFrameRateAvailable", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			bool result = this.ocx.get_IidcFrameRateAvailable(lRate);
			return result;
		}

		/// <summary>
		/// The overlay flag is forwarded as given. StopInput is a separate, independent call, and
		/// this class tracks no running state between the two.
		/// </summary>
		public virtual int StartInput(bool bUseOverlay)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("StartInput", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.StartInput(bUseOverlay);
			return result;
		}

		public virtual int StopInput()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("StopInput", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.StopInput();
			return result;
		}

		/// <summary>
		/// The Dvcr transport methods below are parameterless pass-throughs, each returning the
		/// control's int result without interpretation.
		/// </summary>
		public virtual int DvcrPlay()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrPlay", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrPlay();
			return result;
		}

		public virtual int DvcrStop()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrStop", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrStop();
			return result;
		}

		public virtual int DvcrPause()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrPause", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrPause();
			return result;
		}

		public virtual int DvcrRewind()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrRewind", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrRewind();
			return result;
		}

		public virtual int DvcrFastFwd()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrFastFwd", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrFastFwd();
			return result;
		}

		public virtual int DvcrRevPlay()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrRevPlay", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrRevPlay();
			return result;
		}

		public virtual int DvcrFastPlay()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrFastPlay", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrFastPlay();
			return result;
		}

		public virtual int DvcrSlowRevPlay()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrSlowRevPlay", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrSlowRevPlay();
			return result;
		}

		public virtual int DvcrSlowPlay()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrSlowPlay", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrSlowPlay();
			return result;
		}

		public virtual int DvcrNextFrame()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DvcrNextFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = this.ocx.DvcrNextFrame();
			return result;
		}
		
		/// <summary>
		/// AxHost calls this to hook up events once the control exists. The multicaster is built
		/// first because the ConnectionPointCookie constructor needs a sink object to register.
		/// typeof(_DCamAt1394Events) picks which connection point of the control is used.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				this.eventMulticaster = new AxCamAt1394EventMulticaster(this);
				// The cookie is kept so DetachSink can later undo this exact registration.
				this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(_DCamAt1394Events));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Disconnecting the cookie ends the connection-point link, after which the control no
		/// longer calls into the multicaster, and so none of the Raise methods fire.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				this.cookie.Disconnect();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// AxHost calls this after the control is created. GetOcx returns the raw COM object, and
		/// the cast narrows it to the _DCamAt1394 interface that every member of this class uses.
		/// If the cast throws, ocx keeps its earlier value, so with no earlier value set, the
		/// guards throw on first use.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				this.ocx = (CAMAT1394OCXLib._DCamAt1394)base.GetOcx();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The field is null whenever nobody is subscribed, since removing the last handler yields
		/// null, so the check keeps a raise with no listeners from doing anything.
		/// </summary>
		internal void RaiseOnSync(object sender, EventArgs e)
		{
			if (this.a != null)
			{
				this.a(sender, e);
			}
		}

		public event EventHandler Sync
		{
			// Synchronized locks on this instance for the add, so two threads subscribing at once
			// cannot both read the old list and lose one handler. Delegate.Combine builds a new
			// list: adding h1 then h2 gives h1,h2 in that call order.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.a = (EventHandler)Delegate.Combine(this.a, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Delegate.Remove takes out the last matching entry: removing h1 from h1,h2 leaves
				// h2, removing h2 then gives null, and removing a handler that is not present
				// leaves the list unchanged.
				this.a = (EventHandler)Delegate.Remove(this.a, value);
			}
		}

		/// <summary>
		/// Handlers receive the same argument object one after another, in subscription order.
		/// </summary>
		internal void RaiseOnMpgEncError(object sender, _DCamAt1394Events_MpgEncErrorEvent e)
		{
			if (this.b != null)
			{
				this.b(sender, e);
			}
		}

		public event _DCamAt1394Events_MpgEncErrorEventHandler MpgEncError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Same locking and combining as for Sync, but typed to the MpgEncError handler
				// delegate.
				this.b = (_DCamAt1394Events_MpgEncErrorEventHandler)Delegate.Combine(this.b, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.b = (_DCamAt1394Events_MpgEncErrorEventHandler)Delegate.Remove(this.b, value);
			}
		}

		/// <summary>
		/// Same null-guarded invoke as RaiseOnSync, using the plain EventHandler signature.
		/// </summary>
		internal void RaiseOnDeviceLost(object sender, EventArgs e)
		{
			if (this.c != null)
			{
				this.c(sender, e);
			}
		}

		public event EventHandler DeviceLost
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Same locked combine as for Sync; the remove accessor below mirrors it.
				this.c = (EventHandler)Delegate.Combine(this.c, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.c = (EventHandler)Delegate.Remove(this.c, value);
			}
		}
	}

	/// <summary>
	/// Carries the two values reported with an MpgEncError event. It does not derive from
	/// EventArgs, so it is passed as its own type through the matching delegate below.
	/// </summary>
	public class _DCamAt1394Events_MpgEncErrorEvent
	{

		/// <summary>
		/// Public mutable fields are shared by every handler of a single raise, so a change made by
		/// one handler is seen by the handlers after it.
		/// </summary>
		public int lErrNo;

		public string bstrErrString;

		/// <summary>
		/// The constructor only copies its two arguments into the fields, with no checks, so a null
		/// string stays null.
		/// </summary>
		public _DCamAt1394Events_MpgEncErrorEvent(int lErrNo, string bstrErrString)
		{
			this.lErrNo = lErrNo;
			this.bstrErrString = bstrErrString;
		}
	}

	/// <summary>
	/// Signature used by the MpgEncError event and its raise method; the second argument is the
	/// error object defined above, not an EventArgs.
	/// </summary>
	public delegate void _DCamAt1394Events_MpgEncErrorEventHandler(object sender, _DCamAt1394Events_MpgEncErrorEvent e);
}
