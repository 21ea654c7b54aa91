/*
 * Returns a plate's positive flag values keyed by well label, read through a context of its own.
 */
using System.Collections.Generic;
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Interfaces;
using Cyclone.Database;

namespace Cyclone.Database.Db
{
    [Export(typeof(IGetFlagsDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetFlagsDB : IGetFlagsDB
    {
        #region IGetFlagsDB Members

        public IDictionary<string, ImageFlags> GetFlags(string barcode)
        {
            using (CycloneContext cyclonectx = CycloneContext.GetContext())
            {
                var res = new Dictionary<string, ImageFlags>();
                foreach (var cl in cyclonectx.CellCountDBs.Where(c => c.PlateID == barcode && c.Flag.HasValue && c.Flag.Value > 0))
                {
                    // Only values equal to a single defined ImageFlags member are kept, so a
                    // combination is skipped unless it matches a defined value. A duplicate label
                    // throws on Add.
                    if (System.Enum.IsDefined(typeof(ImageFlags),(int)cl.Flag.Value))
                        res.Add(cl.Label, (ImageFlags)cl.Flag.Value);
                }
                return res;
            }
        }

        #endregion
    }
}
