/*
 * Maps a SignalStrength value to the matching signal-strength icon resource, found with
 * TryFindResource on the current application. Five levels map to five resource keys. Any other
 * enum value, or a key that is not found, gives null. The opening cast throws for null or
 * non-SignalStrength input, because nothing here catches it.
 */
namespace TalnoZa.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using XFE.Infrastructure.Helpers;

    public class WirelessStrengthToBrushConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var signalStrength = (SignalStrength)value;
            object retVal = null;
         
            switch (signalStrength)
            {
                case SignalStrength.Five:
                    retVal = Application.Current.TryFindResource("AlreTor_icon_Signal_strength_icon_part5");
                    break;
                case SignalStrength.Four:
                    retVal = Application.Current.TryFindResource("AlreTor_icon_Signal_strength_icon_part4");
                    break;
                case SignalStrength.Three:
                    retVal = Application.Current.TryFindResource("AlreTor_icon_Signal_strength_icon_part3");
                    break;
                case SignalStrength.Two:
                    retVal = Application.Current.TryFindResource("AlreTor_icon_Signal_strength_icon_part2");
                    break;
                case SignalStrength.One:
                    retVal = Application.Current.TryFindResource("AlreTor_icon_Signal_strength_icon_part1");
                    break;

            }

            return retVal;
        }

        /// <summary>
        /// One-way only: converting back throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
