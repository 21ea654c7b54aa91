/*
 * Fetches the images of a given image set by its ID and projects them into Image objects, running
 * the query in a context opened and disposed within the call.
 */
namespace Cyclone.Database.Db
{
    using Vortex.Client.Domain;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services.Cyclone;

    [Export(typeof(IGetImagesForImageSetDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetImagesForImageSetDB : IGetImagesForImageSetDB, IQueryContexts
    {
        public IEnumerable<ICycloneImage> GetImagesForImageSet(ICycloneImageSet imset)
        {
            using (var context = CycloneContext.GetContext())
            {

                // Only imset.ID is read, so imset must not be null. The join drops images whose
                // set row is missing, and a set without images gives an empty list.
                var result = from i in context.ImageDBs
                             join s in context.ImageSetDBs on i.ImageSetID equals s.ID
                             where i.ImageSetID == imset.ID
                             select new Image
                             {
                                 ID = i.ID,
                                 Notes = i.Notes,
                                 Path = i.Path,
                                 Label = i.Label
                             };


                // Materialized here so the query runs before the context is disposed.
                return (result.ToList().AsEnumerable());
            }
        }
    }
}
