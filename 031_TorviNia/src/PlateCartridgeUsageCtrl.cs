/*
 * Builds a plain-text usage report and shows it in textUsage. Fill reads the current cartridge and
 * plate barcodes from the main form's controller, derives serial and lot through the barcode
 * object, asks the cartridge barcode service for that serial and lot's use count, then lists every
 * lot the service holds. The constructor only builds controls, so Fill must be called to show or
 * refresh data.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>
    /// "Plate / Cartridge Usage": the cartridge and plate now read, how often the instrument has used that cartridge, and
    /// the cartridge lots it has seen.
    /// </summary>
    public partial class PlateCartridgeUsageCtrl : UserControl
    {
        public PlateCartridgeUsageCtrl()
        {
            InitializeComponent();
        }

        public void Fill()
        {
            var barcode = Program.mf.GetController().ControllerBarcode;
            var cache = Program.mf.CartridgeBarcodeService;
            var lines = new List<string>();
            // A null barcode becomes empty so one Length test covers both; with neither barcode
            // read the text starts "Cartridge: none read", "Plate: none read".
            string cartridge = barcode.CurrentCartridgeBarcode ?? "";
            if (cartridge.Length > 0)
            {
                string serial = barcode.GetCartridgeSerial(cartridge);
                string lot = barcode.GetCartridgeLot(cartridge);
                lines.Add("Cartridge: " + cartridge);
                lines.Add("  serial " + serial + ", lot " + lot + ", used " + cache.GetCartridgeUsgaeCount(serial, lot) + " time(s)");
            }
            else
            {
                lines.Add("Cartridge: none read");
            }
            string plate = barcode.CurrentPlateBarcode ?? "";
            lines.Add("Plate: " + (plate.Length > 0 ? plate + " (serial " + barcode.GetPlateSerial(plate) + ", lot " + barcode.GetPlateLot(plate) + ")" : "none read"));
            lines.Add("");
            lines.Add("Cartridge lots seen:");
            foreach (string lot in cache.GetLotNumbers())
                lines.Add("  " + lot);
            Program.SetText(textUsage, string.Join("\r\n", lines));
        }
    }
}
