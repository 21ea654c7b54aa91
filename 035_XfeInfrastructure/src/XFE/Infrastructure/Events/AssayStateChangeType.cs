/*
 * The assay state changes reported in AssayStateChangeEventArgs.
 */
namespace XFE.Infrastructure.Events
{
    public enum AssayStateChangeType
    {
        CalibrationComplete,
        ExecutionAborted,
        ExecutionCompleted,
        AssayExecutionFailed,
        AssayComplete
    }
}
