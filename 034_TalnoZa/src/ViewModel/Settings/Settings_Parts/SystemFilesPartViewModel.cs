/*
 * Settings part that gathers diagnostic files into one zip archive and either saves it to a
 * removable drive or emails it to a support address. Each of the two commands starts its own
 * BackgroundWorker. That worker's handlers are attached just before the run and removed on
 * completion. Both workers call SendDiagnosticFilesHelper and differ only in its saveToUsb flag.
 * Busy flags are mirrored into the shared SettingsViewModel and re-query command states, while the
 * Pass or Fail status properties report each outcome. Drive add and remove events re-evaluate
 * whether saving is allowed.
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
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Instrument.Controller;
using Ionic.Zip;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using System.Windows.Resources;
using XFE.Infrastructure.Diagnostics;
using TalnoZa.Interfaces;
using Microsoft.Practices.ServiceLocation;

// ReSharper disable InconsistentNaming

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
	/// <summary>
	/// Exported as a settings part with order key "1"; NonShared gives each importer its own
	/// instance, so each instance has its own workers, busy flags and statuses.
	/// </summary>
	[Export(typeof(IXFpSettingsPart))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
    [ExportOrderMap("1")]
	public class SystemFilesPartViewModel : TalnoZaViewModelBase, IXFpSettingsPart
	{
		#region Constants

		/// <summary>
		/// Caps how many test files go into the archive: with 400 matching .xlsx or .jpg files in
		/// Tests, only the 250 with the newest write times are zipped.
		/// </summary>
		private const int NumberOfTestFilesToInclude = 250;

		#endregion

		#region Private ReadOnly Fields

		/// <summary>
		/// One worker per kind of run, so a save and an email each keep their own IsBusy check and
		/// their own completion handler.
		/// </summary>
		private readonly BackgroundWorker _sendDiagnosticFilesWorker = new BackgroundWorker();
		private readonly BackgroundWorker _saveDiagnosticFilesWorker = new BackgroundWorker();

		#endregion

		#region Private Fields

		private bool _isSaveBusy;
		private bool _isSendBusy;
		private TestSettingsStatus _saveStatus;
		private TestSettingsStatus _sendStatus;

		[Import]
		private XFE.Infrastructure.Interfaces.Services.IXfeDriveManager _driveManager;
		private bool _selected;
		/// <summary>
		/// Set in OnImportsSatisfied; while null, the serial stays "N/A" and the barcode image snap
		/// fails inside its own empty catch.
		/// </summary>
		private IInstrumentController _controller;
		private IXFEServiceProxy _serviceProxy;

		/// <summary>
		/// Shared settings view model whose IsBusy is written by both busy-flag setters of this
		/// part.
		/// </summary>
		[Import]
		private SettingsViewModel _settingsViewModel;

		#endregion

		#region Constructors

		public SystemFilesPartViewModel()
		{
            SendSystemFiles = new RelayCommand(ExecuteSendSystemFiles, CanSendSystemFiles);
            EmailSystemFiles = new RelayCommand(ExecuteEmailSystemFiles, CanEmailSystemFiles);
		}

		/// <summary>
		/// Handlers are attached just before each run and removed in the completion handler, so
		/// repeated runs never stack a second copy of them.
		/// </summary>
		private void SaveWorkerSubscribe()
		{
			_saveDiagnosticFilesWorker.DoWork += _saveDiagnosticFilesWorker_DoWork;
			_saveDiagnosticFilesWorker.RunWorkerCompleted += _saveDiagnosticFilesWorker_RunWorkerCompleted;
		}

		private void SaveWorkerUnSubscribe()
		{
			_saveDiagnosticFilesWorker.DoWork -= _saveDiagnosticFilesWorker_DoWork;
			_saveDiagnosticFilesWorker.RunWorkerCompleted -= _saveDiagnosticFilesWorker_RunWorkerCompleted;
		}

		private void SendWorkerSubscribe()
		{
			_sendDiagnosticFilesWorker.DoWork += _sendDiagnosticFilesWorker_DoWork;
			_sendDiagnosticFilesWorker.RunWorkerCompleted += _sendDiagnosticFilesWorker_RunWorkerCompleted;
		}

		private void SendWorkerUnSubscribe()
		{
			_sendDiagnosticFilesWorker.DoWork -= _sendDiagnosticFilesWorker_DoWork;
			_sendDiagnosticFilesWorker.RunWorkerCompleted -= _sendDiagnosticFilesWorker_RunWorkerCompleted;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Notifies and re-queries command states only on a real change, but writes through to the
		/// settings IsBusy on every set; IsSendBusy does the same, so that flag holds whichever of
		/// the two was set last.
		/// </summary>
		public bool IsSaveBusy
		{
			get
			{
				return _isSaveBusy;
			}
			set
			{
				if (_isSaveBusy != value)
				{
					_isSaveBusy = value;
					RaisePropertyChanged(() => IsSaveBusy);
					UpdateCommands();
				}
				_settingsViewModel.IsBusy = value;
			}
		}

		public bool IsSendBusy
		{
			get
			{
				return _isSendBusy;
			}
			set
			{
				if (_isSendBusy != value)
				{
					_isSendBusy = value;
					RaisePropertyChanged(() => IsSendBusy);
					UpdateCommands();
				}
				_settingsViewModel.IsBusy = value;
			}
		}

		/// <summary>
		/// Reset to None before a save run and set to Pass or Fail at the end of
		/// SendDiagnosticFilesHelper.
		/// </summary>
		public TestSettingsStatus SaveStatus
		{
			get
			{
				return _saveStatus;
			}
			set
			{
				if (_saveStatus != value)
				{
					_saveStatus = value;
					RaisePropertyChanged(() => SaveStatus);
				}
			}
		}

		public TestSettingsStatus SendStatus
		{
			get
			{
				return _sendStatus;
			}
			set
			{
				if (_sendStatus != value)
				{
					_sendStatus = value;
					RaisePropertyChanged(() => SendStatus);
				}
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Runs on a worker thread; passing true selects the removable-drive branch of the helper.
		/// </summary>
		private void _saveDiagnosticFilesWorker_DoWork(object sender, DoWorkEventArgs e)
		{
            SendDiagnosticFilesHelper(true);
		}

		/// <summary>
		/// Raised after DoWork ends; the helper catches its own exceptions, so this always clears
		/// busy and detaches handlers for the next run to attach afresh.
		/// </summary>
		private void _saveDiagnosticFilesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			IsSaveBusy = false;
			SaveWorkerUnSubscribe();
		}

		private void _sendDiagnosticFilesWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			SendDiagnosticFilesHelper(false);
		}

		private void _sendDiagnosticFilesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			IsSendBusy = false;
			SendWorkerUnSubscribe();
		}
        #endregion Private Methods

        #region SendSystemFiles

        /// <summary>
        /// This command runs the save worker, which writes the archive to a removable drive rather
        /// than mailing it.
        /// </summary>
        public RelayCommand SendSystemFiles { get; private set; }

        /// <summary>
        /// True only when the security service permits SendSystemFiles and the drive manager
        /// returns more than one location whose first entry is a removable drive: two entries with
        /// a removable first gives true, one entry gives false. If the drive query throws, the
        /// permission result alone is returned.
        /// </summary>
        public virtual bool CanSendSystemFiles(object arg)
        {
            var result = false;
            try
            {
                if (SecurityService != null)
                    if (SecurityService.CanDo("SendSystemFiles"))
                    {
                        result = true;
                    }
                // return true, only if permitted and a valid removable drive is found
                var results = _driveManager.GetSuitableSaveLocation(false);
                return result && results != null && results.Length > 1 && 
                    results[0] != null &&
                    results[0].DriveType == DriveType.Removable;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }


        public virtual void ExecuteSendSystemFiles(object arg)
        {
            try
            {
                // The busy flag is raised before the worker check, so a call during a running save
                // leaves it busy without starting a second run.
                IsSaveBusy = true;
                
                if (_saveDiagnosticFilesWorker.IsBusy == false)
                {
                    SaveWorkerSubscribe();
                    // Clears any earlier Pass or Fail so the view shows only this run's result.
                    SaveStatus = TestSettingsStatus.None;
                    _saveDiagnosticFilesWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }
        #endregion SendSystemFiles

        #region EmailSystemFiles

        public RelayCommand EmailSystemFiles { get; private set; }

        /// <summary>
        /// Depends only on the EmailSystemFiles permission; a null security service or a thrown
        /// error gives false.
        /// </summary>
        public virtual bool CanEmailSystemFiles(object arg)
        {
            var result = false;
            try
            {
                if (SecurityService != null)
                    if (SecurityService.CanDo("EmailSystemFiles"))
                    {
                        result = true;
                    }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }


        public virtual void ExecuteEmailSystemFiles(object arg)
        {
            try
            {
                // A null from address throws on Length and is shown by the catch; an empty one
                // shows the warning and returns before the busy flag is raised.
                if (ConfigurationService.Get<String>(ConfigurationSetting.EmailFromAddress).Length == 0)
                {
                    DialogService.ShowWarning("Email System Files",
                        "To use this feature, please configure the instrument for Email under  Settings > System Settings > Email.", "Ok");
                    return;
                }
                IsSendBusy = true;

                if (_sendDiagnosticFilesWorker.IsBusy == false)
                {
                    SendWorkerSubscribe();
                    SendStatus = TestSettingsStatus.None;
                    _sendDiagnosticFilesWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }
        #endregion EmailSystemFiles

        #region IXFpSettingsPart Members

		public bool IsHidden
        {
            get { return false; }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public bool Enabled
        {
            get { return true; }
        }

		public string Header
        {
            get { return "System"; }
        }

		public string Header2
        {
			get { return "Files"; }
        }

        public string Icon
        {
            get { return "System_File_Settings_Icon"; }
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        #endregion

		public bool CanExit()
		{
			return true;
		}

		#region Subscriber to logical drive events

		#region Getting the controller reference

		/// <summary>
		/// Resolves the instrument controller and subscribes to drive events. In simulation mode
		/// "Sim" is appended unless the name already contains it, so a name X becomes XSim and
		/// XSimA stays as is. Drive events are handled on the UI thread and only re-query the save
		/// command, whose answer depends on the current drives.
		/// </summary>
		public override void OnImportsSatisfied()
		{
			// Setup the backend controller
			var controllerName = XfeSettings.ControllerName;
			if (XfeSettings.IsSimulationMode)
				if (!controllerName.Contains("Sim"))
					controllerName = controllerName + "Sim";
			_controller = AppAndInstrumentLocator.GetController(controllerName);

			// Subscribe to the EventAggregator to listen for drive change events
			EventAggregator.GetEvent<LogicalDriveAdded>().Subscribe(
				e =>
				{
					SendSystemFiles.OnCanExecuteChanged();
				},
				ThreadOption.UIThread);

			EventAggregator.GetEvent<LogicalDriveRemoved>().Subscribe(
				e =>
				{
					SendSystemFiles.OnCanExecuteChanged();
				},
				ThreadOption.UIThread);
		}

		#endregion // Getting the controller reference

		[Import]
		private IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

		#endregion // Subscriber to logical drive events

		#region Properties

		[Import]
		protected IXFEServiceProxy ServiceProxy
		{
			// Falls back to the service locator when the import has not set a value, and caches
			// the result for later calls.
			get { return _serviceProxy ?? (_serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>()); }
			set { _serviceProxy = value; }
		}

		#endregion

		/// <summary>
		/// Monitoring on the service proxy is paused for the whole run and resumed at the end on
		/// success or failure; errors while pausing or resuming are ignored. Any other exception is
		/// logged and sets the status of the chosen mode to Fail; otherwise it becomes Pass.
		/// </summary>
		private void SendDiagnosticFilesHelper(Boolean saveToUsb)
		{
			try
			{
				var cartSerial = "N/A";
				if (_controller != null)
					cartSerial = _controller.InstrumentSerialNumber;
				try
				{
					ServiceProxy.PauseMonitoring = true;
				}
				catch (Exception)
				{
				}
				using (var zip = new ZipFile())
				{
					var now = DateTime.Now;
					// Application.CommonAppDataPath ends in a product version folder, so one
					// Parent drops the version and two Parents reach the folder that holds _sh.
					var commonAppDataPath = new DirectoryInfo(Application.CommonAppDataPath).Parent.FullName;
					var csdAppDataPath = new DirectoryInfo(Application.CommonAppDataPath).Parent.Parent.FullName + @"\_sh\";
					// .zip up the Tests
					var testsPath = Path.Combine(csdAppDataPath, "Tests");
					if (Directory.Exists(testsPath))
					{
						// Extensions match case-insensitively; files are then ordered by UTC write
						// time, newest first, capped at NumberOfTestFilesToInclude, and placed
						// under a Tests folder in the archive.
						foreach (var file in Directory.GetFiles(testsPath, "*.*").Where(file => file.ToLower().EndsWith(".xlsx") || file.ToLower().EndsWith(".jpg")).ToList().OrderByDescending(x => File.GetLastWriteTimeUtc(x)).Take(NumberOfTestFilesToInclude))
						{
							zip.AddItem(file, "Tests");
						}
					}
					// .zip up some of the files in the _sh folder
					if (Directory.Exists(csdAppDataPath))
					{
						// Only files directly in _sh are added, at the archive root; its Tests
						// subfolder was handled above.
						foreach (var file in Directory.GetFiles(csdAppDataPath, "*.*", SearchOption.TopDirectoryOnly))
						{
							zip.AddItem(file, "");
						}
					}
					// .zip up the Calibration Data folder
					var calibrationDataFolder = Path.Combine(XfeSettings.DataDirectory, "Calibration Data");
					if (Directory.Exists(calibrationDataFolder))
					{
						zip.AddDirectory(calibrationDataFolder);
					}
					// .zip up Log folder in Common App Data
					var logFolder = commonAppDataPath + @"\Logs";
					var filePathForAppEvents = logFolder + @"\WindowsEventLog.log";
					// The previous event log export is deleted before Logs is added; a fresh one
					// is written further down and added at the archive root.
					if (File.Exists(filePathForAppEvents))
					{
						File.Delete(filePathForAppEvents);
					}

					if (Directory.Exists(logFolder))
					{
						zip.AddDirectory(logFolder);
					}
					// .zip up cartridge barcodes in Common App Data
					var filePathForBarcodes = commonAppDataPath + @"\Data\Cartridges\CartridgeBarcodes.xml";
					if (File.Exists(filePathForBarcodes))
					{
						// These files are handed to the zip and read only when Save runs, so
						// the files must stay in place until then.
						zip.AddFile(filePathForBarcodes, "");
					}
					// .zip up plate barcodes in Common App Data
					var filePathForPlateBarcodes = commonAppDataPath + @"\Data\Plates\PlateBarcodes.xml";
					if (File.Exists(filePathForPlateBarcodes))
					{
						zip.AddFile(filePathForPlateBarcodes, "");
					}

                    // .zip up configuration files from Local
                    var filePathForConfig = XfeSettings.DataDirectory + @"configuration.dat";
					if (File.Exists(filePathForConfig))
					{
						zip.AddFile(filePathForConfig, "");
					}
					var filePathForConfigxml = XfeSettings.DataDirectory + @"InstrumentConfiguration.xml";
					if (File.Exists(filePathForConfigxml))
					{
						zip.AddFile(filePathForConfigxml, "");
					}

					// Writes each Application event log entry's message followed by a blank line;
					// the builder is cleared per entry so only that entry's text is written.
					var streamWriter = new StreamWriter(filePathForAppEvents);
					var sb = new StringBuilder();
					var elogName = "Application";
					var appLog = new EventLog { Log = elogName, MachineName = Environment.MachineName };
					foreach (EventLogEntry entry in appLog.Entries)
					{
						sb.Clear();
						sb.Append("\tEntry: " + entry.Message);
						streamWriter.WriteLine(sb.ToString());
						streamWriter.WriteLine();
					}
					streamWriter.Close();
					streamWriter.Dispose();
					zip.AddFile(filePathForAppEvents, "");
					// .zip up a fresh barcode window screen capture for the diagnostics files
					if (Directory.Exists(@"C:\Temp\") == false)
					{
						// The screen capture and the mailed archive are both written to C:\Temp,
						// so the folder is created when missing.
						Directory.CreateDirectory(@"C:\Temp\");
					}
					var imageFileName = "DiagnosticImage_" + now.ToString("yyyy_MM_dd_HH_mm_ss") + ".jpg";
					var imagePath = @"C:\Temp\" + imageFileName;
					try
					{
						// A null controller or a failed capture is swallowed; the image is zipped
						// only if its file was actually written.
						_controller.ControllerBarcode.SnapBarcodeImage(imagePath);
					}
					catch (Exception)
					{
					}
					if (File.Exists(imagePath))
					{
						zip.AddFile(imagePath, "");
					}

					// The name carries the timestamp to the second and the serial, which is "N/A"
					// without a controller.
					var fileName = "Diagnostic Report_" + now.ToString("yyyy_MM_dd_HH_mm_ss_") + cartSerial + ".zip";
					if (saveToUsb)
                    {
                        // Same location test as CanSendSystemFiles; if it no longer holds, nothing
                        // is saved and the status below is still set to Pass.
                        var saveResults = _driveManager.GetSuitableSaveLocation(false);
                        // just use the first one
                        if (saveResults != null && saveResults.Length > 1 &&
                            saveResults[0] != null &&
                            saveResults[0].DriveType == DriveType.Removable)
                        {
                            // Concatenates the first location's string form with the file name.
                            var destPath = saveResults[0] + fileName;
                            if (!String.IsNullOrWhiteSpace(destPath))
                            {
                                zip.Save(destPath);
                            }
                        }
                    }
					else
					{
						// The attachment reads the archive from this saved copy, so the save has
						// to come before the mail is built.
						zip.Save(@"C:\Temp\" + fileName);
						var supportMailAddress = ProgramSettings.GetSetting("SupportEmail");
						var fromMailAddress = ConfigurationService.Get<String>(ConfigurationSetting.EmailFromAddress);
						TraceHelper.WriteInfo("Sending message {0} to: {1} from: {2}", "Diagnostic files", supportMailAddress, fromMailAddress);
						using (var mail = new MailMessage())
						{
							// From uses the configured address with a fixed display name; To is
							// the SupportEmail program setting.
							mail.From = new MailAddress(fromMailAddress, "AlreTorSupport");
							mail.To.Add(supportMailAddress);
							mail.Subject = "Diagnostic Reports " + cartSerial;
							mail.IsBodyHtml = true;
							var attachment = new Attachment(@"C:\Temp\" + fileName);
							mail.Attachments.Add(attachment);
							SendMail.Send(mail);
						}
					}
				}
				// Reached only when nothing threw inside the using block, so the chosen mode is
				// marked Pass.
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
			try
			{
				// Resumes monitoring outside the main try, so it runs after both the Pass and the
				// Fail paths.
				ServiceProxy.PauseMonitoring = false;
			}
			catch (Exception)
			{
			}
		}
	}
}
