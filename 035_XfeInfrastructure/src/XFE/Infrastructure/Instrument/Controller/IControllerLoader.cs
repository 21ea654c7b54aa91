using XFE.Client.Domain;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>Loads firmware onto a board through its bootloader.</summary>
    public interface IControllerLoader
    {
        bool LoadingFirmware { get; }

        bool PrepareLoadFirmwareOnBoard(BoardAddress Board, string FileName);

        bool LoadFirmware(BoardAddress Address, string FileName, bool ForcePowerCycle = false);
    }
}
