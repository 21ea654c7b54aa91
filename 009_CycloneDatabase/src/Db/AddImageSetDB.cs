/*
 * Creates an image set under an existing plate, saves it immediately, and returns a domain
 * ImageSet that carries the ID the database generated.
 */
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using System.ComponentModel.Composition;
using System;
using Cyclone.Database;
using XFE.Infrastructure.Exceptions;
using Vortex.Client.Domain;
using System.Linq;

namespace Cyclone.Database.Db
{
    [Export(typeof(IAddImageSetDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddImageSetDB : CycloneDBQueryObject, IAddImageSetDB
    {
        /// <summary>
        /// Uses the inherited Context property, which MEF imports (or the caller sets).
        /// </summary>
        public ICycloneImageSet AddImageSet(ICycloneImageSet imset)
        {
            // Created is stamped with the local time, and Type stores the enum's numeric value.
            var imsetdb = new ImageSetDB
            {
                Created = DateTime.Now,
                Name = imset.Name,
                PlateID = imset.PlateID,
                Notes = imset.Notes,
                Type = (long)imset.Type,
            };

            var plate = Context.PlateDBs.FirstOrDefault(p => p.Barcode.Equals(imset.PlateID));
            if (plate == null)
            {
                // The plate must already exist, so an unknown barcode throws before anything is
                // added.
                throw new CycloneDBException("Unknown plate barcode", "PlateID");
            }
            plate.ImageSets.Add(imsetdb);

            // Saving here fills imsetdb.ID for the returned object, and it also commits any other
            // changes pending on the shared context.
            Context.SaveChanges();
            return new ImageSet
            {
                Created = imsetdb.Created.Value,
                Name = imsetdb.Name,
                Notes = imsetdb.Notes,
                PlateID = imsetdb.PlateID,
                ID = imsetdb.ID,
                Type = (ImageSetType)imsetdb.Type
            };
        }
    }
}
