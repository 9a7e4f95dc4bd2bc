/*
 * Builds a TSG data object that holds a time setting in two forms, once under SP and once under
 * SG. Each form pairs a named Timestamp with a CalendarTime built from iedType and id, so id is
 * assigned before those are created. DOData receives name and lnType + name, and text attributes
 * under DC and EX complete the set. No property is marked Required.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class TSG : DOData
  {
    private Timestamp setTmField;
    private CalendarTime setCalField;
    private Timestamp setTm2Field;
    private CalendarTime setCal2Field;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    public TSG(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "TSG";
      id = type;
      this.iedType = iedType;

      setTmField = new Timestamp("setTm", tFCEnum.SP);
      // CalendarTime takes no name string, so setCal and setCal2 are told apart here only by their
      // constraint, SP versus SG.
      setCalField = new CalendarTime(iedType, id, tFCEnum.SP);
      setTm2Field = new Timestamp("setTm2", tFCEnum.SG);
      setCal2Field = new CalendarTime(iedType, id, tFCEnum.SG);
      dField = new VisString255("d", tFCEnum.DC);
      dUField = new Unicode255("dU", tFCEnum.DC);
      cdcNameField = new VisString255("cdcName", tFCEnum.EX);
      dataNsField = new VisString255("dataNs", tFCEnum.EX);
    }

    /// <summary>
    /// setTm and setCal belong to the SP side, and setTm2 and setCal2 to the SG side; each property
    /// replaces only its own object.
    /// </summary>
    [Browsable(false)]
    public Timestamp setTm
    {
      get { return setTmField; }
      set { setTmField = value; }
    }

    [Browsable(false)]
    public CalendarTime setCal
    {
      get { return setCalField; }
      set { setCalField = value; }
    }

    [Browsable(false)]
    public Timestamp setTm2
    {
      get { return setTm2Field; }
      set { setTm2Field = value; }
    }

    [Browsable(false)]
    public CalendarTime setCal2
    {
      get { return setCal2Field; }
      set { setCal2Field = value; }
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
  }
}
