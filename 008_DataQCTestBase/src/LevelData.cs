using System;

namespace DataQCTestBase
{
    /// <summary>
    /// The analyte data structure
    /// </summary>
    public class LevelData
    {
        /// <summary>
        /// Gets or sets the tick number.
        /// </summary>
        public int Tick { get; set; }

        /// <summary>
        /// Gets or sets the analyte name.
        /// </summary>
        public string AnalyteName { get; set; }

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        public TimeSpan TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the calibrated wells count.
        /// </summary>
        public int CalibratedWellCount { get; set; }

        /// <summary>
        /// Gets or sets the well temperature.
        /// </summary>
        public double WellTemperature { get; set; }

        /// <summary>
        /// Gets or sets the environmental temperature.
        /// </summary>
        public double EnvironmentalTemperature { set; get; }

        /// <summary>
        /// Gets or sets the well.
        /// </summary>
        public int Well { get; set; }

        /// <summary>
        /// Gets or sets the well text.
        /// </summary>
        public string WellText { get; set; }

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is background.
        /// </summary>
        public bool IsBackground { get; set; }

        /// <summary>
        /// Gets or sets the O2.
        /// </summary>
        public double O2 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether O2 is valid.
        /// </summary>
        public bool O2IsValid { get; set; }

        /// <summary>
        /// Gets or sets the oxygen resonance frequency emit measured on.
        /// </summary>
        public int O2LedOnEmissionValue { get; set; }

        /// <summary>
        /// Gets or sets the oxygen resonance frequency emit measured off.
        /// </summary>
        public int O2LedOffEmissionValue { get; set; }

        /// <summary>
        /// Gets or sets the oxygen resonance frequency emit reference measured on.
        /// </summary>
        public int O2LedOnReferenceValue { get; set; }

        /// <summary>
        /// Gets or sets the oxygen resonance frequency emit reference measured off.
        /// </summary>
        public int O2LedOffReferenceValue { get; set; }

        /// <summary>
        /// Gets or sets the oxygen resonance frequency emit measured result.
        /// </summary>
        public double O2LedUseValue { get; set; }

        /// <summary>
        /// Gets or sets the oxygen fluorescence correction result.
        /// </summary>
        public double O2CorrectedEmissionValue { set; get; }

        /// <summary>
        /// Gets or sets the pH.
        /// </summary>
        public double Ph { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether pH is valid.
        /// </summary>
        public bool PhIsValid { get; set; }

        /// <summary>
        /// Gets or sets the pH resonance frequency emit measured on.
        /// </summary>
        public int PhLedOnEmissionValue { get; set; }

        /// <summary>
        /// Gets or sets the pH resonance frequency emit measured off.
        /// </summary>
        public int PhLedOffEmissionValue { get; set; }

        /// <summary>
        /// Gets or sets the pH resonance frequency emit reference measured on.
        /// </summary>
        public int PhLedOnReferenceValue { get; set; }

        /// <summary>
        /// Gets or sets the pH resonance frequency emit reference measured off.
        /// </summary>
        public int PhLedOffReferenceValue { get; set; }

        /// <summary>
        /// Gets or sets the pH resonance frequency emit measred result.
        /// </summary>
        public double PhLedUseValue { get; set; }

        /// <summary>
        /// Gets or sets the pH fluorescence correction result.
        /// </summary>
        public double PhCorrectedEmissionValue { set; get;}
    }
}
