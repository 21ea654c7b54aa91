/*
 * Picks an output format, then builds a report by running the assay calculator once per level and
 * rate type with the caller's correction, baseline and normalization options. The report goes to
 * the xlsx or the .pzfx writer. Packages from AddExport, keyed by id, are checked before the file
 * extension.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Update;

namespace XFE.Client.Services
{
    /// <summary>
    /// Exports an assay's levels (O2, pH, per tick and well) and rates (OCR, ECAR, PER, per measurement and well) to an
    /// Excel workbook (.xlsx) or a GraphPad Prism file (.pzfx). The export packages registered with AddExport name the
    /// format of their id.
    /// </summary>
    [Export(typeof(IXfeExportService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeExportService : IXfeExportService
    {
        /// <summary>
        /// Ids match without regard to case; the dictionary is also the lock object for every
        /// access.
        /// </summary>
        private readonly Dictionary<string, ReportGeneratorContentPackage> _packages = new Dictionary<string, ReportGeneratorContentPackage>(StringComparer.OrdinalIgnoreCase);

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        public IEnumerable<ReportGeneratorContentPackage> Exports
        {
            // Returns a copy, so callers can enumerate it while packages are added.
            get { lock (_packages) return _packages.Values.ToList(); }
        }

        public void AddExport(ReportGeneratorContentPackage package)
        {
            lock (_packages)
                _packages[package.Id] = package;
        }

        public void ExportAssay(IXfeAssay assay, string fileName, bool doBackgroundCorrection, List<int> baselineRates = null,
            string normalizationUnit = "", List<double> normalizationValues = null, List<int> backgroundWells = null,
            ErrorType errorType = ErrorType.standardError, string exportTypeId = "", int normalizationScale = 1)
        {
            // The format is settled first, so an unknown extension throws before any calculation
            // runs.
            ExportType type = ExportTypeOf(exportTypeId, fileName);
            var xfeAssay = (XfeAssay)assay;
            // Read once per export and shared by every calculator built below.
            double bufferFactor = ConfigurationService.Get<double>(ConfigurationSetting.TabMultiplierComputation);
            // Each call builds a fresh calculator with the same options; AssayReport calls this
            // five times, once per type.
            Func<CalculationType, ICalculatedData> calculate = dataType =>
            {
                var calculator = new AssayCalculator(xfeAssay, bufferFactor) { DataType = dataType, ErrorType = errorType };
                calculator.SetBackgroundWells(doBackgroundCorrection, backgroundWells);
                calculator.SetBaseLineRates(baselineRates);
                calculator.SetNormalizationRates(normalizationScale, normalizationValues);
                ICalculatedData data = null;
                // The result is captured from the callback, so it is returned only if GetData
                // calls back before it returns; otherwise null, which AssayReport drops.
                calculator.GetData((result, exception) =>
                {
                    // Warnings are traced and their result is still used; any other exception
                    // propagates out of ExportAssay.
                    if (exception is CalculationWarningException)
                        TraceHelper.WriteWarning("XfeExportService.ExportAssay; {0}", exception.Message);
                    else if (exception != null)
                        throw exception;
                    data = result;
                });
                return data;
            };
            var report = new AssayReport(xfeAssay, calculate, normalizationUnit);
            if (type == ExportType.Excel)
                XlsxReportWriter.Write(report, fileName);
            else
                PrismReportWriter.Write(report, fileName);
        }

        /// <summary>The format of the package with that id, else the one the file name's extension names.</summary>
        private ExportType ExportTypeOf(string exportTypeId, string fileName)
        {
            lock (_packages)
            {
                ReportGeneratorContentPackage package;
                if (!string.IsNullOrEmpty(exportTypeId) && _packages.TryGetValue(exportTypeId, out package))
                    return package.Type;
            }
            // The extension is lowered first, so ".XLSX" also selects the xlsx writer.
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".xlsx":
                    return ExportType.Excel;
                case ".pzfx":
                    return ExportType.GraphPadPrism;
                default:
                    throw new ArgumentException("No export format for " + fileName);
            }
        }
    }
}
