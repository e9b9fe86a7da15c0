/*
 * Shows instructions for capturing a game's window title or process name with Ctrl+Q, and reports
 * through cancelled whether the user confirmed with OK. The constructor picks the message from the
 * type argument and hides the Launch button when there is no specific game to start. Launch hands
 * the stored system and rom name to BaseWindow.launchGame.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using RocketLauncher.UI.Controls.CustomMessageBox;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Controls
{
    public partial class WinTitleWaitingDialog : Window
    {
        /// <summary>
        /// Starts true and only the OK button clears it, so closing the window any other way counts
        /// as a cancel.
        /// </summary>
        public bool cancelled { get; private set; }

        /// <summary>
        /// Values for the constructor's type argument; any other value leaves the message empty.
        /// </summary>
        public const int WINTITLE = 0;
        public const int PROCESSNAME = 1;

        private string system;
        private string romName;

        public WinTitleWaitingDialog(string system, string romName, int type)
        {
            this.cancelled = true;
            this.system = system;
            this.romName = romName;
            InitializeComponent();

            // The button is hidden for a null rom, a null or blank system, or the system GLOBAL in
            // any letter case; for example, system " " with rom "x" hides it. Hidden still
            // reserves the button's layout space.
            if (romName == null || system == null || system.Trim().Length == 0 || system.Equals("GLOBAL",StringComparison.InvariantCultureIgnoreCase))
            {
                btLaunch.Visibility = Visibility.Hidden;
            }

            // Clears any text set in XAML before the inlines are appended.
            txtMessage.Text = "";
            if (type == WINTITLE)
            {
                txtMessage.Inlines.Add("Window Grabber has been started, run your game and once you get to the window you want Fade to dissappear on, press ");
                // Only the key name is bold; the sentences around it are plain runs.
                txtMessage.Inlines.Add(new Bold(new Run("Ctrl+Q")));
                txtMessage.Inlines.Add(" to stop the script and then close your game and press the OK button in this dialog box to get the WindowTitle filled in.\r\n While in the game press Ctrl+directional to move the window around in case you need to see underneath it.\r\n If you already have your game configured in the previous screen you can also launch the game directly using the Launch button below.");
            }
            else if (type == PROCESSNAME)
            {
                txtMessage.Inlines.Add("Run your game and after the game has finished loading, press ");
                txtMessage.Inlines.Add(new Bold(new Run("Ctrl+Q")));
                txtMessage.Inlines.Add(" to capture the running processes. Wait for a sound to be played and ONLY THEN close your game and press the OK button in this dialog box to get the Process info filled in.\r\n If the process cannot be automatically detected (like if multiple child processes are launched) you will be presented with a list of all possible processes and you will need to select one and test using trial and error until you got the correct one. \r\n If you already have your game configured in the previous screen you can also launch the game directly using the Launch button below.");
            }
            DisplayImage(MessageBoxImage.Asterisk);
        }

        private void Button_Launch_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is not closed here, so OK or Cancel is still needed afterwards.
            BaseWindow.launchGame(this.system, this.romName,null);
        }

        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            this.cancelled = false;
            this.Close();
        }

        /// <summary>
        /// Handle image display in the dialog.
        /// </summary>
        private void DisplayImage(MessageBoxImage image)
        {
            System.Drawing.Icon icon;

            // Display correct image based on argument
            switch (image)
            {
                case MessageBoxImage.Exclamation:
                    icon = System.Drawing.SystemIcons.Exclamation;
                    break;
                case MessageBoxImage.Hand:
                    icon = System.Drawing.SystemIcons.Hand;
                    break;
                case MessageBoxImage.Asterisk:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
                case MessageBoxImage.Question:
                    icon = System.Drawing.SystemIcons.Question;
                    break;
                default:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
            }

            // The System.Drawing icon must be converted because the WPF Image control only takes
            // an ImageSource.
            Image_MessageBox.Source = RocketLauncher.UI.Controls.CustomMessageBox.Util.ToImageSource(icon);

            Image_MessageBox.Visibility = Visibility.Visible;
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.cancelled = true;
            this.Close();
        }
    }
}
