/*
 * Lists all plates as Plate domain objects carrying assay, barcode, name and notes, read in one
 * query through a context that is opened and disposed within the call.
 */
namespace Cyclone.Database.Db
{
    using Vortex.Client.Domain;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services.Cyclone;

    [Export(typeof(IGetPlatesDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetPlatesDB : IGetPlatesDB, IQueryContexts
    {
        public IEnumerable<ICyclonePlate> GetPlates()
        {
            using (var context = CycloneContext.GetContext())
            {

                var result = from p in context.PlateDBs
                             select new Plate
                               {
                                   Assay = p.Assay,
                                   Barcode = p.Barcode,
                                   Name = p.Name,
                                   Notes = p.Notes
                               };

                // The list is filled before the context is disposed; no ordering is applied, so
                // plates come back in whatever order the database returns them.
                return(result.ToList().AsEnumerable());
            }
        }
    }
}
