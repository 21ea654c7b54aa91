/*
 * Gathers in one contract everything the client asks of an instrument. It holds nine
 * sub-controller slots (communication, barcode, EO, motor, monitoring, temperature, injection, LCD
 * and loader), the last result of each kind of action, and the calibration settings and durations.
 * It also declares the Do* actions and the calls that answer a pending user prompt. InitController
 * takes every service and the event aggregator in one call, and Connect takes an IInstrumentType.
 * Most Do* actions take a SeperatedThread flag that defaults to true, and every action returns a
 * bool.
 */
using System;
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

        string Name { get; }

        bool SimulationMode { get; }

        /// <summary>
        /// Every sub-controller slot has a public setter, so whoever holds the controller can
        /// replace one after construction.
        /// </summary>
        IControllerCommunication ControllerCommunication { get; set; }

        IControllerBarcode ControllerBarcode { get; set; }

        IControllerEO ControllerEO { get; set; }

        IControllerMotor ControllerMotor { get; set; }

        IControllerMonitoring ControllerMonitoring { get; set; }

        IControllerTemperature ControllerTemperature { get; set; }

        IControllerInjection ControllerInjection { get; set; }

        IControllerLCD ControllerLCD { get; set; }

        IControllerLoader ControllerLoader { get; set; }

        XFELoadCartridgeResultType LastLoadCartridgeResult { get; }

        /// <summary>
        /// XFEStripCartridgeResultType and XFEMoveResultType both declare Success first, so an
        /// unassigned value of either reads as Success, the enum's zero value.
        /// </summary>
        XFEStripCartridgeResultType LastStripCartridgeResult { get; }

        XFELoadPlateResultType LastLoadPlateResult { get; }

        XFEMoveResultType LastMoveResult { get; }

        /// <summary>
        /// Has the same TimeSpan shape as the engines' CalibDuration, CalibCoarseDuration and
        /// CalibFineDuration, but is read-only here.
        /// </summary>
        TimeSpan AutozeroCalibrationDuration { get; }

        TimeSpan CoarseCalibrationDuration { get; }

        TimeSpan FineCalibrationDuration { get; }

        bool InitialAutozeroValid { get; }

        bool PlateLoaded { get; set; }

        IXFECalibrationConfiguration CalibrationConfig { get; }

        IInstrumentType InstrumentType { get; }

        long CartridgeDetectionOFF { get; }

        long CartridgeDetectionON { get; }

        bool RunningProtocol { get; set; }

        bool RunningTests { get; }

        /// <summary>
        /// This property, CalibrationValidityPercentage and CalibrationMaximumLED have the same
        /// types as CreateDebugFile, ValidityPercentage and MaximumLED on
        /// IXFECalibrationConfiguration, which CalibrationConfig also exposes.
        /// </summary>
        bool CreateCalibrationDebugFile { get; set; }

        object RunningInstruction { get; }

        /// <summary>
        /// The four PreCalibration values are plain ints, and the contract gives them no unit;
        /// DoCalibration's DoPreCalibration flag defaults to false.
        /// </summary>
        int PreCalibrationWaitTime { get; set; }

        int PreCalibrationMixTime { get; set; }

        int PreCalibrationNumCycles { get; set; }

        int PreCalibrationWaitAfterLoading { get; set; }

        int PreCalibrationWaitAfterLoadingAdjustment { get; set; }

        object CurrentAssay { get; set; }

        string InstrumentSerialNumber { get; set; }

        bool UseCartridgeDetection { get; set; }

        bool CartridgeDetected { get; }

        bool CartridgeWasLoaded { get; set; }

        double CalibrationValidityPercentage { get; set; }

        int CalibrationMaximumLED { get; set; }

        double DefaultAtmPressure { get; set; }

        /// <summary>
        /// Takes every collaborating service in one call; calibConfig has the same type that
        /// CalibrationConfig returns.
        /// </summary>
        void InitController(IXFECalibrationConfiguration calibConfig, IConfigurationService configurationService,
            IXfeCartridgeService cartridgeService, IXfePlateService plateService, ICartridgeBarcodeCacheProvider cartridgeBarcodeService,
            IPlateBarcodeCacheProvider plateBarcodeService, IAppAndInstrumentLocator appAndInstrumentLocator, ICalibrationDataFileManager calibrationFileManager,
            IEventAggregator eventAggregator, IXfeFileManager fileManager, IAuditLogFileManager auditLogManager, ITestServiceProvider testServiceProvider);

        bool Connect(IInstrumentType Instrument);

        void Close();

        void FillVersionInfo(XFeVersionInfo vInfo);

        bool IsEOFirmwareCompatible(bool DisplayMessage = false);

        /// <summary>Loads a firmware file onto the board its part number names; returns true when the load failed.</summary>
        bool LoadFirmwareFile(string FileName, bool askUserInput = true);

        bool IsAssayCompatible(IXfeAssay theAssay);

        /// <summary>
        /// After SeperatedThread, the parameters follow LoadCartridgeInfo's constructor in the same
        /// order, with CloseDoorIfAbort in the place of doHomeIfAbort.
        /// </summary>
        bool DoLoadCartridge(bool ReadBarcode, bool AskCalibrant, bool SeperatedThread = true, bool NeedUser = true,
            bool EjectSupportPlate = false, string Message = "", ClientAttentionRequest Request = ClientAttentionRequest.LoadCartridge,
            bool DoPreload = true, bool CloseDoorIfAbort = true, bool ReportErrors = true, string BarcodeImage = "", bool FailOnBarcode = true);

        /// <summary>
        /// After SeperatedThread, the parameters follow StripCartridgeInfo's constructor in the
        /// same order, with CloseDoorIfAbort in the place of doHomeIfAbort; NeedUser and EjectPlate
        /// default to true.
        /// </summary>
        bool DoStripCartridge(bool SeperatedThread = true, bool NeedUser = true, bool EjectPlate = true, string Message = "Please Remove the used plate and cartridge from the tray.",
            ClientAttentionRequest Request = ClientAttentionRequest.RemoveCartridge, bool CloseDoorIfAbort = false, bool ReportErrors = true, bool AskForUtilityPlate = false);

        /// <summary>
        /// Protocol is an untyped List&lt;object&gt;; AnalytesSet defaults to null and
        /// KeepLoadedCartridge to false.
        /// </summary>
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

        bool DoInject(List<int> PortList, bool SeperatedThread = true);

        /// <summary>
        /// The offset and LED passes both default on, and UseNewCalibration defaults to true,
        /// unlike the NewCalibration flag of both calibration engines, which defaults to false.
        /// </summary>
        bool DoCalibration(IList<string> AnalytesToCalibrate, bool DoOffset = true, bool DoLED = true, bool LoadCartridge = false, bool ReadBarcode = false,
            bool ManualAutozero = false, bool ManualLED = false, bool SeperatedThread = true, bool AddToCurrentAssay = true, bool UseNewCalibration = true, bool DoPreCalibration = false);

        bool DoLoadFirmwareOnBoard(BoardAddress Board, string FileName);

        bool DoMeasure(IList<string> AnalytesToMeasure, int NumPoints);

        /// <summary>
        /// Unlike the other Do* actions, DoLoadPlate and DoEjectPlate give no defaults, so callers
        /// must pass SeperatedThread, Message and Request.
        /// </summary>
        bool DoLoadPlate(bool SeperatedThread, string Message, ClientAttentionRequest Request);

        bool DoEjectPlate(bool SeperatedThread, string Message, ClientAttentionRequest Request);

        bool DoSetAgitateStatus(bool Status);

        void PauseAssay();


        /// <summary>Switches the LEDs of one acquisition row or column of the analyte on or off.</summary>
        void SetAcqLEDStatus(string AnalyteName, int Acq, bool Status);
        /// <summary>
        /// LED targets are long values kept per analyte, the same element type that
        /// IXFECalibrationConfiguration.LEDTargets holds.
        /// </summary>
        void SetLEDTarget(string AnalyteName, long Target);

        void SetDarkOffsetTarget(long Target);

        long GetDefaultOffsetTarget();

        /// <summary>
        /// Takes an int while GetDefaultOffsetTarget returns long, so a value read back can be
        /// passed here only if it fits in int range.
        /// </summary>
        void SetDefaultOffsetTarget(int Default);

        void SaveLEDSettingsToService();

        long GetLEDTarget(string AnalyteName);

        long GetDarkOffsetTarget(string AnalyteName);

        /// <summary>
        /// Addresses LED values by analyte, row and column, and offsets by analyte and channel,
        /// matching the per-well and per-channel lists of CXFECalibrationData.
        /// </summary>
        void SetLedValueInCalibration(string AnalyteName, int Row, int Column, int LedValue);

        void SetOffsetInCalibration(string AnalyteName, int Channel, int Value);

        object GetCurrentCalibrationValue(string AnalyteName, string Name, int Index);

        void SaveCalibrationSettingsToService();

        bool MonitorInstrument(bool ReadTemperature);

        /// <summary>Asks the user through ClientAttentionRequestedEvent_BG and, with Wait, waits for ContinueAction.</summary>
        void WaitForUserAction(string Message, bool Cancel, ClientAttentionRequest Type, string Qualifier = "", bool Wait = true);

        void Disconnect();

        /// <summary>
        /// This method and GetRevisionFromS19FileName both return double, so a file's revision can
        /// be compared numerically with a board's minimum.
        /// </summary>
        double GetMinimumFirmware(BoardAddress Board);

        double GetRevisionFromS19FileName(string FileName);

        string GetPartNumberFromS19FileName(string FileName);

        void ReloadEEPROMDefaults();

        void ReloadConfigurationSettings();

        /// <summary>
        /// Its two ints share their names with IAutoZeroCalibrationEngine's DefaultOffset and
        /// TargetEmission properties.
        /// </summary>
        void SetAutozeroParameters(int DefaultOffset, int TargetEmission);

        void ClearCalibration();
    }
}
