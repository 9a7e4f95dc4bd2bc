using System;
using BasicControls;

namespace Setpoint
{

	/// <summary>
	/// Lets a setpoint hand over components that should be tracked for unsubscribing.
	/// </summary>
	public interface ISpEventSubscriber
	{
		void addComponent(System.ComponentModel.IComponent unsubscriber);
	}

    /// <summary>
    /// Defines the method signature for the CSetpoint events.
    /// 
    /// oldValue:   Value of the setpoint before change.
    /// </summary>
    public delegate void Setpoint_Event(CSetpoint sender, int oldValue);

    /// <summary>
    /// Defines the method signature for the CSetpoint RangeChangedEvent.
    /// </summary>
    public delegate void Setpoint_RangeChangedEvent(CSetpoint sender);


    /// <summary>
    /// Defines the method signature for the Setpoints events.
    /// 
    /// id:     Should be a type that contains the setpoint identification and be supported by the event subscribers.
    /// </summary>
    public delegate bool Setpoints_Event(CSetpoints sender, string id);


    /// <summary>
    /// Defines the method signature for the SetpointSets events.
    /// </summary>
    public delegate bool SetpointsSet_Event(CSetpointsSet sender);

    /// <summary>
    /// Defines the method signature for the Setpoints Range compare events.
    /// </summary>
    public delegate bool Setpoints_RefRangeDelegate(CSetpoint sender, CSetpoint refSp);
	
}
