/*
 * Base form that reads the "SETTING" collection at construction, fills protocol combo boxes from
 * its "PROTOCOL" entry and maps a protocol name to a protocol object; derived forms call these
 * helpers and may override SaveSettings.
 */
using System.Windows.Forms;

namespace Main
{
    public class FormConnectionbase : Form
    {
        protected string m_IPSComTitle;
        protected Setpoint.CCollectionBase m_SystemSetting;

        public FormConnectionbase()
        {
            try
            {
                // If the lookup or cast throws, the empty catch leaves the fields null, so later
                // helpers must tolerate a null m_SystemSetting.
                m_SystemSetting = DeviceDataSet.CDeviceControl.DeviceControl.Devices.GetCollection("SETTING");
                m_IPSComTitle = (string)m_SystemSetting["NAME"];
            }
            catch
            {
            }
        }

        protected void SetProtocols(ComboBox combo)
        {
            try
            {
                // The matching EndUpdate sits in finally, so repainting resumes even when filling
                // fails.
                combo.BeginUpdate();
                combo.Items.Clear();

                // A null or empty entry falls back to "MODBUS" so that the list holds an item before
                // index 0 is selected.
                var protocols = m_SystemSetting != null ? (string[])m_SystemSetting["PROTOCOL"] : null;
                if (protocols != null && protocols.Length > 0)
                    combo.Items.AddRange(protocols);
                else
                    combo.Items.Add("MODBUS");

                combo.SelectedIndex = 0;
            }
            catch
            { }
            finally
            {
                if (combo != null)
                    combo.EndUpdate();
            }
        }

        protected virtual void SaveSettings()
        {
            // 하위 클래스에서 재정의
        }

        protected Communication.CProtocol CreateProtocol(string protocolName)
        {
            // Only the exact string "ALVOLIA" matches; any other name, including null or
            // lowercase, yields Modbus.
            if (protocolName == "ALVOLIA")
            {
                return new Communication.CAlvoliaProtocol();
            }
            else // MODBUS (기본값)
            {
                return new Communication.CModbusProtocol();
            }
        }
    }
}
