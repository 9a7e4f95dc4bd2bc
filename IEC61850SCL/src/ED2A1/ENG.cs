using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  /// <summary>
  /// Builds an ENG data object: an enumerated setting. As in ENS, the enumeration belongs to the
  /// data object and is filled into setVal's EnumVal by its user.
  /// </summary>
  public class ENG : DOData
  {
    public ENG(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "ENG";
      id = type;
      this.iedType = iedType;

      setVal = new EnumDA("setVal", tFCEnum.SP);
      d = new VisString255("d", tFCEnum.DC);
      dU = new Unicode255("dU", tFCEnum.DC);
      cdcName = new VisString255("cdcName", tFCEnum.EX);
      dataNs = new VisString255("dataNs", tFCEnum.EX);
    }

    [Required()]
    [Browsable(false)]
    public EnumDA setVal { get; set; }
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
