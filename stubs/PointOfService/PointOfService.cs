// Stand-in for Windows' point-of-service barcode scanner API (Windows.Devices.PointOfService), its device enumeration
// (Windows.Devices.Enumeration) and the buffer helpers (Windows.Storage.Streams, Windows.Security.Cryptography).
// The scanner is the text file of stubs/Snapi's scanner: $SNAPI_SCANNER_FILE, else snapi-scanner.txt beside the
// program. While the file exists the enumeration finds one scanner, of the model the controllers ask for
// (PL-3307-B100R); claimed and enabled, each software trigger decodes the file's next label (one a line, a leading
// "cartridge=" or "plate=" dropped), the first again after the last. Without the file it finds no scanner, as on
// Windows with none attached. The asynchronous operations are tasks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Windows.Devices.Enumeration
{
    public sealed class DeviceInformation
    {
        private DeviceInformation() { }

        public string Id { get; private set; }

        public string Name { get; private set; }

        /// <summary>The devices the selector names that the device manager knows of: the scanner while its file exists.</summary>
        public static Task<IReadOnlyList<DeviceInformation>> FindAllAsync(string aqsFilter)
        {
            string file = Windows.Devices.PointOfService.BarcodeScanner.ScannerFile;
            return Task.FromResult<IReadOnlyList<DeviceInformation>>(File.Exists(file) ? new[] { new DeviceInformation { Id = file, Name = "PL-3307-B100R" } } : new DeviceInformation[0]);
        }
    }
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }
}

namespace Windows.Security.Cryptography
{
    using Windows.Storage.Streams;

    public enum BinaryStringEncoding
    {
        Utf8
    }

    public static class CryptographicBuffer
    {
        public static string ConvertBinaryToString(BinaryStringEncoding encoding, IBuffer buffer)
        {
            return buffer is Windows.Devices.PointOfService.LabelBuffer label ? Encoding.UTF8.GetString(label.Data) : "";
        }
    }
}

namespace Windows.Devices.PointOfService
{
    using Windows.Storage.Streams;

    /// <summary>A decoded label's bytes.</summary>
    internal sealed class LabelBuffer : IBuffer
    {
        public LabelBuffer(byte[] data) { Data = data; }

        public byte[] Data { get; }

        public uint Length => (uint)Data.Length;
    }

    public sealed class BarcodeScannerReport
    {
        internal BarcodeScannerReport(byte[] label) { ScanDataLabel = new LabelBuffer(label); }

        public IBuffer ScanDataLabel { get; }
    }

    public sealed class BarcodeScannerDataReceivedEventArgs
    {
        internal BarcodeScannerDataReceivedEventArgs(BarcodeScannerReport report) { Report = report; }

        public BarcodeScannerReport Report { get; }
    }

    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public sealed class BarcodeScanner
    {
        private readonly string file;

        private BarcodeScanner(string file) { this.file = file; }

        internal static string ScannerFile
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("SNAPI_SCANNER_FILE");
                return string.IsNullOrEmpty(file) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snapi-scanner.txt") : file;
            }
        }

        public static string GetDeviceSelector()
        {
            return "System.Devices.InterfaceClassGuid:=\"{C243FFBD-3AFC-45E9-B3D3-2BA18BC7EBC5}\"";
        }

        /// <summary>The scanner with this device id, or null when it is not there.</summary>
        public static Task<BarcodeScanner> FromIdAsync(string deviceId)
        {
            return Task.FromResult(File.Exists(deviceId) ? new BarcodeScanner(deviceId) : null);
        }

        public Task<ClaimedBarcodeScanner> ClaimScannerAsync()
        {
            return Task.FromResult(new ClaimedBarcodeScanner(file));
        }
    }

    /// <summary>A scanner claimed for this program: enabled, it reports each decoded label.</summary>
    public sealed class ClaimedBarcodeScanner : IDisposable
    {
        private readonly string file;
        private int triggers;

        internal ClaimedBarcodeScanner(string file) { this.file = file; }

        public event TypedEventHandler<ClaimedBarcodeScanner, BarcodeScannerDataReceivedEventArgs> DataReceived;

        public bool IsDecodeDataEnabled { get; set; }

        public bool IsEnabled { get; private set; }

        public Task EnableAsync()
        {
            IsEnabled = true;
            return Task.CompletedTask;
        }

        /// <summary>Decodes the next label of the scanner's file, when the scanner is enabled and the file holds one.</summary>
        public Task StartSoftwareTriggerAsync()
        {
            string[] labels = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new string[0];
            if (IsEnabled && labels.Length > 0)
            {
                string label = labels[triggers++ % labels.Length];
                OnDecoded(Encoding.UTF8.GetBytes(label.Substring(label.IndexOf('=') + 1).Trim()));
            }
            return Task.CompletedTask;
        }

        public Task StopSoftwareTriggerAsync()
        {
            return Task.CompletedTask;
        }

        internal void OnDecoded(byte[] label)
        {
            DataReceived?.Invoke(this, new BarcodeScannerDataReceivedEventArgs(new BarcodeScannerReport(label)));
        }

        public void Dispose()
        {
            IsEnabled = false;
        }
    }
}
