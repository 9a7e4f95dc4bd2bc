/*
 * Builds the tree node for an SCL communication section, with one SubnetworkNode child per
 * subnetwork, expanded when any exist. AddSubnetwork appends a subnetwork to the model kept in Tag
 * and adds a plain TreeNode labelled with its name.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    public class CommunicationNode : GenericNode
    {
        public CommunicationNode(tCommunication c)
        {
            if (c != null)
            {
                Name = "Substation Networks";
                Tag = c;

                if (c.SubNetwork != null)
                {
                    for (int i = 0; i < c.SubNetwork.Length; i++)
                    {
                        SubnetworkNode sn = new SubnetworkNode(c.SubNetwork[i]);
                        Nodes.Add(sn);
                    }

                    Expand();
                }
            }
        }

        public void AddSubnetwork(tSubNetwork sn)
        {
            // AddSubnetwork relies on Tag holding the tCommunication that the constructor stored.
            tCommunication c = (tCommunication)Tag;
            // The returned index locates the new entry in SubNetwork, so the child node reads its
            // tag and name from the array rather than from sn.
            int index = c.AddSubNetwork(sn);

            TreeNode node = new TreeNode();
            node.Tag = c.SubNetwork[index];
            node.Text = c.SubNetwork[index].name;
            node.Name = c.SubNetwork[index].name;

            Nodes.Add(node);
        }
    }
}
