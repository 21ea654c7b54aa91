using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System.Linq;
using System;
using Cyclone.Database;

namespace Cyclone.Database.Db
{
    [Export(typeof(IDeletePlatesDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DeletePlatesDB : IDeletePlatesDB
    {
        private readonly CycloneContext _ctx;
        public DeletePlatesDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IDeletePlatesDB Members

        /// <summary>
        /// Removes every plate that has at least one scan strictly before the cutoff, even if it
        /// also has later scans. Scans with a null time never match.
        /// </summary>
        public void DeletePlates(DateTime latestScanCutoff)
        {
            var plates = _ctx.PlateDBs
               .Join(_ctx.PlateScanDBs, p => p.Barcode, w => w.PlateID, (p, w) => new { p, w })
               .Where(w => latestScanCutoff > w.w.Scanned)
               .Select(p => p.p);
            
            _ctx.PlateDBs.RemoveRange(plates);
        }

        #endregion
    }
}
