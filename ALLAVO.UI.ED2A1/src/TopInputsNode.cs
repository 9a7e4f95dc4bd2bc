/*
 * Shows a subscription inputs section as an "Inputs" node with one ExtRefNode child per external
 * reference, plus a context menu to edit or remove it. Editing works upward from the selected tree
 * node to find its access point, IED and logical device. It then scans the whole tree for GSE
 * control blocks whose IED-name entries match all three, and collects their data set names. Next
 * it gathers the tDataSet nodes with those names beneath each block's stored ancestor and passes
 * them to InputsDialog. Removing deletes the model object from its parent's Tag and removes the
 * tree node only when that succeeds.
 */
using System;
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using ALLAVO.UI;
using ALLAVOED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class TopInputsNode : GenericNode
    {
        /// <summary>
        /// The model object behind this node; update_name and update_nodes read it after
        /// construction.
        /// </summary>
        private tInputs inputset;
        private tLDevice ld;
        private TreeViewSCL treeViewSCL;
        private ObjectManagement_IIA1 objectManagement;
        private TreeNode Inset_SourceLNNode;
        /// <summary>
        /// Filled by the data set search and handed to InputsDialog; each edit starts it empty.
        /// </summary>
        private List<TreeNode> Inset_pub_dtsetnode;
        /// <summary>
        /// Maps a data set name to the tree node under which that data set is searched. The first
        /// control block found for a name wins, because later duplicates are skipped.
        /// </summary>
        private Hashtable dsetstr_lnnode;
        private object anyLN;
        /// <summary>
        /// Static, so all instances share it. It holds the data set name that
        /// TraverseforControlWithIEDNameDtSet compares against, and it is set before each search.
        /// </summary>
        private static string Inset_pub_dtset = "";
        /// <summary>
        /// These three names come from the selected node's ancestors at the start of each edit and
        /// are the keys for matching control blocks.
        /// </summary>
        private string Inset_apname = "";
        private string Inset_iedname = "";
        private string Inset_ldevicename = "";

        public TopInputsNode(tInputs In) : base()
        {
            // A null argument leaves the node without a name, children, change handler or context
            // menu.
            if (In == null)
                return;
            inputset = In;
            Name = "Inputs";
            Tag = (tInputs)In;
            // Used by on_rem_inset to delete the model object from its parent.
            objectManagement = new ObjectManagement_IIA1();

            if (In.ExtRef != null)
            {
                for (int j = 0; j < In.ExtRef.Length; j++)
                {
                    ExtRefNode extrefNode = new ExtRefNode(In.ExtRef[j]);
                    Nodes.Add(extrefNode);
                }
            }
            // After any change to the inputs object, the name is replaced with the source of its
            // Text, when it has one.
            inputset.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                update_name();
            };
            // Both menu handlers work on TreeView.SelectedNode rather than on this instance, so
            // the current selection decides what is edited or removed.
            ContextMenuStrip contextmenu = new ContextMenuStrip();
            ToolStripMenuItem editinset = new ToolStripMenuItem("Edit Inputs(Subscription)", null, new EventHandler(on_edit_inset));
            ToolStripMenuItem delinset = new ToolStripMenuItem("Remove Inputs (Subscription)", null, new EventHandler(on_rem_inset));
            contextmenu.Items.Add(editinset);
            contextmenu.Items.Add(delinset);
            ContextMenuStrip = contextmenu;
        }

        private void update_name()
        {
            // A null Text leaves the current name in place.
            if (inputset.Text != null)
                Name = inputset.Text.source;
        }
        private void on_edit_inset(object sender, EventArgs args)
        {
            try
            {
                treeViewSCL = new TreeViewSCL();
                TreeNode ldevice_node = treeViewSCL.SearchUPForTypeAndGetSCLTreeNode(TreeView.SelectedNode, typeof(tLDevice));
                treeViewSCL.tree = TreeView;
                // The configuration comes from SclViewerTree._sclobj and is passed on to the
                // dialog in ReloadInputs.
                treeViewSCL.scl = new ALLAVOED2A1.Object();
                treeViewSCL.scl.Configuration = SclViewerTree._sclobj.Configuration;
                
                TreeNode iednode = treeViewSCL.SearchUPForTypeAndGetSCLTreeNode(TreeView.SelectedNode, typeof(tIED));
                TreeNode apnode = treeViewSCL.SearchUPForTypeAndGetSCLTreeNode(TreeView.SelectedNode, typeof(tAccessPoint));
                // A null search result, or a Tag of another type, makes these lines throw; the
                // catch at the end shows the message.
                Inset_apname = (apnode.Tag as tAccessPoint).name;
                Inset_iedname = (iednode.Tag as tIED).name;
                Inset_ldevicename = (ldevice_node.Tag as tLDevice).inst;
                // A new list and table on each edit keep results from earlier edits from mixing
                // in.
                Inset_pub_dtsetnode = new List<TreeNode>();
                Inset_pub_dtsetnode.Clear();
                dsetstr_lnnode = new Hashtable();
                                // First pass over every node in the tree; it fills dsetstr_lnnode
                                // with the matching data set names.
                                TraverseforControlWithIEDName(treeViewSCL.tree.Nodes);
                // An empty table means no GSE control block names this IED, access point and
                // device, which leads to the message at 665.
                if (dsetstr_lnnode.Count != 0)
                {
                    foreach (DictionaryEntry entry in dsetstr_lnnode)
                    {
                        // Inset_pub_dtset must be set before the search, because the traversal
                        // compares each tDataSet name with it.
                        Inset_pub_dtset = entry.Key.ToString();
                        TraverseforControlWithIEDNameDtSet(((TreeNode)entry.Value).Nodes);

                    }                    
                    // The dialog opens only when at least one data set node was found, and its OK
                    // result needs no further action here.
                    if (Inset_pub_dtsetnode.Count != 0)
                    {
                        InputsDialog Inpsetdia = new InputsDialog();
                        Inpsetdia.ReloadInputs(TreeView.SelectedNode, Inset_iedname, Inset_ldevicename, Inset_pub_dtsetnode, treeViewSCL.scl.Configuration);
                        if (Inpsetdia.ShowDialog() == DialogResult.OK)
                        {
                        }
                    }
                    else
                    {
                        MessageBox.Show("Publisher or Source dataset node was not Found.", "Source Dataset Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                }
                else
                {
                    MessageBox.Show("Inputs Cannot be Configured as Subscriber Control Block not configured.", "Inputs Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
                private void on_rem_inset(object sender, EventArgs args)
        {
            try
            {
                // The selected node's parent Tag is taken as the owner of the inputs object. The
                // tree node is removed only when DeleteSCLObject reports success, so a failed
                // delete leaves the tree and the model unchanged.
                TreeNode InSet_node = TreeView.SelectedNode;
                TreeNode Ied_node = TreeView.SelectedNode.Parent;
                if (objectManagement.DeleteSCLObject(InSet_node.Tag, Ied_node.Tag))
                {
                    TreeView.SelectedNode.Remove();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
        /// <summary>
        /// This clears all children and rebuilds them from inputset.
        /// </summary>
        public void update_nodes(TreeNode Dtset_node)
        {
            try
            {
                // Children are cleared first, so an exception partway leaves only the ExtRefNodes
                // added before it. A null ExtRef array gives no children.
                Nodes.Clear();
                for (int j = 0; inputset.ExtRef != null && j < inputset.ExtRef.Length; j++)
                {
                    ExtRefNode extref_node = new ExtRefNode(inputset.ExtRef[j]);
                    Nodes.Add(extref_node);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Recursive depth-first walk. Each level has its own catch, so an exception in a deep call
        /// shows a message box and the walk continues with the next sibling at the outer levels.
        /// </summary>
        private void TraverseforControlWithIEDName(TreeNodeCollection nodes)
        {
            try
            {
                foreach (TreeNode n in nodes)
                {
                    if (n.Tag != null)
                    {
                        // An exact type comparison, so subclasses of tControlWithIEDNameIEDName
                        // are not matched.
                        if (n.Tag.GetType() == typeof(tControlWithIEDNameIEDName))
                            if (((tControlWithIEDNameIEDName)n.Tag).apRef == Inset_apname)
                                if (((tControlWithIEDNameIEDName)n.Tag).ldInst == Inset_ldevicename)
                                {
                                    if (((tControlWithIEDNameIEDName)n.Tag).Value == Inset_iedname)
                                    {
                                        // Only IED-name entries directly under a tGSEControl
                                        // count; entries under other control types are ignored.
                                        if (n.Parent.Tag.GetType() == typeof(tGSEControl))
                                        {
                                            if (!dsetstr_lnnode.ContainsKey(((tControl)(tGSEControl)n.Parent.Tag).datSet))
                                            {
                                                // The scope stored for the data set search is the
                                                // node three levels above the IED-name entry, the
                                                // grandparent of its control block.
                                                dsetstr_lnnode.Add(((tControl)(tGSEControl)n.Parent.Tag).datSet, n.Parent.Parent.Parent);
                                            }
                                        }
                                    }
                                }
                            

                    }
                    TraverseforControlWithIEDName(n.Nodes);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Collects every tDataSet node at any depth under the given nodes whose name equals
        /// Inset_pub_dtset. It has no catch of its own, so exceptions reach the catch in
        /// on_edit_inset.
        /// </summary>
        private void TraverseforControlWithIEDNameDtSet(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag != null)
                {
 
                        if (n.Tag.GetType() == typeof(tDataSet))
                            if (((tDataSet)n.Tag).name == Inset_pub_dtset)
                            {
                                Inset_pub_dtsetnode.Add(n);
                            }
                   

                }
                // The search recurses into matching nodes as well, so nested data sets with the
                // same name are also added.
                TraverseforControlWithIEDNameDtSet(n.Nodes);
            }
        }
    }
}
