/*
 * Returns the image sets that can be paired with a plate row, projected into ImageSet objects
 * without their images, as a list built inside a per-call context.
 */
namespace Cyclone.Database.Db
{
    using Vortex.Client.Domain;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services.Cyclone;

    [Export(typeof(IGetImageSetsDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetImageSetsDB : IGetImageSetsDB, IQueryContexts
    {
        public IEnumerable<ICycloneImageSet> GetImageSets()
        {
            using (var context = CycloneContext.GetContext())
            {

                // The join with PlateDBs acts as a filter: a set whose PlateID matches no plate
                // barcode is left out, and a barcode held by two plate rows lists the set twice.
                var result = from s in context.ImageSetDBs
                             join p in context.PlateDBs on s.PlateID equals p.Barcode
                             select new ImageSet
                             {
                                 ID = s.ID
                             ,
                                 Notes = s.Notes
                             ,
                                 Type = (ImageSetType)s.Type
                             ,
                                 Name = s.Name
                             ,
                                 Created = (DateTime)s.Created
                             ,
                                 PlateID = s.PlateID
                             };

                // ToList runs the query while the context is still open; returning the query
                // itself would defer execution past the disposal at the end of the using block.
                return (result.ToList().AsEnumerable());
            }
        }
    }
}
