/*
 * Holds one value: the instrument's serial number.
 */
namespace XFE.Client.Domain.Instrument
{
    /// <summary>The instrument's identity.</summary>
    public class InstrumentManifest
    {
        public string serialNumber { get; set; }
    }
}
