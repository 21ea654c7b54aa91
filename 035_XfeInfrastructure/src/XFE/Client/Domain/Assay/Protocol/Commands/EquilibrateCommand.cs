namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>Lets the cartridge and plate equilibrate for Duration.</summary>
    public class EquilibrateCommand : InstrumentCommandBase
    {
    }
}
