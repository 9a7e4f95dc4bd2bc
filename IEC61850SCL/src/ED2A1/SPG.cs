/*
 * Builds an SPG data object that holds one boolean setting twice: setVal under SP and setVal2
 * under SG, plus text attributes under DC and EX. DOData receives name and lnType + name, and id
 * is copied from the inherited type. Every attribute is a named leaf created in the constructor.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class SPG : DOData
  {
    private BOOLEAN setValField;
    private BOOLEAN setVal2Field;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    public SPG(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "SPG";
      id = type;
      this.iedType = iedType;

      // setVal and setVal2 share a type and differ only in name and constraint; no property in
      // this class is marked Required.
      setValField = new BOOLEAN("setVal", tFCEnum.SP);
      setVal2Field = new BOOLEAN("setVal2", tFCEnum.SG);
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

    [Browsable(false)]
    public BOOLEAN setVal
    {
      get { return setValField; }
      set { setValField = value; }
    }

    [Browsable(false)]
    public BOOLEAN setVal2
    {
      get { return setVal2Field; }
      set { setVal2Field = value; }
    }
  }
}
