using System.Collections.Generic;
namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The versions of the instrument's firmware and software.</summary>
    public interface IXFeVersionInfo
    {
        string SoftwareVersion { get; }
        string InstrumentSerial { get; }
        string MainBoard { get; }
        string MotorBoard { get; }
        List<string> EOBoards { get; }
    }
}
