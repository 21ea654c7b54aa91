using System;
using System.Collections.Generic;

namespace XFECore
{
    /// <summary>
    /// The raw data of an experiment: the plate ticks and injections in the order they came.
    /// </summary>
    public class CXFERawData
    {
        public CXFERawData(int NumberOfWells)
        {
            this.NumberOfWells = NumberOfWells;
            RawData = new List<CXFE_PlateTickData>();
            Injections = new List<CXFEInjectionInfo>();
            Reset();
        }

        public int NumberOfWells { get; private set; }
        public DateTime ExperimentStartTime { get; set; }
        public string InstrumentSerialNumber { get; set; }
        public string CartridgeBarcode { get; set; }
        public string PlateBarcode { get; set; }
        public List<CXFE_PlateTickData> RawData { get; private set; }
        public List<CXFEInjectionInfo> Injections { get; private set; }

        /// <summary>
        /// Drops the collected ticks and injections and the barcodes they were taken with.
        /// </summary>
        public void Reset()
        {
            RawData.Clear();
            Injections.Clear();
            CartridgeBarcode = "";
            PlateBarcode = "";
        }

        public long NumTicks => RawData.Count;

        /// <summary>Appends a plate tick (FirstTick: the first of its measurement).</summary>
        public void AddTick(CXFE_PlateTickData Tick, bool FirstTick)
        {
            RawData.Add(Tick);
        }

        public void AddInjection(CXFEInjectionInfo Info)
        {
            Injections.Add(Info);
        }
    }
}
