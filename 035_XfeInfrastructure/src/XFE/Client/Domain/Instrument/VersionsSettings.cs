namespace XFE.Client.Domain.Instrument
{
    /// <summary>The firmware revisions and software version last seen.</summary>
    public class VersionsSettings
    {
        public double MainBoard { get; set; }

        public double EOBoard { get; set; }

        public double MotorBoard { get; set; }

        public string Version { get; set; }
    }
}
