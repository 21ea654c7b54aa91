/*
 * Tests the template list that GetTemplates builds from a folder, and the last-run date a run
 * writes back to its template. The folder is recreated empty, two assays are saved, one file is
 * back-dated and a non-assay file is added. The list should then hold only the assay files, newest
 * first by last write time. Writing the run date back rewrites the template and makes it the
 * newest again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    /// <summary>The touchscreen program's template list (local store and drives) and the date a run leaves on its template.</summary>
    public class TemplateListTests
    {
        [Fact]
        public void TheAssayFilesOfAFolderAreListedNewestFirstAndARunDatesItsTemplate()
        {
            string folder = Path.Combine(XfeSettings.DataDirectory, "usb-drive");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            var files = Services.Get<IXfeFileManager>();
            XfeAssay older = TestAssays.Make(), newer = TestAssays.Make();
            older.Name = "Mito stress";
            newer.Instrument = AppAndInstrumentLocator.AlretorGuid;
            Assert.True(files.Save(older, Path.Combine(folder, "mito.asyr")));
            Assert.True(files.Save(newer, Path.Combine(folder, "glyco.asyr")));
            // The back-dating makes glyco the newer file even though mito was saved first.
            File.SetLastWriteTime(Path.Combine(folder, "mito.asyr"), DateTime.Now.AddDays(-1));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not an assay");

            List<IXfeAssayFileInfo> listed = null;
            Exception error = null;
            files.GetTemplates(int.MaxValue, (templates, e) => { listed = templates; error = e; }, folder);

            Assert.Null(error);
            // glyco has no Name set, so it is listed under its file name without the extension.
            // notes.txt does not appear.
            Assert.Equal(new[] { "glyco", "Mito stress" }, listed.ConvertAll(t => t.Name));
            Assert.Equal(AppAndInstrumentLocator.AlretorGuid, listed[0].Instrument);
            // The first argument caps the count, so 1 keeps only the newest template. This
            // callback ignores the error.
            files.GetTemplates(1, (templates, e) => listed = templates, folder);
            Assert.Single(listed);

            var run = (XfeAssay)files.CreateAssayFromTemplate(Path.Combine(folder, "mito.asyr"));
            run.AssayTemplate = Path.Combine(folder, "mito.asyr");
            run.LastRunOn = new DateTime(2026, 3, 4, 10, 0, 0);
            // The date is written to the file named by AssayTemplate, which is why it is set on
            // the run first.
            files.SetLastRunDateOnTemplate(run);
            files.GetTemplates(int.MaxValue, (templates, e) => listed = templates, folder);
            // The rewrite gives mito the latest write time, so it now comes first and carries the
            // run date.
            Assert.Equal(run.LastRunOn, listed[0].LastRunOn);
            Assert.Equal("Mito stress", listed[0].Name);
        }
    }
}
