/*
 * Wraps a duration as a node named "Max Time"; a null argument returns early.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
	public class MaxTimeNode:GenericNode{
		public MaxTimeNode(tDurationInMilliSec maxt){
			
			if(maxt == null)
				return;
			Name = "Max Time";
			Tag = maxt;
		}
	}
}
