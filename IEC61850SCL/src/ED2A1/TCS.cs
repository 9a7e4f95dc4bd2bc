/*
 * Builds a TCS data object whose status value is itself a time stamp: stVal is a Timestamp, like
 * t, and both sit under ST with q. DOData receives name and lnType + name, and id is copied from
 * the inherited type. The constructor then creates all seven attributes as named leaves.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class TCS : DOData
  {
    private Timestamp stValField;
    private Quality qField;
    private Timestamp tField;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    public TCS(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "TCS";
      id = type;
      this.iedType = iedType;

      // stVal and t share the Timestamp type but are separate objects with different names;
      // replacing one through its property leaves the other untouched.
      stValField = new Timestamp("stVal", tFCEnum.ST);
      qField = new Quality("q", tFCEnum.ST);
      tField = new Timestamp("t", tFCEnum.ST);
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
    /// q, stVal and t are all marked Required; only the text attributes are optional.
    /// </summary>
    [Required()]
    [Browsable(false)]
    public Quality q
    {
      get { return qField; }
      set { qField = value; }
    }

    [Required()]
    [Browsable(false)]
    public Timestamp stVal
    {
      get { return stValField; }
      set { stValField = value; }
    }

    [Required()]
    [Browsable(false)]
    public Timestamp t
    {
      get { return tField; }
      set { tField = value; }
    }
  }
}
