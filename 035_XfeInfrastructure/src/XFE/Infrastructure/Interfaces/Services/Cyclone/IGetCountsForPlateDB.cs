using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads a plate's cell counts by well label.</summary>
    public interface IGetCountsForPlateDB
    {
        IDictionary<string, long> GetCountsForPlate(string barcode);
    }
}
