/*
 * Holds one cartridge calibration record: cartridge and instrument details plus a list of
 * per-analyte calibration entries keyed by AnalyteName. The descriptor constructor seeds one fresh
 * entry per descriptor, and Reset rebuilds that same set from the stored descriptors. Callers
 * replace entries with SetCalibrationData and query them with GetCalibrationData, DataExist and
 * GetCalibrationDone, each of which finds the first entry whose name matches. ResetFlags clears
 * done flags and per-slot results on the existing entries without discarding them.
 */
using System;
using System.Collections.Generic;


namespace XFECore
{
    public class CXFECalibration : IXFE_Calibration
    {
        #region Private members
        private List<CXFECalibrationData> _CalibrationData = null;
        private System.DateTime _CalibrationDate;
        private string _CartridgeBarcode;
        private string _CartridgeType;
        private string _CartridgeSerial;
        private string _CartridgeLot;
        private string _InstrumentSerial;
        private double  _Temperature;
        private List<string> _Descriptors;
        private int _NumWells;
        private int _NumChannelsPerAnalyte;
        #endregion

        public CXFECalibration()
        { }

        public CXFECalibration(List<string> Descriptors, int NumWells, int NumChannelsPerAnalyte)
        {
            // The list reference is stored, not copied, so a later Reset rebuilds from whatever
            // that list holds at that moment.
            _Descriptors = Descriptors;
            _NumWells = NumWells;
            _NumChannelsPerAnalyte = NumChannelsPerAnalyte;
            
            _CalibrationData = new List<CXFECalibrationData>();

            // Descriptors are taken as they come; a repeated name yields two entries, and the name
            // lookups below only reach the first of them.
            foreach (string analyte in _Descriptors )
            {
                CXFECalibrationData data = new CXFECalibrationData(analyte, _NumWells, _NumChannelsPerAnalyte, 0, 0);
                _CalibrationData.Add(data);
            }
        }

        public void Reset()
        {
            // Only the barcode and the entries are reset; the date, temperature and the other
            // cartridge and instrument fields keep their values.
            _CartridgeBarcode = "";
            _CalibrationData.Clear();

            foreach (string analyte in _Descriptors)
            {
                CXFECalibrationData data = new CXFECalibrationData(analyte, _NumWells, _NumChannelsPerAnalyte, 0, 0);
                _CalibrationData.Add(data);
            }
        }

        /// <summary>
        /// Boards is matched against each entry's AnalyteName, and null selects every entry.
        /// Quality is only read inside the LED branch, so Quality true with LED false changes
        /// nothing. Example: entries A and B, Boards = [A], AutoZero true, LED false: only A gets
        /// DarkCalibrationDone and each ValidOffsetCalibrations slot set to false, and B is
        /// untouched.
        /// </summary>
        public void ResetFlags(IList<string> Boards = null, bool AutoZero = true, bool LED = true, bool Quality = false)
        {
            foreach (CXFECalibrationData data in _CalibrationData)
            {
                bool reset = false;

                if (Boards == null)
                {
                    reset = true;
                }
                else if (Boards.Contains(data.AnalyteName))
                {
                    reset = true;
                }

                if (reset)
                {
                    if (AutoZero)
                    {
                        data.DarkCalibrationDone = false;

                        int maxoffsetcalibrations = data.ValidOffsetCalibrations.Count;

                        for (int i = 0; i < maxoffsetcalibrations; i++)
                        {
                            data.ValidOffsetCalibrations[i] = false;
                        }
                    }

                    if (LED)
                    {
                        data.LEDCalibrationDone = false ;

                        int maxledcalibrations = data.LEDCalibrationQuality.Count;

                        // LEDCalibrationDone is cleared either way, but the per-slot quality
                        // results go back to NotExecuted only when Quality is requested.
                        if (Quality)
                        {
                            for (int i = 0; i < maxledcalibrations; i++)
                            {
                                data.LEDCalibrationQuality[i] = XFE.Client.Domain.CalibrationQuality.NotExecuted;
                            }
                        }
                    }
                }
            }
        }
        #region public members
        public System.DateTime CalibrationDate
        {
            get { return _CalibrationDate; }
            // The date is pushed down to every entry present now; entries added later through
            // SetCalibrationData keep their own date.
            set
            {
                _CalibrationDate = value;
                foreach (CXFECalibrationData child in _CalibrationData)
                {
                    child.CalibrationDate = _CalibrationDate;
                }
            }
        }
        public double Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; }
        }

        public string CartridgeBarcode
        {
            get { return _CartridgeBarcode; }
            set { _CartridgeBarcode = value; }
        }

        public string CartridgeType
        {
            get { return _CartridgeType; }
            set { _CartridgeType = value; }
        }

        public string CartridgeSerial
        {
            get { return _CartridgeSerial; }
            set { _CartridgeSerial = value; }
        }

        public string CartridgeLot
        {
            get { return _CartridgeLot; }
            set { _CartridgeLot = value; }
        }

        public string InstrumentSerial
        {
            get { return _InstrumentSerial; }
            set { _InstrumentSerial = value; }
        }
        public void SetCalibrationData(CXFECalibrationData CalibrationData)
        {
            // Replacement is remove-then-append, so the updated entry moves to the end of the
            // list; with no match the entry is simply appended.
            int index = _CalibrationData.FindIndex(delegate(CXFECalibrationData Calibration) { return Calibration.AnalyteName == CalibrationData.AnalyteName; });
            if (index >= 0)
            {
                _CalibrationData.RemoveAt(index);
            }
            _CalibrationData.Add(CalibrationData);
        }

        public IXFECalibrationData GetCalibrationData(string AnalyteName)
        {
            int index = _CalibrationData.FindIndex(delegate(CXFECalibrationData Calibration) { return Calibration.AnalyteName == AnalyteName; });
            if (index >= 0)
            {
                return _CalibrationData[index];
            }
            // A missing analyte raises an exception here, so callers that may ask for an unknown
            // name should check DataExist first.
            throw new DataDoesNotExistException(null);
        }

        public bool DataExist(string AnalyteName)
        {
            int index = _CalibrationData.FindIndex(delegate(CXFECalibrationData Calibration) { return Calibration.AnalyteName == AnalyteName; });
            if (index >= 0)
            {
                return true ;
            }
            return false ;
        }

        public bool GetCalibrationDone(string AnalyteName)
        {
            int index = _CalibrationData.FindIndex(delegate(CXFECalibrationData Calibration) { return Calibration.AnalyteName == AnalyteName; });
            // An unknown analyte reads as not done rather than throwing; true needs both the LED
            // and the dark calibration to be done.
            if (index >= 0 && _CalibrationData[index].LEDCalibrationDone && _CalibrationData[index].DarkCalibrationDone)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
