/*
 * Rejects null and any text containing a character that Path.GetInvalidFileNameChars lists, and
 * returns the localized InvalidFileName message; all other text passes.
 */
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using TalnoZa.ViewModel;

namespace TalnoZa.View.Settings.Settings_Parts
{
    public class FileNameValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // An empty string has no invalid characters, so it passes.
            if (value == null || value.ToString().IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                return new ValidationResult(false, TalnoZaViewModelBase.GetUIString("InvalidFileName"));
            }
            return new ValidationResult(true, null);
        }
    }
}
