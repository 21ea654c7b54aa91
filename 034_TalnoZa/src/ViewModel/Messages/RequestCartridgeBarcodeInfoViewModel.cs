/*
 * Backs a dialog where a user enters cartridge barcode data by hand: a serial number and a lot
 * number, each starting with a one-letter cartridge type, plus calibration coefficients and
 * targets for pH, O2 and CO2 and a buffer factor. Typing a lot number looks it up in the barcode
 * cache and, when a record is found, fills the coefficient properties from its analyte entries.
 * The setters of the entered values and of IsTrayOpen all call UpdateCommands, so the accept
 * button enables only once CanAcceptInput's checks pass. Accepting opens the tray if needed, shows
 * a message, packs the values into one string with EncodeBarcode and passes it to
 * ServiceProxy.SetBarcodeAndContinue before closing the dialog. Tray state is read once in
 * Initialize and then follows device status events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

using Microsoft.Practices.ServiceLocation;

using Infragistics.Windows.DataPresenter;

using Microsoft.Practices.Prism.Events;
using Telerik.Windows.Controls.DataVirtualization;

using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Events;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>
    /// MEF exports the class under its own type, and NonShared gives every import a fresh instance,
    /// so values entered for one cartridge never carry over to the next.
    /// </summary>
    [Export(typeof(RequestCartridgeBarcodeInfoViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RequestCartridgeBarcodeInfoViewModel : MessagesBaseViewModel
    {
        #region Members

        /// <summary>
        /// Applies to the serial digits after the type letter: exactly five letters or digits, for
        /// example "1B2c3". It is matched against _serialNumber, which never holds the leading
        /// letter.
        /// </summary>
        private const string SerialNumRegex = "^[a-zA-Z0-9]{5}$";
        private readonly Regex _serialNumberRegex = new Regex(SerialNumRegex);
        /// <summary>
        /// Matches a plain five-digit lot. The constants are compile-time values, so declaring them
        /// further down is fine.
        /// </summary>
        private readonly Regex _lotNumberRegex = new Regex(LotNumberRegex);
        /// <summary>
        /// Four-digit pattern for lots that start with 'e'. CanAcceptInput matches it against the
        /// four characters after that 'e'.
        /// </summary>
        private readonly Regex _lotNumberRegexe = new Regex(LotNumberRegexe);

        /// <summary>
        /// Type letter split off the serial number. CanAcceptInput requires it to equal
        /// _cartridgeType2, the letter split off the lot number, ignoring case.
        /// </summary>
        private string _cartridgeType = string.Empty;
        private string _cartridgeType2 = string.Empty;

        /// <summary>
        /// Lot number without its leading type letter. This is the key used for the cache lookup.
        /// </summary>
        private string _lotNumber = string.Empty;
        /// <summary>
        /// Suggestion list filled in Initialize from the barcode cache. It stays empty when no
        /// cache provider is present.
        /// </summary>
        private ObservableCollection<string> _lotNumbers = new ObservableCollection<string>();

        private string _serialNumber = string.Empty;

        private const string LotNumberRegex = "^[0-9]{5}$";

        private const string LotNumberRegexe = "^[0-9]{4}$";

        /// <summary>
        /// Custom numeric format with a sign, three integer digits and a signed exponent. For 25000
        /// it gives "+250E+2", and once E is removed, "+250+2". Only three significant digits
        /// survive, so 12345 is written as "+123+2" and reads back as 12300.
        /// </summary>
        private const string CoefficientFormat = "+000E+0;-000E+0";
        /// <summary>
        /// These bounds are only exposed read-only through the PHA, PHB, PHC, O2A and O2B
        /// properties. Nothing in this class compares coefficient values against them.
        /// </summary>
        private const int o2AMin = 10000;
        private const int o2AMax = 50000;
        private const double o2BMin = 0.01;
        private const double o2BMax = 0.05;
        private const int pHAMin = 15000;
        private const int pHAMax = 50000;
        private const double pHBMin = 0.0001;
        private const double pHBMax = 10;
        private const double pHCMin = -50;
        private const double pHCMax = 50;
        /// <summary>
        /// Nullable so that a value that was never entered differs from zero. A null coefficient
        /// encodes as "*" and a null target as "%".
        /// </summary>
        private double? _pHCoefficient0 = null;
        private double? _pHCoefficient1 = null;
        private double? _pHCoefficient2 = null;
        private double? _pHCoefficient3 = null;
        private double? _pHTarget = null;
        /// <summary>
        /// Backing field for ConfigurationService, filled either by MEF import or lazily from the
        /// service locator.
        /// </summary>
        private IConfigurationService _configurationService;

        private double? _bufferFactor = null;

        private double? _o2Coefficient0 = null;
        private double? _o2Coefficient1 = null;
        private double? _o2Coefficient2 = null;
        private double? _o2Coefficient3 = null;
        private double? _o2Target = null;

        private double? _cO2Coefficient0 = null;
        private double? _cO2Coefficient1 = null;
        private double? _cO2Coefficient2 = null;
        private double? _cO2Coefficient3 = null;
        private double? _cO2Target = null;

        /// <summary>
        /// Mirrors the device tray. It is set from ServiceProxy in Initialize and afterwards only
        /// by device status events, never by the tray commands themselves.
        /// </summary>
        private bool _isTrayOpen = false;

        #endregion

        #region Constructors

        /// <summary>
        /// The commands are built here, before any setter can run, because every value setter calls
        /// UpdateCommands, which uses all of them.
        /// </summary>
        public RequestCartridgeBarcodeInfoViewModel()
        {
            this.Title = GetUIString("CartridgeBarcode");

            this.AcceptInputCommand = new RelayCommand(this.ExecuteAcceptInputCommand, this.CanAcceptInput);
            this.OpenTrayCommand = new RelayCommand(this.ExecuteOpenTrayCommand, this.CanOpenTray);
            this.CloseTrayCommand = new RelayCommand(this.ExecuteCloseTrayCommand, this.CanCloseTray);
        }

        #endregion

        #region Properties

        /// <summary>
        /// this is the cartridge type in the lot number.
        /// </summary>
        public string CartridgeType
        {
            get { return _cartridgeType; }
            set
            {
                // SerialNumber's getter joins this field with the serial digits, so writing the
                // type here also changes the first character SerialNumber returns.
                _cartridgeType = value;
                base.RaisePropertyChanged(() => this.CartridgeType);
                this.UpdateCommands();
            }
        }

        public string CartridgeType2
        {
            get { return _cartridgeType2; }
            set
            {
                _cartridgeType2 = value;
                base.RaisePropertyChanged(() => this.CartridgeType2);
                this.UpdateCommands();
            }
        }

        /// <summary>
        /// Filled from CartridgeService.AvailableTypes in Initialize. It raises no change
        /// notification.
        /// </summary>
        public List<string> CartridgeTypes { get; set; }

        public string LotNumber
        {
            get { return _cartridgeType2 + _lotNumber; }
            set
            {
                // Splits the input: the first character, uppercased, becomes the lot's type letter
                // and the rest becomes the lot. "b12345" gives "B" and "12345", and the getter
                // returns "B12345". The value must not be null, because Length is read first.
                if (value.Length > 0)
                {
                    _cartridgeType2 = value.Substring(0, 1).ToUpper();
                    if (value.Length > 1)
                        _lotNumber = value.Substring(1, value.Length - 1);
                    else
                        _lotNumber = "";
                }
                else
                {
                    _cartridgeType2 = "";
                    _lotNumber = "";
                }
                
                base.RaisePropertyChanged(() => this.LotNumber);
                base.RaisePropertyChanged(() => this.CartridgeType2);
                // Runs after the split so the lookup uses the lot without its letter. The lookup
                // may overwrite coefficients, CartridgeType and SerialNumber, which is why
                // commands are refreshed afterwards.
                this.OnLotNumberChanged();
                this.UpdateCommands();
            }
        }

        public ObservableCollection<string> LotNumbers
        {
            get { return _lotNumbers; }
        }

        public string SerialNumber
        {
            get { return _cartridgeType + _serialNumber; }
            set
            {
                // Same split as LotNumber: "a1B2c3" gives type "A" and serial "1B2c3". Only the
                // letter is uppercased; the remainder keeps its case.
                if (value.Length > 0)
                {
                    _cartridgeType = value.Substring(0, 1).ToUpper();
                    if (value.Length > 1)
                        _serialNumber = value.Substring(1, value.Length - 1);
                    else
                        _serialNumber = "";
                }
                else
                {
                    // Empty input clears the type letter as well, so clearing the serial number
                    // also clears CartridgeType.
                    _cartridgeType = "";
                    _serialNumber = "";
                }

                // CartridgeType is raised too, because this setter rewrote its backing field.
                base.RaisePropertyChanged(() => this.CartridgeType);
                base.RaisePropertyChanged(() => this.SerialNumber);
                this.UpdateCommands();
            }
        }
   
        /// <summary>
        /// Each pH setter stores the value, notifies and refreshes the commands. Of the pH values,
        /// CanAcceptInput requires only coefficients 2 and 3 and the target.
        /// </summary>
        public double? PHCoefficient0
        {
            get { return _pHCoefficient0; }
            set
            {
                _pHCoefficient0 = value;

                base.RaisePropertyChanged(() => this.PHCoefficient0);
                this.UpdateCommands();
            }
        }

        public double? PHCoefficient1
        {
            get { return _pHCoefficient1; }
            set
            {
                _pHCoefficient1 = value;

                base.RaisePropertyChanged(() => this.PHCoefficient1);
                this.UpdateCommands();
            }
        }

        public double? PHCoefficient2
        {
            get { return _pHCoefficient2; }
            set
            {
               _pHCoefficient2 = value;

                base.RaisePropertyChanged(() => this.PHCoefficient2);
                this.UpdateCommands();
            }
        }

        public double? PHCoefficient3
        {
            get { return _pHCoefficient3; }
            set
            {
                _pHCoefficient3 = value;

                base.RaisePropertyChanged(() => this.PHCoefficient3);
                this.UpdateCommands();
            }
        }

        public double? PHTarget
        {
            get { return _pHTarget; }
            set
            {
                _pHTarget = value;

                base.RaisePropertyChanged(() => this.PHTarget);
                this.UpdateCommands();
            }
        }

        /// <summary>
        /// Constant bounds exposed for binding. They are never changed at run time.
        /// </summary>
        public int PHAMin
        {
            get { return pHAMin; }
        }

        public int PHAMax
        {
            get { return pHAMax; }
        }

        public double PHBMin
        {
            get { return pHBMin; }
        }

        public double PHBMax
        {
            get { return pHBMax; }
        }

        public double PHCMin
        {
            get { return pHCMin; }
        }

        public double PHCMax
        {
            get { return pHCMax; }
        }

        /// <summary>
        /// Filled by MEF when the part is composed. Otherwise the getter resolves it once from the
        /// ServiceLocator and caches it in the field.
        /// </summary>
        [Import]
        protected IConfigurationService ConfigurationService
        {
            get
            {
                return this._configurationService ?? (this._configurationService = ServiceLocator.Current.GetInstance<IConfigurationService>());
            }
            set { this._configurationService = value; }
        }
        public decimal BufferFactorMin
        {
            get
            {
                // The zero fallback applies only when the service resolves to null. Otherwise the
                // configured CartridgeBufferMinLimit is returned.
                if (this.ConfigurationService != null)
                {
                    return this.ConfigurationService.Get<decimal>(ConfigurationSetting.CartridgeBufferMinLimit);

                }
                return decimal.Zero;
            }
        }

        public decimal BufferFactorMax
        {
            get
            {
                // Reads CartridgeBufferMaxLimit from configuration, falling back to 10 only when
                // there is no service.
                if (this.ConfigurationService != null)
                {
                    return this.ConfigurationService.Get<decimal>(ConfigurationSetting.CartridgeBufferMaxLimit);
                }
                return 10m;
            }
        }

        /// <summary>
        /// Required by CanAcceptInput and filled from cached data by LoadBufferFactor.
        /// </summary>
        public double? BufferFactor
        {
            get { return _bufferFactor; }
            set
            {
                _bufferFactor = value;

                base.RaisePropertyChanged(() => this.BufferFactor);
                this.UpdateCommands();
            }
        }

        /// <summary>
        /// O2Coefficient0 and O2Target are required by CanAcceptInput. LoadO2Values may fill
        /// coefficient 0 from a per-type default when the cache has none.
        /// </summary>
        public double? O2Coefficient0
        {
            get { return _o2Coefficient0; }
            set
            {
                _o2Coefficient0 = value;
                this.RaisePropertyChanged(() => this.O2Coefficient0);
                this.UpdateCommands();
            }
        }

        public double? O2Coefficient1
        {
            get 
            { 
                return _o2Coefficient1; 
            }
            set
            {
                _o2Coefficient1 = value;
                this.RaisePropertyChanged(() => this.O2Coefficient1);
                this.UpdateCommands();
            }
        }

        public double? O2Coefficient2
        {
            get { return _o2Coefficient2; }
            set
            {
                _o2Coefficient2 = value;
                this.RaisePropertyChanged(() => this.O2Coefficient2);
                this.UpdateCommands();
            }
        }

        public double? O2Coefficient3
        {
            get 
            { 
                return _o2Coefficient3; 
            }
            set
            {
                _o2Coefficient3 = value;
                this.RaisePropertyChanged(() => this.O2Coefficient3);
                this.UpdateCommands();
            }
        }

        public double? O2Target
        {
            get { return _o2Target; }
            set
            {
                _o2Target = value;
                this.RaisePropertyChanged(() => this.O2Target);
                this.UpdateCommands();
            }
        }

        public int O2AMin
        {
            get { return o2AMin; }
        }

        public int O2AMax
        {
            get { return o2AMax; }
        }

        public double O2BMin
        {
            get { return o2BMin; }
        }

        public double O2BMax
        {
            get { return o2BMax; }
        }

        /// <summary>
        /// CO2 values are filled only from cached lot data through LoadCO2Values, and
        /// CanAcceptInput does not require them.
        /// </summary>
        public double? CO2Coefficient0
        {
            get { return _cO2Coefficient0; }
            set
            {
                _cO2Coefficient0 = value;
                this.RaisePropertyChanged(() => this.CO2Coefficient0);
                this.UpdateCommands();
            }
        }

        public double? CO2Coefficient1
        {
            get { return _cO2Coefficient1; }
            set
            {
                _cO2Coefficient1 = value;
                this.RaisePropertyChanged(() => this.CO2Coefficient1);
                this.UpdateCommands();
            }
        }

        public double? CO2Coefficient2
        {
            get { return _cO2Coefficient2; }
            set
            {
                _cO2Coefficient2 = value;
                this.RaisePropertyChanged(() => this.CO2Coefficient2);
                this.UpdateCommands();
            }
        }

        public double? CO2Coefficient3
        {
            get { return _cO2Coefficient3; }
            set
            {
                _cO2Coefficient3 = value;
                this.RaisePropertyChanged(() => this.CO2Coefficient3);
                this.UpdateCommands();
            }
        }

        public double? CO2Target
        {
            get { return _cO2Target; }
            set
            {
                _cO2Target = value;
                this.RaisePropertyChanged(() => this.CO2Target);
                this.UpdateCommands();
            }
        }

        public bool IsTrayOpen
        {
            get { return this._isTrayOpen; }
            // The setter is private, so only Initialize and OnDeviceStatusChangeEvent change it.
            // It drives CanOpenTray and CanCloseTray through UpdateCommands.
            private set 
            { 
                _isTrayOpen = value;
                this.RaisePropertyChanged(() => this.IsTrayOpen);
                this.UpdateCommands();
            }
        }

        [Import]
        protected ICartridgeBarcodeCacheProvider CartridgeBarcodeCacheProvider { get; set; }

        [Import]
        protected IXfeCartridgeService CartridgeService { get; set; }

        #endregion

        #region AcceptInputCommand

        public RelayCommand AcceptInputCommand { get; private set; }

        /// <summary>
        /// Checks run in order and stop at the first failure: lot length, matching type letters,
        /// lot pattern, required values, then the serial pattern.
        /// </summary>
        public bool CanAcceptInput(object arg)
        {
            // The lot excludes its type letter, so a typed "B12345" yields a length of 5 here. The
            // length check also keeps the Substring calls below in range.
            if (_lotNumber.Length != 5)
                return false;

            // The serial's letter must equal the lot's letter. A serial "A1B2C3" with a lot
            // "B12345" fails here.
            if (_cartridgeType.ToUpper() != _cartridgeType2.ToUpper())
                return false;
            
            // "12345" passes the five-digit pattern. "e1234" and "E1234" fail it but pass the 'e'
            // branch, because "1234" matches the four-digit pattern. "x1234" is rejected.
            if (!_lotNumberRegex.IsMatch(_lotNumber.ToUpper()))
            {
                if (_lotNumber.Substring(0, 1).ToLower() == "e")
                {
                    if (!_lotNumberRegexe.IsMatch(_lotNumber.Substring(1, 4)))
                        return false;
                }
                else
                {
                    return false;
                }
            }
            // Added check of O2Coeficient0 to see if it has a value
            if (!O2Coefficient0.HasValue || !O2Target.HasValue || !PHCoefficient2.HasValue || !PHCoefficient3.HasValue ||
                !PHTarget.HasValue || !BufferFactor.HasValue || string.IsNullOrWhiteSpace(CartridgeType))
            {
                return false;
            }
            // The serial digits are checked last. "12AB3" passes, while "123" or "12-34" fails.
            if (!_serialNumberRegex.IsMatch(_serialNumber))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called only after CanAcceptInput allowed it, so the lot has five characters after its
        /// letter, which EncodeBarcode relies on.
        /// </summary>
        public void ExecuteAcceptInputCommand(object arg)
        {
            var barcodeinfo = new CartridgeBarcodeInfo
            {
                IsUserEntered = true,
                LotNumber = LotNumber,
                Type = this._cartridgeType.ToUpper()
            };
            var phInfo = new AnalyteInfo
            {
                Type = AnalyteType.PpH,
                Variable0 = ConvertDoubleToCoefficientString(this.PHCoefficient0),
                Variable1 = ConvertDoubleToCoefficientString(this.PHCoefficient1),
                Variable2 = ConvertDoubleToCoefficientString(this.PHCoefficient2),
                Variable3 = ConvertDoubleToCoefficientString(this.PHCoefficient3),
                Target = ConvertDoubleToTargetString(this.PHTarget)
            };

            var O2Info = new AnalyteInfo
            {
                Type = AnalyteType.PpO2,
                Variable0 = ConvertDoubleToCoefficientString(this.O2Coefficient0),
                Variable1 = ConvertDoubleToCoefficientString(this.O2Coefficient1),
                Variable2 = ConvertDoubleToCoefficientString(this.O2Coefficient2),
                Variable3 = ConvertDoubleToCoefficientString(this.O2Coefficient3),
                Target = ConvertDoubleToTargetString(this.O2Target)
            };

            var bufferInfo = new AnalyteInfo
            {
                Type = AnalyteType.BufferFactor,
                Variable0 = ConvertDoubleToCoefficientString(this.BufferFactor),
                Variable1 = null,
                Variable2 = null,
                Variable3 = null,
                Target = ConvertDoubleToTargetString(0)
            };

            barcodeinfo.Analytes.Add(phInfo);
            barcodeinfo.Analytes.Add(O2Info);
            barcodeinfo.Analytes.Add(bufferInfo);

            // The tray is opened first only if the last known state says it is closed, then the
            // user sees the cartridge message.
            if (!IsTrayOpen)
            {
                ServiceProxy.OpenTrayForBarcode(true);
            }
            DialogService.Show(GetUIString("Cartridge"),
                               GetUIString("CartridgeBackInMessage"),
                               MessageBoxButton.OK,
                               MessageBoxImage.None);
            // EncodeBarcode reads the current property values, so it runs after every value is
            // final and before the dialog closes.
            var barcode = this.EncodeBarcode();

            ServiceProxy.SetBarcodeAndContinue(barcode);

            Close(this);
        }

        #endregion

        #region OpenTrayCommand

        public RelayCommand OpenTrayCommand { get; private set; }

        public bool CanOpenTray(object arg)
        {
            // Enabled only while the tray is reported closed.
            return !(_isTrayOpen);
        }

        public void ExecuteOpenTrayCommand(object arg)
        {
            try
            {
                // Does not set IsTrayOpen itself. The flag changes only when the device reports
                // its status through the subscribed event.
                ServiceProxy.OpenTrayForBarcode(true);
            }
            catch (Exception ex)
            {
                // Failures go to ExceptionHelper rather than escaping the command handler.
                ExceptionHelper.HandleException(ex);
            }
        }

        #endregion

        #region CloseTrayCommand

        public RelayCommand CloseTrayCommand { get; private set; }

        public bool CanCloseTray(object arg)
        {
            // Enabled only while the tray is reported open, so exactly one of the two tray
            // commands is enabled at a time.
            return _isTrayOpen;
        }

        public void ExecuteCloseTrayCommand(object arg)
        {
            try
            {
                // Passing false asks the same service call to close the tray. The flag again
                // follows the resulting device event.
                ServiceProxy.OpenTrayForBarcode(false);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        #endregion
      
        #region Intialization

        /// <summary>
        /// Runs once the imports are in place, since it uses the cache provider, the cartridge
        /// service, the event aggregator and the service proxy.
        /// </summary>
        protected override void Initialize()
        {
            // initialize the database with lot numbers.
            if (this.CartridgeBarcodeCacheProvider != null)
            {
                // The field is replaced directly, without going through a property setter.
                _lotNumbers = new ObservableCollection<string>(CartridgeBarcodeCacheProvider.GetLotNumbers());
            }

            this.CartridgeTypes = CartridgeService.AvailableTypes;

            // From here on, every device status change updates IsTrayOpen.
            this.EventAggregator.GetEvent<DeviceStatusChangeEvent_BG>().Subscribe(this.OnDeviceStatusChangeEvent);
            // Reads the initial tray state so that the tray commands start out correctly before
            // any event arrives.
            this.IsTrayOpen = this.ServiceProxy.IsTrayOpen;
            KeyboardHelper.ShowKeyboard();
        }

        private void OnDeviceStatusChangeEvent(DeviceStatusChange obj)
        {
            // Any status other than TrayOpenHere, including unrelated device statuses, sets the
            // flag to false.
            this.IsTrayOpen = (obj.Status == DeviceStatusChangeEventType.TrayOpenHere);
        }

        #endregion

        #region Encoding/Decoding
        /// <summary>
        /// encode the needed info into a single string.
        /// </summary>
        /// <returns></returns>
        public string EncodeBarcode()
        {
            // The layout is the serial with its letter, then the five lot characters, then analyte
            // slots for pH, buffer factor, O2 and none. A serial "A1B2C3" with lot "A12345" starts
            // the string as "A1B2C312345".
            string barcode = String.Empty;

            // append the type.
            barcode += SerialNumber;

            // lot number 
            barcode += LotNumber.Substring(1,5);
            // The slot order is fixed. HasAnalyteInfo turns the buffer factor and TestNone slots
            // into a single "&" each, so the string ends with "&" after the O2 segment.
            AddAnalyteInfo(AnalyteType.PpH, ref barcode);
            AddAnalyteInfo(AnalyteType.BufferFactor, ref barcode);
            AddAnalyteInfo(AnalyteType.PpO2, ref barcode);
            AddAnalyteInfo(AnalyteType.TestNone, ref barcode);

            return barcode;
        }

        // is the Analyte info required to send to the instrument
        private bool HasAnalyteInfo(AnalyteType type)
        {
            // Only pH and O2 get full segments. Every other analyte type is written as the "&"
            // placeholder.
            return type == AnalyteType.PpO2 || 
                   type == AnalyteType.PpH;
        }

        /// <summary>
        /// Appends to the caller's string through ref, so each call extends the same barcode in
        /// place.
        /// </summary>
        private void AddAnalyteInfo(AnalyteType analyte, ref string barcode)
        {        
           if (HasAnalyteInfo(analyte))
            {
                double? coeff0 = null;
                double? coeff1 = null;
                double? coeff2 = null;
                double? coeff3 = null;
                double? target = null;

                // The enum's name, for example "PpH", marks the start of the segment.
                barcode += analyte;
                switch (analyte)
                {
                    case AnalyteType.PpH:
                        coeff0 = PHCoefficient0;
                        coeff1 = PHCoefficient1;
                        coeff2 = PHCoefficient2;
                        coeff3 = PHCoefficient3;
                        target = PHTarget;
                        break;
                    case AnalyteType.PpCO2:
                        coeff0 = CO2Coefficient0;
                        coeff1 = CO2Coefficient1;
                        coeff2 = CO2Coefficient2;
                        coeff3 = CO2Coefficient3;
                        target = CO2Target;
                        break;
                    case AnalyteType.PpO2:
                        coeff0 = O2Coefficient0;
                        coeff1 = O2Coefficient1;
                        coeff2 = O2Coefficient2;
                        coeff3 = O2Coefficient3;
                        target = O2Target;
                        break;
                    case AnalyteType.BufferFactor:
                        coeff0 = BufferFactor;
                        coeff1 = null;
                        coeff2 = null;
                        coeff3 = null;
                        target = 0;
                        break;
                }

                // Each coefficient adds six characters such as "+250+2", or "*" when it is null,
                // and the target adds three digits or "%". A pH segment can read
                // "PpH+150-4*+200+1-300-3074".
                barcode += ConvertDoubleToCoefficientString(coeff0);
                barcode += ConvertDoubleToCoefficientString(coeff1);
                barcode += ConvertDoubleToCoefficientString(coeff2);
                barcode += ConvertDoubleToCoefficientString(coeff3);
                barcode += ConvertDoubleToTargetString(target);
            }
           else
           {
               // Placeholder for an analyte slot that carries no values.
               barcode += "&";
           }
        }

        /// <summary>
        /// take the type and lot number and get all of the instrument needed information from the database
        /// note: we have already guaranteed that lot number has a barcode.
        /// </summary>
        public void OnLotNumberChanged()
        {
            // Looked up by the lot without its letter, for example "12345" for the typed "B12345".
            var cartridge = this.CartridgeBarcodeCacheProvider.GetBarcode(this._lotNumber);

            if (cartridge != null)
            {
                CartridgeType = cartridge.Type;
                SerialNumber = "";
                // Each cached analyte fills its own group of properties. Other types are ignored,
                // and groups missing from the record keep their previous values.
                foreach (AnalyteInfo analyte in cartridge.Analytes)
                {
                    if (analyte.Type == AnalyteType.PpH)
                    {
                        LoadPHvalues(analyte);
                    }
                    else if (analyte.Type == AnalyteType.PpCO2)
                    {
                        LoadCO2Values(analyte);
                    }
                    else if (analyte.Type == AnalyteType.PpO2)
                    {
                        LoadO2Values(analyte);
                    }
                    else if (analyte.Type == AnalyteType.BufferFactor)
                    {
                        LoadBufferFactor(analyte);

                    }
                }
            }
            else
            {
                // With no cached record, the values CanAcceptInput requires are cleared, so accept
                // stays disabled until they are typed in. Other coefficients keep what they held.
                CartridgeType = string.Empty;

                O2Coefficient0 = null;
                O2Target       = null;

                PHCoefficient2 = null;
                PHCoefficient3 = null;
                PHTarget       = null;

                BufferFactor   = null;
                SerialNumber = "";
            }
        }

        private void LoadPHvalues(AnalyteInfo analyte)
        {
            // Targets come back multiplied by 100, matching the division in
            // ConvertDoubleToTargetString.
            this.PHCoefficient0 = ConvertCoefficientStringToDouble(analyte.Variable0);
            this.PHCoefficient1 = ConvertCoefficientStringToDouble(analyte.Variable1);
            this.PHCoefficient2 = ConvertCoefficientStringToDouble(analyte.Variable2);
            this.PHCoefficient3 = ConvertCoefficientStringToDouble(analyte.Variable3);
            this.PHTarget = ConvertTargetStringToInt(analyte.Target);
        }

        private void LoadCO2Values(AnalyteInfo analyte)
        {
            this.CO2Coefficient0 = ConvertCoefficientStringToDouble(analyte.Variable0);
            this.CO2Coefficient1 = ConvertCoefficientStringToDouble(analyte.Variable1);
            this.CO2Coefficient2 = ConvertCoefficientStringToDouble(analyte.Variable2);
            this.CO2Coefficient3 = ConvertCoefficientStringToDouble(analyte.Variable3);
            this.CO2Target = ConvertTargetStringToInt(analyte.Target);
        }

        private void LoadO2Values(AnalyteInfo analyte)
        {
            this.O2Coefficient0 = ConvertCoefficientStringToDouble(analyte.Variable0);
            // When the cache has no O2 coefficient 0, the per-type default from CartridgeService
            // is used, preferring the serial's letter and then the lot's. If both letters are
            // empty, it stays null and accept remains disabled.
            if (this.O2Coefficient0 == null)
            { 
                if (CartridgeType.Length != 0)
                    this.O2Coefficient0 = CartridgeService.DefaultKsvFromCartridgeType(CartridgeType);

                else if (CartridgeType2.Length != 0)
                    this.O2Coefficient0 = CartridgeService.DefaultKsvFromCartridgeType(CartridgeType2);
            }

            this.O2Coefficient1 = ConvertCoefficientStringToDouble(analyte.Variable1);
            this.O2Coefficient2 = ConvertCoefficientStringToDouble(analyte.Variable2);
            this.O2Coefficient3 = ConvertCoefficientStringToDouble(analyte.Variable3);
            this.O2Target = ConvertTargetStringToInt(analyte.Target);
        }

        private void LoadBufferFactor(AnalyteInfo analyte)
        {
            // Only Variable0 carries the buffer factor. The other fields of the record are not
            // read.
            BufferFactor = ConvertCoefficientStringToDouble(analyte.Variable0);           
        }

        private string ConvertDoubleToCoefficientString(double? coefficient)
        {
            // Null becomes "*", which ConvertCoefficientStringToDouble maps back to null.
            if (!coefficient.HasValue)
            {
                return "*";
            }

            // A negative value takes the second format section, whose literal minus replaces the
            // sign. For example, -0.3 gives "-300E-3" and then "-300-3".
            return ((double)coefficient.Value).ToString(CoefficientFormat).Replace("E", string.Empty);
        }

        private string ConvertDoubleToTargetString(double? target)
        {
            if (!target.HasValue)
            {
                return "%";
            }

            // Divides by 100 and truncates toward zero before padding to three digits. 7400 gives
            // "074", and 7450 also gives "074", so the last two digits are lost.
            double value = (double)target.Value / 100;
            return ((int)value).ToString("D3");
        }

        private double? ConvertCoefficientStringToDouble(string coefficient)
        {
            // Blank input or the "*" marker both mean no value.
            if (string.IsNullOrWhiteSpace(coefficient) || coefficient == "*")
            {
                return null;
            }

            // The first four characters hold the sign and the three-digit mantissa, and the next
            // two hold the signed exponent; Convert.ToInt32 accepts the leading sign. pHBMax
            // equals 10 and serves as the power base, so "+250+2" gives 250 × 10^2 = 25000 and
            // "-300-3" gives -0.3.
            int baseValue = Convert.ToInt32(coefficient.Substring(0, 4));
            int exponentValue = Convert.ToInt32(coefficient.Substring(4, 2));

            return (baseValue * Math.Pow(pHBMax, exponentValue));
        }

        private int? ConvertTargetStringToInt(string target)
        {
            // Blank input or the "%" marker both mean no target.
            if (string.IsNullOrWhiteSpace(target) || target == "%")
            {
                return null;
            }
            // Reverses the encoding's division: "074" gives 7400.
            return Convert.ToInt32(target) * 100;
        }

        #endregion

        private void UpdateCommands()
        {
            // Re-queries CanExecute for all four commands, including the base class's
            // CancelCommand, so each bound button reflects the latest values and tray state.
            this.AcceptInputCommand.OnCanExecuteChanged();
            this.OpenTrayCommand.OnCanExecuteChanged();
            this.CloseTrayCommand.OnCanExecuteChanged();
            this.CancelCommand.OnCanExecuteChanged();
        }
    }
}
