using System;
using System.Collections;
using System.Windows.Forms;
using EDSCL_MIX = IEC61850.SCL.ALNELIO;

namespace ALLAVO.UI.ALNELIO
{
    public delegate void UpdatedEventHandler(object sender, TopSclNode.WhatUpdated what);

    /// <summary>
    /// Base of this edition's nodes; its Text stays this class's full name until a node sets Name.
    /// Updated tells the parent nodes that an element below them changed.
    /// </summary>
    public class GenericNode : SclNode
    {
        public event UpdatedEventHandler Updated;

        public GenericNode()
        {
            Text = typeof(GenericNode).FullName;
        }

        protected void OnUpdated(TopSclNode.WhatUpdated what)
        {
            if (Updated != null)
                Updated(this, what);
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
            Tag = o;
            ((IEC61850.SCL.SclElement)o).PropertyChanged += (sender, e) => { Name = Label(o, element); };
            AddChildren(o, Create);
        }

        /// <summary>The node for a schema element: the edition's own node class where there is one.</summary>
        public static TreeNode Create(object parent, object o, string element, int index)
        {
            if (o is EDSCL_MIX.tAddress) return new AddressNode((EDSCL_MIX.tAddress)o);
            if (o is EDSCL_MIX.tGSE) return new GseNode((EDSCL_MIX.tGSE)o);
            return new ElementNode(o, element);
        }
    }

    public class AddressNode : ElementNode
    {
        public AddressNode(EDSCL_MIX.tAddress a) : base(a, "Address") { }
    }

    /// <summary>Node for the access point at this index of the IED.</summary>
    public class AccessPointNode : ElementNode
    {
        public AccessPointNode(int index, EDSCL_MIX.tIED ied, EDSCL_MIX.tDataTypeTemplates templates)
            : base(ied.AccessPoint[index], "AccessPoint") { }
    }

    public class HitemNode : GenericNode
    {
        public HitemNode(EDSCL_MIX.tHitem h)
        {
            if (h == null)
                return;
            Name = Label(h, "Hitem");
            Tag = h;
            h.PropertyChanged += (sender, e) => { Name = Label(h, "Hitem"); OnUpdated(TopSclNode.WhatUpdated.Header); };
        }
    }

    public class MinTimeNode : GenericNode
    {
        public MinTimeNode(EDSCL_MIX.tDurationInMilliSec mint)
        {
            if (mint == null)
                return;
            Name = "Min Time";
            Tag = mint;
        }
    }

    public class MaxTimeNode : GenericNode
    {
        public MaxTimeNode(EDSCL_MIX.tDurationInMilliSec maxt)
        {
            if (maxt == null)
                return;
            Name = "Max Time";
            Tag = maxt;
        }
    }

    /// <summary>The IED's service capabilities that this edition has nodes for; unnamed ones are left out.</summary>
    public class TopServicesControlNode : GenericNode
    {
        public TopServicesControlNode(EDSCL_MIX.tIED rc)
        {
            if (rc == null)
                return;
            Name = "Services";
            Tag = rc;
            if (rc.Services == null)
                return;
            GenericNode[] nodes = {
                new GSESettingsServicesNode(rc.Services.GSESettings), new GSEDirServicesNode(rc.Services.GSEDir),
                new ConfLdNameServicesNode(rc.Services.ConfLdName), new ValueHandlingServicesNode(rc.Services.ValueHandling) };
            foreach (GenericNode n in nodes)
                if (n.Text != typeof(GenericNode).FullName)
                    Nodes.Add(n);
        }
    }

    /// <summary>Root of this edition's tree: setting scl builds it.</summary>
    public class TopSclNode : TreeNode
    {
        public enum WhatUpdated { Header, Substation, Communication, IED, DataTypeTemplates }

        private EDSCL_MIX.SCL _scl;

