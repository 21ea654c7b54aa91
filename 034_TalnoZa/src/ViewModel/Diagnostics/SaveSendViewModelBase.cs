/*
 * Builds a diagnostic zip archive on a background worker and either writes it to a removable drive
 * or emails it as an attachment. Two commands start the work, each with its own BackgroundWorker,
 * and one helper does the collecting for both; its boolean argument picks the destination and
 * which status property gets Pass or Fail. Busy flags are set when a command runs and cleared when
 * its worker completes, and every change re-evaluates the commands so closing and going home stay
 * disabled meanwhile. Once MEF has filled the imports, the instrument controller is resolved and
 * drive add/remove events refresh the save command.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using TalnoZa.ViewModel.Settings.Settings_Parts;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Diagnostics
{
    public abstract class SaveSendViewModelBase : TalnoZaViewModelBase, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Caps the Tests folder entries to the newest 250 .xlsx or .jpg files by last write time,
        /// so a long history does not bloat the archive.
        /// </summary>
        private const int NumberOfTestFilesToInclude = 250;

        [Import]
        private IXfeDriveManager _driveManager;
        
        [Import]
        private HomeViewModel _homeViewModel;

        [Import]
        private IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        private XFE.Infrastructure.Instrument.Controller.IInstrumentController _controller;

        [Import]
        protected IXFEServiceProxy ServiceProxy
        {
            // Uses the imported proxy when one was set, otherwise resolves one from the service
            // locator on first use and keeps it.
            get { return _serviceProxy ?? (_serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>()); }
            set { _serviceProxy = value; }
        }

        private IXFEServiceProxy _serviceProxy;

        protected SaveSendViewModelBase()
        {
            // Each command is paired with a worker whose completion handler clears the matching
            // busy flag.
            SendCommand = new RelayCommand(ExecuteSend, CanExecuteSend);
            _sendDiagnosticFilesWorker.DoWork += _sendDiagnosticFilesWorker_DoWork;
            _sendDiagnosticFilesWorker.RunWorkerCompleted += _sendDiagnosticFilesWorker_RunWorkerCompleted;

            SaveCommand = new RelayCommand(ExecuteSave, CanExecuteSave);
            _saveDiagnosticFilesWorker.DoWork += _saveDiagnosticFilesWorker_DoWork;
            _saveDiagnosticFilesWorker.RunWorkerCompleted += _saveDiagnosticFilesWorker_RunWorkerCompleted;

            GoToHomeCommand = new RelayCommand(ExecuteGoToHome, CanExecuteGoToHome);
        }

        private bool _isSaveBusy;
        public bool IsSaveBusy
        {
            get { return _isSaveBusy; }
            set
            {
                // Setting the same value again is a no-op; a real change raises notification and
                // refreshes all commands so Save, Send, Close and Go Home react to the running
                // job.
                if (_isSaveBusy != value)
                {
                    _isSaveBusy = value;
                    RaisePropertyChanged(() => IsSaveBusy);
                    UpdateCommands();
                }
            }
        }

        private bool _isSendBusy;
        public bool IsSendBusy
        {
            get { return _isSendBusy; }
            set
            {
                if (_isSendBusy != value)
                {
                    _isSendBusy = value;
                    RaisePropertyChanged(() => IsSendBusy);
                    UpdateCommands();
                }
            }
        }

        private TestSettingsStatus _saveStatus;
        public TestSettingsStatus SaveStatus
        {
            get { return _saveStatus; }
            set
            {
                if (_saveStatus != value)
                {
                    _saveStatus = value;
                    RaisePropertyChanged(() => SaveStatus);
                }
            }
        }

        private TestSettingsStatus _sendStatus;
        public TestSettingsStatus SendStatus
        {
            get { return _sendStatus; }
            set
            {
                if (_sendStatus != value)
                {
                    _sendStatus = value;
                    RaisePropertyChanged(() => SendStatus);
                }
            }
        }

        /// <summary>
        /// Clears busy flags and statuses each time the view is activated, so results from an
        /// earlier visit are not shown.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            IsSendBusy = IsSaveBusy = false;
            SaveStatus = SendStatus = TestSettingsStatus.None;
            UpdateCommands();
        }

        public override void UpdateCommands()
        {
            base.UpdateCommands();
            SaveCommand.OnCanExecuteChanged();
            SendCommand.OnCanExecuteChanged();
            CloseCurrentWindowCommand.OnCanExecuteChanged();
            GoToHomeCommand.OnCanExecuteChanged();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        readonly BackgroundWorker _sendDiagnosticFilesWorker = new BackgroundWorker();

        /// <summary>
        /// Runs on a worker thread. With saveToUsb true the archive goes to the first suggested
        /// drive if it is removable, otherwise it is saved under C:\Temp and mailed. Any exception
        /// ends in Fail for the matching status, and monitoring is resumed in both cases.
        /// </summary>
        private void SendDiagnosticFilesHelper(bool saveToUsb)
        {
            try
            {
                // Used in the archive name and mail subject when no controller was resolved.
                var serialNumber = "N/A";
                if (_controller != null)
                        serialNumber = _controller.InstrumentSerialNumber;

                // Monitoring is paused while files are read; a failure to pause is ignored so the
                // report is still built.
                try { ServiceProxy.PauseMonitoring = true; }
                catch (Exception) { }

                using (var zip = new ZipFile())
                {
                    DateTime timestamp = DateTime.Now;

                    //Compose Diagnostic Report
                    string logRoot = new DirectoryInfo(Application.CommonAppDataPath).Parent.FullName;
                    // logRoot is one level above the application's common data folder; shRoot is
                    // one more level up, plus the _sh folder, and ends with a separator for the
                    // Path.Combine below.
                    string shRoot = new DirectoryInfo(Application.CommonAppDataPath).Parent.Parent.FullName + "\\_sh\\";

                    var testsDir = Path.Combine(shRoot, "Tests");
                    if (Directory.Exists(testsDir))
                    {
                        //Add the most recent test result files
                        foreach (var file in Directory.GetFiles(testsDir, "*.*")
                            .Where(file => file.ToLower().EndsWith(".xlsx") || file.ToLower().EndsWith(".jpg"))
                            .ToList()
                            .OrderByDescending(x => File.GetLastWriteTimeUtc(x))
                            .Take(NumberOfTestFilesToInclude))
                        {
                            // Files go under a Tests folder inside the archive.
                            zip.AddItem(file, "Tests");
                        }
                    }

                    //Add latest site health files
                    if (Directory.Exists(shRoot))
                    {
                        // Only top-level files of shRoot are added at the archive root, so the
                        // Tests subfolder is not included a second time.
                        foreach (var file in Directory.GetFiles(shRoot, "*.*", SearchOption.TopDirectoryOnly))
                        {
                            zip.AddItem(file, "");
                        }
                    }

                    //Add all calibration data
                    string dataDrive = XFE.Infrastructure.XfeSettings.DataDirectory;
                    var calibrationDataDir = Path.Combine(dataDrive, "Calibration Data");
                    if (Directory.Exists(calibrationDataDir))
                    {
                        // DotNetZip places the directory's top-level entries at the archive root.
                        zip.AddDirectory(calibrationDataDir);
                    }

                    //Add the Logs folder and individual pieces
                    string logDir = logRoot + "\\Logs";
                    string winEventLog = logDir + "\\WindowsEventLog.log";
                    // The old event log file is deleted before the Logs folder is added so it is
                    // not included from there; a fresh one is written below and added at the root.
                    if (File.Exists(winEventLog)) File.Delete(winEventLog);
                    if (Directory.Exists(logDir))
                    {
                        zip.AddDirectory(logDir);
                    }

                    string cartridgeLocation = logRoot + @"\Data\Cartridges\CartridgeBarcodes.xml";
                    if (File.Exists(cartridgeLocation))
                    {
                        // DotNetZip reads these files only when Save runs, and closes each one
                        // after reading it.
                        zip.AddFile(cartridgeLocation, "");
                    }

                    string plateBarcodes = logRoot + @"\Data\Plates\PlateBarcodes.xml";
                    if (File.Exists(plateBarcodes))
                    {
                        zip.AddFile(plateBarcodes, "");
                    }

                    // Plain concatenation, so DataDirectory must end with a path separator for
                    // this to point inside it.
                    string configurationdat = dataDrive + @"configuration.dat";
                    if (File.Exists(configurationdat))
                    {
                        zip.AddFile(configurationdat, "");
                    }

                    string instrumentPersistanceDat = dataDrive + @"InstrumentConfiguration.xml";
                    if (File.Exists(instrumentPersistanceDat))
                    {
                        zip.AddFile(instrumentPersistanceDat, "");
                    }

                    //Write the Window Event Log entries to the file and onto the Zip file
                    var eventLogWriter = new StreamWriter(winEventLog);
                    var sb = new StringBuilder();
                    var appEventLog ="Application";
                    var eventLog = new EventLog
                    {
                        Log = appEventLog,
                        MachineName = Environment.MachineName
                    };
                    foreach (EventLogEntry entry in eventLog.Entries)
                    {
                        sb.Clear();
                        sb.Append("\tEntry: " + entry.Message);
                        eventLogWriter.WriteLine(sb.ToString());
                        eventLogWriter.WriteLine();
                    }
                    eventLogWriter.Close();
                    eventLogWriter.Dispose();
                    zip.AddFile(winEventLog, "");

                    //Capture the barcode reader image
                    if (!Directory.Exists(@"C:\Temp\")) Directory.CreateDirectory(@"C:\Temp\");

                    // The timestamp pattern runs year_month_day_hour_minute_second, taken once at
                    // the start so the image and the archive share it.
                    var barcodeImageName = "DiagnosticImage_" + timestamp.ToString("yyyy_MM_dd_HH_mm_ss") + ".jpg";
                    var savePathBarcodeImage = @"C:\Temp\" + barcodeImageName;

                    try
                    {
                        // A null controller or missing scanner throws here and is swallowed; the
                        // image is then simply absent.
                        _controller.ControllerBarcode.SnapBarcodeImage(savePathBarcodeImage);
                    }
                    catch (Exception)
                    {
                        //Ignore if the scanner is not available
                        //or any other errors
                    }
                    // Added only if the snapshot actually produced a file.
                    if (File.Exists(savePathBarcodeImage))
                    {
                        zip.AddFile(savePathBarcodeImage, "");
                    }
                    
                    //Final path for report 
                    var filename = "Diagnostic Report_" + timestamp.ToString("yyyy_MM_dd_HH_mm_ss_") + serialNumber + ".zip";
                    if (saveToUsb)
                    {
                        //Write out
                        var pathsToUsb = _driveManager.GetSuitableSaveLocation(false);
                        var savedToUsb = false;
                        if (pathsToUsb[0] != null && pathsToUsb.Length != 0)
                        {
                            // Only the first suggested location is used, and only when it is a
                            // removable drive. Otherwise nothing is saved and the status below
                            // reports Fail.
                            if (pathsToUsb[0] != null && pathsToUsb[0].DriveType == DriveType.Removable)
                            {
                                var savePath = pathsToUsb[0] + filename;

                                if (!string.IsNullOrWhiteSpace(savePath))
                                {
                                    zip.Save(savePath);
                                    savedToUsb = true;
                                }
                            }
                        }
                        // Reaching here without saving sends control to the catch below, which
                        // sets SaveStatus to Fail.
                        if (!savedToUsb)
                            throw new IOException("No removable drive was available to save the diagnostic report.");
                    }
                    else
                    {
                        // The zip is written to disk first because the attachment is built from
                        // that file path.
                        zip.Save(@"C:\Temp\" + filename);
                        // Recipient comes from program settings and sender from the configuration
                        // service.
                        var to = ProgramSettings.GetSetting("SupportEmail");
                        var from = ConfigurationService.Get<string>(ConfigurationSetting.EmailFromAddress);
                        TraceHelper.WriteInfo("Sending message {0} to: {1} from: {2}", "Diagnostic files", to, from);

                        //Attach and send email
                        using (MailMessage message = new MailMessage())
                        {
                            message.From = new MailAddress(from, "AlreTorSupport");
                            message.To.Add(to);
                            message.Subject = "Diagnostic Reports " + serialNumber;
                            message.IsBodyHtml = true; //to make message body as html  
                            var attachment = new Attachment(@"C:\Temp\" + filename);
                            message.Attachments.Add(attachment);

                            XFE.Infrastructure.SendMail.Send(message);
                        }
                    }
                }

                // Pass is only set after the using block has disposed the archive, i.e. after all
                // steps above succeeded.
                if (saveToUsb)
                {
                    SaveStatus = TestSettingsStatus.Pass;
                }
                else
                {
                    SendStatus = TestSettingsStatus.Pass;
                }
            }
            catch (Exception ex)
            {
                // The exception is handed to the shared handler and then reported only through the
                // status.
                ExceptionHelper.HandleException(ex);
                if (saveToUsb)
                {
                    SaveStatus = TestSettingsStatus.Fail;
                }
                else
                {
                    SendStatus = TestSettingsStatus.Fail;
                }
            }

            // Runs after both success and failure so monitoring is not left paused.
            try { ServiceProxy.PauseMonitoring = false; }
            catch (Exception) { }
        }

        public RelayCommand SaveCommand { get; private set; }

        readonly BackgroundWorker _saveDiagnosticFilesWorker = new BackgroundWorker();

        /// <summary>
        /// The busy flag is set even when a save is already running; that run's completion clears
        /// it. The status is only reset when a new run actually starts.
        /// </summary>
        private void ExecuteSave(object arg)
        {
            IsSaveBusy = true;
            if (!_saveDiagnosticFilesWorker.IsBusy)
            {
                SaveStatus = TestSettingsStatus.None;
                _saveDiagnosticFilesWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Queries drives on every evaluation: enabled only when more than one location is returned
        /// and the first one is a removable drive. Drive add/remove events re-trigger this check.
        /// </summary>
        private bool CanExecuteSave(object arg)
        {
            var locations = _driveManager.GetSuitableSaveLocation(false);
            return locations != null && locations.Length > 1 && (locations[0] != null
                        && locations[0].DriveType == DriveType.Removable);
        }

        private void _saveDiagnosticFilesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SendDiagnosticFilesHelper(true);
        }

        private void _saveDiagnosticFilesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsSaveBusy = false;
        }

        public RelayCommand SendCommand { get; private set; }

        private void ExecuteSend(object arg)
        {
            IsSendBusy = true;
            if (!_sendDiagnosticFilesWorker.IsBusy)
            {
                SendStatus = TestSettingsStatus.None;
                _sendDiagnosticFilesWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Closing is blocked while either save or send is running, in addition to the base rule.
        /// </summary>
        protected override bool CanExecuteCloseCurrentWindow(object arg)
        {
            return base.CanExecuteCloseCurrentWindow(arg) && !IsSendBusy && !IsSaveBusy;
        }

        private void _sendDiagnosticFilesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SendDiagnosticFilesHelper(false);
        }

        private void _sendDiagnosticFilesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsSendBusy = false;
        }

        /// <summary>
        /// Send is always enabled; ExecuteSend's IsBusy check prevents overlapping runs.
        /// </summary>
        private bool CanExecuteSend(object arg)
        {
            return true;
        }

        public RelayCommand GoToHomeCommand { get; private set; }

        /// <summary>
        /// Closes the dialog first, then switches the main view to home.
        /// </summary>
        private void ExecuteGoToHome(object arg)
        {
            CloseCurrentWindowCommand.Execute(arg);
            SetCurrentView(_homeViewModel, false);
        }

        private bool CanExecuteGoToHome(object arg)
        {
            return !IsSaveBusy && !IsSendBusy;
        }

        /// <summary>
        /// Called by MEF once imports are set, so the locator and event aggregator can be used
        /// here.
        /// </summary>
        public override void OnImportsSatisfied()
        {
            // get the controller
            var controllerToLoad = XFE.Infrastructure.XfeSettings.ControllerName;
            // In simulation mode "Sim" is appended unless the name already contains it, e.g. a
            // controller name X becomes XSim.
            if (XFE.Infrastructure.XfeSettings.IsSimulationMode && !(controllerToLoad.Contains("Sim")))
                controllerToLoad += "Sim";

            _controller = this.AppAndInstrumentLocator.GetController(controllerToLoad);
            // Subscribe to drive events so the save command reflects the available drives
            EventAggregator.GetEvent<LogicalDriveAdded>().Subscribe(e => SaveCommand.OnCanExecuteChanged(), ThreadOption.UIThread);
            // Handlers run on the UI thread, so the save command's can-execute change is raised
            // there.
            EventAggregator.GetEvent<LogicalDriveRemoved>().Subscribe(e => SaveCommand.OnCanExecuteChanged(), ThreadOption.UIThread);
        }
    }
}
