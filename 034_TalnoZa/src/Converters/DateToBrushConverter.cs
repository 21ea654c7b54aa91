/*
 * Picks a brush for a date field. A null value or the exact placeholder "Select a Date" gets a
 * light grey brush, and any other string gets a dark one. string.Compare here is culture- and
 * case-sensitive, so "select a date" counts as a real date. A non-string value fails the cast;
 * ExceptionHelper handles it and null is returned.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace TalnoZa.Converters
{
    public class DateToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush retVal = null;
            try
            {
                {
                    var dateString = (string)value;
                    if (dateString == null || string.Compare("Select a Date", dateString) == 0)
                    {
                        retVal = new SolidColorBrush(Color.FromRgb(193, 198, 200));
                    }
                    else
                    {
                        retVal = new SolidColorBrush(Color.FromRgb(56, 67, 80));
                    }
                }
            }
            catch (Exception ex)
            {
                XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Converting back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

    }
}
