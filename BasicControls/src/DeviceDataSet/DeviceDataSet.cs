/*
 * Declares the enums for phase arrangement, logic type and operating mode, and the delegate
 * signatures used to signal device, form-task, communication, profile and function-enable events.
 */
using Setpoint;
using Communication;
using System.Windows.Forms;
using Utility;

namespace DeviceDataSet
{
    public enum OpType {ThreePhase, SinglePhase, UnbalancedPhase}
    public enum LogicType { IPS,LED}
	public enum OpMode {RecloserPhasesGanged, RecloserIndependentPhases, PackagePhasesGanged, PackageIndependentPhases, Sectionalizer, Unbalanced79 };

    public delegate void DeviceEvent(CDeviceBase sender, object id);

    public delegate void Delegate_FormTask();

    public delegate void Delegate_CommunicationTask(string id, int[] buffer);

    public delegate void ProfileChanged_Event();

    public delegate void OnEnableChanged(CFunction sender);
}
