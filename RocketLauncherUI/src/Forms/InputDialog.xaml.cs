using log4net;
using System.Windows;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Dialog asking the user to type a value
    /// </summary>
    public partial class InputDialog : Window
    {
        /// <summary>
        /// The inputted string
        /// </summary>
        public string input { get; private set; }

        /// <summary>
        /// Cancelled flag
        /// </summary>
        public bool cancelled { get; private set; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="text"></param>
        /// <param name="notes"></param>
        public InputDialog(string text, string notes)
        {
            // Starts as cancelled so that closing through the title bar or Escape reports a
            // cancel.
            cancelled = true;
            InitializeComponent();

            txtDesc.Text = text;
            txtNotes.Text = notes;
            txtInput.Focus();
        }

        /// <summary>
        /// Accept button, make sure that it contains something
        /// </summary>
        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            // input is stored trimmed even when it is rejected. A blank value keeps the dialog
            // open.
            input = txtInput.Text.Trim();

            if (input.Length == 0)
            {
                MessageBox.Show("You must type something", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                cancelled = false;
                this.Close();
            }
        }

        /// <summary>
        /// Deny button - close window
        /// </summary>
        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            // Reset explicitly, so Cancel always reports cancelled.
            cancelled = true;
            this.Close();
        }
    }
}
