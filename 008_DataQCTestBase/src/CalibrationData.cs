namespace DataQCTestBase
{
    /// <summary>
    /// Represents the calibration data.
    /// </summary>
    public class CalibrationData
    {
        /// <summary>
        /// Gets or sets the well.
        /// </summary>
        internal string Well { get; set; }

        /// <summary>
        /// Gets or sets the oxygen calibration status.
        /// </summary>
        internal string O2Status { get; set; }

        /// <summary>
        /// Gets or sets the oxygen led value.
        /// </summary>
        internal int O2LedValue { get; set; }

        /// <summary>
        /// Gets or sets the oxygen calibration emission value.
        /// </summary>
        internal int O2CalibrationEmissionValue { get; set; }

        /// <summary>
        /// Gets or sets the oxygen initial reference delta value.
        /// </summary>
        internal int O2InitialReferenceDeltaValue { get; set; }

        /// <summary>
        /// Gets or sets the pH calibration status.
        /// </summary>
        internal string PhStatus { get; set; }

        /// <summary>
        /// Gets or sets the pH led value.
        /// </summary>
        internal int PhLedValue { get; set; }

        /// <summary>
        /// Gets or sets the pH calibration emission value.
        /// </summary>
        internal int PhCalibrationEmissionValue { get; set; }

        /// <summary>
        /// Gets or sets the pH initial reference delta value.
        /// </summary>
        internal int PhInitialReferenceDeltaValue { get; set; }
    }
}
