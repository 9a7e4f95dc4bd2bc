/*
 * Represents a connected access point in the tree, labelled iedName.apName. Its children are the
 * address node first, then one GseNode per GSE entry, then one SmvNode per SMV entry. The label is
 * recomputed when the model raises PropertyChanged, so renaming the IED or access point updates
 * the tree.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class ConnectedApNode : GenericNode
    {
        private tConnectedAP apnode;
        public ConnectedApNode(tConnectedAP apoint)
        {
            if (apoint != null)
            {
                // With iedName "IED1" and apName "AP1", the node's Name becomes "IED1.AP1".
                Name = apoint.iedName + "." + apoint.apName;
                Tag = apoint;
                apnode = apoint;

                ((tBaseElement)apnode).PropertyChanged += apnode_PropertyChanged;

                if (apoint.Address != null)
                {
                    AddressNode anode = new AddressNode(apoint.Address);
                    Nodes.Add(anode);
                }

                if (apoint.GSE != null)
                {
                    for (int i = 0; i < apoint.GSE.Length; i++)
                    {
                        GseNode gj = new GseNode(apoint.GSE[i]);
                        // Index records the entry's position in the GSE array. SMV children are
                        // numbered separately, also from zero.
                        gj.Index = i;
                        Nodes.Add(gj);
                    }
                }

                if (apoint.SMV != null)
                {
                    for (int i = 0; i < apoint.SMV.Length; i++)
                    {
                        SmvNode sn = new SmvNode(apoint.SMV[i]);
                        sn.Index = i;
                        Nodes.Add(sn);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds Name from the stored model on any property change, whichever property changed.
        /// </summary>
        void apnode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Name = apnode.iedName + "." + apnode.apName;
        }
    }
}
