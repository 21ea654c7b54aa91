using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads a plate's well flags by well label.</summary>
    public interface IGetFlagsDB
    {
        IDictionary<string, ImageFlags> GetFlags(string barcode);
    }
}
