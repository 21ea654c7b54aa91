namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// The environment an assay ran in: the tray set temperature, how far readings may stray from
    /// it, and the atmospheric pressure.
    /// </summary>
    public class EnvironmentDataModifiers
    {
        public double Temperature { get; set; }
        public double TemperatureTolerance { get; set; }
        public double AtmosphericPressure { get; set; }
    }
}
