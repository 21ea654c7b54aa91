/*
 * Entity row for one scan time of a plate, and DeletePlates compares the latest Scanned value for
 * each plate.
 */
namespace Cyclone.Database
{
    using System;
    
    public partial class PlateScanDB
    {
        public long ID { get; set; }
        public string PlateID { get; set; }
        public Nullable<System.DateTime> Scanned { get; set; }
        public string Notes { get; set; }
    
        public virtual PlateDB Plate { get; set; }
    }
}
