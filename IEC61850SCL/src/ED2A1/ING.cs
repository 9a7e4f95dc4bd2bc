/*
 * Builds the integer setting data object: setVal under SP; minVal, maxVal, stepSize and units
 * under CF; and descriptions under DC and EX. id is copied from type after the base constructor
 * has run, and only setVal carries Required.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  /// <summary>
  /// Builds an ING data object: an integer setting with its limits, step and unit.
  /// </summary>
  public class ING : DOData
  {
    public ING(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "ING";
      id = type;
      this.iedType = iedType;

      setVal = new INT32("setVal", tFCEnum.SP);
      minVal = new INT32("minVal", tFCEnum.CF);
      maxVal = new INT32("maxVal", tFCEnum.CF);
      stepSize = new INT32U("stepSize", tFCEnum.CF);
      // units is the only structured member. It takes this object's id as its lnType, so the
      // identity of its nested Unit follows from that id.
      units = new units(iedType, id, tFCEnum.CF);
      d = new VisString255("d", tFCEnum.DC);
      dU = new Unicode255("dU", tFCEnum.DC);
      cdcName = new VisString255("cdcName", tFCEnum.EX);
      dataNs = new VisString255("dataNs", tFCEnum.EX);
    }

    [Required()]
    [Browsable(false)]
    public INT32 setVal { get; set; }
    [Browsable(false)]
    public INT32 minVal { get; set; }
    [Browsable(false)]
    public INT32 maxVal { get; set; }
    [Browsable(false)]
    public INT32U stepSize { get; set; }
    [Browsable(false)]
    public units units { get; set; }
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
