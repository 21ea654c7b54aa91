namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>
    /// Waits for Duration.
    /// </summary>
    public class WaitCommand : InstrumentCommandBase
    {
    }
}
