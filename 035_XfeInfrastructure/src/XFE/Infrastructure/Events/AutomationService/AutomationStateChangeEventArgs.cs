namespace XFE.Infrastructure.Events.AutomationService
{
    /// <summary>A request of the automation service to its host: what, the template's name where one is loaded, and a text.</summary>
    public class AutomationStateChangeEventArgs
    {
        public AutomationStateChangeEventArgs(AutomationStateChangeEventType type, string name, string message)
        {
            Type = type;
            Name = name;
            Message = message;
        }

        public AutomationStateChangeEventType Type { get; private set; }

        public string Name { get; private set; }

        public string Message { get; private set; }
    }
}
