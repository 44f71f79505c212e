/*
 * Exposes the camera control's IIDC gamma, shutter, gain and iris settings as .NET properties on
 * an AxHost wrapper, each forwarding a read or write to the ocx field. Every getter and setter
 * first tests ocx for null and, if it is null, throws AxHost.InvalidActiveXStateException naming
 * the property and the access kind, so no call reaches the control in that state. Each feature
 * uses the same family of members: availability flags, a RangeMin/RangeMax pair, switches and, for
 * gamma, shutter and gain, a Value. DispIds run consecutively from 109 to 145. Values pass through
 * unchanged, with no range checks in this wrapper.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxCAMAT1394OCXLib
{

	public partial class AxCamAt1394 : AxHost
	{
		#region Property Proxies

        /// <summary>
        /// Hidden stops the Windows Forms designer from writing an assignment for this property
        /// into generated initialization code. Its value is therefore never persisted at design
        /// time and must come from the live control at runtime. The same pair of attributes sits on
        /// every property below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(109)]
        public virtual System.Boolean IidcGammaAvailable
        {
            // The property is virtual, so a derived wrapper may override this getter. An override
            // that never calls the base getter also bypasses the null check below.
            get 
            {
                // The null test runs before any access to ocx. A missing control therefore
                // surfaces as an ActiveX state error instead of a NullReferenceException from the
                // dereference on the return path.
                if (this.ocx == null)
                {
                    // The property name is passed as a string literal. Renaming the property
                    // without editing this literal leaves the exception naming the old member.
                    throw new AxHost.InvalidActiveXStateException("IidcGammaAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The result comes straight from the control on every read, and nothing is cached
                // on the wrapper. Repeated reads each make a separate call through ocx.
                return ocx.IidcGammaAvailable;
            }
            // Writes are forwarded even for this availability flag. The wrapper imposes no
            // read-only rule, so whether the write has any effect is decided by the control.
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // This assignment is the setter's only effect: nothing is stored on the wrapper
                // and no event is raised here.
                ocx.IidcGammaAvailable = value;
            }
        }
        /// <summary>
        /// DispId 110 keeps the same guard-and-forward shape as the property above. Only the name
        /// literal and the access kind in each exception change.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(110)]
        public virtual System.Boolean IidcGammaOnOffAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnOffAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaOnOffAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    // PropertySet here, versus PropertyGet in the getter, lets a handler of
                    // InvalidActiveXStateException tell a failed write of IidcGammaOnOffAvailable
                    // from a failed read.
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnOffAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGammaOnOffAvailable = value;
            }
        }
        /// <summary>
        /// DispId 111. Nothing links this flag to IidcGammaAuto, so a caller who wants to honour it
        /// must read it before writing IidcGammaAuto; that setter checks nothing but ocx.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(111)]
        public virtual System.Boolean IidcGammaAutoAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaAutoAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaAutoAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaAutoAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGammaAutoAvailable = value;
            }
        }
        /// <summary>
        /// DispId 112. The wrapper keeps no tie between this flag and IidcGammaOnePush at 117, so a
        /// write to IidcGammaOnePush is forwarded whatever this flag reports.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(112)]
        public virtual System.Boolean IidcGammaOnePushAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnePushAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaOnePushAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnePushAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGammaOnePushAvailable = value;
            }
        }
        /// <summary>
        /// DispId 113 returns an Int32 from the control. Nothing here relates it to
        /// IidcGammaRangeMax or IidcGammaValue: with a reported min of 0 and max of 255, a write of
        /// 300 to IidcGammaValue still reaches the control as 300.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(113)]
        public virtual System.Int32 IidcGammaRangeMin
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaRangeMin;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // Writing the lower bound is forwarded like any other property. It is not compared
                // with IidcGammaRangeMax, so a min above the max reaches the control as given.
                ocx.IidcGammaRangeMin = value;
            }
        }
        /// <summary>
        /// DispId 114 is the upper bound of the gamma pair. Reading min and max means two separate
        /// calls, each with its own null check.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(114)]
        public virtual System.Int32 IidcGammaRangeMax
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaRangeMax;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGammaRangeMax = value;
            }
        }
        /// <summary>
        /// DispId 115 begins the gamma switches, which run from 115 to 117. The capability flags
        /// above and these settings share identical proxy code, so nothing in the wrapper tells one
        /// kind from the other.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(115)]
        public virtual System.Boolean IidcGammaOnOff
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaOnOff;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGammaOnOff = value;
            }
        }
        /// <summary>
        /// DispId 116. The wrapper forwards true or false as given, whatever IidcGammaAutoAvailable
        /// reports.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(116)]
        public virtual System.Boolean IidcGammaAuto
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaAuto;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGammaAuto = value;
            }
        }
        /// <summary>
        /// DispId 117. Setting this and then IidcGammaAuto are two separate dispatch calls, each
        /// checked on its own. If ocx became null between them, the second would throw after the
        /// first had already reached the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(117)]
        public virtual System.Boolean IidcGammaOnePush
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnePush", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaOnePush;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaOnePush", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGammaOnePush = value;
            }
        }
        /// <summary>
        /// DispId 118 is the last gamma member. The Int32 moves to and from the control without
        /// scaling or conversion, so its units are whatever the control uses.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(118)]
        public virtual System.Int32 IidcGammaValue
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGammaValue;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGammaValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // Any Int32, including negatives or values outside the reported range, is passed
                // through; no validation is done in this wrapper.
                ocx.IidcGammaValue = value;
            }
        }
        /// <summary>
        /// The shutter members 119 to 128 repeat the gamma layout exactly, ten ids apart. For
        /// example, IidcGammaAvailable is 109 and IidcShutterAvailable is 119, and IidcGammaValue
        /// is 118 and IidcShutterValue is 128.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(119)]
        public virtual System.Boolean IidcShutterAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // As with the gamma flag, a write to this availability flag is forwarded without
                // restriction.
                ocx.IidcShutterAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(120)]
        public virtual System.Boolean IidcShutterOnOffAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnOffAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterOnOffAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnOffAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // DispId 120. The setter's exception names IidcShutterOnOffAvailable with
                // PropertySet, so the message matches this member, not the gamma one with the same
                // shape.
                ocx.IidcShutterOnOffAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(121)]
        public virtual System.Boolean IidcShutterAutoAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterAutoAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterAutoAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterAutoAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // DispId 121. This flag is not consulted by the IidcShutterAuto setter, which
                // forwards its value regardless.
                ocx.IidcShutterAutoAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(122)]
        public virtual System.Boolean IidcShutterOnePushAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnePushAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterOnePushAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnePushAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // DispId 122. Forwarded unchanged, like the matching gamma flag at 112.
                ocx.IidcShutterOnePushAvailable = value;
            }
        }
        /// <summary>
        /// DispId 123. The shutter lower bound is read from the control each time, and the wrapper
        /// does not compare it with IidcShutterRangeMax or IidcShutterValue.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(123)]
        public virtual System.Int32 IidcShutterRangeMin
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterRangeMin;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcShutterRangeMin = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(124)]
        public virtual System.Int32 IidcShutterRangeMax
        {
            get 
            {
                if (this.ocx == null)
                {
                    // DispId 124. Reading this bound throws the state exception while ocx is null,
                    // so a caller probing ranges before the control exists must be ready to catch
                    // it.
                    throw new AxHost.InvalidActiveXStateException("IidcShutterRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterRangeMax;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcShutterRangeMax = value;
            }
        }
        /// <summary>
        /// DispId 125 starts the shutter switches, which run from 125 to 127 and mirror the gamma
        /// switches at 115 to 117.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(125)]
        public virtual System.Boolean IidcShutterOnOff
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterOnOff;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcShutterOnOff = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(126)]
        public virtual System.Boolean IidcShutterAuto
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterAuto;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // DispId 126. The boolean goes to the control unchanged, and no later read of
                // IidcShutterValue is made here.
                ocx.IidcShutterAuto = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(127)]
        public virtual System.Boolean IidcShutterOnePush
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnePush", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterOnePush;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterOnePush", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // DispId 127. Like every setter in this region, this one returns nothing about
                // success; a caller can only read the property back to see what the control holds.
                ocx.IidcShutterOnePush = value;
            }
        }
        /// <summary>
        /// DispId 128 ends the shutter group. Its Int32 is forwarded with no clamping to the
        /// RangeMin/RangeMax pair at 123 and 124.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(128)]
        public virtual System.Int32 IidcShutterValue
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcShutterValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcShutterValue;
            }
            set 
            {
                if (this.ocx == null)
                {
                    // The state check comes first, so with ocx null the value is dropped and the
                    // exception is thrown instead.
                    throw new AxHost.InvalidActiveXStateException("IidcShutterValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcShutterValue = value;
            }
        }
        /// <summary>
        /// Gain occupies 129 to 138 in the same pattern: the member at position n, counting from 0,
        /// in group g has DispId 109 + 10g + n. For example, IidcGainRangeMin is 109 + 20 + 4 =
        /// 133.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(129)]
        public virtual System.Boolean IidcGainAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(130)]
        public virtual System.Boolean IidcGainOnOffAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnOffAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // DispId 130 is read straight from the control, the same way as the gamma and
                // shutter on/off flags.
                return ocx.IidcGainOnOffAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnOffAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainOnOffAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(131)]
        public virtual System.Boolean IidcGainAutoAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainAutoAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainAutoAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainAutoAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainAutoAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(132)]
        public virtual System.Boolean IidcGainOnePushAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnePushAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainOnePushAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnePushAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainOnePushAvailable = value;
            }
        }
        /// <summary>
        /// DispId 133. The gain lower bound gets the same pass-through treatment as the gamma and
        /// shutter bounds, with no check against IidcGainRangeMax.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(133)]
        public virtual System.Int32 IidcGainRangeMin
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainRangeMin;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainRangeMin = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(134)]
        public virtual System.Int32 IidcGainRangeMax
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainRangeMax;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainRangeMax = value;
            }
        }
        /// <summary>
        /// DispId 135 starts the gain switches, which run from 135 to 137. Each is an independent
        /// call with its own null guard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(135)]
        public virtual System.Boolean IidcGainOnOff
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainOnOff;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainOnOff = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(136)]
        public virtual System.Boolean IidcGainAuto
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainAuto;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainAuto = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(137)]
        public virtual System.Boolean IidcGainOnePush
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnePush", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainOnePush;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainOnePush", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcGainOnePush = value;
            }
        }
        /// <summary>
        /// DispId 138 ends the gain group. A write here is not checked against IidcGainRangeMin or
        /// IidcGainRangeMax.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(138)]
        public virtual System.Int32 IidcGainValue
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcGainValue;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcGainValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The value is forwarded exactly as given. For example, -1 reaches the control as
                // -1, because the wrapper performs no bounds or sign check.
                ocx.IidcGainValue = value;
            }
        }
        /// <summary>
        /// Iris starts at 139 by the same pattern, 109 + 30 + 0. This region's last proxy is
        /// IidcIrisOnOff at 145, the seventh iris member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(139)]
        public virtual System.Boolean IidcIrisAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcIrisAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcIrisAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(140)]
        public virtual System.Boolean IidcIrisOnOffAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisOnOffAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcIrisOnOffAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisOnOffAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcIrisOnOffAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(141)]
        public virtual System.Boolean IidcIrisAutoAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisAutoAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // DispId 141. The flag is read from the control on every call, and the wrapper
                // does not cache it.
                return ocx.IidcIrisAutoAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisAutoAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcIrisAutoAvailable = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(142)]
        public virtual System.Boolean IidcIrisOnePushAvailable
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisOnePushAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcIrisOnePushAvailable;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisOnePushAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcIrisOnePushAvailable = value;
            }
        }
        /// <summary>
        /// DispId 143. The iris lower bound is read and written without reference to
        /// IidcIrisRangeMax at 144.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(143)]
        public virtual System.Int32 IidcIrisRangeMin
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcIrisRangeMin;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcIrisRangeMin = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(144)]
        public virtual System.Int32 IidcIrisRangeMax
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcIrisRangeMax;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.IidcIrisRangeMax = value;
            }
        }
        /// <summary>
        /// DispId 145 is the final proxy in the region, following the same guard-and-forward shape
        /// as the on/off switches for the other features.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(145)]
        public virtual System.Boolean IidcIrisOnOff
        {
            get 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.IidcIrisOnOff;
            }
            set 
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IidcIrisOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // As with every setter here, any exception the control raises during the call
                // propagates to the caller from this assignment, because the wrapper catches
                // nothing.
                ocx.IidcIrisOnOff = value;
            }
        }
		#endregion
	}

}
