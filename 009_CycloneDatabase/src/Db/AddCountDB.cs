/*
 * Inserts or updates a labelled cell count on an existing plate through the container's shared
 * CycloneContext. Nothing is saved here, so the caller has to call SaveChanges on that context.
 */
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System.Linq;
using Cyclone.Database;
using XFE.Infrastructure.Exceptions;

namespace Cyclone.Database.Db
{
    [Export(typeof(IAddCountDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddCountDB : CycloneDBQueryObject, IAddCountDB
    {
        private readonly CycloneContext _ctx;
        [ImportingConstructor]
        public AddCountDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IAddCountDB Members

        public void AddCount(string barcode, string label, long count)
        {
           
            // An unknown barcode throws CycloneDBException before any count row is read or
            // written.
            var plate = _ctx.PlateDBs.FirstOrDefault(x => x.Barcode == barcode);

            if (plate == null)
            {
                throw new CycloneDBException("Plate " + barcode + " not found.");
            }

          
            // The match uses barcode and label together, so repeated calls for the same pair
            // update Count instead of adding a row. For example, AddCount("P1","A1",5) followed by
            // AddCount("P1","A1",8) leaves Count at 8.
            var ccount = _ctx.CellCountDBs
                    .FirstOrDefault(c => c.PlateID == barcode && c.Label == label);

            if (ccount == null)
                _ctx.CellCountDBs
                    .Add(new CellCountDB
                    {
                        PlateID = barcode,
                        Label = label,
                        Count = count,
                        Notes = string.Empty,
                        
                    });
            else
                ccount.Count = count;


        }

        #endregion
    }
}
