/*
 * Keeps a pool of tree nodes in four static lists that stay aligned by index: the nodes, their
 * parents, their template nodes and template-deleted flags. The mementos undo each other.
 * Restoring an insert or add memento removes an entry and returns a remove memento. Restoring that
 * remove memento puts all four values back and returns an insert memento, so applying the returned
 * memento repeats the step. Because the lists are static, every NodePool instance sees the same
 * contents. Add touches only the node list, so callers also call AddParent, AddTemplate and
 * AddTemplateCheck to keep the lists the same length.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1{
	/// <summary>
	/// Restore applies the recorded change to the pool and returns the memento that reverses it.
	/// </summary>
	abstract class NodeMemento:IMemento<NodePool>{
		public abstract IMemento<NodePool> Restore(NodePool target);
		protected NodeMemento(){}
	}
	/// <summary>
	/// Records only a position; restoring it removes whatever node now sits at that index.
	/// </summary>
	class InsertNodeMemento:NodeMemento{
		int index;
		public InsertNodeMemento(int index):base(){
			this.index = index;
		}
		
		
		public override IMemento<NodePool> Restore(NodePool target){
			TreeNode node = target[index];
			
			// The remove memento is built before RemoveAt because its constructor reads the
			// parent, template and flag at index from the static lists, and RemoveAt deletes them.
			RemoveNodeMemento removememento = new RemoveNodeMemento(index,node);
			
			target.RemoveAt(index);
			
			return removememento;
		}
	}
	
	class RemoveNodeMemento : NodeMemento{
		
		TreeNode removed;
		int index;
		TreeNode parent;
		TreeNode template;
		bool templateDeleted;
		
		public RemoveNodeMemento(int index, TreeNode removed):base()
		{
			this.index = index;
			this.removed = removed;
			// These reads use the static lists directly, so all three must still hold an entry at
			// index when this constructor runs.
			this.parent = NodePool.ParentNodes[index];
			this.template = NodePool.TemplateNodes[index];
			this.templateDeleted = NodePool.TemplateDeleted[index];
		}
		public override IMemento<NodePool> Restore(NodePool target){
			
			InsertNodeMemento insertmemento = new InsertNodeMemento(index);
			
			// The pool's Insert touches only Nodes, so the three other lists are reinserted here
			// at the same index to keep every list aligned.
			target.Insert(index,removed);
			NodePool.ParentNodes.Insert(index,parent);
			NodePool.TemplateNodes.Insert(index,template);
			NodePool.TemplateDeleted.Insert(index,templateDeleted);
			
			return insertmemento;
		}
	}
	
	
	
	class AddNodeMemento : NodeMemento{
		public AddNodeMemento():base() { }
		
		public override IMemento<NodePool> Restore(NodePool target){
			
			// Treats the last node as the one that was added. With 5 nodes it removes index 4;
			// with an empty pool index is -1 and the lookup throws.
			int index = target.Count - 1;
			
			RemoveNodeMemento removememento  = new RemoveNodeMemento(index,target[index]);
			
			target.RemoveAt(target.Count-1);
			
			return removememento;
		}
	}
	
	[Serializable]
	public class NodePool:System.Collections.IEnumerable,System.Collections.Generic.IEnumerable<TreeNode>
	{
		
		/// <summary>
		/// Static, so all pools share it; the indexer, Count, IndexOf and enumeration read only
		/// this list.
		/// </summary>
		public static System.Collections.Generic.List<TreeNode> Nodes = new System.Collections.Generic.List<TreeNode>();

        public static System.Collections.Generic.List<TreeNode> ParentNodes = new System.Collections.Generic.List<TreeNode>();

        public static System.Collections.Generic.List<TreeNode> TemplateNodes = new System.Collections.Generic.List<TreeNode>();

        public static System.Collections.Generic.List<bool> TemplateDeleted = new System.Collections.Generic.List<bool>();

        public TreeNode this[int index]
        {
            get
            {
                return ((System.Collections.Generic.List<TreeNode>)Nodes)[index];
            }
        }      
		
		
		/// <summary>
		/// Appends to Nodes only; the matching parent, template and flag come from separate calls.
		/// </summary>
		public void Add(TreeNode node){
            ((System.Collections.Generic.List<TreeNode>)Nodes).Add(node);
		}
        
		
		public void AddParent(TreeNode node)
        {
            ((System.Collections.Generic.List<TreeNode>)ParentNodes).Add(node);
        }
        public void AddTemplateCheck(bool flag)
        {
            ((System.Collections.Generic.List<bool>)TemplateDeleted).Add(flag);
        }
        public void AddTemplate(TreeNode node)
        {
            ((System.Collections.Generic.List<TreeNode>)TemplateNodes).Add(node);
        }
		
		public void Insert(int index, TreeNode node){
            ((System.Collections.Generic.List<TreeNode>)Nodes).Insert(index,node);
		}
		 
		/// <summary>
		/// Removes index from all four lists in turn. If a list is shorter, the removal throws
		/// after the earlier lists have already lost their entry, and the lists are left unequal.
		/// </summary>
		public void RemoveAt(int index){

            ((System.Collections.Generic.List<TreeNode>)Nodes).RemoveAt(index);

            ((System.Collections.Generic.List<TreeNode>)ParentNodes).RemoveAt(index);

            ((System.Collections.Generic.List<bool>)TemplateDeleted).RemoveAt(index);

            ((System.Collections.Generic.List<TreeNode>)TemplateNodes).RemoveAt(index);
			
		}		
		
		/// <summary>
		/// Uses List.IndexOf, so it returns -1 when the node is not in the pool.
		/// </summary>
		public int IndexOf(TreeNode node)
        {
            return ((System.Collections.Generic.List<TreeNode>)Nodes).IndexOf(node);
        }
		
		public int Count{
			get { return ((System.Collections.Generic.List<TreeNode>)Nodes).Count;}
		}

        /// <summary>
        /// Both enumerators walk Nodes directly, so changing the pool during a foreach throws.
        /// </summary>
        System.Collections.Generic.IEnumerator<TreeNode> System.Collections.Generic.IEnumerable<TreeNode>.GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }
    }
}
