/*
 * Shows a time-sync protocol description as a node named "TimeSyncProt", with the description as
 * its Tag. Every PropertyChanged event on it calls update_values, which has an empty body. A null
 * argument returns early, so no handler is attached.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;

namespace ALLAVO.UI.ED2A1
{
    public class TimeSyncProtServicesNode : GenericNode
    {
        private tTimeSyncProt timesync;

        public TimeSyncProtServicesNode(tTimeSyncProt rc)
        {
            if (rc == null)
                return;
            Name = "TimeSyncProt";
            Tag = (tTimeSyncProt)rc;
            this.timesync = rc;
            timesync.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                update_values();
            };
        }

        private void update_values()
        {
        }

    }
}
