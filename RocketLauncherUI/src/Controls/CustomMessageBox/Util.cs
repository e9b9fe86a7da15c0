using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RocketLauncher.UI.Controls.CustomMessageBox
{
    /// <summary>
    /// Helpers for the message box style dialogs.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Copies a system icon (e.g. SystemIcons.Information) into a WPF image.
        /// </summary>
        public static ImageSource ToImageSource(Icon icon)
        {
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            return imageSource;
        }
    }
}
