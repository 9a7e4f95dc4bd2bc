/*
 * Represents a connected access point as a node named iedName + "." + apName. Its children come in
 * a fixed order: the Address node when there is one, then one GseNode per GSE entry, then one
 * SmvNode per SMV entry. The stored access point raises PropertyChanged, and on every such event
 * the name is rebuilt from it, whichever property changed.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;
using System.ComponentModel;

namespace ALLAVO.UI.ED2A1
{
    public class ConnectedApNode : GenericNode
    {
        private tConnectedAP apnode;

        public ConnectedApNode(tConnectedAP apoint) : base()
        {
            if (apoint == null)
                return;
            Name = apoint.iedName + "." + apoint.apName;
            Tag = apoint;
            apnode = apoint;
            apnode.PropertyChanged += new PropertyChangedEventHandler(apnode_PropertyChanged);
            if (apoint.Address != null)
            {
                AddressNode anode = new AddressNode(apoint.Address);
                Nodes.Add(anode);
            }
            if (apoint.GSE != null)
            {
                for (int i = 0; i < apoint.GSE.Length; i++)
                {
                    GseNode gnode = new GseNode(apoint.GSE[i]);
                    // Index is the position in apoint.GSE, not among all children. With an Address
                    // present, the first GSE is child 1 but has Index 0.
                    gnode.Index = i;
                    Nodes.Add(gnode);
                }
            }
            if (apoint.SMV != null)
            {
                for (int j = 0; j < apoint.SMV.Length; j++)
                {
                    SmvNode snode = new SmvNode(apoint.SMV[j]);
                    // SMV indexes restart at 0 and are positions in apoint.SMV only.
                    snode.Index = j;
                    Nodes.Add(snode);
                }
            }
        }

        private void apnode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to either name part, for example apName from "S1" to "P1" on IED "IED1",
            // renames the node "IED1.P1".
            Name = apnode.iedName + "." + apnode.apName;
        }
    }
}
