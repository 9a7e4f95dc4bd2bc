/*
 * Builds an SPC data object that joins status, substitution, control and operate-feedback
 * attributes for one controllable point. DOData gets name and lnType + name, and id is copied from
 * the inherited type. The constructor then creates every attribute under its constraint: ST for
 * status, SV for substitution, CF for configuration, CO for control, OR for operate feedback, BL
 * for blocking, and DC and EX for text. Composite control parts such as origin, Oper and SBOw are
 * built from iedType and id. Only ctlModel is marked Required, and only SBO has its Visible flag
 * cleared.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class SPC : DOData
  {
    private BOOLEAN ctlValField;
    private INT32U operTimeoutField;
    private origin originField;
    private INT8U ctlNumField;
    private BOOLEAN stValField;
    private Quality qField;
    private Timestamp tField;
    private BOOLEAN stSeldField;
    private BOOLEAN subEnaField;
    private BOOLEAN subValField;
    private Quality subQField;
    private VisString64 subIDField;
    private PulseConfig PulseConfigField;
    private ctlModel ctlModelField;
    private INT32U sboTimeoutField;
    private sboClass sboClassField;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNsField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;
    private VisString65 SBOField;
    private SBOw SBOwField;
    private Oper OperField;
    private Cancel CancelField;
    private BOOLEAN opRcvdField;
    private BOOLEAN opOkField;
    private Timestamp tOpOkField;
    private BOOLEAN blkEnaField;

    /// <summary>
    /// With lnType "LN1" and name "Pos", DOData receives "Pos" and "LN1Pos". The construction order
    /// below does not follow the field order. The order it must keep is that id is assigned before
    /// origin and the other composite parts are built.
    /// </summary>
    public SPC(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "SPC";
      // Assigned before any attribute is built, because origin, PulseConfig, ctlModel, sboClass,
      // SBOw, Oper and Cancel all take id as an argument.
      id = type;
      this.iedType = iedType;

      // ctlVal takes CO, so it belongs with the control services rather than with
      // status.
      ctlValField = new BOOLEAN("ctlVal", tFCEnum.CO);
      operTimeoutField = new INT32U("operTimeout", tFCEnum.CF);
      // ctlNum sits under ST here, next to stVal, rather than under CO with ctlVal.
      ctlNumField = new INT8U("ctlNum", tFCEnum.ST);
      stValField = new BOOLEAN("stVal", tFCEnum.ST);
      qField = new Quality("q", tFCEnum.ST);
      tField = new Timestamp("t", tFCEnum.ST);
      stSeldField = new BOOLEAN("stSeld", tFCEnum.ST);
      // The four sub attributes form the substitution group under SV. subVal has the same BOOLEAN
      // type as stVal, subQ has the same Quality type as q, and subEna and subID complete the
      // group.
      subEnaField = new BOOLEAN("subEna", tFCEnum.SV);
      subValField = new BOOLEAN("subVal", tFCEnum.SV);
      subQField = new Quality("subQ", tFCEnum.SV);
      subIDField = new VisString64("subID", tFCEnum.SV);
      sboTimeoutField = new INT32U("sboTimeout", tFCEnum.CF);
      dField = new VisString255("d", tFCEnum.DC);
      dUField = new Unicode255("dU", tFCEnum.DC);
      cdcNsField = new VisString255("cdcNs", tFCEnum.EX);
      cdcNameField = new VisString255("cdcName", tFCEnum.EX);
      dataNsField = new VisString255("dataNs", tFCEnum.EX);
      // From here on, the constructor builds composite parts from iedType and id rather than from
      // a literal name.
      originField = new origin(iedType, id, tFCEnum.CO);
      PulseConfigField = new PulseConfig(iedType, id, tFCEnum.CF);
      ctlModelField = new ctlModel(iedType, id, tFCEnum.CF);
      sboClassField = new sboClass(iedType, id, tFCEnum.CF);
      // SBO is a plain VisString65 under CO, and it alone is marked not visible right after
      // creation; SBOw, Oper and Cancel are composite types.
      SBOField = new VisString65("SBO", tFCEnum.CO);
      SBOField.Visible = false;
      SBOwField = new SBOw(iedType, id, tFCEnum.CO);
      OperField = new Oper(iedType, id, tFCEnum.CO);
      CancelField = new Cancel(iedType, id, tFCEnum.CO);
      // tOpOk, opOk and opRcvd report the operate outcome under OR, and blkEna sits alone under
      // BL.
      tOpOkField = new Timestamp("tOpOk", tFCEnum.OR);
      opOkField = new BOOLEAN("opOk", tFCEnum.OR);
      opRcvdField = new BOOLEAN("opRcvd", tFCEnum.OR);
      blkEnaField = new BOOLEAN("blkEna", tFCEnum.BL);
    }

    [Browsable(false)]
    public VisString255 cdcName
    {
      get { return cdcNameField; }
      set { cdcNameField = value; }
    }

    /// <summary>
    /// ctlModel is the only Required property in this class; every other attribute is optional and,
    /// like it, hidden from property grids by Browsable(false).
    /// </summary>
    [Required()]
    [Browsable(false)]
    public ctlModel ctlModel
    {
      get { return ctlModelField; }
      set { ctlModelField = value; }
    }

    [Browsable(false)]
    public INT8U ctlNum
    {
      get { return ctlNumField; }
      set { ctlNumField = value; }
    }

    [Browsable(false)]
    public BOOLEAN ctlVal
    {
      get { return ctlValField; }
      set { ctlValField = value; }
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
    public INT32U operTimeout
    {
      get { return operTimeoutField; }
      set { operTimeoutField = value; }
    }

    [Browsable(false)]
    public origin origin
    {
      get { return originField; }
      set { originField = value; }
    }

    [Browsable(false)]
    public PulseConfig PulseConfig
    {
      get { return PulseConfigField; }
      set { PulseConfigField = value; }
    }

    [Browsable(false)]
    public Quality q
    {
      get { return qField; }
      set { qField = value; }
    }

    [Browsable(false)]
    public sboClass sboClass
    {
      get { return sboClassField; }
      set { sboClassField = value; }
    }

    [Browsable(false)]
    public INT32U sboTimeout
    {
      get { return sboTimeoutField; }
      set { sboTimeoutField = value; }
    }

    [Browsable(false)]
    public BOOLEAN stSeld
    {
      get { return stSeldField; }
      set { stSeldField = value; }
    }

    [Browsable(false)]
    public BOOLEAN stVal
    {
      get { return stValField; }
      set { stValField = value; }
    }

    [Browsable(false)]
    public BOOLEAN subEna
    {
      get { return subEnaField; }
      set { subEnaField = value; }
    }

    [Browsable(false)]
    public VisString64 subID
    {
      get { return subIDField; }
      set { subIDField = value; }
    }

    [Browsable(false)]
    public Quality subQ
    {
      get { return subQField; }
      set { subQField = value; }
    }

    [Browsable(false)]
    public BOOLEAN subVal
    {
      get { return subValField; }
      set { subValField = value; }
    }

    [Browsable(false)]
    public Timestamp t
    {
      get { return tField; }
      set { tField = value; }
    }

    /// <summary>
    /// Setting SBO replaces the object, so the new value keeps whatever Visible flag it carries;
    /// the false set in the constructor applies only to the object made there.
    /// </summary>
    [Browsable(false)]
    public VisString65 SBO
    {
      get { return SBOField; }
      set { SBOField = value; }
    }

    [Browsable(false)]
    public SBOw SBOw
    {
      get { return SBOwField; }
      set { SBOwField = value; }
    }

    [Browsable(false)]
    public Oper Oper
    {
      get { return OperField; }
      set { OperField = value; }
    }

    [Browsable(false)]
    public Cancel Cancel
    {
      get { return CancelField; }
      set { CancelField = value; }
    }

    [Browsable(false)]
    public Timestamp tOpOk
    {
      get { return tOpOkField; }
      set { tOpOkField = value; }
    }

    [Browsable(false)]
    public BOOLEAN opRcvd
    {
      get { return opRcvdField; }
      set { opRcvdField = value; }
    }

    [Browsable(false)]
    public BOOLEAN opOk
    {
      get { return opOkField; }
      set { opOkField = value; }
    }

    [Browsable(false)]
    public BOOLEAN blkEna
    {
      get { return blkEnaField; }
      set { blkEnaField = value; }
    }
  }
}
