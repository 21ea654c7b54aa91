namespace XFE.Client.Domain.Instrument
{
    /// <summary>The power (0-255) of the amber and blue status LEDs.</summary>
    public class PowerSettings
    {
        public int amberLEDPower { get; set; }

        public int blueLEDPower { get; set; }
    }
}
