/*
 * Tree node that takes a value's text as its name and renames itself whenever that value raises a
 * property change.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2 {
    public class DAIValueNode : GenericNode {
        public DAIValueNode(tVal value) {
            // A null value leaves the node untagged, unnamed and unsubscribed.
            if(value == null){
				return;
			}
			this.Tag = value;
            value.PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
                update_name();
            };
            update_name();
        }
        private void update_name() {
            tVal value = (tVal)this.Tag;
            // A null Value keeps the previous name rather than clearing it.
            if (value.Value != null) {
                this.Name = value.Value.ToString();
			}
		}
	}
}
