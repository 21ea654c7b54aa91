/*
 * The settings for one calibration run, passed around as a single object. Every value is set by
 * the constructor, and each can still be changed afterwards.
 */
using System.Collections.Generic;

namespace XFE.Infrastructure.Events
{
    /// <summary>What a calibration run is to do: analytes, steps, cartridge handling, and where the results go.</summary>
    public class CalibrationInfo
    {
        public CalibrationInfo(IList<string> analytesToCalibrate, bool manualOffsetCalibration, bool manualLEDCalibration, bool doOffset, bool doLed,
            bool loadCartridge, bool readBarcode, bool addToCurrentAssay, bool throwError, bool useNewCalibration, bool doPreCalibration,
            int calibrationCommandIndex = -1, bool acceptSaturation = false)
        {
            // The analyte list is copied, so changing the caller's list later does not change this
            // run. A null list stays null and does not become an empty list.
            AnalytesToCalibrate = analytesToCalibrate == null ? null : new List<string>(analytesToCalibrate);
            ManualOffsetCalibration = manualOffsetCalibration;
            ManualLEDCalibration = manualLEDCalibration;
            DoOffset = doOffset;
            DoLed = doLed;
            LoadCartridge = loadCartridge;
            ReadBarcode = readBarcode;
            AddToCurrentAssay = addToCurrentAssay;
            ThrowError = throwError;
            UseNewCalibration = useNewCalibration;
            DoPreCalibration = doPreCalibration;
            // Callers that pass only the eleven required arguments get -1 here and false for
            // AcceptSaturation.
            CalibrationCommandIndex = calibrationCommandIndex;
            AcceptSaturation = acceptSaturation;
        }

        /// <summary>
        /// Because the list is settable it can be replaced after construction, and it is then the
        /// exact list the setter was given, not a copy.
        /// </summary>
        public List<string> AnalytesToCalibrate { get; set; }
        public bool ManualOffsetCalibration { get; set; }
        public bool ManualLEDCalibration { get; set; }
        public bool DoOffset { get; set; }
        public bool DoLed { get; set; }
        public bool LoadCartridge { get; set; }
        public bool ReadBarcode { get; set; }
        public bool AddToCurrentAssay { get; set; }
        public bool ThrowError { get; set; }
        public bool UseNewCalibration { get; set; }
        public bool DoPreCalibration { get; set; }
        public int CalibrationCommandIndex { get; set; }
        public bool AcceptSaturation { get; set; }
    }
}
