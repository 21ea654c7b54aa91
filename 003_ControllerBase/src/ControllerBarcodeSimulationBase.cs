using Microsoft.Practices.Prism.Events;
using System;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace ControllerBase
{
    /// <summary>
    /// Simulation mode barcodes are simply served back after being constructed.
    /// </summary>
    public abstract class ControllerBarcodeSimulationBase : IControllerBarcode, IDisposable
    {
        #region Private Fields

        private bool _connected;
        private string _lastCartridgeBarcode;
        private string _lastPlateBarcode;
        private bool _UseTraceHelper;
        private string _simulationCartridgeBarcode;
        private string _simulationPlateBarcode;
        private double _captureTime;
        private bool _captureTimeout;
        private IEventAggregator EventAggregator;
        private bool _simulationMode;
        private bool m_AIMStatus;
        private readonly IConfigurationService _configurationService;

        /// <summary>
        /// Gets the instrument configuration data.
        /// </summary>
        /// <value>
        /// The instrument configuration data.
        /// </value>
        private XfeConfigurationData InstrumentConfigurationData =>
            _configurationService.InstrumentConfigurationData as XfeConfigurationData;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerBarcodeSimulationBase"/> class.
        /// </summary>
        /// <param name="SimulationPlate">The simulation plate.</param>
        /// <param name="SimulationCartridge">The simulation cartridge.</param>
        /// <param name="configurationService">The configuration service.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public ControllerBarcodeSimulationBase(string SimulationPlate, string SimulationCartridge,
            IConfigurationService configurationService, IEventAggregator eventAggregator)
        {
            // The preset codes are kept as given; only assignments through the Current*Barcode
            // setters are upper-cased.
            _simulationCartridgeBarcode = SimulationCartridge;
            _simulationPlateBarcode = SimulationPlate;
            _UseTraceHelper = true;
            _connected = false;
            _lastCartridgeBarcode = "";
            _lastPlateBarcode = "";
            // Capture time stays at 1.0 and no timeout is ever reported, because no scan takes
            // place.
            _captureTime = 1.0;
            _captureTimeout = false;
            _simulationMode = true;
            _configurationService = configurationService;
            EventAggregator = eventAggregator;
        }

        #endregion Public Constructors

        #region IDisposable Support

        /// <summary>
        /// Releases resources held by this instance.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion IDisposable Support

        #region IControllerBarcode

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Init()
        {
            // Connected is only ever set to true, so CheckConnection returns false just until Init
            // has run.
            _connected = true;

            TraceHelper.WriteInfo("ControllerBarcodeSimulationBase.Init; Initialization Done. Connected = {0}", _connected.ToString());
        }

        /// <summary>
        /// Resets the connection.
        /// </summary>
        public void ResetConnection()
        {
        }

        /// <summary>
        /// Gets the current image.
        /// </summary>
        /// <value>
        /// The current image.
        /// </value>
        public object CurrentImage
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the cartridge barcode.
        /// </summary>
        /// <value>
        /// The cartridge barcode.
        /// </value>
        public string CurrentCartridgeBarcode
        {
            get { return _lastCartridgeBarcode; }
            // ToUpper throws on null, so callers must pass an empty string to clear the code, as
            // ResetBarcodes does.
            set { _lastCartridgeBarcode = value.ToUpper(); }
        }

        /// <summary>
        /// Gets or sets the plate barcode.
        /// </summary>
        /// <value>
        /// The plate barcode.
        /// </value>
        public string CurrentPlateBarcode
        {
            get { return _lastPlateBarcode; }
            set { _lastPlateBarcode = value.ToUpper(); }
        }

        /// <summary>
        /// Gets if controller is connected
        /// </summary>
        /// <value>
        /// <c>true</c> if connected; otherwise, <c>false</c>.
        /// </value>
        public bool Connected
        {
            get { return _connected; }
        }

        /// <summary>
        /// Gets if scan timed out
        /// </summary>
        /// <value>
        /// <c>true</c> if [capture timeout]; otherwise, <c>false</c>.
        /// </value>
        public bool CaptureTimeout
        {
            get { return _captureTimeout; }
        }

        /// <summary>
        /// Gets the capture time.
        /// </summary>
        /// <value>
        /// The capture time.
        /// </value>
        public double CaptureTime
        {
            get { return _captureTime; }
        }

        /// <summary>
        /// Sets the controller monitoring.
        /// </summary>
        /// <value>
        /// The controller monitoring.
        /// </value>
        public IControllerMonitoring ControllerMonitoring
        {
            set { }
        }

        /// <summary>
        /// Gets a value indicating whether [simulation mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [simulation mode]; otherwise, <c>false</c>.
        /// </value>
        public bool SimulationMode
        {
            get { return _simulationMode; }
        }

        /// <summary>
        /// Gets or sets the aim status.
        /// </summary>
        /// <value>
        /// The aim status.
        /// </value>
        public bool AIMStatus
        {
            get { return m_AIMStatus; }
            set { m_AIMStatus = value; }
        }

        /// <summary>
        /// Gets or sets the image resolution.
        /// </summary>
        /// <value>
        /// The image resolution.
        /// </value>
        public int BarcodeImageResolution
        {
            get { return InstrumentConfigurationData.BarcodeSettings.imageResolution; }
            set
            {
                // Saving is skipped when the value is unchanged, so repeated assignments do not
                // rewrite the configuration.
                if (value == InstrumentConfigurationData.BarcodeSettings.imageResolution)
                    return;
                InstrumentConfigurationData.BarcodeSettings.imageResolution = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }

        /// <summary>
        /// Gets or sets the image enhancement.
        /// </summary>
        /// <value>
        /// The image enhancement.
        /// </value>
        public int BarcodeImageEnhancement
        {
            get { return InstrumentConfigurationData.BarcodeSettings.imageEnhancement; }
            set
            {
                if (value == InstrumentConfigurationData.BarcodeSettings.imageEnhancement)
                    return;
                InstrumentConfigurationData.BarcodeSettings.imageEnhancement = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public int BarcodeTimeout
        {
            get
            {
                return InstrumentConfigurationData.BarcodeSettings.barcodeTimeout;
            }
            set
            {
                InstrumentConfigurationData.BarcodeSettings.barcodeTimeout = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }
        /// <summary>
        /// Gets or sets the retry timeout.
        /// </summary>
        /// <value>
        /// The retry timeout.
        /// </value>
        public int BarcodeRetryTimeout
        {
            get
            {
                return InstrumentConfigurationData.BarcodeSettings.barcodeRetryTimeout;
            }
            set
            {
                InstrumentConfigurationData.BarcodeSettings.barcodeRetryTimeout = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }
        /// <summary>
        /// Saves the current image.
        /// </summary>
        /// <param name="FileName">The filename.</param>
        public void SaveCurrentImage(string FileName)
        {
        }

        /// <summary>
        /// Checks the connection.
        /// </summary>
        /// <returns></returns>
        public bool CheckConnection()
        {
            if (_connected)
                return true;
            return false;
        }

        /// <summary>
        /// Resets the barcodes.
        /// </summary>
        public void ResetBarcodes()
        {
            _lastCartridgeBarcode = "";
            _lastPlateBarcode = "";
        }

        /// <summary>
        /// KSVs the from sensor information.
        /// </summary>
        /// <returns></returns>
        public double KSVFromSensorInfo()
        {
            // With no cartridge code read yet, zero is returned without parsing anything.
            if (_lastCartridgeBarcode.Length <= 0)
            {
                return 0.0;
            }
            // The value comes from the position-2 sensor group, which CurrentSensorInfo stores in
            // SensorOther rather than SensorVariable0.
            var temp = GetO2SensorInfo();
            if (temp.SensorOther != 0.0)
            {
                return temp.SensorOther;
            }
            return 0.0;
        }

        /// <summary>
        /// Snaps the barcode image.
        /// </summary>
        /// <param name="FileName">The filename.</param>
        public void SnapBarcodeImage(string FileName)
        {
        }

        #endregion IControllerBarcode

        #region Cartridge Barcode

        /// <summary>
        /// Reads the cartridge barcode.
        /// </summary>
        /// <param name="KeepPreviousBarcode">if set to <c>true</c> [keep previous barcode].</param>
        /// <param name="justChecking">if set to <c>true</c> [just checking].</param>
        /// <returns></returns>
        public string ReadCartridgeBarcode(bool KeepPreviousBarcode = false, bool justChecking = false)
        {
            string codeReturned;
            // The previous code is saved first so that a read with KeepPreviousBarcode can still
            // notify listeners and return the new code while leaving the stored one unchanged.
            string previous = _lastCartridgeBarcode;

            _lastCartridgeBarcode = _simulationCartridgeBarcode;
            // Listeners are notified before the previous code is restored, so they always see the
            // preset code.
            doBarcode(BarcodeType.cartridge, _lastCartridgeBarcode);
            codeReturned = _lastCartridgeBarcode;
            if (KeepPreviousBarcode)
                _lastCartridgeBarcode = previous;
            // The trace writes the stored code, which is the previous code when
            // KeepPreviousBarcode is true, not the one returned.
            if (_UseTraceHelper)
                TraceHelper.WriteInfo("ControllerBarcodeSimulationBase.ReadCartridgeBarcode; Decoded string: {0}", _lastCartridgeBarcode);

            return codeReturned;
        }

        /// <summary>
        /// Gets the type of the cartridge.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public string GetCartridgeType
            (string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null) CartridgeBarcode = _lastCartridgeBarcode;

            if (CartridgeBarcode == "")
            {
                return "";
            }
            // A non-empty code is taken to hold at least 11 characters: type at index 0, serial at
            // 1 to 5 and lot at 6 to 10. Shorter codes make Substring throw.
            return CartridgeBarcode.Substring(0, 1);
        }

        /// <summary>
        /// Gets the cartridge serial.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public string GetCartridgeSerial
            (string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null) CartridgeBarcode = _lastCartridgeBarcode;

            if (CartridgeBarcode == "")
            {
                return "";
            }
            return CartridgeBarcode.Substring(1, 5);
        }

        /// <summary>
        /// Gets the cartridge lot.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public string GetCartridgeLot
            (string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null) CartridgeBarcode = _lastCartridgeBarcode;

            if (CartridgeBarcode == "")
            {
                return "";
            }
            return CartridgeBarcode.Substring(6, 5);
        }

        /// <summary>
        /// Gets the expiration date.
        /// </summary>
        /// <param name="Barcode">The barcode.</param>
        /// <param name="IsCartridge">if set to <c>true</c> [is cartridge].</param>
        /// <returns></returns>
        public DateTime GetExpirationDate
        (string Barcode = null, bool IsCartridge = true)
        {
            if (Barcode == null)
            {
                if (IsCartridge)
                {
                    Barcode = _lastCartridgeBarcode;
                }
                else
                {
                    Barcode = _lastPlateBarcode;
                }
            }
            // The decoder gets the cartridge flag so that it reads the layout that matches the
            // barcode kind.
            return BarcodeDecoder.GetExpirationDate(Barcode, IsCartridge);
        }

        /// <summary>
        /// Determines whether [is cartridge expired] [the specified cartridge barcode].
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public bool IsCartridgeExpired
                (string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null) CartridgeBarcode = _lastCartridgeBarcode;
            return BarcodeDecoder.IsExpired(CartridgeBarcode, true);
        }

        /// <summary>
        /// Determines whether [is plate expired] [the specified plate barcode].
        /// </summary>
        /// <param name="PlateBarcode">The plate barcode.</param>
        /// <returns></returns>
        public bool IsPlateExpired
        (string PlateBarcode = null)
        {
            if (PlateBarcode == null) PlateBarcode = _lastPlateBarcode;
            return BarcodeDecoder.IsExpired(PlateBarcode, false);
        }

        /// <summary>
        /// Gets the o2 sensor information.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public BarcodeSensorInfo GetO2SensorInfo(string CartridgeBarcode = null)
        {
            return CurrentSensorInfo(CartridgeBarcode, 2);
        }

        /// <summary>
        /// Gets the ph sensor information.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public BarcodeSensorInfo GetPHSensorInfo(string CartridgeBarcode = null)
        {
            return CurrentSensorInfo(CartridgeBarcode, 0);
        }

        /// <summary>
        /// Gets the co2 sensor information.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public BarcodeSensorInfo GetCO2SensorInfo(string CartridgeBarcode = null)
        {
            return CurrentSensorInfo(CartridgeBarcode, 1);
        }

        /// <summary>
        /// Gets the extra sensor information.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <returns></returns>
        public BarcodeSensorInfo GetExtraSensorInfo(string CartridgeBarcode = null)
        {
            return CurrentSensorInfo(CartridgeBarcode, 3);
        }

        #endregion Cartridge Barcode

        #region Plate Barcode

        /// <summary>
        /// Reads the plate barcode.
        /// </summary>
        /// <param name="KeepPreviousBarcode">if set to <c>true</c> [keep previous barcode].</param>
        /// <returns></returns>
        public string ReadPlateBarcode(bool KeepPreviousBarcode = false)
        {
            string codeReturned;
            string previous = _lastPlateBarcode;

            _lastPlateBarcode = _simulationPlateBarcode;
            // Plate reads raise the event with BarcodeType.plate, and listeners tell
            // plate codes from cartridge codes by this type.
            doBarcode(BarcodeType.plate, _lastPlateBarcode);
            codeReturned = _lastPlateBarcode;
            if (KeepPreviousBarcode)
                _lastPlateBarcode = previous;
            if (_UseTraceHelper)
                TraceHelper.WriteInfo("ControllerBarcodeSimulationBase.ReadPlateBarcode; Decoded string: {0}", _lastPlateBarcode);

            return codeReturned;
        }

        /// <summary>
        /// Gets the type of the plate.
        /// </summary>
        /// <param name="PlateBarcode">The plate barcode.</param>
        /// <returns></returns>
        public string GetPlateType
            (string PlateBarcode = null)
        {
            if (PlateBarcode == null) PlateBarcode = _lastPlateBarcode;

            if (PlateBarcode == "")
            {
                return "";
            }
            return PlateBarcode.Substring(0, 1);
        }

        /// <summary>
        /// Gets the plate serial.
        /// </summary>
        /// <param name="PlateBarcode">The plate barcode.</param>
        /// <returns></returns>
        public string GetPlateSerial
                    (string PlateBarcode = null)
        {
            if (PlateBarcode == null) PlateBarcode = _lastPlateBarcode;

            if (PlateBarcode == "")
            {
                return "";
            }
            return PlateBarcode.Substring(1, 5);
        }

        /// <summary>
        /// Gets the plate lot.
        /// </summary>
        /// <param name="PlateBarcode">The plate barcode.</param>
        /// <returns></returns>
        public string GetPlateLot
                    (string PlateBarcode = null)
        {
            if (PlateBarcode == null) PlateBarcode = _lastPlateBarcode;

            if (PlateBarcode == "")
            {
                return "";
            }
            return PlateBarcode.Substring(6, 5);
        }

        /// <summary>
        /// Gets the plate orientation.
        /// </summary>
        /// <param name="PlateBarcode">The plate barcode.</param>
        /// <returns></returns>
        public string GetPlateOrientation
                    (string PlateBarcode = null)
        {
            if (PlateBarcode == null) PlateBarcode = _lastPlateBarcode;

            if (PlateBarcode == "")
            {
                return "";
            }
            // Orientation is the last character of the code, so it does not depend on the code's
            // length.
            return PlateBarcode.Substring(PlateBarcode.Length - 1, 1);
        }

        /// <summary>
        /// Gets the current orientation.
        /// </summary>
        /// <param name="PlateBarcode">The plate barcode.</param>
        /// <returns></returns>
        public PlateOrientation GetCurrentOrientation
                    (string PlateBarcode = null)
        {
            if (PlateBarcode == null)
                PlateBarcode = _lastPlateBarcode;
            if (PlateBarcode == "")
            {
                // An empty code counts as vertical, while any last character other than V counts
                // as horizontal.
                return PlateOrientation.vert;
            }

            string cVal = PlateBarcode.Substring(PlateBarcode.Length - 1, 1);
            switch (cVal)
            {
                case "V":
                    return PlateOrientation.vert;

                case "K":
                    return PlateOrientation.horz;

                default:
                    return PlateOrientation.horz;
            }
        }

        #endregion Plate Barcode

        #region Utility Methods

        /// <summary>
        /// Currents the sensor information.
        /// </summary>
        /// <param name="CartridgeBarcode">The cartridge barcode.</param>
        /// <param name="Position">The position.</param>
        /// <returns></returns>
        private BarcodeSensorInfo CurrentSensorInfo(string CartridgeBarcode, int Position)
        {
            // Sensor groups start at index 11, straight after the lot. Each group is either a
            // single '&' when absent, or a type character followed by four value slots and a
            // target. Groups before Position are skipped but still consumed so that the index
            // stays in step.
            BarcodeSensorInfo result = new BarcodeSensorInfo();
            if (CartridgeBarcode == null)
                // We need to get the current cartridge barcode...
                CartridgeBarcode = _lastCartridgeBarcode;
            result.SensorType = "";
            result.SensorVariable0 = 0.0;
            result.SensorVariable1 = 0.0;
            // An out-of-range position returns before SensorOther is reset, leaving it at the
            // BarcodeSensorInfo default.
            if (Position < 0 || Position > 3)
                return result;
            result.SensorOther = 0.0;
            if (CartridgeBarcode == "")
                return result;
            // parsing...
            int iPos = 11;
            string cCode = CartridgeBarcode;
            double[] cVal = new double[4];
            for (int i = 0; i <= Position; i++)
            {
                // Running past the end of a short code throws IndexOutOfRangeException, which is
                // not caught here.
                if (cCode[iPos] == '&')
                {
                    iPos++;
                    continue;
                }
                if (i == Position)
                    result.SensorType = cCode.Substring(iPos, 1);
                iPos++;
                for (int j = 0; j < 4; j++)
                {
                    // A '*' marks an empty value slot of one character, and that slot's value
                    // stays 0.
                    if (cCode[iPos] == '*')
                    {
                        iPos++;
                        continue;
                    }
                    if (i == Position)
                    {
                        // A value is four digits of mantissa then a two-character signed power of
                        // ten. For example "1234-2" gives 12.34 and "012302" gives 1230.
                        string cTemp = cCode.Substring(iPos, 6);
                        try
                        {
                            int v = Convert.ToInt32(cTemp.Substring(0, 4));
                            int n = Convert.ToInt32(cTemp.Substring(4, 2)); // -2 for 4 wide, 0 for ph

                            double val = 1.0;
                            for (int k = 0; k < Math.Abs(n); k++)
                            {
                                val = val * 10.0;
                            }
                            // An exponent of 0 leaves the mantissa as it is (the pH values).
                            if (n >= 0)
                            {
                                // multiply
                                cVal[j] = v * val;
                            }
                            else if (n < 0)
                            {
                                // divide
                                cVal[j] = v / val;
                            }
                        }
                        catch (Exception)
                        {
                            // A value that cannot be parsed becomes 0, and parsing still moves on
                            // by six characters.
                            cVal[j] = 0.0;
                        }
                    }
                    iPos = iPos + 6;
                }

                // A '%' means there is no target, and SensorTarget keeps its default.
                if (cCode[iPos] == '%')
                {
                    iPos++;
                }
                else
                {
                    if (i == Position)
                    {
                        string cTemp = cCode.Substring(iPos, 3);
                        try
                        {
                            int p = Convert.ToInt32(cTemp);
                            // The three-digit target is scaled by 100, so "045" gives 4500.
                            result.SensorTarget = p * 100.0;
                        }
                        catch
                        {
                            // can't convert? Must not be a Alpha2
                        }
                    }
                    iPos = iPos + 3;
                }
                if (i != Position) continue;
                result.SensorVariable1 = cVal[1];
                result.SensorVariable2 = cVal[2];
                result.SensorVariable3 = cVal[3];
                // Only the O2 group at position 2 puts its first value in SensorOther, which
                // KSVFromSensorInfo reads.
                if (Position == 2)
                {
                    result.SensorOther = cVal[0];
                }
                else
                {
                    result.SensorVariable0 = cVal[0];
                }
            }
            return result;
        }

        #endregion Utility Methods

        #region Barcodes

        /// <summary>
        /// Occurs when [barcode read event].
        /// </summary>
        public event BarcodeReadEventHandler BarcodeReadEvent;

        /// <summary>
        /// Delegate declaration.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="BarcodeReadEventArgs"/> instance containing the event data.</param>
        public delegate void BarcodeReadEventHandler(object sender, BarcodeReadEventArgs args);

        /// <summary>
        /// Decode value extracted from barcode and notify client
        /// </summary>
        /// <param name="Type">Type of code scanned</param>
        /// <param name="String">Decoded value</param>
        public void doBarcode(BarcodeType Type, string String)
        {
            // The event is raised only when it has subscribers, and it is raised on the caller's
            // thread.
            if (BarcodeReadEvent != null)
            {
                var Args = new BarcodeReadEventArgs(Type, String);
                BarcodeReadEvent(this, Args);
            }
        }

        #endregion Barcodes

        #region Special handling

        /// <summary>
        /// Gets the special property.
        /// </summary>
        /// <param name="PropertyName">Name of the property.</param>
        /// <param name="Index">The index.</param>
        /// <returns></returns>
        public virtual object GetSpecialProperty(string PropertyName, int Index = 0)
        {
            // This returns a boxed int 0 for every name; derived classes override it for real
            // properties.
            return 0;
        }

        /// <summary>
        /// Sets the special property.
        /// </summary>
        /// <param name="PropertyName">Name of the property.</param>
        /// <param name="Value">The value.</param>
        public virtual void SetSpecialProperty(string PropertyName, object Value)
        {
        }

        #endregion Special handling
    }
}
