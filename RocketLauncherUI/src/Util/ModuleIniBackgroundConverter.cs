/*
 * Chooses a row background from a module ini count string: a null, empty or non-string value gives
 * light gray, and anything else gives white. It converts one way only; ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace RocketLauncher.UI.Util
{
    [ValueConversion(typeof(string), typeof(Brush))]
    public class ModuleIniBackgroundConverter : IValueConverter
    {        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Requires the binding target to be exactly Brush; any other target type throws.
            if (targetType != typeof(Brush))
                throw new InvalidOperationException("The target must be a Brush");

            Brush theBackground = Brushes.White;

            String modinicount = value as String;

            if (String.IsNullOrEmpty(modinicount))
                theBackground = Brushes.LightGray;

            return theBackground;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }


    }
}
