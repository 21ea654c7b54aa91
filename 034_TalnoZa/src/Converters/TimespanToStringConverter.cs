/*
 * Formats a TimeSpan as a whole number of seconds or minutes followed by a localized unit word.
 * Values that are not a TimeSpan give an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using TalnoZa.ViewModel;

namespace TalnoZa.Converters
{
    public class TimespanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimeSpan)
            {
                var ts = new TimeSpan();
                TimeSpan.TryParse(value.ToString(), out ts);

                // Spans of at least one second but under one minute show seconds. For example,
                // 45.6 s gives 46, and 59.6 s rounds up to 60.
                if (ts.TotalMinutes < 1 && ts.TotalSeconds >= 1)
                {
                    return string.Format("{0} {1}", Math.Round(ts.TotalSeconds, 0), TalnoZaViewModelBase.GetUIString("Seconds"));
                }
                // Reached for spans under one second, which show 0 minutes, and for spans of a
                // minute or more. Math.Round rounds halves to even, so 150 s, which is 2.5
                // minutes, shows 2. Negative spans fall through to the empty string.
                if (ts.TotalMinutes >= 0)
                {
                    return string.Format("{0} {1}", Math.Round(ts.TotalMinutes, 0), TalnoZaViewModelBase.GetUIString("Minutes"));
                }
            }

            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

    }
}
