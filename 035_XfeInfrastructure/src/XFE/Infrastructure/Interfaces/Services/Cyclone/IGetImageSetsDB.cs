/*
 * Takes no filter argument and hands every set back as an IEnumerable.
 */
using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads every image set.</summary>
    public interface IGetImageSetsDB
    {
        IEnumerable<ICycloneImageSet> GetImageSets();
    }
}
