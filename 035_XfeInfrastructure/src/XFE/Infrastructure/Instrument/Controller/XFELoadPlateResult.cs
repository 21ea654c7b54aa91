using System.Text.RegularExpressions;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The text shown to the user for a plate load result.</summary>
    public static class XFELoadPlateResult
    {
        /// <summary>The result's name in words, e.g. "Tray Jammed" for XTrayJammed.</summary>
        public static string XFELoadPlateResultDescription(XFELoadPlateResultType result)
        {
            return Regex.Replace(Regex.Replace(result.ToString(), "^(X|e)(?=[A-Z])", ""), "(?<=[a-z0-9])(?=[A-Z])|_", " ").Trim();
        }
    }
}
