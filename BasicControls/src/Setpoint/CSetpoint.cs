using System;
using System.ComponentModel;
using Utility;

namespace Setpoint
{

    /// <summary>
    /// One device parameter. Value is the edited value and DeviceValue is the last value read from
    /// or stored to the device. A 32-bit parameter is split across two entries: the low word is
    /// here and the high word sits in Next.
    /// </summary>
    public class CSetpoint
    {
        public static uint RETAIN_MASK_NAMEPLATE = 0x00000008;


        protected int m_DeviceValue;
        protected int m_Value;
        protected CSetpoints m_Parent;
        protected CSetpoint m_Next;
        protected CSetpoint m_Previous;
        protected CSetpoint m_RefRange;

        #region setpoint parameters set in setpoint file
        protected string m_ID;
        protected int m_Register;
        protected int m_Min;
        protected int m_Max;
        protected int m_Scale;
        protected int m_Increment;
        protected int m_Precision;
        protected string m_Type;
        protected string m_Ctrl;
        protected string m_Unit;
        protected int m_Size;
        protected uint m_Access;
        protected string m_Table;
        protected string m_Ref;
        protected uint m_Retain; //retention: written to EEPROM
        
        #endregion

        //set when parsing setpoint file
        protected CSetpoints m_RefSetpoints;
        protected Setpoints_RefRangeDelegate customRefRangeDelegate = null;  //custom delegate to setup setpoint range

        // Set when initialized from setpoint file
        protected bool m_bForceChange=false;

        #region events
        /// <summary>
        /// Only one of the two handlers is set, depending on the constructor used. Disposing it
        /// removes that handler from its caller.
        /// </summary>
        private class SpUnsubscriber : IComponent
        {
            private SpEventCaller m_caller;
            private Setpoint_RangeChangedEvent m_rangeEventMethod;
            private Setpoint_Event m_changeEventMethod;

            public SpUnsubscriber(SpEventCaller caller, Setpoint_RangeChangedEvent method)
            {
                m_caller = caller;
                m_rangeEventMethod = method;
            }

            public SpUnsubscriber(SpEventCaller caller, Setpoint_Event method)
            {
                m_caller = caller;
                m_changeEventMethod = method;
            }

            public ISite Site { set; get; }

            public event EventHandler Disposed;

            public void Dispose()
            {
                if (m_rangeEventMethod != null)
                {
                    m_caller.unsubscribeOnSetpointRangeChanged(m_rangeEventMethod);
                    return;
                }
                if (m_changeEventMethod != null)
                {
                    m_caller.unsubscribeOnSetpointChanged(m_changeEventMethod);
                    return;
                }
            }
        }

        /// <summary>
        /// Class allowing proper setpoint events subscription using unsubscribers
        /// </summary>
        public class SpEventCaller
        {
            private Setpoint_Event OnSetpointChanged; // Event raised when setpoint value change
            private Setpoint_RangeChangedEvent OnSetpointRangeChanged; // Event raised when setpoint range change due to ref change

            /// <summary>
            /// The unsubscriber goes into the subscriber's container, so disposing the container
            /// removes this handler. Unsubscribe with the same delegate object that was subscribed.
            /// </summary>
            public void subscribeOnSetpointChanged(ISpEventSubscriber subscriber, Setpoint_Event method)
            {
                subscriber.addComponent(new SpUnsubscriber(this, method));
                OnSetpointChanged += method.Invoke;
            }
            public void unsubscribeOnSetpointChanged(Setpoint_Event method)
            {
                OnSetpointChanged -= method.Invoke;
            }
            public void subscribeOnSetpointRangeChanged(ISpEventSubscriber subscriber, Setpoint_RangeChangedEvent method)
            {
                subscriber.addComponent(new SpUnsubscriber(this, method));
                OnSetpointRangeChanged += method.Invoke;
            }
            public void unsubscribeOnSetpointRangeChanged(Setpoint_RangeChangedEvent method)
            {
                OnSetpointRangeChanged -= method.Invoke;
            }

            public void invokeSetpointChanged(CSetpoint sender, int oldValue)
            {
                if (OnSetpointChanged != null)
                    OnSetpointChanged(sender, oldValue);
            }
            public void invokeSetpointRangeChanged(CSetpoint sender)
            {
                if (OnSetpointRangeChanged != null)
                    OnSetpointRangeChanged(sender);
            }
        }
        
