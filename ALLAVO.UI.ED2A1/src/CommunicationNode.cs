/*
 * Builds a node for a communication section: it keeps the source object in Tag and adds one
 * SubnetworkNode child per subnetwork. AddSubnetwork appends later subnetworks through the model
 * object held in Tag, so it needs a node built from a non-null argument. The children it adds are
 * plain TreeNode objects, not SubnetworkNode objects.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class CommunicationNode : GenericNode
    {
        public CommunicationNode(tCommunication c) : base()
        {
            if (c == null)
                return;
            Name = "Substation Networks";
            Tag = c;
            if (c.SubNetwork != null)
            {
                for (int i = 0; i < c.SubNetwork.Length; i++)
                {
                    SubnetworkNode sn = new SubnetworkNode(c.SubNetwork[i]);
                    Nodes.Add(sn);
                }
                // Expand runs whenever the SubNetwork array exists, even when it is empty.
                Expand();
            }
        }

        public void AddSubnetwork(tSubNetwork sn)
        {
            tCommunication com = (tCommunication)this.Tag;
            // The returned index is used to read the stored entry back, so the new node shows the
            // name held in the model's array.
            int index = com.AddSubNetwork(sn);
            TreeNode node = new TreeNode();
            node.Tag = com.SubNetwork[index];
            node.Text = ((tNaming)com.SubNetwork[index]).name;
            node.Name = ((tNaming)com.SubNetwork[index]).name;
            Nodes.Add(node);
        }
    }
}
