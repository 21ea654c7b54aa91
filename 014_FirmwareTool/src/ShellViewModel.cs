/*
 * Runs a firmware-update window. It connects to an instrument through a service-located
 * InstrumentManager, uploads a firmware file, reports progress, and ends the application with an
 * exit code. The constructor reads the command line first, then starts the initializer worker,
 * which calls Initialize repeatedly until a connection succeeds. When that worker finishes and a
 * firmware file is already set, the updater worker starts the upload at once; otherwise the upload
 * waits for UpdateFirmware. Progress and results arrive through a FirmwareLoadEvent subscription
 * handled by OnFirmwareLoadEvent, which updates the bound properties and shuts the application
 * down on most outcomes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace FirmwareTool
{
    /// <summary>
    /// Each setter returns early when the value is unchanged, so PropertyChanged fires only for
    /// real changes.
    /// </summary>
    public class ShellViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs the upload off the calling thread. It is started by UpdateFirmware, or
        /// automatically when initialization completes with FirmwareFile set.
        /// </summary>
        private readonly BackgroundWorker _updaterworker = new BackgroundWorker();
        /// <summary>
        /// Started once, from the constructor; its DoWork loops until a connection is made.
        /// </summary>
        private readonly BackgroundWorker _initializerworker = new BackgroundWorker();

        /// <summary>
        /// Set only by Initialize; the initializer loop in _initializerworker_DoWork ends only once
        /// this is true.
        /// </summary>
        private bool _initialized;

        private string _firmwarefile;
        private bool _anyversion;
        private string _sn;
        private string _fv;
        private string _xstate;
        /// <summary>
        /// Starts at 100 so a progress maximum exists before a Count event replaces it with the
        /// real line count.
        /// </summary>
        private int _totallines = 100;
        public int _curline;
        private bool _busy;

        public InstrumentManager Imgr { get; set; }

        public string FirmwareFile
        {
            get { return _firmwarefile; }
            set
            {
                // CompareOrdinal returns 0 for two nulls, so assigning null over null raises
                // nothing, while null versus empty string still counts as a change.
                if (string.CompareOrdinal(_firmwarefile, value) == 0)
                {
                    return;
                }

                _firmwarefile = value;

                RaisePropertyChanged(() => FirmwareFile);
            }
        }

        public bool AnyVersion
        {
            get { return _anyversion; }
            set
            {
                // The XOR is false when both values are equal, so the negation returns early: true
                // ^ true gives false, which skips the notification.
                if (!(_anyversion ^ value))
                {
                    return;
                }

                _anyversion = value;

                RaisePropertyChanged(() => AnyVersion);
            }
        }

        public string SerialNumber
        {
            get { return _sn; }
            set
            {
                if (string.CompareOrdinal(_sn, value) == 0)
                {
                    return;
                }

                _sn = value;

                RaisePropertyChanged(() => SerialNumber);
            }
        }

        public string FirmwareVersion
        {
            get { return _fv; }
            set
            {
                if (string.CompareOrdinal(_fv, value) == 0)
                {
                    return;
                }

                _fv = value;

                RaisePropertyChanged(() => FirmwareVersion);
            }
        }

        public string ConnectionState
        {
            get { return _xstate; }
            set
            {
                if (string.CompareOrdinal(_xstate, value) == 0)
                {
                    return;
                }

                _xstate = value;

                RaisePropertyChanged(() => ConnectionState);
            }
        }

        public int TotalLines
        {
            get { return _totallines; }
            set
            {
                if (_totallines == value)
                {
                    return;
                }

                _totallines = value;

                RaisePropertyChanged(() => TotalLines);
            }
        }

        public int CurrentLine
        {
            get { return _curline; }
            set
            {
                if (_curline == value)
                {
                    return;
                }

                _curline = value;

                RaisePropertyChanged(() => CurrentLine);
            }
        }

        private bool _browseable = true;
        /// <summary>
        /// Cleared when a firmware file comes from the command line. Its value also decides whether
        /// the FwNotNewer outcome shuts the application down.
        /// </summary>
        public bool Browseable
        {
            get { return _browseable; }
            private set
            {
                if (!(_browseable ^ value))
                {
                    return;
                }

                _browseable = value;

                RaisePropertyChanged(() => Browseable);
            }
        }

        private bool _exitable = true;
        /// <summary>
        /// Cleared together with Browseable when a firmware file is supplied on the command line.
        /// </summary>
        public bool Exitable
        {
            get { return _exitable; }
            private set
            {
                if (!(_exitable ^ value))
                {
                    return;
                }

                _exitable = value;

                RaisePropertyChanged(() => Exitable);
            }
        }

        private bool _interactive = true;
        /// <summary>
        /// False after a /s or -s argument; it suppresses the upload result dialogs but not the
        /// connection retry dialog in Initialize.
        /// </summary>
        public bool Interactive
        {
            get { return _interactive; }
            private set
            {
                if (!(_interactive ^ value))
                {
                    return;
                }

                _interactive = value;

                RaisePropertyChanged(() => Interactive);
            }
        }

        public bool Busy
        {
            get { return _busy; }
            private set
            {
                if (!(_busy ^ value))
                {
                    return;
                }

                _busy = value;

                RaisePropertyChanged(() => Busy);
                // CanExit has no setter and is derived from _busy, so its change is announced here
                // alongside Busy.
                RaisePropertyChanged(() => CanExit);
            }
        }

        public string ToolVersion
        {
            get
            {
                // GetEntryAssembly can return null when the process was started from unmanaged
                // code; the calling assembly's file is then used instead.
                var ver = FileVersionInfo.GetVersionInfo((Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).Location).FileVersion;
                return ver;
            }
        }

        public bool CanExit
        {
            get { return !_busy; }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // instance, even if a handler unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            // A null array throws; an empty array raises no events.
            if (propertyNames == null)
                throw new ArgumentNullException("propertyNames");

            foreach (var name in propertyNames)
            {
                RaisePropertyChanged(name);
            }
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // The name is read from the lambda body, so () => FirmwareFile raises "FirmwareFile"
            // and stays correct if the property is renamed.
            var propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// ParseCommandLine runs before the workers start, so a file given on the command line is
        /// set before the initializer's completion handler checks FirmwareFile.
        /// </summary>
        public ShellViewModel()
        {
            // Default Property Values
            ParseCommandLine();

            ConnectionState = "Offline";
            SerialNumber = string.Empty;
            FirmwareVersion = string.Empty;

            // Handlers are attached before RunWorkerAsync so neither DoWork nor completion can be
            // missed.
            _updaterworker.DoWork += UpdaterworkerOnDoWork;
            _updaterworker.RunWorkerCompleted += UpdaterworkerOnRunWorkerCompleted;
            _initializerworker.DoWork += _initializerworker_DoWork;
            _initializerworker.RunWorkerCompleted += _initializerworker_RunWorkerCompleted;

            _initializerworker.RunWorkerAsync();
        }

        public void UpdateFirmware()
        {
            // BackgroundWorker throws InvalidOperationException if this is called while an upload
            // is still running.
            _updaterworker.RunWorkerAsync();
        }

        /// <summary>
        /// Called from the initializer worker, so it runs off the UI thread, and any shutdown must
        /// go through the dispatcher.
        /// </summary>
        public void Initialize()
        {
            Busy = true;

            Imgr = ServiceLocator.Current.GetInstance<InstrumentManager>();
            bool connected = Imgr.InitializeInstrument();

            var ea = ServiceLocator.Current.GetInstance<IEventAggregator>();
            var idialog = ServiceLocator.Current.GetInstance<IDialogService>();

            // Unsubscribing first keeps exactly one handler even though every retry pass
            // subscribes again.
            ea.GetEvent<FirmwareLoadEvent>().Unsubscribe(OnFirmwareLoadEvent);
            ea.GetEvent<FirmwareLoadEvent>().Subscribe(OnFirmwareLoadEvent);

            var controller = Imgr.GetController();

            // Ready only when the instrument connected: a controller can have been chosen for an instrument
            // that then did not connect.
            if (connected && controller != null)
            {
                SerialNumber = Imgr.GetController().InstrumentSerialNumber;
                FirmwareVersion = Imgr.GetFirmwareVersion();

                ConnectionState = "Ready";

                // Ends the retry loop in _initializerworker_DoWork.
                _initialized = true;
            }
            else
            {
                ConnectionState = "No Connection";
                _initialized = false;

                // Shown whether or not Interactive is set. Yes leaves _initialized false, so the
                // loop calls Initialize again.
                var result  = idialog.ShowOnDesktop(
                    "Unable to Connect",
                    "The Firmware Tool was not able to connect to your XFe analyzer. Please verify that the XFe analyzer is powered on, that it is connected to XFe Controller PC, and that Wave is not currently running on the Controller PC. Would you like to retry connection? Select No to exit.",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Asterisk);

                if (result == MessageBoxResult.No)
                {
                    // Exit code 1 marks a connection failure; the call is marshalled because this
                    // method runs on a worker thread.
                    Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown(1));
                }
            }
        }

        private void ParseCommandLine()
        {
            var args = Environment.GetCommandLineArgs();
            // Index 0 is the program path, so only the real arguments are scanned.
            for (int ix = 1; ix < args.Length; ix++)
            {
                // The switch is matched case-insensitively, so /S and -s both select silent mode.
                if (string.Compare(args[ix], "/s", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(args[ix], "-s", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    Interactive = false;
                }
                else
                {
                    try
                    {
                        // Any other argument is taken as a firmware file path. When several are
                        // given, the last existing one wins. A malformed path makes FileInfo
                        // throw; the catch reports it, and parsing continues.
                        var finfo = new FileInfo(args[ix]);
                        if (!finfo.Exists)
                        {
                            TraceHelper.WriteError("User supplied file not found " + args[ix]);
                            // Exit code 2 distinguishes a missing command-line file from the exit
                            // code 1 failures elsewhere.
                            Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown(2));
                        }
                        else
                        {
                            // A supplied file locks file selection and exit, since the upload
                            // starts on its own after initialization.
                            Browseable = false;
                            Exitable = false;
                            FirmwareFile = args[ix];
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleException(ex, "While attempting to read " + args[ix]);
                    }
                }
            }
        }

        private void _initializerworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Without a file, the tool waits for UpdateFirmware to be called.
            if (!string.IsNullOrEmpty(FirmwareFile))
            {
                _updaterworker.RunWorkerAsync();
            }
        }

        private void _initializerworker_DoWork(object sender, DoWorkEventArgs e)
        {
            IInstrumentController controller;

            // Retries until the instrument is connected. Each pass re-initializes the instrument and
            // may show the retry dialog again.
            do
            {
                // Each pass re-resolves the manager and may show the retry dialog again.
                Initialize();
                controller = Imgr?.GetController();

            } while (!_initialized);

            // Busy is cleared only after a successful connection; Initialize set it at the start
            // of every pass.
            Busy = false;
        }

        private void UpdaterworkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            // Runs whether or not DoWork threw, so the busy state is always released.
            Busy = false;

            // Error is non-null only when DoWork threw. That case logs through ExceptionHelper and
            // exits with code 1.
            if (runWorkerCompletedEventArgs.Error != null)
            {
                ConnectionState = "Error";
                ExceptionHelper.HandleException(runWorkerCompletedEventArgs.Error, "While attempting to upload " + FirmwareFile);
                Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown(1));
            }
        }

        private void UpdaterworkerOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Relies on Imgr having been set by a successful Initialize.
            var controller = Imgr.GetController();

            // Set from the worker thread, so these PropertyChanged events are raised on that
            // thread.
            Busy = true;

            // A true return takes the failure path below with exit code 1. On a false return this
            // method does nothing more, and the result is reported through FirmwareLoadEvent
            // instead.
            bool result = controller.LoadFirmwareFile(FirmwareFile, false);

            if (result)
            {
                if (Interactive)
                {
                    var idialog = ServiceLocator.Current.GetInstance<IDialogService>();
                    idialog?.ShowOnDesktop("Update Failed", 
                                                        "Firmware Update failed. Please contact Agilent Technical Support.\r\nError: Compatibility",
                                                        MessageBoxButton.OK, 
                                                        MessageBoxImage.Asterisk);
                    idialog?.ShowOnDesktop(string.Empty, "The Firmware Tool will now exit.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

                TraceHelper.WriteError("LoadFirmwareFile() returned true. Get to the choppah!");

                Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown(1));
            }
        }

        /// <summary>
        /// e.Type picks the outcome, and e.Info carries a different value per type: a line count, a
        /// line number, or an error code.
        /// </summary>
        private void OnFirmwareLoadEvent(LoadFirmwareChange e)
        {
            var idialog = ServiceLocator.Current.GetInstance<IDialogService>();

            switch (e.Type)
            {
                case LoadFirmwareChangeType.Count:
                    TraceHelper.WriteInfo("Starting Upload of " + FirmwareFile);
                    ConnectionState = "Uploading";
                    // For example, Count with Info 250 followed by InProgress with Info 125 shows
                    // the upload half done.
                    TotalLines = e.Info;

                    break;

                case LoadFirmwareChangeType.InProgress:
                    TraceHelper.WriteInfo($"Uploaded line {e.Info}");
                    CurrentLine = e.Info;

                    break;

                case LoadFirmwareChangeType.Completed:
                    ConnectionState = "Complete";

                    if (Interactive && idialog != null)
                    {
                        idialog.ShowOnDesktop("Update Complete", "Firmware Update complete. The Firmware Tool will now exit.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    TraceHelper.WriteInfo("Upload of " + FirmwareFile + " completed. The Firmware Tool will now exit.");

                    // Shutdown with no argument exits with code 0, unlike the error paths, which
                    // use 1.
                    Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());

                    break;

                case LoadFirmwareChangeType.Error:
                    ConnectionState = "Error";

                    if (Interactive)
                    {
                        idialog?.ShowOnDesktop("Update Failed", 
                                                            $"Firmware Update failed. Please contact Agilent Technical Support.\r\nError: {(LoadFirmwareErrors)e.Info}", 
                                                            MessageBoxButton.OK, 
                                                            MessageBoxImage.Asterisk);

                        idialog?.ShowOnDesktop(string.Empty, "The Firmware Tool will now exit.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    TraceHelper.WriteError($"Error : {(LoadFirmwareErrors)e.Info}");

                    Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown(1));

                    break;

                case LoadFirmwareChangeType.LoadingDefaultValues:
                    // Treated as a successful upload that needs a power cycle, so it exits with
                    // code 0.
                    ConnectionState = "Update Complete";

                    TraceHelper.WriteWarning("User needs to cycle power.");

                    if (Interactive)
                    {
                        idialog?.ShowOnDesktop("Upload Complete", "Upload complete. Please power off your XFe analyzer, wait ten seconds, and power it on again.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        idialog?.ShowOnDesktop(string.Empty, "The Firmware Tool will now exit.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());

                    break;

                case LoadFirmwareChangeType.FwNotNewer:
                    ConnectionState = "Upload Aborted";

                    TraceHelper.WriteWarning("Downgrade not yet supported.");

                    if (Interactive && idialog != null)
                    {
                        idialog.ShowOnDesktop("Upload Aborted", "Firmware has already been upgraded to version " + FirmwareVersion + ". The Firmware Tool will now exit.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    // Shuts down only when the file came from the command line; otherwise the
                    // application keeps running.
                    if (!Browseable)
                    {
                        Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());
                    }

                    break;
            }
        }
    }
}
