/*
 * Wraps a tSettingControl as a childless tree node with a fixed caption, keeping the element in
 * Tag; a null element leaves the node unset.
 */
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class TopSettingControlNode : GenericNode
    {
        #region TopSettingControlNode
        /// <summary>
        /// TopSettingControlNode
        /// </summary>
        /// <param name="rc">tSettingControl</param>
        public TopSettingControlNode(tSettingControl rc)
        {
            if (rc == null) return;

            Name = "Setting Group Control Block";

            this.Tag = rc;
        }
        #endregion
    }
}
