/*
 * Tree node for the SCL header with one child per history item; each child's Updated event is
 * passed on through OnUpdated.
 */
using EDSCL_MIX = IEC61850.SCL.ALNELIO;

namespace ALLAVO.UI.ALNELIO
{
	public class HeaderNode : GenericNode
	{
		EDSCL_MIX.tHeader headnode;
		public HeaderNode (EDSCL_MIX.tHeader c)
			:base()
		{
			if (c == null)
				return;
			
			this.Name = "Header";
			this.Tag = c;
			this.headnode = c;
			update_nodes();
		}

		public void update_nodes()
		{
			// Clearing first lets callers rebuild the children without duplicates; headnode must
			// already be set.
			this.Nodes.Clear();

			if(headnode.History != null)
				for (int i=0; i<headnode.History.Length; i++)
				{
					HitemNode hi = new HitemNode(headnode.History[i]);
					hi.Updated += delegate(object sender, TopSclNode.WhatUpdated what) {
						OnUpdated(what);
					};
					this.Nodes.Add (hi);
				}
		}
	}
}
