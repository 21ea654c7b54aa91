using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>
    /// An instrument controller (MEF part in the Controllers folder): connects to the instrument, holds its
    /// sub-controllers and runs its actions (loads, moves, protocols, firmware) on worker threads, asking the user
    /// through ClientAttentionRequestedEvent_BG.
    /// </summary>
    public interface IInstrumentController
    {
        InstrumentDescriptor Descriptor { get; }

        bool SimulationMode { get; }

        IControllerCommunication ControllerCommunication { get; }

        IControllerMonitoring ControllerMonitoring { get; }

        IControllerMotor ControllerMotor { get; }

        IControllerBarcode ControllerBarcode { get; }

        IControllerTemperature ControllerTemperature { get; }

        IControllerLoader ControllerLoader { get; }

        object CurrentAssay { get; set; }

        bool RunningProtocol { get; }

        bool RunningTests { get; }

        bool PlateLoaded { get; }

        bool CartridgeDetected { get; }

        bool InitialAutozeroValid { get; }

        string InstrumentSerialNumber { get; }

        void InitController(IXFECalibrationConfiguration calibConfig, IConfigurationService configurationService,
            IXfeCartridgeService cartridgeService, IXfePlateService plateService, ICartridgeBarcodeCacheProvider cartridgeBarcodeService,
            IPlateBarcodeCacheProvider plateBarcodeService, IAppAndInstrumentLocator appAndInstrumentLocator, ICalibrationDataFileManager calibrationFileManager,
            IEventAggregator eventAggregator, IXfeFileManager fileManager, IAuditLogFileManager auditLogManager, ITestServiceProvider testServiceProvider);

        bool Connect(IInstrumentType Instrument);

        void Close();

        void FillVersionInfo(XFeVersionInfo vInfo);

        bool IsEOFirmwareCompatible(bool DisplayMessage = false);

        bool LoadFirmwareFile(string FileName, bool askUserInput = true);

        bool IsAssayCompatible(IXfeAssay theAssay);

        bool DoLoadCartridge(bool ReadBarcode, bool AskCalibrant, bool SeperatedThread = true, bool NeedUser = true,
            bool EjectSupportPlate = false, string Message = "", ClientAttentionRequest Request = ClientAttentionRequest.LoadCartridge,
            bool DoPreload = true, bool CloseDoorIfAbort = true, bool ReportErrors = true, string BarcodeImage = "", bool FailOnBarcode = true);

        bool DoStripCartridge(bool SeperatedThread = true, bool NeedUser = true, bool EjectPlate = true, string Message = "Please Remove the used plate and cartridge from the tray.",
            ClientAttentionRequest Request = ClientAttentionRequest.RemoveCartridge, bool CloseDoorIfAbort = false, bool ReportErrors = true, bool AskForUtilityPlate = false);

        bool DoProtocol(List<object> Protocol, bool initializeDelegates = true, IList<string> AnalytesSet = null, bool SeperatedThread = true, bool KeepLoadedCartridge = false);

        bool DoMoveTray(object Info, bool SeperatedThread = true);

        bool DoMoveProbes(object Info, bool SeperatedThread = true);

        void AbortAction();

        void ContinueAction(bool Abort = false);

        void IgnoreErrorInAction();

        void SetContinueCondition(int Condition);

        bool SetBarcodeAndContinueAction(string Barcode);

        bool SetOpenTrayForBarcode(bool open);

        void EnableManualBarcodeInput();

        short AskForProtocolChange(object Request);

        bool CanDeleteInstruction(int InstructionPosition);

        bool CanModifyInstruction(int InstructionPosition);

        bool CanInsertInstruction(int InstructionPosition);

        int GetCurrentInstructionPosition();

        bool IsTrayOpen();

        bool MonitorDoor();

        bool MonitorCover();

        double MonitorTemperature();

        bool IsCurrentTemperatureValid();

        double GetCurrentTrayTemperature();

        bool GetCurrentTemperatureAlarmStatus();

        void ResetTemperatureAlarm();

        void SetTemperatureMonitoringInfo(bool HeaterStatus, bool Active, double TemperatureDrift, double TemperatureTarget);

        void ResetDoorTimer();
    }
}
