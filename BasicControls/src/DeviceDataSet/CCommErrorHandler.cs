using System;
using System.Windows.Forms;

namespace DeviceDataSet {
  /// <summary>
  /// Every Show* method below returns false whether or not a box was shown, so callers treat each
  /// call as an uncorrected error.
  /// </summary>
  public class CCommErrorHandler {
    // <summary>
    // All possible error codes
    // </summary>
    public enum ErrorCode {
      ERR_OPENCOMM		 = 1,		// Comm Port failed to open
      ERR_DEVICEADDRESS = 2,		// Device Address is incorrect
      ERR_SYSTEM		 = 3,		// System Error occured (Out of Memory, Unable to create File, etc..)
      ERR_RXTIMEOUT		 = 4,		// Received timedout while waiting for data
      ERR_TXTIMEOUT	 = 5,		// Transmit timedout while waiting for data
      ERR_DATALENGTH	 = 6,		// Data Length error while validating Received data
      ERR_RECEIVEDDATA	 = 7,		// Received Data is invalid
      ERR_WRITTENDATA	 = 8,		// Written data is not written properly (Only makes a check-sum)
      ERR_WRITERESPONSE	 = 9,		// Write-response is not valid
      ERR_LOCALMODE		 = 10,		// Not able to change setpoints in Local mode
      ERR_COMMLOCKED		 = 11,		// Port is not free to access the device
      ERR_INVALIDPOINT	 = 12,		// The Point request is out of bounds
      ERR_READDATALOGRECCNT   = 13,      // There are no records to read
      ERR_READDATALOGRECCORRUPT   = 14,  // There is a corruption in the data log record count.
      ERR_CHECK               = 15,      // CRC check failed.
      ERR_WRITEDISABLED		  = 16,		 // Write to device was disabled.
      ERR_READDISABLED		  = 17,		 // Read from the device was disabled.
      ERR_DATAADDRESS		  = 18,
      ERR_DATA				  = 19
    };

    // <summary>
    // Data Flow object
    // </summary>
    protected CCommDataFlow m_DataFlow = null;

    // <summary>
    // Set/Get function that knows on ignoring of the communication 
    // error message
    // </summary>
    public virtual bool CanIgnoreError {
      // The base handler never suppresses messages; the setter discards its value, so only an
      // override can make errors ignorable.
      get {
        return false;
      }
      set { }
    }

    // <summary>
    // Returns is timeout error occured
    // </summary>
    public virtual bool IsTimeoutError {
      // Asks the protocol directly, so it needs a non-null data flow with a protocol attached.
      get { return m_DataFlow.Protocol.IsTimeout(); }
    }

    /// <summary>
    /// The data flow is stored without a null check; every message and query below dereferences it.
    /// </summary>
    public CCommErrorHandler(CCommDataFlow dataFlow) {
      m_DataFlow = dataFlow;
    }

    // <summary>
    // Shows error message of any occured communication error
    // </summary>
    public virtual bool ShowErrorMessage() {
      // if error can be ignored then DO NOT show error
      if (!CanIgnoreError)
        MessageBox.Show("  Error: " + m_DataFlow.LastErrorMessage,
                        "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
      // return FALSE so user know that error MUST BE corrected
      return false;
    }

    // <summary>
    // Shows error message on read error for particular register number
    // </summary>
    // <param name="register">Register</param>
    public virtual bool ShowReadErrorMessage(int register) {
      // if error can be ignored then DO NOT show error
      if (!CanIgnoreError && m_DataFlow.IsConnected)
        MessageBox.Show("Failed to load the setpoint (" + register + ") from the device.    \nError: " + m_DataFlow.LastErrorMessage,
                        "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
      // return FALSE so user know that error MUST BE corrected
      return false;
    }

    // <summary>
    // Shows error message on any write error
    // </summary>
    public virtual bool ShowWriteErrorMessage() {
      // if error can be ignored then DO NOT show error
      if (!CanIgnoreError)
        MessageBox.Show("Failed to write data to the device.    \nError: " + m_DataFlow.LastErrorMessage,
                        "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
      // return FALSE so user know that error MUST BE corrected
      return false;
    }

    // <summary>
    // Shows error message on write error for particular register number
    // </summary>
    // <param name="register">Register</param>
    public virtual bool ShowWriteErrorMessage(int register) {
      // if error can be ignored then DO NOT show error
      if (!CanIgnoreError)
        MessageBox.Show("  Failed to write the setpoint (" + register + ") to the device.    \nError: " + m_DataFlow.LastErrorMessage,
                        "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
      // return FALSE so user know that error MUST BE corrected
      return false;
    }

    // <summary>
    // Shows error message on write error for particular register number
    // </summary>
    // <param name="register">Register</param>
    // <param name="value">Value to write</param>
    public virtual bool ShowWriteErrorMessage(int register, int value) {
      // if error can be ignored then DO NOT show error
      if (!CanIgnoreError)
        MessageBox.Show("  Failed to write the setpoint (" + register + ") to the device.    \nValue: " + value + "    \nError: " + m_DataFlow.LastErrorMessage,
                        "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
      // return FALSE so user know that error MUST BE corrected
      return false;
    }

    // <summary>
    // Returns last received error code
    // </summary>
    public virtual int GetLastErrorCode() {
      // Returns the protocol's raw int, which callers compare against ErrorCode cast to int.
      return m_DataFlow.Protocol.GetLastError();
    }

    // <summary>
    // DataLog Error dialogs
    // </summary>
    // <param name="error">ErrorCode</param>
    // <param name="blkCount">block Count passed in as query</param>
    public virtual void DataLogError(int error, int blkCount) {
      // The try block only guards the MessageBox call; any exception from it is shown as its full
      // text in a second box.
      try {
        // Only the "no records" code gets a dialog here; every other code, including
        // ERR_READDATALOGRECCORRUPT, returns silently.
        if (error == (int)CCommErrorHandler.ErrorCode.ERR_READDATALOGRECCNT) {
          MessageBox.Show(null, " Failed to retrieve as blockcount " + Convert.ToString(blkCount) + " does not exist!", "Error",
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      } catch (Exception ex) {
        MessageBox.Show(null, ex.ToString(),
                         "Error",
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      return;
    }
  }
}
