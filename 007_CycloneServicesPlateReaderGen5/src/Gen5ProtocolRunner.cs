/*
 * Runs one Gen5 plate-reader protocol at a time through a process-wide singleton. Run opens an
 * experiment from the protocol file, saves it under a timestamped name, limits plate 1 to the
 * requested wells, starts the read and launches three monitors. Completion depends on three
 * signals that can arrive in any order: a Complete plate-read status event, a monitor update
 * saying reading has stopped, and the well-data monitor's completion event. Each handler sets its
 * flag, stops the monitors that are done and calls GetMasksIfReady. When all three agree, masks
 * are exported for fluorescent protocols, Status moves Complete then Idle, and the COM objects are
 * released.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events.Cyclone;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using Gen5;

namespace Cyclone.Services.PlateReader.Gen5
{
    internal sealed class Gen5ProtocolRunner : IRunProtocols
    {
        /// <summary>
        /// Lazy uses its thread-safe default mode, so concurrent first reads of Instance still
        /// build one runner, and that construction subscribes to the events.
        /// </summary>
        private static readonly Lazy<Gen5ProtocolRunner> lazy =
            new Lazy<Gen5ProtocolRunner>(() => new Gen5ProtocolRunner());

        /// <summary>
        /// Shared by StopAndKill and Cleanup so monitor termination and COM release never run at
        /// the same time.
        /// </summary>
        private readonly object disposelock = new object();
        /// <summary>
        /// Guards the mask export together with _masksretrieved, so one run exports masks and
        /// cleans up at most once.
        /// </summary>
        private readonly object masklock = new object();
        /// <summary>
        /// These COM objects live from Run until Cleanup releases them and sets them back to null.
        /// </summary>
        private Plate _gen5Plate;
        private Plates _gen5Plates;
        private Experiment _gen5Experiment;
        private IPlateReaderFile _bioTekFile;
        /// <summary>
        /// Each monitor is set to null once terminated; the handlers use that null to ignore
        /// signals that arrive later.
        /// </summary>
        private Gen5PlateStatusMonitor _pmon;
        private WellDataMonitor _wmon;
        private Gen5PlateReadMonitorMonitor _smon;
        private string _timeDate;
        private IEventAggregator _eventAggregator;
        private ProtocolRunnerStatusType _currentStatus;
        /// <summary>
        /// Passed by reference as the starting value of the export-name query in GetMasks; the code
        /// then reads the result as a string array.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] private string[] pvPictureExportNames;
        /// <summary>
        /// The three completion flags: read status Complete, well data acquired, and reading
        /// stopped. _plateReading starts true and only false counts as done.
        /// </summary>
        private bool _plateReadComplete;
        private bool _wellAcquisitionComplete;
        private bool _plateReading = true;
        private bool _masksretrieved;
        private IDialogService _dialogService;

        /// <summary>
        /// Resolved from the ServiceLocator on first use, which is the constructor's subscription,
        /// so the locator must be set up before Instance is first read.
        /// </summary>
        private IEventAggregator EventAggregator =>
            _eventAggregator ?? (_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>());

        private IDialogService DialogService =>
            _dialogService ?? (_dialogService = ServiceLocator.Current.GetInstance<IDialogService>());

        public ProtocolRunnerStatusType Status
        {
            get => _currentStatus;
            // Every assignment publishes a ProtocolRunnerEvent, even an unchanged value, so a
            // normal finish publishes Complete and then Idle.
            private set
            {
                _currentStatus = value;
                EventAggregator.GetEvent<ProtocolRunnerEvent>().Publish(new ProtocolRunnerEventArgs
                {
                    EventType = _currentStatus
                });
            }
        }

        public static Gen5ProtocolRunner Instance => lazy.Value;

        /// <summary>
        /// Private, so Instance is the only way to get a runner, and the subscriptions are made
        /// once per process.
        /// </summary>
        private Gen5ProtocolRunner()
        {
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            EventAggregator.GetEvent<PlateReadStatusEvent>().Subscribe(OnPlateReadStatusUpdateEvent);
            EventAggregator.GetEvent<PlateReadMonitorStatusUpdate>().Subscribe(OnPlateReadMonitorStatusUpdate);
        }

        private void UnsubscribeToEvents()
        {
            EventAggregator.GetEvent<PlateReadStatusEvent>().Unsubscribe(OnPlateReadStatusUpdateEvent);
            EventAggregator.GetEvent<PlateReadMonitorStatusUpdate>().Unsubscribe(OnPlateReadMonitorStatusUpdate);
        }

        /// <summary>
        /// Raised by the WellDataMonitor when it finishes; a null _wmon means StopAndKill already
        /// terminated it, so the signal is ignored.
        /// </summary>
        private void _wmon_WellDataAcquisitionComplete(object sender, EventArgs e)
        {
            if (_wmon == null)
            {
                return;
            }

            TraceHelper.WriteInfo("WellDataMonitor done");
            _wellAcquisitionComplete = true;
            StopAndKill();
            GetMasksIfReady();
        }

        /// <summary>
        /// Updates that still report Reading are ignored; only the switch to not reading counts as
        /// done, and only while the read monitor still exists.
        /// </summary>
        private void OnPlateReadMonitorStatusUpdate(PlateReadMonitorEventArgs obj)
        {
            if (obj.Reading)
            {
                return;
            }

            if (_smon == null)
            {
                return;
            }

            TraceHelper.WriteInfo("PlateReadMonitor done");
            _plateReading = false;
            StopAndKill();
            GetMasksIfReady();
        }

        /// <summary>
        /// Statuses other than Complete, Abort and Error are ignored.
        /// </summary>
        private void OnPlateReadStatusUpdateEvent(PlateReadStatusEventArgs obj)
        {
            switch (obj.ReadStatus)
            {
                case PlateReadStatus.Complete:
                    // Marks only the plate-read flag; the other two signals must still arrive
                    // before masks are fetched.
                    _plateReadComplete = true;
                    TraceHelper.WriteInfo("Plate Read Status Complete");
                    StopAndKill();
                    GetMasksIfReady();
                    break;
                case PlateReadStatus.Abort:
                case PlateReadStatus.Error:
                    // Setting all three flags lets StopAndKill terminate every remaining monitor.
                    // Masks are not fetched on this path, nor by a monitor's handler running at the
                    // same time, and Cleanup then moves Status from Aborted to Idle.
                    _masksretrieved = true;
                    _plateReadComplete = true;
                    _wellAcquisitionComplete = true;
                    _plateReading = false;
                    TraceHelper.WriteInfo($"Plate Read Status {obj.ReadStatus}");
                    Status = ProtocolRunnerStatusType.Aborted;
                    StopAndKill();
                    Cleanup();
                    break;
            }
        }

        /// <summary>
        /// Starts a read and returns while it runs; completion is handled later by the event
        /// handlers.
        /// </summary>
        public void Run(IPlateReaderFile bioTekFileArg, string[] desiredWells)
        {
            // Only Busy and Running block a new run; Idle, Complete and Aborted all allow one.
            if (Status == ProtocolRunnerStatusType.Busy || Status == ProtocolRunnerStatusType.Running)
            {
                throw new CycloneApplicationException("A Cell Imaging protocol is already running.");
            }

            // Running is published before the two-second pause, so subscribers see it while this
            // thread sleeps.
            Status = ProtocolRunnerStatusType.Running;

            System.Threading.Thread.Sleep(2000);

            dynamic obj;
            try
            {
                // A null experiment or any exception shows a dialog and calls Abort; no plate has
                // been taken yet, so Abort goes straight to Aborted and Cleanup.
                _gen5Experiment = Gen5Proxy.Instance.NewExperiment(bioTekFileArg.FilePath);
                if (_gen5Experiment == null)
                {
                    TraceHelper.WriteError("Error in protocol cannot create experiment.");
                    DialogService.Show("Error",
                        "Error while starting imaging protocol. Cancelling Protocol execution. Please restart Cell Imaging. If this problem persists, contact Agilent Technologies Support.",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    Abort();
                    return;
                }
            }
            catch (COMException ce)
            {
                ExceptionHelper.HandleException(ce);
                TraceHelper.WriteError($"COM Error code: {ce.ErrorCode}");
                DialogService.Show("Error",
                    $"Error while starting imaging protocol. Cancelling Protocol execution. Please restart Cell Imaging. If this problem persists, contact Agilent Technologies Support. Reference error code {ce.ErrorCode}",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                Abort();
                return;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
                DialogService.Show("Error",
                    "Error while starting imaging protocol. Cancelling Protocol execution. Please restart Cell Imaging. If this problem persists, contact Agilent Technologies Support.",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                Abort();
                return;
            }

            // Flags are reset only once the experiment exists, so values left by an earlier run
            // can't complete this one.
            _plateReadComplete = false;
            _wellAcquisitionComplete = false;
            _plateReading = true;
            _masksretrieved = false;
            _bioTekFile = bioTekFileArg;
            // The suffix is an underscore, a four-digit year, the day, the month without a leading
            // zero, a double hyphen, then 24-hour hours, minutes and seconds.
            _timeDate = DateTime.Now.ToString("_yyyy-dd-M--HH-mm-ss");
            // For a protocol at data\assay.prt and a suffix _X, ExperimentPath gives
            // data\assay_X.xpt, so the protocol file is kept and each run gets its own copy.
            _gen5Experiment.SaveAs(ExperimentPath(_timeDate, _bioTekFile.FilePath));

            _gen5Plates = (Plates)_gen5Experiment.Plates;
            if (_gen5Plates == null)
            {
                TraceHelper.WriteError("Error in protocol, plates are not defined.");
                Abort();
                return;
            }

            // Only the first plate of the experiment is read.
            _gen5Plate = (Plate)_gen5Plates.GetPlate(1);
            if (_gen5Plate == null)
            {
                TraceHelper.WriteError("Error in protocol, at least one plate needs to be defined.");
                Abort();
                return;
            }

            // Without a well list the partial plate is empty, and the protocol's whole plate is read.
            desiredWells = desiredWells ?? new string[0];
            foreach (string well in desiredWells)
            {
                TraceHelper.WriteInfo("Overriding well " + well);
            }

            // The partial plate has to be set before StartRead so the read covers just these
            // wells.
            OverrideWells(desiredWells);

            obj = null;
            try
            {
                TraceHelper.WriteInfo($"**************************Protocol {_bioTekFile.Name} Read Start**************************");
                try
                {
                    // StartRead returns a reader object that the read monitor watches; a null
                    // result is treated as a failed start.
                    obj = _gen5Plate.StartRead();
                }
                catch (COMException ce)
                {
                    ExceptionHelper.HandleException(ce);
                    TraceHelper.WriteInfo($"COM Exception code {ce.ErrorCode}");
                    // Each known COM code gets its own dialog. Code -1 matches only together with
                    // the free-bytes message, and any other code gets a generic dialog that shows
                    // the code.
                    if (ce.ErrorCode == -1058)
                    {
                        TraceHelper.WriteError(
                            $"Camera Initialization Failed: [{ce.ErrorCode}]:{ce.Message}");
                        DialogService.Show("Error",
                            "Camera Initialization Failed. Cancelling Protocol execution. Please restart Cell Imaging. If this problem persists, contact Agilent Technologies Support.",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else if (ce.ErrorCode == -1087)
                    {
                        TraceHelper.WriteError(
                            $"Autoexposure error: [{ce.ErrorCode}]:{ce.Message}");
                        DialogService.Show("Error",
                            "One or more wells failed autoexposure. Cancelling Protocol execution. Please verify that the following wells are properly seeded: XFe96 - wells C5 and D8; XFe24 - wells B3 and C4. If this problem persists, contact Agilent Technologies Support.",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else if (ce.ErrorCode == -1 && ce.Message.Contains("The Image Library folder does not have the requested amount of free bytes"))
                    {
                        TraceHelper.WriteError(
                            $"Image Directory Out of Memory Error: [{ce.ErrorCode}]:{ce.Message}");
                        DialogService.Show("Error",
                            "The Image Library Folder is Full. Cancelling Protocol execution. You need to clear space in the folder.",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        DialogService.Show("Error",
                            $"Unexpected error while starting protocol. Cancelling Protocol execution. If this problem persists, contact Agilent Technologies Support. Reference error code {ce.ErrorCode}",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    // The plate exists here, so Abort asks Gen5 to abort the read instead of going
                    // straight to Cleanup.
                    Abort();
                    return;
                }
                catch (Exception e)
                {
                    ExceptionHelper.HandleException(e);
                    TraceHelper.WriteError($"Error while attempting to start protocol: {e.Message}");
                    DialogService.Show("Error",
                        "Unexpected error while starting protocol. Cancelling Protocol execution. If this problem persists, contact Agilent Technologies Support.",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    Abort();
                    return;
                }

                if (obj == null)
                {
                    TraceHelper.WriteError("Error while attempting to start protocol: reader was null.");
                    DialogService.Show("Error", "Unexpected error while starting protocol. Cancelling Protocol execution. If this problem persists, contact Agilent Technologies Support.",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    Abort();
                    return;
                }

                TraceHelper.WriteInfo("StartRead() finished.");
                // The read monitor starts before Status becomes Busy; the plate-status and
                // well-data monitors start after it.
                _smon = new Gen5PlateReadMonitorMonitor(obj);
                _smon.Start();

                Status = ProtocolRunnerStatusType.Busy;
                _pmon = new Gen5PlateStatusMonitor(_gen5Plate);
                _pmon.Start();
                // Gets the number of requested wells, which is zero when no well list was given.
                _wmon = new WellDataMonitor(_gen5Plate, desiredWells.Length)
                {
                    IsClumpy = _bioTekFile.IsClumpy
                };

                // The handler is attached before Start, so a completion raised as soon as the
                // monitor starts still arrives.
                _wmon.WellDataAcquisitionComplete += _wmon_WellDataAcquisitionComplete;
                _wmon.Start();
            }
            catch (Exception exception)
            {
                // Catches failures while creating or starting the monitors, after the read has
                // already begun.
                ExceptionHelper.HandleException(exception);
                DialogService.Show("Error",
                    "Unexpected error while starting protocol. Cancelling Protocol execution.", MessageBoxButton.OK, MessageBoxImage.Hand);                
                Abort();
            }
        }

        /// <summary>
        /// For wells A1 and B2 it sends the fixed header, then
        /// &lt;Wells&gt;&lt;Well&gt;A1&lt;/Well&gt;&lt;Well&gt;B2&lt;/Well&gt;&lt;/Wells&gt;&lt;/BTIPartialPlate&gt;;
        /// an empty list gives an empty &lt;Wells&gt;&lt;/Wells&gt;.
        /// </summary>
        private void OverrideWells(string[] wells)
        {
            string str = "<BTIPartialPlate Version=\"1.00\"><SingleBlock>No</SingleBlock><Wells>";
            foreach (string s in wells)
                str = str + "<Well>" + s + "</Well>";
            string Xml = str + "</Wells></BTIPartialPlate>";
            try
            {
                _gen5Plate.SetPartialPlate(Xml);
            }
            catch (COMException com)
            {
                // A failure is only logged, so the read still goes ahead with whatever well
                // selection the plate already had.
                TraceHelper.WriteError("COM Exception while attempting to override wells: " + com.Message);
            }
        }

        private void GetMasksIfReady()
        {
            // All three signals are required. If the read is complete and has stopped but wells
            // are still being acquired, this returns, and the well monitor's event tries again
            // later.
            if (!_plateReadComplete || !_wellAcquisitionComplete || _plateReading)
            {
                return;
            }

            // This check outside the lock is only a fast exit; it is repeated inside because two
            // handlers can pass it at once.
            if (_masksretrieved)
            {
                return;
            }

            lock (masklock)
            {
                if (_masksretrieved)
                {
                    return;
                }

                try
                {
                    GetMasks();
                }
                catch (Exception exception)
                {
                    // Export errors are logged and swallowed so the run still reaches Complete and
                    // Cleanup.
                    ExceptionHelper.HandleException(exception);
                }

                _masksretrieved = true;
                // Complete is published here, and Cleanup then publishes Idle right after it.
                Status = ProtocolRunnerStatusType.Complete;
                Cleanup();
            }
        }

        private void GetMasks()
        {
            // Non-fluorescent protocols export nothing, but completion and cleanup still run in
            // the caller.
            if (!_bioTekFile.IsFluorescent)
            {
                return;
            }

            object obj = pvPictureExportNames;
            try
            {
                // The call replaces obj by reference, and the code treats the new value as an
                // array of export names.
                _gen5Plate.GetPictureExportNames(false, ref obj);
            }
            catch (COMException com)
            {
                TraceHelper.WriteError(
                    $"While retrieving Image Mask export names: [{com.ErrorCode}]:{com.Message}");
            }

            // With no export names defined, no mask event is published.
            if (((string[])obj).GetLength(0) == 0)
            {
                TraceHelper.WriteWarning(
                    "No Mask Picture Export Builder Defined in Protocol");

                return;
            }

            //find the export which has the name 'Mask'
            string maskExportName = string.Empty;
            // Takes the first name that exactly matches "Mask", case included.
            maskExportName = Array.Find(((string[])obj), s => s.Equals("Mask"));
            string s1 = "";
            try
            {
                s1 = _gen5Plate.PictureExport(maskExportName);
            }
            catch (COMException com)
            {
                TraceHelper.WriteError(
                    $"While retrieving exported pictures: [{com.ErrorCode}]:{com.Message}");
            }

            // Mask data is published only when the export returned a non-empty string.
            if (!string.IsNullOrEmpty(s1))
            {
                var evarg = new MaskImageReceivedEventArgs
                {
                    MaskImageData = s1
                };
                EventAggregator.GetEvent<MaskImageReceivedEvent>().Publish(evarg);
            }
            else
            {
                TraceHelper.WriteWarning("No Masked Image data received.");
            }

            TraceHelper.WriteInfo("Masks have been successfully exported");
        }

        /// <summary>
        /// An empty protocol path gives an empty string. Otherwise the extension becomes .xpt and
        /// the suffix goes between the file name and the extension.
        /// </summary>
        private string ExperimentPath(string timeDate, string protocolPath)
        {
            if (string.IsNullOrEmpty(protocolPath))
            {
                return string.Empty;
            }

            protocolPath = System.IO.Path.ChangeExtension(protocolPath, "xpt");
            protocolPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(protocolPath),
                System.IO.Path.GetFileNameWithoutExtension(protocolPath) + timeDate + System.IO.Path.GetExtension(protocolPath));
            return protocolPath;
        }

        /// <summary>
        /// Builds the path the same way as ExperimentPath, but with a .txt extension.
        /// </summary>
        private string ExportPath(string timeDate, string protocolPath)
        {
            if (string.IsNullOrEmpty(protocolPath))
            {
                return string.Empty;
            }

            protocolPath = System.IO.Path.ChangeExtension(protocolPath, "txt");
            protocolPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(protocolPath),
                System.IO.Path.GetFileNameWithoutExtension(protocolPath) + timeDate + System.IO.Path.GetExtension(protocolPath));
            return protocolPath;
        }

        /// <summary>
        /// Called by Run on every failed start and open to callers. When a plate exists it only
        /// requests AbortRead, and Status and cleanup are left to the status-event handling.
        /// </summary>
        public void Abort()
        {            
            // A start that failed before the plate was taken has no read to abort: the run ends here.
            if (_gen5Plate == null)
            {
                Status = ProtocolRunnerStatusType.Aborted;
                Cleanup();
                return;
            }
            try
            {
                _gen5Plate.AbortRead();
            }
            catch (COMException e)
            {
                TraceHelper.WriteError($"While aborting plate read: [{e.ErrorCode}]: {e.Message}");
                // Code -2511 publishes an Abort read status that this runner subscribes to itself,
                // so its own Abort branch sets every flag, stops the monitors and cleans up.
                if (e.ErrorCode == -2511)
                {
                    EventAggregator.GetEvent<PlateReadStatusEvent>().Publish(new PlateReadStatusEventArgs
                    {
                        ReadStatus = PlateReadStatus.Abort
                    });
                    Status = ProtocolRunnerStatusType.Aborted;
                }
                else
                {
                    // Any other failure reaches the caller as a CycloneApplicationException.
                    throw new CycloneApplicationException($"[{e.ErrorCode}]: {e.Message}");
                }
            }
        }

        /// <summary>
        /// Terminates only the monitors whose own completion flag is set, so each handler can call
        /// it safely at any time.
        /// </summary>
        private void StopAndKill()
        {
            lock (disposelock)
            {
                // Each terminated monitor is set to null, so later calls skip it and the handlers'
                // null checks ignore its late signals.
                if (_pmon != null && _plateReadComplete)
                {
                    _pmon.Terminate();
                    _pmon = null;
                }

                if (_smon != null && !_plateReading)
                {
                    _smon.Terminate();
                    _smon = null;
                }

                if (_wmon != null && _wellAcquisitionComplete)
                {
                    _wmon.Terminate();
                    _wmon = null;
                }

            }
        }

        /// <summary>
        /// Closes the experiment, then releases the Plates, Plate and Experiment COM wrappers in
        /// that order. Each step has its own try so one failure doesn't stop the rest. It leaves
        /// the monitors and flags alone, and Run resets the flags.
        /// </summary>
        public void Cleanup()
        {
            lock (disposelock)
            {
                try
                {
                    TraceHelper.WriteInfo("Closing experiment.");
                    _gen5Experiment?.Close();
                }
                catch (COMException ce)
                {
                    TraceHelper.WriteError($"While closing experiment: [{ce.ErrorCode}]: {ce.Message}");
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteError($"While closing experiment: {ex.Message}");
                }

                try
                {
                    if (_gen5Plates != null)
                    {                        
                        // Fields are set to null after release, so a second Cleanup skips objects
                        // that are already released.
                        Marshal.ReleaseComObject(_gen5Plates);
                        TraceHelper.WriteInfo("Gen5 Plate collection released.");
                        _gen5Plates = null;
                    }
                }
                catch (Exception e)
                {
                    TraceHelper.WriteError($"While releasing Plates: {e.Message}");
                }

                try
                {
                    if (_gen5Plate != null)
                    {                        
                        Marshal.ReleaseComObject(_gen5Plate);
                        TraceHelper.WriteInfo("Gen5 Plate object released.");
                        _gen5Plate = null;
                    }
                }
                catch (Exception e)
                {
                    TraceHelper.WriteError($"While releasing Plate: {e.Message}");
                }

                try
                {
                    if (_gen5Experiment != null)
                    {                        
                        Marshal.ReleaseComObject(_gen5Experiment);
                        TraceHelper.WriteInfo("Gen5 Experiment released.");
                        _gen5Experiment = null;
                    }
                }
                catch (Exception e)
                {
                    TraceHelper.WriteError($"While disposing Experiment: {e.Message}");
                }

                _bioTekFile = null;
                _timeDate = null;

                // Idle is published last and lets the next Run start.
                Status = ProtocolRunnerStatusType.Idle;
            }
        }
    }
}
