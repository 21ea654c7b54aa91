namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// What the O2 data of an assay is read with: the sensor Ksv, the plate constants and volumes
    /// and the calculation method.
    /// </summary>
    public class O2DataModifiers
    {
        public O2DataModifiers()
        {
            Plate = new O2PlateCorrectionData();
        }

        public double Ksv { get; set; }
        /// <summary>Ksv corrected for a tray temperature other than 37 °C (used when DoKsvTempCorrection is set).</summary>
        public double CorrectedKsv { get; set; }
        public bool DoKsvTempCorrection { get; set; }
        public O2PlateCorrectionData Plate { get; set; }
        public double PlateVolume { get; set; }
        public double KVolume { get; set; }
        public O2CalculationMethod O2CalculationMethod { get; set; }
    }
}
