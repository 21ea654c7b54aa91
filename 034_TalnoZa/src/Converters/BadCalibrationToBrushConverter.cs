/*
 * Turns a bool into a brush for bindings: true gives a red brush and false a grey one. A null or
 * non-bool value makes the cast throw; ExceptionHelper handles the exception and null is returned.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace TalnoZa.Converters
{
    public class BadCalibrationToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush retVal = null;
            try
            {
                {
                    if ((bool)value)
                    {
                        retVal = new SolidColorBrush(Color.FromRgb(231, 37, 3));
                    }
                    else
                    {
                        retVal = new SolidColorBrush(Color.FromRgb(161, 167, 175));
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
