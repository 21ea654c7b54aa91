/*
 * Renames and re-annotates an existing image set in the context. It first checks that the set
 * exists, that it still belongs to the same plate, and that no other set on that plate already
 * uses the new name. Any failed check throws CycloneDBException before anything is changed.
 */
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services.Cyclone;

namespace Cyclone.Database.Db
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IUpdateImageSetDB))]
    public class UpdateImageSetDB : IUpdateImageSetDB
    {
        private readonly CycloneContext _ctx;
        
        [ImportingConstructor]
        public UpdateImageSetDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        public void UpdateImageSet(ICycloneImageSet imset)
        {
            var existingImgSets = _ctx.ImageSetDBs.FirstOrDefault(s => s.ID == imset.ID);
            if(existingImgSets == null) 
                throw new CycloneDBException($"Image Set with ID {imset.ID} not found.");

            // The plate cannot be changed here: set 5 stored on plate A but passed with plate B is
            // rejected.
            if(existingImgSets.PlateID != imset.PlateID)
                throw new CycloneDBException($"Image Set with ID {imset.ID} does not belong to the Plate with barcode {imset.PlateID}");

            // Excluding the set's own ID lets a save that keeps the same name pass.
            var existingName = _ctx.ImageSetDBs.FirstOrDefault(s => s.PlateID == imset.PlateID && s.Name == imset.Name && s.ID != imset.ID);

            if(existingName != null)
                throw new CycloneDBException("Plate with barcode " + imset.PlateID + " already has an Image Set named " + imset.Name);

            existingImgSets.Name = imset.Name;
            existingImgSets.Notes = imset.Notes;
            _ctx.SaveChanges();
        }
    }
}
