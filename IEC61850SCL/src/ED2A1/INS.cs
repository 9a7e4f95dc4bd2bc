/*
 * Builds the integer status data object: stVal, q and t under ST, the substitution set under SV,
 * blkEna under BL, and descriptions under DC and EX. Every member is a plain typed attribute; none
 * is structured. id is copied from type after the base constructor receives name and lnType +
 * name.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  /// <summary>
  /// Builds an INS data object: an integer status with substitution and blocking, as SPS does
  /// for a Boolean one.
  /// </summary>
  public class INS : DOData
  {
    public INS(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "INS";
      id = type;
      this.iedType = iedType;

      stVal = new INT32("stVal", tFCEnum.ST);
      q = new Quality("q", tFCEnum.ST);
      t = new Timestamp("t", tFCEnum.ST);
      subEna = new BOOLEAN("subEna", tFCEnum.SV);
      // subVal is INT32 like stVal, so both share one type, while subID is a VisString64.
      subVal = new INT32("subVal", tFCEnum.SV);
      subQ = new Quality("subQ", tFCEnum.SV);
      subID = new VisString64("subID", tFCEnum.SV);
      blkEna = new BOOLEAN("blkEna", tFCEnum.BL);
      d = new VisString255("d", tFCEnum.DC);
      dU = new Unicode255("dU", tFCEnum.DC);
      cdcName = new VisString255("cdcName", tFCEnum.EX);
      dataNs = new VisString255("dataNs", tFCEnum.EX);
    }

    [Required()]
    [Browsable(false)]
    public INT32 stVal { get; set; }
    [Required()]
    [Browsable(false)]
    public Quality q { get; set; }
    [Required()]
    [Browsable(false)]
    public Timestamp t { get; set; }
    [Browsable(false)]
    public BOOLEAN subEna { get; set; }
    [Browsable(false)]
    public INT32 subVal { get; set; }
    [Browsable(false)]
    public Quality subQ { get; set; }
    [Browsable(false)]
    public VisString64 subID { get; set; }
    [Browsable(false)]
    public BOOLEAN blkEna { get; set; }
    [Browsable(false)]
    public VisString255 d { get; set; }
    [Browsable(false)]
    public Unicode255 dU { get; set; }
    [Browsable(false)]
    public VisString255 cdcName { get; set; }
    [Browsable(false)]
    public VisString255 dataNs { get; set; }
  }
}
