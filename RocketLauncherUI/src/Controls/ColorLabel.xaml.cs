using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for ColorLabel.xaml
    /// A colour swatch button. ColorValue takes the setting text ("AARRGGBB", or "RRGGBB" when
    /// hasTransparencyBits is false) and the swatch shows that colour. Anything else, such as
    /// "use_global" or an empty value, shows a transparent swatch.
    /// </summary>
    public partial class ColorLabel : UserControl
    {
        public static readonly DependencyProperty ColorValueProperty =
            DependencyProperty.Register("ColorValue", typeof(string), typeof(ColorLabel), new PropertyMetadata(OnColorValueChanged));

        public event EventHandler btnClickHandler;

        public string TargetObject { get; set; }
        public string TargetProperty { get; set; }

        /// <summary>
        /// False for settings stored without the alpha byte. The colour picker then hides it too.
        /// </summary>
        public bool hasTransparencyBits { get; set; }

        public string ColorValue
        {
            get { return (string)GetValue(ColorValueProperty); }
            set { SetValue(ColorValueProperty, value); }
        }

        public ColorLabel()
        {
            hasTransparencyBits = true;
            InitializeComponent();
        }

        /// <summary>
        /// Replaces any handler already attached rather than adding one.
        /// </summary>
        public void setClickHander(EventHandler evt)
        {
            btnClickHandler = evt;
        }

        /// <summary>
        /// The brush of the swatch. It is always a SolidColorBrush.
        /// </summary>
        public Brush GetCurrentBackground()
        {
            return lbl.Background;
        }

        /// <summary>
        /// Sender is this control, so the handler can read TargetObject and TargetProperty.
        /// </summary>
        protected void btn_Click(object sender, RoutedEventArgs e)
        {
            if (btnClickHandler != null)
                btnClickHandler(this, e);
        }

        private static void OnColorValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            ColorLabel colorLabel = (ColorLabel)sender;
            string value = ea.NewValue == null ? "" : ((string)ea.NewValue).Trim();
            Color color = Colors.Transparent;
            // "FF112233" and "112233" are read as #FF112233; other text keeps the transparent swatch.
            if (value.Length == 8 || value.Length == 6)
            {
                try
                {
                    color = (Color)ColorConverter.ConvertFromString("#" + value);
                }
                catch (FormatException)
                {
                    color = Colors.Transparent;
                }
            }
            colorLabel.lbl.Background = new SolidColorBrush(color);
        }
    }
}
