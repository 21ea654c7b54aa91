/*
 * Entity row for one image file path, with its label and notes, linked to its image set through
 * ImageSetID.
 */
namespace Cyclone.Database
{
    public partial class ImageDB
    {
        public long ID { get; set; }
        public string Label { get; set; }
        public string Path { get; set; }
        public long ImageSetID { get; set; }
        public string Notes { get; set; }
    
        public virtual ImageSetDB ImageSet { get; set; }
    }
}
