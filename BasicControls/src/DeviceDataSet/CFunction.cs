/*
 * Defines a function entry shown to users: a digital channel extended with purchase and
 * firmware-version gating, phase and pole layout, I/O flags and an optional list of sub-functions
 * linked back through Parent. Both argument constructors pass their values to CFunction_init,
 * which turns the purchase bit into a one-bit mask. PurchaseCheck and VersionCheck decide whether
 * a device supports the function. getElementNumber maps a sub-function index to a 1-based element
 * number using the three-phase counts kept by the SubFuncThreePhaseInfo setter. Enabled combines
 * the entry's own flag with every ancestor's, and Clone makes a shallow copy with a chosen
 * sub-function list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceDataSet {
  /// <summary>
  /// Summary description for CFunction.
  /// These are functions that go in the function lists displayed to users
  /// </summary>
  [Serializable()]
  public class CFunction : CDigitalChannel {
    #region Construction
    public CFunction() {
      m_subFunctions = null;
      Parent = null;
      m_Enabled = true;
    }
    /// <summary>
    /// Takes per-bit overcurrent fields (bitsOFD) but no per-sub-function three-phase flags, so it
    /// passes null for those.
    /// </summary>
    public CFunction(string funID, string setpointID, string spPrefix, string funDescr,
      string shortDescr, string ioMapName, string xmlMapName, int purchaseBit, int startVersion, int endVersion,
      int _51Version, int end51Version, bool optionCheck, bool hasTriggers, int numOfElemens, bool theePhases,
      bool hasInputs, bool hasOutputs, bool cmnFun, bool polesFunc,
      int[] bitFields, int[] bitsOFD) {
      CFunction_init(funID, setpointID, spPrefix, funDescr, shortDescr, ioMapName, xmlMapName, purchaseBit, startVersion, endVersion,
        _51Version, end51Version, optionCheck, hasTriggers, numOfElemens, theePhases, hasInputs,
        hasOutputs, cmnFun, polesFunc, bitFields, null, bitsOFD);
    }
    /// <summary>
    /// Takes optional per-sub-function three-phase flags and passes null for the overcurrent bit
    /// fields.
    /// </summary>
    public CFunction(string funID, string setpointID, string spPrefix, string funName,
      string shortdescr, string ioMapName, string xmlMapName, int purchaseBit, int startVersion, int endVersion,
      int _51Version, int end51Version, bool optionCheck, bool hasTriggers, int numOfElemens, bool theePhases,
      bool hasInputs, bool hasOutputs, bool cmnFun, bool polesFunc, int[] bitFields, bool[] elemThreePhase = null) {
      CFunction_init(funID, setpointID, spPrefix, funName, shortdescr, ioMapName, xmlMapName, purchaseBit, startVersion, endVersion,
        _51Version, end51Version, optionCheck, hasTriggers, numOfElemens, theePhases, hasInputs,
        hasOutputs, cmnFun, polesFunc, bitFields, elemThreePhase, null);
    }
    /// <summary>
    /// Leaves m_subFunctions and Parent at null, so a newly built entry has no sub-functions and no
    /// parent.
    /// </summary>
    private void CFunction_init(string funID, string setpointID, string spPrefix, string funDescr,
      string shortDescr, string ioMapName, string xmlMapName, int purchaseBit, int startVersion, int endVersion,
      int _51Version, int end51Version, bool optionCheck, bool hasTriggers, int numOfElemens, bool theePhases,
      bool hasInputs, bool hasOutputs, bool cmnFun, bool polesFunc, int[] bitFields,
      bool[] elemThreePhase, int[] bitsOFD)
    {
      Name = funID;
      this.setpointID = setpointID;
	    spPrefixID = spPrefix;
      Description = funDescr;
      shortDescription = shortDescr;
	    strIOMapName = ioMapName;
	    strXMLMapName = xmlMapName;
      // Turns the bit number into a single-bit mask: purchaseBit 5 gives 32. The shift is done on
      // a long, so bits 0 to 63 are usable.
      m_PurchasedMask = 1L << purchaseBit;
      m_VersionMask = startVersion;
      m_VersionEndMask = endVersion;
      m_51Version = _51Version;
      m_end51Version = end51Version;
      m_OptionCheck = optionCheck;
      m_bHasTriggers = hasTriggers;
      m_hasInputs = hasInputs;
      m_hasOutputs = hasOutputs;
      bCmnFunction = cmnFun;
      NumOfElements = numOfElemens;
      m_bThreePhase = theePhases;
      m_UnbalancedFunc = polesFunc;
      // Assigning through the property rather than the field also updates the three-phase and
      // single-phase counts.
      SubFuncThreePhaseInfo = elemThreePhase;
      this.bitFields = bitFields;
      bitsOCFD = bitsOFD;
    }
    #endregion
    #region properties
    public CSubFunctions SubFunctions {
      get { return m_subFunctions; }
    }
    /// <summary>
    /// Static, so a single value is shared by every CFunction.
    /// </summary>
    public static int SetpointEnableBitField {
      get { return m_SetpointEnableBitField; }
      set { m_SetpointEnableBitField = value; }
    }
    public bool IsOCProtection {
      // BitOCFD is inherited and starts at 0, so this reads true until BitOCFD is set to -1.
      get { return BitOCFD != -1; }
    }
    public long PurchasedMask
    {
      get { return m_PurchasedMask; }
      set { m_PurchasedMask = value; }
    }
    public int VersionMask
    {
      get { return m_VersionMask; }
      set { m_VersionMask = value; }
    }

    public int Version51Mask
    {
      get { return m_51Version; }
      set { m_51Version = value; }
    }
    public int End51Version
    {
      get { return m_end51Version; }
      set { m_end51Version = value; }
    }
    public int VersionEndMask
    {
      get { return m_VersionEndMask; }
      set { m_VersionEndMask = value; }
    }
    public bool checkOption {
      get { return m_OptionCheck; }
      set { m_OptionCheck = value; }
    }
    public bool HasTriggers {
      get { return m_bHasTriggers; }
      set { m_bHasTriggers = value; }
    }
    public bool HasInputs {
      get { return m_hasInputs; }
      set { m_hasInputs = value; }
    }
    public bool HasOutputs {
      get { return m_hasOutputs; }
      set { m_hasOutputs = value; }
    }
    public bool HasIO {
      get { return m_hasInputs || m_hasOutputs; }
    }
    public Setpoint.CSetpoints Setpoints {
      get { return m_fancSps; }
      set { m_fancSps = value; }
    }
    /// <summary>
    /// Collects embedded sub-functions whose Name contains the id as a substring, clones the first
    /// match's Parent with those matches as its sub-list, renames the clone, and gives it the
    /// matches' BitField values in collection order. Returns null when there are no sub-functions
    /// or no match.
    /// </summary>
    public CFunction getEmbededFunction(string embededFuncId) {
      CFunction func = null;
      // Look for the embedded functions in the sub-functions list
      if (HasSubFunctions) {
        CSubFunctions embededFunc = new CSubFunctions();

        foreach (CFunction subFun in m_subFunctions) {
          if (subFun.EmbeddedFunc && subFun.Name.Contains(embededFuncId)) {
            embededFunc.Add(subFun.Name, subFun);
          }
        }
        if (embededFunc.Count > 0) {
          // Clone is a memberwise copy, so the result shares the parent's other references.
          // bitFields is the only one replaced below, with a new array.
          func = embededFunc[0].Parent.Clone(embededFunc);
          func.Name = embededFuncId;
          List<int> fncBitFields = new List<int>();
          foreach (CFunction subFunc in embededFunc) {
            fncBitFields.Add(subFunc.BitField);
          }
          func.bitFields = fncBitFields.ToArray();
        }
      }
      return func;
    }
    /// <summary>
    /// Unlike Count, this tolerates a null sub-function list.
    /// </summary>
    public CSubFunctions getAllEmbededFunctions() {
      CSubFunctions embededFuncs = new CSubFunctions();
      // Returns an empty collection when there is no sub-function list.
      if (SubFunctions != null)
      foreach (CFunction subFunc in SubFunctions) {
        if (subFunc.EmbeddedFunc) {
          embededFuncs.Add(subFunc.Name, subFunc);
        }
      }
      return embededFuncs;
    }
    public bool ThreePhase {
      get { return m_bThreePhase; }
      set { m_bThreePhase = value; }
    }
    public bool UnbalancedFunction {
      get { return m_UnbalancedFunc; }
      set { m_UnbalancedFunc = value; }
    }
    public bool EmbeddedFunc {
      get { return m_embeddedFunc; }
      set { m_embeddedFunc = value; }
    }
    public int PoleNumber {
      get { return m_poleNum; }
      set { m_poleNum = value; }
    }
    public bool[] SubFuncThreePhaseInfo {
      get { return m_subFuncThreePhaseInfo; }
      private set {
        m_subFuncThreePhaseInfo = value;
        if (m_subFuncThreePhaseInfo != null) {
          // For example, {true, true, true, false} gives 3 three-phase and 1 single-phase entries.
          // Assigning null leaves the earlier counts unchanged.
          m_numOfTreePhBits = m_subFuncThreePhaseInfo.Count(elem => elem);
          m_numOfSinglPhBits = m_subFuncThreePhaseInfo.Length - m_numOfTreePhBits;
        }
      }
    }
    /// <summary>
    /// Falls back to the function's own ThreePhase when there is no per-sub-function array or the
    /// index is beyond it.
    /// </summary>
    public bool isSubFuncThreePhase(int subFuncInd) {
      bool val = m_bThreePhase;
      if (m_subFuncThreePhaseInfo != null && subFuncInd < m_subFuncThreePhaseInfo.Length) {
        val = m_subFuncThreePhaseInfo[subFuncInd];
      }
      return val;
    }
    /// <summary>
    /// The first sub-function whose ElementNumber matches decides the result. With no match, the
    /// function's own ThreePhase is used.
    /// </summary>
    public bool isElementThreePhase(int elementIdx) {
      bool val = m_bThreePhase;
      if (HasSubFunctions) {
        foreach (CFunction fun in m_subFunctions) {
          if (fun.ElementNumber == elementIdx) {
            return fun.ThreePhase;
          }
        }
      }
      return val;
    }
    public int ElementNumber {
      get { return m_ElementNumber; }
      internal set { m_ElementNumber = value; }
    }
    /// <summary>
    /// Returns a 1-based element number. Unbalanced functions use the sub-function's pole number
    /// (-1 if never set) for embedded or single-phase entries. Otherwise the index is grouped by
    /// phase layout.
    /// </summary>
    internal int getElementNumber(int subFuncIdx, CFunction subFunc) {
      int val = subFuncIdx;
      if (subFunc != null && m_UnbalancedFunc &&
          (subFunc.EmbeddedFunc || !isSubFuncThreePhase(subFuncIdx))) {
        val = subFunc.m_poleNum;
      } else if (m_subFuncThreePhaseInfo != null &&
                 subFuncIdx < m_subFuncThreePhaseInfo.Length) {
        if (isSubFuncThreePhase(subFuncIdx)) {
          // Three phases per element: index 4 gives 4/3+1 = 2.
          val = (subFuncIdx / 3) + 1;
        } else {
          // Places single-phase entries after the three-phase elements. With {t,t,t,f,f} and index
          // 4, this gives 3/3 + (4-3) + 1 = 3.
          val = (m_numOfTreePhBits / 3) + (subFuncIdx - m_numOfTreePhBits) + 1;
        }
      } else if (isSubFuncThreePhase(subFuncIdx)) {
        // Without per-entry flags, unbalanced functions group indices in pairs instead of triples.
        // For example, index 5 gives 5/2+1 = 3, and 5/3+1 = 2 for a balanced function.
        int div = m_UnbalancedFunc ? 2 : 3;
        val = (subFuncIdx / div) + 1;
      } else {
        // Bits per element is bitFields.Length / NumOfElements. With 6 bits and 2 elements, index
        // 4 gives 4/3+1 = 2. NumOfElements of 0, or larger than bitFields.Length, makes the
        // divisor zero and throws DivideByZeroException.
        val = (subFuncIdx / (bitFields.Length / NumOfElements)) + 1;
      }
      return val;
    }
    /// <summary>
    /// Gets flag indicates if the function has subfunctions
    /// </summary>
    public bool HasSubFunctions {
      get { return m_subFunctions != null && m_subFunctions.Count > 0; }
    }

    /// <summary>
    /// Gets number of sub-functions
    /// </summary>
    public int Count {
      // Reads the list directly, so it throws NullReferenceException while m_subFunctions is null.
      // Check HasSubFunctions first.
      get { return m_subFunctions.Count; }
    }

    /// <summary>
    /// Returnes is function in enabled state
    /// </summary>
    public bool Enabled {
      get {
        // Walks up the Parent chain, so an entry reads as enabled only when it and all its
        // ancestors are enabled.
        if (Parent == null) {
          return m_Enabled;
        } else {
          return Parent.Enabled && m_Enabled;
        }
      }
      set {
        // Stores only this entry's flag and raises the callback even if the value did not change.
        // Children are not notified, but their getter sees the new parent state.
        m_Enabled = value;
        if (onEnableChanged != null) {
          onEnableChanged(this);
        }
      }
    }

    /// <summary>
    /// Returnes is function available
    /// </summary>
    public bool Availalbe {
      get { return m_availalbe; }
      set { m_availalbe = value; }
    }

    /// <summary>
    /// Gets number of physical elements that particular function is using.
    /// </summary>
    public int NumOfElements { get; set; }
    public string EnableSpID { get; set; }

    /// <summary>
    /// Returns is a three-phase function with more than a single element.
    /// </summary>
    public bool HasElements {
      // Needs both three phases and more than one element.
      get { return ThreePhase && NumOfElements > 1; }
    }
    #endregion

    #region public methods
    /// <summary>
    /// Function to checks the device purchase type mask against
    /// the defined value
    /// </summary>>
    public bool PurchaseCheck(long purchased)
    {
      try
      {
        // True only when every bit of the mask is set in purchased. For mask 32, purchased 37
        // passes and purchased 5 fails. A mask of 0 always passes.
        if ((PurchasedMask & purchased) == PurchasedMask)
        {
          System.Console.WriteLine(purchased.ToString() + "     " + PurchasedMask.ToString());
          return true;
        }
        else
          return false;
      }
      catch
      {
        return false;
      }
    }
    /// <summary>
    /// Function to checks the device version number against
    /// the defined value
    /// </summary>>
    public bool VersionCheck(int ver, string subfolder) {
      // "M-7679" checks VersionMask and VersionEndMask against the M7679 release number. Any other
      // subfolder checks the 51 range against the M7651A release number. A start of -1 means
      // unsupported, an end of -1 means no upper bound, and both ends are inclusive. For example,
      // start 3 and end 4 pass for release 4 but fail for release 5.
      try {
        if (subfolder == "M-7679")
        {
          if (VersionMask == -1)
            return false;
          if (VersionMask > ContextStaticVaris.getReleaseNum(ver, ContextStaticVaris.EFirmwareType.M7679))
            return false;
          if (VersionEndMask == -1 || VersionEndMask >= ContextStaticVaris.getReleaseNum(ver, ContextStaticVaris.EFirmwareType.M7679))
            return true;
          return false;
        }
        else
        {
          if (m_51Version == -1)
            return false;
          if (m_51Version > ContextStaticVaris.getReleaseNum(ver, ContextStaticVaris.EFirmwareType.M7651A))
            return false;
          if (End51Version == -1 || End51Version >= ContextStaticVaris.getReleaseNum(ver, ContextStaticVaris.EFirmwareType.M7651A))
            return true;
          return false;
        }
      }
      catch {
        // Any exception from the release lookup counts as unsupported.
        return false;
      }
    }

    /// <summary>
    /// Clone function object
    /// </summary>
    public CFunction Clone(CSubFunctions subFunctions = null) {
      // The copy is shallow: arrays, Setpoints, IO, Parent and onEnableChanged are shared with the
      // source. Only the sub-function list is reassigned.
      CFunction newFunc = (CFunction)MemberwiseClone();
      // The clone gets the argument when given, else the source's sub-list, else an empty one.
      newFunc.m_subFunctions = subFunctions ?? m_subFunctions ?? new CSubFunctions();
      return newFunc;
    }

    #endregion

    #region private data
    private static int m_SetpointEnableBitField = 0;
    #endregion

    #region protected data
    protected long m_PurchasedMask;
    // The ranges MUST always be specified:
    protected int m_VersionMask;
    /// <summary>
    /// VersionCheck treats -1 here, and in the two 51 fields below, as "no upper bound" for end
    /// values and "unsupported" for start values.
    /// </summary>
    protected int m_VersionEndMask = -1;

    protected int m_51Version = -1;
    protected int m_end51Version = -1;


    /// <summary>
    /// This entry's own flag. The Enabled getter also requires Parent.Enabled.
    /// </summary>
    protected bool m_Enabled = true;
    // if functions is not available on device
    protected bool m_availalbe = true;
    protected bool m_OptionCheck;
    protected bool m_bThreePhase;
    protected bool m_UnbalancedFunc;
    /// <summary>
    /// Only code inside this assembly can set this, through the internal setter.
    /// </summary>
    protected int m_ElementNumber = 0;
    protected bool m_bHasTriggers;
    protected bool m_embeddedFunc = false;
    #endregion

    #region public data
    public delegate void OnEnableChanged(CFunction sender);
    /// <summary>
    /// Invoked by the Enabled setter with this entry as sender. It stays null unless a subscriber
    /// assigns it.
    /// </summary>
    public OnEnableChanged onEnableChanged;
    #endregion

    // Private attributes
    private bool m_hasInputs;
    private bool m_hasOutputs;
    /// <summary>
    /// Filled by the SubFuncThreePhaseInfo setter. getElementNumber uses the three-phase count to
    /// offset single-phase entries.
    /// </summary>
    private int m_numOfTreePhBits;
    private int m_numOfSinglPhBits;

    #region public data
    /// <summary>
    /// Its length feeds the bits-per-element divisor in getElementNumber. getEmbededFunction
    /// replaces it on its clones.
    /// </summary>
    public int[] bitFields;
    protected bool[] m_subFuncThreePhaseInfo;
    public int[] bitsOCFD;
    public string setpointID;
	  public string spPrefixID;
    public string Description;
    public string shortDescription;
    public string shortName;
    // The following attribute describes the group description.
    public string GroupName;
    public string strIOMapName;
	  public string strXMLMapName;

    public string Phase = "";

    public bool bCmnFunction;
    public bool UsePole1Settings;
    /// <summary>
    /// Read by Enabled and by getEmbededFunction, which needs the first match's Parent to be
    /// non-null.
    /// </summary>
    public CFunction Parent;
    /// <summary>
    /// Starts null. Clone replaces it with the list passed in, the source's list, or an empty list.
    /// </summary>
    private CSubFunctions m_subFunctions;

    public CIOAssign IO;
    /// <summary>
    /// Starts at -1, and getElementNumber returns it for unbalanced embedded or single-phase
    /// sub-functions.
    /// </summary>
    private int m_poleNum = -1;
    private Setpoint.CSetpoints m_fancSps;

    #endregion
  }

  public class CFunctions : Setpoint.CCollection<CFunction> {
    /// <summary>
    /// Starts as an empty collection, so it can be added to without a null check.
    /// </summary>
    public CSubFunctions AllSubFunctions = new CSubFunctions();
  }

  public class CSubFunctions : Setpoint.CCollection<CFunction> {
  }

  public class CCalibdatas : Setpoint.CCollection<CCalibdata> {
  }

  public class InputOutputs : Setpoint.CCollection<InputOutput> {

  }

}
