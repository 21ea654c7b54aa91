/*
 * Connects the tool to one instrument controller and reports firmware-load progress on the
 * console. InitializeInstrument picks an instrument type and a controller, initializes the
 * controller with the MEF-imported services, connects it and subscribes to event-aggregator
 * events. In simulation mode the controller is found by the configured name; otherwise a probing
 * ControllerCommunication asks the hardware for its descriptor. GetController returns the chosen
 * controller, which is unset until InitializeInstrument selects it, so GetFirmwareVersion and the
 * handlers rely on a prior successful call. Dispose unsubscribes and disconnects only once
 * start-up has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using ControllerBase;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Events;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;

using XFE.Infrastructure.Exceptions;


namespace FirmwareTool
{
    /// <summary>
    /// Exported to MEF. Every [Import] property below is set by the container during composition,
    /// so none of them is available before this instance is composed.
    /// </summary>
    [Export]
    public class InstrumentManager
    {
        [Import]
        public IRunTimeCalculator RuntimeCalculator { get; set; }

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        [Import]
        public IXfeCartridgeService CartridgeService { get; private set; }

        [Import]
        public IXfePlateService PlateService { get; private set; }

        [Import]
        public IXfeExportService ExportService { get; private set; }

        [Import]
        public IXfeFileManager FileManager { get; private set; }

        [Import]
        public IAuditLogFileManager AuditLogManager { get; set; }

        [Import]
        public ICalibrationDataFileManager CalibrationFileManager { get; set; }

        [Import]
        public ICartridgeBarcodeCacheProvider CartridgeBarcodeService { get; private set; }

        [Import]
        public IPlateBarcodeCacheProvider PlateBarcodeService { get; private set; }

        [Import]
        protected IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        [Import]
        public IEventAggregator EventAggregator { get; private set; }


        /// <summary>
        /// Set in InitializeInstrument and returned as-is by GetController. It stays null until a
        /// controller lookup has run.
        /// </summary>
        private IInstrumentController _CurrentController;
        /// <summary>
        /// Instrument type matched to the controller's descriptor. In the hardware path it can stay
        /// null if no listed instrument has the matching device, and the later InitController call
        /// then throws into the catch, yielding false.
        /// </summary>
        public IInstrumentType myInstrument = null;
        /// <summary>
        /// Becomes true only after a successful InitializeInstrument; Dispose does nothing while it
        /// is false.
        /// </summary>
        private bool _started = false;


        /// <summary>
        /// Returns true once a controller has been initialized and connected. No hardware, no
        /// matching controller, a failed Connect in the hardware path, or any exception all return
        /// false.
        /// </summary>
        public bool InitializeInstrument()
        {
            ControllerCommunication ActiveConnection;
            try
            {
                if (XfeSettings.IsSimulationMode)
                {
                    TraceHelper.WriteInfo("ControllerBase.DoConnect; Connecting Simulation");
                    ActiveConnection = new ControllerCommunication(null, ConfigurationService);
                    IEnumerable<IInstrumentType> instruments = AppAndInstrumentLocator.Instruments;



                    //          OK, gotta find this instrument's controller here

                    string controllerName = XfeSettings.ControllerName + (XfeSettings.IsSimulationMode ? "Sim" : "");

                    _CurrentController = AppAndInstrumentLocator.GetController(controllerName);

                    // Read only so it can be traced.
                    bool SimulateController = _CurrentController.SimulationMode;


                    TraceHelper.WriteInfo(" XfeControllerManager SimulateController {0}", SimulateController);
                    InstrumentDescriptor ControllerType = _CurrentController.Descriptor;


                    // An empty instrument list throws, and the catch below turns this into a false
                    // return.
                    if (false == instruments.Any())
                    {
                        throw new XfeMissingInstrumentException("none");
                    }

                    // xfe96 maps to the xfe96 type, xfe24 and xfe24c map to xfe24, and every
                    // other descriptor maps to xfe8.
                    if (ControllerType == InstrumentDescriptor.xfe96)
                    {
                        foreach (IInstrumentType instr in instruments)
                        {
                            if (instr.Device == InstrumentTypeID.xfe96)
                            {
                                myInstrument = instr;
                                break;
                            }
                        }
                    }
                    else if ((ControllerType == InstrumentDescriptor.xfe24) || (ControllerType == InstrumentDescriptor.xfe24c))
                    {
                        foreach (IInstrumentType instr in instruments)
                        {
                            if (instr.Device == InstrumentTypeID.xfe24)
                            {
                                myInstrument = instr;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (IInstrumentType instr in instruments)
                        {
                            if (instr.Device == InstrumentTypeID.xfe8)
                            {
                                myInstrument = instr;
                                break;
                            }
                        }
                    }

                    if (myInstrument == null)
                    {
                        // No instrument with the mapped device type is available. The exception is
                        // caught below and reported as false.
                        throw new XfeMissingInstrumentException(ControllerType.ToString());
                    }



                    // The controller is initialized with the instrument's calibration
                    // configuration and the imported services, then connected. In this branch the
                    // result of Connect is not checked.
                    GetController().InitController(myInstrument.CalibrationConfiguration, ConfigurationService, CartridgeService, PlateService, CartridgeBarcodeService, PlateBarcodeService, AppAndInstrumentLocator, CalibrationFileManager, EventAggregator, FileManager, AuditLogManager, null);
                    GetController().Connect(myInstrument);

                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChange);
                    // Attention requests are handled on a background thread and answered
                    // automatically. This subscription is made only in the simulation branch.
                    EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent, ThreadOption.BackgroundThread);
                    EventAggregator.GetEvent<FirmwareLoadEvent>().Subscribe(OnFirmwareLoadEvent);
                    
                    // Turns audit logging off on the controller's communication link for this
                    // tool.
                    GetController().ControllerCommunication.UseAuditLog = false;


                    // The simulation branch returns here and never reaches the shared success code
                    // below.
                    _started = true;
                    return true;

                }

                else
                {

                     TraceHelper.WriteInfo("ControllerBase.DoConnect; Calling Find Instrument");
                                        
                    ActiveConnection = new ControllerCommunication(null, ConfigurationService);

                    // FindInstrument(null) is called only when the new connection is not already
                    // connected. The descriptor it yields decides both the instrument type and the
                    // controller.
                    if (!ActiveConnection.Connected)
                    {
                        ActiveConnection.FindInstrument(null);
                    }

                    InstrumentDescriptor instrumentType = ActiveConnection.InstrumentDescriptor;


                    // No hardware answered, so the method returns false without choosing a
                    // controller or instrument.
                    if (instrumentType == InstrumentDescriptor.noInstrument)
                    {
                        return false;
                    }


                    // Same mapping as in simulation, but the controller names are fixed. For
                    // example, an xfe24c descriptor gives the xfe24 instrument and
                    // "ControllerXFe_24"; any descriptor other than xfe96, xfe24 or xfe24c gives
                    // xfe8.
                    if (instrumentType == InstrumentDescriptor.xfe96)
                    {
                        foreach (IInstrumentType instr in AppAndInstrumentLocator.Instruments)
                        {
                            if (instr.Device == InstrumentTypeID.xfe96)
                            {
                                myInstrument = instr;
                                break;
                            }

                        }

                        _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_96");


                    }
                    else if ((instrumentType == InstrumentDescriptor.xfe24) || (instrumentType == InstrumentDescriptor.xfe24c))
                    {
                        foreach (IInstrumentType instr in AppAndInstrumentLocator.Instruments)
                        {
                            if (instr.Device == InstrumentTypeID.xfe24)
                            {
                                myInstrument = instr;
                                break;
                            }
                        }

                        _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_24");

                    }
                    else
                    {
                        foreach (IInstrumentType instr in AppAndInstrumentLocator.Instruments)
                        {
                            if (instr.Device == InstrumentTypeID.xfe8)
                            {
                                myInstrument = instr;
                                break;
                            }
                        }

                        _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_8");

                    }

                    // The locator found no controller with that name.
                    if (_CurrentController == null)
                        return false;

                    // The probing connection is disconnected before the chosen controller's
                    // Connect is called.
                    ActiveConnection.Disconnect();
                    

                    GetController().InitController(myInstrument.CalibrationConfiguration, ConfigurationService, CartridgeService, PlateService, CartridgeBarcodeService, PlateBarcodeService, AppAndInstrumentLocator, CalibrationFileManager, EventAggregator, FileManager, AuditLogManager, null);
                    // A failed Connect returns false before any event is subscribed, and _started
                    // stays false.
                    if (!GetController().Connect(myInstrument))
                        return false;

                    //Subscribe only after we connect
                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChange);
                    EventAggregator.GetEvent<FirmwareLoadEvent>().Subscribe(OnFirmwareLoadEvent);

                    GetController().ControllerCommunication.UseAuditLog = false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            _started = true;
            return true;

        }
        /// <summary>
        /// Writes each system status change to the console as status followed by message.
        /// </summary>
        private void OnSystemStatusChange(SystemStatusChange obj)
        {
            System.Console.WriteLine(obj.Status + " " + obj.Message );
        }

        /// <summary>
        /// Does nothing unless InitializeInstrument succeeded. Then it removes the attention and
        /// firmware-load handlers and disconnects the controller.
        /// </summary>
        public void Dispose()
        {
            if (_started)
            {
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequestedEvent);
                EventAggregator.GetEvent<FirmwareLoadEvent>().Unsubscribe(OnFirmwareLoadEvent);

                GetController().Disconnect();
            }
        }

        public IInstrumentController GetController()
        {
            return _CurrentController;
        }



        private void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs e)
        {
            // Every attention request is answered with ContinueAction(false), without asking
            // anyone.
            GetController().ContinueAction(false);
            TraceHelper.WriteInfo("Controller wanted to ask something. Just so you know, I said 'Yes'.");
        }


        private void OnFirmwareLoadEvent(LoadFirmwareChange e)
        {
            // Maps firmware-load progress types to console messages. Types not listed here print
            // nothing.
            switch (e.Type)
            {
                case LoadFirmwareChangeType.Count:
                    System.Console.WriteLine("Starting Upload Please wait"); 
                    break;
                case LoadFirmwareChangeType.Completed:
                    System.Console.WriteLine("Upload completed.");
                    break;
                case LoadFirmwareChangeType.FwNotNewer:
                    System.Console.WriteLine("The firmware is not newer. ");
                    break;
                case LoadFirmwareChangeType.Error:
                 // For the Error type, Info holds a LoadFirmwareErrors value.
                 System.Console.WriteLine("Error : " + ((LoadFirmwareErrors)e.Info).ToString());
                    break;
                case LoadFirmwareChangeType.LoadingDefaultValues:
                    System.Console.WriteLine("You need to cycle power");
                    break;


            }
        }

        public string GetFirmwareVersion()
        {
            XFeVersionInfo XfeVersion = new XFeVersionInfo();

            // Asks the connected controller to fill a fresh version object and returns only its
            // MainBoard value. A controller must already have been chosen by InitializeInstrument.
            GetController().FillVersionInfo(XfeVersion);

            return XfeVersion.MainBoard;
        }

     

    }
}
