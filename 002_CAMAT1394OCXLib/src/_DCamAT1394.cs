/*
 * Declares the COM dispatch contract for a capture control and the types that travel with it: the
 * enums passed as property and argument values, the _DCamAt1394 interface for inputs, preview,
 * tape transport, MPEG encoding, AVI capture, still images and IIDC camera features, and an event
 * interface with a sink class. Each call is bound to the control by the DispId on its member, not
 * by member order, so the ids must stay as they are. Events run the other way: the control calls a
 * method on _DCamAt1394Events_SinkHelper, which forwards it to a delegate field when one is set.
 */
using System;
using System.Runtime.InteropServices;

namespace CAMAT1394OCXLib {
	/// <summary>
	/// Frame rates are numbered 0 to 5 in rising order, each step doubling the rate in the name,
	/// from 1.875 up to 60 frames per second. As with every enum here, the numeric value is what
	/// crosses the COM boundary, so renumbering a member changes what the control receives.
	/// </summary>
	[Guid("F550BF78-1EAF-43BC-87C0-432DBFFFBE9C")]
	public enum IidcFrameRateType {
		IIDCFRATE_1_875FPS = 0,
		IIDCFRATE_3_75FPS = 1,
		IIDCFRATE_7_5FPS = 2,
		IIDCFRATE_15FPS = 3,
		IIDCFRATE_30FPS = 4,
		IIDCFRATE_60FPS = 5,
	}

	[Guid("C0A5CC79-9903-43DB-81CB-5CF075A50AA5")]
	public enum JpegModeType {
		JPEGMODE_BASELINE = 0,
		JPEGMODE_PROGRESSIVE = 1,
	}

	/// <summary>
	/// The numbers are list positions, not ratios: ASPECT_16_9 is sent as 2, not as anything
	/// derived from 16 and 9.
	/// </summary>
	[Guid("EEA22C40-F47F-40E2-9387-31A343D62F77")]
	public enum MpgEncAspectType {
		ASPECT_SQUARE = 0,
		ASPECT_4_3 = 1,
		ASPECT_16_9 = 2,
		ASPECT_221_100 = 3,
		ASPECT_CCIR601_625 = 4,
		ASPECT_CCIR601_525 = 5,
	}

	/// <summary>
	/// IidcVideoStart receives one of these as ShotType together with a separate nMultiCount
	/// argument.
	/// </summary>
	[Guid("807EDC1E-43E2-452B-ABF3-85C6AE4A2E21")]
	public enum IidcVideoShotType {
		IIDCVIDEO_CONTINUE = 0,
		IIDCVIDEO_ONESHOT = 1,
		IIDCVIDEO_MULTISHOT = 2,
	}

	[Guid("32BB95AC-EA52-4FE3-A6A6-00C9D84FA8F5")]
	public enum MpgEncAudioFormatType {
		AUDIO_MPEG1 = 0,
		AUDIO_WAVE = 1,
		AUDIO_AIFF = 2,
	}

	[Guid("743E80FB-EED1-4F0A-A656-087480FADA67")]
	public enum MpgEncAudioModeType {
		AUDIOMODE_MONO = 0,
		AUDIOMODE_STEREO = 1,
		AUDIOMODE_JSTEREO = 2,
		AUDIOMODE_DUALCH = 3,
	}

	/// <summary>
	/// Sample rates are listed from highest to lowest, so a larger value means a lower rate:
	/// AUDIOSMPL_48K is 0 and AUDIOSMPL_32K is 2.
	/// </summary>
	[Guid("7DD884A1-0194-49A1-ACA2-E1893BEA6654")]
	public enum MpgEncAudioSampleType {
		AUDIOSMPL_48K = 0,
		AUDIOSMPL_44K = 1,
		AUDIOSMPL_32K = 2,
	}

	[Guid("E94B2F36-6054-46BE-B083-6A65E309A0FA")]
	public enum MpgEncIntraDcType {
		INTRADC_8BIT = 0,
		INTRADC_9BIT = 1,
		INTRADC_10BIT = 2,
	}

