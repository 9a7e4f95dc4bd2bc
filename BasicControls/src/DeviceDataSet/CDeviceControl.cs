/*
 * Looks up device data in a two-level set of named collections and switches the application to a
 * device-specific form loaded from a DLL. m_AllDomains maps domain names to collections, and
 * assigning DomainName picks one of them as Devices, which the lookups then read for DEVICES,
 * SYSTEM and other entries. The lookup methods catch every exception and fall back to -1, null or
 * an empty string. SwitchDeviceContext goes through the static instance, so CreateInstance has to
 * run first. Two helpers turn VER setpoints into version text.
 */
using System;
using System.Windows.Forms;
using Setpoint;

namespace DeviceDataSet
{
    public class CDeviceControl
    {
        /// <summary>
        /// Shared instance used by SwitchDeviceContext; it stays null until CreateInstance runs.
        /// </summary>
        public static CDeviceControl DeviceControl;

        /// <summary>
        /// The default name is not applied to m_Devices until the DomainName setter is called.
        /// </summary>
        protected string m_DomainName = "DEVICE";
        protected string m_DomainCaption = "Device";
        public CSetpointsSet SetpointsSet;

        public static void CreateInstance()
        {
            DeviceControl = new CDeviceControl();
        }

        /// <summary>
        /// Assigning a name re-points Devices at that domain's collection in m_AllDomains, so every
        /// later lookup reads the new domain.
        /// </summary>
        public string DomainName { set { m_DomainName = value; m_Devices = (CCollectionBase)m_AllDomains[m_DomainName]; } get { return m_DomainName; } }

        public string DomainCaption { set { m_DomainCaption = value; } get { return m_DomainCaption; } }

        protected CCollectionBase m_AllDomains;
        /// <summary>
        /// Stays null after construction, so lookups fail into their fallback values until
        /// DomainName is assigned.
        /// </summary>
        protected CCollectionBase m_Devices;

        public CDeviceControl()
        {
            m_AllDomains = new CCollectionBase();
            SetpointsSet = new CSetpointsSet();
            SetpointsSet.ID = "INIT";
        }

        public CCollectionBase Devices
        {
            get { return m_Devices; }
        }

        public CCollectionBase AllDeviceDomains
        {
            get { return m_AllDomains; }
        }

        /// <summary>
        /// Builds the context form before initializing the device; true only when both succeed and
        /// the main view has been switched to the new form.
        /// </summary>
        public bool SwitchDeviceContext(CDataFlow dataFlow, string deviceID, string latestFirmwareVersion, string currentFirmwareVerion, CSetpointsSet setpointsSet)
        {
            try
            {
                Form formContext = DeviceControl.CreateDeviceContext(deviceID, latestFirmwareVersion);

                // The && short-circuits, so the device is not initialized when no form was
                // created, and a false Initialize leaves the current context in place.
                if (formContext != null && CDataSet.DataSet.Device.Initialize(CDataSet.DataSet.SetpointsSet, dataFlow, setpointsSet))
                {
                    CDeviceContext.DeviceContext.SwitchContextFromMain(formContext);
                    return true;
                }
            }
            catch
            {
                MessageBox.Show("Could not switch device context.");
            }
            return false;
        }

        protected Form CreateDeviceContext(string deviceID, string firmwareVersion)
        {
            // Context

            try
            {
                firmwareVersion = "00.00.00";                        // Default to oldest firmware version
                deviceID = "214";
                string contextID = (string)((CCollectionBase)((CCollectionBase)Devices["FIRMWARE"])[deviceID])[firmwareVersion];
                CCollectionBase context = (CCollectionBase)((CCollectionBase)Devices["CONTEXT"])[contextID];

                // If the DLL holds no type with that name, CreateObject yields null, so
                // SwitchDeviceContext returns false without showing the error box.
                return (Form)this.CreateObject("FormContext1", "S7651_Module");

            }
            catch
            {
                MessageBox.Show("Create device context fail.");
            }

            return null;
        }

