/*
 * Tree node for one GSE control block, named as ldInst.cbName, with child nodes for its address,
 * minimum time and maximum time when each is present. It subscribes to the block's
 * PropertyChanged, and any property change rebuilds only the name from the block held in Tag; the
 * children are not rebuilt.
 */
using System.ComponentModel;
using EDSCL_MIX = IEC61850.SCL.ALNELIO;

namespace ALLAVO.UI.ALNELIO
{
	public class GseNode : GenericNode
	{
		public GseNode (EDSCL_MIX.tGSE gse)
			:base()
		{
			if (gse == null)
				return;

			this.Name = gse.ldInst + "."+ gse.cbName;
				
			this.Tag = gse;

			gse.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(on_changed);

			if (gse.Address != null)
			{
				AddressNode ap = new AddressNode (gse.Address);

				this.Nodes.Add (ap);

			}
			if (gse.MinTime != null)
			{
				MinTimeNode mt = new MinTimeNode (gse.MinTime);

				this.Nodes.Add (mt);
			}
			if (gse.MaxTime != null)
			{
				MaxTimeNode mt = new MaxTimeNode (gse.MaxTime);

				this.Nodes.Add (mt);
			}
		}

		private void update_name()
		{
			EDSCL_MIX.tGSE gse = (EDSCL_MIX.tGSE)Tag;
			this.Name = gse.ldInst + "." + gse.cbName;
		}

		private void on_changed (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			update_name();
		}
    }
}
