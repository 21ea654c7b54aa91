/*
 * Looks up a plate by barcode in the context and copies the given name and notes onto it, throwing
 * CycloneDBException when no plate has that barcode.
 */
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services.Cyclone;

namespace Cyclone.Database.Db
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IUpdatePlateDB))]
    public class UpdatePlateDB : IUpdatePlateDB
    {
        private readonly CycloneContext _ctx;
        
        [ImportingConstructor]
        public UpdatePlateDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }



        public void UpdatePlate(ICyclonePlate plate)
        {
            // Barcode is the lookup key, so it cannot itself be changed through this method.
            var pt = _ctx.PlateDBs.FirstOrDefault(p => p.Barcode == plate.Barcode);

            if (pt == null)
                throw new CycloneDBException("Plate with barcode " + plate.Barcode + " not found.");

            pt.Name = plate.Name;
            pt.Notes = plate.Notes;

        }
    }
}
