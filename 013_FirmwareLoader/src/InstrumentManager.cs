/*
 * Detects which instrument is attached, picks the matching instrument entry and controller from
 * the locator, and connects that controller so a firmware upload can be driven from the console.
 * InitializeInstrument opens a short-lived ControllerCommunication only to identify the hardware,
 * then closes it before the selected controller is initialized and connected. Once connected, two
 * event subscriptions route the controller's prompts and upload progress back to the console. The
 * user answers a firmware-load prompt with Y or N, which is passed back to the controller. Dispose
 * undoes the subscriptions and the connection, but only after a fully successful
 * InitializeInstrument.
 */
using ControllerBase;
using Microsoft.Practices.Prism.Events;
using System;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Events;
using System.ComponentModel.Composition;

namespace FirmwareLoader
{
    /// <summary>
    /// Exported as IHost so the MEF container can create it and fill the [Import] properties; those
    /// services are used in InitializeInstrument without null checks, so composition must finish
    /// before that call.
    /// </summary>
    [Export(typeof(IHost))]
    public class InstrumentManager : IHost
    {
        /// <summary>
        /// Chosen by name from AppAndInstrumentLocator during InitializeInstrument and returned by
        /// GetController; null until that lookup runs.
        /// </summary>
        IInstrumentController _CurrentController;
        /// <summary>
        /// The first entry in AppAndInstrumentLocator.Instruments whose Device matches the detected
        /// hardware; its CalibrationConfiguration goes to InitController and the entry itself is
        /// passed to Connect.
        /// </summary>
        public IInstrumentType myInstrument;
        /// <summary>
        /// Set only after every step of InitializeInstrument succeeds, and read by Dispose to
        /// decide whether there is anything to tear down.
        /// </summary>
        private bool _started;

        #region Shared Properties
        [Import] public IRunTimeCalculator RuntimeCalculator { get; set; }
        [Import] public IConfigurationService ConfigurationService { get; set; }

        /// <summary>
        /// Properties with private setters are meant to be set by the composition container rather
        /// than by callers.
        /// </summary>
        [Import] public IXfeCartridgeService CartridgeService { get; private set; }
        [Import] public IXfePlateService PlateService { get; private set; }
        [Import] public IXfeExportService ExportService { get; private set; }
        [Import] public IXfeFileManager FileManager { get; private set; }
        [Import] public IAuditLogFileManager AuditLogManager { get; set; }
        [Import] public ICalibrationDataFileManager CalibrationFileManager { get; set; }
        [Import] public ICartridgeBarcodeCacheProvider CartridgeBarcodeService { get; private set; }
        [Import] public IPlateBarcodeCacheProvider PlateBarcodeService { get; private set; }
        [Import] protected IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }
        [Import] public IEventAggregator EventAggregator { get; private set; }
        #endregion

        public InstrumentManager()
        {

        }

        ~InstrumentManager()
        {
        }

        /// <summary>
        /// Returns false on any failure, including a thrown exception, which is caught and written
        /// to the console; true only after the controller is connected and both events are
        /// subscribed.
        /// </summary>
        public bool InitializeInstrument()
        {
            Program.WriteToConsole("Create Instrument");
            try
            {
                // This connection exists only to identify the hardware through FindInstrument and
                // is closed before the real controller connects.
                var communication = new ControllerCommunication(null, ConfigurationService);
                
                Program.WriteToConsole("Finding Instrument");
                communication.FindInstrument(null);
                InstrumentDescriptor inst = communication.InstrumentDescriptor;
                Program.WriteToConsole("Instrument is : " + inst.ToString());
                if (inst == InstrumentDescriptor.noInstrument)
                {
                    Program.WriteToConsole("Error cannot connect to instrument");
                    return false;
                }

                // Each descriptor maps to an instrument type and a controller name; for example
                // xfe96p maps to InstrumentTypeID.plate96 and "ControllerXFe_96P", while xfe24 and
                // xfe24c share the xfe24 entry and controller.
                if (inst == InstrumentDescriptor.xfe96)
                {
                    foreach (var item in AppAndInstrumentLocator.Instruments)
                    {
                        if (item.Device == InstrumentTypeID.xfe96)
                        {
                            myInstrument = item;
                            break;
                        }
                    }
                    _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_96");
                }
                else if (inst == InstrumentDescriptor.xfe96p)
                {
                    foreach (var item in AppAndInstrumentLocator.Instruments)
                    {
                        if (item.Device == InstrumentTypeID.plate96)
                        {
                            myInstrument = item;
                            break;
                        }
                    }
                    _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_96P");
                }
                else if (inst == InstrumentDescriptor.xfe24 || inst == InstrumentDescriptor.xfe24c)
                {
                    foreach (var item in AppAndInstrumentLocator.Instruments)
                    {
                        if (item.Device == InstrumentTypeID.xfe24)
                        {
                            myInstrument = item;
                            break;
                        }
                    }
                    _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_24");
                }
                else if (inst == InstrumentDescriptor.xfe8E)
                {
                    foreach (var item in AppAndInstrumentLocator.Instruments)
                    {
                        if (item.Device == InstrumentTypeID.xfe8E)
                        {
                            myInstrument = item;
                            break;
                        }
                    }
                    _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_8E");
                }
                else
                {
                    // Any descriptor not matched above, other than noInstrument, is treated as an
                    // xfe8.
                    foreach (var item in AppAndInstrumentLocator.Instruments)
                    {
                        if (item.Device == InstrumentTypeID.xfe8)
                        {
                            myInstrument = item;
                            break;
                        }
                    }
                    _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_8");
                }

                // A null here means the locator had no controller under the requested name.
                if (_CurrentController == null)
                {
                    Program.WriteToConsole("Error Controller dll not found");
                    return false;
                }

                // Closes the detection connection before the selected controller opens its own in
                // Connect.
                communication.Disconnect();
                
                Program.WriteToConsole("Calling InitController");
                // InitController must run before Connect, since it hands the controller the
                // calibration data and every service it works with.
                GetController().InitController(myInstrument.CalibrationConfiguration,
                    ConfigurationService,
                    CartridgeService,
                    PlateService,
                    CartridgeBarcodeService,
                    PlateBarcodeService,
                    AppAndInstrumentLocator,
                    CalibrationFileManager,
                    EventAggregator,
                    FileManager,
                    AuditLogManager, null);

                Program.WriteToConsole("Calling Connect");
                if (GetController().Connect(myInstrument) == false)
                {
                    Program.WriteToConsole("Error cannot connect to instrument");
                    return false;
                }

                // Prism's BackgroundThread option runs the handler on a pool thread, so the
                // blocking console prompt in OnClientAttentionRequestedEvent does not hold up the
                // thread that publishes the request.
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent, ThreadOption.BackgroundThread);

                // With no ThreadOption given, Prism runs this handler on the publishing thread.
                EventAggregator.GetEvent<FirmwareLoadEvent>().Subscribe(OnFirmwareLoadEvent);

                // Turns off audit logging for the controller's communication while the loader
                // runs.
                GetController().ControllerCommunication.UseAuditLog = false;
            }
            catch (Exception e)
            {
                Program.WriteToConsole("Instrument Control Error are you running on an instrument.");
                Program.WriteToConsole(e.Message);
                return false;
            }

