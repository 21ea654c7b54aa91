using System.Text.RegularExpressions;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The text shown to the user for a move result.</summary>
    public static class XFEMoveResult
    {
        /// <summary>The result's name in words, e.g. "Tray Jammed" for XTrayJammed.</summary>
        public static string XFEMoveResultDescription(XFEMoveResultType result)
        {
            return Regex.Replace(Regex.Replace(result.ToString(), "^(X|e)(?=[A-Z])", ""), "(?<=[a-z0-9])(?=[A-Z])|_", " ").Trim();
        }
    }
}
