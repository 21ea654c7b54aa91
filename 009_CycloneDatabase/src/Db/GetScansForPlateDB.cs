/*
 * Returns the scan records of one plate as PlateScan objects, matching the given barcode against
 * each scan's PlateID.
 */
namespace Cyclone.Database.Db
{
    using Vortex.Client.Domain;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services.Cyclone;


    [Export(typeof(IGetScansForPlateDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetScansForPlateDB : IGetScansForPlateDB, IQueryContexts
    {
        public IEnumerable<ICyclonePlateScan> GetScansForPlate(string barcode)
        {
            using (var context = CycloneContext.GetContext())
            {

                // A barcode with no scans yields an empty list rather than null, and scans are not
                // ordered by their Scanned time.
                var plate = from ps in context.PlateScanDBs
                            where barcode.Equals(ps.PlateID)
                            select new PlateScan
                            {
                                PlateID = ps.PlateID,
                                Scanned = ps.Scanned,
                                ID = ps.ID,
                                Notes = ps.Notes
                            };

                // ToList runs the query while the per-call context is still open.
                return (plate.ToList().AsEnumerable());
            }
        }
    }
}
