/*
 * Wraps each service capability object of an IED in a tree node that adds no children of its own.
 * Each constructor either returns at once on null, keeping the Text that GenericNode's constructor
 * set and a null Tag, or sets a fixed Name and puts the object in Tag. SclNode copies that Name
 * into Text. The classes differ only in argument type and label.
 */
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    // Nodes for the service capabilities of TopServicesControlNode; a null argument leaves the node unnamed.
    public class GetDirectoryServicesNode : GenericNode
    {
        public GetDirectoryServicesNode(tServiceYesNo rc)
        {
            // Returning before Name is set leaves the marker Text from GenericNode, so a caller
            // can spot an absent capability by comparing Text with typeof(GenericNode).FullName.
            if (rc == null)
                return;
            // The label is fixed and never read from the object, so it stays the same when the
            // capability's attributes are edited.
            Name = "GetDirectory";
            // With the object in Tag, selecting the node shows it in the viewer's property grid,
            // and edits there change the model object itself.
            Tag = rc;
        }
    }

    public class GetDataObjectDefinitionServicesNode : GenericNode
    {
        public GetDataObjectDefinitionServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "GetDataObjectDefinition";
            Tag = rc;
        }
    }

    public class DataObjectDirectoryServicesNode : GenericNode
    {
        public DataObjectDirectoryServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "DataObjectDirectory";
            Tag = rc;
        }
    }

    public class GetDataSetValueServicesNode : GenericNode
    {
        public GetDataSetValueServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "GetDataSetValue";
            Tag = rc;
        }
    }

    public class SetDataSetValueServicesNode : GenericNode
    {
        public SetDataSetValueServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "SetDataSetValue";
            Tag = rc;
        }
    }

    public class DataSetDirectoryServicesNode : GenericNode
    {
        public DataSetDirectoryServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "DataSetDirectory";
            Tag = rc;
        }
    }

    public class DynDataSetServicesNode : GenericNode
    {
        /// <summary>
        /// Same pattern, with tServiceWithMaxAndMaxAttributes as the argument type; its attributes
        /// are left to the property grid.
        /// </summary>
        public DynDataSetServicesNode(tServiceWithMaxAndMaxAttributes rc)
        {
            if (rc == null)
                return;
            Name = "DynDataSet";
            Tag = rc;
        }
    }

    public class ReadWriteServicesNode : GenericNode
    {
        public ReadWriteServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "ReadWrite";
            Tag = rc;
        }
    }

    public class TimerActivatedControlServicesNode : GenericNode
    {
        public TimerActivatedControlServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "TimerActivatedControl";
            Tag = rc;
        }
    }

    public class GetCBValuesServicesNode : GenericNode
    {
        public GetCBValuesServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "GetCBValues";
            Tag = rc;
        }
    }

    public class ReportSettingsServicesNode : GenericNode
    {
        /// <summary>
        /// There is no AddChildren call here, so elements held inside the report settings do not
        /// appear as child nodes.
        /// </summary>
        public ReportSettingsServicesNode(tReportSettings rc)
        {
            if (rc == null)
                return;
            Name = "ReportSettings";
            Tag = rc;
        }
    }

    public class LogSettingsServicesNode : GenericNode
    {
        public LogSettingsServicesNode(tLogSettings rc)
        {
            if (rc == null)
                return;
            Name = "LogSettings";
            Tag = rc;
        }
    }

    public class SMVSettingsServicesNode : GenericNode
    {
        public SMVSettingsServicesNode(tSMVSettings rc)
        {
            if (rc == null)
                return;
            Name = "SMVSettings";
            Tag = rc;
        }
    }

    public class GOOSEServicesNode : GenericNode
    {
        /// <summary>
        /// Labelled GOOSE in the tree, although its argument type is tGOOSEcapabilities.
        /// </summary>
        public GOOSEServicesNode(tGOOSEcapabilities rc)
        {
            if (rc == null)
                return;
            Name = "GOOSE";
            Tag = rc;
        }
    }

    public class FileHandlingServicesNode : GenericNode
    {
        public FileHandlingServicesNode(tFileHandling rc)
        {
            if (rc == null)
                return;
            Name = "FileHandling";
            Tag = rc;
        }
    }

    public class ClientServicesNode : GenericNode
    {
        public ClientServicesNode(tClientServices rc)
        {
            if (rc == null)
                return;
            Name = "ClientServices";
            Tag = rc;
        }
    }

    public class CommProtServicesNode : GenericNode
    {
        /// <summary>
        /// Takes tCommProt. Like every node here it keeps no reference besides Tag, so a replaced
        /// model object needs a new node.
        /// </summary>
        public CommProtServicesNode(tCommProt rc)
        {
            if (rc == null)
                return;
            Name = "CommProt";
            Tag = rc;
        }
    }

    public class GSESettingsServicesNode : GenericNode
    {
        public GSESettingsServicesNode(tGSESettings rc)
        {
            if (rc == null)
                return;
            Name = "GSESettings";
            Tag = rc;
        }
    }

    public class GSEDirServicesNode : GenericNode
    {
        /// <summary>
        /// GSEDir takes the plain tServiceYesNo, unlike GSESettings above, which has its own type.
        /// </summary>
        public GSEDirServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "GSEDir";
            Tag = rc;
        }
    }

    public class ConfLdNameServicesNode : GenericNode
    {
        public ConfLdNameServicesNode(tServiceYesNo rc)
        {
            if (rc == null)
                return;
            Name = "ConfLdName";
            Tag = rc;
        }
    }

    public class SupSubscriptionServicesNode : GenericNode
    {
        /// <summary>
        /// Null check and naming work as in the other nodes; only the tServiceWithMax argument type
        /// differs.
        /// </summary>
        public SupSubscriptionServicesNode(tServiceWithMax rc)
        {
            if (rc == null)
                return;
            Name = "SupSubscription";
            Tag = rc;
        }
    }
}