        /// <summary>
        /// Entries in DEVICES are keyed by the decimal text of the id, e.g. 214 is looked up as
        /// "214"; a missing DEVICES entry also ends in false.
        /// </summary>
        public bool IsSupportedDevice(int deviceID)
        {
            try
            {
                CCollectionBase devices = (CCollectionBase)Devices["DEVICES"];
                return devices[deviceID.ToString()] != null;
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Scans DEVICES by index and returns the first entry whose NAME matches, so with duplicate
        /// names the earlier one wins.
        /// </summary>
        public int GetDeviceID(string deviceName, out string LatestFirmwareVersion)
        {
            try
            {
                CCollectionBase devices = (CCollectionBase)Devices["DEVICES"];
                for (int i = 0; i < devices.Count; i++)
                {
                    CCollectionBase device = (CCollectionBase)devices[i];
                    // Exact, case-sensitive string comparison.
                    if (deviceName == (string)device["NAME"])
                    {
                        LatestFirmwareVersion = (string)device["FIRMWARE"];
                        // The unboxing cast throws if ID is stored as anything but int, and the
                        // catch turns that into -1.
                        return (int)device["ID"];
                    }
                }
            }
            catch
            { }
            // The out value has to be assigned on every path, so a failed search reports null
            // firmware next to the -1 id.
            LatestFirmwareVersion = null;
            return -1;
        }

        /// <summary>
        /// Same scan as the overload above, without reading the FIRMWARE entry.
        /// </summary>
        public int GetDeviceID(string deviceName)
        {
            try
            {
                CCollectionBase devices = (CCollectionBase)Devices["DEVICES"];
                for (int i = 0; i < devices.Count; i++)
                {
                    CCollectionBase device = (CCollectionBase)devices[i];
                    if (deviceName == (string)device["NAME"])
                    {
                        return (int)device["ID"];
                    }
                }
            }
            catch
            { }
            return -1;
        }

        /// <summary>
        /// Returns "" rather than null on failure, unlike GetDeviceSettings and GetDeviceName.
        /// </summary>
        public string GetDNumber(string deviceID)
        {
            try
            {
                return (string)((CCollectionBase)((CCollectionBase)Devices["DEVICES"])[deviceID])["DNUMBER"];
            }
            catch
            { }
            return "";
        }

        public CCollectionBase GetDeviceSettings(string deviceID)
        {
            try
            {
                return (CCollectionBase)((CCollectionBase)Devices["DEVICES"])[deviceID];
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Reads the RELAYS domain straight from m_AllDomains, whichever domain is selected as
        /// Devices.
        /// </summary>
        public string GetDeviceName(string deviceID)
        {
            try
            {
                return (string)((CCollectionBase)m_AllDomains["RELAYS"])[deviceID];
            }
            catch
            { }
            return null;
        }

        public string GetLatestFirmwareVersion(string deviceID)
        {
            try
            {
                return (string)((CCollectionBase)((CCollectionBase)Devices["DEVICES"])[deviceID])["FIRMWARE"];
            }
            catch
            { }
            return "";
        }

        public string GetSoftwareVersion()
        {
            try
            {
                return (string)((CCollectionBase)Devices["SYSTEM"])["VERSION"];
            }
            catch
            { }
            return "";
        }

        /// <summary>
        /// Joins the values of consecutive VER setpoints as four-digit uppercase hex, e.g. 258 then
        /// 3 gives "01020003".
        /// </summary>
        public string GetVersionFromSetpoints(CSetpoints sps)
        {
            string version = "";
            try
            {
                CSetpoint sp;
                sp = sps["VER"];
                while (sp != null)
                {
                    // Stops at the first setpoint of another type, so only the leading run of VER
                    // entries counts.
                    if (sp.Type != "VER")
                        break;
                    version += sp.Value.ToString("X4");
                    sp = sp.Next;
                }
            }
            catch
            {
            }
            return version;
        }

        /// <summary>
        /// Formats the first VER value as two decimal pairs, e.g. 123 gives "01.23"; any exception
        /// leaves what was built so far, usually "".
        /// </summary>
        public string GetVersionFromSetpoints(string deviceID, CSetpoints sps)
        {
            string version = "";
            try
            {
                CSetpoint sp;
                sp = sps["VER"];
                version = (sp.Value / 100).ToString("d2") + "." + (sp.Value % 100).ToString("d2");
                sp = sp.Next;
                if (sp != null && sp.Type == "VER")
                {
                    // Only the last two digits of the second VER value are added, e.g. 405 makes
                    // "01.23.05".
                    version += "." + (sp.Value % 100).ToString("d2");
                }
            }
            catch
            {
            }
            return version;
        }

        /// <summary>
        /// Type.GetType is called with throwOnError true, so an unknown type name throws rather
        /// than returning null.
        /// </summary>
        private object CreateObject(string objectName)
        {
            return Activator.CreateInstance(Type.GetType(objectName, true));
        }

        /// <summary>
        /// Loads "&lt;name&gt;.dll" from the application's startup folder; Assembly.CreateInstance
        /// returns null when the type name is not found.
        /// </summary>
        private object CreateObject(string objectName, string assemblyName)
        {
            return System.Reflection.Assembly.LoadFrom(Application.StartupPath + @"\" + assemblyName + ".dll").CreateInstance(objectName);
        }
    }
}
