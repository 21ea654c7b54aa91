namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// A point of a data-QC chart: the well (-1 for a group mean or an expected line), its measurement period,
    /// x (Data1) and y (Data2), a third value, the standard deviation and the QC confidence (or marker size).
    /// </summary>
    public class DataPoint
    {
        public DataPoint(int well, int measurementPeriod, double data1, double data2, double data3, double standardDeviation, double dataConfidence)
        {
            Well = well;
            MeasurementPeriod = measurementPeriod;
            Data1 = data1;
            Data2 = data2;
            Data3 = data3;
            StandardDeviation = standardDeviation;
            DataConfidence = dataConfidence;
        }

        public int Well { get; private set; }
        public int MeasurementPeriod { get; private set; }
        public double Data1 { get; private set; }
        public double Data2 { get; private set; }
        public double Data3 { get; private set; }
        public double StandardDeviation { get; private set; }
        public double DataConfidence { get; private set; }
    }
}
