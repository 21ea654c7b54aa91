namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// One point of a data series: the series (a well index, a group ordinal, -1 for a group summary), the
    /// measurement period (1-based), the x value (Data1, time in minutes) and the y value (Data2) with their errors,
    /// and the confidence it is drawn with (DataConfidence, which the data-QC charts read).
    /// </summary>
    public class DataPoint
    {
        public DataPoint()
        {
        }

        public DataPoint(DataPoint source)
            : this(source.SeriesID, source.MeasurementPeriod, source.Data1, source.Data2, source.DataError1, source.DataError2, source.DataConfidence)
        {
        }

        public DataPoint(int seriesID, int measurementPeriod, double data1, double data2, double dataError1, double dataError2, double dataConfidence)
        {
            SeriesID = seriesID;
            MeasurementPeriod = measurementPeriod;
            Data1 = data1;
            Data2 = data2;
            DataError1 = dataError1;
            DataError2 = dataError2;
            DataConfidence = dataConfidence;
        }

        public int SeriesID { get; set; }
        public int MeasurementPeriod { get; set; }
        public double Data1 { get; set; }
        public double Data2 { get; set; }
        public double DataError1 { get; set; }
        public double DataError2 { get; set; }
        public double DataConfidence { get; set; }
    }
}
