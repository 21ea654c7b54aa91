// Stand-in for the MotoSnapi wrapper of the SNAPI barcode scanner SDK (SnapiDLL, SnapiScanner, DecodeData, ImageData).
// The "scanner" is a text file: it is attached while the file exists and decodes the labels written in it.
// File: $SNAPI_SCANNER_FILE, else snapi-scanner.txt beside the program. One label per line, "cartridge=<text>" or
// "plate=<text>" (a plain "<text>" is read in any mode). The controller picks the label kind with symbology
// parameters: 15 on = the cartridge label, 8 on = the plate label. With no matching label a trigger times out
// after the decode timeout (parameter 136, tenths of a second).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;

namespace MotoSnapi
{
    public static class SnapiDLL
    {
        /// <summary>Loads the SDK; the stand-in has nothing to load.</summary>
        public static bool Load()
        {
            return true;
        }
    }

    public class DecodeData : EventArgs
    {
        public DecodeData(string text) { Text = text; }
        public string Text { get; private set; }
    }

    public class ImageData : EventArgs
    {
        public ImageData(Image image) { Image = image; }
        public Image Image { get; private set; }
    }

    public class SnapiScanner : IDisposable
    {
        private static readonly BlockingCollection<Action> messages = new BlockingCollection<Action>();
        private static readonly object claimLock = new object();
        private static bool claimed;

        private readonly Dictionary<int, int> parameters = new Dictionary<int, int> { { 136, 50 } };
        private bool isClaimed;

        public event EventHandler Decoded;
        public event EventHandler HaveImage;
        public event EventHandler TimedOut;

        public static bool KillMessageThread { get; set; }
        public static bool MessageInterceptorThreadActive { get; set; }

        public static string ScannerFile
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("SNAPI_SCANNER_FILE");
                return string.IsNullOrEmpty(file) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snapi-scanner.txt") : file;
            }
        }

        /// <summary>The scanners on the bus: one while the scanner file exists, none otherwise.</summary>
        public static IEnumerable<SnapiScanner> AttachedScanners
        {
            get { return File.Exists(ScannerFile) ? new[] { new SnapiScanner() } : new SnapiScanner[0]; }
        }

        /// <summary>Delivers the scanner's messages (decodes, images, timeouts) until KillMessageThread is set.</summary>
        public static void MessageInterceptorThread(object state)
        {
            MessageInterceptorThreadActive = true;
            try
            {
                while (!KillMessageThread)
                {
                    if (messages.TryTake(out Action message, 100))
                        message();
                }
            }
            finally
            {
                MessageInterceptorThreadActive = false;
            }
        }

        public bool IsValid
        {
            get { return isClaimed && File.Exists(ScannerFile); }
        }

        public bool Claim()
        {
            lock (claimLock)
            {
                if (claimed || !File.Exists(ScannerFile))
                    return false;
                claimed = isClaimed = true;
                return true;
            }
        }

        public void Release()
        {
            lock (claimLock)
            {
                if (isClaimed)
                    claimed = isClaimed = false;
            }
        }

        public void SetParam(int param, int value)
        {
            parameters[param] = value;
        }

        /// <summary>Pulling the trigger reads the labels in view and reports a decode or, after the timeout, none.</summary>
        public bool Trigger
        {
            set
            {
                if (!value || !IsValid)
                    return;
                string label = LabelInView();
                if (label != null)
                {
                    Post(() => Decoded?.Invoke(this, new DecodeData(label)));
                    return;
                }
                int timeout = parameters[136] * 100;
                // A scanner released before its timeout reports nothing more.
                new Thread(() => { Thread.Sleep(timeout); Post(() => { if (isClaimed) TimedOut?.Invoke(this, EventArgs.Empty); }); }) { IsBackground = true }.Start();
            }
        }

        /// <summary>Takes a picture of the labels in view.</summary>
        public void Snapshot()
        {
            if (!IsValid)
                return;
            var bitmap = new Bitmap(640, 480);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericMonospace, 12))
            {
                g.Clear(Color.White);
                g.DrawString(File.ReadAllText(ScannerFile), font, Brushes.Black, 10, 10);
            }
            Post(() => HaveImage?.Invoke(this, new ImageData(bitmap)));
        }

        public void Dispose()
        {
            Release();
        }

        private string LabelInView()
        {
            string kind = Enabled(15) ? "cartridge" : Enabled(8) ? "plate" : null;
            foreach (string line in File.ReadAllLines(ScannerFile).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                int eq = line.IndexOf('=');
                if (eq < 0)
                    return line;
                if (kind != null && line.Substring(0, eq).Trim().Equals(kind, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return null;
        }

        private bool Enabled(int param)
        {
            return parameters.TryGetValue(param, out int value) && value != 0;
        }

        private static void Post(Action message)
        {
            if (MessageInterceptorThreadActive)
                messages.Add(message);
            else
                message();
        }
    }
}
