/*
 * Records image flags against a labelled well on an existing plate, creating a count row if none
 * exists yet, and the caller saves.
 */
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using System.Linq;
using Cyclone.Database;
using XFE.Infrastructure.Exceptions;

namespace Cyclone.Database.Db
{
    [Export(typeof(IFlagWellDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FlagWellDB : IFlagWellDB
    {
        private readonly CycloneContext _ctx;
        [ImportingConstructor]
        public FlagWellDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IFlagWellDB Members

        public void FlagWell(string barcode, string label, ImageFlags flags)
        {
            var plate = _ctx.PlateDBs.FirstOrDefault(p => p.Barcode == barcode);
            if (plate == null)
                throw new CycloneDBException("Barcode " + barcode + " does not exist.");
            var ccount = plate.CellCounts.FirstOrDefault(c => c.Label == label);
            // A new row gets Count -1, which the Count > 0 filter in GetCountsForPlate leaves out,
            // so a well with only a flag does not appear among the counts. A later AddCount for
            // the same barcode and label overwrites the -1 in place.
            if (ccount == null)
                plate.CellCounts
                    .Add(new CellCountDB
                    {
                        PlateID = barcode,
                        Count = -1,
                        Label = label,
                        Flag = (long)flags
                    });
            else
                ccount.Flag = (long)flags;

        }

        #endregion
    }
}
