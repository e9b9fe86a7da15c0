using log4net;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Text.RegularExpressions;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Window to edit emulator hotkeys
    /// </summary>
    public partial class HotKeyForm : Window, INotifyPropertyChanged
    {
        #region Vars

        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Array that contains the various hotkeys (we use a ObservableCollection so the data grid is bound to it)
        /// </summary>
        public ObservableCollection<HotKey> items;

        /// <summary>
        /// Specify if we want to show the "use global" checkbox
        /// </summary>
        public bool showUseGlobal { get; set; }

        /// <summary>
        /// Runs the script capable of capturing keyboard keys
        /// </summary>
        private AhkScriptRunner ahkKeyboardCapture;

        /// <summary>
        /// Runs the script capable of capturing joystick buttons and axis movements
        /// </summary>
        private AhkScriptRunner ahkJoystickCapture;
        #endregion

        #region Entities
        /// <summary>
        /// Keeps the selected edited hotkey
        /// </summary>
        private HotKey _SelectedHotKey;
        /// <summary>
        /// Bound two-way to the grid's SelectedItem. The checkbox refresh runs only when the
        /// selection actually changes.
        /// </summary>
        public HotKey SelectedHotKey
        {
            get
            {
                return _SelectedHotKey;
            }
            set
            {
                if (_SelectedHotKey != value)
                {
                    _SelectedHotKey = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedHotKey"));

                    // Runs after the notification; updateCheckBoxes also reads txtHotKey.Text,
                    // which is bound to SelectedHotKey.key.
                    updateCheckBoxes();
                }
            }
        }

        /// <summary>
        /// Keeps the boolean value of the "use global" checkbox
        /// </summary>
        private bool _UseGlobal;
        public bool UseGlobal
        {
            get
            {
                return _UseGlobal;
            }
            set
            {
                if (_UseGlobal != value)
                {
                    _UseGlobal = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("UseGlobal"));

                    // Mode 3 disables everything except chkUseGlobal, so unticking it is the only
                    // way back to mode 1.
                    if (_UseGlobal)
                        changeMode(3); // read only
                    else
                        changeMode(1); // normal mode
                }
            }
        }

        /// <summary>
        /// Keeps the boolean value of the "disable hotkeys" checkbox
        /// </summary>
        private bool _DisabledHotkey;
        public bool DisabledHotkey
        {
            get
            {
                return _DisabledHotkey;
            }
            set
            {
                if (_DisabledHotkey != value)
                {
                    _DisabledHotkey = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("DisabledHotkey"));

                    // Mode 4 disables everything except chkDisable, so unticking it is the only
                    // way back to mode 1.
                    if (_DisabledHotkey)
                        changeMode(4); // read only
                    else
                        changeMode(1); // normal mode

                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Window contructor
        /// </summary>
        /// <param name="items">Collection containing all the hotkeys</param>
        /// <param name="showUseGlobal">Show the "Use Global" checkbox</param>
        public HotKeyForm(ObservableCollection<HotKey> items, Boolean showUseGlobal)
        {
            // DataContext is set before InitializeComponent so the XAML bindings (showUseGlobal,
            // UseGlobal, DisabledHotkey, SelectedHotKey) resolve against this window as they are
            // created.
            this.items = items;
            this.showUseGlobal = showUseGlobal;
            this.DataContext = this;

            InitializeComponent();

            initInfoPanel();

            // check for special hotkeyr (only if we have one item, no more no less)

            Boolean modeSet = false;
            // The "use_global" marker is recognised only when the checkbox is shown, and only if
            // it is the sole entry (case-insensitive). It is removed from the caller's collection
            // and replaced by the checkbox state.
            if (showUseGlobal)
            {
                // check for use global
                if (items.Count == 1 && items[0].key.Equals("use_global", StringComparison.InvariantCultureIgnoreCase))
                {
                    items.RemoveAt(0);
                    UseGlobal = true;
                    modeSet = true;
                }
            }

            // The "none" marker is handled the same way. A lone entry can hold only one marker, so
            // at most one of these branches removes an item.
            if (items.Count == 1 && items[0].key.Equals("none", StringComparison.InvariantCultureIgnoreCase))
            {
                items.RemoveAt(0);
                DisabledHotkey = true;
                modeSet = true;
            }

            // bind the items to the form
            grdHotKeys.ItemsSource = items;
            // Start with the first hotkey selected so the edit panel shows it. An empty list
            // leaves SelectedHotKey null.
            if (items.Count > 0)
            {
                grdHotKeys.SelectedItem = items[0];
            }

            setupRunners();
            // Build the string now so getHotKeyString has a value even before the window closes.
            // After a marker is removed the list is empty and this yields "".
            BuildHotkeyString();

            // Setting UseGlobal or DisabledHotkey has already switched to mode 3 or 4; calling
            // changeMode(1) here would re-enable the locked controls.
            if (!modeSet)
                changeMode(1);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Setup the keyboard and joystick capture ahk scripts
        /// </summary>
        private void setupRunners()
        {
            ahkKeyboardCapture = new AhkScriptRunner("KeyCapture.ahk");

            // the joystick script has some input patameters, thus we must copy it to temp directory so hotkeys can be setted

            // retrieve embedded ahk script file
            byte[] buf = Properties.Resources.JoystickCapture;

            // copy it to the temp folder
            String fileName = RocketLauncher.UI.Util.FileUtils.getTempDirectory() + "\\" + "JoystickCapture.ahk";
            // FileMode.Create overwrites any copy left by an earlier run.
            System.IO.FileStream outFile = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
            outFile.Write(buf, 0, buf.Length);
            outFile.Flush();
            outFile.Close();

            // read the content of the file
            string content = System.IO.File.ReadAllText(fileName);

            // replace the deadzone macro
            content = content.Replace("Deadzone = %1%", "Deadzone = 25");

            // write the file with the new macro
            System.IO.File.WriteAllText(fileName, content);

            // The runner points at the patched temp copy, not the embedded resource.
            ahkJoystickCapture = new AhkScriptRunner(fileName);
        }

        /// <summary>
        /// Setup the information panel with the right info
        /// </summary>
        private void initInfoPanel()
        {
            FlowDocument fdoc = new System.Windows.Documents.FlowDocument();

            Paragraph par = new Paragraph();
            par.Inlines.Add(new Run("To configure the hotkeys use the table at the left to add, remove or edit hotkeys (you can only edit one hotkey at a time). Then at the right " +
                "either edit the text field manually or press the capture button to capture your keypresses."));

            Paragraph parOpts = new Paragraph();
            parOpts.Inlines.Add(new Run("Before start capturing keys, ake sure you select all the desired modifier options (Double Click, Hold, etc.) "));
            parOpts.Inlines.Add(new Bold(new Run("BEFORE ")));
            parOpts.Inlines.Add(new Run("pressing the capture button."));

            Paragraph parOpts2 = new Paragraph();
            parOpts2.Inlines.Add(new Run("The modifier options will only be applied if you use the capture feature, if you opt by manually entering the hotkeys you must also add the modifiers yourself as they won't be added for you regardless if they are selected or not."));

            Paragraph parCapt = new Paragraph();
            parCapt.Inlines.Add(new Run("While capturing you'll have 5 seconds to press the desired keys which can be keyboard keys or joystick buttons. Once you are done make sure you press the save button to save your newly entered hotkey."));

            fdoc.Blocks.Add(par);
            fdoc.Blocks.Add(parOpts);
            fdoc.Blocks.Add(parOpts2);
            fdoc.Blocks.Add(parCapt);

            pnlInfo.setFlowDoc(fdoc);
        }

        /// <summary>
        /// Just set the focus to the listview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            grdHotKeys.Focus();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Retrieve the hotkey string that has been built
        /// </summary>
        /// <returns>The hotkey string</returns>
        public String getHotKeyString()
        {

            // check if use global is true
            if (showUseGlobal && chkUseGlobal.IsChecked.Value)
            {
                // Precedence is use_global, then none, then the built string. The markers come
                // from the checkboxes, not from the item list.
                return "use_global";
            }
            else if (chkDisable.IsChecked.Value)
            {
                return "none";
            }
            else
            {

                // hotkeyString is rebuilt only in the constructor and on Closing. Call this after
                // the window has closed to include edits; entries are joined with "|".
                return hotkeyString;
            }
        }

        /// <summary>
        /// Update checkboxes depending on the hotkey
        /// </summary>
        private void updateCheckBoxes()
        {
            if (SelectedHotKey != null)
            {
                String hotKey = SelectedHotKey.key;

                // check for single mode
                Match mSingle = Regex.Match(hotKey, "S:");

                // check for doble mode with options
                Match mDouble = Regex.Match(hotKey, "D\\d*:");

                // check for triple mode with options
                Match mTriple = Regex.Match(hotKey, "T\\d*:");

                // check for hold mode with options
                Match mHold = Regex.Match(hotKey, "H\\d*:");

                Boolean isOtherMode = false;

                if (mDouble.Success)
                {
                    chkDouble.IsChecked = true;
                    isOtherMode = true;
                }
                else
                    chkDouble.IsChecked = false;


                if (mTriple.Success)
                {
                    chkTriple.IsChecked = true;
                    isOtherMode = true;
                }
                else
                    chkTriple.IsChecked = false;


                if (mHold.Success)
                {
                    chkHold.IsChecked = true;
                    isOtherMode = true;
                }
                else
                    chkHold.IsChecked = false;

                // Any "~" in the key ticks Pass through, wherever it appears.
                chkTilde.IsChecked = hotKey.Contains("~");

                // Single is ticked when the text is non-empty and either has an explicit "S:" or
                // has no D/T/H prefix. "a" ticks it, but "D:a" does not.
                if (txtHotKey.Text.Length > 0 && (mSingle.Success || !isOtherMode) )
                    chkSingle.IsChecked = true;
                else
                    chkSingle.IsChecked = false;

            }
        }
        #endregion

            #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Event Methods
        /// <summary>
        /// Create a new hotkey (empty)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewHotKey(object sender, RoutedEventArgs e)
        {
            // build new hotkey (which will initialize to an empty string)
            HotKey hk = new HotKey("");

            // Mode 2 disables the grid, so the selection cannot move until Save succeeds.
            items.Add(hk);
            changeMode(2);

            // Selecting the new item binds txtHotKey to its empty key.
            grdHotKeys.SelectedItem = hk;
        }

        /// <summary>
        /// Save the hotkey by updating the bindings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveHotKey(object sender, RoutedEventArgs e)
        {
            // Blank or whitespace-only text is ignored, and the form stays in edit mode.
            if (txtHotKey.Text.Trim().Length > 0)
            {
                // The TextBox binding uses UpdateSourceTrigger=Explicit. Typed or captured text
                // reaches SelectedHotKey.key only here.
                BindingExpression b = txtHotKey.GetBindingExpression(TextBox.TextProperty);
                b.UpdateSource();

                changeMode(1);

                // Re-derive the checkboxes from the key that was just saved.
                updateCheckBoxes();
            }
        }

        /// <summary>
        /// Edit the selected hotkey
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditHotKey(object sender, RoutedEventArgs e)
        {
            // Captured before changeMode and assigned back afterwards, so the selection stays on
            // this hotkey.
            HotKey hk = (HotKey)grdHotKeys.SelectedItem; // retrieve hotkey

            changeMode(2);

            grdHotKeys.SelectedItem = hk;
        }

        /// <summary>
        /// Proceed to delete a hotkey after making sure one is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteHotKey(object sender, RoutedEventArgs e)
        {
            // Deleting does not rebuild hotkeyString; Closing does.
            if (grdHotKeys != null && grdHotKeys.SelectedItems != null && grdHotKeys.SelectedItems.Count == 1)
            {
                HotKey hk = (HotKey)grdHotKeys.SelectedItem;
                items.Remove(hk);
            }
        }

        /// <summary>
        /// Change the controls state
        /// </summary>
        /// <param name="mode">Mode where 1 is normal, 2 is hotkey creation/edit, 3 and 4 are read only</param>
        private void changeMode(int mode)
        {
            // Stored first because UpdateTxtStatus, called from mode 2 below, acts only when mode
            // == 2.
            this.mode = mode;
            if (mode == 1)
            {
                // normal mode
                btNew.IsEnabled = true;
                btDel.IsEnabled = true;
                btEdit.IsEnabled = true;

                grdHotKeys.IsEnabled = true;

                btCapture.IsEnabled = false;
                btCaptureJoy.IsEnabled = false;
                txtHotKey.IsEnabled = false;

                btSave.IsEnabled = false;

                chkSingle.IsEnabled = false;
                chkDouble.IsEnabled = false;
                chkTriple.IsEnabled = false;
                chkHold.IsEnabled = false;
                chkTilde.IsEnabled = false;

                txtPressesTime.IsEnabled = false;
                txtHoldTime.IsEnabled = false;

                chkDisable.IsEnabled = true;
                // Use global can only be enabled when the form was opened with it shown.
                chkUseGlobal.IsEnabled = showUseGlobal;

            }
            else if (mode == 2)
            {
                // new/edit mode
                btNew.IsEnabled = false;
                btDel.IsEnabled = false;
                btEdit.IsEnabled = false;

                grdHotKeys.IsEnabled = false;

                btCapture.IsEnabled = true;
                btCaptureJoy.IsEnabled = true;
                txtHotKey.IsEnabled = true;
                btSave.IsEnabled = true;

                chkSingle.IsEnabled = true;
                chkDouble.IsEnabled = true;
                chkTriple.IsEnabled = true;
                chkHold.IsEnabled = true;
                chkTilde.IsEnabled = true;

                txtPressesTime.IsEnabled = true;
                txtHoldTime.IsEnabled = true;

                chkUseGlobal.IsEnabled = false;
                chkDisable.IsEnabled = false;

                // Overrides the blanket enable of the time boxes above: each box stays enabled
                // only while its checkbox is ticked.
                UpdateTxtStatus();

            }
            else if (mode == 3 || mode == 4)
            {

                btNew.IsEnabled = false;
                btDel.IsEnabled = false;
                btEdit.IsEnabled = false;

                grdHotKeys.IsEnabled = false;

                btCapture.IsEnabled = false;
                btCaptureJoy.IsEnabled = false;
                txtHotKey.IsEnabled = false;
                btSave.IsEnabled = false;

                chkSingle.IsEnabled = false;
                chkDouble.IsEnabled = false;
                chkTriple.IsEnabled = false;
                chkHold.IsEnabled = false;
                chkTilde.IsEnabled = false;

                txtPressesTime.IsEnabled = false;
                txtHoldTime.IsEnabled = false;

                // In read-only modes only the checkbox that caused the lock stays enabled, so it
                // can be unticked.
                chkUseGlobal.IsEnabled = mode == 3;
                chkDisable.IsEnabled = mode == 4;
            }
        }



        /// <summary>
        /// The various methods to capture hotkeys give slightly different hotkey strings, this enumeration deals with the various modes
        /// </summary>
        private enum CaptureMode
        {
            KEYBOARD, JOYSTICK
        }

        /// <summary>
        /// Tell the ahk hotkey keyboard capture script to start/stop capture and wait for clipboard value (basically capture the hotkey)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CaptureHotKey(object sender, RoutedEventArgs e)
        {
            // Set before capture starts; WaitForClipBoardValue adds the S/D/T/H prefixes only in
            // keyboard mode.
            currentMode = CaptureMode.KEYBOARD;
            try
            {
                // run ahk script in background mode
                ahkKeyboardCapture.runScript(true);

                // wait 0.5 seconds to allow ahk script to fully run
                Thread.Sleep(500);

                // create waiting form
                WaitingForm wform = new WaitingForm();
                wform.main_message = "Please press the desired keys";
                wform.Owner = this;

                // showWaitingWindow marshals ShowDialog onto the UI thread. This worker thread
                // blocks inside Invoke until the dialog closes.
                Thread wthread = new Thread(() => showWaitingWindow(wform));
                wthread.SetApartmentState(ApartmentState.MTA);
                wthread.Start();

                // now start another thread to listen for clipboard changes
                Thread tclip = new Thread(() => WaitForClipBoardValue(wform));
                // Clipboard access requires an STA thread.
                tclip.SetApartmentState(ApartmentState.STA); // needs to be STA or an exception is thrown
                tclip.Start();

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Show the waiting window
        /// </summary>
        /// <param name="wform">The waiting form to display</param>
        private void showWaitingWindow(WaitingForm wform)
        {

            // Invoke is synchronous, so this thread returns only after the dialog is closed.
            Dispatcher.Invoke(
               new Action(
                    delegate
                    {
                        wform.ShowDialog();
                    }));
            return;
        }

        /// <summary>
        /// Waits a few seconds for a clip board value<br />
        /// Timeout is 5 seconds (then closes the waiting form and waits 200 milliseconds before continuing)
        /// </summary>
        /// <param name="wform">The waiting form to close after we found a valid clipboard value</param>
        [STAThread]
        private void WaitForClipBoardValue(WaitingForm wform)
        {
            // The loop polls 10 times, 500 ms apart, for 5 seconds in all. count / 2 gives the
            // whole seconds left: 10 shows 5, 9 shows 4, 1 shows 0.
            int count = 10;
            for (int i = 0; i < 10; ++i)
            {

                // set details message
                Dispatcher.Invoke(
                 new Action(
                     delegate
                     {
                         wform.detail_message = "This window will close in " + (count / 2) + " seconds";
                     }));




                if (Clipboard.ContainsText(TextDataFormat.Text))
                {
                    // let's add it
                    String Cliptxt = Clipboard.GetText(TextDataFormat.Text);

                    // The first non-blank clipboard text is taken as the captured hotkey.
                    if (Cliptxt.Trim().Length > 0)
                    {
                        Dispatcher.Invoke(
                          new Action(
                            delegate
                            {
                                String txt = "";
                                // A presses or hold time that int.Parse rejects (non-numeric or
                                // out of range) sets isError. txtHotKey is then left unchanged.
                                bool isError = false;
                                if (currentMode == CaptureMode.KEYBOARD)
                                {
                                    // get the modifiers (single press only needs a prefix when combined with other modes)
                                    if (chkSingle.IsChecked == true && (chkDouble.IsChecked == true || chkTriple.IsChecked == true || chkHold.IsChecked == true))
                                    {
                                        txt += "S:";
                                    }


                                    // double click
                                    if (chkDouble.IsChecked == true)
                                    {
                                        try
                                        {
                                            String strTime = txtPressesTime.Text.Trim();

                                            if (strTime.Length == 0)
                                            {
                                                txt += "D:";
                                            }
                                            else
                                            {
                                                int time = int.Parse(strTime);
                                                txt += "D" + time + ":";
                                            }


                                        }
                                        catch (Exception ex)
                                        {
                                            isError = true;
                                        }
                                    }

                                    // triple click
                                    if (chkTriple.IsChecked == true)
                                    {
                                        try
                                        {
                                            // Double and triple press share the same presses time
                                            // box.
                                            String strTime = txtPressesTime.Text.Trim();

                                            if (strTime.Length == 0)
                                            {
                                                txt += "T:";
                                            }
                                            else
                                            {
                                                int time = int.Parse(strTime);
                                                txt += "T" + time + ":";
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            isError = true;
                                        }
                                    }

                                    // hold click
                                    if (chkHold.IsChecked == true)
                                    {
                                        try
                                        {
                                            String strTime = txtHoldTime.Text.Trim();

                                            if (strTime.Length == 0)
                                            {
                                                txt += "H:";
                                            }
                                            else
                                            {
                                                int time = int.Parse(strTime);
                                                txt += "H" + time + ":";
                                            }



                                        }
                                        catch (Exception ex)
                                        {
                                            isError = true;
                                        }
                                    }

                                }

                                // Pass Through Option
                                if (chkTilde.IsChecked == true)
                                {
                                    txt += "~";
                                }

                                if (!isError)
                                {
                                    txtHotKey.Text = txt + Cliptxt.Trim();
                                }
                                
                              }));

                        // Invoke has already set the text synchronously, so the form can be closed
                        // straight away.
                        break;
                    }

                }
                Thread.Sleep(500);

                --count;
            }


            // close waiting form
            Dispatcher.Invoke(
             new Action(
                 delegate
                 {
                     wform.Close();
                 }));
            Thread.Sleep(200);

        }

        /// <summary>
        /// Loads a text file from an embedded resource
        /// </summary>
        /// <param name="resourceName">The name of the embedded resource</param>
        /// <returns></returns>
        internal string GetFromResources(string resourceName)
        {
            // A resource name that does not exist yields a null stream, and the StreamReader
            // constructor then throws ArgumentNullException.
            var assembly = GetType().Assembly;
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new System.IO.StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Used to create the hotkey string that will be returned.
        /// </summary>
        String hotkeyString = "";

        /// <summary>
        /// Build the hotkey string, that will be stored in the global variable. <br />
        /// This is done so we can easily return the same hotkey string every-time *getHotKeyString* is called.
        /// </summary>
        private void BuildHotkeyString()
        {
            // Keys are trimmed, blank keys are skipped, and the rest are joined with "|". For
            // example ["a", " ", "S:D300:b"] gives "a|S:D300:b", and an empty list gives "".
            hotkeyString = "";
            int itemsCount = items.Count;
            foreach (HotKey hk in items)
            {
                if (hk.key.Trim().Length > 0)
                {
                    // use_global is kept only when it is the sole entry, so it never appears mixed
                    // with real hotkeys.
                    if (hk.key.Trim().Equals("use_global", StringComparison.InvariantCultureIgnoreCase) && itemsCount > 1)
                    {
                        // ignore it, so we don't have mixed values
                    }
                    else
                    {
                        hotkeyString += hk.key.Trim() + "|";
                    }
                }
            }

            if (hotkeyString.Length > 0)
            {
                // need to remove last joiner
                hotkeyString = hotkeyString.Substring(0, hotkeyString.Length - 1);
            }
        }

        /// <summary>
        /// The current mode of the form
        /// </summary>
        private int mode = 1;
        /// <summary>
        /// The current capture mode of the form, from the capture function
        /// </summary>
        private CaptureMode currentMode = CaptureMode.KEYBOARD;

        private void Window_Closing_1(object sender, CancelEventArgs e)
        {
            // Rebuild on close so that saves, additions and deletions made in the window are
            // included in getHotKeyString.
            BuildHotkeyString();
        }

        /// <summary>
        /// Update the textboxes states (enabled/disabled) depending on the checkbox states
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateTxtStatus(object sender, RoutedEventArgs e)
        {
            UpdateTxtStatus();
        }

        /// <summary>
        /// Update the textboxes states (enabled/disabled) depending on the checkbox states
        /// </summary>
        private void UpdateTxtStatus()
        {
            // Only edit mode derives the time boxes from the checkboxes; the other modes set them
            // directly in changeMode.
            if (mode == 2)
            {
                this.txtPressesTime.IsEnabled = (chkDouble.IsChecked == true || chkTriple.IsChecked == true); // only get focus if set to enabled
                this.txtHoldTime.IsEnabled = (chkHold.IsChecked == true); // only get focus if set to enabled
            }
        }

        /// <summary>
        /// Capture the hotkey for joysticks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CaptureJoyHotKey(object sender, RoutedEventArgs e)
        {
            // Joystick mode skips the press and hold prefixes when the clipboard value is applied.
            currentMode = CaptureMode.JOYSTICK;
            try
            {
                // run ahk script in background mode
                ahkJoystickCapture.runScript(true);

                // wait 0.5 seconds to allow ahk script to fully run
                Thread.Sleep(500);

                // create waiting form
                WaitingForm wform = new WaitingForm();
                wform.main_message = "Please move/press your joystick axis or dpad";
                wform.Owner = this;

                Thread wthread = new Thread(() => showWaitingWindow(wform));
                wthread.SetApartmentState(ApartmentState.MTA);
                wthread.Start();

                // now start another thread to listen for clipboard changes
                Thread tclip = new Thread(() => WaitForClipBoardValue(wform));
                tclip.SetApartmentState(ApartmentState.STA); // needs to be STA or an exception is thrown
                tclip.Start();

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion
    }
}
