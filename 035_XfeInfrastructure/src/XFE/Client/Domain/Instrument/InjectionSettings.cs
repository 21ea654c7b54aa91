/*
 * Holds one setting: the injection timeout, in seconds.
 */
namespace XFE.Client.Domain.Instrument
{
    /// <summary>The injection settings.</summary>
    public class InjectionSettings
    {
        public int timeoutInSeconds { get; set; }
    }
}
