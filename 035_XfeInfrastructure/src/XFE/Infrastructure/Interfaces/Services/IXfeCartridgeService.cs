using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The sensor cartridge types: their probes, ports, default KSV and height offset.</summary>
    public interface IXfeCartridgeService
    {
        List<string> AvailableTypes { get; }

        bool IsCartridgeTypeAvailable(string cartridgeType);

        int NumProbesFromCartridgeType(string cartridgeType);

        int NumPortsFromCartridgeType(string cartridgeType);

        double DefaultKsvFromCartridgeType(string cartridgeType);

        int OffsetFromCartridgeType(string cartridgeType);
    }
}
