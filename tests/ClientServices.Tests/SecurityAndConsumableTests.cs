/*
 * Tests per-user action permissions and the consumable type lookups. The security test deletes the
 * permissions file, so at first every action is allowed. It then writes deny rules to the same
 * path. The service instance already created sees the rules at its next CanDo, with no reload. The
 * consumable test reads the cartridge and plate data file that ships with the services.
 */
using System;
using System.IO;
using System.Xml.Linq;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class SecurityAndConsumableTests
    {
        [Fact]
        public void AnActionIsAllowedUnlessDeniedToEveryoneOrToTheUser()
        {
            string permissions = Services.Fresh("Security.xml");
            var security = Services.Get<ISecurityService>();
            Assert.True(security.CanDo("Run Utility Program"));

            // A Deny with no User attribute applies to everyone. A Deny with a User applies only
            // when that name equals Environment.UserName.
            new XElement("Security",
                new XElement("Deny", new XAttribute("Action", "Run Utility Program")),
                new XElement("Deny", new XAttribute("Action", "ShutdownSystem"), new XAttribute("User", Environment.UserName)),
                new XElement("Deny", new XAttribute("Action", "TrayOut"), new XAttribute("User", "someone else"))).Save(permissions);
            Assert.False(security.CanDo("Run Utility Program"));
            Assert.False(security.CanDo("ShutdownSystem"));
            Assert.True(security.CanDo("TrayOut"));
            // The file is deleted so that later tests again start with every action allowed.
            File.Delete(permissions);
        }

        [Fact]
        public void ConsumableTypesComeFromTheShippedDataFile()
        {
            var container = Services.Compose();
            var cartridges = container.GetExportedValue<IXfeCartridgeService>();
            var plates = container.GetExportedValue<IXfePlateService>();

            Assert.Contains("W", cartridges.AvailableTypes);
            Assert.Equal(96, cartridges.NumProbesFromCartridgeType("W"));
            Assert.Equal(4, cartridges.NumPortsFromCartridgeType("W"));
            Assert.True(plates.IsPlateTypeAvailable("V"));
            Assert.Equal(96, plates.NumberOfWellFromPlateType("V"));
            Assert.Equal(2.28, plates.VolumeFromPlateType("V"));
            Assert.Equal(O2CalculationMethod.AKOS, plates.O2CalcMethodFromPlateType("V"));
            Assert.Equal(746, plates.AKOSPlateInfoFromPlateType("V").TauAC);

            // An unknown type gives false, 0 or null rather than throwing.
            Assert.False(cartridges.IsCartridgeTypeAvailable("Z"));
            Assert.Equal(0, plates.NumberOfWellFromPlateType("Z"));
            Assert.Null(plates.TaberPlateInfoFromPlateType("Z"));
        }
    }
}
