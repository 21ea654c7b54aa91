using System;

namespace XFE.Infrastructure.Exceptions
{
    /// <summary>A folder the installation must hold (a plug-in folder beside the program) is missing.</summary>
    public class XfeInstallationException : Exception
    {
        public XfeInstallationException(string path)
            : base(string.Format("The installation is incomplete: {0} was not found.", path))
        {
        }
    }
}
