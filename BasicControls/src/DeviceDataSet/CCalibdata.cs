/*
 * A digital channel that can carry its own calibration-entry collection.
 */
namespace DeviceDataSet {
  public class CCalibdata : CDigitalChannel {
    #region public attributes
    public CCalibdatas Calib = null;
    #endregion
  }
}
