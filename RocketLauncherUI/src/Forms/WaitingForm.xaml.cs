/*
 * A waiting window whose main and detail messages are bound from XAML to the window itself. Each
 * setter raises PropertyChanged only when the value actually changes, so the bound text updates
 * while the window is shown.
 */
using System.ComponentModel;
using System.Windows;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for WaitingForm.xaml
    /// </summary>
    public partial class WaitingForm : Window, INotifyPropertyChanged
    {
        private string _main_message;
        public string main_message
        {
            get
            {
                return _main_message;
            }
            set
            {
                if (_main_message != value)
                {
                    _main_message = value;
                    // The name passed must match the property name exactly, or bindings to it
                    // won't update.
                    OnPropertyChanged(new PropertyChangedEventArgs("main_message"));
                }
            }
        }

        private string _detail_message;
        public string detail_message
        {
            get
            {
                return _detail_message;
            }
            set
            {
                if (_detail_message != value)
                {
                    _detail_message = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("detail_message"));
                }
            }
        }

        public WaitingForm()
        {
            // Set before InitializeComponent so the XAML bindings find main_message and
            // detail_message on this window.
            this.DataContext = this;
            InitializeComponent();
        }


        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The event is null while no handler is attached, so it is checked before raising.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
