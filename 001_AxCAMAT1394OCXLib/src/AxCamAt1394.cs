#pragma warning disable 1591

namespace AxCAMAT1394OCXLib {
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    public partial class AxCamAt1394 : AxHost {
        
        /// <summary>
        /// DispId(48) records the COM dispatch identifier tied to this property; the ids here rise
        /// with declaration order but skip 49 to 51, which no member uses.
        /// DesignerSerializationVisibility.Hidden keeps the Windows Forms designer from writing the
        /// value into generated form code, so a value chosen in the designer is not persisted and
        /// must be assigned in code at run time.
        /// </summary>
        [DispId(48)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcBrightnessAvailable {
            // The getter forwards on every call and holds no copy, so two reads in a row can
            // differ if the setting changed in between.
            get {
                // The null check runs before any use of ocx, so an unready wrapper reports a
                // named, typed error rather than a NullReferenceException from the return line.
                if ((this.ocx == null)) {
                    // The property name is passed as a plain string that the compiler does not tie
                    // to the property, so renaming the property means updating this string by
                    // hand, and the same holds for each accessor below.
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Returns whatever ocx reports; a true here does not gate the range or value
                // members, which are read independently.
                return this.ocx.IidcBrightnessAvailable;
            }
            // The setter repeats the check on its own; a successful earlier read does not let it
            // skip the test.
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The value is passed through as given; the wrapper raises no change event of its
                // own and does not read the value back to confirm it.
                this.ocx.IidcBrightnessAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 52 follows the gap after 48; this member and the one at 53 are named as the lower and
        /// upper ends of the brightness range.
        /// </summary>
        [DispId(52)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcBrightnessRangeMin {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The int comes back exactly as the control gives it, negative values included,
                // and is not cached, so code that validates input against it should read it when
                // needed.
                return this.ocx.IidcBrightnessRangeMin;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The write is forwarded like any other; nothing here checks that it stays at or
                // below IidcBrightnessRangeMax or adjusts IidcBrightnessValue to fit.
                this.ocx.IidcBrightnessRangeMin = value;
            }
        }
        
        [DispId(53)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcBrightnessRangeMax {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // A maximum below the minimum is returned as reported, so code computing a span
                // such as max minus min has to cope with a negative result itself.
                return this.ocx.IidcBrightnessRangeMax;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcBrightnessRangeMax = value;
            }
        }
        
        /// <summary>
        /// Brightness has an Auto flag but no OnOff or OnePush member in this file, and ids 54 and
        /// 56 are left unused around it.
        /// </summary>
        [DispId(55)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcBrightnessAuto {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Reading Auto does not touch IidcBrightnessValue; the two are separate members of
                // ocx fetched by separate calls.
                return this.ocx.IidcBrightnessAuto;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // Whether setting Auto to true changes how later writes to IidcBrightnessValue
                // behave is up to the control; the wrapper forwards both in whatever order the
                // caller uses.
                this.ocx.IidcBrightnessAuto = value;
            }
        }
        
        [DispId(57)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcBrightnessValue {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // A plain int with no unit conversion or scaling applied on the way out.
                return this.ocx.IidcBrightnessValue;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcBrightnessValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // Example of the pass-through: if RangeMin reads 0 and RangeMax reads 255, setting
                // this property to 300 sends 300 unchanged to ocx, and any rejection or clamping
                // happens outside this wrapper.
                this.ocx.IidcBrightnessValue = value;
            }
        }
        
        /// <summary>
        /// Auto exposure repeats the brightness layout with ids shifted by 10: Available 58,
        /// RangeMin 62, RangeMax 63, Auto 65, Value 67, against 48, 52, 53, 55, 57.
        /// </summary>
        [DispId(58)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcAutoExposureAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The other auto exposure members do not consult this flag, so reading
                // IidcAutoExposureValue while it is false still goes straight to ocx.
                return this.ocx.IidcAutoExposureAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // This flag has a setter like the rest; it forwards the bool to ocx the same way
                // and the wrapper attaches no extra meaning to it.
                this.ocx.IidcAutoExposureAvailable = value;
            }
        }
        
        /// <summary>
        /// Lower end of the auto exposure range at id 62, after the unused 59 to 61.
        /// </summary>
        [DispId(62)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcAutoExposureRangeMin {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcAutoExposureRangeMin;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcAutoExposureRangeMin = value;
            }
        }
        
        /// <summary>
        /// Upper end at id 63; the two ends come from two separate calls, so a caller reading both
        /// gets two independent answers rather than one snapshot.
        /// </summary>
        [DispId(63)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcAutoExposureRangeMax {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcAutoExposureRangeMax;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcAutoExposureRangeMax = value;
            }
        }
        
        /// <summary>
        /// Id 65; the auto flag of this group is a plain bool with no OnePush partner in this file.
        /// </summary>
        [DispId(65)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcAutoExposureAuto {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcAutoExposureAuto;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcAutoExposureAuto = value;
            }
        }
        
        /// <summary>
        /// Id 67 closes the group; assigning it before ocx is set raises the exception with kind
        /// PropertySet instead of storing the value for later, since the wrapper defers nothing.
        /// </summary>
        [DispId(67)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcAutoExposureValue {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcAutoExposureValue;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcAutoExposureValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcAutoExposureValue = value;
            }
        }
        
        /// <summary>
        /// Sharpness starts at id 68 and, from its range pair at 72 and 73, is the first group
        /// whose ids run without gaps, through 77.
        /// </summary>
        [DispId(68)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSharpnessAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSharpnessAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSharpnessAvailable = value;
            }
        }
        
        /// <summary>
        /// Lower end of the sharpness range, id 72, read and written through ocx with no local
        /// copy.
        /// </summary>
        [DispId(72)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcSharpnessRangeMin {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSharpnessRangeMin;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSharpnessRangeMin = value;
            }
        }
        
        /// <summary>
        /// Upper end, id 73, an int passed through unchanged in both directions.
        /// </summary>
        [DispId(73)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcSharpnessRangeMax {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSharpnessRangeMax;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSharpnessRangeMax = value;
            }
        }

        /// <summary>
        /// DispIds in this class run from 48 to 108, in the order brightness, auto exposure,
        /// sharpness, white balance, hue, saturation. New members must take IDs the control actually defines, not
        /// simply the next free number.
        /// </summary>
        [DispId(74)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSharpnessOnOff {
            // Reports the control's on/off state for sharpness; brightness and auto exposure have
            // no such member here, so code shared across groups cannot assume an OnOff member
            // exists.
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSharpnessOnOff;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSharpnessOnOff = value;
            }
        }
        
        /// <summary>
        /// Id 75; sharpness carries Auto, OnOff and OnePush side by side, and the wrapper does
        /// nothing to keep them consistent, such as clearing one when another is set.
        /// </summary>
        [DispId(75)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSharpnessAuto {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSharpnessAuto;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSharpnessAuto = value;
            }
        }
        
        /// <summary>
        /// Id 76; like the other flags, a written value is forwarded once and never reset by the
        /// wrapper afterwards.
        /// </summary>
        [DispId(76)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSharpnessOnePush {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessOnePush", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSharpnessOnePush;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessOnePush", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSharpnessOnePush = value;
            }
        }
        
        /// <summary>
        /// Id 77 closes the sharpness group; no Value member of any group in this file is checked
        /// against its range before being forwarded.
        /// </summary>
        [DispId(77)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcSharpnessValue {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSharpnessValue;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSharpnessValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSharpnessValue = value;
            }
        }
        
        /// <summary>
        /// White balance starts at id 78 and is the first group with separate availability flags
        /// for OnOff, Auto and OnePush, at 79 to 81, ahead of its range and state members.
        /// </summary>
        [DispId(78)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcWhiteBalanceAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 79; this flag is separate from IidcWhiteBalanceOnOff at 84, and setting
        /// IidcWhiteBalanceOnOff is not gated on it here.
        /// </summary>
        [DispId(79)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcWhiteBalanceOnOffAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnOffAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceOnOffAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnOffAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceOnOffAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 80; the answer comes from the control on each read and nothing here stores it, so it
        /// cannot be read before ocx is set.
        /// </summary>
        [DispId(80)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcWhiteBalanceAutoAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceAutoAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceAutoAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceAutoAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceAutoAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 81 pairs with IidcWhiteBalanceOnePush at 86, five ids later, the same spacing as
        /// OnOffAvailable 79 to OnOff 84 and AutoAvailable 80 to Auto 85.
        /// </summary>
        [DispId(81)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcWhiteBalanceOnePushAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnePushAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceOnePushAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnePushAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceOnePushAvailable = value;
            }
        }
        
        /// <summary>
        /// Lower end of the white balance range at id 82; one range pair is named for the group
        /// even though it has two value members, IidcWhiteBalanceValueUB and
        /// IidcWhiteBalanceValueVR.
        /// </summary>
        [DispId(82)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcWhiteBalanceRangeMin {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceRangeMin;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceRangeMin = value;
            }
        }
        
        /// <summary>
        /// Id 83, read independently of the minimum, as with every range pair here.
        /// </summary>
        [DispId(83)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcWhiteBalanceRangeMax {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceRangeMax;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceRangeMax = value;
            }
        }
        
        /// <summary>
        /// Id 84; the getter throws with kind PropertyGet and the setter with kind PropertySet, so
        /// a handler can tell from the exception alone which direction failed.
        /// </summary>
        [DispId(84)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcWhiteBalanceOnOff {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceOnOff;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceOnOff = value;
            }
        }
        
        /// <summary>
        /// Id 85; the wrapper treats the flags in this group as independent bools.
        /// </summary>
        [DispId(85)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcWhiteBalanceAuto {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceAuto;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceAuto = value;
            }
        }
        
        /// <summary>
        /// Id 86, the last flag before the two-part value.
        /// </summary>
        [DispId(86)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcWhiteBalanceOnePush {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnePush", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceOnePush;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceOnePush", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceOnePush = value;
            }
        }
        
        /// <summary>
        /// White balance is the only group here with two value members, UB at id 87 and VR at id
        /// 88, each a separate int; writing one does not touch the other, so updating both takes
        /// two calls to ocx.
        /// </summary>
        [DispId(87)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcWhiteBalanceValueUB {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceValueUB", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceValueUB;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceValueUB", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceValueUB = value;
            }
        }
        
        /// <summary>
        /// Id 88; if the control raises on the first of two writes, a caller's second write is
        /// never made, since nothing here catches exceptions.
        /// </summary>
        [DispId(88)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcWhiteBalanceValueVR {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceValueVR", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcWhiteBalanceValueVR;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcWhiteBalanceValueVR", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcWhiteBalanceValueVR = value;
            }
        }
        
        /// <summary>
        /// Hue begins at id 89 and follows the white balance layout with one value member: four
        /// flags 89 to 92, range 93 and 94, states 95 to 97, value 98.
        /// </summary>
        [DispId(89)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcHueAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 90; the matching hue OnOff state sits at 95, again five ids after its availability
        /// flag.
        /// </summary>
        [DispId(90)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcHueOnOffAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnOffAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueOnOffAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnOffAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueOnOffAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 91, forwarded from the control as a bool on every read.
        /// </summary>
        [DispId(91)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcHueAutoAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueAutoAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueAutoAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueAutoAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueAutoAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 92, paired with IidcHueOnePush at 97.
        /// </summary>
        [DispId(92)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcHueOnePushAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnePushAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueOnePushAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnePushAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueOnePushAvailable = value;
            }
        }
        
        /// <summary>
        /// Lower end of the hue range at id 93, returned as the control gives it.
        /// </summary>
        [DispId(93)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcHueRangeMin {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueRangeMin;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueRangeMin = value;
            }
        }
        
        /// <summary>
        /// Id 94; code that validates IidcHueValue must read this and the minimum itself, since the
        /// value setter does not.
        /// </summary>
        [DispId(94)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcHueRangeMax {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueRangeMax;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueRangeMax = value;
            }
        }
        
        /// <summary>
        /// Id 95; the state reaches the control only if the null check passes, and otherwise
        /// nothing is queued for later.
        /// </summary>
        [DispId(95)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcHueOnOff {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueOnOff;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueOnOff = value;
            }
        }
        
        /// <summary>
        /// Id 96, the auto state for hue, forwarded as given.
        /// </summary>
        [DispId(96)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcHueAuto {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueAuto;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueAuto = value;
            }
        }
        
        /// <summary>
        /// Id 97; writing true is forwarded once, and clearing it later is left to the caller or
        /// the control.
        /// </summary>
        [DispId(97)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcHueOnePush {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnePush", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueOnePush;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueOnePush", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueOnePush = value;
            }
        }
        
        /// <summary>
        /// Id 98 ends the hue group and is followed directly by saturation at 99 with no gap.
        /// </summary>
        [DispId(98)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcHueValue {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcHueValue;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcHueValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcHueValue = value;
            }
        }
        
        /// <summary>
        /// Saturation, ids 99 to 108, mirrors hue member for member with every id raised by 10:
        /// hue's flags 89 to 92 become 99 to 102 and hue's value 98 becomes 108.
        /// </summary>
        [DispId(99)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSaturationAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 100, the saturation counterpart of IidcHueOnOffAvailable.
        /// </summary>
        [DispId(100)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSaturationOnOffAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnOffAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationOnOffAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnOffAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationOnOffAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 101; like the other availability flags it is fetched on each read, and a write goes
        /// to ocx unchanged.
        /// </summary>
        [DispId(101)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSaturationAutoAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationAutoAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationAutoAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationAutoAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationAutoAvailable = value;
            }
        }
        
        /// <summary>
        /// Id 102, paired with IidcSaturationOnePush at 107.
        /// </summary>
        [DispId(102)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSaturationOnePushAvailable {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnePushAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationOnePushAvailable;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnePushAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationOnePushAvailable = value;
            }
        }
        
        /// <summary>
        /// Lower end of the saturation range at id 103.
        /// </summary>
        [DispId(103)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcSaturationRangeMin {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationRangeMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationRangeMin;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationRangeMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationRangeMin = value;
            }
        }
        
        /// <summary>
        /// Id 104; with the minimum it bounds IidcSaturationValue by name only, since nothing in
        /// this wrapper enforces the pair.
        /// </summary>
        [DispId(104)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcSaturationRangeMax {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationRangeMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationRangeMax;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationRangeMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationRangeMax = value;
            }
        }
        
        /// <summary>
        /// Id 105, the on/off state for saturation, read and written through ocx.
        /// </summary>
        [DispId(105)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSaturationOnOff {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnOff", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationOnOff;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnOff", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationOnOff = value;
            }
        }
        
        /// <summary>
        /// Id 106, the auto state for saturation, an independent bool to the wrapper.
        /// </summary>
        [DispId(106)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSaturationAuto {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationAuto", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationAuto;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationAuto", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationAuto = value;
            }
        }
        
        /// <summary>
        /// Id 107; a write is forwarded once with no reset afterwards.
        /// </summary>
        [DispId(107)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IidcSaturationOnePush {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnePush", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationOnePush;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationOnePush", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IidcSaturationOnePush = value;
            }
        }
        
        /// <summary>
        /// Id 108 is the highest id in this file; its accessors have the same two steps as every
        /// other here, a null check on ocx and then one forwarded call.
        /// </summary>
        [DispId(108)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int IidcSaturationValue {
            get {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationValue", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IidcSaturationValue;
            }
            set {
                if ((this.ocx == null)) {
                    throw new AxHost.InvalidActiveXStateException("IidcSaturationValue", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // Forwarding is the last step, and any exception raised by ocx here propagates to
                // the caller, since no accessor in this file has a try block.
                this.ocx.IidcSaturationValue = value;
            }
        }
    }
}
#pragma warning restore 1591
