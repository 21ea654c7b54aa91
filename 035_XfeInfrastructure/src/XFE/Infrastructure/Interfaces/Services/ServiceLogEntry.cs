namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>One line of the metrics log's service record: when, who, what.</summary>
    public class ServiceLogEntry
    {
        public string Date { get; set; }

        public string FSE { get; set; }

        public string Service { get; set; }
    }
}