	/// <summary>
	/// The value is an index, not the bitrate: MPABITRATE_128BPS is sent as 3, so code that needs
	/// the rate must map from the member, not do arithmetic on the value.
	/// </summary>
	[Guid("11DEAFF2-16E1-4205-815B-A8BDC087A60E")]
	public enum MpgEncMpeg1AudioBitrateType {
		MPABITRATE_64BPS = 0,
		MPABITRATE_96BPS = 1,
		MPABITRATE_112BPS = 2,
		MPABITRATE_128BPS = 3,
		MPABITRATE_160BPS = 4,
		MPABITRATE_192BPS = 5,
		MPABITRATE_224BPS = 6,
		MPABITRATE_256BPS = 7,
		MPABITRATE_320BPS = 8,
		MPABITRATE_384BPS = 9,
	}

	[Guid("33FFA4B8-64D0-40C2-827F-BC8514DF7AC9")]
	public enum MpgEncResolutionType {
		ENCRESOLUTION_FULL = 0,
		ENCRESOLUTION_HALF_HORZ = 1,
		ENCRESOLUTION_HALF_VERT = 2,
		ENCRESOLUTION_HALF = 3,
	}

	[Guid("67606E00-D063-40A8-A846-9E1ECCF9E88F")]
	public enum MpgEncStreamFormatType {
		STREAM_MPEG2_ES = 0,
		STREAM_MPEG2_PS = 1,
		STREAM_MPEG1_ES = 2,
		STREAM_MPEG1_SS = 3,
	}

	/// <summary>
	/// Selects which device list get_InputSourcesCount, get_InputSourceName and the
	/// CurrentInputSource pair operate on.
	/// </summary>
	[Guid("1233DD0E-1B09-4155-9E72-B2791FB63F76")]
	public enum InputSourceType {
		INPUT_DVCR = 0,
		INPUT_IIDC = 1,
		INPUT_WDMVIDEOCAPDEV = 2,
		INPUT_WDMAUDIOCAPDEV = 3,
	}

	[Guid("C68F0602-33D2-4D34-AF38-E3228B14CFA1")]
	public enum DvResolutionType {
		DVPREVIEWRESOLUTION_FULL = 0,
		DVPREVIEWRESOLUTION_HALF = 1,
		DVPREVIEWRESOLUTION_QUARTER = 2,
		DVPREVIEWRESOLUTION_DC = 3,
	}

	/// <summary>
	/// This enum and AviCapStatusType use the same three-step numbering: 0 stopped, 1 ready, 2
	/// running.
	/// </summary>
	[Guid("44D6FF20-A80B-4295-B607-A7717709AF04")]
	public enum MpgEncStatusType {
		ENCSTS_STOP = 0,
		ENCSTS_READY = 1,
		ENCSTS_ENCODING = 2,
	}

	/// <summary>
	/// Tape states run from 0 to 14, with DVSTS_NOCASSETTE at 0 and DVSTS_UNDEFINED as the last
	/// value, so a range check on a received status spans 0 through 14.
	/// </summary>
	[Guid("B2E8BB60-1B96-402D-AAAE-5B15392D9F7C")]
	public enum DvcrStatusType {
		DVSTS_NOCASSETTE = 0,
		DVSTS_STOP = 1,
		DVSTS_PLAY = 2,
		DVSTS_PLAYSLOW = 3,
		DVSTS_PLAYFAST = 4,
		DVSTS_REVPLAY = 5,
		DVSTS_REVPLAYSLOW = 6,
		DVSTS_REVPLAYFAST = 7,
		DVSTS_PAUSE = 8,
		DVSTS_REWIND = 9,
		DVSTS_FASTFWD = 10,
		DVSTS_STEPFWD = 11,
		DVSTS_STEPREV = 12,
		DVSTS_RECORD = 13,
		DVSTS_UNDEFINED = 14,
	}

	[Guid("229553D5-9FC4-4ED6-A011-0ACFD0A3BB44")]
	public enum AviCapStatusType {
		AVICAPSTS_STOP = 0,
		AVICAPSTS_READY = 1,
		AVICAPSTS_CAPTURING = 2,
	}

