/*
 * Dialog that lets the user pick a color or choose the global setting, then turns the choice into
 * a hex string. The caller builds it, shows it, and reads cancelled and GetSelectedColor after it
 * closes. cancelled starts true and only the two buttons clear it, so closing the window any other
 * way counts as a cancel.
 */
using System.Windows;
using System.Windows.Media;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for ColorPickerForm.xaml
    /// </summary>
    public partial class ColorPickerForm : Window
    {
        private bool useGlobal;
        public bool gameSystem { get; set; }
        public bool cancelled { get; private set; }
        public bool hasTransparencyBits { get; set; }

        public ColorPickerForm(Color selectedColor, bool globalSystem, bool useGlobal)
        {
            cancelled = true;
            hasTransparencyBits = true;
            this.useGlobal = useGlobal;
            this.gameSystem = !globalSystem;

            this.DataContext = this;
            InitializeComponent();
            
            ColorPicker.SelectedColor = selectedColor;
        }

        /// <summary>
        /// For a color string such as "#FF336699", the leading '#' is dropped to give "FF336699".
        /// When hasTransparencyBits is false, the two alpha digits also go, giving "336699".
        /// </summary>
        public string GetSelectedColor()
        {
            if (useGlobal)
            {
                return "use_global";
            }
            else
            {
                string color = ColorPicker.SelectedColor.ToString();
                if (color.StartsWith("#"))
                {
                    color = color.Substring(1, color.Length - 1);
                }
                if (!hasTransparencyBits && color.Length == 8)
                    color = color.Substring(2, color.Length - 2);

                return color;
            }
            
        }

        private void UseGlobalClick(object sender, RoutedEventArgs e)
        {
            useGlobal = true;
            this.cancelled = false;
            this.Close();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            useGlobal = false;
            this.cancelled = false;
            this.Close();
        }
    }
}
