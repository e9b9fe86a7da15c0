/*
 * Formats a double fraction as a whole-number percentage string for one-way display.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RocketLauncher.UI.Util
{
    [ValueConversion(typeof(string), typeof(string))]
    public class PercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = null;

            // The value is truncated, not rounded: 0.256 gives 25% and 1.5 gives 150%. Null, zero
            // or negative values return null, so nothing is shown.
            if (value != null && (double)value > 0)
            {
                int intValue = (int)((double)value * 100);
                result = intValue + "";
            }

            if (string.IsNullOrEmpty(result)) {return result;}

            result = result + "%";

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
