/*
 * Builds the name-plate data object. The constructor passes name and lnType + name to the base,
 * copies type into id, and fills sixteen attributes: thirteen strings and three floats. Fourteen
 * of them carry the DC functional constraint, and cdcName and dataNs carry EX. The properties only
 * hold these objects; nothing is checked or computed here.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  /// <summary>
  /// Builds a DPL data object: the name plate of a physical device. Only vendor is mandatory.
  /// </summary>
  public class DPL : DOData
  {
    public DPL(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "DPL";
      // id is read from type only after the base constructor has run. For name "PhyNam" and lnType
      // "LPHD1", the base receives "LPHD1PhyNam".
      id = type;
      this.iedType = iedType;

      vendor = new VisString255("vendor", tFCEnum.DC);
      hwRev = new VisString255("hwRev", tFCEnum.DC);
      swRev = new VisString255("swRev", tFCEnum.DC);
      serNum = new VisString255("serNum", tFCEnum.DC);
      model = new VisString255("model", tFCEnum.DC);
      location = new VisString255("location", tFCEnum.DC);
      owner = new VisString255("owner", tFCEnum.DC);
      ePSName = new VisString255("ePSName", tFCEnum.DC);
      primeOper = new VisString255("primeOper", tFCEnum.DC);
      secondOper = new VisString255("secondOper", tFCEnum.DC);
      // The three coordinates are FLOAT32, while every other attribute here is a string.
      latitude = new FLOAT32("latitude", tFCEnum.DC);
      longitude = new FLOAT32("longitude", tFCEnum.DC);
      altitude = new FLOAT32("altitude", tFCEnum.DC);
      mRID = new VisString255("mRID", tFCEnum.DC);
      cdcName = new VisString255("cdcName", tFCEnum.EX);
      dataNs = new VisString255("dataNs", tFCEnum.EX);
    }

    /// <summary>
    /// Required marks vendor as the only attribute that must be present. Browsable(false), set on
    /// all sixteen properties, hides them from property-grid browsing.
    /// </summary>
    [Required()]
    [Browsable(false)]
    public VisString255 vendor { get; set; }
    [Browsable(false)]
    public VisString255 hwRev { get; set; }
    [Browsable(false)]
    public VisString255 swRev { get; set; }
    [Browsable(false)]
    public VisString255 serNum { get; set; }
    [Browsable(false)]
    public VisString255 model { get; set; }
    [Browsable(false)]
    public VisString255 location { get; set; }
    [Browsable(false)]
    public VisString255 owner { get; set; }
    [Browsable(false)]
    public VisString255 ePSName { get; set; }
    [Browsable(false)]
    public VisString255 primeOper { get; set; }
    [Browsable(false)]
    public VisString255 secondOper { get; set; }
    [Browsable(false)]
    public FLOAT32 latitude { get; set; }
    [Browsable(false)]
    public FLOAT32 longitude { get; set; }
    [Browsable(false)]
    public FLOAT32 altitude { get; set; }
    [Browsable(false)]
    public VisString255 mRID { get; set; }
    [Browsable(false)]
    public VisString255 cdcName { get; set; }
    [Browsable(false)]
    public VisString255 dataNs { get; set; }
  }
}
