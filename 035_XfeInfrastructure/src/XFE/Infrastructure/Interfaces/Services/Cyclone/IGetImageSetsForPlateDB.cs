/*
 * A single query contract that takes a plate's barcode and returns the image sets stored for that
 * plate.
 */
using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads a plate's image sets.</summary>
    public interface IGetImageSetsForPlateDB
    {
        IEnumerable<ICycloneImageSet> GetImageSetsForPlate(string barcode);
    }
}
