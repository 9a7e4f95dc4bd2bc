/*
 * Builds the substation branch: a fixed-caption node holding the whole array in Tag, with one
 * SubstationNode child per element in array order; a null array leaves it unset and an empty one
 * childless.
 */
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
    public class TopSubstationNode : GenericNode
    {
        #region TopSubstationNode

        /// <param name="subs">tSubstation</param>
        public TopSubstationNode(tSubstation[] subs)
        {
            if (subs == null) return;

            Name = "Substation Descriptions";

            this.Tag = subs;

            for (int i = 0; i < subs.Length; i++)
            {
                SubstationNode rcNode = new SubstationNode(subs[i]);
                Nodes.Add(rcNode);
            }
        }
        #endregion
    }
}
