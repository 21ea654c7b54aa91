using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads the images of an image set.</summary>
    public interface IGetImagesForImageSetDB
    {
        IEnumerable<ICycloneImage> GetImagesForImageSet(ICycloneImageSet imset);
    }
}
