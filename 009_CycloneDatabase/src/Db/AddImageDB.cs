/*
 * Appends an image record to an existing image set through the shared context and leaves saving to
 * the caller.
 */
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using XFE.Infrastructure.Interfaces;
using System.ComponentModel.Composition;
using Cyclone.Database;
using XFE.Infrastructure.Exceptions;
using System.Linq;

namespace Cyclone.Database.Db
{
    [Export(typeof(IAddImageDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddImageDB : CycloneDBQueryObject, IAddImageDB
    {
        private readonly CycloneContext _ctx;
        [ImportingConstructor]
        public AddImageDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IAddImageDB Members

        public void AddImage(ICycloneImageSet imgset, ICycloneImage img)
        {
            // The set is matched only by imgset.ID, and a missing set throws CycloneDBException.
            var imset = _ctx.ImageSetDBs.FirstOrDefault(s => s.ID == imgset.ID);
            if (imset == null)
                throw new CycloneDBException("Image Set not found");
            // Adding through the set's Images collection lets EF take ImageSetID from the parent
            // set when the changes are saved.
            imset.Images.Add(new ImageDB
            {
                Path = img.Path,
                Label = img.Label,
                Notes = img.Notes
            });
        }

        #endregion
    }
}
