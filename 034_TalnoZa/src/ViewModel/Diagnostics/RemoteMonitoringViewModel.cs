/*
 * Dialog view model that starts a remote assistance session through IRemoteMonitoringService and
 * shows its progress. StartRemoteAssistance checks the network and the service, then passes
 * RemoteSessionProgressCallback to StartSession. The callback runs on the UI thread. It opens this
 * model as a dialog when the download begins, tracks the percentage, switches to a starting state,
 * and closes the dialog when the session key arrives or the session fails. A failure offers a
 * retry that calls StartRemoteAssistance again.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Commands;
using System.Windows;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Diagnostics;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(RemoteMonitoringViewModel))]
    public class RemoteMonitoringViewModel : TalnoZaViewModelBase
    {
        private long _percentageDownloaded;
        private bool _isDownloading;
        private bool _isStarting;

        [Import]
        private IRemoteMonitoringService _remoteMonitoringService;

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        public long PercentageDownloaded
        {
            get { return _percentageDownloaded; }
            set
            {
                // Equal values return early, so repeated progress reports raise no
                // PropertyChanged.
                if (_percentageDownloaded == value)
                {
                    return;
                }
                _percentageDownloaded = value;
                RaisePropertyChanged(() => PercentageDownloaded);
            }
        }

        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                if (_isDownloading == value)
                {
                    return;
                }
                _isDownloading = value;
                RaisePropertyChanged(() => IsDownloading);
            }
        }

        public bool IsStarting
        {
            get { return _isStarting; }
            set
            {
                if (_isStarting == value)
                {
                    return;
                }
                _isStarting = value;
                RaisePropertyChanged(() => IsStarting);
            }
        }

        public RelayCommand CancelDownloadCommand { get; private set; }

        private void ExecuteCancelDownload(object args)
        {
            // The service is told to cancel before the window closes.
            _remoteMonitoringService.CancelDownload();
            CloseCurrentWindowCommand.Execute(null);
        }

        private void RemoteSessionProgressCallback(ProgressStep step, long percent, string key)
        {
            if (NeedInvoke)
            {
                // the callback is not on the main thread, queue it to be run there
                BeginInvoke(() => RemoteSessionProgressCallback(step, percent, key));
                return;
            }

            try
            {
                TraceHelper.WriteInfo("Remote Session Progress Step: {0} Percent: {1}", step, percent);

                // The step is switched on by its integer value. Values other than -1, 0, 1, 80 and
                // 100 fall through with no change.
                switch ((int)step)
                {
                    case -1: // ProgressStep.Failed:
                        IsStarting = false;
                        IsDownloading = false;
                        TraceHelper.WriteInfo("Remote Session Failure");
                        CloseCurrentWindowCommand.Execute(null);
                        // Retry runs StartRemoteAssistance again, which re-checks the network and
                        // starts a new session with this same callback.
                        if (DialogService.WarningQuestion(GetUIString("DownloadFailed"),
                                    GetUIString("DownloadFailMessage"),
                                    GetUIString("Retry"),
                                    GetUIString("Cancel")) == true)
                        {
                            // try again
                            StartRemoteAssistance();
                        }
                        break;
                    case 0: // ProgressStep.GetSoftware
                        IsDownloading = true;
                        PercentageDownloaded = 0;
                        // The first progress step shows this view model itself as the progress
                        // dialog, starting at 0 percent.
                        TalnoZa.View.MiniChildWindow.Show(this);
                        break;
                    case 1: // ProgressStep.UpdateSoftware
                        // A percent of 100 ends the download phase and switches IsDownloading to
                        // IsStarting. Any other value only updates the percentage, e.g. 40 sets
                        // PercentageDownloaded to 40.
                        if (percent == 100) // finished downloading packet
                        {
                            IsDownloading = false;
                            IsStarting = true;
                        }
                        else
                        {
                            PercentageDownloaded = percent;
                        }
                        break;
                    case 100: // ProgressStep.GetKey
                        // The session key is written to the trace log and the dialog is closed.
                        TraceHelper.WriteInfo("Get Remote session key - Give this key to tech support " + key);
                        IsStarting = false;
                        CloseCurrentWindowCommand.Execute(null);
                        break;
                    case 80:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown while handling a step are handled here and not passed back to
                // the caller of the callback.
                ExceptionHelper.HandleException(ex);
            }
        }

        public void StartRemoteAssistance()
        {
            try
            {
                if (!XfeHelper.IsOnline())
                {
                    // if network isn't configured then just show the bare text
                    bool hasNetworked = ConfigurationService.Get<bool>(ConfigurationSetting.Network1_HasNetworked);
                    string ipStr = ConfigurationService.Get<string>(ConfigurationSetting.Network1_IP);

                    // Offline is split into two messages. NotConfigured is shown when the unit has
                    // never networked and the IP setting is blank or its first dot-separated part
                    // starts with "0". NotConnected is shown otherwise, including for any unit
                    // that has networked before.
                    if (!hasNetworked
                            && (string.IsNullOrWhiteSpace(ipStr)
                            || ipStr.Split('.').First().StartsWith("0")))
                    {
                        TraceHelper.WriteInfo("Remote Session requested but no network configured");
                        DialogService.Show(GetUIString("NetworkFailure"), GetUIString("NotConfigured"));
                    }
                    else
                    {
                        TraceHelper.WriteInfo("Remote Session requested but no network available");
                        DialogService.Show(GetUIString("NetworkFailure"), GetUIString("NotConnected"));
                    }
                    return;
                }

                // A null service ends the request with a ClientNotAvailable message before any
                // session is started.
                if (_remoteMonitoringService == null)
                {
                    TraceHelper.WriteInfo("Remote Session requested but no remote client available");
                    DialogService.Show(GetUIString("RemoteAssistance"), GetUIString("ClientNotAvailable"));
                    return;
                }

                _remoteMonitoringService.StartSession(RemoteSessionProgressCallback);
            }
            catch (Exception ex)
            {
                // Any exception while starting is handled and then followed by a ClientError
                // message.
                ExceptionHelper.HandleException(ex);
                DialogService.Show(GetUIString("RemoteAssistance"), GetUIString("ClientError"));
            }
        }

        public RemoteMonitoringViewModel()
            : base()
        {
            CancelDownloadCommand = new RelayCommand(ExecuteCancelDownload);
        }
    }
}
