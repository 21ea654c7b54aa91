/*
 * Holds one scan record: its ID, the plate ID, notes, and a scan time that may be null.
 */
using System;
using XFE.Infrastructure.Interfaces;

namespace Vortex.Client.Domain
{
    /// <summary>One scan of a plate's barcode.</summary>
    public class PlateScan : ICyclonePlateScan
    {
        public long ID { get; set; }
        public string PlateID { get; set; }
        public DateTime? Scanned { get; set; }
        public string Notes { get; set; }
    }
}
