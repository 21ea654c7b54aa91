/*
 * Holds the settings for one calibration configuration: a name, an analyte count, descriptor
 * strings, LED target values, a dark target, autozero bounds and default, two validity
 * percentages, an LED maximum, a debug-file flag, two point counts and a method flag. One
 * constructor builds it from explicit values, with optional defaults for most of them. The other
 * copies any IXFECalibrationConfiguration into a new instance with fresh list objects. The name,
 * analyte count and descriptors are fixed after construction, while every other value stays
 * settable through its property.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using XFE.Infrastructure;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Helpers;

#endregion

namespace XFECore
{
    public class CXFECalibrationConfiguration : IXFECalibrationConfiguration
    {
        #region Fields

        private readonly string _CalibrationConfigurationName;
        private readonly IList<string> _Descriptors;
        private readonly int _NumberOfAnalytes;


        #endregion

        /// <summary>
        /// Optional parameters supply defaults for everything after Targets, so callers pass only
        /// what differs. Values go into fields and properties without range checks, and only the
        /// point count is adjusted.
        /// </summary>
        public CXFECalibrationConfiguration(string CalibrationConfigurationName, int NumberOfAnalytes,
                                            IList<string> Descriptors,
                                            IList<Int64> Targets,
                                            Int64 OffsetTarget = 1000,
                                            double Percentage = 2,
                                            int MaximumLED = 50000, 
                                            bool CreateDebugFile = false,
                                            double FinalPercentage = 10.0,
                                            int NumDataPoints = 10,
                                            int autozeroMin = 30000,
                                            int autozeroMax = 60000,
                                            int autozeroDefault = 45000,
                                            bool UseNewCalibrationMethod = true)

        {
            _CalibrationConfigurationName = CalibrationConfigurationName;
            _NumberOfAnalytes = NumberOfAnalytes;
            // Descriptors and Targets are kept as the same list objects the caller passed, so
            // later changes the caller makes to those lists show through this instance.
            _Descriptors = Descriptors;
            LEDTargets = Targets;
            DarkTarget = OffsetTarget;
            AutozeroMin = autozeroMin;
            AutozeroMax = autozeroMax;
            AutozeroDefault = autozeroDefault;
            
            ValidityPercentage = Percentage;
            FinalValidityPercentage = FinalPercentage;
            CalibrationNumPoints = NumDataPoints;
            this.MaximumLED = MaximumLED;
            this.CreateDebugFile = CreateDebugFile;
            // NumDataPoints feeds both point-count properties, but only NumCalibrationPoints is
            // substituted: passing 0 leaves CalibrationNumPoints at 0 and sets
            // NumCalibrationPoints to 10.
            NumCalibrationPoints = NumDataPoints;
            if (NumCalibrationPoints == 0)
                NumCalibrationPoints = 10;
            this.UseNewCalibrationMethod = UseNewCalibrationMethod;
        }


        /// <summary>
        /// Copy CTOR
        /// </summary>
        public CXFECalibrationConfiguration(IXFECalibrationConfiguration CalibrationConfiguration)
        {
            _CalibrationConfigurationName = CalibrationConfiguration.CalibrationConfigurationName;
            _NumberOfAnalytes = CalibrationConfiguration.NumberOfAnalytes;
            // Each source list is first wrapped in a new List, so the copy never shares the
            // source's list object; a null source list is handed to ListCloner as null instead.
            _Descriptors = ListCloner<string>.Clone(CalibrationConfiguration.Descriptors == null ? null : new List<string>(CalibrationConfiguration.Descriptors));
            LEDTargets = ListCloner<Int64>.Clone(CalibrationConfiguration.LEDTargets == null ? null : new List<Int64>(CalibrationConfiguration.LEDTargets));
            DarkTarget = CalibrationConfiguration.DarkTarget;
            ValidityPercentage = CalibrationConfiguration.ValidityPercentage;
            MaximumLED = CalibrationConfiguration.MaximumLED;
            CreateDebugFile = CalibrationConfiguration.CreateDebugFile;
            FinalValidityPercentage = CalibrationConfiguration.FinalValidityPercentage;
            // Both point counts are read from the source's NumCalibrationPoints, so a source
            // reporting 0 yields CalibrationNumPoints 0 and NumCalibrationPoints 10, as in the
            // other constructor.
            CalibrationNumPoints = CalibrationConfiguration.NumCalibrationPoints;
            AutozeroMin = CalibrationConfiguration.AutozeroMin;
            AutozeroMax = CalibrationConfiguration.AutozeroMax;
            AutozeroDefault = CalibrationConfiguration.AutozeroDefault;
            NumCalibrationPoints = CalibrationConfiguration.NumCalibrationPoints;
            if (NumCalibrationPoints == 0)
                NumCalibrationPoints = 10;
            UseNewCalibrationMethod = CalibrationConfiguration.UseNewCalibrationMethod;
        }

        #region Public Interface

        public string CalibrationConfigurationName
        {
            get { return _CalibrationConfigurationName; }
        }

        public int NumberOfAnalytes
        {
            get { return _NumberOfAnalytes; }
        }

        public IList<string> Descriptors
        {
            get { return _Descriptors; }
        }

        public IList<Int64> LEDTargets { get; set; }

        public Int64 DarkTarget { get; set; }

        public Int64 AutozeroMin { get; set; }

        public Int64 AutozeroMax { get; set; }

        public Int64 AutozeroDefault { get; set; }

        public double ValidityPercentage { get; set; }

        public int MaximumLED { get; set; }

        public bool CreateDebugFile { get; set; }

        public double FinalValidityPercentage { get; set; }

        public int CalibrationNumPoints { get; set; }

        public int NumCalibrationPoints { get; set; }

        public bool UseNewCalibrationMethod { get; set; }

        #endregion
    }
}
