namespace XFE.Client.Domain.Assay.Protocol
{
    /// <summary>
    /// The calibration step: loads and calibrates the cartridge, then loads the plate when asked
    /// and equilibrates with the period's cycles when asked.
    /// </summary>
    public class CalibrationInstruction : MeasurementPeriod
    {
        public CalibrationInstruction()
        {
        }

        public CalibrationInstruction(CalibrationInstruction source) : base(source)
        {
            GetTargetsFromBarcode = source.GetTargetsFromBarcode;
            LoadPlateAfterCalibration = source.LoadPlateAfterCalibration;
            EqualibrateAfterCalibrate = source.EqualibrateAfterCalibrate;
            SkipPrecalibration = source.SkipPrecalibration;
        }

        public bool GetTargetsFromBarcode { get; set; }
        public bool LoadPlateAfterCalibration { get; set; }
        public bool EqualibrateAfterCalibrate { get; set; }
        public bool SkipPrecalibration { get; set; }
    }
}
