/*
 * Sets the assay name on a plate found by barcode through the shared context, and the caller
 * saves.
 */
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System.Linq;
using Cyclone.Database;

namespace Cyclone.Database.Db
{
    [Export(typeof(IAssignAssayToPlateDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AssignAssayToPlateDB : IAssignAssayToPlateDB
    {
        private readonly CycloneContext _context;
        [ImportingConstructor]
        public AssignAssayToPlateDB(CycloneContext ctx)
        {
            _context = ctx;
        }

        #region IAssignAssayToPlateDB Members

        public void AssignAssayToPlate(string barcode, string assayname)
        {
            // SingleOrDefault throws if more than one plate has the barcode. An unknown barcode is
            // ignored without error, unlike the add operations, which throw.
            var plate = _context.PlateDBs.SingleOrDefault(p => barcode.Equals(p.Barcode));
            if (plate != null)
            {
                plate.Assay = assayname;
            }

        }

        #endregion
    }
}
