/*
 * Records a scan of a plate on a context supplied by the MEF container. The plate is found by
 * barcode or created, its name and notes are taken from the incoming object, and a new scan entry
 * stamped with the local current time is attached to it. Scan only changes tracked entities, so
 * nothing reaches the database until that context's changes are saved.
 */
namespace Cyclone.Database.Db
{
    using System.ComponentModel.Composition;
    using System.Linq;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services.Cyclone;

    [Export(typeof(IScanPlateDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ScanPlateDB : IScanPlateDB, IQueryContexts
    {
        CycloneContext _ctx = null;

        /// <summary>
        /// The context is kept in a field, so every Scan call on this instance works on the same
        /// context.
        /// </summary>
        [ImportingConstructor]
        public ScanPlateDB(CycloneContext ctx)
        {
            this._ctx = ctx;
        }

        public void Scan(ICyclonePlate obj)
        {
            var plate = _ctx.PlateDBs.FirstOrDefault(p => obj.Barcode.Equals(p.Barcode));              //retrieve existing plate if there is one

            // A new plate starts with exactly one scan, and the whole graph is added through
            // PlateDBs, so the scan is linked only through the plate's PlateScans collection.
            if(plate==null)      //create a new plate DataBase entity
            {
                var pl = new PlateDB()
                         {
                             Barcode = obj.Barcode,
                             Name = obj.Name,
                             Notes = obj.Notes };

                pl.PlateScans.Add(new PlateScanDB {
                                                    Scanned = System.DateTime.Now});                            //set the scan time
                _ctx.PlateDBs.Add(pl);
            }
            else
            {
                // For a known barcode the stored name and notes are overwritten, even with null,
                // and earlier scans are kept.
                plate.Name = obj.Name;
                plate.Notes = obj.Notes;
                plate.PlateScans.Add(new PlateScanDB {
                                                      Scanned = System.DateTime.Now});                            //set the scan time
            }
        }
    }
}
