/*
 * Models one SAV data object as a tree of typed attribute objects, all built in the constructor.
 * The constructor hands name and lnType + name to DOData, copies the inherited type member into
 * id, and creates each attribute under a tFCEnum constraint: MX for instMag, q and t, CF for
 * units, sVC, max and min, DC for text, EX for naming. Composite attributes receive iedType and
 * id, while leaf attributes take only a literal name. Each property returns or replaces one
 * object, and nothing checks the replacement.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class SAV : DOData
  {
    private instMag instMagField;
    private Quality qField;
    private Timestamp tField;
    private units unitsField;
    private sVC sVCField;
    private max maxField;
    private min minField;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    /// <summary>
    /// With lnType "LN1" and name "Pos", DOData receives "Pos" and "LN1Pos".
    /// </summary>
    public SAV(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "SAV";
      // id must be assigned before instMag, units, sVC, max and min are built, because each is
      // handed id; assigning it later would pass them the earlier value.
      id = type;
      this.iedType = iedType;

      instMagField = new instMag(iedType, id, tFCEnum.MX);
      qField = new Quality("q", tFCEnum.MX);
      tField = new Timestamp("t", tFCEnum.MX);
      unitsField = new units(iedType, id, tFCEnum.CF);
      sVCField = new sVC(iedType, id, tFCEnum.CF);
      maxField = new max(iedType, id, tFCEnum.CF);
      minField = new min(iedType, id, tFCEnum.CF);
      dField = new VisString255("d", tFCEnum.DC);
      dUField = new Unicode255("dU", tFCEnum.DC);
      cdcNameField = new VisString255("cdcName", tFCEnum.EX);
      dataNsField = new VisString255("dataNs", tFCEnum.EX);
    }

    [Browsable(false)]
    public VisString255 cdcName
    {
      get { return cdcNameField; }
      set { cdcNameField = value; }
    }

    [Browsable(false)]
    public VisString255 d
    {
      get { return dField; }
      set { dField = value; }
    }

    [Browsable(false)]
    public VisString255 dataNs
    {
      get { return dataNsField; }
      set { dataNsField = value; }
    }

    [Browsable(false)]
    public Unicode255 dU
    {
      get { return dUField; }
      set { dUField = value; }
    }

    /// <summary>
    /// instMag and q are the only properties marked Required.
    /// </summary>
    [Required()]
    [Browsable(false)]
    public instMag instMag
    {
      get { return instMagField; }
      set { instMagField = value; }
    }

    [Browsable(false)]
    public max max
    {
      get { return maxField; }
      set { maxField = value; }
    }

    [Browsable(false)]
    public min min
    {
      get { return minField; }
      set { minField = value; }
    }

    [Required()]
    [Browsable(false)]
    public Quality q
    {
      get { return qField; }
      set { qField = value; }
    }

    [Browsable(false)]
    public sVC sVC
    {
      get { return sVCField; }
      set { sVCField = value; }
    }

    [Browsable(false)]
    public Timestamp t
    {
      get { return tField; }
      set { tField = value; }
    }

    [Browsable(false)]
    public units units
    {
      get { return unitsField; }
      set { unitsField = value; }
    }
  }
}
