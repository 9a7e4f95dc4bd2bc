/*
 * Builds an SPS data object for a single boolean status with its quality and time stamp, plus
 * substitution, blocking and text attributes. DOData receives name and lnType + name, and id is
 * copied from the inherited type. Every attribute is then created as a named leaf under ST, SV,
 * BL, DC or EX, so none needs iedType or id. Properties return or replace these objects without
 * checks.
 */
using System.ComponentModel;

namespace IEC61850.SCL.ED2A1
{
  public class SPS : DOData
  {
    private BOOLEAN stValField;
    private Quality qField;
    private Timestamp tField;
    private BOOLEAN subEnaField;
    private BOOLEAN subValField;
    private Quality subQField;
    private VisString64 subIDField;
    private BOOLEAN blkEnaField;
    private VisString255 dField;
    private Unicode255 dUField;
    private VisString255 cdcNameField;
    private VisString255 dataNsField;

    public SPS(string name, string lnType, string iedType)
      : base(name, lnType + name)
    {
      cdc = "SPS";
      // id is assigned here even though no attribute in this class is built from it.
      id = type;
      this.iedType = iedType;

      stValField = new BOOLEAN("stVal", tFCEnum.ST);
      qField = new Quality("q", tFCEnum.ST);
      tField = new Timestamp("t", tFCEnum.ST);
      // The substitution set mirrors the status trio. subVal has the BOOLEAN type of stVal and
      // subQ the Quality type of q, while subEna and subID complete the set under SV.
      subEnaField = new BOOLEAN("subEna", tFCEnum.SV);
      subValField = new BOOLEAN("subVal", tFCEnum.SV);
      subQField = new Quality("subQ", tFCEnum.SV);
      subIDField = new VisString64("subID", tFCEnum.SV);
      blkEnaField = new BOOLEAN("blkEna", tFCEnum.BL);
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
    /// q, stVal and t are the Required properties; substitution, blkEna and the text attributes are
    /// optional.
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

    [Required()]
    [Browsable(false)]
    public Timestamp t
    {
      get { return tField; }
      set { tField = value; }
    }

    [Browsable(false)]
    public BOOLEAN blkEna
    {
      get { return blkEnaField; }
      set { blkEnaField = value; }
    }
  }
}
