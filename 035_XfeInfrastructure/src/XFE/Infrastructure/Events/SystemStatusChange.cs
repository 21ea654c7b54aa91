namespace XFE.Infrastructure.Events
{
    /// <summary>A change of the system's status, with its text and the id it concerns.</summary>
    public class SystemStatusChange
    {
        public SystemStatusChange(SystemStatusChangeEventType status, string message = "", string id = "")
        {
            Status = status;
            Message = message;
            Id = id;
        }

        public SystemStatusChangeEventType Status { get; private set; }

        public string Message { get; private set; }

        public string Id { get; private set; }
    }
}
