namespace XFE.Infrastructure.Events.AutomationService
{
    /// <summary>The states of the automation service's state machine.</summary>
    public enum XFeState
    {
        Empty,
        Down,
        // A run, in the order the state classes go through it.
        Ready,
        Running,
        WaitingForReadyToLoadCartridgeAndCalibrantPlate,
        WaitingForLoadCartridgeAndCalibrantPlate,
        LoadCartridgeAndCalibrantPlate,
        Calibration,
        CalibrationComplete,
        WaitingForReadyToLoadCellPlate,
        WaitingForLoadCellPlate,
        RunningAssay,
        RunningAssayComplete,
        WaitingForReadyToStripCartridge,
        WaitingForStripCartridge,
        StripCartridge,
        AssayComplete,
        RunCancelled,
        // The analysis workflow that AutomationStateMachine.Request validates.
        AssayDone,
        OLNotRunning,
        AssayRequested,
        AssayAwaitingSensor,
        AssayAnalyzingData,
        AssayWaitingForAnalysis,
        AssayAnalysisRunning,
        AssayEvaluatingFits,
        AssayCalculatingValues,
        AssayPostingResults,
        AssayResultsPosted,
        SpecViolation,
        WorkflowComplete
    }
}