        /// <summary>
        /// The events caller is held through a weak reference. Subscribers register an unsubscriber component,
        /// so that disposing the subscriber removes its handlers and the objects can be collected by the GC.
        /// </summary>
        private WeakReference weakEventsCaller;
        /// <summary>
        /// The caller is held only weakly; the unsubscribers stored in subscriber containers are
        /// what keep it alive. If it has been collected, a new empty caller replaces it and earlier
        /// subscriptions no longer fire.
        /// </summary>
        public SpEventCaller OnEvents
        {
            get
            {
                // The caller created here may already be collected by the next line, and the null
                // check below covers that case.
                if (weakEventsCaller == null)
                        weakEventsCaller = new WeakReference(new SpEventCaller(),false);

                SpEventCaller eventsCaller = weakEventsCaller.Target as SpEventCaller;
                    if (eventsCaller==null){
                        eventsCaller = new SpEventCaller();
                        weakEventsCaller.Target= eventsCaller;
                    }

                return eventsCaller;
            }

        }

        /// <summary>
        /// Unlike OnEvents this never creates a caller, so raising an event with no subscribers
        /// allocates nothing.
        /// </summary>
        private SpEventCaller OnEventsCaller
        {
            get
            {
                SpEventCaller eventsCaller = null;
                if (weakEventsCaller != null)
                    eventsCaller = weakEventsCaller.Target as SpEventCaller;
                return eventsCaller;
            }
        }


        #endregion

        public CSetpoint()
        {
            init();
        }

        /// <summary>
        /// The defaults give a 16-bit unsigned range of 0..65535 with scale 1 and one register
        /// word.
        /// </summary>
        private void init()
        {
            m_Min = 0;
            m_Max = 65535;
            m_Scale = 1;
            m_Increment = 1;
            m_Precision = 1;
            m_Unit = "";
            m_Size = 1;
            m_Type = null;
            m_bForceChange = false;
            m_RefRange = null;
        }

        public CSetpoint(string id)
        {
            init();
            ID = id;
        }

        #region Properties
        public string ID { get { return m_ID; } set { m_ID = value; } }
        public int Max { get { return m_Max; } set { m_Max = value; } }
        public int Min { get { return m_Min; } set { m_Min = value; } }
        public int Scale { get { return m_Scale; } set { m_Scale = value; } }
        public int Register { get { return m_Register; } set { m_Register = value; } }
        public int Increment { get { return m_Increment; } set { m_Increment = value; } }
        public string Type { get { return m_Type; } set { m_Type = value; } }
        public string Ctrl { get { return m_Ctrl; } set { m_Ctrl = value; } }
        public string Unit { get { return m_Unit; } set { m_Unit = value; } }
        public int Size { get { return m_Size; } set { m_Size = value; } }
        public uint Access { get { return m_Access; } set { m_Access = value; } }
        public string Table { get { return m_Table; } set { m_Table = value; } }
        public uint Retain { get { return m_Retain; } set { m_Retain = value; } }

        public string Ref { get { return m_Ref; } set { m_Ref = value; } }
        public CSetpoints RefSps { get { return m_RefSetpoints; } set { m_RefSetpoints = value; } }
        public Setpoints_RefRangeDelegate CustomRefRangeDelegate
        {
            set
            {
                customRefRangeDelegate = value;
            }
        }


        public int Precision { get { return m_Precision; } set { m_Precision = value; } }    // format precision (ex: 25 with precision of 2 = 0.25)
        public CSetpoints Parent { get { return m_Parent; } set { m_Parent = value; } }
        public CSetpoint Previous { get { return m_Previous; } set { m_Previous = value; } }
        public CSetpoint Next { get { return m_Next; } set { m_Next = value; } }
        public void setBit(int bitInd, bool set)
        {
            if (set) Value32 |= 1<<bitInd;
            else Value32 &= ~(1<<bitInd);
        }
        public CSetpoint RefRangeSp
        {
            get
            {
                return m_RefRange;
            }
            set
            {
                m_RefRange = value;
            }
        }

        public bool CanValidate
        { get { return true; } }
        public bool CanBeIgnored
        { get { return false; } }
        #endregion

        /// <summary>
        /// creates new setpoint with specified range
        /// </summary>
        /// <param name="min">value min</param>
        /// <param name="max">value max</param>
        /// <param name="scale">scale</param>
        /// <param name="increment">increment</param>
        public CSetpoint(int min, int max, int scale, int increment)
        {
            // This constructor does not call init, so Precision, Size and Unit keep the language
            // defaults of 0, 0 and null.
            Min = min;
            Max = max;
            Scale = scale;
            Increment = increment;
        }
        
