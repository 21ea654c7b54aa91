/*
 * Entity row for a plate keyed by barcode, the parent of its cell counts, image sets, outgassing
 * rows and scan rows.
 */
namespace Cyclone.Database
{
    using System.Collections.Generic;
    
    public partial class PlateDB
    {
        public PlateDB()
        {
            // The collections start empty so that operations such as AddImageSet and FlagWell can
            // add children through them without a null check.
            this.CellCounts = new HashSet<CellCountDB>();
            this.ImageSets = new HashSet<ImageSetDB>();
            this.Outgassings = new HashSet<OutgassingDB>();
            this.PlateScans = new HashSet<PlateScanDB>();
        }
    
        public string Barcode { get; set; }
        public string Assay { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
    
        public virtual ICollection<CellCountDB> CellCounts { get; set; }
        public virtual ICollection<ImageSetDB> ImageSets { get; set; }
        public virtual ICollection<OutgassingDB> Outgassings { get; set; }
        public virtual ICollection<PlateScanDB> PlateScans { get; set; }
    }
}
