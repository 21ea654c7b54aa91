// Members of XFeControllerBase that stand twice in the first commit. The fuller copies (XFeControllerBase.cs,
// .SettingsAndTypes, .EventsAndAssayData and .RunLoadPlateAndProtocolItems) are built; these repeats, moved here
// from .BarcodeMoveAndPlate (field and auto-property block) and .RunProtocolWorker (delegates), are left out of the
// build (ControllerBase.csproj: Compile Remove).

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        // from XFeControllerBase.BarcodeMoveAndPlate.cs
        /// <summary>
        /// Barcode typed in by the user. It is used once by the next cartridge or plate read and
        /// then cleared, so a later read goes back to the hardware reader.
        /// </summary>
        private string _barcodeFromUser;
        /// <summary>
        /// Set to true only while a move-failure error is on screen, then put back to its earlier
        /// value, so the abort choice applies only to that prompt.
        /// </summary>
        private bool _abortAvailable = false;
        /// <summary>
        /// Reference time for the elapsed protocol time that is reported with the load-plate step.
        /// </summary>
        protected DateTime _protocolStartTime;

        #region Properties

        /// <summary>
        /// Result of the last PreLoadPlateOperation or NewPreLoadPlateOperation call. Code that
        /// starts those calls on a worker thread reads the outcome here.
        /// </summary>
        public XFELoadPlateResultType LastLoadPlateResult
        {
            get;
            set;
        }

        /// <summary>
        /// The base class always reports false. Communication and barcode simulation are checked on
        /// those objects instead.
        /// </summary>
        public virtual bool SimulationMode
        {
            get
            {
                return false;
            }
        }

        public bool CartridgeOnTray 
        {
            get;
            set;
        }

        public bool CartridgeDetected
        {
            get;
            set;
        }

        public bool AskForBarcode
        {
            get;
            set;
        }

        public bool ActionCanBeRetried
        {
            get;
            set;
        }

        public bool PlateLoaded
        {
            get;
            set;
        }

        public bool EndCurrentAction
        {
            get;
            set;
        }
        
        public CXFERawData CurrentData
        {
            get;
            set;
        }

        public IControllerCommunication ControllerCommunication { get; set; }
        public IControllerMonitoring ControllerMonitoring { get; set; }
        public IControllerMotor ControllerMotor { get; set; }
        public IControllerLCD ControllerLCD { get; set; }
        public IControllerEO ControllerEO { get; set; }
        public IControllerInjection ControllerInjection { get; set; }
        public IControllerBarcode ControllerBarcode { get; set; }

        #endregion Properties

        // from XFeControllerBase.RunProtocolWorker.cs
        public delegate void XFEInstrumentControllerExceptionEventHandler(object sender, XFEInstrumentControllerExceptionEventArgs args);

        public delegate void XFEApplicationExceptionEventHandler(object sender, XFEApplicationExceptionEventArgs args);

        public delegate void PlateLoadedEventHandler(object sender, XFEPlateLoadedEventArgs args);

        public delegate void ControllerProtocolItemCompletedEventHandler(object sender, ControllerProtocolItemCompletedEventArgs args);

    }
}