        public int DeviceValue
        {
            get
            {
                // The low word is masked so that a sign-extended low half cannot overwrite the
                // high half. For example, high 1 and low -1 give 0x0001FFFF = 131071.
                return (Is32Sp) ? (Next.m_DeviceValue << 16) | m_DeviceValue & 0xFFFF : m_DeviceValue;
            }

            private set
            {
                // When Min < 0, each half is stored sign-extended as a short. For example,
                // 0x0001FFFF gives a low word of -1 and a high word of 1.
                if (Is32Sp)
                {
                    int lo = (value & 0xFFFF);
                    int hi = ((value >> 16) & 0xFFFF);

                    m_DeviceValue = Min < 0 ? (short)lo : lo;
                    Next.m_DeviceValue = Min < 0 ? (short)hi : hi;
                }
                else
                    m_DeviceValue = Min < 0 ? (short)value : value;
            }
        }
        public int Value
        {
            get { return m_Value; }
            set
            {
                int oldvalue = m_Value;
                // When Min < 0 the value is narrowed to a signed 16-bit value, so 65535 becomes -1
                // and 40000 becomes -25536. Dependent ranges are refreshed only when the stored
                // value actually changes.
                m_Value = Min < 0 ? (short)value : value;

                if (oldvalue != m_Value)
                    updateReferencedSetpointsRange(RefSps);
            }
        }

        public bool Is32Sp
        {
            // A pair needs Size 2 and a following entry whose ID is this ID plus ".H".
            get { return this.Size == 2 && Next != null && Next.ID == this.ID + ".H"; }
        }

        public int Value32
        {
            get
            {
                return (Is32Sp) ? (Next.Value << 16) | Value & 0xFFFF : Value;
            }
            set
            {
                if (Is32Sp)
                {
                    // The low word is written first, then the high word. Each write refreshes only
                    // the dependents of its own word.
                    Value = value & 0xFFFF;
                    Next.Value = (value >> 16) & 0xFFFF;
                }
                else
                    Value = value;
            }
        }
        public double RealValue
        {
            get
            {
                // Divides the raw value by Scale, so 1234 at scale 100 gives 12.34.
                return (double)Value32 / Scale;
            }
            set
            {
                // Adds 0.5 and rounds down. 12.345 at scale 100 gives 1235, and -1.234 gives -123.
                Value32 = (int)Math.Floor(value * Scale + 0.5);
            }
        }

        /// <summary>
        /// helper method : update range for setpoint referencing this one
        /// </summary>
        /// <param name="sps"></param>
        public void updateReferencedSetpointsRange(CSetpoints sps)
        {
            if (sps!=null)
                foreach (CSetpoint depSp in sps)
                {
                    // A dependent whose range could not be set is only reported, and the loop
                    // still continues with the rest.
                    if (!depSp.setRefRange(this))
                        CMessages.ShowDebugErrorMessage("Range was not set for " + depSp.ID);
                }
        }

        /// <summary>
        /// Check if setpoint value is in setpoint range
        /// </summary>
        public bool IsValid
        {
            get { return Value32 >= Min && Value32 <= Max; }
        }

        /// <summary>
        /// If true, setpoint change in set is considered (<> DeviceValue) regardless of Value<>DeviceValue
        /// </summary>
        public bool ForceChange
        {
            get { return m_bForceChange; }
            set { m_bForceChange = value; }
        }

        /// <summary>
        /// Check if setpoint is changed 
        /// </summary>
        public bool IsChanged
        {
            // ForceChange marks the setpoint as changed even when the edited value equals the
            // device value.
            get { return m_bForceChange || Value32 != DeviceValue; }
        }

        /// <summary>
        /// set setpoint to value (taking scale in account)
        /// </summary>
        /// <param name="from">setpoint from which we want to set current value</param>
        public void setValue(CSetpoint from)
        {
            // Converts between scales with rounding. For example, 125 at scale 100 copied to scale
            // 10 gives 12.5 + 0.5, which rounds down to 13.
            var scaleRatio = ((float)Scale / from.Scale);
            Value32 = (int)Math.Floor(from.Value32 * scaleRatio + 0.5);
        }

