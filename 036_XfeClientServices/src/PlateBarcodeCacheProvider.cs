/*
 * Records each barcode once, on its first add, together with the local time of that add. Barcodes
 * reads the file back and takes the text before the first tab on each line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>The plate barcodes the instrument has seen: PlateBarcodes.txt under the data directory, one barcode and the time it was first seen per line.</summary>
    [Export(typeof(IPlateBarcodeCacheProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class PlateBarcodeCacheProvider : IPlateBarcodeCacheProvider
    {
        private readonly object _lock = new object();

        public static string CacheFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "PlateBarcodes.txt"); }
        }

        public void Add(string barcode)
        {
            lock (_lock)
            {
                // Duplicates are found by rereading the whole file with an exact, case-sensitive
                // match. The lock taken again inside Barcodes is the same re-entrant one.
                if (Barcodes().Contains(barcode))
                    return;
                File.AppendAllText(CacheFile, barcode + "\t" + DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + Environment.NewLine);
            }
        }

        public List<string> Barcodes()
        {
            lock (_lock)
                return File.Exists(CacheFile) ? File.ReadAllLines(CacheFile).Select(line => line.Split('\t')[0]).ToList() : new List<string>();
        }
    }
}
