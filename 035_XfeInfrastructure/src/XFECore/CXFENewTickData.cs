/*
 * Holds one analyte's readings for one tick, one list slot per well; EmissionDelta and
 * ReferenceDelta subtract a well's LED-off reading from its LED-on reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace XFECore
{
    /// <summary>
    /// The readings of one analyte in one plate tick: LED on and off, emission and reference, one entry per well, and
    /// the temperatures the tick was taken at.
    /// </summary>
    public class CXFENewTickData : IXFE_NewTickData
    {
        public CXFENewTickData(string Analyte, int NumWells)
        {
            this.Analyte = Analyte;
            this.NumWells = NumWells;
            // DateTime.Now is read once, so every well starts with the same creation time.
            CreationTimes = Enumerable.Repeat(DateTime.Now, NumWells).ToList();
            Emission_ON = new List<int>(new int[NumWells]);
            Emission_OFF = new List<int>(new int[NumWells]);
            Reference_ON = new List<int>(new int[NumWells]);
            Reference_OFF = new List<int>(new int[NumWells]);
            CorrectedEmission = new List<double>(new double[NumWells]);
            // Starts empty, unlike the per-well lists, so entries must be added rather than set by
            // index.
            LEDUsed = new List<int>();
        }

        public string Analyte { get; private set; }
        public int NumWells { get; private set; }
        public double Temperature { get; set; }
        public double EnvTemperature { get; set; }
        public List<DateTime> CreationTimes { get; private set; }
        public List<int> Emission_ON { get; private set; }
        /// <summary>
        /// Both OFF lists can be replaced whole, so their length can differ from NumWells.
        /// </summary>
        public List<int> Emission_OFF { get; set; }
        public List<int> Reference_ON { get; private set; }
        public List<int> Reference_OFF { get; set; }
        public List<double> CorrectedEmission { get; private set; }
        public List<int> LEDUsed { get; private set; }

        public int EmissionDelta(int Well)
        {
            // Example: an Emission_ON of 1200 and an Emission_OFF of 200 give 1000; a well index
            // outside the lists throws ArgumentOutOfRangeException.
            return Emission_ON[Well] - Emission_OFF[Well];
        }

        public int ReferenceDelta(int Well)
        {
            return Reference_ON[Well] - Reference_OFF[Well];
        }
    }
}
