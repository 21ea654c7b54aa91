namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>
    /// A calculation the instrument runs on the data; Data carries its parameters as text.
    /// </summary>
    public class CalculationCommand : InstrumentCommandBase
    {
        public string Data { get; set; }
    }
}
