namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>
    /// Agitates the plate for Duration.
    /// </summary>
    public class MixCommand : InstrumentCommandBase
    {
    }
}
