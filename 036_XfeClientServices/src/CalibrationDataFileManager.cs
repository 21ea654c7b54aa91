/*
 * Keeps the calibration record as one XML-serialized list. Each add reads the whole file, appends
 * the entry and rewrites the file, and Entries reads it back.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Xml.Serialization;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>The record of the calibrations run on the instrument: CalibrationData.xml under the data directory.</summary>
    [Export(typeof(ICalibrationDataFileManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class CalibrationDataFileManager : ICalibrationDataFileManager
    {
        /// <summary>
        /// Built once and reused for both reading and writing.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<CalibrationData>));
        private readonly object _lock = new object();

        public static string DataFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "CalibrationData.xml"); }
        }

        public void AddCalibrationDataEntry(CalibrationData entry)
        {
            // The lock covers the read, the append and the rewrite together, so two adds through
            // this instance cannot lose each other's entry.
            lock (_lock)
            {
                List<CalibrationData> entries = Entries();
                entries.Add(entry);
                using (var stream = File.Create(DataFile))
                    Serializer.Serialize(stream, entries);
            }
        }

        public static List<CalibrationData> Entries()
        {
            // A missing file reads as an empty list, so the first add creates the file.
            if (!File.Exists(DataFile))
                return new List<CalibrationData>();
            using (var stream = File.OpenRead(DataFile))
                return (List<CalibrationData>)Serializer.Deserialize(stream);
        }
    }
}
