
namespace DataQCTestBase
{
    /// <summary>
    /// Represents sample well data, corresponding to a row in sheet 'Eco Data'.
    /// </summary>
    public class WellData
    {
        /// <summary>
        /// Gets or sets the well key.
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// Gets or sets the well unique identifier.
        /// </summary>
        public int WellIndex { get; set; }

        /// <summary>
        /// Gets or sets the well text.
        /// </summary>
        public string WellText { get; set; }

        /// <summary>
        /// Gets or sets the measurement period.
        /// </summary>
        public int MeasurementPeriod { get; set; }

        /// <summary>
        /// Gets or sets the group name. It stays null until assigned, so code comparing it with
        /// exported rows has to handle a missing value.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets the sample well X.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Gets or sets the OCR result of the well.
        /// </summary>
        public double OCR { get; set; }

        /// <summary>
        /// Gets or sets the ECAR result of the well.
        /// </summary>
        public double ECAR { get; set; }

        /// <summary>
        /// Gets or sets the PER result of the well.
        /// </summary>
        public double Per { get; set; }

        /// <summary>
        /// Gets or sets the oxygen error.
        /// </summary>
        public double O2Error { get; set; }

        /// <summary>
        /// Gets or sets the ph error.
        /// </summary>
        public double PhError { get; set; }

        /// <summary>
        /// Gets or sets the PPR error.
        /// </summary>
        public double PprError { get; set; }

        /// <summary>
        /// Gets or sets the PER error.
        /// </summary>
        public double PerError { get; set; }
    }
}
