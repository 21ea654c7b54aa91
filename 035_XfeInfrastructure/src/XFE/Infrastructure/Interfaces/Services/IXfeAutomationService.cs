namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The automation service as its host starts and stops it.</summary>
    public interface IXfeAutomationService
    {
        bool Start();

        bool Stop();

        bool IsRunning { get; }
    }
}
