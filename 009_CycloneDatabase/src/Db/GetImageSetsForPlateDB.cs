/*
 * Returns the image sets of one plate, found by joining sets to plates and keeping the rows whose
 * plate barcode equals the given one, as a list of ImageSet objects without images.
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

    [Export(typeof(IGetImageSetsForPlateDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetImageSetsForPlateDB : IGetImageSetsForPlateDB, IQueryContexts
    {

        public IEnumerable<ICycloneImageSet> GetImageSetsForPlate(String barcode)
        {
            using (var context = CycloneContext.GetContext())
            {

                // A set is returned only when a plate row with that barcode exists, so an unknown
                // barcode gives an empty sequence, not null.
                var result = from s in context.ImageSetDBs
                             join p in context.PlateDBs on s.PlateID equals p.Barcode
                             where p.Barcode.Equals(barcode)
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
                             };

                // The list is filled before the context is disposed, since a deferred query could
                // not run once the using block has closed it.
                return (result.ToList().AsEnumerable());
            }
        }
    }
}
