using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>A calculation ran but its data is not all usable (a well without calibration, a missing analyte).</summary>
    public class CalculationWarningException : Exception
    {
        public CalculationWarningException(string message)
            : base(message)
        {
        }
    }
}
