using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>An assay kit the template names is not installed.</summary>
    public class XfeMissingKitException : Exception
    {
        public XfeMissingKitException()
        {
        }

        public XfeMissingKitException(string message) : base(message)
        {
        }
    }
}
