namespace XFE.Client.Domain.Instrument
{
    /// <summary>The thermal tray's target temperature.</summary>
    public class TemperatureSettings
    {
        public double trayTargetTemperature { get; set; }
    }
}
