/*
 * Shows given log text in a window: LogText is stored and the window made its own DataContext
 * before the markup loads; the button closes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace RocketLauncher.UI.Forms
{
    public partial class LogEntryForm : Window
    {

        public string LogText { get; set; }



        public LogEntryForm(string LogText)
        {
            this.LogText = LogText;

            this.DataContext = this;

            InitializeComponent();

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

    }
}
