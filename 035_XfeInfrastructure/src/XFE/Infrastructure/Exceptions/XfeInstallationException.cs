using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>A folder or file the installation must hold is missing (its path).</summary>
    public class XfeInstallationException : Exception
    {
        public XfeInstallationException()
        {
        }

        public XfeInstallationException(string message) : base(message)
        {
        }
    }
}
