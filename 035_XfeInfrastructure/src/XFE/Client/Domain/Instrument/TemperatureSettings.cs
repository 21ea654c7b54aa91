namespace XFE.Client.Domain.Instrument
{
    /// <summary>The thermal tray's target temperature and the environmental heater's offset above it.</summary>
    public class TemperatureSettings
    {
        public double trayTargetTemperature { get; set; }

        /// <summary>The XFe8 manifold heater's target above the tray target.</summary>
        public double manifoldTargetOffset { get; set; }

        public double environmentalTargetOffset { get; set; }
    }
}