        /// <summary>
        /// sets value normally (->Value) but keep initial value as a device value (so no change is caused)
        /// </summary>
        /// <param name="deviceValue">deviceValue</param>
        public void LoadFromDevice(int deviceValue)
        {
            Value = (Min < 0) ? (short)deviceValue : deviceValue;     //to avoid extending sign
            if (m_DeviceValue != m_Value)
            {
                // Fires before the device value is updated, so handlers receive the previous
                // device value as oldValue. Only this word is compared, not the 32-bit pair.
                if (OnEventsCaller != null) OnEventsCaller.invokeSetpointChanged(this, this.m_DeviceValue);
            }
            m_DeviceValue = m_Value;
            m_bForceChange = false;
        }
        

        /// <summary>
        /// initialize value and device value to same value
        /// </summary>
        /// <param name="value">value to init setpoint with</param>
        public void InitValue(int value)
        {
            // Sets both the value and the device value of each word, so the setpoint reads as
            // unchanged. No change event is raised here.
            Value32 = value;
            m_DeviceValue = m_Value;

            // clear force change flag
            m_bForceChange = false;

            if (Is32Sp)
            {
                Next.m_DeviceValue = Next.Value;
                Next.m_bForceChange = false;
            }
        }

        /// <summary>
        /// Validate value (make sure it is in range)
        /// </summary>
        public void ValidateValue()
        {
            // Clamps the combined value to Min..Max. A value already in range is left untouched
            // and raises no dependent update.
            int val = Value32;
            if (val < Min || val > Max)
            {
                if (val < Min) Value32 = Min;
                else if (val > Max) Value32 = Max;
            }
        }

        /// <summary>
        /// Set value to device value
        /// </summary>
        /// <param name="val"></param>
        public void ResetValue(bool val = false)
        {
            // Restores both words of a pair from the device value and sets ForceChange to the
            // argument.
            Value32 = DeviceValue;
            m_bForceChange = val;
        }

        /// <summary>
        /// Reset device value to originally loaded
        /// ** specifically to reset bits in bitmapped setpoint (like GOOSE registers)
        /// </summary>
        /// <param name="bit"></param>
        public void ResetValue(int bit)
        {
            // Copies only the given bit from the device value and leaves the other edited bits as
            // they are.
            if ((DeviceValue & (1 << bit)) == (1 << bit))
                Value32 |= (1 << bit);
            else
                Value32 &= ~(1 << bit);
        }

        /// <summary>
        /// set device value to value
        /// </summary>
        public void StoreValue()
        {
            if (DeviceValue != Value32)
            {
                // Raised before storing, so handlers get the old device value; the new one is
                // readable from Value32.
                if (OnEventsCaller != null) OnEventsCaller.invokeSetpointChanged(this, this.DeviceValue);
            }
            DeviceValue = Value32;
            m_bForceChange = false;
        }

        public override string ToString()
        {
            return (Scale != 1) ? (RealValue.ToString(FormatString)) : Value32.ToString("d");
        }

        public string ToSignedString()
        {
            // Uses only this word, narrowed to signed 16 bits when Min is negative, so the high
            // half of a pair is ignored.
            int val = (m_Min < 0) ? (short)m_Value : m_Value;
            return (Scale != 1) ? ((double)val / Scale).ToString(FormatString) : val.ToString("d");
        }

        public string ToString(int value)
        {
            return (Scale != 1) ? ((double)value / Scale).ToString(FormatString) : value.ToString("d");
        }

        public string ToString(uint value)
        {
            return (Scale != 1) ? ((double)value / Scale).ToString(FormatString) : value.ToString("d");
        }

        public string ToString(float value)
        {
            return (Scale != 1) ? (value / Scale).ToString(FormatString) : value.ToString("F");
        }

        public string FormatString
        {
            get
            {
                // The number of decimals follows the magnitude of Scale. Scale 100 gives "F2", 101
                // to 1000 gives "F3", and a scale of 1 gives integer format.
                if (Scale > 10000) return "F5";
                if (Scale > 1000) return "F4";
                if (Scale > 100) return "F3";
                if (Scale > 10) return "F2";
                if (Scale > 1) return "F1";
                return "d";
            }
        }

        /// <summary>
        /// get enum value that match current value from referenced enums
        /// </summary>
        /// <returns></returns>
        public string EnumValue
        {
            get
            {
                string val = "";
                // The low word is used as an index into the enum table named by Table. When any
                // link is missing, or the index is past the end, the plain formatted value is
                // returned.
                if ((Ref == "ENUM") && (Table != null) && (Table != "") && (this.Parent != null)
                    && (this.Parent.Parent != null) && (this.Parent.Parent.Enums != null)
                    && (this.Parent.Parent.Enums[Table] != null)
                    && (this.Parent.Parent.Enums[Table].Length > Value))
                {
                    val = this.Parent.Parent.Enums[Table][Value];
                }
                else
                    val = ToString();
                return val;
            }
        }

