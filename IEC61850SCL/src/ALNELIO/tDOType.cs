using System.ComponentModel;

namespace IEC61850.SCL.ALNELIO
{
    /// <summary>
    /// Data object type (an SCL DOType): its id, common data class and IED type.
    /// </summary>
    public partial class tDOType
    {
        [ReadOnly(true)]
        public string id { get; set; }

        [ReadOnly(true)]
        public string cdc { get; set; }

        [ReadOnly(true)]
        public string iedType { get; set; }
    }

    /// <summary>Base of LN0; the SCL schema classes give it its members.</summary>
    public partial class tLN0
    {
    }

    public enum tSmpMod { SmpPerPeriod, SmpPerSec, SecPerSmp }

    /// <summary>Additional cause of a failed control service (IEC 61850-7-2 AddCause).</summary>
    public enum tContolservicestatusEnum
    {
        Unknown, NotSupported, BlockedBySwitchingHierarchy, SelectFailed, InvalidPosition,
        PositionReached, ParameterChangeInExecution, StepLimit, BlockedByMode, BlockedByProcess,
        BlockedByInterlocking, BlockedBySynchrocheck, CommandAlreadyInExecution, BlockedByHealth,
        _1of_nControl, AbortionByCancel, TimeLimitOver, AbortionByTrip, ObjectNotSelected,
        ObjectAlreadySelected, NoAccessAuthority, EndedWithOvershoot, AbortionDueToDeviation,
        AbortionByCommunicationLoss, BlockedByCommand, None, InconsistentParameters,
        LockedByOtherClient
    }
}
