using System;
using System.Collections.Generic;

namespace XFECore
{
    /// <summary>
    /// One tick of the plate as the instrument delivers it: when and at which temperatures it was
    /// taken, and the readings of each analyte.
    /// </summary>
    public class CXFE_PlateTickData
    {
        private readonly Dictionary<string, IXFE_NewTickData> _tickData = new Dictionary<string, IXFE_NewTickData>();

        public CXFE_PlateTickData(int NumberOfWells, List<string> Analytes)
        {
            this.NumberOfWells = NumberOfWells;
            this.Analytes = Analytes;
        }

        public int NumberOfWells { get; private set; }
        public List<string> Analytes { get; private set; }
        public DateTime CreationTime { get; set; }
        /// <summary>Tray temperature.</summary>
        public double Temperature { get; set; }
        public double EnvTemperature { get; set; }

        /// <summary>Sets the readings of the tick data's analyte, replacing earlier ones.</summary>
        public void SetTickData(CXFENewTickData TickData)
        {
            _tickData[TickData.Analyte] = TickData;
        }

        public IXFE_NewTickData GetTickData(string Analyte)
        {
            IXFE_NewTickData data;
            if (_tickData.TryGetValue(Analyte, out data))
            {
                return data;
            }
            throw new DataDoesNotExistException("No tick data for " + Analyte);
        }
    }
}
