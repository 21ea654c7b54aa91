namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>One QC reading of a well: at which tick or rate, the value tested and the confidence given.</summary>
    public struct QCResult
    {
        public double Confidence;
        public int RateOrTick;
        public double TestValue;
        public string TestText;
    }
}
