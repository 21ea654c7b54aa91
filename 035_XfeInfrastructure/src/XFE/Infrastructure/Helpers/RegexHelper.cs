/*
 * Checks whether text looks like an email address, and turns arbitrary text into a file name.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace XFE.Infrastructure.Helpers
{
    public static class RegexHelper
    {
        private static readonly Regex EmailAddress = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public static bool IsValidEmailAddress(string address)
        {
            return !string.IsNullOrEmpty(address) && EmailAddress.IsMatch(address);
        }

        /// <summary>The name with every character a file name may not hold replaced by '_'.</summary>
        public static string GetSafeFileName(string name)
        {
            // A null name gives an empty string, and "a:b?.txt" gives "a_b_.txt".
            char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            return new string((name ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
