/*
 * Shows a redundancy-protocol description as a node named "RedProt", with the description as its
 * Tag. It subscribes to the description's PropertyChanged, and the handler calls update_values,
 * whose body is empty.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;

namespace ALLAVO.UI.ED2A1{
	public class RedProtServicesNode:GenericNode{
		
		private tRedProt redprot;
		
		public RedProtServicesNode(tRedProt rc){
			
			if(rc == null)
				return;
			Name = "RedProt";
			Tag = (tRedProt)rc;
			this.redprot = rc;
			redprot.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                update_values();
            };
		}
		
		private void update_values()
		{
		}
		
		
	}
}
