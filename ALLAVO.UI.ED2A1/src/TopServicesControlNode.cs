/*
 * Builds the Services branch of an IED tree: a fixed-caption node that holds the whole tIED in Tag
 * and gets one child per service setting read from rc.Services. Every service child is constructed
 * first from its matching Services member, and a second pass adds only the children that were not
 * left empty. The order of the Add calls sets the order in which the children appear in the tree,
 * whatever the variable numbers say.
 */
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class TopServicesControlNode : GenericNode
    {
        #region TopServicesControlNode


        /// <summary>
        /// TopServicesControlNode
        /// </summary>
        /// <param name="rc">rc</param>
        public TopServicesControlNode(tIED rc)
        {
            // A null IED returns at once, so Name and Tag stay unset and no children are added,
            // but the caller still receives a node object.
            if (rc == null) return;

            Name = "Services";

            // Tag holds the entire tIED rather than only its Services member, so code reading this
            // node's Tag gets the IED itself.
            this.Tag = rc;

            // From here on rc.Services is read without a null check, so an IED whose Services is
            // null cannot get past this point. Each child constructor receives one member of
            // Services, which may itself be null; how a child handles that is up to its own
            // constructor.
            GetDirectoryServicesNode rcNode1 = new GetDirectoryServicesNode(rc.Services.GetDirectory);
            GetDataObjectDefinitionServicesNode rcNode2 = new GetDataObjectDefinitionServicesNode(rc.Services.GetDataObjectDefinition);
            SettingGroupServicesNode rcNode3 = new SettingGroupServicesNode(rc.Services.SettingGroups);
            DataObjectDirectoryServicesNode rcNode4 = new DataObjectDirectoryServicesNode(rc.Services.DataObjectDirectory);
            GetDataSetValueServicesNode rcNode5 = new GetDataSetValueServicesNode(rc.Services.GetDataSetValue);
            SetDataSetValueServicesNode rcNode6 = new SetDataSetValueServicesNode(rc.Services.SetDataSetValue);
            DataSetDirectoryServicesNode rcNode7 = new DataSetDirectoryServicesNode(rc.Services.DataSetDirectory);
            ConfDataSetServicesNode rcNode8 = new ConfDataSetServicesNode(rc.Services.ConfDataSet);
            DynDataSetServicesNode rcNode9 = new DynDataSetServicesNode(rc.Services.DynDataSet);
            // The variable numbers only pair each construction with its Add call below; display
            // order comes from the Add sequence, so ReadWrite appears right after DynDataSet.
            ReadWriteServicesNode rcNode19 = new ReadWriteServicesNode(rc.Services.ReadWrite);
            TimerActivatedControlServicesNode rcNode20 = new TimerActivatedControlServicesNode(rc.Services.TimerActivatedControl);

            ConfReportControlServicesNode rcNode21 = new ConfReportControlServicesNode(rc.Services.ConfReportControl);
            GetCBValuesServicesNode rcNode22 = new GetCBValuesServicesNode(rc.Services.GetCBValues);
            ConfLogServicesNode rcNode23 = new ConfLogServicesNode(rc.Services.ConfLogControl);
            ReportSettingsServicesNode rcNode24 = new ReportSettingsServicesNode(rc.Services.ReportSettings);
            LogSettingsServicesNode rcNode25 = new LogSettingsServicesNode(rc.Services.LogSettings);

            GSESettingsServicesNode rcNode26 = new GSESettingsServicesNode(rc.Services.GSESettings);
            SMVSettingsServicesNode rcNode27 = new SMVSettingsServicesNode(rc.Services.SMVSettings);
            GSEDirServicesNode rcNode28 = new GSEDirServicesNode(rc.Services.GSEDir);
            GOOSEServicesNode rcNode29 = new GOOSEServicesNode(rc.Services.GOOSE);
            FileHandlingServicesNode rcNode30 = new FileHandlingServicesNode(rc.Services.FileHandling);

            ConfLNServicesNode rcNode31 = new ConfLNServicesNode(rc.Services.ConfLNs);
            ClientServicesNode rcNode32 = new ClientServicesNode(rc.Services.ClientServices);
            ConfLdNameServicesNode rcNode33 = new ConfLdNameServicesNode(rc.Services.ConfLdName);
            SupSubscriptionServicesNode rcNode34 = new SupSubscriptionServicesNode(rc.Services.SupSubscription);
            ConfSigRefServicesNodeServicesNode rcNoe35 = new ConfSigRefServicesNodeServicesNode(rc.Services.ConfSigRef);

            ValueHandlingServicesNode rcNode36 = new ValueHandlingServicesNode(rc.Services.ValueHandling);
            RedProtServicesNode rcNode37 = new RedProtServicesNode(rc.Services.RedProt);
            TimeSyncProtServicesNode rcNode38 = new TimeSyncProtServicesNode(rc.Services.TimeSyncProt);
            CommProtServicesNode rcNode39 = new CommProtServicesNode(rc.Services.CommProt);

            // A child is added only when its Text differs from "ALLAVO.UI.ED2A1.GenericNode", the
            // full type name of the base class; a child whose Text still equals that string is
            // treated as holding nothing and left out. For example, if the GOOSE child keeps that
            // Text, the branch shows the other services and no GOOSE entry.
            if (rcNode1.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode1);
            if (rcNode2.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode2);
            if (rcNode3.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode3);
            if (rcNode4.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode4);
            if (rcNode5.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode5);
            if (rcNode6.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode6);
            if (rcNode7.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode7);
            if (rcNode8.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode8);
            if (rcNode9.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode9);
            if (rcNode19.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode19);
            if (rcNode20.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode20);

            if (rcNode21.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode21);
            if (rcNode22.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode22);
            if (rcNode23.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode23);
            if (rcNode24.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode24);
            if (rcNode25.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode25);
            if (rcNode26.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode26);
            if (rcNode27.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode27);
            if (rcNode28.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode28);
            if (rcNode29.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode29);
            if (rcNode30.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode30);
            if (rcNode31.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode31);
            if (rcNode32.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode32);
            if (rcNode33.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode33);
            if (rcNode34.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode34);
            if (rcNoe35.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNoe35);
            if (rcNode36.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode36);
            if (rcNode37.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode37);
            if (rcNode38.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode38);
            // If every service child is filtered out, the branch ends with no children while its
            // Name and Tag are still set.
            if (rcNode39.Text != "ALLAVO.UI.ED2A1.GenericNode") Nodes.Add(rcNode39);
        }
        #endregion
    }
}
