/*
 * Removes the images with a given label from the named image set on a plate, and leaves saving to
 * the caller.
 */
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using Cyclone.Database;
using System.Linq;

namespace Cyclone.Database.Db
{
    [Export(typeof(IDeleteImageDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DeleteImageDB : IDeleteImageDB
    {
        private readonly CycloneContext _ctx;
        [ImportingConstructor]
        public DeleteImageDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IDeleteImageDB Members

        public void DeleteImage(string barcode, string name, string label)
        {
            var imageset = _ctx.ImageSetDBs
                                .Where(i => i.PlateID == barcode && i.Name == name);
            // A missing set is not an error, and the method simply returns.
            if (!imageset.Any())
                return;

            // When several sets share the same barcode and name, only images in the first one
            // returned are removed.
            var iid = imageset.FirstOrDefault().ID;
            _ctx.ImageDBs.RemoveRange(_ctx.ImageDBs.Where(j => j.ImageSetID == iid && j.Label == label));
        }

        #endregion
    }
}