        public EDSCL_MIX.SCL scl
        {
            get { return _scl; }
            set
            {
                _scl = value;
                Tag = value;
                Nodes.Clear();
                if (value == null)
                    return;
                if (value.Header != null) Nodes.Add(new HeaderNode(value.Header));
                foreach (EDSCL_MIX.tSubstation s in value.Substation ?? new EDSCL_MIX.tSubstation[0]) Nodes.Add(new ElementNode(s, "Substation"));
                if (value.Communication != null) Nodes.Add(new ElementNode(value.Communication, "Communication"));
                foreach (EDSCL_MIX.tIED ied in value.IED ?? new EDSCL_MIX.tIED[0]) Nodes.Add(new IedNode(ied, value.DataTypeTemplates));
                if (value.DataTypeTemplates != null) Nodes.Add(new ElementNode(value.DataTypeTemplates, "DataTypeTemplates"));
                Expand();
            }
        }
    }

    public class SclViewerTree : SclViewerControl
    {
        /// <summary>The open configuration, read by the context-menu jobs.</summary>
        public static ALLAVOEDMIX.Object _sclobj;

        public ALLAVOEDMIX.Object sclobj
        {
            get { return _sclobj; }
            set { _sclobj = value; }
        }
    }

    public class TreeViewSCL : TreeViewSCLBase
    {
        public ALLAVOEDMIX.Object scl;

        public TreeNode GetHeaderNode() { return Find<EDSCL_MIX.tHeader>(h => true); }

        public TreeNode GetDataTypeTemplatesNode() { return Find<EDSCL_MIX.tDataTypeTemplates>(d => true); }

        /// <summary>The LNodeType nodes sit directly under the DataTypeTemplates node.</summary>
        public TreeNode GetDataTypeTemplatesLNTypesNode() { return GetDataTypeTemplatesNode(); }

        public TreeNode GetCommunicationNode() { return Find<EDSCL_MIX.tCommunication>(c => true); }

        /// <summary>The subnetwork node that holds this IED's access point.</summary>
        public TreeNode GetSubNetworkNode(string iedName, string apName)
        {
            return Find<EDSCL_MIX.tSubNetwork>(sn => Array.Exists(sn.ConnectedAP ?? new EDSCL_MIX.tConnectedAP[0], c => c.iedName == iedName && c.apName == apName));
        }

        public TreeNode GetLNTypeNode(string id) { return Find<EDSCL_MIX.tLNodeType>(t => t.id == id); }

        public TreeNode GetHistoryItemNode(string why) { return Find<EDSCL_MIX.tHitem>(h => h.why == why); }
    }
}

namespace ALLAVOEDMIX
{
    /// <summary>An IED's connected access point: its subnetwork's index and its index there.</summary>
    public class IEDConnectedAP
    {
        public int subnetwork;
        public int connectedap;
    }

    /// <summary>Holds the open MIX configuration.</summary>
    public class Object
    {
        public EDSCL_MIX.SCL Configuration;

        public void Load(string file)
        {
            Configuration = IEC61850.SCL.SclElement.Read<EDSCL_MIX.SCL>(file);
        }

        /// <summary>Index of the IED with this name, or -1.</summary>
        public int GetIED(string name)
        {
            for (int i = 0; Configuration.IED != null && i < Configuration.IED.Length; i++)
                if (Configuration.IED[i].name == name)
                    return i;
            return -1;
        }

        /// <summary>The connected access points (IEDConnectedAP) of the IED at this index.</summary>
        public ArrayList GetIEDConnectedAP(int iedindex)
        {
            ArrayList list = new ArrayList();
            EDSCL_MIX.tSubNetwork[] nets = Configuration.Communication == null ? null : Configuration.Communication.SubNetwork;
            for (int s = 0; nets != null && s < nets.Length; s++)
                for (int c = 0; nets[s].ConnectedAP != null && c < nets[s].ConnectedAP.Length; c++)
                    if (nets[s].ConnectedAP[c].iedName == Configuration.IED[iedindex].name)
                        list.Add(new IEDConnectedAP { subnetwork = s, connectedap = c });
            return list;
        }

        public EDSCL_MIX.tConnectedAP GetConnectedAP(int subnetwork, int connectedap)
        {
            return Configuration.Communication.SubNetwork[subnetwork].ConnectedAP[connectedap];
        }
    }

    public class ObjectManagement_MIX : ALLAVO.ObjectManagement
    {
    }
}
