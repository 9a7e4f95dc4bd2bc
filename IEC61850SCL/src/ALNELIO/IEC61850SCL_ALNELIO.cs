/*
 * Declares value sets as plain enums made only of named constants; nothing here converts, checks
 * or serializes them. Each member takes its implicit integer value from its position, starting at
 * 0, so reordering or inserting members changes the numbers that any stored or cast value depends
 * on. Warning 1591, which is raised for public members without XML doc comments, is switched off
 * for these declarations and restored after the namespace.
 */
#pragma warning disable 1591

namespace IEC61850.SCL.ALNELIO {
    
    
    /// <summary>
    /// Unknown comes first, so it is 0 and is what default(tservicenamekindEnum) or an unset field
    /// of this type holds.
    /// </summary>
    public enum tservicenamekindEnum {
        
        Unknown,
        
        Associate,
        
        Abort,
        
        GetServerDirectory,
        
        GetLogicalDeviceDirectory,
        
        GetAllDataValues,
        
        GetDataValues,
        
        SetDataValues,
        
        GetDataDirectory,
        
        GetDataDefinition,
        
        GetDataSetValues,
        
        SetDataSetValues,
        
        CreateDataSet,
        
        DeleteDataSet,
        
        GetDataSetDirectory,
        
        SelectActiveSG,
        
        SelectEditSG,
        
        SetEditSGValue,
        
        ConfirmEditSGValues,
        
        GetEditSGValue,
        
        GetSGCBValues,
        
        Report,
        
        GetBRCBValues,
        
        SetBRCBValues,
        
        GetURCBValues,
        
        SetURCBValues,
        
        GetLCBValues,
        
        SetLCBValues,
        
        QueryLogByTime,
        
        QueryLogAfter,
        
        GetLogStatusValues,
        
        SendGOOSEMessage,
        
        GetGoCBValues,
        
        SetGoCBValues,
        
        GetGoReference,
        
        GetGOOSEElementNumber,
        
        SendMSVMessage,
        
        GetMSVCBValues,
        
        SetMSVCBValues,
        
        SendUSVMessage,
        
        GetUSVCBValues,
        
        SetUSVCBValues,
        
        Select,
        
        SelectWithValue,
        
        Cancel,
        
        Operate,
        
        CommandTermination,
        
        TimeActivatedOperate,
        
        GetFile,
        
        SetFile,
        
        DeleteFile,
        
        GetFileAttributeValues,
        
        TimeSynchronization,
        
        InternalChange,
        
        GetLogicalNodeDirectory,
        
        GetMsvReference,
        
        GetMSVElementNumber,
    }
    
    public enum tservicestatusEnum {
        
        /// <summary>
        /// noerror is 0 and so is the default value; each following status counts up by one, so
        /// failedduetoserverconstraint is 12.
        /// </summary>
        noerror,
        
        instancenotavailable,
        
        instanceinuse,
        
        accessviolation,
        
        accessnotallowedincurrentstate,
        
        parametervalueinappropriate,
        
        parametervalueinconsistent,
        
        classnotsupported,
        
        instancelockedbyotherclient,
        
        controlmustbeselected,
        
        typeconflict,
        
        failedduetocommunicationsconstraint,
        
        failedduetoserverconstraint,
    }
    
    public enum tseverityKindEnum {
        
        /// <summary>
        /// unknown is 0, so an uninitialised severity reads as unknown rather than as one of the
        /// real levels.
        /// </summary>
        unknown,
        
        critical,
        
        major,
        
        minor,
        
        warning,
    }
    
    public enum tstepControlEnum {
        
        /// <summary>
        /// By declaration order stop is 0, lower is 1, higher is 2 and reserved is 3.
        /// </summary>
        stop,
        
        lower,
        
        higher,
        
        reserved,
    }
    
    public enum tperiodEnum {
        
        /// <summary>
        /// Hour is 0 and Year is 4, ordered from the shortest span to the longest.
        /// </summary>
        Hour,
        
        Day,
        
        Week,
        
        Month,
        
        Year,
    }
    
    public enum tweekDayEnum {
        
        /// <summary>
        /// reserved takes 0, which puts Monday at 1 and Sunday at 7, so a day's number equals its
        /// place in a week starting on Monday.
        /// </summary>
        reserved,
        
        Monday,
        
        Tuesday,
        
        Wednesday,
        
        Thursday,
        
        Friday,
        
        Saturday,
        
        Sunday,
    }
    
    public enum valEnum {
        
        /// <summary>
        /// intermediate_state is 0, off is 1, on is 2 and bad_state is 3.
        /// </summary>
        intermediate_state,
        
        off,
        
        on,
        
        bad_state,
    }
    
    public enum valModEnum {
        
        /// <summary>
        /// on is 0, so a default valModEnum is on, and off comes last as 4, while valEnum puts off
        /// before on.
        /// </summary>
        on,
        
        blocked,
        
        test,
        
        test_blocked,
        
        off,
    }
}

#pragma warning restore 1591
