/*
 * Shows a report-control service description as a node named "ConfReportControl", with the
 * description as its Tag. Every PropertyChanged event calls update_values, whose body is empty. A
 * null argument returns before naming the node or subscribing to events.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;

namespace ALLAVO.UI.ED2A1
{
    public class ConfReportControlServicesNode : GenericNode
    {
        private tServiceConfReportControl report;

        public ConfReportControlServicesNode(tServiceConfReportControl rc)
        {
            if (rc == null)
                return;
            Name = "ConfReportControl";
            Tag = rc;
            this.report = rc;
            report.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                update_values();
            };
        }

        private void update_values()
        {
        }
    }
}
