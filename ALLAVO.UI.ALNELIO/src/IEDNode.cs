/*
 * Builds the tree node for an IED, with a services node and an access point node for each access
 * point, plus a Delete menu. Deleting removes an imported IED in stages: the subnetwork entries of
 * its connected access points, the LNodeTypes that no other IED uses, the header history items
 * whose why text names it, and finally its own tree node. Each stage changes both the
 * configuration object and the matching tree node. Check_LNType_Duplicates decides whether an
 * LNodeType may go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ALLAVOEDMIX;
using EDSCL_MIX = IEC61850.SCL.ALNELIO;

namespace ALLAVO.UI.ALNELIO
{
    public class IedNode : GenericNode
    {
        /// <summary>
        /// Passed to each AccessPointNode so that access points can resolve data types.
        /// </summary>
        EDSCL_MIX.tDataTypeTemplates templates;
        EDSCL_MIX.tIED ied;

        private System.Windows.Forms.TreeNode treeSCL;
        private TreeViewSCL treeViewSCL;
        private ObjectManagement_MIX objectManagement;

        /// <summary>
        /// A null IED returns early, leaving the node with no name, no menu, no PropertyChanged
        /// subscription and no children.
        /// </summary>
        public IedNode(EDSCL_MIX.tIED ied, EDSCL_MIX.tDataTypeTemplates dt)
            : base()
        {
            if (ied == null)
                return;

            this.Name = ied.name;
            this.templates = dt;
            this.ied = ied;
            this.Tag = ied;
            // Used only while deleting, to remove elements from arrays held by parent objects.
            this.objectManagement = new ALLAVOEDMIX.ObjectManagement_MIX();

            ToolStripMenuItem contextMenu1 = new ToolStripMenuItem();
            // Any property change renames the node from the IED's name.
            ied.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(on_changed);
            ContextMenuStrip cms = new ContextMenuStrip();

            contextMenu1 = new ToolStripMenuItem("Delete", null, new EventHandler(on_del_node));
            cms.Items.Add(contextMenu1);
            this.ContextMenuStrip = cms;
            update_nodes();
        }
        public void update_nodes()
        {
            this.Nodes.Clear();

            // For two access points the children are, in order: services node, access point 0,
            // services node, access point 1; each services node is built from the whole IED.
            if (ied.AccessPoint != null)
                      for (int i=0; i<ied.AccessPoint.Length; i++)
              {
                  AccessPointNode ap = new AccessPointNode(i, ied, templates);
                  TopServicesControlNode ts = new TopServicesControlNode(ied);

                  // Forwarding the child's Updated events through OnUpdated lets changes lower in
                  // the tree reach this node's listeners.
                  ap.Updated += delegate(object sender, TopSclNode.WhatUpdated what) {
                      OnUpdated(what);
                  };
                  ts.Updated += delegate(object sender, TopSclNode.WhatUpdated what) {
                      OnUpdated(what);
                  };
                  this.Nodes.Add(ts); ;

                  this.Nodes.Add(ap);

              }
        }

        /// <summary>
        /// Adds one access point to the IED and appends its node, passing what AddAP returns as the
        /// first argument; unlike update_nodes, it adds no services node.
        /// </summary>
        public void on_add_ap(object sender, EventArgs args)
        {
           AccessPointNode ap = new AccessPointNode(this.ied.AddAP (null), this.ied, this.templates);
       
           this.Nodes.Add (ap);
        }

        /// <summary>
        /// The name is read back from Tag, so Tag must still hold the IED.
        /// </summary>
        private void on_changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.Name = ((EDSCL_MIX.tIED)this.Tag).name;
        }

        private void on_del_node(object sender, EventArgs args)
        {
            int iedindex = 0;
            int netindex;
            TreeNode tree_iedname;
            TreeNode tree_lnType;
            TreeNode tree_DataTypeTemplates;
            TreeNode tree_header;
            TreeNode tree_subnetwork;
            List<string> ListofStringIED;
            List<string>[] ListofStringOtherIED;
            string iedName;
            int loopmultiIED = 0;
            try
            {
                ListofStringIED = new List<string>();
                this.treeViewSCL = new TreeViewSCL();
                this.treeViewSCL.SearchUPForTypeAndGetSCLTreeNode(TreeView.SelectedNode, typeof(EDSCL_MIX.tLDevice));
                this.treeViewSCL.tree = TreeView;
                this.treeViewSCL.scl = new ALLAVOEDMIX.Object();
                this.treeViewSCL.scl.Configuration = SclViewerTree._sclobj.Configuration;
                // One list of lnType names per IED, so that list k lines up with IED[k] in the
                // loops below.
                ListofStringOtherIED = new List<string>[this.treeViewSCL.scl.Configuration.IED.Length];
                while (loopmultiIED < ListofStringOtherIED.Length)
                {
                    ListofStringOtherIED[loopmultiIED] = new List<string>();
                    loopmultiIED++;
                }

                this.treeSCL = new System.Windows.Forms.TreeNode();
                this.treeSCL = TreeView.SelectedNode;//tree node that is selected
                // The selected node's Tag is set to this node's IED, so the name and index below
                // come from this IED.
                this.treeSCL.Tag = ied;
                iedName = ((EDSCL_MIX.tIED)treeSCL.Tag).name;
                //get iedindex from the IED list
                iedindex = treeViewSCL.scl.GetIED(((EDSCL_MIX.tIED)treeSCL.Tag).name);
                // Index 0, the first IED in the configuration, is refused with a message, and
                // nothing has been removed at that point.
                if (iedindex == 0)
                {
                    MessageBox.Show("Only Imported IED's can be deleted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // These anchor nodes are fetched before any removal, because the loops below take
                // nodes out of them.
                tree_header = this.treeViewSCL.GetHeaderNode();
                tree_lnType = this.treeViewSCL.GetDataTypeTemplatesLNTypesNode();
                tree_DataTypeTemplates = this.treeViewSCL.GetDataTypeTemplatesNode();

                // Each entry names a subnetwork and a connected access point that belong to this
                // IED.
                ArrayList ConAPList = this.treeViewSCL.scl.GetIEDConnectedAP(iedindex);
                tree_subnetwork = this.treeViewSCL.GetCommunicationNode();
                int subraiseexcindex = 0;
                // Each pass either removes a subnetwork node and reads the list again, or drops
                // the entry it cannot match.
                while (ConAPList.Count > 0)
                {
                    // After a removal the list is shorter; this pulls the index back onto the last
                    // entry, e.g. with one entry left and the index at 1 or 2 it goes back to 0.
                    if (subraiseexcindex >= ConAPList.Count)
                        subraiseexcindex = ConAPList.Count - 1;
                    ALLAVOEDMIX.IEDConnectedAP cap = (ALLAVOEDMIX.IEDConnectedAP)ConAPList[subraiseexcindex];
                    // The subnetwork and connected access point named in the entry lead to the
                    // tConnectedAP whose IED and access point names are used to find the tree
                    // node.
                    EDSCL_MIX.tConnectedAP iconnectedap = this.treeViewSCL.scl.GetConnectedAP(cap.subnetwork, cap.connectedap);
                    // This is to map the communication of the connected IED and remove the IED subnetwork connection from 
                    // the treeview and scl.configuration
                    tree_iedname = this.treeViewSCL.GetSubNetworkNode(iconnectedap.iedName, iconnectedap.apName);
                    if (tree_iedname != null)
                    {
                        //get the communication subnetwork index
                        netindex = this.treeViewSCL.scl.Configuration.Communication.GetSubNetwork(tree_iedname.Text);
                        // Removes the configuration element first, using the subnetwork index
                        // found from the node's text, then the tree node, so the fresh list read
                        // next no longer holds this access point.
                        objectManagement.RemoveObjectOfArrayObjectOfParentObject(tree_iedname.Tag, netindex, tree_subnetwork.Tag);
                        tree_subnetwork.Nodes.Remove(tree_iedname);
                        ConAPList = this.treeViewSCL.scl.GetIEDConnectedAP(iedindex);
                    }
                    else // no node to remove: the entry is passed over, so the loop still ends
                        ConAPList.RemoveAt(subraiseexcindex);
                    subraiseexcindex++;
                }
                //checking each and every LDevice and LN0 and LN for lnode types and storing in Listofstring arry of lnodetype
                //And this is key Everything below works based on the Listofstring
                for (int k = 0; this.treeViewSCL.scl.Configuration.IED!=null && k < this.treeViewSCL.scl.Configuration.IED.Length; k++)
                {
                    for (int j = 0; this.treeViewSCL.scl.Configuration.IED[k] != null && this.treeViewSCL.scl.Configuration.IED[k].AccessPoint != null && j < this.treeViewSCL.scl.Configuration.IED[k].AccessPoint.Length; j++)
                    {
                        for (int i = 0; this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server != null && this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice != null && i < this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice.Length; i++)
                        {
                            // Types of the IED being deleted go into ListofStringIED, while every
                            // IED, this one included, fills its own list; the check below skips
                            // this IED's list.
                            if (k == iedindex)
                                ListofStringIED.Add(this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice[i].LN0.lnType);
                            // The LN0 type is recorded before the LN types, so each logical device
                            // adds one more name than it has LNs.
                            ListofStringOtherIED[k].Add(this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice[i].LN0.lnType);

                            for (int lnindex = 0; this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice != null && this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice[i] != null && this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice[i].LN != null && lnindex < this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice[i].LN.Length; lnindex++)
                            {
                                if (k == iedindex)
                                    ListofStringIED.Add(this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice[i].LN[lnindex].lnType);
                                ListofStringOtherIED[k].Add(this.treeViewSCL.scl.Configuration.IED[k].AccessPoint[j].Server.LDevice[i].LN[lnindex].lnType);
                            }
                        }
                    }
                }
                // Based on the above stored liststring array for lnodetype Datatypetemplates is checked for contain lnodetypes
                // Remove only the lnodetype which are not used by any other IED
                for (int loop = 0; this.treeViewSCL.scl.Configuration.DataTypeTemplates != null && this.treeViewSCL.scl.Configuration.DataTypeTemplates.LNodeType != null && loop < this.treeViewSCL.scl.Configuration.DataTypeTemplates.LNodeType.Length; loop++)
                {
                    // A type is removed only if this IED uses it and no other IED's list holds it;
                    // for example, if IED 1 uses A and B and IED 2 uses B, only A is removed.
                    if (ListofStringIED.Contains(this.treeViewSCL.scl.Configuration.DataTypeTemplates.LNodeType[loop].id) && Check_LNType_Duplicates(this.treeViewSCL.scl.Configuration.DataTypeTemplates.LNodeType[loop].id, ListofStringOtherIED, iedindex))
                    {
                        tree_iedname = this.treeViewSCL.GetLNTypeNode(((EDSCL_MIX.tIDNaming)treeViewSCL.scl.Configuration.DataTypeTemplates.LNodeType[loop]).id);
                        if (tree_iedname != null)
                        {
                            // The id also leaves logical_nodes_types, so that lookup no longer
                            // holds a type that is gone.
                            treeViewSCL.scl.Configuration.DataTypeTemplates.logical_nodes_types.Remove(treeViewSCL.scl.Configuration.DataTypeTemplates.LNodeType[loop].id);

                            // Removal is by the array position loop within the DataTypeTemplates
                            // object.
                            objectManagement.RemoveObjectOfArrayObjectOfParentObject(tree_iedname.Tag, loop, tree_DataTypeTemplates.Tag);

                            tree_lnType.Nodes.Remove(tree_iedname);
                            // Stepping back checks the same position again, because if the removal
                            // shifts later types down, removing position 3 of 5 leaves the former
                            // position 4 at 3.
                            loop--;
                        }
                    }
                }
                for (int hout = 0; this.treeViewSCL.scl.Configuration.Header != null && this.treeViewSCL.scl.Configuration.Header.History != null && hout < this.treeViewSCL.scl.Configuration.Header.History.Length; hout++)
                {
                    tree_iedname = this.treeViewSCL.GetHistoryItemNode(this.treeViewSCL.scl.Configuration.Header.History[hout].why);
                    // Contains is a substring test, so a why text that names IED10 also matches
                    // IED1.
                    if (tree_iedname != null && (tree_iedname.Tag as EDSCL_MIX.tHitem).why.Contains(iedName))
                    {
                        objectManagement.RemoveObjectOfArrayObjectOfParentObject(tree_iedname.Tag, hout, tree_header.Tag);
                        tree_header.Nodes.Remove(tree_iedname);
                        // Steps back for the same reason as with LNodeTypes, so the item now at
                        // this position is not skipped.
                        hout--;
                    }
                }
                // The IED's own node goes last, after its connections, types and history items.
                treeViewSCL.Remove(this.treeSCL);//do the cleanup
                ListofStringIED.Clear();
                for (int i = 0; i < ListofStringOtherIED.Length; i++)
                {
                    ListofStringOtherIED[i].Clear();
                }

            }
            catch (Exception e)
            {
                // An exception stops the remaining stages with a message, and stages already done
                // stay done.
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// This is very important to handle duplicate LNodeType use across multiple IEDs
        /// </summary>
        public bool Check_LNType_Duplicates(string lnTypeName, List<string>[] ListStringArray, int iedindex)
        {
            // Returns true when no list other than the one at iedindex holds the name; a missing
            // list throws, the message is shown and true is returned.
            try
            {
                for (int i = 0; i < ListStringArray.Length; i++)
                {
                    if (i != iedindex && ListStringArray[i].Contains(lnTypeName))
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }
    }
}
