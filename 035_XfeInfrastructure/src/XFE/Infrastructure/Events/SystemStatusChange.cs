namespace XFE.Infrastructure.Events
{
    /// <summary>A change of the system's status, with its text and the id it concerns.</summary>
    public class SystemStatusChange
    {
        public SystemStatusChange(SystemStatusChangeEventType type, string information = "", string id = "")
        {
            Type = type;
            Information = information;
            Id = id;
        }

        public SystemStatusChangeEventType Type { get; private set; }

        public string Information { get; private set; }

        public string Id { get; private set; }
    }
}
