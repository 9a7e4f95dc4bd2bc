/*
 * Shows the Inputs (subscription) section of a logical device, with one ExtRefNode per external
 * reference and a context menu to edit or remove it. Editing scans the whole tree in two passes.
 * The first collects GSE control blocks whose IEDName entry names this IED, access point and
 * logical device, keyed by dataset name. The second searches the node two levels above each
 * control for datasets with that name and passes the matches to InputsDialog. Removal deletes the
 * model object through ObjectManagement_II and drops the tree node only when that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IEC61850.SCL.ED2;
using ALLAVO.UI.ED2;
using ALLAVOED2;

namespace ALLAVO.UI.ED2
{
    public class TopInputsNode : GenericNode
    {

        private tInputs inputset;
        private tLDevice ld;
        private TreeViewSCL treeViewSCL;
        private ALLAVOED2.ObjectManagement_II objectManagement;
        TreeNode Inset_SourceLNNode;
        /// <summary>
        /// Dataset nodes found during the latest edit. The list is rebuilt on each edit and handed
        /// to InputsDialog.
        /// </summary>
        List<TreeNode> Inset_pub_dtsetnode;
        /// <summary>
        /// Maps each matching GSE control's dataset name to the tree node two levels above that
        /// control, where the dataset is searched for.
        /// </summary>
        System.Collections.Hashtable dsetstr_lnnode;
        /// <summary>
        /// Static, so the dataset name being searched is shared by every TopInputsNode. It is set
        /// for each map entry before that entry's search.
        /// </summary>
        private static string Inset_pub_dtset = "";
        private object anyLN;
        /// <summary>
        /// The names of the access point, IED and logical device above the selected node; IEDName
        /// entries must match all three.
        /// </summary>
        private string Inset_apname = "";
        private string Inset_iedname = "";
        private string Inset_ldevicename = "";

        public TopInputsNode(tInputs In)
        {
            if (In != null)
            {
                inputset = In;
                Name = "Inputs";
                Tag = In;
                objectManagement = new ALLAVOED2.ObjectManagement_II();
                if (In.ExtRef != null)
                {
                    for (int i = 0; i < In.ExtRef.Length; i++)
                    {
                        ExtRefNode sn = new ExtRefNode(In.ExtRef[i]);
                        Nodes.Add(sn);
                    }
                }
                ((tBaseElement)inputset).PropertyChanged += (sender, e) => { this.update_name(); };
                ContextMenuStrip cms = new ContextMenuStrip();
                // Both menu handlers work on TreeView.SelectedNode rather than on this instance.
                ToolStripMenuItem editSafecomp = new ToolStripMenuItem("Edit Inputs(Subscription)",null, this.on_edit_inset);
                ToolStripMenuItem remSafecomp = new ToolStripMenuItem("Remove Inputs (Subscription)", null, this.on_rem_inset);
                cms.Items.Add(editSafecomp);
                cms.Items.Add(remSafecomp);
                this.ContextMenuStrip = cms;
            }
        }

        private void update_name()
        {
            // Relabels from the model's Text.source when present; otherwise Name keeps its current
            // value.
            if (((tBaseElement)inputset).Text != null)
                Name = ((tBaseElement)inputset).Text.source;
        }


        private void on_edit_inset(object sender, EventArgs args)
        {
            try
            {
                // A fresh TreeViewSCL is pointed at this control's tree and given the loaded SCL
                // configuration, so its search helpers work on the current document.
                treeViewSCL = new TreeViewSCL();
                // Searches upward from the selected node for the enclosing logical device; the IED
                // and access point are found the same way. If a result or its Tag is not of the
                // expected type, the name reads below fail and the catch reports the error.
                TreeNode lnd = treeViewSCL.SearchUPForTypeAndGetSCLTreeNode(TreeView.SelectedNode, typeof(tLDevice));
                treeViewSCL.tree = TreeView;
                treeViewSCL.scl = new ALLAVOED2.Object();
                treeViewSCL.scl.Configuration = SclViewerTree._sclobj.Configuration;
                TreeNode ied = treeViewSCL.SearchUPForTypeAndGetSCLTreeNode(TreeView.SelectedNode, typeof(tIED));
                TreeNode ap = treeViewSCL.SearchUPForTypeAndGetSCLTreeNode(TreeView.SelectedNode, typeof(tAccessPoint));
                Inset_apname = (ap.Tag as tAccessPoint).name;
                Inset_iedname = (ied.Tag as tIED).name;
                Inset_ldevicename = (lnd.Tag as tLDevice).inst;
                Inset_pub_dtsetnode = new List<TreeNode>();
                Inset_pub_dtsetnode.Clear();
                dsetstr_lnnode = new System.Collections.Hashtable();
                // First pass: recursive scan of every node in the tree for matching subscriber
                // entries.
                this.TraverseforControlWithIEDName(treeViewSCL.tree.Nodes);
                // An empty map means no GSE control lists this IED, access point and logical
                // device as a subscriber.
                if (dsetstr_lnnode.Count != 0)
                {
                    foreach (System.Collections.DictionaryEntry element in dsetstr_lnnode)
                    {
                        // Must be set before each search, because the recursive search compares
                        // dataset names against this static field.
                        Inset_pub_dtset = element.Key.ToString();
                        this.TraverseforControlWithIEDNameDtSet(((TreeNode)element.Value).Nodes);
                    }
                    if (Inset_pub_dtsetnode.Count != 0)
                    {
                        InputsDialog inputsdialog = new InputsDialog();
                        // The dialog receives the selected node, the IED and device names, the
                        // found dataset nodes and the configuration.
                        inputsdialog.ReloadInputs(this.TreeView.SelectedNode, Inset_iedname, Inset_ldevicename, Inset_pub_dtsetnode, treeViewSCL.scl.Configuration);
                        if (inputsdialog.ShowDialog() == DialogResult.OK)
                        {
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Publisher or Source dataset node was not Found.", "Source Dataset Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Inputs Cannot be Configured as Subscriber Control Block not configured.", "Inputs Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex_norm)
            {
                System.Windows.Forms.MessageBox.Show(ex_norm.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void on_rem_inset(object sender, EventArgs args)
        {
            try
            {
                TreeNode currtn = TreeView.SelectedNode;

                TreeNode parentTn = TreeView.SelectedNode.Parent;
                // Receives the model objects of the selected node and its parent; the tree node is
                // removed only when deletion returns true, keeping tree and model in step. A
                // selected node without a parent makes parentTn.Tag throw, and the catch shows the
                // message.
                if (objectManagement.DeleteSCLObject(currtn.Tag, parentTn.Tag))
                {
                    TreeView.SelectedNode.Remove();
                }

            }

            catch (Exception ex_norm)
            {
                System.Windows.Forms.MessageBox.Show(ex_norm.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds the children from inputset; Dtset_node is unused.
        /// </summary>
        public void update_nodes(TreeNode Dtset_node)
        {
            try
            {
                // Clearing first means each call reflects only the current ExtRef array. An
                // exception partway through leaves only the children built so far.
                Nodes.Clear();

                // A null ExtRef leaves the node with no children.
                for (int i = 0; inputset.ExtRef != null && i < inputset.ExtRef.Length; i++)
                {
                    ExtRefNode sn = new ExtRefNode(inputset.ExtRef[i]);
                    Nodes.Add(sn);
                }
            }

            catch (Exception ex_norm)
            {
                System.Windows.Forms.MessageBox.Show(ex_norm.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Depth-first recursion over every node. Each call has its own catch, so an exception
        /// shows a message and abandons that call's remaining siblings, while the calling level
        /// continues with its own.
        /// </summary>
        private void TraverseforControlWithIEDName(TreeNodeCollection nodes)
        {
            try
            {
                foreach (TreeNode nd in nodes)
                {
                    // A match needs an exact tControlWithIEDNameIEDName tag whose apRef, ldInst
                    // and text value equal the access point, device and IED names, and whose
                    // parent node holds a tGSEControl.
                    if (nd.Tag != null && nd.Tag.GetType() == typeof(tControlWithIEDNameIEDName) && (nd.Tag as tControlWithIEDNameIEDName).apRef == Inset_apname && (nd.Tag as tControlWithIEDNameIEDName).ldInst == Inset_ldevicename && (nd.Tag as tControlWithIEDNameIEDName).Value == Inset_iedname && nd.Parent.Tag.GetType() == typeof(tGSEControl))
                    {
                        // The first node found wins for a repeated dataset name, because
                        // Hashtable.Add throws on a duplicate key.
                        if (!dsetstr_lnnode.ContainsKey(((tGSEControl)(nd.Parent.Tag as tGSEControl)).datSet))
                        {
                            // Stores the node two levels above the GSE control; that subtree is
                            // searched later for the named dataset.
                            dsetstr_lnnode.Add(((tGSEControl)(nd.Parent.Tag as tGSEControl)).datSet, nd.Parent.Parent.Parent);
                        }

                    }
                    this.TraverseforControlWithIEDName(nd.Nodes);
                }
            }

            catch (Exception ex_norm)
            {
                System.Windows.Forms.MessageBox.Show(ex_norm.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Depth-first search that adds every tDataSet node named Inset_pub_dtset. It has no catch
        /// of its own, so errors reach the handler in on_edit_inset.
        /// </summary>
        private void TraverseforControlWithIEDNameDtSet(TreeNodeCollection nodes)
        {

            foreach (TreeNode nd in nodes)
            {
                if (nd.Tag != null && nd.Tag.GetType() == typeof(tDataSet) && (nd.Tag as tDataSet).name == Inset_pub_dtset)
                {
                    Inset_pub_dtsetnode.Add(nd);
                }
                this.TraverseforControlWithIEDNameDtSet(nd.Nodes);
            }

        }
    }
}
