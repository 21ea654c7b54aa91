/*
 * Entity row pairing a plate barcode (PlateID) and a well label with a nullable count, notes and a
 * nullable flag value.
 */
namespace Cyclone.Database
{
    using System;
    
    public partial class CellCountDB
    {
        public long ID { get; set; }
        public string PlateID { get; set; }
        public string Label { get; set; }
        public Nullable<long> Count { get; set; }
        public string Notes { get; set; }
        public Nullable<long> Flag { get; set; }
    
        public virtual PlateDB Plate { get; set; }
    }
}
