/*
 * Outcomes of a calibration step: success, an LED search that was aborted or found too little
 * signal, controller exceptions during the LED or zero steps, and failures of the board, of
 * communication, or of the offset search.
 */
namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>How a calibration step ended.</summary>
    public enum CalibrationCompletionCode
    {
        Success,
        AutoLEDAborted,
        AutoLEDErrorLowSignal,
        ControllerFailure_AutoLEDException,
        ControllerFailure_AutoLEDFineException,
        ControllerFailure_AutoZeroException,
        ControllerFailure_AutoZeroFailure,
        Failed_Aborted,
        Failed_Board_Command_error,
        Failed_Board_Communication_error,
        Failed_Board_Reset_error,
        Failed_Communication_issue,
        Failed_OffsetNotFound,
        Failed_OffsetSearchFailed
    }
}
