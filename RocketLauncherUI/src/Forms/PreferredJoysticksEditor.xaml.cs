/*
 * Lets the user edit the ordered list of preferred joysticks for one system, or the GLOBAL
 * settings, and turn it back into a '|'-separated string. The constructor builds a pool of known
 * names from local and user OEM ids plus the custom names in the general ini, and parses the
 * current value into currentList. defaultFilteredList holds what is left of the pool, so each name
 * sits in only one of the two grids. The add, remove and move handlers keep those two lists in
 * step and refresh the connected-device counts. The caller reads the result back through
 * getSelectedValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using System.ComponentModel;
using log4net;
using System.Reflection;
using RocketLauncher.UI.Controls;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for PreferredJoysticksEditor.xaml
    /// </summary>
    public partial class PreferredJoysticksEditor : Window, INotifyPropertyChanged
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool isGlobalSystem { get; set; }
        private bool _UseGlobal = false;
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
                }
            }
        }

        /// <summary>
        /// True only when the system is not GLOBAL (compared without case) and a game list was
        /// supplied.
        /// </summary>
        public bool isGameSystem
        {
            get
            {
                return (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase) == false && gameLister != null);
            }
        }

        /// <summary>
        /// The ordered preferred list shown in grdCurrent; its order is the order written back by
        /// getSelectedValue.
        /// </summary>
        public ObservableCollection<JoystickEntry> currentList = new ObservableCollection<JoystickEntry>();
        /// <summary>
        /// Full pool of known names, built once by getJoystickInfo and never changed by the
        /// handlers.
        /// </summary>
        public ObservableCollection<JoystickEntry> defaultList = new ObservableCollection<JoystickEntry>();
        /// <summary>
        /// The pool minus the names in currentList, shown in grdAvailable. It holds fresh entry
        /// objects, not the ones in defaultList, which is why updateJoystickCount walks each list
        /// separately.
        /// </summary>
        public ObservableCollection<JoystickEntry> defaultFilteredList = new ObservableCollection<JoystickEntry>();
        /// <summary>
        /// Custom names parsed from the ini; they decide whether a new entry gets a custom name and
        /// no OEM name.
        /// </summary>
        List<String> custom_names = new List<string>();
        /// <summary>
        /// Connected OEM name to the number of matching devices, rebuilt on each count refresh.
        /// </summary>
        Dictionary<string, int> connected_joys_count = new Dictionary<string, int>();
        private string currentValue;
        private string systemName;
        private GameXmlList gameLister;
        private bool _showPerGameButton = false;
        public bool showPerGameButton
        {
            get
            {
                return _showPerGameButton;
            }
        }


        /// <summary>
        /// getJoystickInfo must run before setupLists, because setupLists reads defaultList and
        /// custom_names. DataContext is set before InitializeComponent so the XAML bindings resolve
        /// against this window. The grids, pnlInfo and chkUseGlobal only exist after
        /// InitializeComponent.
        /// </summary>
        public PreferredJoysticksEditor(string currentValue, string systemName, GameXmlList gameLister, bool showPerGameButton)
        {
            this.currentValue = currentValue;
            this.systemName = systemName;
            isGlobalSystem = (systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase));
            this.gameLister = gameLister;
            this._showPerGameButton = showPerGameButton;

            getJoystickInfo();
            setupLists();

            this.DataContext = this;

            InitializeComponent();

            initInfoPanel();

            grdCurrent.ItemsSource = currentList;
            grdAvailable.ItemsSource = defaultFilteredList;

            if (isGlobalSystem)
            {
                // The GLOBAL system has nothing to fall back to, so the checkbox is disabled
                // there.
                chkUseGlobal.IsEnabled = false;
            }
            else
            {
                // This check ignores case, while setupLists skips only the exact lowercase
                // "use_global" token.
                if (currentValue.ToLower().CompareTo("use_global") == 0)
                {
                    this.UseGlobal = true;
                }
            }


        }

        private void initInfoPanel()
        {
            FlowDocument fd = new FlowDocument();
            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("You can configure the preferred controllers list below, at the right you have a list with all the currently available joystick OEM and custom defined names for your system use the left and right arrows to add/remove them to the preferred controllers list. Names written in BOLD are custom names specified at the custom controller mapping list."));

            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("Use the Up and Down buttons on the left list to move an item up and down and change its preferred order."));

            fd.Blocks.Add(p1);
            fd.Blocks.Add(p2);

            this.pnlInfo.setFlowDoc(fd);
        }

        //Get a list of names for currently identified joysticks
        private void getJoystickInfo()
        {
            logger.Debug("Getting Joystick info...");
            string[] local_joysticks = JoystickUtil.getLocalOEMIds();
            string[] user_joysticks = JoystickUtil.getUserOEMIds();

            JoystickEntry jEntry = null;

            // Local OEM names are added without a duplicate check. User OEM names below are
            // skipped when the pool already has that name, ignoring case.
            if (local_joysticks != null)
            {
                foreach (string oemId in local_joysticks)
                {
                    string oemName = JoystickUtil.getOEMName(oemId, true);
                    if (oemName != null)
                    {
                        jEntry = JoystickUtil.createJoystickEntry(oemName, oemName, "");
                        defaultList.Add(jEntry);
                    }
                }
            }

            if (user_joysticks != null)
            {
                foreach (string oemId in user_joysticks)
                {
                    string oemName = JoystickUtil.getOEMName(oemId, false);
                    if (oemName != null && !listContains(oemName, defaultList))
                    {
                        jEntry = JoystickUtil.createJoystickEntry(oemName, oemName, "");
                        defaultList.Add(jEntry);
                    }
                }
            }

            //Now add all the custom names that the user provided
            String customjoynames = BaseWindow.generalRLini.customjoynames;

            if (customjoynames != null && customjoynames.Trim().Length > 0)
            {
                List<string> tmpNames = new List<string>();
                // Entries are split on a single backslash, and each entry on '|' into an OEM part
                // and a custom name. For example, "Pad A|P1\Pad B|P2" yields entries named P1 and
                // P2, created with OEM parts "Pad A" and "Pad B".
                string[] parsedJoyNames = customjoynames.Split('\\');
                foreach (string jn in parsedJoyNames)
                {
                    string[] parsedJoyNamesPair = jn.Split('|');

                    // An entry without '|', with an empty custom name, or with a custom name
                    // already seen (case-sensitive) is skipped.
                    if (parsedJoyNamesPair.Length > 1)
                    {
                        String jn2 = parsedJoyNamesPair[0].Trim();
                        String jn3 = parsedJoyNamesPair[1].Trim();
                        if (jn3.Length > 0 && !tmpNames.Contains(jn3))
                        {
                            jEntry = JoystickUtil.createJoystickEntry(jn3, jn2, jn3);
                            defaultList.Add(jEntry);

                            custom_names.Add(jn3);
                            tmpNames.Add(jn3);
                        }
                    }
                }
            }
        }

        //Setup currentList and defaultList
        private void setupLists()
        {
            // Parses the stored value, the same format getSelectedValue produces. Blank tokens and
            // the exact "use_global" token are dropped.
            string[] currentSelected = currentValue.Split('|');
            foreach (string curr in currentSelected)
            {
                String curr2 = curr.Trim();
                if (curr2.Length > 0 && curr2.CompareTo("use_global") != 0)
                {
                    string customname = "";
                    // A saved name that matches a custom name gets that custom name and an empty
                    // OEM part. Any other name is used as its own OEM name. For example, "Pad
                    // A|P1" with P1 custom gives Pad A with OEM name "Pad A", and P1 with OEM name
                    // "".
                    if (custom_names.Contains(curr2))
                    {
                        customname = curr2;
                    }
                    var jEntry = JoystickUtil.createJoystickEntry(
                        curr2,
                        customname.Length > 0 ? "" : curr2, //only add the oem name if we got no custom name matching
                        customname);
                    currentList.Add(jEntry);
                }
            }
            foreach (var item in defaultList)
            {
                JoystickEntry jEntry = item;
                // Only pool names not already chosen (ignoring case) go to the available list, as
                // new entry objects.
                if (!listContains(jEntry.name, currentList))
                {
                    var jEntry2 = JoystickUtil.createJoystickEntry(
                            jEntry.name,
                            jEntry.oemname,
                            jEntry.customname);
                    defaultFilteredList.Add(jEntry2);
                }
            }

            defaultFilteredList.Sort();

            // The constructor passes true here. The list-editing handlers pass false.
            this.updateJoystickCount(true);

        }

        private void updateJoystickCount(bool forceRefresh)
        {
            logger.Debug("getConnectedJoystickOEMNames from updateJoystickCount : " + (forceRefresh ? "true" : "false"));
            // Counts devices per OEM name. Two connected devices reporting the same name give that
            // name a count of 2. Keys are matched with the dictionary's default case-sensitive
            // comparison.
            List<string> rawNames = new List<string>(JoystickUtil.getConnectedJoystickOEMNames(forceRefresh).Values);

            connected_joys_count.Clear();
            foreach (string rawName in rawNames) {
                logger.Debug("Connected Joystick with OEMName : " + rawName);
                if (connected_joys_count.ContainsKey(rawName))
                {
                    int c = connected_joys_count[rawName];
                    c++;
                    connected_joys_count[rawName] = c;
                }
                else
                {
                    connected_joys_count.Add(rawName, 1);
                }
            }

            //Now count connected joysticks for all lists
            foreach (var item in defaultList)
            {
                JoystickEntry jEntry = item;
                // Entries whose OEM name has no connected device are left untouched here.
                if (connected_joys_count.ContainsKey(jEntry.oemname))
                {
                    jEntry.activecount = connected_joys_count[jEntry.oemname];
                }
            }

            foreach (var item in defaultFilteredList)
            {
                JoystickEntry jEntry = item;
                if (connected_joys_count.ContainsKey(jEntry.oemname))
                {
                    jEntry.activecount = connected_joys_count[jEntry.oemname];
                }
            }

            foreach (var item in currentList)
            {
                JoystickEntry jEntry = item;
                if (connected_joys_count.ContainsKey(jEntry.oemname))
                {
                    jEntry.activecount = connected_joys_count[jEntry.oemname];
                }
            }
        }

        /// <summary>
        /// Case-insensitive linear match on the entry name only; the OEM and custom names are not
        /// compared.
        /// </summary>
        private bool listContains(string val, Collection<JoystickEntry> list)
        {
            foreach (JoystickEntry jEntry in list)
            {
                if (jEntry.name.ToUpper().CompareTo(val.ToUpper()) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns "use_global" when the checkbox is ticked on a non-GLOBAL system. Otherwise it
        /// joins the names in on-screen order: [A, B] builds "A|B|" and the trailing '|' is cut to
        /// "A|B". An empty list gives "".
        /// </summary>
        public string getSelectedValue()
        {
            if (isGlobalSystem == false)
            {
                if (chkUseGlobal.IsChecked.Value)
                {
                    return "use_global";
                }
            }

            String retVal = "";
            foreach (JoystickEntry curr in currentList)
            {
                retVal += curr.name + "|";
            }

            if (retVal.Length > 0) retVal = retVal.Substring(0, retVal.Length - 1);

            return retVal;
        }

        /// <summary>
        /// Moves the selected available entry to the end of the preferred list. A new entry is
        /// created there so its custom name follows custom_names, and the original is dropped from
        /// the available list.
        /// </summary>
        private void AddToList(object sender, RoutedEventArgs e)
        {
            var item = grdAvailable.SelectedItem as JoystickEntry;

            if (item != null)
            {
                if (!listContains(item.name, currentList))
                {
                    string customname = "";
                    if (custom_names.Contains(item.name))
                    {
                        customname = item.name;
                    }
                    var jEntry = JoystickUtil.createJoystickEntry(item.name, item.oemname, customname);
                    currentList.Add(jEntry);
                    defaultFilteredList.Remove(item);

                    this.updateJoystickCount(false);
                }
                else
                {
                    MessageBox.Show("Item " + item.name + " is already in the list", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

        }

        /// <summary>
        /// A name goes back to the available list only when it belongs to the pool. A saved name
        /// that is not in the pool simply disappears. If the name is somehow already in the
        /// available list, nothing is removed.
        /// </summary>
        private void RemoveFromList(object sender, RoutedEventArgs e)
        {
            var item = grdCurrent.SelectedItem as JoystickEntry;

            if (item != null)
            {
                if (!listContains(item.name, defaultFilteredList))
                {
                    if (listContains(item.name, defaultList))
                    {
                        string customname = "";
                        if (custom_names.Contains(item.name))
                        {
                            customname = item.name;
                        }
                        var jEntry = JoystickUtil.createJoystickEntry(item.name, item.oemname, customname);
                        defaultFilteredList.Add(jEntry);

                        defaultFilteredList.Sort();
                        this.updateJoystickCount(false);
                    }

                    currentList.Remove(item);
                }
            }
        }

        /// <summary>
        /// The grid selection comes from currentList, so IndexOf finds the item. Index 0 cannot
        /// move up.
        /// </summary>
        private void MoveUp(object sender, RoutedEventArgs e)
        {
            var item = grdCurrent.SelectedItem as JoystickEntry;

            if (item != null)
            {
                int index = currentList.IndexOf(item);

                if (index > 0)
                {
                    Swap(currentList, index, index - 1);

                    // Reselects the moved entry, since swapping through the indexer replaces the
                    // slots and can drop the grid selection. This lets repeated clicks keep moving
                    // the same entry.
                    grdCurrent.SelectedItem = item;
                }
                else
                {
                    MessageBox.Show(item.name + " is already at the top of the list", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        private void MoveDown(object sender, RoutedEventArgs e)
        {
            var item = grdCurrent.SelectedItem as JoystickEntry;

            if (item != null)
            {
                int index = currentList.IndexOf(item);

                if (index < (currentList.Count - 1))
                {
                    Swap(currentList, index, index + 1);

                    grdCurrent.SelectedItem = item;
                }
                else
                {
                    MessageBox.Show(item.name + " is already at the bottom of the list", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Uses indexer assignment, so an ObservableCollection raises a Replace change for each of
        /// the two slots.
        /// </summary>
        private static void Swap(IList<JoystickEntry> list, int indexA, int indexB)
        {
            JoystickEntry tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copies the delegate first, so a handler unsubscribing between the null check and the
            // call cannot null it.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }


        private void OpenPerGameSettings(object sender, RoutedEventArgs e)
        {
            if (gameLister != null)
            {
                ObservableCollection<GameXml> temList = null;

                try
                {
                    //Forcing re-read because values could have been changed on this editor
                    temList = gameLister.getGameList(true);
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Error parsing database file, make sure the XML is well-formed.\r\n" + exc.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // An empty list has two messages: one when the database file is missing, one when
                // it exists but contains no games.
                if (temList.Count == 0)
                {
                    if (gameLister.databaseexists == false)
                    {
                        MessageBox.Show("Couldn't find the database file for " + systemName, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("Database file for " + systemName + " contains no games", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    // Opened as a modal dialog owned by this editor, so this editor stays blocked
                    // until the per-game form closes.
                    GamesJoyIdsForm gJoyForm = new GamesJoyIdsForm(systemName, temList);
                    gJoyForm.Owner = this;
                    gJoyForm.ShowDialog();
                }
            }
        }
    }
}
