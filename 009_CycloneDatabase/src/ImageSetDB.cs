/*
 * Entity row for a named, typed set of images on a plate, holding its creation time and its
 * images.
 */
namespace Cyclone.Database
{
    using System;
    using System.Collections.Generic;
    
    public partial class ImageSetDB
    {
        public ImageSetDB()
        {
            // An empty set at construction lets new images be added straight away, as AddImage
            // does.
            this.Images = new HashSet<ImageDB>();
        }
    
        public long ID { get; set; }
        public string PlateID { get; set; }
        public string Name { get; set; }
        public Nullable<long> Type { get; set; }
        public Nullable<System.DateTime> Created { get; set; }
        public string Notes { get; set; }
    
        public virtual ICollection<ImageDB> Images { get; set; }
        public virtual PlateDB Plate { get; set; }
    }
}
