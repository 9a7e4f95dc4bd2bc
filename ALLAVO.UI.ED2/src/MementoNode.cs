/*
 * Undo and redo records for the shared NodePool. Each Restore applies the inverse change and
 * returns a memento that reverses what it just did, so insert and remove records swap on each
 * call. A removal record snapshots the pool's parallel-list entries at its index, so reinsertion
 * can put all four lists back in step.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2;

namespace ALLAVO.UI.ED2
{
    abstract class NodeMemento: IMemento<NodePool>
    {
        public abstract IMemento<NodePool> Restore(NodePool target);
    }

    class InsertNodeMemento : NodeMemento
    {
        private int index;
        public InsertNodeMemento(int index)
        {
            this.index = index;
        }
        /// <summary>
        /// Reverses an insertion at index. The node and its parallel entries are captured through
        /// RemoveNodeMemento before RemoveAt, because afterwards they are gone.
        /// </summary>
        public override IMemento<NodePool> Restore(NodePool target)
        {
            TreeNode node = target[index];
            RemoveNodeMemento memento = new RemoveNodeMemento(index, node);
            target.RemoveAt(index);
            return memento;
        }
    }

    class RemoveNodeMemento : NodeMemento
    {
        private TreeNode removed;
        private int index;
        private TreeNode parent;
        private TreeNode template;
        private bool templateDeleted;

        public RemoveNodeMemento(int index, TreeNode removed)
        {
            this.index = index;
            this.removed = removed;
            // Reads the static lists directly, so the entries must still exist at index when this
            // is constructed; that is why callers build it before removing.
            parent = NodePool.ParentNodes[index];
            template = NodePool.TemplateNodes[index];
            templateDeleted = NodePool.TemplateDeleted[index];
        }

        public override IMemento<NodePool> Restore(NodePool target)
        {
            InsertNodeMemento memento = new InsertNodeMemento(index);
            // Insert touches only Nodes, so the parallel lists get their entries back here.
            target.Insert(index, removed);
            NodePool.ParentNodes.Insert(index, parent);
            NodePool.TemplateNodes.Insert(index, template);
            NodePool.TemplateDeleted.Insert(index, templateDeleted);
            return memento;
        }
    }


    class AddNodeMemento : NodeMemento
    {
        public AddNodeMemento()
        {
        }

        public override IMemento<NodePool> Restore(NodePool target)
        {
            // Reverses an append by removing the last entry. On an empty pool the index is -1, and
            // the lookup throws ArgumentOutOfRangeException.
            int index = target.Count - 1;
            RemoveNodeMemento memento = new RemoveNodeMemento(index, target[index]);
            target.RemoveAt(target.Count - 1);
            return memento;
        }

    }

}
