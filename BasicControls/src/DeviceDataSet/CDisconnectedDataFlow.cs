namespace DeviceDataSet
{
    using System.Windows.Forms;
    using System.Xml.Schema;
    using Setpoint;

    // DisconnectedDataFlow
    // This object is the loading/saving source of the disconnected simulation
    // mode in the DataFlow scope.
    internal class CDisconnectedDataFlow : CDataFlow {
      // <summary>
      // Returnes the LocalMode state of the disconnected device
      // </summary>
      public override bool IsLocalMode {
        // The disconnected device never reports local mode, so edits are never blocked for that
        // reason.
        get { return false; }
      }

      /// <summary>
      /// Every load reports failure and changes nothing in the setpoints it is given.
      /// </summary>
      public override bool LoadData(CSetpoints setpoints) {
        return false;
      }

      public override bool LoadData(CSetpoint setpoint, int length) {
        return false;
      }

      public override bool LoadData(CSetpoint setpoint) {
        return false;
      }

      /// <summary>
      /// Single-register reads return 0, which callers cannot tell apart from a real zero value.
      /// </summary>
      public override int LoadData(int register) {
        return 0;
      }

      public override bool LoadData(int register, int[] data) {
        return false;
      }

      /// Function overload added for Test Procedures
      public override bool LoadData(int register, int[] data, int start, int length) {
        return false;
      }

      public override int LoadData32(int register) {
        return 0;
      }

      /// <summary>
      /// Saves always report failure, even with forceSave set, and nothing is written.
      /// </summary>
      public override bool SaveData(CSetpoints setpoints, bool forceSave = false) {
        return false;
      }

      public override bool SaveData(CSetpoint setpoint) {
        return false;
      }

      public override bool SaveData(int register, int[] data) {
        return false;
      }

      public override bool SaveData(int register, int data) {
        return false;
      }

      public override bool SaveData32(int register, int data) {
        return false;
      }

      #region private data
      #endregion

      #region private methods
      #endregion

      #region public methods
      /// <summary>
      /// Constructor
      /// </summary>
      public CDisconnectedDataFlow() {}
      #endregion
    }
}
