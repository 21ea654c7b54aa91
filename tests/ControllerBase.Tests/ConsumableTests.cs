/*
 * Checks the cartridge and plate lookups of a TestController for a 96-well instrument. A fake
 * implementing both consumable services backs the lookups with cartridge types W and C and plate
 * types V and P. Tests cover compatibility, port needs for injections, offsets, volumes and the
 * default plate type. The last test removes the services to show the fallback values. xUnit makes
 * a new instance per test, so removing the services affects only that test.
 */
using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ControllerBase.Tests
{
    /// <summary>The cartridge and plate lookups the controller makes when a consumable is loaded.</summary>
    public class ConsumableTests
    {
        /// <summary>Cartridge types W (96 probes, 4 ports) and C (24 probes, 2 ports); plate types V (96 wells) and P (24).</summary>
        private class Consumables : IXfeCartridgeService, IXfePlateService
        {
            /// <summary>
            /// Each type gets distinct values, so every assert shows which type a lookup used; for
            /// example, offset 12 comes from W and -5 from C.
            /// </summary>
            public List<string> AvailableTypes => new List<string> { "W", "C" };
            public bool IsCartridgeTypeAvailable(string t) => t == "W" || t == "C";
            public int NumProbesFromCartridgeType(string t) => t == "W" ? 96 : 24;
            public int NumPortsFromCartridgeType(string t) => t == "W" ? 4 : 2;
            public double DefaultKsvFromCartridgeType(string t) => t == "W" ? 0.021 : 0.025;
            public int OffsetFromCartridgeType(string t) => t == "W" ? 12 : -5;
            public bool IsPlateTypeAvailable(string t) => t == "V" || t == "P";
            /// <summary>
            /// V has 96 wells and P has 24, the counts the compatibility test measures against the
            /// controller.
            /// </summary>
            public int NumberOfWellFromPlateType(string t) => t == "V" ? 96 : 24;
            /// <summary>
            /// P's 7.0 is also the volume expected for an empty plate type, through the default
            /// type P.
            /// </summary>
            public double VolumeFromPlateType(string t) => t == "V" ? 2.28 : 7.0;
            public double KVolumeFromPlateType(string t) => 1.0;
            public int OffsetFromPlateType(string t) => t == "V" ? 30 : 8;
            public int MixSpeedFromPlateType(string t) => 0;
            public int MixStrokeLengthFromPlateType(string t) => 0;
            public O2CalculationMethod O2CalcMethodFromPlateType(string t) => O2CalculationMethod.AKOS;
            public bool HasLeapParameters(string t) => false;
            public IO2PlateCorrectionData AKOSPlateInfoFromPlateType(string t) => null;
            public IO2TaberPlateCorrectionData TaberPlateInfoFromPlateType(string t) => null;
        }

        private class Controller96 : TestController
        {
            /// <summary>
            /// With 8 and 12 as the first two arguments, the asserts show 96 probes or wells fit
            /// and 24 don't.
            /// </summary>
            public Controller96() : base(8, 12, 0, 0) { }
            /// <summary>
            /// An empty plate type resolves to this type, so it yields P's offset 8 and volume 7.0.
            /// </summary>
            public override string GetDefaultPlateType() => "P";
        }

        private readonly Controller96 controller = new Controller96();

        public ConsumableTests()
        {
            var consumables = new Consumables();
            // One object serves as both services.
            controller.CartridgeService = consumables;
            controller.PlateService = consumables;
        }

        [Fact]
        public void CartridgeAndPlateMustHaveAProbeOrWellForEachEOWell()
        {
            Assert.True(controller.IsCartridgeCompatible("W"));
            Assert.False(controller.IsCartridgeCompatible("C"));
            Assert.True(controller.IsPlateCompatible("V"));
            Assert.False(controller.IsPlateCompatible("P"));
        }

        [Fact]
        public void InjectionsFromPortsBOrCNeedAFourPortCartridge()
        {
            // Ports A and D only, against port B alone.
            var portsAD = new List<InstructionBase> { new InjectionInstruction { AssociatedPorts = new List<PortLocations> { PortLocations.A, PortLocations.D } } };
            var portB = new List<InstructionBase> { new InjectionInstruction { AssociatedPorts = new List<PortLocations> { PortLocations.B } } };

            // C has 2 ports and accepts the A and D injection but not the B one; W, with 4,
            // accepts B.
            Assert.True(controller.IsCartridgeCompatibleWithAssay("C", portsAD));
            Assert.False(controller.IsCartridgeCompatibleWithAssay("C", portB));
            Assert.True(controller.IsCartridgeCompatibleWithAssay("W", portB));
        }

        [Fact]
        public void HeightOffsetsAndVolumesComeFromTheConsumableTypeAndAnEmptyPlateTypeMeansTheDefault()
        {
            Assert.Equal(12, controller.HeightOffsetFromCartridge("W"));
            Assert.Equal(0.021, controller.DefaultKsvFromCartridgeType("W"));
            Assert.Equal(30, controller.HeightOffsetFromPlate("V"));
            // The empty type is looked up as the default P, giving 8.
            Assert.Equal(8, controller.HeightOffsetFromPlate(""));
            Assert.Equal(7.0, controller.VolumeFromType(""));
        }

        [Fact]
        public void WithoutServicesEveryCartridgeAndPlateFitsAndDefaultsApply()
        {
            // Without services the controller falls back to its own values, shown by the asserts
            // below.
            controller.CartridgeService = null;
            controller.PlateService = null;

            Assert.True(controller.IsCartridgeCompatible("C"));
            Assert.True(controller.IsPlateCompatible("P"));
            Assert.Equal(0, controller.HeightOffsetFromCartridge("W"));
            // 0.022 differs from both fake values, so it can only come from the controller's
            // fallback.
            Assert.Equal(0.022, controller.DefaultKsvFromCartridgeType("W"));
            // Volume 7 for V, not V's 2.28, shows the fallback ignores the type.
            Assert.Equal(7, controller.VolumeFromType("V"));
            // Without a plate service no type is valid, though every plate is compatible.
            Assert.False(controller.ValidPlateType("V"));
        }
    }
}
