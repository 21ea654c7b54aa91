/*
 * Runs a download-then-launch sequence driven by WebClient events. StartSession reports
 * GetSoftware and starts the download, and progress events report UpdateSoftware. The completion
 * handler either reports Failed or calls Run, which starts the client and reports its first output
 * line. The fields keep the download and the process so that CancelDownload and CloseSession can
 * reach them later.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// Remote assistance: downloads the support client from the address in the RemoteAssistanceClientUrl appSetting
    /// into RemoteAssistance under the data directory (GetSoftware, then UpdateSoftware with the percent done), starts
    /// it (StartSoftware) and gives the session key, the first line the client prints (GetKey); Failed when a step
    /// fails. CloseSession ends the client.
    /// </summary>
    [Export(typeof(IRemoteMonitoringService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RemoteMonitoringService : IRemoteMonitoringService
    {
        private WebClient _download;
        private Process _session;

        public void StartSession(Action<ProgressStep, long, string> progress)
        {
            var url = new Uri(ProgramSettings.GetSetting("RemoteAssistanceClientUrl"));
            // The client file takes its name from the address path; CreateDirectory also returns a
            // directory that already exists.
            string client = Path.Combine(Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "RemoteAssistance")).FullName,
                Path.GetFileName(url.LocalPath));
            // Each call replaces the field, so CancelDownload reaches only the latest download.
            _download = new WebClient();
            _download.DownloadProgressChanged += (sender, e) => progress(ProgressStep.UpdateSoftware, e.ProgressPercentage, null);
            _download.DownloadFileCompleted += (sender, e) =>
            {
                // Cancelling also ends in Failed, after the trace.
                if (e.Cancelled || e.Error != null)
                {
                    TraceHelper.WriteError("RemoteMonitoringService; download of {0}: {1}", url, e.Cancelled ? "cancelled" : e.Error.Message);
                    progress(ProgressStep.Failed, 0, null);
                    return;
                }
                progress(ProgressStep.UpdateSoftware, 100, null);
                Run(client, progress);
            };
            progress(ProgressStep.GetSoftware, 0, null);
            _download.DownloadFileAsync(url, client);
        }

        private void Run(string client, Action<ProgressStep, long, string> progress)
        {
            try
            {
                progress(ProgressStep.StartSoftware, 0, null);
                _session = Process.Start(new ProcessStartInfo(client) { UseShellExecute = false, RedirectStandardOutput = true });
                // Reading the output needs redirection, which needs UseShellExecute false.
                // ReadLine blocks until a line comes, and null (output ended first) reports
                // Failed.
                string key = _session.StandardOutput.ReadLine();
                progress(key == null ? ProgressStep.Failed : ProgressStep.GetKey, 100, key);
            }
            catch (Exception ex)
            {
                // Failures to start or read are traced and reported as Failed instead of escaping
                // the event handler.
                TraceHelper.WriteError("RemoteMonitoringService; starting {0}: {1}", client, ex.Message);
                progress(ProgressStep.Failed, 0, null);
            }
        }

        public void CancelDownload()
        {
            if (_download != null)
                _download.CancelAsync();
        }

        public void CloseSession()
        {
            if (_session != null && !_session.HasExited)
                _session.Kill();
            _session = null;
        }
    }
}