            Program.WriteToConsole("Connected");
            _started = true;
            Program.WriteToConsole("Initializing Complete");

            return true;
        }
        
        /// <summary>
        /// Does nothing unless InitializeInstrument completed; otherwise it unsubscribes both
        /// handlers before disconnecting the controller.
        /// </summary>
        public void Dispose()
        {
            if (_started)
            {
                Program.WriteToConsole(string.Format("Exiting"));
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequestedEvent);
                EventAggregator.GetEvent<FirmwareLoadEvent>().Unsubscribe(OnFirmwareLoadEvent);
                GetController().Disconnect();
            }
        }
        /// <summary>
        /// Returns null until InitializeInstrument has looked up a controller.
        /// </summary>
        public IInstrumentController GetController()
        {
            return _CurrentController;
        }

        /// <summary>
        /// Reacts only to FirmwareLoaderCommand requests and blocks until the user presses Y or N.
        /// </summary>
        void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs e)
        {

            if (e == null)
            {
                return;
            }
            if (e.ClientAttentionRequest == ClientAttentionRequest.FirmwareLoaderCommand)
            {
                Program.WriteToConsole("Press Y to load the firmware, N To cancel.");
                bool res = false;
                while (!res)
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine("Y or N?");
                    var keyInfo = System.Console.ReadKey();
                    // Key.ToString gives the ConsoleKey name, so the Y key yields "Y" whether or
                    // not Shift is held; keys such as Enter or D1 give other names and the prompt
                    // repeats.
                    string k = keyInfo.Key.ToString();
                    if (string.Equals(k.ToUpper(), "Y"))
                    {
                        // Y tells the controller to go on with the pending firmware load.
                        GetController().ContinueAction(false);
                        res = true;
                    }
                    else
                        if (string.Equals(k.ToUpper(), "N"))
                    {
                        // N tells the controller to cancel the pending action.
                        GetController().AbortAction();
                        res = true;
                    }
                }
            }
        }

        /// <summary>
        /// Turns each firmware-load progress change into a console message; change types not listed
        /// here are ignored.
        /// </summary>
        private void OnFirmwareLoadEvent(LoadFirmwareChange e)
        {
            switch (e.Type)
            {
                // A Count change is reported as the start of the upload.
                case LoadFirmwareChangeType.Count:
                    Program.WriteToConsole("Starting Upload Please wait");
                    break;

                case LoadFirmwareChangeType.Completed:
                    Program.WriteToConsole("Upload completed.");
                    break;

                case LoadFirmwareChangeType.Error:
                    // For Error changes, Info is expected to hold a LoadFirmwareErrors value, and its
                    // name is printed.
                    Program.WriteToConsole("Error : " + ((LoadFirmwareErrors)e.Info).ToString());
                    break;

                // When the instrument is loading default values, the user is told to cycle the
                // power.
                case LoadFirmwareChangeType.LoadingDefaultValues:
                    Program.WriteToConsole("You need to cycle power");
                    break;
                // Reported when the firmware offered is not newer than what the instrument already
                // has.
                case LoadFirmwareChangeType.FwNotNewer:
                    {
                        Program.WriteToConsole("The firmware is not newer. ");
                       
                        break;
                    }
                default:
                    break;
            }
        }

    }
}