	/// <summary>
	/// Mode numbers follow neither resolution nor pixel format: YMONO16 at 800x600 is 13, after the
	/// 1024x768 modes at 10 to 12, so compare modes by member, never by numeric order.
	/// </summary>
	[Guid("823B4499-2841-4B22-9408-CF5E6B7E79ED")]
	public enum IidcVideoModeType {
		IIDCVIDEOMODE_YUV444_160X120 = 0,
		IIDCVIDEOMODE_YUV422_320X240 = 1,
		IIDCVIDEOMODE_YUV411_640X480 = 2,
		IIDCVIDEOMODE_YUV422_640X480 = 3,
		IIDCVIDEOMODE_RGB_640X480 = 4,
		IIDCVIDEOMODE_YMONO_640X480 = 5,
		IIDCVIDEOMODE_YMONO16_640X480 = 6,
		IIDCVIDEOMODE_YUV422_800X600 = 7,
		IIDCVIDEOMODE_RGB_800X600 = 8,
		IIDCVIDEOMODE_YMONO_800X600 = 9,
		IIDCVIDEOMODE_YUV422_1024X768 = 10,
		IIDCVIDEOMODE_RGB_1024X768 = 11,
		IIDCVIDEOMODE_YMONO_1024X768 = 12,
		IIDCVIDEOMODE_YMONO16_800X600 = 13,
		IIDCVIDEOMODE_YMONO16_1024X768 = 14,
		IIDCVIDEOMODE_YUV422_1280X960 = 15,
		IIDCVIDEOMODE_RGB_1280X960 = 16,
		IIDCVIDEOMODE_YMONO_1280X960 = 17,
		IIDCVIDEOMODE_YUV422_1600X1200 = 18,
		IIDCVIDEOMODE_RGB_1600X1200 = 19,
		IIDCVIDEOMODE_YMONO_1600X1200 = 20,
		IIDCVIDEOMODE_YMONO16_1280X960 = 21,
		IIDCVIDEOMODE_YMONO16_1600X1200 = 22,
	}

	[Guid("4C85A38F-E76B-4B39-A047-E9B71A5E653A")]
	public enum InputPreviewModeType {
		PREVIEW_WINDOW = 0,
		PREVIEW_CONTROL = 1,
	}

