/*
 * Holds tree nodes in four static parallel lists, matched by position: the nodes, their parents,
 * their templates and the template-deleted flags. Because the lists are static, every NodePool
 * instance sees the same contents. Add, AddParent, AddTemplate and AddTemplateCheck each append to
 * a single list, so callers must call all four to keep positions aligned.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Collections;

namespace ALLAVO.UI.ED2
{
    [Serializable]
    public class NodePool: IEnumerable<TreeNode>
    {
        /// <summary>
        /// Static fields are not part of an instance's serialized state, so Serializable on the
        /// class does not carry these lists.
        /// </summary>
        public static List<TreeNode> Nodes = new List<TreeNode>();
        public static List<TreeNode> ParentNodes = new List<TreeNode>();
        public static List<TreeNode> TemplateNodes = new List<TreeNode>();
        public static List<bool> TemplateDeleted = new List<bool>();

        public TreeNode this[int index]
        {
            get { return Nodes[index]; }
        }

        public void Add(TreeNode node)
        {
            Nodes.Add(node);
        }

        public void AddParent(TreeNode node)
        {
            ParentNodes.Add(node);
        }

        public void AddTemplateCheck(bool flag)
        {
            TemplateDeleted.Add(flag);
        }

        public void AddTemplate(TreeNode node)
        {
            TemplateNodes.Add(node);
        }


        /// <summary>
        /// Inserts into Nodes only. Callers restoring a removal put back the other three lists
        /// themselves.
        /// </summary>
        public void Insert(int index, TreeNode node)
        {
            Nodes.Insert(index, node);
        }

        /// <summary>
        /// Removes from all four lists, so each must have an entry at index. If one does not,
        /// ArgumentOutOfRangeException is thrown after the earlier lists have already lost their
        /// entries.
        /// </summary>
        public void RemoveAt(int index)
        {
            Nodes.RemoveAt(index);
            ParentNodes.RemoveAt(index);
            TemplateDeleted.RemoveAt(index);
            TemplateNodes.RemoveAt(index);
        }

        public int IndexOf(TreeNode node)
        {
            return Nodes.IndexOf(node);
        }

        /// <summary>
        /// Count reflects the Nodes list only.
        /// </summary>
        public int Count
        {
            get { return Nodes.Count; }
        }

        IEnumerator<TreeNode> IEnumerable<TreeNode>.GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }
    }
}
