using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The versions of the instrument's firmware and of the software, and the instrument's serial number.</summary>
    public class XFeVersionInfo : IXFeVersionInfo
    {
        public string MainBoard { get; set; }

        public string MainBoardBootBlock { get; set; }

        public string MotorBoard { get; set; }

        public string MotorBoardBootBlock { get; set; }

        public List<string> EOBoards { get; set; } = new List<string>();

        public string InstrumentSerial { get; set; }

        public string SoftwareVersion { get; set; }
    }
}
