using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Infrastructure.Update;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Exports an assay's data to the formats of the registered export packages (.xlsx, GraphPad Prism .pzfx).</summary>
    public interface IXfeExportService
    {
        void AddExport(ReportGeneratorContentPackage package);

        /// <summary>
        /// Writes the assay's levels and rates to fileName in the format of the package with that id, or of the file
        /// name's extension when no package has it.
        /// </summary>
        void ExportAssay(IXfeAssay assay, string fileName, bool doBackgroundCorrection, List<int> baselineRates = null,
            string normalizationUnit = "", List<double> normalizationValues = null, List<int> backgroundWells = null,
            ErrorType errorType = ErrorType.standardError, string exportTypeId = "", int normalizationScale = 1);
    }
}
