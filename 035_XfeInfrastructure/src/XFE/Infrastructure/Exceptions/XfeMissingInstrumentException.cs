using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>No instrument type of the connected instrument's kind was found.</summary>
    public class XfeMissingInstrumentException : Exception
    {
        public XfeMissingInstrumentException(string instrument)
            : base(string.Format("No instrument type found for instrument {0}.", instrument))
        {
        }
    }
}
