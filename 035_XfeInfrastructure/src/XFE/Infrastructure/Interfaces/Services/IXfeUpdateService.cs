namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Finds an update and runs it.</summary>
    public interface IXfeUpdateService
    {
        /// <summary>True when Start found an update to run.</summary>
        bool UpdatePending { get; }

        /// <summary>Looks for an update.</summary>
        void Start();

        void RunUpdate();
    }
}
