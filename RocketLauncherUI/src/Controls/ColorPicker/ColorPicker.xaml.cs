using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RocketLauncher.UI.Controls.ColorPicker
{
    /// <summary>
    /// Interaction logic for ColorPicker.xaml
    /// Picks an ARGB colour with one slider per channel and shows it with its "#AARRGGBB" text.
    /// </summary>
    public partial class ColorPicker : UserControl
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker),
                new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        /// <summary>
        /// True while the sliders are being moved to a new SelectedColor, so their change events
        /// do not write the colour back half-updated.
        /// </summary>
        private bool updatingSliders;

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public ColorPicker()
        {
            InitializeComponent();
            showColor(SelectedColor);
        }

        private static void OnSelectedColorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            ((ColorPicker)sender).showColor((Color)ea.NewValue);
        }

        private void showColor(Color color)
        {
            updatingSliders = true;
            sldA.Value = color.A;
            sldR.Value = color.R;
            sldG.Value = color.G;
            sldB.Value = color.B;
            updatingSliders = false;

            rectPreview.Fill = new SolidColorBrush(color);
            txtValue.Text = color.ToString();
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The controls are created one by one by InitializeComponent, so the event can come
            // before all of them exist.
            if (updatingSliders || sldA == null || sldR == null || sldG == null || sldB == null || txtValue == null)
                return;

            SelectedColor = Color.FromArgb((byte)sldA.Value, (byte)sldR.Value, (byte)sldG.Value, (byte)sldB.Value);
        }
    }
}