        /// <summary>
        /// Sets current value to default value (refRange or device value)
        /// </summary>
        public void setDefaultVal()
        {
            // A range setpoint supplies its own value as the default and clears the change state.
            // Otherwise the value is reset to the device value.
            if (m_RefRange != null)
            {
                this.InitValue(m_RefRange.Value);
            }
            else
            {
                this.ResetValue();
            }
        }

        /// <summary>
        /// Set Setpoint range from another setpoint (use custom func if any)
        /// </summary>
        /// <param name="refSp"></param>
        public bool setRefRange(CSetpoint refSp, bool setVal = false)
        {
            // delegate in the DeviceSetpoints
            bool ret = false;
            // A custom delegate replaces the default lookup completely, and its result alone
            // decides whether the range-changed event fires.
            if (customRefRangeDelegate != null)
                ret = customRefRangeDelegate(this, refSp);
            else
            { //by default
                // The table named by Table is indexed by the referenced value as a position, not
                // as a key. A value of 2 picks the third entry; a value outside the table sets no range.
                if ((refSp != null) && (refSp.Parent != null) && (refSp.Parent.Parent != null) &&
                    (refSp.Parent.Parent.m_Table != null) && (refSp.Parent.Parent.m_Table[this.Table] != null) &&
                    refSp.Value >= 0 && refSp.Value < refSp.Parent.Parent.m_Table[this.Table].Count)
                {
                    m_RefRange = refSp.Parent.Parent.m_Table[this.Table][refSp.Value];
                    this.CloneRange(m_RefRange);
                    ret = m_RefRange != null;
                    //set the setpoint default value to refRange
                    if (setVal && ret)
                    {
                        this.InitValue(m_RefRange.Value);
                    }
                }
            }

            if(ret) { 
                if (OnEventsCaller != null) OnEventsCaller.invokeSetpointRangeChanged(this);
            }

            return ret;
        }

        /// <summary>
        /// copy range
        /// </summary>
        /// <param name="range"></param>
        public void CloneRange(CSetpoint range, bool rangeCheck = true)
        {
            if (range != null)
            {
                this.Min = range.Min;
                this.Max = range.Max;
                // Min and Max are copied before clamping, so the value is clamped to the new
                // range. The "MX" control and ".H" high words are never clamped here. Clamping
                // compares raw values, so it does not depend on the Scale copied afterwards.
                if (rangeCheck && this.Ctrl != "MX" && !this.ID.EndsWith(".H"))
                    this.ValidateValue();
                this.Scale = range.Scale;
                this.Precision = range.Precision;
                this.Increment = range.Increment;
                this.Unit = range.Unit;
            }
        }

        /// <summary>
        /// clone this
        /// </summary>
        /// <returns></returns>
        public CSetpoint Clone()
        {
            // Next is not copied, so the clone is never a pair, and each of its value fields holds
            // the combined value in a single word. DeviceValue is assigned while Min is still 0,
            // so it is not narrowed, while Value32 comes after Min and is narrowed when Min < 0.
            // Precision, Retain, RefSps, the custom delegate and event subscribers are not copied.
            CSetpoint newSp = new CSetpoint
            {
                ID = this.ID,
                Register = this.Register,
                DeviceValue = this.DeviceValue,
                Min = this.Min,
                Max = this.Max,
                Scale = this.Scale,
                Increment = this.Increment,
                Value32 = this.Value32,
                Type = this.Type,
                Unit = this.Unit,
                Size = this.Size,
                Access = this.Access,
                Ref = this.Ref,
                m_RefRange = this.m_RefRange,
                Parent = Parent,
                Ctrl = this.Ctrl,
                Table = this.Table
            };

            return newSp;
        }

        /// <summary>
        /// compare setpoints by Value32
        /// </summary>
        /// <param name="compSp"></param>
        /// <returns>value as in IComparable</returns>
        public int compareTo(CSetpoint compSp)
        {
            return this.Value32.CompareTo(compSp.Value32);
        }

        /// <summary>
        /// set setpoint properties from the other setpoint
        /// </summary>
        /// <param name="setpoint"></param>
        public void CopySettings(CSetpoint setpoint)
		{
			// Copies only the range and the step; Precision and Unit are left unchanged.
			this.Min = setpoint.Min;
            this.Max = setpoint.Max;
            this.Scale = setpoint.Scale;
            this.Increment = setpoint.Increment;
        }
    }
}
