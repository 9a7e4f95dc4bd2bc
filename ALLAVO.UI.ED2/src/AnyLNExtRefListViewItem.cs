/*
 * Wraps an external reference so a list can show it as text, joining its address parts into a full
 * label or a shorter dataset-style label.
 */
namespace ALLAVO.UI.ED2 {
	public class AnyLNExtRefListViewItem {
		
		public IEC61850.SCL.ED2.tExtRef ExtRef;

		private string lNType;
		private string iedType;

		public AnyLNExtRefListViewItem(IEC61850.SCL.ED2.tExtRef ExtRef) {
			this.ExtRef = ExtRef;
			// Both parts are fixed here, so later edits to prefix, lnClass, lnInst, iedName or
			// ldInst don't change the labels, while doName, daName and intAddr are read live; any
			// null part joins as empty text.
			lNType = ExtRef.prefix+ExtRef.lnClass+ExtRef.lnInst;
			iedType = ExtRef.iedName+ExtRef.ldInst;
		}

		public string DisplayExtRef {
			get {
				return iedType  + "/"  + lNType  + "."  + ExtRef.doName  + "."  + ExtRef.daName  + "."  + ExtRef.intAddr;
			}	
		}

		public string DisplayExtRef_DataSet {
			get {
				return lNType  + "."  + ExtRef.doName  + "."  + ExtRef.daName;
			}
		}

	}
}
