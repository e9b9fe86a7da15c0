using System.Windows;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for SplashForm.xaml
    /// Shown by App while the main window loads.
    /// </summary>
    public partial class SplashForm : Window
    {
        public SplashForm()
        {
            InitializeComponent();
        }

        public void setMessage(string message)
        {
            txtMessage.Text = message;
        }
    }
}
