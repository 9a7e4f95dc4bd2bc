using System;
using DeviceDataSet;
using Utility;

namespace Setpoint
{

    /// <summary>
    /// Setpoints keyed by ID. A 32-bit pair appears as two entries, the base ID and its ".H" high
    /// word.
    /// </summary>
    public class CSetpoints : CCollection<CSetpoint>
    {
        bool m_SetpointChanged;

        //////////////
        // Events

        public Setpoints_Event OnSetpointsChanged;
        public Setpoints_Event OnValidateSetpoints;
        public Setpoints_Event OnBeforeSendSetpoints;
        public Setpoints_Event OnBeforeLoadSetpoints;
        public Setpoints_Event OnAfterSendSetpoints;
        public Setpoints_Event OnAfterLoadSetpoints;

        /// <summary>
        /// parant setpoint set
        /// </summary>
        protected CSetpointsSet m_Parent;

        /// <summary>
        /// pointer on a secondary collection 
        /// </summary>
        protected CSetpoints m_Setpoints;

        public string ID;

        //tag
        public Object Tag = null;

        /// <summary>
        /// creates an empty setpoint collection
        /// </summary>
        /// <param name="id">ID of the setpoint set provided in file</param>
        public CSetpoints(string id = null)
            : base()
        {
            this.ID = id;
            m_Setpoints = null;
            m_SetpointChanged = false;
        }
        public CSetpoints(int count)
            : base(count)
        {
            ID = null;
            m_Setpoints = null;
            m_SetpointChanged = false;
        }

        public CSetpoints SubSetpoints
        {
            get { return m_Setpoints; }
            set { m_Setpoints = value; }
        }
        
        //setpoint collection parent
        public CSetpointsSet Parent { get { return m_Parent; } set { m_Parent = value; } }

        /// <summary>
        /// gets true if at least one setpoint has changed from last storage operation
        /// </summary>
        public bool IsSetpointChanged
        {
            get { return m_SetpointChanged; }
            set { m_SetpointChanged = value; }
        }

        /// <summary>
        /// Keyed by the setpoint's ID, so an entry with the same ID is replaced.
        /// </summary>
        public CSetpoint Add(CSetpoint setpoint)
        {
            return Add(setpoint.ID, setpoint);
        }

        public CSetpoint Add(string key, CSetpoint setpoint)
        {
            BaseSet(key, setpoint);
            return setpoint;
        }

        /// <param name="setpoints"></param>
        public void CopySetpointValue(CSetpoints setpoints)
        {
            CSetpoint sp;
            foreach (CSetpoint row in this)
            {
                // Entries missing from the source are skipped. Only the raw word is copied, and
                // high words are copied as their own entries.
                sp = setpoints[row.ID];
                if (sp != null) row.Value = sp.Value;
            }
        }

        /// <summary>
        /// reset entire setpoint list to device values
        /// </summary>
        public void ResetValues()
        {
            foreach (CSetpoint sp in this)
            {
                sp.ResetValue();
            }
        }

