/*
 * Entity row linking a plate to a nullable start time, a nullable end time and a duration in
 * minutes.
 */
namespace Cyclone.Database
{
    using System;
    
    public partial class OutgassingDB
    {
        public long ID { get; set; }
        public string PlateID { get; set; }
        public Nullable<System.DateTime> Started { get; set; }
        public Nullable<System.DateTime> Ended { get; set; }
        public Nullable<long> DurationMinutes { get; set; }
    
        public virtual PlateDB Plate { get; set; }
    }
}
