using System.Windows;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Holds one int as a dependency property, so a value inside a ValidationRule (which is not a
    /// DependencyObject itself) can be set by a binding in XAML.
    /// </summary>
    public class IntDependencyProperty : DependencyObject
    {
        public int intValue
        {
            get { return (int)GetValue(intValueProperty); }
            set { SetValue(intValueProperty, value); }
        }

        public static readonly DependencyProperty intValueProperty =
            DependencyProperty.Register("intValue", typeof(int), typeof(IntDependencyProperty), new UIPropertyMetadata(0));
    }
}
