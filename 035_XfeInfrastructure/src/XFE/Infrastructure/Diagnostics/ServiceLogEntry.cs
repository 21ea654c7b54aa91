namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>One entry of the service log: when, who (the field service engineer or the user) and what was done.</summary>
    public class ServiceLogEntry
    {
        public string Date { get; set; }

        public string FSE { get; set; }

        public string Service { get; set; }
    }
}
