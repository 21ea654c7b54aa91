using System;
using System.Collections.Generic;
using System.IO;
using XFE.Client.Domain;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// Keeps the assay files: saves, opens and closes assays, keeps the running assay's runtime file, turns it into the
    /// analysis file in the assays directory when the run ends, and finds the runtime files of runs that never ended.
    /// </summary>
    public interface IXfeFileManager
    {
        /// <summary>Set by the engineering program.</summary>
        bool FromUtility { get; set; }

        /// <summary>Writes the running assay to its runtime file; false when it cannot be written.</summary>
        bool SaveRuntimeFile(IXfeAssay assay);

        /// <summary>The analysis file's name.</summary>
        string ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(IXfeAssay assay);

        bool Save(IXfeAssay assay, string fileName, bool setFileName = true, bool asTemplate = false, bool createDirectory = false,
            bool keepBackup = false, bool includeData = true, List<int> baselineRates = null, string normalizationUnit = "",
            List<double> normalizationValues = null, List<int> backgroundWells = null, ErrorType errorType = ErrorType.standardError,
            double normalizationScale = 1.0, List<int> excludedWells = null, string exportTypeId = null, bool throwOnError = false);

        IXfeAssay Open(string fileName, FileAccess access, bool clearData);

        void Close(IXfeAssay assay, bool saveChanges);

        /// <summary>Exports the assay to the format its file name's extension names, through the export service.</summary>
        void Export(IXfeAssay assay, string fileName, bool doBackgroundCorrection, bool overwrite);

        /// <summary>True when the templates directory (directory empty) or directory holds a file of that name.</summary>
        bool FileExists(string fileName, string directory);

        /// <summary>Copies a template file into the templates directory; false when it cannot.</summary>
        bool ImportAssayTemplate(string templateFile);

        /// <summary>Copies a template file to targetFile; false when it cannot.</summary>
        bool ExportAssayTemplate(string templateFile, string targetFile);

        bool RemoveAssayTemplate(string templateFile);

        /// <summary>
        /// Gives the callback the newest templates (at most max) found in directory, or in the templates directory when
        /// directory is empty; or the exception that stopped the search.
        /// </summary>
        void GetTemplates(int max, Action<List<IXfeAssayFileInfo>, Exception> callback, string directory);

        /// <summary>Records in the assay's template file when the template was last run.</summary>
        void SetLastRunDateOnTemplate(IXfeAssay assay);

        /// <summary>A new assay: the template's protocol, plate and cartridge without a file or run data.</summary>
        IXfeAssay CreateAssayFromTemplate(string templateFile);

        /// <summary>True when runtime files of runs that never ended are found; their names in files.</summary>
        bool CheckForAbandonedRunFiles(out List<string> files);

        /// <summary>Turns each runtime file into an analysis file (or deletes it); false when one fails.</summary>
        bool RecoverRunfiles(List<string> files, bool recover);
    }
}