	/// <summary>
	/// Dispatch-only interface: every property and method is invoked through IDispatch with the
	/// DispId given on it, and the hidden flag keeps it out of type browsers.
	/// </summary>
	[ComImport]
	[Guid("657D5A1C-7A9C-40AB-87B6-88E737C20C53")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface _DCamAt1394 {
		/// <summary>
		/// DispIds 1 to 3 are reused by the event interface below without conflict, since dispatch
		/// ids are scoped to their own interface.
		/// </summary>
		[DispId(1)]
		InputPreviewModeType PreviewMode { get; set; }
		[DispId(2)]
		bool InputPreviewVideo { get; set; }
		[DispId(3)]
		bool InputPreviewAudio { get; set; }
		[DispId(4)]
		int InputVideoWidth { get; set; }
		[DispId(5)]
		int InputVideoHeight { get; set; }
		[DispId(6)]
		short InputAudioLevelL { get; set; }
		[DispId(7)]
		short InputAudioLevelR { get; set; }
		[DispId(8)]
		DvcrStatusType DvcrStatus { get; set; }
		[DispId(9)]
		int DvcrPosTC { get; set; }
		/// <summary>
		/// String properties like this one are marshalled as BSTR in both directions, so the
		/// interop layer converts between the managed string and the COM string on every get and
		/// set.
		/// </summary>
		[DispId(10)]
		string DvcrPosTCString { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(11)]
		MpgEncStatusType MpgEncStatus { get; set; }
		[DispId(12)]
		int MpgEncStoredFramesCount { get; set; }
		[DispId(13)]
		int DroppedFramesCount { get; set; }
		[DispId(14)]
		MpgEncStreamFormatType MpgEncStreamFormat { get; set; }
		[DispId(15)]
		int MpgEncPackSize { get; set; }
		[DispId(16)]
		string MpgEncVideoOutputFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(17)]
		int MpgEncVideoBitrate { get; set; }
		[DispId(18)]
		bool MpgEncAddSeqEndCode { get; set; }
		[DispId(19)]
		bool MpgEncTopFieldFirst { get; set; }
		[DispId(20)]
		bool MpgEncProgressiveFrame { get; set; }
		[DispId(21)]
		bool MpgEncLinearQScale { get; set; }
		[DispId(22)]
		bool MpgEncZigZagScan { get; set; }
		[DispId(23)]
		bool MpgEncFastEncode { get; set; }
		[DispId(24)]
		MpgEncAspectType MpgEncAspectMode { get; set; }
		[DispId(25)]
		MpgEncIntraDcType MpgEncIntraDCPred { get; set; }
		[DispId(26)]
		int MpgEncGOPTimecode { get; set; }
		[DispId(27)]
		string MpgEncGOPTimecodeString { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(28)]
		bool MpgEncGOPTimecodeDropFrame { get; set; }
		[DispId(29)]
		bool MpgEncAudioOutput { get; set; }
		[DispId(30)]
		string MpgEncAudioOutputFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(31)]
		MpgEncAudioFormatType MpgEncAudioFormat { get; set; }
		[DispId(32)]
		MpgEncMpeg1AudioBitrateType MpgEncMpeg1AudioBitrate { get; set; }
		[DispId(33)]
		MpgEncAudioModeType MpgEncAudioMode { get; set; }
		[DispId(34)]
		MpgEncAudioSampleType MpgEncAudioSamplesPerSec { get; set; }
		[DispId(35)]
		bool MpgEncMpeg1AudioCRC { get; set; }
		[DispId(36)]
		DvResolutionType DvcrPreviewResolution { get; set; }
		/// <summary>
		/// Each IIDC feature occupies its own block of DispIds, starting with an Available flag and
		/// a RangeMin and RangeMax pair; the blocks differ in which OnOff, Auto, OnePush and
		/// capability flags they declare, so check the block for a feature before assuming a member
		/// exists.
		/// </summary>
		[DispId(48)]
		bool IidcBrightnessAvailable { get; set; }
		[DispId(52)]
		int IidcBrightnessRangeMin { get; set; }
		[DispId(53)]
		int IidcBrightnessRangeMax { get; set; }
		[DispId(55)]
		bool IidcBrightnessAuto { get; set; }
		[DispId(57)]
		int IidcBrightnessValue { get; set; }
		[DispId(58)]
		bool IidcAutoExposureAvailable { get; set; }
		[DispId(62)]
		int IidcAutoExposureRangeMin { get; set; }
		[DispId(63)]
		int IidcAutoExposureRangeMax { get; set; }
		[DispId(65)]
		bool IidcAutoExposureAuto { get; set; }
		[DispId(67)]
		int IidcAutoExposureValue { get; set; }
		[DispId(68)]
		bool IidcSharpnessAvailable { get; set; }
		[DispId(72)]
		int IidcSharpnessRangeMin { get; set; }
		[DispId(73)]
		int IidcSharpnessRangeMax { get; set; }
		[DispId(74)]
		bool IidcSharpnessOnOff { get; set; }
		[DispId(75)]
		bool IidcSharpnessAuto { get; set; }
		[DispId(76)]
		bool IidcSharpnessOnePush { get; set; }
		[DispId(77)]
		int IidcSharpnessValue { get; set; }
		[DispId(78)]
		bool IidcWhiteBalanceAvailable { get; set; }
		[DispId(79)]
		bool IidcWhiteBalanceOnOffAvailable { get; set; }
		[DispId(80)]
		bool IidcWhiteBalanceAutoAvailable { get; set; }
		[DispId(81)]
		bool IidcWhiteBalanceOnePushAvailable { get; set; }
		[DispId(82)]
		int IidcWhiteBalanceRangeMin { get; set; }
		[DispId(83)]
		int IidcWhiteBalanceRangeMax { get; set; }
		[DispId(84)]
		bool IidcWhiteBalanceOnOff { get; set; }
		[DispId(85)]
		bool IidcWhiteBalanceAuto { get; set; }
		[DispId(86)]
		bool IidcWhiteBalanceOnePush { get; set; }
		/// <summary>
		/// White balance carries two values, UB and VR, where the other features carry a single
		/// Value.
		/// </summary>
		[DispId(87)]
		int IidcWhiteBalanceValueUB { get; set; }
		[DispId(88)]
		int IidcWhiteBalanceValueVR { get; set; }
		[DispId(89)]
		bool IidcHueAvailable { get; set; }
		[DispId(90)]
		bool IidcHueOnOffAvailable { get; set; }
		[DispId(91)]
		bool IidcHueAutoAvailable { get; set; }
		[DispId(92)]
		bool IidcHueOnePushAvailable { get; set; }
		[DispId(93)]
		int IidcHueRangeMin { get; set; }
		[DispId(94)]
		int IidcHueRangeMax { get; set; }
		[DispId(95)]
		bool IidcHueOnOff { get; set; }
		[DispId(96)]
		bool IidcHueAuto { get; set; }
		[DispId(97)]
		bool IidcHueOnePush { get; set; }
		[DispId(98)]
		int IidcHueValue { get; set; }
		[DispId(99)]
		bool IidcSaturationAvailable { get; set; }
		[DispId(100)]
		bool IidcSaturationOnOffAvailable { get; set; }
		[DispId(101)]
		bool IidcSaturationAutoAvailable { get; set; }
		[DispId(102)]
		bool IidcSaturationOnePushAvailable { get; set; }
		[DispId(103)]
		int IidcSaturationRangeMin { get; set; }
		[DispId(104)]
		int IidcSaturationRangeMax { get; set; }
		[DispId(105)]
		bool IidcSaturationOnOff { get; set; }
		[DispId(106)]
		bool IidcSaturationAuto { get; set; }
		[DispId(107)]
		bool IidcSaturationOnePush { get; set; }
		[DispId(108)]
		int IidcSaturationValue { get; set; }
		[DispId(109)]
		bool IidcGammaAvailable { get; set; }
		[DispId(110)]
		bool IidcGammaOnOffAvailable { get; set; }
		[DispId(111)]
		bool IidcGammaAutoAvailable { get; set; }
		[DispId(112)]
		bool IidcGammaOnePushAvailable { get; set; }
		[DispId(113)]
		int IidcGammaRangeMin { get; set; }
		[DispId(114)]
		int IidcGammaRangeMax { get; set; }
		[DispId(115)]
		bool IidcGammaOnOff { get; set; }
		[DispId(116)]
		bool IidcGammaAuto { get; set; }
		[DispId(117)]
		bool IidcGammaOnePush { get; set; }
		[DispId(118)]
		int IidcGammaValue { get; set; }
		[DispId(119)]
		bool IidcShutterAvailable { get; set; }
		[DispId(120)]
		bool IidcShutterOnOffAvailable { get; set; }
		[DispId(121)]
		bool IidcShutterAutoAvailable { get; set; }
		[DispId(122)]
		bool IidcShutterOnePushAvailable { get; set; }
		[DispId(123)]
		int IidcShutterRangeMin { get; set; }
		[DispId(124)]
		int IidcShutterRangeMax { get; set; }
		[DispId(125)]
		bool IidcShutterOnOff { get; set; }
		[DispId(126)]
		bool IidcShutterAuto { get; set; }
		[DispId(127)]
		bool IidcShutterOnePush { get; set; }
		[DispId(128)]
		int IidcShutterValue { get; set; }
		[DispId(129)]
		bool IidcGainAvailable { get; set; }
		[DispId(130)]
		bool IidcGainOnOffAvailable { get; set; }
		[DispId(131)]
		bool IidcGainAutoAvailable { get; set; }
		[DispId(132)]
		bool IidcGainOnePushAvailable { get; set; }
		[DispId(133)]
		int IidcGainRangeMin { get; set; }
		[DispId(134)]
		int IidcGainRangeMax { get; set; }
		[DispId(135)]
		bool IidcGainOnOff { get; set; }
		[DispId(136)]
		bool IidcGainAuto { get; set; }
		[DispId(137)]
		bool IidcGainOnePush { get; set; }
		[DispId(138)]
		int IidcGainValue { get; set; }
		[DispId(139)]
		bool IidcIrisAvailable { get; set; }
		[DispId(140)]
		bool IidcIrisOnOffAvailable { get; set; }
		[DispId(141)]
		bool IidcIrisAutoAvailable { get; set; }
		[DispId(142)]
		bool IidcIrisOnePushAvailable { get; set; }
		[DispId(143)]
		int IidcIrisRangeMin { get; set; }
		[DispId(144)]
		int IidcIrisRangeMax { get; set; }
		[DispId(145)]
		bool IidcIrisOnOff { get; set; }
		[DispId(220)]
		int IidcOpticalFilterValue { get; set; }
		[DispId(221)]
		string ImageFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(222)]
		JpegModeType JpegMode { get; set; }
		[DispId(223)]
		short JpegQuality { get; set; }
		[DispId(258)]
		int PreviewHwnd { get; set; }
		[DispId(259)]
		int PreviewX { get; set; }
		[DispId(260)]
		int PreviewY { get; set; }
		[DispId(261)]
		int PreviewW { get; set; }
		[DispId(262)]
		int PreviewH { get; set; }
		[DispId(263)]
		bool DisplayMixImage { get; set; }
		[DispId(264)]
		string MixImageFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(265)]
		double VideoFps { get; set; }
		/// <summary>
		/// Methods with the get_ or set_ prefix are parameterized property accessors: C# interfaces
		/// cannot declare named properties that take arguments, so each one appears as a method
		/// carrying the property's DispId.
		/// </summary>
		[DispId(253)]
		int get_InputSourcesCount(InputSourceType InputSource);
		[DispId(254)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_InputSourceName(InputSourceType InputSource, int nIndex);
		[DispId(255)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_CurrentInputSource(InputSourceType InputSource);
		/// <summary>
		/// Shares DispId 255 with get_CurrentInputSource above: the two methods are the read and
		/// write halves of one property indexed by InputSource, with p1 as the value written.
		/// </summary>
		[DispId(255)]
		void set_CurrentInputSource(InputSourceType InputSource, [MarshalAs(UnmanagedType.BStr)] string p1);
		/// <summary>
		/// Both availability queries take a plain int; to pass an IidcVideoModeType or
		/// IidcFrameRateType member, cast it to int explicitly.
		/// </summary>
		[DispId(256)]
		bool get_IidcVideoModeAvailable(int lMode);
		[DispId(257)]
		bool get_IidcFrameRateAvailable(int lRate);
		/// <summary>
		/// The action methods from here on return an int from the control; nothing in this
		/// declaration gives the codes a meaning, so callers should not assume which value means
		/// success.
		/// </summary>
		[DispId(224)]
		int StartInput(bool bUseOverlay);
		[DispId(225)]
		int StopInput();
		[DispId(226)]
		int DvcrPlay();
		[DispId(227)]
		int DvcrStop();
		[DispId(228)]
		int DvcrPause();
		[DispId(229)]
		int DvcrRewind();
		[DispId(230)]
		int DvcrFastFwd();
		[DispId(231)]
		int DvcrRevPlay();
		[DispId(232)]
		int DvcrFastPlay();
		[DispId(233)]
		int DvcrSlowRevPlay();
		[DispId(234)]
		int DvcrSlowPlay();
		[DispId(235)]
		int DvcrNextFrame();
		[DispId(236)]
		int DvcrPrevFrame();
		[DispId(237)]
		int MpgEncShowSettingDlg();
		[DispId(238)]
		int MpgEncOpen();
		[DispId(239)]
		int MpgEncClose();
		[DispId(240)]
		int MpgEncStart();
		[DispId(241)]
		int MpgEncStop();
		[DispId(242)]
		int DvcrTrickPlay(int nSpeed);
		[DispId(243)]
		int DvcrRevTrickPlay(int nSpeed);
		[DispId(244)]
		int AviCapOpen();
		[DispId(245)]
		int AviCapClose();
		[DispId(246)]
		int AviCapStart();
		[DispId(247)]
		int AviCapStop();
		[DispId(248)]
		int SaveAsBmpFile();
		[DispId(249)]
		int SaveAsJpegFile();
		[DispId(250)]
		int IidcShowProperties();
		[DispId(251)]
		int IidcVideoStart(IidcVideoShotType ShotType, int nMultiCount);
		[DispId(252)]
		int IidcVideoStop();
		/// <summary>
		/// The ref parameters are filled in by the control, so the caller supplies the variables
		/// and reads the results back after the call; Property and Flags are plain ints here, and
		/// the same shape repeats for the VideoProcAmp trio.
		/// </summary>
		[DispId(266)]
		int CameraControlGet(int Property, ref int lValue, ref int Flags);
		[DispId(267)]
		int CameraControlGetRange(int Property, ref int pMin, ref int pMax, ref int pSteppingDelta, ref int pDefault, ref int pCapsFlags);
		[DispId(268)]
		int CameraControlSet(int Property, int lValue, int Flags);
		[DispId(269)]
		int VideoProcAmpGet(int Property, ref int lValue, ref int Flags);
		[DispId(270)]
		int VideoProcAmpGetRange(int Property, ref int pMin, ref int pMax, ref int pSteppingDelta, ref int pDefault, ref int pCapsFlags);
		[DispId(271)]
		int VideoProcAmpSet(int Property, int lValue, int Flags);
		/// <summary>
		/// -552 is the standard COM dispatch id for an about box, so hosts that offer an About
		/// command reach this method by that id.
		/// </summary>
		[DispId(-552)]
		void AboutBox();
	}

	/// <summary>
	/// Outgoing event interface: the control calls these three methods on the object registered to
	/// receive its events, matched by DispId.
	/// </summary>
	[ComImport]
	[Guid("5F051328-BF7C-40A6-BD8C-9786A66AE156")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DCamAt1394Events {
		[DispId(1)]
		void Sync();
		[DispId(2)]
		void MpgEncError(int lErrNo, [MarshalAs(UnmanagedType.BStr)] string bstrErrString);
		[DispId(3)]
		void DeviceLost();
	}

	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed partial class _DCamAt1394Events_SinkHelper : _DCamAt1394Events {
		/// <summary>
		/// Each handler forwards the event to its delegate field when one is set and otherwise does
		/// nothing, so an event with no subscriber is dropped. ClassInterfaceType.None means COM
		/// sees only _DCamAt1394Events on this class.
		/// </summary>
		public void Sync() {
			if (m_SyncDelegate != null) {
				m_SyncDelegate();
			}
		}

		/// <summary>
		/// Arguments pass through unchanged: a and b become lErrNo and bstrErrString of the
		/// delegate.
		/// </summary>
		public void MpgEncError(int a, string b) {
			if (m_MpgEncErrorDelegate != null) {
				m_MpgEncErrorDelegate(a, b);
			}
		}

		public void DeviceLost() {
			if (m_DeviceLostDelegate != null) {
				m_DeviceLostDelegate();
			}
		}

		/// <summary>
		/// Being internal, the constructor is only reachable from this assembly; a new sink starts
		/// with a zero cookie and no delegates, so no event reaches a handler until a delegate
		/// field is assigned.
		/// </summary>
		internal _DCamAt1394Events_SinkHelper() {
			m_dwCookie = 0;
			m_SyncDelegate = null;
			m_MpgEncErrorDelegate = null;
			m_DeviceLostDelegate = null;
		}

		/// <summary>
		/// The cookie and the delegate fields are public so the code holding the sink can set them
		/// directly; nothing in this class reads m_dwCookie.
		/// </summary>
		public int m_dwCookie;
		public _DCamAt1394Events_SyncEventHandler m_SyncDelegate;
		public _DCamAt1394Events_MpgEncErrorEventHandler m_MpgEncErrorDelegate;
		public _DCamAt1394Events_DeviceLostEventHandler m_DeviceLostDelegate;
	}

	/// <summary>
	/// Each delegate matches the parameter list of its event method, which lets the sink forward
	/// calls without any conversion.
	/// </summary>
	public delegate void _DCamAt1394Events_SyncEventHandler();
	public delegate void _DCamAt1394Events_MpgEncErrorEventHandler(int lErrNo, string bstrErrString);
	public delegate void _DCamAt1394Events_DeviceLostEventHandler();
}
