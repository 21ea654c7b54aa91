using XFE.Infrastructure.Interfaces;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The controller service the programs use (MEF export of ControllerBase).</summary>
    public interface IXFEServiceProxy
    {
        bool IsTrayOpen { get; }

        bool IsConnectedToInstrument { get; }
        bool IsProtocolRunning { get; }
        /// <summary>False when an EO board's firmware does not fit this software.</summary>
        bool IsEOFirmwareValid { get; }
        /// <summary>Stops the instrument monitoring while set (during long file work).</summary>
        bool PauseMonitoring { get; set; }
        IXFeVersionInfo XFEVersionInfo { get; }

        double CurrentTrayTemperature { get; }
        /// <summary>True while the tray temperature is out of range.</summary>
        bool TempOORAlarmStatus { get; }
        void ResetTempOORAlarm();
        void TurnOffHeater();

        bool CanTrayGoIn { get; }
        bool CanTrayGoOut { get; }
        bool CanLowerProbes { get; }
        bool CanRaiseProbes { get; }
        bool CanStripCartridge { get; }
        bool CanLoadCartridge { get; }
        void TrayIn();
        void TrayOut();
        void LowerProbes();
        void RaiseProbes();
        void StopProbes();
        void StripCartridge();
        void LoadCartridge();
        bool OpenTrayForBarcode(bool open);
        /// <summary>Gives the barcode the user typed to the load that waits for it.</summary>
        bool SetBarcodeAndContinue(string barcode);

        /// <summary>Connects to the instrument.</summary>
        void Start();
        /// <summary>True until the connection that Start began has finished, whether or not it succeeded.</summary>
        bool IsInitializing { get; }
        void StartAssay(IXfeAssay assay);
        void CancelAssay();
        /// <summary>Changes the cycles of the running protocol's step at that position; false when the controller refuses.</summary>
        bool ModifyInstructionNumCycles(int position, int newNumCycles);
        void CloseController();
        void Dispose();

        /// <summary>Lets the running assay go on past the step that waits for the user.</summary>
        void ContinueAssay(int ContinueCondition);
    }
}
