namespace XFE.Infrastructure.Events.AutomationService
{
    /// <summary>The transitions requested of the automation service's state machine.</summary>
    public enum AutomationTransition
    {
        Initialize,
        Start,
        // Fired by the automation service from the instrument's requests, the protocol steps and the client's calls.
        AssayStarted,
        CartridgeExpired,
        CartridgeRequested,
        WaitForCartridgeInsertConfirmed,
        CartridgeLoaded,
        MoveCartridge,
        WaitingForPlateInsertConfirmed,
        PlateLoaded,
        MovePlateAway,
        AssayDone,
        WaitForCartridgeUnloadConfirmed,
        CartridgeUnloaded,
        PlateUnloaded,
        SamplingStart,
        WaitForCartridgeInsertConfirmedAfterSupernatant,
        AssayClosed,
        ErrorClose,
        ValidationError,
        Cancelled,
        Retry,
        // The analysis workflow.
        OL_Done,
        OL_Shutdown,
        OL_Error,
        Done_Analysis_Requested,
        Done_Sensor_Requested,
        Analysis_Requested,
        Analysis_Started,
        Analysis_Done,
        Analysis_Error,
        Analysis_Output_Bad,
        Analysis_Output_OK,
        Analysis_Result_Posted,
        Analysis_Results_Not_Posted,
        Spec_Violation,
        Processing_Completed
    }
}
