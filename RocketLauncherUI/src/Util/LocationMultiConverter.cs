/*
 * Multi-value converter that never pushes values to the target. On the way back it copies the
 * single target value into eight source slots, using an empty string for null.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Util
{
    public class LocationMultiConverter : IMultiValueConverter
    {
        public LocationMultiConverter()
        {          
           
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding.DoNothing tells WPF to leave the target's current value as it is.
            return Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[]{ value == null ? "" : value, 
								value == null ? "" : value, 
								value == null ? "" : value,
								value == null ? "" : value,
								value == null ? "" : value, 
								value == null ? "" : value, 
								value == null ? "" : value,
								value == null ? "" : value
							};	
        }
    }
}
