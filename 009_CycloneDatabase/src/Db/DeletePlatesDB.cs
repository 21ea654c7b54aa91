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
        [ImportingConstructor]
        public DeletePlatesDB(CycloneContext ctx)
        {
            _ctx = ctx;
        }

        #region IDeletePlatesDB Members

        /// <summary>
        /// Removes every plate whose latest scan is strictly before the cutoff. Scans with a null
        /// time are not counted, and a plate without a timed scan never matches.
        /// </summary>
        public void DeletePlates(DateTime latestScanCutoff)
        {
            var plates = _ctx.PlateDBs
               .Where(p => latestScanCutoff > p.PlateScans.Max(w => w.Scanned));
            
            _ctx.PlateDBs.RemoveRange(plates);
        }

        #endregion
    }
}
