/*
 * Shows the barcode reader's state and the cartridge and plate barcodes with the fields the
 * controller decodes from them. A Read button runs the controller's read on a background thread
 * and disables the inputs until it ends. When the thread ends it always refreshes the boxes and
 * re-enables the tab, even if the read threw. SaveInfo sends back only the barcodes the user
 * changed, and Cleanup waits for a read still running.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using XFE.Infrastructure.Instrument.Controller;

namespace TorviNia
{
    /// <summary>
    /// "Barcode": the reader's state and the cartridge and plate barcodes with what they tell (type, serial, lot,
    /// expiry); Read reads one with the reader (on a thread of its own), SaveInfo gives the controller the barcodes typed.
    /// </summary>
    public partial class BarcodeTabCtrl : UserControl
    {
        /// <summary>
        /// The one read in progress; Read starts no second thread while this one is alive, and
        /// Cleanup joins it.
        /// </summary>
        private Thread _readThread;

        public BarcodeTabCtrl()
        {
            InitializeComponent();
        }

        public void Init()
        {
        }

        public void Fill()
        {
            IControllerBarcode barcode = Program.mf.GetController().ControllerBarcode;
            Program.SetText(textReader, (barcode.Connected ? "Connected" : "Not connected") + (barcode.SimulationMode ? " (simulated)" : ""));
            ShowBarcodes();
        }

        private void ShowBarcodes()
        {
            IControllerBarcode barcode = Program.mf.GetController().ControllerBarcode;
            string cartridge = barcode.CurrentCartridgeBarcode ?? "";
            string plate = barcode.CurrentPlateBarcode ?? "";
            Program.SetText(textCartridge, cartridge);
            Program.SetText(textPlate, plate);
            // An empty barcode leaves the info box blank instead of asking the controller to
            // decode it. A cartridge past its expiry date gets " (expired)" after the date.
            Program.SetText(textCartridgeInfo, cartridge.Length == 0 ? "" :
                "Type: " + barcode.GetCartridgeType(cartridge) + "\r\nSerial: " + barcode.GetCartridgeSerial(cartridge) + "   Lot: " + barcode.GetCartridgeLot(cartridge) +
                "\r\nExpires: " + barcode.GetExpirationDate(cartridge).ToShortDateString() + (barcode.IsCartridgeExpired(cartridge) ? " (expired)" : ""));
            Program.SetText(textPlateInfo, plate.Length == 0 ? "" :
                "Type: " + barcode.GetPlateType(plate) + "\r\nSerial: " + barcode.GetPlateSerial(plate) + "   Lot: " + barcode.GetPlateLot(plate));
        }

        public void SaveInfo()
        {
            IControllerBarcode barcode = Program.mf.GetController().ControllerBarcode;
            // A null barcode counts as "", so an untouched empty box writes nothing to the
            // controller; only text that differs from the current barcode is assigned.
            if (textCartridge.Text != (barcode.CurrentCartridgeBarcode ?? ""))
                barcode.CurrentCartridgeBarcode = textCartridge.Text;
            if (textPlate.Text != (barcode.CurrentPlateBarcode ?? ""))
                barcode.CurrentPlateBarcode = textPlate.Text;
        }

        public void EnableTab(bool Enable)
        {
            foreach (Control c in new Control[] { textCartridge, buttonReadCartridge, textPlate, buttonReadPlate })
                Program.SetEnabled(c, Enable);
        }

        /// <summary>Waits for a read that is still running.</summary>
        public void Cleanup()
        {
            // The join gives up after 10 seconds; the thread is a background thread, so one still
            // running then does not keep the process alive.
            if (_readThread != null && _readThread.IsAlive)
                _readThread.Join(10000);
        }

        private void Read(Action read)
        {
            // A click while a read is running is ignored.
            if (_readThread != null && _readThread.IsAlive)
                return;
            EnableTab(false);
            // The lambda catches every exception and logs only its message, so ShowBarcodes and
            // EnableTab(true) always run when the read ends.
            _readThread = new Thread(() =>
            {
                try
                {
                    read();
                }
                catch (Exception ex)
                {
                    XFE.Infrastructure.Diagnostics.TraceHelper.WriteError("BarcodeTabCtrl.Read; " + ex.Message);
                }
                ShowBarcodes();
                EnableTab(true);
            }) { Name = "BarcodeTabRead", IsBackground = true };
            _readThread.Start();
        }

        private void buttonReadCartridge_Click(object sender, EventArgs e)
        {
            Read(() => Program.mf.GetController().ControllerBarcode.ReadCartridgeBarcode());
        }

        private void buttonReadPlate_Click(object sender, EventArgs e)
        {
            Read(() => Program.mf.GetController().ControllerBarcode.ReadPlateBarcode());
        }
    }
}
