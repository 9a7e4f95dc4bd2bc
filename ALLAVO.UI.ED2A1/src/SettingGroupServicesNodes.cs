/*
 * Builds the setting-group services node and the two leaf node types for its SGEdit and ConfSG
 * parts. For a non-null argument the node always gets two children, SGEdit first and ConfSG
 * second. When a part is missing, an empty unnamed TreeNode takes its slot, so the positions stay
 * fixed.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;

namespace ALLAVO.UI.ED2A1{
	public class SettinggroupServicesConfSGNode:GenericNode{
		public SettinggroupServicesConfSGNode(tSettingGroupsConfSG cln){
			
			// A null argument returns before naming, leaving the node without a Tag.
			if(cln == null)
				return;
			Name = "ConfSG";
			Tag = (tSettingGroupsConfSG)cln;
		}
    }
    public class SettingGroupServicesNode : GenericNode
    {
        private tSettingGroups Settinggroup;
        private TreeViewSCL treeViewSCL;
        private object anyLN;
        private TreeNode ldevicenode;
        private int lnindex = -1;
        private int rptindex = -1;
        public SettingGroupServicesNode(tSettingGroups rc)
        {
            // Both slots get a blank node before the null checks, so a missing SGEdit or ConfSG
            // still leaves a child at index 0 or 1.
            TreeNode sn, cn;
            sn = new TreeNode();
            cn = new TreeNode();
            // Checked after the blank nodes are created; a null argument returns with no children
            // added.
            if (rc == null)
                return;
            Name = "SettingGroups";
            Tag = rc;
            Settinggroup = rc;
            if (rc.SGEdit != null)
            {
                sn = new SettinggroupServicesSGEditNode(rc.SGEdit);
            }

            if (rc.ConfSG != null)
            {
                cn = new SettinggroupServicesConfSGNode(rc.ConfSG);
            }
            Nodes.Add(sn);
            Nodes.Add(cn);
            // Changes to the setting-group object call update_values, which has an empty body, so
            // the two children are not rebuilt.
            Settinggroup.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                update_values();
            };
        }
        private void update_values()
        {

        }
    }
	public class SettinggroupServicesSGEditNode:GenericNode{
		public SettinggroupServicesSGEditNode(tSettingGroupsSGEdit cln){
			
			// A null argument leaves the node unnamed and without a Tag.
			if(cln == null)
				return;
			Name = "SGEdit";
			Tag = (tSettingGroupsSGEdit)cln;
		}
	}

}
