/*
 * Wraps a duration as a node named "Min Time"; a null argument returns early.
 */
using System.Windows.Forms;
using IEC61850.SCL.ED2A1;

namespace ALLAVO.UI.ED2A1
{
	public class MinTimeNode:GenericNode{
		public MinTimeNode(tDurationInMilliSec mint){
			
			if(mint == null)
				return;
			Name = "Min Time";
			Tag = mint;
		}
	}
}
