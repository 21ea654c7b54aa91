using System.Text.RegularExpressions;
using XFE.Client.Domain;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The text shown to the user for a motor status result.</summary>
    public static class XFEMotorErrorDescription
    {
        /// <summary>The status name in words, e.g. "In Transit" for XInTransit.</summary>
        public static string MotorErrorDescription(MotorStatus result)
        {
            return Regex.Replace(Regex.Replace(result.ToString(), "^(X|e)(?=[A-Z])", ""), "(?<=[a-z0-9])(?=[A-Z])|_", " ").Trim();
        }
    }
}
