/*
 * Reads a plate's positive cell counts into a dictionary from label to count, using its own
 * short-lived context rather than the shared one.
 */
using System.Collections.Generic;
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System.Linq;
using Cyclone.Database;

namespace Cyclone.Database.Db
{
    [Export(typeof(IGetCountsForPlateDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetCountsForPlateDB : IGetCountsForPlateDB
    {

        #region IGetCountsForPlateDB Members

        public IDictionary<string, long> GetCountsForPlate(string barcode)
        {
            // GetContext throws CycloneMissingDBException when no database path has been set yet.
            using (CycloneContext cyclonectx = CycloneContext.GetContext())
            {
                // Rows whose Count is null, zero or negative, such as the -1 that FlagWell leaves,
                // are dropped, and a duplicate label makes ToDictionary throw.
                return cyclonectx.CellCountDBs
                    .Join(cyclonectx.PlateDBs, c => c.PlateID, p => p.Barcode, (c, p) => new { c, p })
                    .Where(p => p.p.Barcode.Equals(barcode) && p.c.Count > 0)
                    .OrderBy(c => c.c.Label)
                    .Select(c => c.c )
                    .ToDictionary(t => t.Label, t => t.Count.GetValueOrDefault());
            }                        
        }

        #endregion
    }
}
