using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The cartridges the instrument has seen, in CartridgeBarcodes.xml under the data directory: each cartridge (serial
    /// and lot) with its barcode, its usage count and the plate it was first used with. A cartridge is used at most
    /// MaximumUses times; it pairs with the plate it was first used with, in the orientation of that use.
    /// </summary>
    [Export(typeof(ICartridgeBarcodeCacheProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class CartridgeBarcodeCacheProvider : ICartridgeBarcodeCacheProvider
    {
        /// <summary>The controller refuses a cartridge used this many times.</summary>
        public const int MaximumUses = 10;

        private readonly object _lock = new object();

        public static string CacheFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "CartridgeBarcodes.xml"); }
        }

        public void AddBarcode(string barcode, bool manual)
        {
            Update(root =>
            {
                XElement cartridge = Cartridge(root, BarcodeDecoder.GetCartridgeSerial(barcode), BarcodeDecoder.GetCartridgeLot(barcode), true);
                cartridge.SetAttributeValue("Barcode", barcode);
                cartridge.SetAttributeValue("Manual", manual);
            });
        }

        public List<string> GetLotNumbers()
        {
            lock (_lock)
                return Load().Elements("Cartridge").Select(c => (string)c.Attribute("Lot")).Distinct().ToList();
        }

        /// <summary>
        /// The content of the last barcode seen of a cartridge of that lot: its type letter and the pH, buffer and O2
        /// groups with their coefficients and targets as the code writes them; null when no barcode of the lot was seen.
        /// </summary>
        public CartridgeBarcodeInfo GetBarcode(string lotNumber)
        {
            string barcode;
            bool manual;
            lock (_lock)
            {
                XElement cartridge = Load().Elements("Cartridge").LastOrDefault(c => (string)c.Attribute("Lot") == lotNumber && c.Attribute("Barcode") != null);
                if (cartridge == null)
                    return null;
                barcode = (string)cartridge.Attribute("Barcode");
                manual = (bool?)cartridge.Attribute("Manual") ?? false;
            }
            var info = new CartridgeBarcodeInfo { IsUserEntered = manual, LotNumber = lotNumber, Type = barcode.Substring(0, 1) };
            // After the type letter, serial and lot: per group a sensor letter ('&' for none), four coefficients of six
            // characters ('*' for none) and a target of three digits ('%' for none).
            AnalyteType[] groups = { AnalyteType.PpH, AnalyteType.BufferFactor, AnalyteType.PpO2 };
            int index = 11;
            foreach (AnalyteType group in groups)
            {
                if (index >= barcode.Length || barcode[index++] == '&')
                    continue;
                var values = new string[4];
                for (int slot = 0; slot < 4; slot++)
                {
                    if (barcode[index] == '*')
                    {
                        index++;
                        continue;
                    }
                    values[slot] = barcode.Substring(index, 6);
                    index += 6;
                }
                string target = barcode[index] == '%' ? null : barcode.Substring(index, 3);
                index += target == null ? 1 : 3;
                info.Analytes.Add(new AnalyteInfo { Type = group, Variable0 = values[0], Variable1 = values[1], Variable2 = values[2], Variable3 = values[3], Target = target });
            }
            return info;
        }

        public int GetCartridgeUsgaeCount(string cartridgeSerial, string cartridgeLot)
        {
            lock (_lock)
            {
                XElement cartridge = Cartridge(Load(), cartridgeSerial, cartridgeLot, false);
                return cartridge == null ? 0 : (int)cartridge.Attribute("Uses");
            }
        }

        /// <summary>Counts one more use; the first use records the plate the cartridge is paired with.</summary>
        public void IncrementUsageCount(string cartridgeSerial, string cartridgeLot, string plateSerial, PlateBarcodeInfo plate)
        {
            Update(root =>
            {
                XElement cartridge = Cartridge(root, cartridgeSerial, cartridgeLot, true);
                cartridge.SetAttributeValue("Uses", (int)cartridge.Attribute("Uses") + 1);
                if (cartridge.Element("Plate") == null)
                {
                    cartridge.Add(new XElement("Plate", new XAttribute("Serial", plateSerial ?? ""), new XAttribute("Lot", plate.LotNumber ?? ""),
                        new XAttribute("Orientation", plate.Orientation), new XAttribute("Type", plate.Type ?? ""),
                        new XAttribute("UserEntered", plate.IsUserEntered)));
                }
            });
        }

        /// <summary>
        /// In this order: a cartridge never seen; a plate other than the one it was first used with, or that plate
        /// turned round; an expired plate lot; an expired cartridge lot; the cartridge's last use; else no error.
        /// </summary>
        public CartridgePlatePairingResult CanPairCartridgeAndPlate(string cartridgeLot, string cartridgeSerial, string plateLot, string plateSerial,
            bool userEntered, PlateOrientation orientation)
        {
            XElement cartridge;
            lock (_lock)
                cartridge = Cartridge(Load(), cartridgeSerial, cartridgeLot, false);
            if (cartridge == null)
                return CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing;
            XElement pairedPlate = cartridge.Element("Plate");
            if (pairedPlate != null)
            {
                if ((string)pairedPlate.Attribute("Serial") != plateSerial || (string)pairedPlate.Attribute("Lot") != plateLot)
                    return CartridgePlatePairingResult.UniqueIdMismatch;
                if ((string)pairedPlate.Attribute("Orientation") != orientation.ToString())
                    return CartridgePlatePairingResult.MismatchWrongOrientation;
            }
            if (LotExpired(plateLot))
                return CartridgePlatePairingResult.PlateExpired;
            if (LotExpired(cartridgeLot))
                return CartridgePlatePairingResult.ExpirationWarning;
            if ((int)cartridge.Attribute("Uses") == MaximumUses - 1)
                return CartridgePlatePairingResult.FinalUseOfCartridge;
            return CartridgePlatePairingResult.NoPairingErrors;
        }

        /// <summary>The decoder reads a lot at its place in a barcode (after the type letter and the serial).</summary>
        private static bool LotExpired(string lot)
        {
            return BarcodeDecoder.IsExpired(new string(' ', 6) + lot);
        }

        private static XElement Cartridge(XElement root, string serial, string lot, bool add)
        {
            XElement cartridge = root.Elements("Cartridge").FirstOrDefault(c => (string)c.Attribute("Serial") == serial && (string)c.Attribute("Lot") == lot);
            if (cartridge == null && add)
            {
                cartridge = new XElement("Cartridge", new XAttribute("Serial", serial ?? ""), new XAttribute("Lot", lot ?? ""), new XAttribute("Uses", 0),
                    new XAttribute("FirstSeen", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)));
                root.Add(cartridge);
            }
            return cartridge;
        }

        private XElement Load()
        {
            return File.Exists(CacheFile) ? XDocument.Load(CacheFile).Root : new XElement("Cartridges");
        }

        private void Update(Action<XElement> change)
        {
            lock (_lock)
            {
                XElement root = Load();
                change(root);
                root.Save(CacheFile);
            }
        }
    }
}
