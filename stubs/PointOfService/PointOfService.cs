// Stand-in for Windows' point-of-service barcode scanner API (Windows.Devices.PointOfService), its device enumeration
// (Windows.Devices.Enumeration) and the buffer helpers (Windows.Storage.Streams, Windows.Security.Cryptography).
// Outside Windows 10 there is no point-of-service device manager: the enumeration finds no scanner and a scanner
// asked for by id is not there (null), as on Windows with no scanner attached. The asynchronous operations are tasks.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Windows.Devices.Enumeration
{
    public sealed class DeviceInformation
    {
        private DeviceInformation() { }

        public string Id { get; private set; }

        public string Name { get; private set; }

        /// <summary>The devices the selector names that the device manager knows of: none without Windows 10.</summary>
        public static Task<IReadOnlyList<DeviceInformation>> FindAllAsync(string aqsFilter)
        {
            return Task.FromResult<IReadOnlyList<DeviceInformation>>(new DeviceInformation[0]);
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
        private BarcodeScanner() { }

        public static string GetDeviceSelector()
        {
            return "System.Devices.InterfaceClassGuid:=\"{C243FFBD-3AFC-45E9-B3D3-2BA18BC7EBC5}\"";
        }

        /// <summary>The scanner with this device id, or null when it is not there.</summary>
        public static Task<BarcodeScanner> FromIdAsync(string deviceId)
        {
            return Task.FromResult<BarcodeScanner>(null);
        }

        public Task<ClaimedBarcodeScanner> ClaimScannerAsync()
        {
            return Task.FromResult(new ClaimedBarcodeScanner());
        }
    }

    /// <summary>A scanner claimed for this program: enabled, it reports each decoded label.</summary>
    public sealed class ClaimedBarcodeScanner : IDisposable
    {
        internal ClaimedBarcodeScanner() { }

        public event TypedEventHandler<ClaimedBarcodeScanner, BarcodeScannerDataReceivedEventArgs> DataReceived;

        public bool IsDecodeDataEnabled { get; set; }

        public bool IsEnabled { get; private set; }

        public Task EnableAsync()
        {
            IsEnabled = true;
            return Task.CompletedTask;
        }

        public Task StartSoftwareTriggerAsync()
        {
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
