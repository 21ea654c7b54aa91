using XFE.Client.Domain;

namespace XFE.Infrastructure.Events
{
    /// <summary>A step of a firmware load on a board; Info is the count, position or error code the step reports.</summary>
    public class LoadFirmwareChange
    {
        public LoadFirmwareChange(LoadFirmwareChangeType type, BoardAddress board, int info)
        {
            Type = type;
            Board = board;
            Info = info;
        }

        public LoadFirmwareChangeType Type { get; set; }

        public BoardAddress Board { get; set; }

        public int Info { get; set; }
    }
}
