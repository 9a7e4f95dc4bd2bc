using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace ALLAVO.UI
{
    /// <summary>One message of a validation run, shown by UIErrorsManagement.</summary>
    public class ErrorsManagement
    {
        public string ErrorMessage { get; set; }
    }

    /// <summary>Undo record: Restore applies it to the target and returns the record that reverses it.</summary>
    public interface IMemento<T>
    {
        IMemento<T> Restore(T target);
    }

    /// <summary>
    /// Base of each edition's GenericNode: setting Name also sets the shown Text, and Index keeps
    /// the element's position in its own array (GSE and SMV count separately).
    /// </summary>
    public class SclNode : TreeNode
    {
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; Text = value; }
        }

        public new int Index { get; set; }

        /// <summary>
        /// Adds one child per schema element held by the object's properties (arrays give one child
        /// per item, in order), built by the edition's factory; plain values and Text stay in the
        /// property grid.
        /// </summary>
        protected void AddChildren(object o, Func<object, object, string, int, TreeNode> factory)
        {
            foreach (PropertyInfo p in o.GetType().GetProperties())
            {
                if (p.Name == "Text" || p.GetIndexParameters().Length > 0)
                    continue;
                object v = p.GetValue(o, null);
                if (v is Array)
                {
                    int i = 0;
                    foreach (object item in (Array)v)
                        if (item is IEC61850.SCL.SclElement)
                        {
                            TreeNode n = factory(o, item, p.Name, i);
                            if (n is SclNode) ((SclNode)n).Index = i;
                            i++;
                            if (n != null) Nodes.Add(n);
                        }
                }
                else if (v is IEC61850.SCL.SclElement)
                {
                    TreeNode n = factory(o, v, p.Name, 0);
                    if (n != null) Nodes.Add(n);
                }
            }
        }

        /// <summary>The text a schema element is shown with: its name, id or instance, else the element name.</summary>
        public static string Label(object o, string element)
        {
            Func<string, string> s = n => { PropertyInfo p = o.GetType().GetProperty(n); return p == null ? null : (string)p.GetValue(o, null); };
            Func<string, bool> has = n => o.GetType().GetProperty(n) != null;
            if (has("History")) return element;
            if (!string.IsNullOrEmpty(s("name"))) return s("name");
            if (!string.IsNullOrEmpty(s("id"))) return s("id");
            if (has("lnType")) return s("prefix") + s("lnClass") + s("inst");
            if (!string.IsNullOrEmpty(s("inst"))) return s("inst");
            if (has("cbName")) return s("ldInst") + "." + s("cbName");
            if (has("apName")) return s("iedName") + "." + s("apName");
            if (has("why")) return s("why");
            if (has("fc")) return s("ldInst") + "/" + s("prefix") + s("lnClass") + s("lnInst") + "." + s("doName") + "." + s("daName");
            if (!string.IsNullOrEmpty(s("Value"))) return s("Value");
            return element;
        }
    }

    /// <summary>
    /// The editor's view: the SCL tree on the left, and on the right a property grid showing the
    /// selected node's object, whose edits go straight into the model.
    /// </summary>
    public class SclViewerControl : UserControl
    {
        public TreeView tree = new TreeView();
        public PropertyGrid grid = new PropertyGrid();

        public SclViewerControl()
        {
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            tree.Dock = DockStyle.Fill;
            grid.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(tree);
            split.Panel2.Controls.Add(grid);
            Controls.Add(split);
            Dock = DockStyle.Fill;
            tree.AfterSelect += (sender, e) => grid.SelectedObject = e.Node.Tag;
            // A right click selects the node first, as the context-menu handlers act on the selection.
            tree.NodeMouseClick += (sender, e) => { if (e.Button == MouseButtons.Right) tree.SelectedNode = e.Node; };
        }
    }

    /// <summary>Searches over an edition's tree; each edition adds its scl object.</summary>
    public class TreeViewSCLBase
    {
        public TreeView tree;

        /// <summary>The node itself or its nearest ancestor whose Tag is of the given type, or null.</summary>
        public TreeNode SearchUPForTypeAndGetSCLTreeNode(TreeNode node, Type type)
        {
            while (node != null && !type.IsInstanceOfType(node.Tag))
                node = node.Parent;
            return node;
        }

        /// <summary>The first node, depth first, whose Tag is a T that matches.</summary>
        public TreeNode Find<T>(Predicate<T> match) where T : class
        {
            return Find(tree.Nodes, match);
        }

        private static TreeNode Find<T>(TreeNodeCollection nodes, Predicate<T> match) where T : class
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag is T && match((T)n.Tag))
                    return n;
                TreeNode found = Find(n.Nodes, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Removes the node's object from its parent node's object, then the node from the tree.</summary>
        public void Remove(TreeNode node)
        {
            if (node.Parent != null)
                new ALLAVO.ObjectManagement().DeleteSCLObject(node.Tag, node.Parent.Tag);
            node.Remove();
        }
    }

    /// <summary>Edition 1 top node: the editor has no Edition 1 nodes, so it keeps the root only.</summary>
    public class TopSclNode : TreeNode
    {
        private IEC61850.SCL.SCL _scl;

        public IEC61850.SCL.SCL scl
        {
            get { return _scl; }
            set { _scl = value; Tag = value; }
        }
    }

    public class SclViewerTree : SclViewerControl
    {
        public static ALLAVO.Object _sclobj;

        public ALLAVO.Object sclobj
        {
            get { return _sclobj; }
            set { _sclobj = value; }
        }
    }
}

namespace ALLAVO
{
    /// <summary>Edition 1 holder of the SCL root.</summary>
    public class Object
    {
        public IEC61850.SCL.SCL Configuration;
    }

    /// <summary>Removes schema objects from the object or array that holds them (by reflection).</summary>
    public class ObjectManagement
    {
        /// <summary>Clears the parent's member that holds the child, or takes it out of the parent's array; false when the parent holds no such child.</summary>
        public bool DeleteSCLObject(object child, object parent)
        {
            if (child == null || parent == null)
                return false;
            foreach (PropertyInfo p in parent.GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanWrite)
                    continue;
                object v = p.GetValue(parent, null);
                if (v == child)
                {
                    p.SetValue(parent, null, null);
                    return true;
                }
                Array a = v as Array;
                if (a != null && Array.IndexOf(a, child) >= 0)
                    return RemoveObjectOfArrayObjectOfParentObject(child, Array.IndexOf(a, child), parent);
            }
            return false;
        }

        /// <summary>Removes the item at index from the parent's array of the child's type; false when there is none or the index is out of range.</summary>
        public bool RemoveObjectOfArrayObjectOfParentObject(object child, int index, object parent)
        {
            if (child == null || parent == null)
                return false;
            foreach (PropertyInfo p in parent.GetType().GetProperties())
            {
                if (!p.PropertyType.IsArray || !p.CanWrite || !p.PropertyType.GetElementType().IsInstanceOfType(child))
                    continue;
                Array a = (Array)p.GetValue(parent, null);
                if (a == null || index < 0 || index >= a.Length)
                    return false;
                ArrayList list = new ArrayList(a);
                list.RemoveAt(index);
                p.SetValue(parent, list.ToArray(p.PropertyType.GetElementType()), null);
                return true;
            }
            return false;
        }
    }
}
