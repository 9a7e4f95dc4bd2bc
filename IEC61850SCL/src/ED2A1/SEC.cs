/*
 * Builds a SEC data object whose attributes are created in the constructor and exposed through
 * read-write properties. DOData receives name and lnType + name, and id is then copied from the
 * inherited type member. The attributes are created under the ST, DC and EX constraints. Only sev
 * is built from a constraint alone; the rest are leaf types named by literal strings, and none
 * receive iedType or id.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class SEC : DOData
  {
    private INT32U cntField;
    private sev sevField;
    private Timestamp tField;
    private Octet64 addrField;
    private VisString64 addInfoField;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    public SEC(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "SEC";
      id = type;
      this.iedType = iedType;

      cntField = new INT32U("cnt", tFCEnum.ST);
      // sev gets no name, iedType or id, only its constraint, unlike the named leaves around it.
      sevField = new sev(tFCEnum.ST);
      tField = new Timestamp("t", tFCEnum.ST);
      addrField = new Octet64("addr", tFCEnum.ST);
      addInfoField = new VisString64("addInfo", tFCEnum.ST);
      dField = new VisString255("d", tFCEnum.DC);
      dUField = new Unicode255("dU", tFCEnum.DC);
      cdcNameField = new VisString255("cdcName", tFCEnum.EX);
      dataNsField = new VisString255("dataNs", tFCEnum.EX);
    }

    [Browsable(false)]
    public VisString64 addInfo
    {
      get { return addInfoField; }
      set { addInfoField = value; }
    }

    [Browsable(false)]
    public Octet64 addr
    {
      get { return addrField; }
      set { addrField = value; }
    }

    [Browsable(false)]
    public VisString255 cdcName
    {
      get { return cdcNameField; }
      set { cdcNameField = value; }
    }

    /// <summary>
    /// cnt, sev and t are the three properties marked Required; the others carry only
    /// Browsable(false), which hides them from property grids.
    /// </summary>
    [Required()]
    [Browsable(false)]
    public INT32U cnt
    {
      get { return cntField; }
      set { cntField = value; }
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

    [Required()]
    [Browsable(false)]
    public sev sev
    {
      get { return sevField; }
      set { sevField = value; }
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
