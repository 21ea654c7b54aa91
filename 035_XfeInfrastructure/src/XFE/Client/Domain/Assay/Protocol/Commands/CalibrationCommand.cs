namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>Calibrates the sensors for Duration.</summary>
    public class CalibrationCommand : InstrumentCommandBase
    {
    }
}
