/*
 * Marks for deletion every image set on a plate that has the given name, and the caller saves the
 * shared context.
 */
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System.Linq;
using Cyclone.Database;

namespace Cyclone.Database.Db
{
    [Export(typeof(IDeleteImageSetDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DeleteImageSetDB : IDeleteImageSetDB
    {
        private readonly CycloneContext _ctx;
        [ImportingConstructor]
        public DeleteImageSetDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IDeleteImageSetDB Members

        public void DeleteImageSet(string barcode, string name)
        {
            // Matching is exact on both barcode and name, and no match removes nothing and raises
            // no error.
            _ctx.ImageSetDBs.RemoveRange(_ctx.ImageSetDBs
                .Where(t => t.PlateID == barcode && t.Name == name));
        }

        #endregion
    }
}
