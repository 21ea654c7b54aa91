using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>
    /// A cell-imaging call made in a state that does not allow it, such as before the reader is connected.
    /// </summary>
    public class CycloneStateException : Exception
    {
        public CycloneStateException(string message)
            : base(message)
        {
        }
    }
}
