/*
 * Removes the plate with a given barcode from the shared context, throwing CycloneDBException when
 * none exists, and leaves saving to the caller.
 */
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System.Linq;
using Cyclone.Database;
using XFE.Infrastructure.Exceptions;

namespace Cyclone.Database.Db
{
    [Export(typeof(IDeletePlateDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DeletePlateDB : IDeletePlateDB
    {
        private readonly CycloneContext _ctx;
        [ImportingConstructor]
        public DeletePlateDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IDeletePlateDB Members

        public void DeletePlate(string barcode)
        {
            // The existence check and the fetch are separate queries, and only the first matching
            // plate is removed.
            var plate = _ctx.PlateDBs.Where(p => barcode.Equals(p.Barcode)).Distinct();
            if (!plate.Any())
                throw new CycloneDBException("Barcode " + barcode + " does not exist.");
            _ctx.PlateDBs.Remove(plate.First());
        }

        #endregion
    }
}
