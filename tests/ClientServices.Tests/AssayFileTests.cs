/*
 * Round-trips assays through the composed file manager and export service. The tests cover saving
 * and reopening an .asyr file, exporting to .xlsx and Prism .pzfx, turning runtime files into
 * analysis files, and handling templates. TestAssays.Make supplies the same assay each time, with
 * six plate ticks and one measurement instruction. Services.Fresh supplies the path each test
 * writes to. The xlsx checks read the workbook back with the Open XML SDK through Rows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Services;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class AssayFileTests
    {
        [Fact]
        public void AnAssayIsSavedOpenedAndExportedToAnXlsxThatOpens()
        {
            var container = Services.Compose();
            var files = container.GetExportedValue<IXfeFileManager>();
            string assayFile = Services.Fresh("Saved.asyr");
            string workbook = Services.Fresh("Saved.xlsx");

            Assert.True(files.Save(TestAssays.Make(), assayFile));
            // Reopening keeps the file name and restores the ticks, the timestamps and the pH
            // calibration.
            var opened = (XfeAssay)files.Open(assayFile, FileAccess.ReadWrite, false);
            Assert.Equal(assayFile, opened.FileName);
            Assert.Equal(6, opened.AssayDataSet.PlateTickDataSets.Count);
            // Tick 5 is the sixth tick; its O2 timestamp for the well at index 3 is 5 minutes.
            Assert.Equal(5.0, opened.AssayDataSet.PlateTickDataSets[5].AnalyteDataSetsByAnalyteName["O2"].WellTimeStamps[3].TotalMinutes);
            Assert.IsType<MeasurementInstruction>(opened.Protocol.Instructions.Single());
            Assert.Equal(TestAssays.pHGain, opened.AssayDataSet.AnalyteCalibrationsByAnalyteName["pH"].GainEquation.C4);

            // The export uses the reopened assay, so the workbook reflects what was stored; the
            // assay is closed only afterwards.
            container.GetExportedValue<IXfeExportService>().ExportAssay(opened, workbook, false);
            files.Close(opened, false);

            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                List<List<string>> rates = Rows(document, "Rates");
                Assert.Equal(new[] { "Measurement", "Well", "Time (min)", "OCR (pmol/min)", "ECAR (mpH/min)", "PER (pmol/min)" }, rates[0]);
                // One header row plus 2 measurements × 4 wells gives 9 rows. rates[2], the second
                // data row, is measurement 1 of well A02 at minute 1.
                Assert.Equal(1 + 2 * 4, rates.Count);
                Assert.Equal(new[] { "1", "A02", "1" }, rates[2].Take(3));
                // This OCR is compared with 4 × O2Solubility × KVolume to six decimal places, and
                // the row's ECAR is 10.
                Assert.Equal(4 * AssayCalculations.O2Solubility * TestAssays.KVolume, double.Parse(rates[2][3]), 6);
                Assert.Equal(10, double.Parse(rates[2][4]), 6);
                // Levels has one row per tick and well, 6 × 4 = 24, plus a header row.
                Assert.Equal(6 * 4 + 1, Rows(document, "Levels").Count);
            }
        }

        [Fact]
        public void TheXlsxExportHoldsTheCalibrationOfEachAnalyteAndWell()
        {
            string workbook = Services.Fresh("Calibration.xlsx");
            Services.Get<IXfeExportService>().ExportAssay(TestAssays.Make(), workbook, false);

            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                List<List<string>> calibration = Rows(document, "Calibration");
                Assert.Equal(new[] { "Well", "O2 Status", "O2 LED Value", "O2 Emission", "O2 Ref. Delta",
                    "pH Status", "pH LED Value", "pH Emission", "pH Ref. Delta" }, calibration[0]);
                // The sheet has a header plus one row per well. Row 4, B02, is Saturated for both
                // analytes, while A01 in row 1 is Good with LED value 1.
                Assert.Equal(1 + 4, calibration.Count);
                Assert.Equal(new[] { "B02", "Saturated", "4", "1000", "50", "Saturated", "4", "1000", "50" }, calibration[4]);
                Assert.Equal(new[] { "A01", "Good", "1" }, calibration[1].Take(3));
            }
        }

        [Fact]
        public void ThePrismExportHoldsATableForEachRate()
        {
            string prism = Services.Fresh("Saved.pzfx");
            Services.Get<IXfeExportService>().ExportAssay(TestAssays.Make(), prism, false);

            // The .pzfx path gives Prism XML with one Table per rate. Its X column holds the
            // measurement times 1 and 4, and each well has its own Y column.
            XElement[] tables = XDocument.Load(prism).Root.Elements("Table").ToArray();
            Assert.Equal(new[] { "OCR (pmol/min)", "ECAR (mpH/min)", "PER (pmol/min)" }, tables.Select(t => (string)t.Element("Title")));
            Assert.Equal(new[] { "1", "4" }, tables[0].Element("XColumn").Descendants("d").Select(d => d.Value));
            // The second Y column is A02, and its first value matches the OCR in the xlsx Rates
            // sheet.
            XElement secondWell = tables[0].Elements("YColumn").ElementAt(1);
            Assert.Equal("A02", (string)secondWell.Element("Title"));
            Assert.Equal(4 * AssayCalculations.O2Solubility * TestAssays.KVolume, (double)secondWell.Element("Subcolumn").Element("d"), 6);
        }

        [Fact]
        public void TheRuntimeFileBecomesTheAnalysisFileAndOneLeftByAnEndedProgramIsRecovered()
        {
            // The runtime directory is emptied first, so only the two files saved here can turn up
            // as left over.
            foreach (string file in Directory.GetFiles(XfeFileManager.RuntimeDirectory))
                File.Delete(file);
            var running = Services.Get<IXfeFileManager>();
            XfeAssay finished = TestAssays.Make(), abandoned = TestAssays.Make();
            finished.FileName = "Finished.asyr";
            abandoned.FileName = "Abandoned.asyr";
            Assert.True(running.SaveRuntimeFile(finished));
            Assert.True(running.SaveRuntimeFile(abandoned));
            List<string> leftOver;
            // The instance that saved the runtime files does not count them as abandoned.
            Assert.False(running.CheckForAbandonedRunFiles(out leftOver));

            // The controller converts the run at its end while the program that ran it converts it too: one file.
            string[] analysisFiles = Task.WhenAll(Task.Run(() => running.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(finished)),
                Task.Run(() => running.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(finished))).Result;
            // Both concurrent conversions return the same path, so the two calls yield one
            // analysis file.
            string analysisFile = analysisFiles[0];
            Assert.Equal(analysisFile, analysisFiles[1]);
            Assert.Equal(XfeFileManager.AssaysDirectory, Path.GetDirectoryName(analysisFile));
            Assert.Equal(6, XfeAssaySerializer.Read(analysisFile).AssayDataSet.PlateTickDataSets.Count);

            // A second file manager, as at the next start, finds only Abandoned.runtime, because
            // converting Finished removed its runtime file.
            var nextStart = Services.Get<IXfeFileManager>();
            Assert.True(nextStart.CheckForAbandonedRunFiles(out leftOver));
            Assert.Equal("Abandoned.runtime", Path.GetFileName(leftOver.Single()));
            // Recovery empties the runtime directory and writes Abandoned.asyr into the assays
            // directory.
            Assert.True(nextStart.RecoverRunfiles(leftOver, true));
            Assert.Empty(Directory.GetFiles(XfeFileManager.RuntimeDirectory));
            Assert.True(File.Exists(Path.Combine(XfeFileManager.AssaysDirectory, "Abandoned.asyr")));
        }

        [Fact]
        public void ATemplateKeepsTheProtocolWithoutTheRunsData()
        {
            string template = Services.Fresh("Template.asyr");
            XfeAssay assay = TestAssays.Make();
            assay.LastRunOn = System.DateTime.Now;
            // Saving as a template drops the ticks and LastRunOn but keeps the single instruction.
            // The assay in memory keeps its name Test.asyr and all six ticks.
            Assert.True(Services.Get<IXfeFileManager>().Save(assay, template, false, true));

            XfeAssay saved = XfeAssaySerializer.Read(template);
            Assert.Empty(saved.AssayDataSet.PlateTickDataSets);
            Assert.Null(saved.LastRunOn);
            Assert.Single(saved.Protocol.Instructions);
            Assert.Equal("Test.asyr", assay.FileName);
            Assert.Equal(6, assay.AssayDataSet.PlateTickDataSets.Count);
        }

        [Fact]
        public void ATemplateIsImportedExportedUsedForANewAssayAndRemoved()
        {
            var files = Services.Get<IXfeFileManager>();
            // The template is first written to a Drive folder under the data directory. Any local
            // copy is deleted so that the checks before and after show the import creating it.
            string drive = Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "Drive")).FullName;
            string onDrive = Path.Combine(drive, "Mito.asyr");
            Assert.True(files.Save(TestAssays.Make(), onDrive, false, true));
            string local = Path.Combine(XfeFileManager.TemplatesDirectory, "Mito.asyr");
            if (File.Exists(local))
                File.Delete(local);

            Assert.False(files.FileExists("Mito.asyr", ""));
            Assert.True(files.ImportAssayTemplate(onDrive));
            Assert.True(files.FileExists("Mito.asyr", ""));
            // Exporting copies the local template out again under a new name.
            Assert.True(files.ExportAssayTemplate(local, Path.Combine(drive, "Copy.asyr")));
            Assert.True(files.FileExists("Copy.asyr", drive));

            // An assay made from a template has no file name and no run data, only the protocol.
            var created = (XfeAssay)files.CreateAssayFromTemplate(local);
            Assert.Null(created.FileName);
            Assert.Single(created.Protocol.Instructions);
            Assert.Empty(created.AssayDataSet.PlateTickDataSets);
            Assert.True(files.RemoveAssayTemplate(local));
            Assert.False(files.FileExists("Mito.asyr", ""));
            // Importing a file that does not exist returns false.
            Assert.False(files.ImportAssayTemplate(Path.Combine(drive, "Missing.asyr")));
        }

        private static List<List<string>> Rows(SpreadsheetDocument document, string sheetName)
        {
            // Finds the worksheet through its sheet name and relationship id and returns each
            // row's cell texts. Inline strings give their text and other cells give their stored
            // value. A cell not written in a row is simply absent from that row's list.
            WorkbookPart workbook = document.WorkbookPart;
            Sheet sheet = workbook.Workbook.Sheets.Elements<Sheet>().Single(s => s.Name == sheetName);
            var worksheet = (WorksheetPart)workbook.GetPartById(sheet.Id);
            return worksheet.Worksheet.Descendants<Row>()
                .Select(row => row.Elements<Cell>().Select(cell => cell.InlineString != null ? cell.InlineString.InnerText : cell.CellValue?.Text).ToList())
                .ToList();
        }
    }
}
