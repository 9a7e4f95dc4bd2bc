/*
 * Builds the controllable step-position data object. Its status is a valWTr struct rather than a
 * plain value, control and limits use INT8 with an INT8U step, and the control services are built
 * as in INC. Structured members take iedType and this object's id, so id is copied from type
 * before any of them is created. subVal starts without structure and gets a ValWithTrans linked in
 * straight after creation. Only valWTr, q, t and ctlModel carry Required.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  /// <summary>
  /// Builds an ISC data object: a controllable integer step position (value with transient
  /// indication), with the attributes of BSC and an integer control value.
  /// </summary>
  public class ISC : DOData
  {
    public ISC(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "ISC";
      id = type;
      this.iedType = iedType;

      // ctlVal is INT8, the same type as minVal, maxVal and the posVal inside ValWithTrans.
      ctlVal = new INT8("ctlVal", tFCEnum.CO);
      operTimeout = new INT32U("operTimeout", tFCEnum.CF);
      ctlNum = new INT8U("ctlNum", tFCEnum.CO);
      valWTr = new valWTr(iedType, id, tFCEnum.ST);
      q = new Quality("q", tFCEnum.ST);
      t = new Timestamp("t", tFCEnum.ST);
      stSeld = new BOOLEAN("stSeld", tFCEnum.ST);
      subEna = new BOOLEAN("subEna", tFCEnum.SV);
      // The link has to come after creation because it reads subVal.id. The linked ValWithTrans
      // gets subVal.id + "ValWithTrans" as its id, so it differs from the one inside valWTr
      // whenever the two wrappers have different ids.
      subVal = new subVal(iedType, id, tFCEnum.SV);
      subVal.SetLinkSDIDADataTypeBDA(new ValWithTrans(iedType, subVal.id));
      subQ = new Quality("subQ", tFCEnum.SV);
      subID = new VisString64("subID", tFCEnum.SV);
      sboTimeout = new INT32U("sboTimeout", tFCEnum.CF);
      d = new VisString255("d", tFCEnum.DC);
      dU = new Unicode255("dU", tFCEnum.DC);
      cdcName = new VisString255("cdcName", tFCEnum.EX);
      dataNs = new VisString255("dataNs", tFCEnum.EX);
      origin = new origin(iedType, id, tFCEnum.CO);
      // The limits are INT8 and stepSize is INT8U, narrower than the INT32 and INT32U types INC
      // uses for the same members.
      minVal = new INT8("minVal", tFCEnum.CF);
      maxVal = new INT8("maxVal", tFCEnum.CF);
      stepSize = new INT8U("stepSize", tFCEnum.CF);
      ctlModel = new ctlModel(iedType, id, tFCEnum.CF);
      sboClass = new sboClass(iedType, id, tFCEnum.CF);
      // SBO is kept hidden, as in INC.
      SBO = new VisString65("SBO", tFCEnum.CO);
      SBO.Visible = false;
      SBOw = new SBOw(iedType, id, tFCEnum.CO);
      Oper = new Oper(iedType, id, tFCEnum.CO);
      Cancel = new Cancel(iedType, id, tFCEnum.CO);
      tOpOk = new Timestamp("tOpOk", tFCEnum.OR);
      opOk = new BOOLEAN("opOk", tFCEnum.OR);
      opRcvd = new BOOLEAN("opRcvd", tFCEnum.OR);
      blkEna = new BOOLEAN("blkEna", tFCEnum.BL);
    }

    [Browsable(false)]
    public INT8 ctlVal { get; set; }
    [Browsable(false)]
    public INT32U operTimeout { get; set; }
    [Browsable(false)]
    public INT8U ctlNum { get; set; }
    [Required()]
    [Browsable(false)]
    public valWTr valWTr { get; set; }
    [Required()]
    [Browsable(false)]
    public Quality q { get; set; }
    [Required()]
    [Browsable(false)]
    public Timestamp t { get; set; }
    [Browsable(false)]
    public BOOLEAN stSeld { get; set; }
    [Browsable(false)]
    public BOOLEAN subEna { get; set; }
    [Browsable(false)]
    public subVal subVal { get; set; }
    [Browsable(false)]
    public Quality subQ { get; set; }
    [Browsable(false)]
    public VisString64 subID { get; set; }
    [Browsable(false)]
    public INT32U sboTimeout { get; set; }
    [Browsable(false)]
    public VisString255 d { get; set; }
    [Browsable(false)]
    public Unicode255 dU { get; set; }
    [Browsable(false)]
    public VisString255 cdcName { get; set; }
    [Browsable(false)]
    public VisString255 dataNs { get; set; }
    [Browsable(false)]
    public origin origin { get; set; }
    [Browsable(false)]
    public INT8 minVal { get; set; }
    [Browsable(false)]
    public INT8 maxVal { get; set; }
    [Browsable(false)]
    public INT8U stepSize { get; set; }
    [Required()]
    [Browsable(false)]
    public ctlModel ctlModel { get; set; }
    [Browsable(false)]
    public sboClass sboClass { get; set; }
    [Browsable(false)]
    public VisString65 SBO { get; set; }
    [Browsable(false)]
    public SBOw SBOw { get; set; }
    [Browsable(false)]
    public Oper Oper { get; set; }
    [Browsable(false)]
    public Cancel Cancel { get; set; }
    [Browsable(false)]
    public Timestamp tOpOk { get; set; }
    [Browsable(false)]
    public BOOLEAN opOk { get; set; }
    [Browsable(false)]
    public BOOLEAN opRcvd { get; set; }
    [Browsable(false)]
    public BOOLEAN blkEna { get; set; }
  }
}
