// XAML usage: <local:CustomPopup x:Name="popHideCursor" Scroll="{Binding ElementName=scrlMainSettings}" BaseControl="{Binding ElementName=cboHideCursor}" Text="{Binding rlglobalini.inidata[Settings|Hide_Cursor]}"/>
// (PlacementTarget defaults to BaseControl; Text is shown as given, e.g. add StringFormat='Global: {0}' in the binding.)
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for CustomPopup.xaml
    /// A help bubble shown at the right of a setting's control with the setting's global value.
    /// The owner opens and closes it (setPopupVisibility), checking that BaseControl is inside the
    /// visible part of Scroll. Clicking the bubble closes it.
    /// </summary>
    public partial class CustomPopup : Popup
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CustomPopup), new PropertyMetadata(OnTextChanged));

        public static readonly DependencyProperty ScrollProperty =
            DependencyProperty.Register("Scroll", typeof(ScrollViewer), typeof(CustomPopup), new PropertyMetadata(null));

        public static readonly DependencyProperty BaseControlProperty =
            DependencyProperty.Register("BaseControl", typeof(Control), typeof(CustomPopup), new PropertyMetadata(OnBaseControlChanged));

        /// <summary>
        /// The text of the bubble, usually bound to the global value of the setting.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The ScrollViewer the popup follows. Null leaves the popup out of the visibility checks.
        /// </summary>
        public ScrollViewer Scroll
        {
            get { return (ScrollViewer)GetValue(ScrollProperty); }
            set { SetValue(ScrollProperty, value); }
        }

        /// <summary>
        /// The control of the setting this popup belongs to.
        /// </summary>
        public Control BaseControl
        {
            get { return (Control)GetValue(BaseControlProperty); }
            set { SetValue(BaseControlProperty, value); }
        }

        public CustomPopup()
        {
            InitializeComponent();
        }

        public object getBaseControl()
        {
            return BaseControl;
        }

        private static void OnTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            ((CustomPopup)sender).txt.Text = (string)ea.NewValue;
        }

        /// <summary>
        /// The popup is placed next to its base control unless a PlacementTarget was given.
        /// </summary>
        private static void OnBaseControlChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            CustomPopup popup = (CustomPopup)sender;
            if (popup.PlacementTarget == null)
                popup.PlacementTarget = (UIElement)ea.NewValue;
        }

        private void brd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsOpen = false;
        }
    }
}
