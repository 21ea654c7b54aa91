/*
 * A single query contract that takes a plate's barcode and returns the barcode scans recorded for
 * that plate.
 */
using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads a plate's barcode scans.</summary>
    public interface IGetScansForPlateDB
    {
        IEnumerable<ICyclonePlateScan> GetScansForPlate(string barcode);
    }
}
