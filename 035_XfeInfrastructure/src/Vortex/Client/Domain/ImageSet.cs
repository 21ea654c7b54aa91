/*
 * Holds one image set's ID, plate, name, notes, type and creation time. Images starts empty and is
 * get-only, so images are added to it rather than replacing it.
 */
using System;
using System.Collections.Generic;
using XFE.Infrastructure.Interfaces;

namespace Vortex.Client.Domain
{
    /// <summary>A named set of images of one plate.</summary>
    public class ImageSet : ICycloneImageSet
    {
        public long ID { get; set; }
        public string PlateID { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public ImageSetType Type { get; set; }
        public DateTime Created { get; set; }
        public ICollection<ICycloneImage> Images { get; } = new List<ICycloneImage>();
    }
}
