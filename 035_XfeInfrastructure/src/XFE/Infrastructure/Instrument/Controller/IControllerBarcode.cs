/*
 * The contract for the barcode reader: its connection and simulation state, reading cartridge and
 * plate barcodes, and decoding type, serial, lot, expiry, orientation and sensor data from them.
 * The last barcodes read are kept in CurrentCartridgeBarcode and CurrentPlateBarcode.
 */
using System;
using XFE.Client.Domain;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The barcode reader and the decoding of the cartridge and plate barcodes it reads.</summary>
    public interface IControllerBarcode : IDisposable
    {
        bool Connected { get; }

        bool SimulationMode { get; }

        /// <summary>
        /// This property is set-only, so the monitoring service is handed in from outside and
        /// cannot be read back through this interface.
        /// </summary>
        IControllerMonitoring ControllerMonitoring { set; }

        string CurrentCartridgeBarcode { get; set; }

        string CurrentPlateBarcode { get; set; }

        /// <summary>The time the last read took.</summary>
        double CaptureTime { get; }

        void Init();

        bool CheckConnection();

        string ReadCartridgeBarcode(bool KeepPreviousBarcode = false, bool justChecking = false);

        string ReadPlateBarcode(bool KeepPreviousBarcode = false);

        void ResetBarcodes();

        void SnapBarcodeImage(string FileName);

        /// <summary>
        /// Each decoder takes an optional barcode that defaults to null, so it can be called with
        /// or without a barcode.
        /// </summary>
        string GetCartridgeType(string CartridgeBarcode = null);

        string GetCartridgeSerial(string CartridgeBarcode = null);

        string GetCartridgeLot(string CartridgeBarcode = null);

        /// <summary>
        /// IsCartridge defaults to true and says which kind of barcode is meant.
        /// </summary>
        DateTime GetExpirationDate(string Barcode = null, bool IsCartridge = true);

        bool IsCartridgeExpired(string CartridgeBarcode = null);

        bool IsPlateExpired(string PlateBarcode = null);

        string GetPlateType(string PlateBarcode = null);

        string GetPlateSerial(string PlateBarcode = null);

        string GetPlateLot(string PlateBarcode = null);

        string GetPlateOrientation(string PlateBarcode = null);

        /// <summary>
        /// GetPlateOrientation returns a string, while this returns the PlateOrientation value horz
        /// or vert.
        /// </summary>
        PlateOrientation GetCurrentOrientation(string PlateBarcode = null);

        BarcodeSensorInfo GetO2SensorInfo(string CartridgeBarcode = null);

        BarcodeSensorInfo GetPHSensorInfo(string CartridgeBarcode = null);

        BarcodeSensorInfo GetCO2SensorInfo(string CartridgeBarcode = null);

        double KSVFromSensorInfo();
    }
}
