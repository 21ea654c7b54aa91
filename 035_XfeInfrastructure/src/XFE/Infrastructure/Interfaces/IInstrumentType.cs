using System;
using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>
    /// An instrument model (MEF part in the Instruments folder): its name, device and wells, run limits, motor positions,
    /// currents, agitator and injection settings, and calibration defaults.
    /// </summary>
    public interface IInstrumentType
    {
        string Name { get; }

        /// <summary>The instrument type's id, which assays and templates name it by.</summary>
        Guid InstrumentId { get; }

        /// <summary>The blank template of the instrument type (no file: a new assay comes from CreateAssay).</summary>
        IXfeAssayFileInfo GetTemplate();

        InstrumentTypeID Device { get; }

        int NumberOfWells { get; }

        int NumEOBoards { get; }

        /// <summary>A new assay laid out for this instrument's plate.</summary>
        IXfeAssay CreateAssay();

        TimeSpan MinMixTime { get; }

        TimeSpan MinMeasureTime { get; }

        int XHome { get; }
        int XLoad { get; }
        int XCalibrate { get; }
        int XMeasure { get; }
        int XBarcode { get; }

        int ZHome { get; }
        int ZLoad { get; }
        int ZCalibrate { get; }
        int ZMeasure { get; }
        int ZBarcode { get; }
        int ZBottomMix { get; }
        int ZTopMix { get; }
        int ZCalibrate2 { get; }
        int ZWait { get; }
        int ZStrip { get; }
        int ZInject { get; }

        int XHomeOffset { get; }
        int XLoadOffset { get; }
        int XCalibrateOffset { get; }
        int XMeasureOffset { get; }
        int XBarcodeOffset { get; }

        int ZHomeOffset { get; }
        int ZLoadOffset { get; }
        int ZCalibrateOffset { get; }
        int ZMeasureOffset { get; }
        int ZBarcodeOffset { get; }
        int ZBottomMixOffset { get; }
        int ZTopMixOffset { get; }
        int ZCalibrate2Offset { get; }
        int ZWaitOffset { get; }
        int ZStripOffset { get; }
        int ZInjectOffset { get; }

        int XStallCurrent { get; }
        int ZStallCurrent { get; }
        int ZNewStallCurrent { get; }
        int XOperationCurrent { get; }
        int ZOperationCurrent { get; }
        int ZNewOperationCurrent { get; }

        int AgitatorDWell { get; }
        int AgitatorSpeed { get; }
        int AgitatorStrokeLength { get; }

        double InjectionTargetPressure { get; }
        int InjectionOpenTimeInSeconds { get; }
        int InjectionTimeoutInSeconds { get; }

        IXFECalibrationConfiguration CalibrationConfiguration { get; }

        IXFECalibrationPreSteps PreCalibrationSteps { get; }

        void SaveCalibrationSettings();
    }
}
