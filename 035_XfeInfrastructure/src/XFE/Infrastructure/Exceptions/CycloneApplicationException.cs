using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>
    /// A failure of the cell-imaging (plate reader) application: the reader program, a protocol or a read.
    /// </summary>
    public class CycloneApplicationException : Exception
    {
        public CycloneApplicationException(string message)
            : base(message)
        {
        }
    }
}
