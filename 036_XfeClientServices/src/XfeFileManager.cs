using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The assay files. A running assay is kept in its runtime file (Runtime\*.runtime under the data directory); when
    /// the run ends the runtime file becomes the analysis file (Assays\*.asyr) and goes away, so a runtime file left
    /// over is a run that never ended.
    /// </summary>
    [Export(typeof(IXfeFileManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeFileManager : IXfeFileManager
    {
        public const string RuntimeExtension = ".runtime";
        public const string AnalysisExtension = ".asyr";

        private readonly object _lock = new object();
        private readonly Dictionary<IXfeAssay, string> _runtimeFiles = new Dictionary<IXfeAssay, string>();
        private readonly ConditionalWeakTable<IXfeAssay, string> _analysisFiles = new ConditionalWeakTable<IXfeAssay, string>();
        private readonly List<IXfeAssay> _openAssays = new List<IXfeAssay>();

        [Import]
        public IXfeExportService ExportService { get; set; }

        public bool FromUtility { get; set; }

        public static string RuntimeDirectory
        {
            get { return Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "Runtime")).FullName; }
        }

        public static string AssaysDirectory
        {
            get { return Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "Assays")).FullName; }
        }

        public static string TemplatesDirectory
        {
            get { return Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "Templates")).FullName; }
        }

        public bool SaveRuntimeFile(IXfeAssay assay)
        {
            try
            {
                XfeAssaySerializer.Write((XfeAssay)assay, RuntimeFileOf(assay));
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("XfeFileManager.SaveRuntimeFile; {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the assay's last state as its analysis file and removes its runtime file. The controller converts a
        /// run at its end while the program that ran it may convert it too: one at a time, into the same file.
        /// </summary>
        public string ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(IXfeAssay assay)
        {
            var xfeAssay = (XfeAssay)assay;
            lock (_lock)
            {
                string analysisFile = _analysisFiles.GetValue(assay, a => FreeName(AssaysDirectory, BaseName(xfeAssay), AnalysisExtension));
                XfeAssaySerializer.Write(xfeAssay, analysisFile);
                string runtimeFile;
                if (_runtimeFiles.TryGetValue(assay, out runtimeFile))
                {
                    File.Delete(runtimeFile);
                    _runtimeFiles.Remove(assay);
                }
                return analysisFile;
            }
        }

        /// <summary>
        /// Writes the assay to fileName: with setFileName it becomes the assay's file; a template (asTemplate) or a
        /// save without includeData drops what the runs recorded; keepBackup keeps the file it replaces as .bak. The
        /// analysis options (baseline, normalization, background wells, error type, export type) are those of an
        /// export: an assay file keeps the recorded data, which they do not change. Returns false when the file cannot
        /// be written, or throws with throwOnError.
        /// </summary>
        public bool Save(IXfeAssay assay, string fileName, bool setFileName = true, bool asTemplate = false, bool createDirectory = false,
            bool keepBackup = false, bool includeData = true, List<int> baselineRates = null, string normalizationUnit = "",
            List<double> normalizationValues = null, List<int> backgroundWells = null, ErrorType errorType = ErrorType.standardError,
            double normalizationScale = 1.0, List<int> excludedWells = null, string exportTypeId = null, bool throwOnError = false)
        {
            try
            {
                var xfeAssay = (XfeAssay)assay;
                string directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
                if (createDirectory)
                    Directory.CreateDirectory(directory);
                if (keepBackup && File.Exists(fileName))
                    File.Copy(fileName, fileName + ".bak", true);

                XfeAssay toWrite = xfeAssay;
                if (asTemplate || !includeData)
                {
                    toWrite = XfeAssaySerializer.Clone(xfeAssay);
                    AssayHelper.ClearAssay(toWrite);
                    if (asTemplate)
                    {
                        toWrite.LastRunOn = null;
                        toWrite.CartridgeBarcode = toWrite.PlateBarcode = null;
                        toWrite.Cartridge.SetBarcode(null);
                        toWrite.Plate.SetBarcode(null);
                    }
                }
                if (setFileName)
                    toWrite.FileName = fileName;
                XfeAssaySerializer.Write(toWrite, fileName);
                if (setFileName)
                    xfeAssay.FileName = fileName;
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("XfeFileManager.Save; {0}: {1}", fileName, ex.Message);
                if (throwOnError)
                    throw;
                return false;
            }
        }

        /// <summary>Reads an assay file; clearData drops what its runs recorded.</summary>
        public IXfeAssay Open(string fileName, FileAccess access, bool clearData)
        {
            XfeAssay assay = XfeAssaySerializer.Read(fileName);
            assay.FileName = fileName;
            if (clearData)
                AssayHelper.ClearAssay(assay);
            lock (_lock)
                _openAssays.Add(assay);
            return assay;
        }

        /// <summary>saveChanges writes the assay back to its file first.</summary>
        public void Close(IXfeAssay assay, bool saveChanges)
        {
            if (assay == null)
                return;
            if (saveChanges && !string.IsNullOrEmpty(((XfeAssay)assay).FileName))
                Save(assay, ((XfeAssay)assay).FileName, throwOnError: true);
            lock (_lock)
                _openAssays.Remove(assay);
        }

        public void Export(IXfeAssay assay, string fileName, bool doBackgroundCorrection, bool overwrite)
        {
            if (!overwrite && File.Exists(fileName))
                throw new IOException("The export file exists: " + fileName);
            ExportService.ExportAssay(assay, fileName, doBackgroundCorrection);
        }

        public bool FileExists(string fileName, string directory)
        {
            return File.Exists(Path.Combine(string.IsNullOrEmpty(directory) ? TemplatesDirectory : directory, fileName));
        }

        public bool ImportAssayTemplate(string templateFile)
        {
            return Copy(templateFile, Path.Combine(TemplatesDirectory, Path.GetFileName(templateFile)));
        }

        public bool ExportAssayTemplate(string templateFile, string targetFile)
        {
            return Copy(templateFile, targetFile);
        }

        public bool RemoveAssayTemplate(string templateFile)
        {
            try
            {
                File.Delete(templateFile);
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("XfeFileManager.RemoveAssayTemplate; {0}: {1}", templateFile, ex.Message);
                return false;
            }
        }

        public IXfeAssay CreateAssayFromTemplate(string templateFile)
        {
            XfeAssay assay = XfeAssaySerializer.Read(templateFile);
            AssayHelper.ClearAssay(assay);
            assay.FileName = null;
            assay.LastRunOn = null;
            return assay;
        }

        /// <summary>
        /// The newest assay files (at most max) of the directory, the templates directory when it is empty: each file that
        /// reads as an assay, described by what it holds.
        /// </summary>
        public void GetTemplates(int max, Action<List<IXfeAssayFileInfo>, Exception> callback, string directory)
        {
            var templates = new List<IXfeAssayFileInfo>();
            try
            {
                var files = new DirectoryInfo(string.IsNullOrEmpty(directory) ? TemplatesDirectory : directory).GetFiles()
                    .OrderByDescending(f => f.LastWriteTime);
                foreach (FileInfo file in files)
                {
                    if (templates.Count >= max)
                        break;
                    XfeAssay assay;
                    try
                    {
                        assay = XfeAssaySerializer.Read(file.FullName);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (assay == null)
                        continue;
                    templates.Add(new XfeAssayFileInfo
                    {
                        Name = string.IsNullOrEmpty(assay.Name) ? Path.GetFileNameWithoutExtension(file.Name) : assay.Name,
                        FileName = file.FullName,
                        Instrument = assay.Instrument,
                        Description = assay.Notes,
                        LastChange = file.LastWriteTime,
                        LastRunOn = assay.LastRunOn
                    });
                }
            }
            catch (Exception ex)
            {
                callback(templates, ex);
                return;
            }
            callback(templates, null);
        }

        /// <summary>Writes the assay's last run date into the template it was made from, when that file is there.</summary>
        public void SetLastRunDateOnTemplate(IXfeAssay assay)
        {
            string templateFile = ((XfeAssay)assay).AssayTemplate;
            if (string.IsNullOrEmpty(templateFile) || !File.Exists(templateFile))
                return;
            XfeAssay template = XfeAssaySerializer.Read(templateFile);
            template.LastRunOn = assay.LastRunOn ?? DateTime.Now;
            XfeAssaySerializer.Write(template, templateFile);
        }

        private static bool Copy(string source, string target)
        {
            try
            {
                File.Copy(source, target, true);
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("XfeFileManager; copying {0} to {1}: {2}", source, target, ex.Message);
                return false;
            }
        }

        /// <summary>The runtime files no assay of this program is running in.</summary>
        public bool CheckForAbandonedRunFiles(out List<string> files)
        {
            lock (_lock)
            {
                var running = new HashSet<string>(_runtimeFiles.Values, StringComparer.OrdinalIgnoreCase);
                files = Directory.GetFiles(RuntimeDirectory, "*" + RuntimeExtension).Where(file => !running.Contains(file)).OrderBy(file => file).ToList();
            }
            return files.Count > 0;
        }

        /// <summary>With recover, each runtime file becomes an analysis file; then it is deleted. False when one fails.</summary>
        public bool RecoverRunfiles(List<string> files, bool recover)
        {
            bool allDone = true;
            foreach (string file in files)
            {
                try
                {
                    if (recover)
                    {
                        XfeAssay assay = XfeAssaySerializer.Read(file);
                        XfeAssaySerializer.Write(assay, FreeName(AssaysDirectory, Path.GetFileNameWithoutExtension(file), AnalysisExtension));
                    }
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteError("XfeFileManager.RecoverRunfiles; {0}: {1}", file, ex.Message);
                    allDone = false;
                }
            }
            return allDone;
        }

        /// <summary>
        /// The runtime file of a running assay, named once, at its first save; then the assay is stamped with the
        /// version of the software that runs it (the data-QC tests refuse an assay without it).
        /// </summary>
        private string RuntimeFileOf(IXfeAssay assay)
        {
            lock (_lock)
            {
                string file;
                if (!_runtimeFiles.TryGetValue(assay, out file))
                {
                    ((XfeAssay)assay).VersionStamp = typeof(XfeFileManager).Assembly.GetName().Version.ToString();
                    file = FreeName(RuntimeDirectory, BaseName((XfeAssay)assay), RuntimeExtension);
                    _runtimeFiles[assay] = file;
                }
                return file;
            }
        }

        /// <summary>The assay file's name, or the start of its run.</summary>
        private static string BaseName(XfeAssay assay)
        {
            if (!string.IsNullOrEmpty(assay.FileName))
                return Path.GetFileNameWithoutExtension(assay.FileName);
            DateTime started = assay.LastRunOn ?? DateTime.Now;
            return "Assay_" + started.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>directory\name.ext, or name (2).ext, name (3).ext, ... when it is taken.</summary>
        private static string FreeName(string directory, string name, string extension)
        {
            string file = Path.Combine(directory, name + extension);
            for (int n = 2; File.Exists(file); n++)
                file = Path.Combine(directory, string.Format(CultureInfo.InvariantCulture, "{0} ({1}){2}", name, n, extension));
            return file;
        }
    }
}
