/*
 * Wraps a tServiceWithMaxNonZero object as a node named "ConfSigRef" and subscribes to its
 * PropertyChanged event. The handler calls update_values, which has an empty body; a null argument
 * skips the naming and the subscription.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;

namespace ALLAVO.UI.ED2A1{
	public class ConfSigRefServicesNodeServicesNode:GenericNode{
		
		private tServiceWithMaxNonZero ConfSigRef;
		
		public ConfSigRefServicesNodeServicesNode(tServiceWithMaxNonZero rc){
			
			if(rc == null)
				return;
			Name = "ConfSigRef";
			Tag = rc;
			this.ConfSigRef = rc;
			ConfSigRef.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                update_values();
            };
		}
		private void update_values()
		{
		}
	}
}
