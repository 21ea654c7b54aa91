using System.Text.RegularExpressions;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The text shown to the user for a cartridge unload result.</summary>
    public static class XFEStripCartridgeResult
    {
        /// <summary>The result's name in words, e.g. "Tray Jammed" for XTrayJammed.</summary>
        public static string XFEStripCartridgeResultDescription(XFEStripCartridgeResultType result)
        {
            return Regex.Replace(Regex.Replace(result.ToString(), "^(X|e)(?=[A-Z])", ""), "(?<=[a-z0-9])(?=[A-Z])|_", " ").Trim();
        }
    }
}
