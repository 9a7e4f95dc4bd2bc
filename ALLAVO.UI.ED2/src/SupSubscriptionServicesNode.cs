/*
 * Tree node for a supervision subscription service, named "SupSubscription" and tagged with the
 * service object it shows.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2 {
	public class SupSubscriptionServicesNode : GenericNode {
		tServiceWithMax Subscription;
		public SupSubscriptionServicesNode(IEC61850.SCL.ED2.tServiceWithMax rc){
			// A null service leaves the node unnamed, untagged and unsubscribed.
			if(rc == null){
				return;
			}
			this.Name = "SupSubscription";
			this.Tag = rc;
			this.Subscription = rc;
			// update_values has an empty body, so property changes do not alter the node.
			Subscription.PropertyChanged += delegate(object sender,  System.ComponentModel.PropertyChangedEventArgs  e) {
				update_values();
			};
		}

		private void update_values() {
		}
		
	}
}
