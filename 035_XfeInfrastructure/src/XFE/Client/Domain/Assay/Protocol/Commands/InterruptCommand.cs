namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>Stops the protocol until the user goes on (e.g. to change the plate); the door may close by itself.</summary>
    public class InterruptCommand : InstrumentCommandBase
    {
        public bool DisableAutomaticDoorClosing { get; set; }
    }
}
