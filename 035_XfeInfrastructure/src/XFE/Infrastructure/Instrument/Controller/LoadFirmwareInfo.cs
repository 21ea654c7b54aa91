using XFE.Client.Domain;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>A firmware load: the board and the S-record file.</summary>
    public class LoadFirmwareInfo
    {
        public LoadFirmwareInfo(BoardAddress board, string fileName)
        {
            Board = board;
            FileName = fileName;
        }

        public BoardAddress Board { get; set; }

        public string FileName { get; set; }
    }
}
