namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>Sets the tray heater: its target temperature (°C) and whether it is on.</summary>
    public class TemperatureCommand : InstrumentCommandBase
    {
        public double Target { get; set; }

        public bool HeaterStatus { get; set; }
    }
}
