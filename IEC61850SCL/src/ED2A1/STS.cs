/*
 * Builds an STS data object that records the outcome of a service call, together with the numOfSG,
 * actSG, editSG, cnfEdit, lActTm and resvTms values. DOData receives name and lnType + name, and
 * id is copied from the inherited type. The constructor then creates twelve attributes under SR
 * and four text attributes under DC and EX, each as a named leaf. Properties return or replace
 * these objects without checks, and nine of them carry the Required mark.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class STS : DOData
  {
    private ObjReference objRefField;
    private serviceNameKind serviceTypeField;
    private serviceStatus errorCodeField;
    private Octet64 originatorIDField;
    private Unicode255 certIssuerField;
    private Timestamp tField;
    private INT8U numOfSGField;
    private INT8U actSGField;
    private INT8U editSGField;
    private BOOLEAN cnfEditField;
    private Timestamp lActTmField;
    private INT16U resvTmsField;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    public STS(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "STS";
      id = type;
      // id is set even though no attribute here is built from it; every SR attribute takes only a
      // literal name.
      this.iedType = iedType;

      objRefField = new ObjReference("objRef", tFCEnum.SR);
      // serviceType is backed by serviceNameKind and errorCode by serviceStatus; both take a
      // literal name and SR, like the plain leaves.
      serviceTypeField = new serviceNameKind("serviceType", tFCEnum.SR);
      errorCodeField = new serviceStatus("errorCode", tFCEnum.SR);
      originatorIDField = new Octet64("originatorID", tFCEnum.SR);
      tField = new Timestamp("t", tFCEnum.SR);
      certIssuerField = new Unicode255("certIssuer", tFCEnum.SR);
      // numOfSG, actSG and editSG share the INT8U type, with cnfEdit as a BOOLEAN beside them; all
      // four are marked Required.
      numOfSGField = new INT8U("numOfSG", tFCEnum.SR);
      actSGField = new INT8U("actSG", tFCEnum.SR);
      editSGField = new INT8U("editSG", tFCEnum.SR);
      cnfEditField = new BOOLEAN("cnfEdit", tFCEnum.SR);
      lActTmField = new Timestamp("lActTm", tFCEnum.SR);
      // resvTms is the only INT16U attribute and one of three SR attributes not marked Required,
      // along with originatorID and certIssuer.
      resvTmsField = new INT16U("resvTms", tFCEnum.SR);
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

    [Required()]
    [Browsable(false)]
    public ObjReference objRef
    {
      get { return objRefField; }
      set { objRefField = value; }
    }

    [Required()]
    [Browsable(false)]
    public serviceNameKind serviceType
    {
      get { return serviceTypeField; }
      set { serviceTypeField = value; }
    }

    [Required()]
    [Browsable(false)]
    public serviceStatus errorCode
    {
      get { return errorCodeField; }
      set { errorCodeField = value; }
    }

    /// <summary>
    /// Optional, like certIssuer and resvTms; the remaining SR properties are marked Required.
    /// </summary>
    [Browsable(false)]
    public Octet64 originatorID
    {
      get { return originatorIDField; }
      set { originatorIDField = value; }
    }

    [Required()]
    [Browsable(false)]
    public Timestamp t
    {
      get { return tField; }
      set { tField = value; }
    }

    [Browsable(false)]
    public Unicode255 certIssuer
    {
      get { return certIssuerField; }
      set { certIssuerField = value; }
    }

    [Required()]
    [Browsable(false)]
    public INT8U numOfSG
    {
      get { return numOfSGField; }
      set { numOfSGField = value; }
    }

    [Required()]
    [Browsable(false)]
    public INT8U actSG
    {
      get { return actSGField; }
      set { actSGField = value; }
    }

    [Required()]
    [Browsable(false)]
    public INT8U editSG
    {
      get { return editSGField; }
      set { editSGField = value; }
    }

    [Required()]
    [Browsable(false)]
    public BOOLEAN cnfEdit
    {
      get { return cnfEditField; }
      set { cnfEditField = value; }
    }

    /// <summary>
    /// lActTm is a second Timestamp beside t, kept under SR and also marked Required.
    /// </summary>
    [Required()]
    [Browsable(false)]
    public Timestamp lActTm
    {
      get { return lActTmField; }
      set { lActTmField = value; }
    }

    [Browsable(false)]
    public INT16U resvTms
    {
      get { return resvTmsField; }
      set { resvTmsField = value; }
    }
  }
}
