/*
 * Looks up one image set by plate barcode and name and copies the matching row into an ImageSet
 * domain object. Each of the row's related image rows is then copied into that object's Images
 * list. Everything is read inside one short-lived context, so the caller gets copies built before
 * the context is disposed.
 */
namespace Cyclone.Database.Db
{
    using Vortex.Client.Domain;
    using System.ComponentModel.Composition;
    using System.Linq;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services.Cyclone;
    using System.Linq.Expressions;

    [Export(typeof(IGetImageSetDB))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GetImageSetDB : IGetImageSetDB, IQueryContexts
    {
        public ICycloneImageSet GetImageSet(string barcode, string name)
        {
            // The context lives only for this call, so the Images navigation below must be read
            // before the using block ends.
            using (var context = CycloneContext.GetContext())
            {
                //fetch from DB
                var set = from i in context.ImageSetDBs
                          where i.PlateID == barcode && i.Name == name
                          select i;

                //check
                if (!set.Any())
                {
                    // No match gives null rather than an empty set. With several matches the first
                    // row the database returns is used, and its Type and Created are read through
                    // Value.
                    return null;
                }

                //get the first one
                var imset1 = set.FirstOrDefault();

                //convert to domain
                ICycloneImageSet imset = new ImageSet
                {
                    ID = imset1.ID,
                    Notes = imset1.Notes,
                    Type = (ImageSetType)imset1.Type.Value,
                    Name = imset1.Name,
                    Created = imset1.Created.Value,
                    PlateID = imset1.PlateID
                };

                //fill in images
                foreach (var img in imset1.Images)
                {
                    // Each image keeps its own ImageSetID, so the copied images still point back
                    // at the set row they came from.
                    imset.Images.Add(new Image
                    {

                        ID = img.ID,
                        ImageSetID = img.ImageSetID,
                        Path = img.Path,
                        Label = img.Label,
                        Notes = img.Notes
                    });
                }

                //return
                return (imset);
            }
        }
    }
}
