using System;

namespace XFECore
{
    /// <summary>
    /// Thrown when the data asked for (an analyte's calibration, a tick's analyte) is not held.
    /// </summary>
    public class DataDoesNotExistException : Exception
    {
        public DataDoesNotExistException(string message) : base(message)
        {
        }
    }
}
