using System;
using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A named set of images taken of one plate.</summary>
    public interface ICycloneImageSet
    {
        long ID { get; set; }
        string PlateID { get; set; }
        string Name { get; set; }
        string Notes { get; set; }
        ImageSetType Type { get; set; }
        DateTime Created { get; set; }
        ICollection<ICycloneImage> Images { get; }
    }
}
