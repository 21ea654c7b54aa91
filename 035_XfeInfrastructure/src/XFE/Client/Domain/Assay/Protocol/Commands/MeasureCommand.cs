namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>
    /// Measures for Duration.
    /// </summary>
    public class MeasureCommand : InstrumentCommandBase
    {
    }
}
