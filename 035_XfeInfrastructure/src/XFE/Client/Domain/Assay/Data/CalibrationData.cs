namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// One entry of the calibration data file: the cartridge and its O2, CO2 and pH calibrations
    /// (null for an analyte the cartridge does not have).
    /// </summary>
    public class CalibrationData
    {
        public string CartridgeSerial { get; set; }
        public string CartridgeLot { get; set; }
        public AnalyteCalibration O2Data { get; set; }
        public AnalyteCalibration CO2Data { get; set; }
        public AnalyteCalibration PHData { get; set; }
    }
}
