using System;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Remote assistance: downloads the session client and gives the session key.</summary>
    public interface IRemoteMonitoringService
    {
        /// <summary>Starts a session; progress reports the step, the bytes (or percent) done, and a text (the key at GetKey).</summary>
        void StartSession(Action<ProgressStep, long, string> progress);

        void CancelDownload();

        void CloseSession();
    }
}
