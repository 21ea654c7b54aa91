// Stand-in for Gen5's Plate and PlateReadMonitor automation objects. A read images the plate's wells one after the
// other (the partial plate's wells when one is set) and holds for each well the number of objects (cells) it counts,
// a value that follows from the protocol and the well. The read can be aborted; its picture exports give the data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Gen5
{
    public enum Gen5ReadStatus
    {
        eReadNotStarted,
        eReadInProgress,
        eReadCompleted,
        eReadAborted,
        eReadError
    }

    public class Plate
    {
        private const int WellTime = 20;

        private readonly object sync = new object();
        private readonly Application application;
        private readonly Protocol protocol;
        private readonly List<KeyValuePair<string, int>> data = new List<KeyValuePair<string, int>>();
        private List<string> partial;
        private Gen5ReadStatus status = Gen5ReadStatus.eReadNotStarted;
        private PlateReadMonitor monitor;

        internal Plate(Application application, Protocol protocol)
        {
            this.application = application;
            this.protocol = protocol;
        }

        public Gen5ReadStatus ReadStatus
        {
            get { lock (sync) return status; }
        }

        /// <summary>The number of wells the read images.</summary>
        public int WellsInRead
        {
            get { lock (sync) return partial?.Count ?? protocol.Rows * protocol.Columns; }
        }

        /// <summary>The number of wells whose data the read has acquired.</summary>
        public int WellsAcquired
        {
            get { lock (sync) return data.Count; }
        }

        /// <summary>Limits the read to the wells of a BTIPartialPlate document; one with no wells reads the whole plate.</summary>
        public void SetPartialPlate(string xml)
        {
            List<string> wells;
            try
            {
                wells = XDocument.Parse(xml).Descendants("Well").Select(w => w.Value.Trim().ToUpperInvariant()).Distinct().ToList();
            }
            catch (Exception e)
            {
                throw Application.Error("Not a partial plate: " + e.Message, Application.BadRequest);
            }
            string unknown = wells.FirstOrDefault(w => !protocol.Wells().Contains(w));
            if (unknown != null)
            {
                throw Application.Error("The plate has no well " + unknown + ".", Application.BadRequest);
            }
            lock (sync)
            {
                partial = wells.Count > 0 ? wells : null;
            }
        }

        /// <summary>Starts the read and gives its PlateReadMonitor.</summary>
        public object StartRead()
        {
            lock (sync)
            {
                if (application.Reading != null)
                {
                    throw Application.Error("A read is already running.", Application.ReaderBusy);
                }
                if (application.CarrierIsOut)
                {
                    throw Application.Error("The carrier is out.", Application.CarrierNotIn);
                }
                List<string> wells = partial ?? protocol.Wells().ToList();
                data.Clear();
                monitor = new PlateReadMonitor();
                status = Gen5ReadStatus.eReadInProgress;
                application.Reading = this;
                new Thread(() => Acquire(wells)) { IsBackground = true }.Start();
                return monitor;
            }
        }

        private void Acquire(List<string> wells)
        {
            foreach (string well in wells)
            {
                Thread.Sleep(WellTime);
                lock (sync)
                {
                    if (status != Gen5ReadStatus.eReadInProgress)
                    {
                        return;
                    }
                    data.Add(new KeyValuePair<string, int>(well, Count(well)));
                }
            }
            lock (sync)
            {
                if (status == Gen5ReadStatus.eReadInProgress)
                {
                    End(Gen5ReadStatus.eReadCompleted);
                }
            }
        }

        /// <summary>The objects counted in a well: the same for the same protocol and well.</summary>
        private int Count(string well)
        {
            uint hash = 2166136261;
            foreach (char c in protocol.Text + "|" + well)
            {
                hash = (hash ^ c) * 16777619;
            }
            return new Random((int)hash).Next(100, 2000);
        }

        private void End(Gen5ReadStatus end)
        {
            status = end;
            monitor.ReadInProgress = false;
            application.Reading = null;
        }

        public void AbortRead()
        {
            lock (sync)
            {
                if (status != Gen5ReadStatus.eReadInProgress)
                {
                    throw Application.Error("No read is in progress.", Application.NoReadInProgress);
                }
                monitor.AddError(Application.NoReadInProgress, "The read was aborted.");
                End(Gen5ReadStatus.eReadAborted);
            }
        }

        /// <summary>Ends a running read, as closing its experiment does.</summary>
        internal void Stop()
        {
            lock (sync)
            {
                if (status == Gen5ReadStatus.eReadInProgress)
                {
                    End(Gen5ReadStatus.eReadAborted);
                }
            }
        }

        public void GetPictureExportNames(bool option, ref object names)
        {
            names = protocol.Exports.ToArray();
        }

        /// <summary>The export's data: a line for each imaged well with its name and the objects counted in it.</summary>
        public string PictureExport(string exportName)
        {
            if (exportName == null || !protocol.Exports.Contains(exportName))
            {
                throw Application.Error("The protocol has no picture export " + exportName + ".", Application.BadRequest);
            }
            lock (sync)
            {
                if (status != Gen5ReadStatus.eReadCompleted)
                {
                    throw Application.Error("The plate has not been read.", Application.BadRequest);
                }
                return string.Join("\n", data.Select(d => d.Key + "\t" + d.Value));
            }
        }
    }

    public class PlateReadMonitor
    {
        private readonly List<KeyValuePair<int, string>> errors = new List<KeyValuePair<int, string>>();

        public bool ReadInProgress { get; internal set; } = true;

        public int ErrorsCount
        {
            get { lock (errors) return errors.Count; }
        }

        public int GetErrorCode(int index)
        {
            return Error(index).Key;
        }

        public string GetErrorMessage(int index)
        {
            return Error(index).Value;
        }

        private KeyValuePair<int, string> Error(int index)
        {
            lock (errors)
            {
                if (index < 0 || index >= errors.Count)
                {
                    throw Application.Error("No error " + index + ".", Application.BadRequest);
                }
                return errors[index];
            }
        }

        internal void AddError(int code, string message)
        {
            lock (errors)
            {
                errors.Add(new KeyValuePair<int, string>(code, message));
            }
        }
    }
}
