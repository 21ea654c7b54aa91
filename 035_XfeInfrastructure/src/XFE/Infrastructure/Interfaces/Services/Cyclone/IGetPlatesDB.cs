/*
 * Takes no filter argument and hands every plate back as an IEnumerable.
 */
using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads every plate.</summary>
    public interface IGetPlatesDB
    {
        IEnumerable<ICyclonePlate> GetPlates();
    }
}
