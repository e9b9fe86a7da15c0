/*
 * Runs a keymapper profile or AHK script while the user types into the window to check which keys
 * it sends. The constructor starts the script through an AhkScriptRunner or an AhkScriptLauncher,
 * chosen by useRunner, before the window is built. The closing handler tears down whichever of the
 * two was created, then closes JoyToKey or Xpadder when mode names one of them. The key handlers
 * show the name of keys that type no text and stop F10 and the Apps key from routing further.
 */
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for KeymapperTestForm.xaml
    /// </summary>
    public partial class KeymapperTestForm : Window
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Keys that produce no visible text; pressing one shows its name in txtBlock instead.
        /// </summary>
        private List<Key> special_keys = new List<Key>();
        private string mode;
        /// <summary>
        /// Chooses the runner over the launcher; at most one of runner and AhkLauncherProcess is
        /// created.
        /// </summary>
        private bool useRunner = false;

        // RUNNER
        private AhkScriptLauncher AhkLauncherProcess = null;
        private AhkScriptRunner runner = null;

        public KeymapperTestForm(string ahk_script_path, string mode, bool useRunner)
        {
            special_keys.Add(Key.Return);
            special_keys.Add(Key.LeftAlt);
            special_keys.Add(Key.LeftCtrl);
            special_keys.Add(Key.LeftShift);
            special_keys.Add(Key.RightAlt);
            special_keys.Add(Key.RightCtrl);
            special_keys.Add(Key.RightShift);
            special_keys.Add(Key.Left);
            special_keys.Add(Key.Right);
            special_keys.Add(Key.Up);
            special_keys.Add(Key.Down);
            special_keys.Add(Key.RWin);
            special_keys.Add(Key.LWin);
            special_keys.Add(Key.Escape);
            special_keys.Add(Key.F1);
            special_keys.Add(Key.F2);
            special_keys.Add(Key.F3);
            special_keys.Add(Key.F4);
            special_keys.Add(Key.F5);
            special_keys.Add(Key.F6);
            special_keys.Add(Key.F7);
            special_keys.Add(Key.F8);
            special_keys.Add(Key.F8);
            special_keys.Add(Key.F9);
            special_keys.Add(Key.F10);
            special_keys.Add(Key.F11);
            special_keys.Add(Key.F12);
            special_keys.Add(Key.Snapshot);
            special_keys.Add(Key.Scroll);
            special_keys.Add(Key.Pause);
            special_keys.Add(Key.Tab);
            special_keys.Add(Key.Capital);
            special_keys.Add(Key.Home);
            special_keys.Add(Key.End);
            special_keys.Add(Key.Next);
            special_keys.Add(Key.Prior);
            special_keys.Add(Key.Insert);
            special_keys.Add(Key.Delete);
            special_keys.Add(Key.NumLock);
            special_keys.Add(Key.System);
            special_keys.Add(Key.Back);
            special_keys.Add(Key.Capital);
            special_keys.Add(Key.VolumeDown);
            special_keys.Add(Key.VolumeMute);
            special_keys.Add(Key.VolumeUp);
            special_keys.Add(Key.Apps);
            special_keys.Add(Key.Cancel);

            this.mode = mode;
            this.useRunner = useRunner;

            // The script starts before InitializeComponent, so it is already running when the
            // window and text box appear.
            startAhkScript(ahk_script_path);

            InitializeComponent();
            initInfoPanel();
            txtKeys.Focusable = true;
            // Focus goes to the text box so typing lands there without a click.
            txtKeys.Focus();
            txtKeys.ScrollToEnd();

        }

        /// <summary>
        /// A null path starts nothing and leaves both runner fields null, so the closing handler
        /// skips them; the 180 ms sleep blocks the calling UI thread.
        /// </summary>
        private void startAhkScript(string ahk_script_path)
        {
            // Start AHK Script
            if (ahk_script_path != null)
            {
                if (useRunner)
                {
                    // USE RUNNER
                    runner = new AhkScriptRunner(ahk_script_path);
                    int pid = runner.runScript(false);
                }
                else
                {
                    AhkLauncherProcess = new AhkScriptLauncher(ahk_script_path);
                    AhkLauncherProcess.launchAhkScript(null);
                }
                // Add small sleep to make sure AHK has time to startup
                System.Threading.Thread.Sleep(180);
            }
        }

        private void initInfoPanel()
        {
            var p1 = new Paragraph();
            p1.Inlines.Add(new Run("Your selected keymapper profile or AHK script was loaded and you can now press your keyboard or controller buttons (depending on what you are testing) and check if the typed keys match what you are expecting."));
            var p2 = new Paragraph();
            p2.Inlines.Add(new Run("Any text you type will appear in the bottom text box, if you press any special keys that cannot be typed (function keys, shift, ctrl, etc.) they will be shown at the bottom of the screen under the Special keys label."));

            FlowDocument fd = new FlowDocument();
            fd.Blocks.Add(p1);
            fd.Blocks.Add(p2);
            pnlInfo.setFlowDoc(fd);

        }

        /// <summary>
        /// Runs as a preview handler, before the text box processes the key.
        /// </summary>
        private void Window_PreviewKeyDown_1(object sender, KeyEventArgs e)
        {
            if (special_keys.Contains(e.Key))
            {
                Key ek = e.Key;

                // WPF reports F10 as Key.System with the real key in SystemKey, so it is shown as
                // F10 rather than System; other keys arriving as System, such as Alt, still show
                // "System".
                if (e.SystemKey == System.Windows.Input.Key.F10)
                {
                    ek = System.Windows.Input.Key.F10;
                }

                txtBlock.Text = "Pressed " + ek.ToString();
            }
            else
            {
                // Any ordinary key clears the label.
                txtBlock.Text = "";
            }

            txtBlock.Focus();
        }

        private void Window_KeyDown_1(object sender, KeyEventArgs e)
        {
            // F10, arriving as Key.System, and the Apps key are marked handled so they stop
            // routing at the window.
            if (e.Key == System.Windows.Input.Key.System && e.SystemKey == System.Windows.Input.Key.F10)
            {
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.Apps)
            {
                e.Handled = true;
            }
        }

        private void Window_Closing_1(object sender, CancelEventArgs e)
        {
            // USE RUNNER
            if (runner != null)
            {
                // Any exception from freeing the library is caught and logged, so the launcher and
                // keymapper below are still closed.
                try
                {
                    logger.Debug("Closing library...");
                    bool lib_closed = runner.FreeLibrary();
                    logger.Debug((lib_closed ? "Library closed..." : "Library not closed..."));
                }
                catch (Exception ex)
                {
                    logger.Debug("Error freeing library", ex);
                }
                runner = null;
            }
            // Stop AHK Script
            if (AhkLauncherProcess != null)
            {
                AhkLauncherProcess.stopAhkScript();
            }

            // Close Joy2Key or Xpadder only if they were used
            if (mode.Equals(KeymapperData.KeymapperTypes.JOYTOKEY_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                KeymapperPanel.CloseJoyToKey();
            }
            else if (mode.Equals(KeymapperData.KeymapperTypes.XPADDER_TYPE.ToDescription(), StringComparison.OrdinalIgnoreCase))
            {
                KeymapperPanel.CloseXpadder();
            }
        }

    }
}
