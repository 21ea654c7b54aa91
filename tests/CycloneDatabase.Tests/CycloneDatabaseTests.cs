/*
 * Exercises the plate, scan, image set, image, count and flag operations of the Cyclone database,
 * each one resolved from a MEF container over the database assembly. The constructor points the
 * context configuration at a fresh file in a GUID-named folder before building the container, so
 * every test starts empty and Dispose deletes the folder. Operations change the context Ctx
 * returns, and most tests call SaveChanges on it before reading back; the Scan and AddSet helpers
 * wrap common setup. Rejected input shows as CycloneDBException, which can name the failing field.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Cyclone.Database;
using Vortex.Client.Domain;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using Xunit;

namespace CycloneDatabase.Tests
{
    /// <summary>
    /// Each test sets a new database file under a temporary folder and takes the operations from a MEF container over
    /// Cyclone.Database, as a host does; the container's shared CycloneContext is the one the caller saves.
    /// </summary>
    public class CycloneDatabaseTests : IDisposable
    {
        /// <summary>
        /// GUID-named so tests never share a database file; Dispose deletes the whole folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cyclone-tests-" + Guid.NewGuid().ToString("N"));
        private readonly CompositionContainer mef;

        public CycloneDatabaseTests()
        {
            // Setting this path alone creates the file and its schema, as the first test checks
            // before any operation is taken.
            CycloneContextConfiguration.GetContextConfiguration().PathToDatabaseFile = Path.Combine(dir, "data", "cyclone.db");
            // The catalog holds every export in the database assembly, so each operation interface
            // resolves to its implementation there.
            mef = new CompositionContainer(new AssemblyCatalog(typeof(CycloneContext).Assembly));
        }

        public void Dispose()
        {
            mef.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Ctx returns the same context every call, so changes made through any operation are
        /// written by Ctx.SaveChanges.
        /// </summary>
        private T Op<T>() => mef.GetExportedValue<T>();
        private CycloneContext Ctx => Op<CycloneContext>();

        /// <summary>
        /// Scans each barcode with a name built from it and saves once at the end, e.g. Scan("P1")
        /// stores plate P1 named "plate P1" with empty notes.
        /// </summary>
        private void Scan(params string[] barcodes)
        {
            foreach (var b in barcodes)
                Op<IScanPlateDB>().Scan(new Plate { Barcode = b, Name = "plate " + b, Notes = "" });
            Ctx.SaveChanges();
        }

        /// <summary>
        /// Every set gets notes "n", which the read-back test compares; the returned set carries
        /// its new ID.
        /// </summary>
        private ICycloneImageSet AddSet(string barcode, string name) =>
            Op<IAddImageSetDB>().AddImageSet(new ImageSet { PlateID = barcode, Name = name, Notes = "n" });

        [Fact]
        public void SettingThePathMakesTheFileWithItsSchema()
        {
            Assert.True(File.Exists(Path.Combine(dir, "data", "cyclone.db")));
            Assert.Empty(Op<IGetPlatesDB>().GetPlates());
            Assert.Empty(Op<IGetImageSetsDB>().GetImageSets());
        }

        [Fact]
        public void ScanAddsANewPlateThenUpdatesItAndAddsAScanEachTime()
        {
            Op<IScanPlateDB>().Scan(new Plate { Barcode = "P1", Name = "first", Notes = "a" });
            Ctx.SaveChanges();
            // Scanning a known barcode again updates name and notes and adds a second scan rather
            // than a second plate.
            Op<IScanPlateDB>().Scan(new Plate { Barcode = "P1", Name = "second", Notes = "b" });
            Ctx.SaveChanges();

            var plate = (Plate)Op<IGetPlatesDB>().GetPlates().Single();
            Assert.Equal(new[] { "P1", "second", "b" }, new[] { plate.Barcode, plate.Name, plate.Notes });
            var scans = Op<IGetScansForPlateDB>().GetScansForPlate("P1").Cast<PlateScan>().ToList();
            Assert.Equal(2, scans.Count);
            // Each scan is stamped with the time it was made, so both fall within the last minute.
            Assert.All(scans, s => Assert.InRange(s.Scanned.Value, DateTime.Now.AddMinutes(-1), DateTime.Now));
            Assert.Empty(Op<IGetScansForPlateDB>().GetScansForPlate("P2"));
        }

        [Fact]
        public void GetPlatesListsEveryPlate()
        {
            Scan("P1", "P2");
            Assert.Equal(new[] { "P1", "P2" }, Op<IGetPlatesDB>().GetPlates().Select(p => p.Barcode).OrderBy(b => b));
        }

        [Fact]
        public void UpdatePlateChangesNameAndNotesAndRefusesAnUnknownPlate()
        {
            Scan("P1");
            Op<IUpdatePlateDB>().UpdatePlate(new Plate { Barcode = "P1", Name = "renamed", Notes = "noted" });
            Ctx.SaveChanges();
            var plate = Op<IGetPlatesDB>().GetPlates().Single();
            Assert.Equal(new[] { "renamed", "noted" }, new[] { plate.Name, plate.Notes });
            // Updating a barcode that was never scanned throws rather than creating the plate.
            Assert.Throws<CycloneDBException>(() => Op<IUpdatePlateDB>().UpdatePlate(new Plate { Barcode = "P9" }));
        }

        [Fact]
        public void AssignAssayToPlateStoresTheAssay()
        {
            Scan("P1", "P2");
            Op<IAssignAssayToPlateDB>().AssignAssayToPlate("P2", "Mito Stress");
            Ctx.SaveChanges();
            var plates = Op<IGetPlatesDB>().GetPlates().Cast<Plate>().ToDictionary(p => p.Barcode, p => p.Assay);
            // A plate never assigned an assay keeps a null Assay.
            Assert.Null(plates["P1"]);
            Assert.Equal("Mito Stress", plates["P2"]);
        }

        [Fact]
        public void AddImageSetGivesEachSetANewIdOnItsPlate()
        {
            Scan("P1");
            var first = AddSet("P1", "day 1");
            var second = AddSet("P1", "day 2");
            Assert.True(first.ID > 0);
            Assert.NotEqual(first.ID, second.ID);
            Assert.Equal("P1", second.PlateID);
            var ex = Assert.Throws<CycloneDBException>(() => AddSet("P9", "x"));
            // When the plate doesn't exist, the error names PlateID as the field.
            Assert.Equal("PlateID", ex.Field);
        }

        [Fact]
        public void UpdateImageSetRenamesOnlyToANameFreeOnItsPlate()
        {
            Scan("P1", "P2");
            var set = AddSet("P1", "day 1");
            AddSet("P1", "day 2");
            AddSet("P2", "day 3");

            // Renaming to a name used only on another plate is allowed: day 3 exists only on P2.
            set.Name = "day 3";
            Op<IUpdateImageSetDB>().UpdateImageSet(set);
            Assert.NotNull(Op<IGetImageSetDB>().GetImageSet("P1", "day 3"));
            Assert.Null(Op<IGetImageSetDB>().GetImageSet("P1", "day 1"));

            set.Name = "day 2";
            // Refused: a name already on the same plate, then a move to P2 although no set there
            // is named day 2, then an ID that isn't stored.
            Assert.Throws<CycloneDBException>(() => Op<IUpdateImageSetDB>().UpdateImageSet(set));
            set.PlateID = "P2";
            Assert.Throws<CycloneDBException>(() => Op<IUpdateImageSetDB>().UpdateImageSet(set));
            set.ID = 999;
            Assert.Throws<CycloneDBException>(() => Op<IUpdateImageSetDB>().UpdateImageSet(set));
        }

        [Fact]
        public void ImageSetsAreReadOneAllAndByPlate()
        {
            Scan("P1", "P2");
            var set = AddSet("P1", "day 1");
            AddSet("P1", "day 2");
            AddSet("P2", "day 1");

            var one = Op<IGetImageSetDB>().GetImageSet("P1", "day 1");
            // GetImageSet finds a set by plate and name and returns the stored fields; a name not
            // on the plate gives null rather than throwing.
            Assert.Equal(new object[] { set.ID, "P1", "n", set.Created }, new object[] { one.ID, one.PlateID, one.Notes, one.Created });
            Assert.Null(Op<IGetImageSetDB>().GetImageSet("P1", "day 9"));
            Assert.Equal(3, Op<IGetImageSetsDB>().GetImageSets().Count());
            Assert.Equal(new[] { "day 1", "day 2" }, Op<IGetImageSetsForPlateDB>().GetImageSetsForPlate("P1").Select(s => s.Name).OrderBy(n => n));
        }

        [Fact]
        public void ImagesAreAddedListedAndDeletedByLabel()
        {
            Scan("P1");
            var set = AddSet("P1", "day 1");
            Op<IAddImageDB>().AddImage(set, new Image { Label = "A1", Path = "/img/a1.tif" });
            Op<IAddImageDB>().AddImage(set, new Image { Label = "B2", Path = "/img/b2.tif" });
            Ctx.SaveChanges();

            Assert.Equal(new[] { "/img/a1.tif", "/img/b2.tif" }, Op<IGetImagesForImageSetDB>().GetImagesForImageSet(set).Select(i => i.Path).OrderBy(p => p));
            // The set read back carries its images, so Images counts both added.
            Assert.Equal(2, Op<IGetImageSetDB>().GetImageSet("P1", "day 1").Images.Count);

            Op<IDeleteImageDB>().DeleteImage("P1", "day 1", "A1");
            Ctx.SaveChanges();
            Assert.Equal("B2", Op<IGetImagesForImageSetDB>().GetImagesForImageSet(set).Single().Label);
            // Adding an image to a set ID that isn't stored throws.
            Assert.Throws<CycloneDBException>(() => Op<IAddImageDB>().AddImage(new ImageSet { ID = 999 }, new Image()));
        }

        [Fact]
        public void DeleteImageSetRemovesTheSetAndItsImages()
        {
            Scan("P1");
            var set = AddSet("P1", "day 1");
            Op<IAddImageDB>().AddImage(set, new Image { Label = "A1", Path = "/img/a1.tif" });
            Ctx.SaveChanges();

            Op<IDeleteImageSetDB>().DeleteImageSet("P1", "day 1");
            Ctx.SaveChanges();
            Assert.Empty(Op<IGetImageSetsForPlateDB>().GetImageSetsForPlate("P1"));
            // The deleted set's images are gone too, not only the set.
            Assert.Empty(Op<IGetImagesForImageSetDB>().GetImagesForImageSet(set));
        }

        [Fact]
        public void CountsAreAddedUpdatedAndReadWithoutFlagOnlyWells()
        {
            Scan("P1");
            Op<IAddCountDB>().AddCount("P1", "A1", 120);
            Op<IAddCountDB>().AddCount("P1", "B1", 80);
            Op<IFlagWellDB>().FlagWell("P1", "C1", ImageFlags.Flagged);
            Ctx.SaveChanges();
            // A second AddCount on A1 replaces 120 with 150 rather than adding a row, and C1,
            // which has only a flag, is left out of the counts.
            Op<IAddCountDB>().AddCount("P1", "A1", 150);
            Ctx.SaveChanges();

            var counts = Op<IGetCountsForPlateDB>().GetCountsForPlate("P1");
            Assert.Equal(new[] { "A1:150", "B1:80" }, counts.Select(c => c.Key + ":" + c.Value));
            Assert.Throws<CycloneDBException>(() => Op<IAddCountDB>().AddCount("P9", "A1", 1));
        }

        [Fact]
        public void FlagsAreSetOnWellsAndReadBack()
        {
            Scan("P1");
            Op<IAddCountDB>().AddCount("P1", "A1", 120);
            Ctx.SaveChanges();
            Op<IFlagWellDB>().FlagWell("P1", "A1", ImageFlags.Flagged);
            Op<IFlagWellDB>().FlagWell("P1", "B1", ImageFlags.Flagged);
            // C1 gets flag value 8, and GetFlags lists only A1 and B1, so that value isn't
            // reported; flagging A1 leaves its count of 120 untouched.
            Op<IFlagWellDB>().FlagWell("P1", "C1", (ImageFlags)8);
            Ctx.SaveChanges();

            var flags = Op<IGetFlagsDB>().GetFlags("P1");
            Assert.Equal(new[] { "A1", "B1" }, flags.Keys.OrderBy(k => k));
            Assert.All(flags.Values, f => Assert.Equal(ImageFlags.Flagged, f));
            Assert.Equal(120, Op<IGetCountsForPlateDB>().GetCountsForPlate("P1")["A1"]);
            Assert.Throws<CycloneDBException>(() => Op<IFlagWellDB>().FlagWell("P9", "A1", ImageFlags.Flagged));
        }

        [Fact]
        public void DeletePlateRemovesThePlateWithEverythingOnIt()
        {
            Scan("P1", "P2");
            AddSet("P1", "day 1");
            Op<IAddCountDB>().AddCount("P1", "A1", 5);
            Ctx.SaveChanges();

            // Deleting a plate takes its scans, image sets and counts with it; deleting it a
            // second time throws.
            Op<IDeletePlateDB>().DeletePlate("P1");
            Ctx.SaveChanges();
            Assert.Equal("P2", Op<IGetPlatesDB>().GetPlates().Single().Barcode);
            Assert.Empty(Op<IGetScansForPlateDB>().GetScansForPlate("P1"));
            Assert.Empty(Op<IGetImageSetsDB>().GetImageSets());
            Assert.Empty(Op<IGetCountsForPlateDB>().GetCountsForPlate("P1"));
            Assert.Throws<CycloneDBException>(() => Op<IDeletePlateDB>().DeletePlate("P1"));
        }

        [Fact]
        public void DeletePlatesRemovesThePlatesLastScannedBeforeTheCutoff()
        {
            Scan("OLD", "RESCANNED", "NEW");
            // Backdates the scans of OLD and RESCANNED by 30 days straight through the context;
            // RESCANNED then gets a fresh scan.
            foreach (var scan in Ctx.PlateScanDBs.Where(s => s.PlateID != "NEW").ToList())
                scan.Scanned = DateTime.Now.AddDays(-30);
            Ctx.SaveChanges();
            Scan("RESCANNED");

            // Cutoff 7 days back: OLD's only scan is 30 days old and goes, while RESCANNED stays
            // by its newest scan, so the latest scan decides, not the first.
            Op<IDeletePlatesDB>().DeletePlates(DateTime.Now.AddDays(-7));
            Ctx.SaveChanges();
            Assert.Equal(new[] { "NEW", "RESCANNED" }, Op<IGetPlatesDB>().GetPlates().Select(p => p.Barcode).OrderBy(b => b));
        }
    }
}
