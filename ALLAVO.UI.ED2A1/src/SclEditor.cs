/*
 * Builds the Edition 2 Amendment 1 tree and its input subscription dialog. Assigning
 * TopSclNode.scl rebuilds the root, and each ElementNode recurses through SclNode.AddChildren with
 * Create as its factory, so Create chooses the node class for every nested element. Create also
 * maps services, tP and setting control objects, and the root passes Substation to a single
 * TopSubstationNode. InputsDialog must be loaded by ReloadInputs before OK, because Apply edits
 * the tInputs recorded there and mirrors each new ExtRef as a tree node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1.Extensions
{
}

namespace ALLAVO.UI.ED2A1
{
    /// <summary>Base of this edition's nodes; its Text stays this class's full name until a node sets Name.</summary>
    public class GenericNode : SclNode
    {
        public GenericNode()
        {
            // This marker Text stays on any node that returns before naming itself.
            Text = typeof(GenericNode).FullName;
        }
    }

    /// <summary>
    /// Node for a schema element that has no node class of its own: named after the element
    /// (renamed when the object changes), with one child per element it holds.
    /// </summary>
    public class ElementNode : GenericNode
    {
        public ElementNode(object o, string element)
        {
            if (o == null)
                return;
            Name = Label(o, element);
            // The property grid edits this object. The handler on the next line renames the node
            // on any change of o, which must be an SclElement for that cast.
            Tag = o;
            ((IEC61850.SCL.SclElement)o).PropertyChanged += (sender, e) => { Name = Label(o, element); };
            AddChildren(o, Create);
        }

        /// <summary>The node for a schema element: the edition's own node class where there is one.</summary>
        public static TreeNode Create(object parent, object o, string element, int index)
        {
            // The services node is built from parent cast to tIED, not from the tServices itself,
            // so a tServices must be met as a property of a tIED.
            if (o is tServices) return new TopServicesControlNode((tIED)parent);
            if (o is tSubNetwork) return new SubnetworkNode((tSubNetwork)o);
            if (o is tConnectedAP) return new ConnectedApNode((tConnectedAP)o);
            if (o is tAddress) return new AddressNode((tAddress)o);
            if (o is tP) return new PNode((tP)o);
            if (o is tGSE) return new GseNode((tGSE)o);
            if (o is tSMV) return new SmvNode((tSMV)o);
            // MinTime is told apart only by the element name; any other duration, MaxTime
            // included, goes to MaxTimeNode.
            if (o is tDurationInMilliSec && element == "MinTime") return new MinTimeNode((tDurationInMilliSec)o);
            if (o is tDurationInMilliSec) return new MaxTimeNode((tDurationInMilliSec)o);
            if (o is tInputs) return new TopInputsNode((tInputs)o);
            if (o is tSettingControl) return new TopSettingControlNode((tSettingControl)o);
            // No branch maps tSubstation, so substations met through AddChildren become plain
            // ElementNodes.
            return new ElementNode(o, element);
        }
    }

    public class SubnetworkNode : ElementNode
    {
        public SubnetworkNode(tSubNetwork sn) : base(sn, "SubNetwork") { }
    }

    public class AddressNode : ElementNode
    {
        public AddressNode(tAddress a) : base(a, "Address") { }
    }

    public class GseNode : ElementNode
    {
        public GseNode(tGSE gse) : base(gse, "GSE") { }
    }

    public class SmvNode : ElementNode
    {
        public SmvNode(tSMV smv) : base(smv, "SMV") { }
    }

    public class SubstationNode : ElementNode
    {
        public SubstationNode(tSubstation s) : base(s, "Substation") { }
    }

    /// <summary>Root of this edition's tree: setting scl builds it.</summary>
    public class TopSclNode : TreeNode
    {
        public enum WhatUpdated { Header, Substation, Communication, IED, DataTypeTemplates }

        private SCL _scl;

        public SCL scl
        {
            get { return _scl; }
            set
            {
                _scl = value;
                Tag = value;
                Nodes.Clear();
                // The tree is cleared before the null check, so null leaves the root empty with a
                // null Tag.
                if (value == null)
                    return;
                if (value.Header != null) Nodes.Add(new ElementNode(value.Header, "Header"));
                // Substation is passed whole to one TopSubstationNode after a null check, so the
                // root gets one node for it rather than one per substation.
                if (value.Substation != null) Nodes.Add(new TopSubstationNode(value.Substation));
                if (value.Communication != null) Nodes.Add(new CommunicationNode(value.Communication));
                // IEDs get one ElementNode each, in array order; a null array adds none.
                foreach (tIED ied in value.IED ?? new tIED[0]) Nodes.Add(new ElementNode(ied, "IED"));
                if (value.DataTypeTemplates != null) Nodes.Add(new ElementNode(value.DataTypeTemplates, "DataTypeTemplates"));
                Expand();
            }
        }
    }

    public class SclViewerTree : SclViewerControl
    {
        /// <summary>The open configuration, read by the context-menu jobs.</summary>
        public static ALLAVOED2A1.Object _sclobj;

        public ALLAVOED2A1.Object sclobj
        {
            get { return _sclobj; }
            set { _sclobj = value; }
        }
    }

    public class TreeViewSCL : TreeViewSCLBase
    {
        public ALLAVOED2A1.Object scl;
    }

    /// <summary>
    /// Lists the FCDAs of the publishers' data sets; OK subscribes the inputs to the checked ones
    /// not yet among its ExtRefs.
    /// </summary>
    public class InputsDialog : Form
    {
        public CheckedListBox list = new CheckedListBox();
        /// <summary>
        /// Recorded by ReloadInputs; Apply reads its Tag and adds nodes under it.
        /// </summary>
        private TreeNode inputsNode;

        private class Entry
        {
            public string ied;
            public tFCDA fcda;
            public string text;
            public override string ToString() { return text; }
        }

        public InputsDialog()
        {
            Text = "Inputs (Subscription)";
            list.Dock = DockStyle.Fill;
            list.CheckOnClick = true;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Cancel has no Click handler, so closing through it leaves the inputs untouched.
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (sender, e) => Apply();
        }

        public void ReloadInputs(TreeNode sel, string ied, string ldInst, List<TreeNode> dataSets, SCL cfg)
        {
            inputsNode = sel;
            Text = "Inputs (Subscription) of " + ied + "/" + ldInst;
            list.Items.Clear();
            // sel.Tag must be a tInputs; the cast throws otherwise.
            tInputs inputs = (tInputs)sel.Tag;
            foreach (TreeNode ds in dataSets)
            {
                // Walks Parent links from the data set's node to the nearest IED; without one, the
                // entries carry an empty publisher name.
                TreeNode pub = new TreeViewSCL().SearchUPForTypeAndGetSCLTreeNode(ds, typeof(tIED));
                string pubName = pub == null ? "" : ((tIED)pub.Tag).name;
                foreach (tFCDA f in ((tDataSet)ds.Tag).FCDA ?? new tFCDA[0])
                {
                    Entry e = new Entry { ied = pubName, fcda = f, text = pubName + " " + ((tDataSet)ds.Tag).name + ": " + SclNode.Label(f, "FCDA") };
                    list.Items.Add(e, Find(inputs, e) != null);
                }
            }
        }

        private static tExtRef Find(tInputs inputs, Entry e)
        {
            // A reference matches only if all seven fields are equal with ==, where two nulls
            // count as equal.
            foreach (tExtRef r in inputs.ExtRef ?? new tExtRef[0])
                if (r.iedName == e.ied && r.ldInst == e.fcda.ldInst && r.prefix == e.fcda.prefix && r.lnClass == e.fcda.lnClass
                    && r.lnInst == e.fcda.lnInst && r.doName == e.fcda.doName && r.daName == e.fcda.daName)
                    return r;
            return null;
        }

        private void Apply()
        {
            tInputs inputs = (tInputs)inputsNode.Tag;
            // The array is copied into a list so it can grow; a null array starts the list empty.
            List<tExtRef> refs = new List<tExtRef>(inputs.ExtRef ?? new tExtRef[0]);
            // Only checked entries are handled and existing ExtRefs are never removed, so
            // unchecking an entry does nothing.
            foreach (Entry e in list.CheckedItems)
                if (Find(inputs, e) == null)
                {
                    tExtRef r = new tExtRef { iedName = e.ied, ldInst = e.fcda.ldInst, prefix = e.fcda.prefix, lnClass = e.fcda.lnClass, lnInst = e.fcda.lnInst, doName = e.fcda.doName, daName = e.fcda.daName };
                    refs.Add(r);
                    inputsNode.Nodes.Add(new ExtRefNode(r));
                }
            // Assigning the array is the single step that changes the model.
            inputs.ExtRef = refs.ToArray();
        }
    }
}

namespace ALLAVOED2A1
{
    /// <summary>Holds the open Edition 2 Amendment 1 configuration.</summary>
    public class Object
    {
        public SCL Configuration;

        public void Load(string file)
        {
            // Replaces the held configuration with the SCL read from the file.
            Configuration = IEC61850.SCL.SclElement.Read<SCL>(file);
        }
    }

    public class ObjectManagement_IIA1 : ALLAVO.ObjectManagement
    {
    }
}
