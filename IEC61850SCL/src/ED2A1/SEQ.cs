/*
 * Builds a SEQ data object made of three CMV sub-objects plus sequence and reference settings. The
 * constructor hands name and lnType + name to DOData and copies the inherited type into id. It
 * then creates c1, c2 and c3 as CMV instances that receive this object's id and iedType, followed
 * by seqT under MX, phsRef under CF, and text attributes under DC and EX.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class SEQ : DOData
  {
    private CMV c1Field;
    private CMV c2Field;
    private CMV c3Field;
    private seqT seqTField;
    private phsRef phsRefField;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    public SEQ(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "SEQ";
      id = type;
      this.iedType = iedType;

      // CMV takes its arguments in the order name, id, iedType, unlike the iedType, id, constraint
      // order used elsewhere, and no constraint is passed to it.
      c1Field = new CMV("c1", id, iedType);
      c2Field = new CMV("c2", id, iedType);
      c3Field = new CMV("c3", id, iedType);
      seqTField = new seqT(tFCEnum.MX);
      phsRefField = new phsRef(tFCEnum.CF);
      dField = new VisString255("d", tFCEnum.DC);
      dUField = new Unicode255("dU", tFCEnum.DC);
      cdcNameField = new VisString255("cdcName", tFCEnum.EX);
      dataNsField = new VisString255("dataNs", tFCEnum.EX);
    }

    /// <summary>
    /// c1, c2, c3 and seqT are marked Required; phsRef and the text attributes are not.
    /// </summary>
    [Required()]
    [Browsable(false)]
    public CMV c1
    {
      get { return c1Field; }
      set { c1Field = value; }
    }

    [Required()]
    [Browsable(false)]
    public CMV c2
    {
      get { return c2Field; }
      set { c2Field = value; }
    }

    [Required()]
    [Browsable(false)]
    public CMV c3
    {
      get { return c3Field; }
      set { c3Field = value; }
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

    [Browsable(false)]
    public phsRef phsRef
    {
      get { return phsRefField; }
      set { phsRefField = value; }
    }

    [Required()]
    [Browsable(false)]
    public seqT seqT
    {
      get { return seqTField; }
      set { seqTField = value; }
    }
  }
}