        public bool isSetpointsChanged()
        {
            bool ret = false;
            // Computed from each setpoint, independent of IsSetpointChanged. An empty collection
            // returns false.
            foreach (CSetpoint sp in this)
            {
                if (sp.IsChanged)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <param name="setpoints"></param>
        public void LoadSetpointDeviceValue(CSetpoints setpoints)
        {
            CSetpoint sp;
            foreach (CSetpoint row in this)
            {
                sp = setpoints[row.ID];
                // Takes the source's edited value as this collection's device value, which may
                // raise change events.
                if (sp != null) row.LoadFromDevice(sp.Value);
            }
        }

        /// <param name="value"></param>
        /// <returns></returns>
        public CSetpoint findSetpointByReg(int value)
        {
            foreach (CSetpoint sp in this)
            {
                // Returns the first setpoint with that register, or null when there is none.
                if (sp.Register == value) return sp;
            }
            return null;
            
        }

        /// <summary>
        /// make a clone of this setpoint Collection
        /// </summary>
        /// <returns></returns>
        public CSetpoints clone()
        {
            // SubSetpoints, Parent, Tag and the event delegates are not copied. Each cloned
            // setpoint still has the original's Parent.
            var newSpCol = new CSetpoints(ID);
            foreach (CSetpoint sp in this)
            {
                newSpCol.Add(sp.Clone());
            }
            return newSpCol;
        }

        public int compareTo(CSetpoints compareTo)
        {
            var resCmp = 0;

            // Stops at the first setpoint that differs. Setpoints absent from the other collection
            // are skipped, and extra ones in it are never visited.
            foreach (CSetpoint sp in this)
            {
                var cmpSp = compareTo[sp.ID];
                if(cmpSp != null)
                    resCmp = sp.compareTo(cmpSp);
                if (resCmp != 0)
                    break;
            }

            return resCmp;
        }
    }

    /// <summary>
    /// Each entry is a label array indexed by a setpoint's raw value; see EnumValue.
    /// </summary>
    public class CEnumsSet : CCollection<string[]>
    {
        public CEnumsSet() : base()
        {

        }
    }

    /// <summary>
    /// this represents the setpoint set that is created by the different documents/containers
    /// this set is handled by set manager and document provide it with opposite value to track changes in collection
    /// </summary>
    public class CSetpointsSet : CCollection<CSetpoints>
    {
        //device type id ( corresponds to SPSETS.id in setpoint files)
        public string ID;

        public CSettings Settings;
        /// <summary>
        /// Setpoints that are referenced in the document setpoints
        /// </summary>
        public CSetpointsSet m_Table;
        private CEnumsSet m_Enums;
        protected CSetpoints m_NamePlateSps;    // nameplate setpoints (static parameters)

        //tag
        public Object Tag = null;

        public CEnumsSet Enums
        {
            get
            {
                return m_Enums;
            }
            set
            {
                m_Enums = value;
            }
        }


        public CSetpoints NamePlateSps
        {
            get
            {
                return m_NamePlateSps;
            }
            set
            {
                m_NamePlateSps = value;
            }
        }

        public CSetpointsSet() : base()
        {
            Settings = new CSettings();
        }

        public CSetpointsSet(int count) : base(count)
        {
            Settings = new CSettings();
        }

        /// <summary>
        /// Also sets the list ID to the key, so it matches later lookups by ID in CopySetpointValue
        /// and LoadSetpointDeviceValue.
        /// </summary>
        public CSetpoints AddWithID(string key, CSetpoints setpoints)
        {
            BaseSet(key, setpoints);
            setpoints.ID = key;
            return setpoints;
        }

        public CSetpoints Add(string key, CSetpoints setpoints)
        {
            BaseSet(key, setpoints);
            return setpoints;
        }

        /// <summary>
        /// reset entire setpoint list to device values
        /// </summary>
        public void ResetSetpoints()
        {
            foreach (CSetpoints list in this)
            {
                list.ResetValues();
            }
        }

        /// <param name="setpointsSet"></param>
        public void CopySetpointValue(CSetpointsSet setpointsSet)
        {
            if (setpointsSet == null) return;
            // Lists are matched by their ID. Lists without a match in the source keep their
            // values, and a null source does nothing.
            for (int i=0; i < this.Count; i++)
            {
                var set = this[i];
                var setSrc = setpointsSet[set.ID];
                if (setSrc != null)
                    set.CopySetpointValue(setSrc);
            }
        }

        /// <param name="setpointsSet"></param>
        public void LoadSetpointDeviceValue(CSetpointsSet setpointsSet)
        {
            if (setpointsSet == null) return;
            for (int i = 0; i < this.Count; i++)
            {
                var set = this[i];
                var setSrc = setpointsSet[set.ID];
                if (setSrc != null)
                    set.LoadSetpointDeviceValue(setSrc);
            }
        }
    }
}
