/*
 * Picks, builds and authenticates the device screen for a product and firmware version, using an
 * XML table held in a resource string. A GetContext method stores the parent form, data file and
 * software version in fields, then readxml walks the DEVICES entries and LoadVersionStrings
 * creates the matching form by reflection through CreateObject. When no VERSION entry matches, a
 * default screen is created instead. The created form stays in Maincontext, so StartYourEngines
 * only works after a GetContext call for the same product has succeeded.
 */
using DeviceDataSet;
using S7679_Module;
using S7679_Module.Resources;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace Main
{
    class SelectContext
    {
        private string xmlSetpoints = Resources.S7600_SYSTEM;
        private Form Maincontext;
        private Form otherform;
        private string SPF_file = "";
        /// <summary>
        /// Holds the last ContextAuthenticate result; a negative value means authentication was
        /// refused.
        /// </summary>
        public int contextAuthentication = 1;

        private string SWVersion = "";
        /// <summary>
        /// gets the required context based on selected device/version
        /// </summary>
        public bool GetContext7679(Form Main, String version, CDevice device, String spf_file = "", string swVersion="", RecentFiles mruMenu = null)
        {
            bool retVal = false;
           
            otherform = Main;
            this.SPF_file = spf_file;
            this.SWVersion = swVersion;
            // On success Maincontext holds the new screen, cast to FormContext1 for
            // authentication; a result of 0 gives true and -1 gives false.
            if (readxml("M-7679", version))
            {
                CDeviceContext.DeviceContext.SwitchContextFromMain(Maincontext);
                contextAuthentication = ((FormContext1)Maincontext).ContextAuthenticate(device, mruMenu);
                if (contextAuthentication >= 0)
                {
                    retVal = true;
                }
                else retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// SWVersion is not set here, so a value left by an earlier 7679 call is what reaches a
        /// screen created from a matching CONTEXT entry.
        /// </summary>
        public bool GetContext7651(Form Main, String version, CDevice device, String spf_file = "", RecentFiles mruMenu = null)
        {
            bool retVal = false;

            otherform = Main;
            this.SPF_file = spf_file;
          
            if (readxml("M-7651A", version))
            {
                CDeviceContext.DeviceContext.SwitchContextFromMain(Maincontext);
                contextAuthentication = ((FormContext7651)Maincontext).ContextAuthenticate(device, mruMenu);

                retVal = contextAuthentication >= 0;
            }
            return retVal;
        }
        /// <summary>
        /// Read the contents of the Vesion-Context file and trigger creation of the context
        /// </summary>
        private bool readxml(string product, string firmware_ver, string swVersion = "")
        {
            try
            {
                // The resource string is parsed again on every call, and only root children named
                // DEVICES are scanned.
                using (XmlReader reader = XmlReader.Create(new StringReader(this.xmlSetpoints)))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(reader);
                    foreach (XmlNode o in xmlDoc.DocumentElement.ChildNodes)
                    {
                        if (o.Name == "DEVICES")
                        {
                            LoadVersionStrings(o.ChildNodes, product, firmware_ver);
                        }
                    }                                   
                }
            }
            catch
            {
                // Any exception ends up here, including a type name that CreateObject cannot load;
                // the result then depends only on Maincontext.
                MessageBox.Show("Error in loading the Device Context.");
            }
                // Maincontext is a field that is not cleared before the lookup, so a screen
                // assigned on an earlier call also counts here.
                return Maincontext != null;
        }
        private void LoadVersionStrings(XmlNodeList logicNodeList, string device, string Firmware_Version)
        {
            bool found = false;
            foreach (XmlNode logicNode in logicNodeList)
            {
                if (logicNode.Name == device)
                {
                    foreach (XmlNode versionTags in logicNode.ChildNodes)
                    {
                        // Each child of the product node needs a VERSION attribute, otherwise the
                        // null attribute throws into readxml's catch. A CONTEXT of "FormContext1"
                        // yields "S7679_Module.FormContext1, S7679_Module".
                        if (versionTags.Attributes["VERSION"].Value == Firmware_Version)
                        {
                            Maincontext = (Form)CreateObject("S7679_Module." + versionTags.Attributes["CONTEXT"].Value + ", S7679_Module", Firmware_Version, SWVersion);
                            found = true;
                            // The first matching version wins, and any later duplicates are never
                            // read.
                            return;
                        }
                    }
                    if (!found)
                    {
                        // The M-7651A product, or firmware starting with "339", gets the 7651
                        // screen, with an empty software version.
                        if (device == "M-7651A" || Firmware_Version.StartsWith("339"))
                        {                            
                            Maincontext = (Form)CreateObject("S7679_Module.FormContext7651,S7679_Module", Firmware_Version, string.Empty);
                        }
                        else
                        {
                            // Any other product without a matching VERSION gets FormContext1 with
                            // the stored software version.
                            Maincontext = (Form)CreateObject("S7679_Module.FormContext1,S7679_Module", Firmware_Version, SWVersion);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Helper function for executing constructor of the Version Contexts
        /// </summary>
        private Object CreateObject(String objectName, string ver, string swVer = "") 
        {
           
            object returnObj = null;
            
            // Passing true makes GetType throw on an unknown name; this happens outside the try
            // below, so the exception reaches readxml.
            Type type = Type.GetType(objectName, true);
            
            // The constructor must take the parent form, firmware version, SPF file and software
            // version in this order; if none matches, CreateInstance throws and null is returned.
            Object[] arr = new Object[4];
            arr[0] = otherform;
            arr[1] = ver;
            arr[2] = SPF_file;
            arr[3] = swVer;
             
            try { returnObj = Activator.CreateInstance(type, arr); }
            catch { returnObj = null; }
            return returnObj; 
        }

        /// <summary>
        /// Trigger start or stop of the POLL Timer
        /// </summary>
        public void StartYourEngines(Boolean enable, string type)
        {
            // Any other type string skips the timer but still reaches the factory check.
            if (type == "M-7651A")
            {
                ((FormContext7651)Maincontext).EnablePollTimer(enable);
            }
            else if (type == "M-7679")
            {
                ((FormContext1)Maincontext).EnablePollTimer(enable);
            }
            // The factory notice appears when factory mode is enabled and neither INDSET mode nor
            // UseConfigMode[1] is set, whether the timer was just enabled or disabled.
            if (!ContextStaticVaris.UseINDSETMode && !ContextStaticVaris.UseConfigMode[1] && ContextStaticVaris.factoryEnabled)
            {
                CMessages.ShowInformationMessage("Factory Mode authorized.", "Factory");
            }
        }        
    }
}
