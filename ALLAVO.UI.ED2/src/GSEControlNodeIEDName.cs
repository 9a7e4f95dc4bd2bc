/*
 * Tree node for one subscriber IED reference of a GSE control, named from the IED value and an
 * index, with a context menu that removes it. Removal finds the reference's position in the parent
 * node's control by value, apRef and ldInst, deletes it from the model, and only then removes the
 * tree node.
 */
using System;
using System.Windows.Forms;

namespace ALLAVO.UI.ED2 {

	public class GSEControlNodeIEDName : GenericNode {
		ALLAVOED2.ObjectManagement_II objectManagement;
		public GSEControlNodeIEDName(IEC61850.SCL.ED2.tControlWithIEDNameIEDName gsubied, int index) {
			if(gsubied == null) {
				return;
			}
			objectManagement = new ALLAVOED2.ObjectManagement_II();
			this.Name = "IEDname_" + gsubied.Value.ToString() + "_" + index.ToString();
			this.Tag = gsubied;

			this.ContextMenuStrip = new ContextMenuStrip();
			ToolStripMenuItem mnurem = new ToolStripMenuItem("Remove Subscriber Ref", null, on_rem_gsubiedname);
			this.ContextMenuStrip.Items.Add(mnurem);
		}

		private void on_rem_gsubiedname(object sender, EventArgs args) {
			try {
				int index = -1;
				// Acts on the tree's selected node, not necessarily this one; the selected node's
				// parent must hold the tGSEControl in its Tag.
				TreeNode tn = this.TreeView.SelectedNode;
				TreeNode pt = this.TreeView.SelectedNode.Parent;
				index = (((pt.Tag as IEC61850.SCL.ED2.tGSEControl) as IEC61850.SCL.ED2.tControlWithIEDName).GetGSE_SUB_IEDName((tn.Tag as IEC61850.SCL.ED2.tControlWithIEDNameIEDName).Value,(tn.Tag as IEC61850.SCL.ED2.tControlWithIEDNameIEDName).apRef, (tn.Tag as IEC61850.SCL.ED2.tControlWithIEDNameIEDName).ldInst));
				// -1 means no match, so neither the model nor the tree is changed.
				if(index != -1) {
					if(objectManagement.RemoveObjectOfArrayObjectOfParentObject((tn.Tag as IEC61850.SCL.ED2.tControlWithIEDNameIEDName),index,(pt.Tag as IEC61850.SCL.ED2.tGSEControl))) {
						this.TreeView.SelectedNode.Remove();
					}
				}
			}catch(Exception e) {
				// Any failure, such as no selection or an unexpected tag type, is shown in a
				// message box instead of being thrown.
				MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
    }
}
