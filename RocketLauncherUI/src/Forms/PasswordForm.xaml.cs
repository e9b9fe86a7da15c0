/*
 * Lets the user enter a launch-lock password with navigation keys instead of typing it. On
 * opening, the form clears the clipboard, starts clipboard monitoring, and writes out and launches
 * an AutoHotkey script. The script's navigation keys come from RocketLauncher.ini, with defaults
 * from the packaged settings. Each clipboard change is handed to the UI thread, where the newly
 * appended text is read as a direction and shown as an arrow image. Save replaces the collected
 * text with a hash, Reset empties it and Cancel leaves the cancelled flag set. Closing stops
 * monitoring, clears the clipboard and stops the script.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using log4net;
using RocketLauncher.UI.Ini;
using RocketLauncher.Utils.Security;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Forms {

    public partial class PasswordForm : Window {

        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private AhkScriptLauncher scriptLauncher;
        /// <summary>
        /// The script is written to the temp directory and overwritten each time the form opens.
        /// </summary>
        private string ahkpath = FileUtils.getTempDirectory() + "\\NavigationalCapture.ahk";
        private string currentPass = "";
        private bool cancelled = true;
        /// <summary>
        /// currentPassChars counts arrow images shown, not characters in currentPass. MAXPASSCHARS
        /// caps that count at 15.
        /// </summary>
        private int currentPassChars = 0, MAXPASSCHARS = 15;

        public PasswordForm() {
            InitializeComponent();
            initInfoPanel();
            // If clipboard setup throws, the error is only logged and startScript never runs. The
            // form stays open, but no input arrives.
            try {
                // Delete any data already in the clipboard
                Clipboard.Clear();
                // Start monitoring clipboard
                ClipboardMonitor.Start();
                ClipboardMonitor.OnClipboardChange += this.ClipboardMonitor_OnClipboardChange;
                startScript();
            } catch (System.Exception ex) {
                logger.Error("Error setting up Clipboard event handler, script won't be loaded", ex);
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs clipboardUpdated on this window's thread, which owns pnlPassword.
        /// </summary>
        private void ClipboardMonitor_OnClipboardChange(ClipboardFormat format, object data) {
            // Call the update word function
            Dispatcher.Invoke(new System.Action(() => clipboardUpdated(data.ToString())));
        }

        private void clipboardUpdated(string newValue) {
            if (currentPassChars < MAXPASSCHARS)
            {
                // Need to confirm there aren't multiple new entries in the clipboard
                // because this cause incorrect text to appear in the control
                var newAdded = newValue.Trim().Length - currentPass.Length;
                // Only the tail beyond the previous value is examined. If currentPass is "Up" and
                // the clipboard now reads "UpDown", newAdded is 6 - 2 = 4 and newText is "Down",
                // which gives DirectionDown.png. If the text did not grow, newText is empty.
                var newText = newAdded > 0 ? newValue.Substring(newValue.Trim().Length - newAdded, newAdded) : "";

                string imgName = null;
                // Player-two directions map to the same four images as player one.
                if (newText.Equals("up", System.StringComparison.InvariantCultureIgnoreCase) || newText.Equals("p2up", System.StringComparison.InvariantCultureIgnoreCase))
                    imgName = "DirectionUp.png";
                else if (newText.Equals("down", System.StringComparison.InvariantCultureIgnoreCase) || newText.Equals("p2down", System.StringComparison.InvariantCultureIgnoreCase))
                    imgName = "DirectionDown.png";
                else if (newText.Equals("left", System.StringComparison.InvariantCultureIgnoreCase) || newText.Equals("p2left", System.StringComparison.InvariantCultureIgnoreCase))
                    imgName = "DirectionLeft.png";
                else if (newText.Equals("right", System.StringComparison.InvariantCultureIgnoreCase) || newText.Equals("p2right", System.StringComparison.InvariantCultureIgnoreCase))
                    imgName = "DirectionRight.png";

                // Unrecognised text adds no image and does not count toward the limit. It still
                // becomes part of currentPass below.
                if (imgName != null) {
                    var img = new Image();
                    var bmp = new BitmapImage();
                    bmp.BeginInit();
                    bmp.UriSource = new System.Uri(@"..\Forms\resources\png\" + imgName, System.UriKind.Relative);
                    bmp.EndInit();

                    img.Source = bmp;
                    img.Height = 48;
                    img.Width = 48;

                    pnlPassword.Children.Add(img);
                    currentPassChars++;
                }

                // Stores the full, untrimmed clipboard text. The next change is compared against
                // this value.
                currentPass = newValue;
            } else {
                // Once the limit is reached, every further clipboard change shows this message and
                // currentPass stops changing.
                MessageBox.Show("Password is limited to a maximum of " + MAXPASSCHARS + " characters", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void startScript() {
            // The embedded script bytes are first written unchanged, then read back and patched
            // below.
            byte[] byteArray = RocketLauncher.Properties.Resources.NavigationalCapture;

            var fs = new FileStream(ahkpath, FileMode.Create);
            fs.Write(byteArray, 0, byteArray.Length);
            fs.Flush();
            fs.Close();

            if (!File.Exists(ahkpath)) {
                scriptLauncher = null;
            } else {
                // The <<NAVKEYS>> placeholder is replaced by one assignment line per key, eight in
                // all. The file is then rewritten before launch.
                string content = File.ReadAllText(ahkpath);

                var settingsFile = BaseWindow.settings_folder + @"\RocketLauncher.ini";
                var iniLoader = new IniLoader(settingsFile);
                // Each key takes the user's RocketLauncher.ini value and falls back to the
                // packaged General_RocketLauncher default.
                var iniParser = new IniParser(RocketLauncher.Properties.Resources.General_RocketLauncher.ToStream());

                // Specify the nav keys to use
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("\tnavUpKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_Up_Key", iniParser.GetSetting("Navigation", "Navigation_Up_Key")) + "\"");
                sb.AppendLine("\tnavDownKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_Down_Key", iniParser.GetSetting("Navigation", "Navigation_Down_Key")) + "\"");
                sb.AppendLine("\tnavLeftKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_Left_Key", iniParser.GetSetting("Navigation", "Navigation_Left_Key")) + "\"");
                sb.AppendLine("\tnavRightKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_Right_Key", iniParser.GetSetting("Navigation", "Navigation_Right_Key")) + "\"");
                sb.AppendLine("\tnavP2UpKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_P2_Up_Key", iniParser.GetSetting("Navigation", "Navigation_P2_Up_Key")) + "\"");
                sb.AppendLine("\tnavP2DownKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_P2_Down_Key", iniParser.GetSetting("Navigation", "Navigation_P2_Down_Key")) + "\"");
                sb.AppendLine("\tnavP2LeftKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_P2_Left_Key", iniParser.GetSetting("Navigation", "Navigation_P2_Left_Key")) + "\"");
                sb.AppendLine("\tnavP2RightKey := \"" + iniLoader.GetIniValue("Navigation", "Navigation_P2_Right_Key", iniParser.GetSetting("Navigation", "Navigation_P2_Right_Key")) + "\"");
                var szNavKeys = sb.ToString();
                content = content.Replace("<<NAVKEYS>>", szNavKeys);
                File.WriteAllText(ahkpath, content);

                scriptLauncher = new AhkScriptLauncher(ahkpath);
                scriptLauncher.launchAhkScript(null);
            }
        }

        private void initInfoPanel() {
            var flowDoc = new FlowDocument();

            var paragraph = new Paragraph();
            paragraph.Inlines.Add(new Run("Use this form to set the password for locking game launching in RocketLauncher. Use the RocketLauncher navigational keys to do so, the typed password will appear in the panel below as directional buttons so you can confirm what you are typing."));

            var paragraph1 = new Paragraph();
            paragraph1.Inlines.Add(new Run("When finished press the Save button. If you want to reset or cancel the current password, use the respective buttons for those tasks in the toolbar."));

            flowDoc.Blocks.Add(paragraph);
            flowDoc.Blocks.Add(paragraph1);

            pnlInfo.setFlowDoc(flowDoc);
        }

        /// <summary>
        /// Stays true unless Save or Reset was pressed, so closing the window through its frame
        /// reports a cancellation.
        /// </summary>
        public bool wasCancelled() {
            return cancelled;
        }

        /// <summary>
        /// After Save this is a hash string, after Reset it is empty, and otherwise it is the raw
        /// collected clipboard text.
        /// </summary>
        public string getPassword() {
            return currentPass;
        }

        private void SavePassword(object sender, RoutedEventArgs e) {
            Clipboard.Clear();
            // A fixed prefix is prepended before SHA256 hashing through StandardHash. The raw
            // direction text is then discarded.
            var toHash = "Hyp€R&Au[H" + currentPass;
            currentPass = StandardHash.ComputeHash(toHash, "SHA256", null);
            cancelled = false;
            Close();
        }

        private void ResetPassword(object sender, RoutedEventArgs e) {
            Clipboard.Clear();
            // Reset returns an empty password with cancelled false, so a caller sees an empty
            // password rather than a cancellation.
            currentPass = "";
            cancelled = false;
            Close();
        }

        private void CancelPassword(object sender, RoutedEventArgs e) {
            Clipboard.Clear();
            cancelled = true;
            Close();
        }

        /// <summary>
        /// Cleanup on closing stops monitoring, clears the clipboard and stops the script, in that
        /// order.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e) {
            // Stop monitoring Clipboard
            ClipboardMonitor.Stop();
            // Delete any data already in the clipboard
            Clipboard.Clear();
            // scriptLauncher is null if the script file was not found or if clipboard setup failed
            // before startScript ran.
            if (scriptLauncher != null) {
                scriptLauncher.stopAhkScript();
            }
        }
    }
}
