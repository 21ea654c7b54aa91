/*
 * A plain settable data record for one image file (its identifiers, path, label and notes),
 * exposed through ICycloneImage.
 */
using XFE.Infrastructure.Interfaces;

namespace Vortex.Client.Domain
{
    /// <summary>One image file of an image set.</summary>
    public class Image : ICycloneImage
    {
        public long ID { get; set; }
        public long ImageSetID { get; set; }
        public string Path { get; set; }
        public string Label { get; set; }
        public string Notes { get; set; }
    }
}
