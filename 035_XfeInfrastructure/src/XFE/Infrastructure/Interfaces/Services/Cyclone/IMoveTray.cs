using XFE.Infrastructure.Events.Cyclone;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>
    /// Moves the reader's plate carrier out and in; every move is published as TrayStatusChange.
    /// </summary>
    public interface IMoveTray
    {
        TrayStatus Status { get; }

        void TrayOut();

        void TrayIn();

        void TrayInPlateType(string platetype);
    }
}
