/*
 * An input or output is a digital channel with no extra members.
 */
namespace DeviceDataSet {
  public class InputOutput : CDigitalChannel {
  }
}
