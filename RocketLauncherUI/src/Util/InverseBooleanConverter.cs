/*
 * WPF value converter that negates a boolean binding value, one-way only; ConvertBack always
 * throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace RocketLauncher.UI.Util
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an exact bool target is accepted, so targets typed bool? or object throw here.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
