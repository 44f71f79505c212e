/*
 * Hosts a COM control, identified by the CLSID in the class attribute and the constructor, as a
 * Windows Forms AxHost so it can sit on a form. Each property shown checks that the ocx field
 * holds the control's interface, then reads or writes the member of the same name on it, and
 * throws AxHost.InvalidActiveXStateException while ocx is null. This wrapper neither caches nor
 * validates values, so each get reaches the control and each set is passed to it at once. The
 * properties cover preview settings, input video size and audio levels, Dvcr status and position,
 * and a large MpgEnc group of settings.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace AxCAMAT1394OCXLib
{

    [DefaultEvent("Sync"), AxHost.Clsid("{9ba9a19f-9aed-430a-b771-e8a1b9d6e480}"), DesignTimeVisible(true)]
    public partial class AxCamAt1394 : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Typed interface to the hosted control. Every property below dereferences it and treats
        /// null as "not yet available", so while it is null every one of them throws instead of
        /// forwarding.
        /// </summary>
        private CAMAT1394OCXLib._DCamAt1394 ocx;
        private AxCamAt1394EventMulticaster eventMulticaster;
        /// <summary>
        /// AxHost.ConnectionPointCookie is the AxHost type that holds a connection between an event
        /// sink and a COM connection point. Disconnecting through it stops delivery of the
        /// control's events to that sink.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        private System.EventHandler a;
        private _DCamAt1394Events_MpgEncErrorEventHandler b;
        private System.EventHandler c;
        /// <summary>
        /// Passes the control's CLSID to AxHost as a string without braces, which AxHost uses to
        /// create the COM object. It is the same GUID as the one in the AxHost.Clsid attribute on
        /// the class.
        /// </summary>
        public AxCamAt1394()
            : base("9ba9a19f-9aed-430a-b771-e8a1b9d6e480")
        { 
            // Registers AboutBox as the delegate that AxHost invokes when an about box is
            // requested for this control.
            SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
        }

        /// <summary>
        /// Hidden stops the Windows Forms designer from writing this property into generated
        /// initialization code, so no value for it is kept there. DispId(1) ties it to dispatch
        /// member 1 of the control's interface, and the interop enum value passes through
        /// unchanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(1)]
        public virtual CAMAT1394OCXLib.InputPreviewModeType PreviewMode
        {
            get
            {
                // The null check runs on every access, so a read or write before ocx holds the
                // control's interface fails here with a descriptive exception rather than a
                // NullReferenceException.
                if (ocx == null)
                {
                    // The exception carries the property name and PropertyGet, which lets a
                    // handler tell a failed read from a failed write of the same property.
                    throw new AxHost.InvalidActiveXStateException("PreviewMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Returns the control's current value on each read. Nothing is cached, so two
                // reads can differ if the control changes the value in between.
                return ocx.PreviewMode;
            }
            set
            {
                // The setter repeats the getter's guard because it can be reached on its own, for
                // example by an assignment made before the control is ready.
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PreviewMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The value is forwarded without range or enum checks. Any rejection of it, and
                // any exception that results, comes from the control and propagates to the caller,
                // since nothing here catches it.
                ocx.PreviewMode = value;
            }
        }


        /// <summary>
        /// DispId(2). This bool flag is forwarded as is. Like every property here it is hidden from
        /// designer serialization, so it has to be set in code once ocx is available for it to take
        /// effect.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(2)]
        public virtual bool InputPreviewVideo
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputPreviewVideo", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.InputPreviewVideo;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputPreviewVideo", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.InputPreviewVideo = value;
            }
        }


        /// <summary>
        /// DispId(3). Same shape as InputPreviewVideo: a bool read from and written to the control
        /// directly, with the same null guard and this property's name in the exception.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(3)]
        public virtual bool InputPreviewAudio
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputPreviewAudio", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.InputPreviewAudio;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputPreviewAudio", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.InputPreviewAudio = value;
            }
        }


        /// <summary>
        /// DispId(4). The width is an int passed straight through. The wrapper accepts zero or
        /// negative numbers and leaves any limit to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(4)]
        public virtual int InputVideoWidth
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputVideoWidth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.InputVideoWidth;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputVideoWidth", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.InputVideoWidth = value;
            }
        }


        /// <summary>
        /// DispId(5). Pairs with InputVideoWidth at DispId 4. Each is a separate COM call, so
        /// setting both takes two calls, and between them the control holds the new width with the
        /// old height.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(5)]
        public virtual int InputVideoHeight
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputVideoHeight", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.InputVideoHeight;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputVideoHeight", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.InputVideoHeight = value;
            }
        }


        /// <summary>
        /// DispId(6). Typed short, so only -32768 to 32767 can be passed. An int must be cast
        /// first, and an unchecked cast of a larger number wraps: 40000 becomes 40000 - 65536 =
        /// -25536.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(6)]
        public virtual short InputAudioLevelL
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputAudioLevelL", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.InputAudioLevelL;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputAudioLevelL", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.InputAudioLevelL = value;
            }
        }


        /// <summary>
        /// DispId(7). Counterpart of InputAudioLevelL with the same short range. The two levels are
        /// read and written independently, and this wrapper never sets one from the other.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(7)]
        public virtual short InputAudioLevelR
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputAudioLevelR", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.InputAudioLevelR;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("InputAudioLevelR", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.InputAudioLevelR = value;
            }
        }


        /// <summary>
        /// DispId(8). DvcrStatus has a setter as well as a getter here. Whether the control acts on
        /// a written status is up to the control, because the wrapper only forwards it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(8)]
        public virtual CAMAT1394OCXLib.DvcrStatusType DvcrStatus
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrStatus", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DvcrStatus;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrStatus", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.DvcrStatus = value;
            }
        }

        /// <summary>
        /// DispId(9). DvcrPosTC is exposed as an int. Its string form is a separate property at
        /// DispId 10, and this wrapper does no conversion between the two.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(9)]
        public virtual int DvcrPosTC
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrPosTC", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DvcrPosTC;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrPosTC", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.DvcrPosTC = value;
            }
        }


        /// <summary>
        /// DispId(10). The string is forwarded unchanged, including null or empty values. Any
        /// parsing or format check of the text is left to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(10)]
        public virtual string DvcrPosTCString
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrPosTCString", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DvcrPosTCString;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrPosTCString", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.DvcrPosTCString = value;
            }
        }


        /// <summary>
        /// DispId(11). MpgEncStatus uses its own interop enum type. Each read makes one call into
        /// the control, because nothing is stored here, so polling it costs one COM call per poll.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(11)]
        public virtual CAMAT1394OCXLib.MpgEncStatusType MpgEncStatus
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncStatus", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncStatus;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncStatus", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncStatus = value;
            }
        }


        /// <summary>
        /// DispId(12). An int count read from the control on demand. As an int it cannot report
        /// more than 2147483647.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(12)]
        public virtual int MpgEncStoredFramesCount
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncStoredFramesCount", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncStoredFramesCount;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncStoredFramesCount", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The wrapper lets a count be written back as well. What a written value means is
                // decided by the control.
                ocx.MpgEncStoredFramesCount = value;
            }
        }


        /// <summary>
        /// DispId(13). DroppedFramesCount follows the same int pass-through pattern as
        /// MpgEncStoredFramesCount at DispId 12, with its own name in the exception.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(13)]
        public virtual int DroppedFramesCount
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DroppedFramesCount", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DroppedFramesCount;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DroppedFramesCount", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.DroppedFramesCount = value;
            }
        }


        /// <summary>
        /// DispId(14). MpgEncStreamFormat takes an interop enum. C# enums accept any value of their
        /// underlying integer type, so a cast number outside the defined members still reaches the
        /// control unchecked.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(14)]
        public virtual CAMAT1394OCXLib.MpgEncStreamFormatType MpgEncStreamFormat
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncStreamFormat", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncStreamFormat;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncStreamFormat", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncStreamFormat = value;
            }
        }


        /// <summary>
        /// DispId(15). MpgEncPackSize is an int forwarded without checks. This wrapper rejects
        /// neither zero nor negative values.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(15)]
        public virtual int MpgEncPackSize
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncPackSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncPackSize;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncPackSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncPackSize = value;
            }
        }


        /// <summary>
        /// DispId(16). The file name string is passed through as is. The wrapper neither checks
        /// that the path exists nor normalizes it, so any resolution of a relative path happens in
        /// the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(16)]
        public virtual string MpgEncVideoOutputFileName
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncVideoOutputFileName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncVideoOutputFileName;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncVideoOutputFileName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncVideoOutputFileName = value;
            }
        }

        /// <summary>
        /// DispId(17). MpgEncVideoBitrate is a plain int. Its unit and accepted range are set by
        /// the control, not here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(17)]
        public virtual int MpgEncVideoBitrate
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncVideoBitrate", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncVideoBitrate;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncVideoBitrate", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncVideoBitrate = value;
            }
        }

        /// <summary>
        /// DispId(18). This bool option is forwarded to the control. It and the next several MpgEnc
        /// flags share the same getter and setter shape and differ only in name and DispId.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(18)]
        public virtual bool MpgEncAddSeqEndCode
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAddSeqEndCode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncAddSeqEndCode;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAddSeqEndCode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncAddSeqEndCode = value;
            }
        }


        /// <summary>
        /// DispId(19). MpgEncTopFieldFirst is a bool read and written through ocx with the usual
        /// null guard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(19)]
        public virtual bool MpgEncTopFieldFirst
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncTopFieldFirst", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncTopFieldFirst;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncTopFieldFirst", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncTopFieldFirst = value;
            }
        }


        /// <summary>
        /// DispId(20). MpgEncProgressiveFrame is another bool option. The wrapper does not link it
        /// to MpgEncTopFieldFirst, so any dependency between them is handled by the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(20)]
        public virtual bool MpgEncProgressiveFrame
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncProgressiveFrame", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncProgressiveFrame;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncProgressiveFrame", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncProgressiveFrame = value;
            }
        }


        /// <summary>
        /// DispId(21). MpgEncLinearQScale is forwarded as a bool. An exception raised by the
        /// control during a set reaches the caller directly, since nothing here catches it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(21)]
        public virtual bool MpgEncLinearQScale
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncLinearQScale", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncLinearQScale;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncLinearQScale", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncLinearQScale = value;
            }
        }


        /// <summary>
        /// DispId(22). MpgEncZigZagScan is a bool pass-through with the standard guard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(22)]
        public virtual bool MpgEncZigZagScan
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncZigZagScan", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncZigZagScan;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncZigZagScan", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncZigZagScan = value;
            }
        }


        /// <summary>
        /// DispId(23). MpgEncFastEncode is a bool pass-through. Like every setter here it has no
        /// return value, so a caller learns that a write was refused only through an exception.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(23)]
        public virtual bool MpgEncFastEncode
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncFastEncode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncFastEncode;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncFastEncode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncFastEncode = value;
            }
        }


        /// <summary>
        /// DispId(24). The property is named MpgEncAspectMode but its enum type is
        /// MpgEncAspectType, so look up the allowed values under the type name in the interop
        /// library.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(24)]
        public virtual CAMAT1394OCXLib.MpgEncAspectType MpgEncAspectMode
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAspectMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncAspectMode;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAspectMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncAspectMode = value;
            }
        }


        /// <summary>
        /// DispId(25). The casing of DC differs between the property name MpgEncIntraDCPred and its
        /// type MpgEncIntraDcType. Both must stay as written to match the interop library.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(25)]
        public virtual CAMAT1394OCXLib.MpgEncIntraDcType MpgEncIntraDCPred
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncIntraDCPred", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncIntraDCPred;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncIntraDCPred", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncIntraDCPred = value;
            }
        }

        /// <summary>
        /// DispId(26). MpgEncGOPTimecode as an int. DispIds 26 to 28 group this int value, its
        /// string form and a drop-frame flag, each a separate member on the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(26)]
        public virtual int MpgEncGOPTimecode
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncGOPTimecode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncGOPTimecode;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncGOPTimecode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncGOPTimecode = value;
            }
        }

        /// <summary>
        /// DispId(27). String form of MpgEncGOPTimecode. Writing one form does not update the other
        /// in this wrapper, so any syncing between them has to come from the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(27)]
        public virtual string MpgEncGOPTimecodeString
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncGOPTimecodeString", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncGOPTimecodeString;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncGOPTimecodeString", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncGOPTimecodeString = value;
            }
        }


        /// <summary>
        /// DispId(28). MpgEncGOPTimecodeDropFrame is a bool forwarded as is.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(28)]
        public virtual bool MpgEncGOPTimecodeDropFrame
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncGOPTimecodeDropFrame", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncGOPTimecodeDropFrame;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncGOPTimecodeDropFrame", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncGOPTimecodeDropFrame = value;
            }
        }


        /// <summary>
        /// DispId(29). MpgEncAudioOutput is a bool. The audio settings at DispIds 30 to 35 are
        /// independent properties, and changing this one sets none of them here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(29)]
        public virtual bool MpgEncAudioOutput
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioOutput", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncAudioOutput;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioOutput", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncAudioOutput = value;
            }
        }


        /// <summary>
        /// DispId(30). The audio output file name is forwarded like MpgEncVideoOutputFileName at
        /// DispId 16, with no path checks.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(30)]
        public virtual string MpgEncAudioOutputFileName
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioOutputFileName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncAudioOutputFileName;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioOutputFileName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncAudioOutputFileName = value;
            }
        }

        /// <summary>
        /// DispId(31). MpgEncAudioFormat takes its own interop enum type and is passed through
        /// without checks.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(31)]
        public virtual CAMAT1394OCXLib.MpgEncAudioFormatType MpgEncAudioFormat
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioFormat", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncAudioFormat;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioFormat", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncAudioFormat = value;
            }
        }

        /// <summary>
        /// DispId(32). MpgEncMpeg1AudioBitrate is an enum, not an int like MpgEncVideoBitrate. Only
        /// members of the interop type, or values cast to it, can be assigned.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(32)]
        public virtual CAMAT1394OCXLib.MpgEncMpeg1AudioBitrateType MpgEncMpeg1AudioBitrate
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncMpeg1AudioBitrate", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncMpeg1AudioBitrate;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncMpeg1AudioBitrate", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncMpeg1AudioBitrate = value;
            }
        }

        /// <summary>
        /// DispId(33). MpgEncAudioMode is an enum pass-through with the standard null guard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(33)]
        public virtual CAMAT1394OCXLib.MpgEncAudioModeType MpgEncAudioMode
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncAudioMode;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncAudioMode = value;
            }
        }

        /// <summary>
        /// DispId(34). MpgEncAudioSamplesPerSec is typed as the MpgEncAudioSampleType enum, not as
        /// a plain number. Assign a member of that enum, or a cast integer, which is passed on
        /// unchecked.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(34)]
        public virtual CAMAT1394OCXLib.MpgEncAudioSampleType MpgEncAudioSamplesPerSec
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioSamplesPerSec", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncAudioSamplesPerSec;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncAudioSamplesPerSec", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncAudioSamplesPerSec = value;
            }
        }


        /// <summary>
        /// DispId(35). MpgEncMpeg1AudioCRC is a bool pass-through.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(35)]
        public virtual bool MpgEncMpeg1AudioCRC
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncMpeg1AudioCRC", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.MpgEncMpeg1AudioCRC;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MpgEncMpeg1AudioCRC", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.MpgEncMpeg1AudioCRC = value;
            }
        }

        /// <summary>
        /// DispId(36), the highest DispId in this class. DvcrPreviewResolution uses
        /// DvResolutionType from the interop library and is forwarded like the others.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(36)]
        public virtual CAMAT1394OCXLib.DvResolutionType DvcrPreviewResolution
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrPreviewResolution", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DvcrPreviewResolution;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DvcrPreviewResolution", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.DvcrPreviewResolution = value;
            }
        }


    }
}
