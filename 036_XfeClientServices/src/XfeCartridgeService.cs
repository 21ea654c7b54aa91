/*
 * Every answer is a fresh ConsumableTypes lookup under the one kind name; nothing is cached here.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>The sensor cartridge types of Consumables.xml; an unknown type has 0 probes, ports, Ksv and offset.</summary>
    [Export(typeof(IXfeCartridgeService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeCartridgeService : IXfeCartridgeService
    {
        private const string Kind = "Cartridge";

        public List<string> AvailableTypes
        {
            get { return ConsumableTypes.Types(Kind); }
        }

        public bool IsCartridgeTypeAvailable(string cartridgeType)
        {
            // A type counts as available when the lookup finds an entry for it.
            return ConsumableTypes.Find(Kind, cartridgeType) != null;
        }

        public int NumProbesFromCartridgeType(string cartridgeType)
        {
            // The int cast truncates toward zero, so a value of 7.9 gives 7; the same holds for
            // ports and the offset.
            return (int)ConsumableTypes.Number(Kind, cartridgeType, "Probes");
        }

        public int NumPortsFromCartridgeType(string cartridgeType)
        {
            return (int)ConsumableTypes.Number(Kind, cartridgeType, "Ports");
        }

        public double DefaultKsvFromCartridgeType(string cartridgeType)
        {
            // Ksv keeps its fractional part, unlike the counts and the offset.
            return ConsumableTypes.Number(Kind, cartridgeType, "Ksv");
        }

        public int OffsetFromCartridgeType(string cartridgeType)
        {
            return (int)ConsumableTypes.Number(Kind, cartridgeType, "Offset");
        }
    }
}
