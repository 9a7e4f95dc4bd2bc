namespace DeviceDataSet
{
  public class CIOAssign
  {
    /// <summary>
    /// These counts and masks are static, so constructing any CIOAssign overwrites the counts seen
    /// by all instances.
    /// </summary>
    protected static int m_InputCount, m_OutputCount;
    /// <summary>
    /// Nothing shown fills these masks; GetActiveInput and GetActiveOutput throw while they are
    /// still null.
    /// </summary>
    protected static int[] m_InputsBitMask = null;
    protected static int[] m_OutputsBitMask = null;

    protected Setpoint.CSetpoint m_IOSetpoint = null;
    protected Setpoint.CSetpoint m_OutputsSP = null;
    protected Setpoint.CSetpoint m_InputsSP = null;
    /// <summary>
    /// The inputs mask starts with all 32 bits set. The outputs mask starts with only the low 16
    /// bits set (65535).
    /// </summary>
    protected uint m_inputsMask = uint.MaxValue;
    protected int m_outputsMask = ushort.MaxValue;
    protected bool m_DisplayIO = true;

    #region C'Tors
    /// <summary>
    /// Constructor
    /// </summary>
    public CIOAssign(int inputCount, int outputCount) {
      m_InputCount = inputCount;
      m_OutputCount = outputCount;
    }
    #endregion
    /// <summary>
    /// Acceess method for the display IO feature
    /// used to display/hide the IO status and Set Points
    /// </summary>
    public bool DisplayIO
    {
        get { return m_DisplayIO; }
        set { m_DisplayIO = value; }
    }
    /// <summary>
    /// Virtual methods to be overridden by sub classes
    /// </summary>
    public virtual bool FunctionEnabled
    {
      // The base class has no enable state; the setter is deliberately a no-op for subclasses to
      // replace.
      get { return false; }
      set { ; }
    }
    #region Properties
    /// <summary>
    /// Access methods
    /// </summary>
    public static int[] InputsBitMask
    {
      get { return m_InputsBitMask; }
    }
    /// <summary>
    /// Access methods
    /// </summary>
    public static int[] OutputsBitMask
    {
      get { return m_OutputsBitMask; }
    }
    /// <summary>
    /// Access methods
    /// </summary>
    public static int InputsCount
    {
      get { return m_InputCount; }
    }
    /// <summary>
    /// Access methods
    /// </summary>
    public static int OutputsCount
    {
      get { return m_OutputCount; }
    }
    /// <summary>
    /// Access methods
    /// </summary>
    public virtual int InputsValue
    {
      get { return 0; }
      set { ; }
    }
    /// <summary>
    /// Access methods
    /// </summary>
    public virtual Setpoint.CSetpoint EnableSetpoint
    {
      // EnableSetpoint, InputSetpoint and OutputSetpoint all return the single setpoint bound last
      // through BindingSetpoint.
      get { return m_IOSetpoint; }
    }
    public virtual Setpoint.CSetpoint InputsSetpoint
    {
      get { return m_InputsSP; }
    }
    public virtual Setpoint.CSetpoint OutputsSetpoint
    {
      get { return m_OutputsSP; }
    }
    public virtual uint InputsMask {
      get { return m_inputsMask; }
    }
    public virtual int OutputsMask {
      get { return m_outputsMask; }
      set { m_outputsMask = value; }
    }
    public virtual Setpoint.CSetpoint InputSetpoint {
      get { return m_IOSetpoint; }
    }
    public virtual Setpoint.CSetpoint OutputSetpoint {
      get { return m_IOSetpoint; }
    }
    /// <summary>
    /// Access methods
    /// </summary>
    public virtual int OutputsValue
    {
      get { return 0; }
      set { ; }
    }
    public virtual Setpoint.CSetpoint BindingSetpoint(Setpoint.CSetpoint setpoint,
                                                      int val = 0, bool isDoubleReg = false) {
      // The base ignores val and isDoubleReg and only remembers the setpoint.
      m_IOSetpoint = setpoint;
      return setpoint;
    }
    #endregion
    #region public functionality
    /// <summary>
    /// This function takes in the inputs value field and converts it
    /// to a string describes what inputs are active.
    ///</summary>
    /// <param name="inputs">Inputs bits value</param>
    /// <param name="delimit">Delimiter string</param>
    /// <returns>Activ inputs string</returns>
    public static string GetActiveInput(int inputs, string delimit)
    {
      string tmp = "";
      // Numbers are 1-based positions in the mask array. Example: masks {1,2,4}, inputs 5 and
      // delimiter "," give "1,3". An empty mask array or no matching bits gives "".
      for (int i = 0; i < m_InputsBitMask.Length; i++)
        if ((inputs & m_InputsBitMask[i]) != 0)
          tmp = tmp + (tmp.Length < 1 ? "" : delimit) + (i + 1).ToString();
      return tmp;
    }
    /// <summary>
    /// This function takes in the output values field and converts it
    /// to a string describes what outputs are active.
    /// </summary>
    /// <param name="outputs">Outputs bits value</param>
    /// <param name="delimit">Delimiter string</param>
    /// <returns>Activ Outputs string</returns>
    public static string GetActiveOutput(int outputs, string delimit)
    {
      string tmp = "";
      // The same numbering as for inputs. An output matching several entries is listed once per
      // matching entry.
      for (int i = 0; i < m_OutputsBitMask.Length; i++)
        if ((outputs & m_OutputsBitMask[i]) != 0)
          tmp = tmp + (tmp.Length < 1 ? "" : delimit) + (i + 1).ToString();
      return tmp;
    }
    #endregion
  }
}
