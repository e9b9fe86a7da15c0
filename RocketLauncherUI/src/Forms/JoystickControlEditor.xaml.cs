/*
 * Lets the user edit a mapping from controller OEM names to custom names, held as one string that
 * the constructor parses and getSelectedValue rebuilds. The constructor first fills defaultList
 * with OEM names gathered through JoystickUtil. It then splits the saved string into currentList
 * and copies every default name not already mapped into defaultFilteredList, which backs the
 * right-hand grid. The arrow handlers move entries between the two grids and the up and down
 * handlers reorder the mapping list. Each change of list membership recounts connected controllers
 * so entries' activecount shows how many plugged-in devices report that OEM name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for JoystickControlEditor.xaml
    /// </summary>
    public partial class JoystickControlEditor : Window, INotifyPropertyChanged
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Saved mapping string passed to the constructor; only setupLists reads it.
        /// </summary>
        private string currentValue;

        /// <summary>
        /// Entries shown in the left grid; their order and custom names become the value returned
        /// by getSelectedValue.
        /// </summary>
        public ObservableCollection<JoystickEntry> currentList = new ObservableCollection<JoystickEntry>();
        /// <summary>
        /// All OEM names found through JoystickUtil; setupLists builds the available list from it
        /// and RemoveFromList checks it before returning an entry to that list.
        /// </summary>
        public ObservableCollection<JoystickEntry> defaultList = new ObservableCollection<JoystickEntry>();
        /// <summary>
        /// The part of defaultList not in currentList, shown in the right grid; its entries are
        /// separate copies made with createJoystickEntry, not the defaultList objects.
        /// </summary>
        public ObservableCollection<JoystickEntry> defaultFilteredList = new ObservableCollection<JoystickEntry>();
        /// <summary>
        /// OEM name to number of connected devices reporting it, cleared and rebuilt on every
        /// updateJoystickCount call.
        /// </summary>
        private Dictionary<string, int> connected_joys_count = new Dictionary<string, int>();

        public JoystickControlEditor(string currentValue)
        {
            this.currentValue = currentValue;
            // defaultList must be filled before setupLists runs, because setupLists derives the
            // available list from it.
            getJoystickInfo();
            setupLists();
            // The data context is set before InitializeComponent so it is in place when the
            // markup's bindings are first evaluated.
            DataContext = this;
            // Initialize Window
            InitializeComponent();
            initInfoPanel();
            // The grids exist only after InitializeComponent; both sources are observable, so
            // later Add and Remove calls appear without rebinding.
            grdCurrent.ItemsSource = currentList;
            grdAvailable.ItemsSource = defaultFilteredList;
        }

        /// <summary>
        /// Builds the three-paragraph help text and hands it to the info panel control.
        /// </summary>
        private void initInfoPanel()
        {
            FlowDocument fd = new FlowDocument();

            var p1 = new Paragraph();
            p1.Inlines.Add(new Run("You can configure the custom controller name mapping list below, at the right you have a list with all the currently available controller OEM Names for your system use the left and right arrows to add/remove to the current mapping list."));

            var p2 = new Paragraph();
            p2.Inlines.Add(new Run("After adding a controller to the list at the left, double click it's custom name cell and enter the desired name, once done hit enter or click on another cell to store it."));

            var p3 = new Paragraph();
            p3.Inlines.Add(new Run("Use the Up and Down buttons on the left list to move an item up and down. This has no effect on the keymapper feature, it's simply there so you can organize the list the way you want."));

            fd.Blocks.Add(p1);
            fd.Blocks.Add(p2);
            fd.Blocks.Add(p3);
            pnlInfo.setFlowDoc(fd);
        }

        /// <summary>
        /// Local ids are read with getOEMName(..., true) and user ids with false; a null id list
        /// skips that source, and ids whose name comes back null are skipped.
        /// </summary>
        private void getJoystickInfo()
        {
            var localOemIds = JoystickUtil.getLocalOEMIds();
            var userOemIds = JoystickUtil.getUserOEMIds();
            string oemName;
            if (localOemIds != null)
            {
                foreach (var oemId in localOemIds)
                {
                    oemName = JoystickUtil.getOEMName(oemId, true);
                    if (oemName != null)
                    {
                        JoystickEntry entry = JoystickUtil.createJoystickEntry(oemName, oemName, "");
                        defaultList.Add(entry);
                    }
                }
            }

            if (userOemIds != null)
            {
                foreach (var oemId in userOemIds)
                {
                    oemName = JoystickUtil.getOEMName(oemId, false);
                    if (oemName != null)
                    {
                        // Local names are added without a check, but a user name already present
                        // ignoring case is skipped, so a controller listed in both places appears
                        // once.
                        if (!listContains(oemName, defaultList))
                        {
                            JoystickEntry entry = JoystickUtil.createJoystickEntry(oemName, oemName, "");
                            defaultList.Add(entry);
                        }
                    }
                }
            }
        }

        private void setupLists()
        {
            // Parse CurrentValue to set the Current List
            string[] pairs = currentValue.Split('\\');
            // Pairs are separated by a backslash and each pair is "oemname|customname"; e.g. "Pad
            // A|P1\Pad B|P2" gives two entries. currentValue must not be null, since Split is
            // called on it directly.
            foreach (var pair in pairs)
            {
                string[] values = pair.Split('|');
                string oemname = values[0].Trim();
                string customname = "";
                // A blank OEM part, such as the single empty piece an empty currentValue splits
                // into, adds nothing. A pair without "|" gets an empty custom name, text after a
                // second "|" is ignored, and only the OEM part is trimmed.
                if (oemname.Length > 0)
                {
                    if (values.Length > 1) customname = values[1];
                    JoystickEntry entry = JoystickUtil.createJoystickEntry(oemname, oemname, customname);
                    currentList.Add(entry);
                }
            }
            // Fill in the defaultFilteredList with items not on the main list
            foreach (var entry in defaultList)
            {
                // Matching is by name ignoring case, so "PAD A" in the saved value hides "Pad A"
                // from the available list.
                if (!listContains(entry.name, currentList))
                {
                    JoystickEntry ent = JoystickUtil.createJoystickEntry(entry.name, entry.name, "");
                    defaultFilteredList.Add(ent);
                }
            }
            // Sort the DefaultFiltered List
            defaultFilteredList.Sort();
            // Counts connected devices, passing true as the refresh flag, once all three lists
            // hold their entries.
            updateJoystickCount(true);
        }

        /// <summary>
        /// Tallies connected OEM names, e.g. two pads reporting "X" and one "Y" give X→2 and Y→1,
        /// then copies each count onto entries in all three lists whose oemname matches the key
        /// exactly, case included. Entries with no connected device keep whatever activecount they
        /// already had.
        /// </summary>
        private void updateJoystickCount(bool forceRefresh)
        {
            logger.Debug("getConnectedJoystickOEMNames from updateJoystickCount : " + (forceRefresh ? "true" : "false"));
            var oemNames = new List<string>(JoystickUtil.getConnectedJoystickOEMNames(forceRefresh).Values);
            connected_joys_count.Clear();
            foreach (string oemName in oemNames)
            {
                logger.Debug("Connected Joystick with OEMName : " + oemName);
                if (connected_joys_count.ContainsKey(oemName))
                {
                    int joy_count = connected_joys_count[oemName];
                    joy_count = joy_count + 1;
                    connected_joys_count[oemName] = joy_count;
                }
                else
                {
                    connected_joys_count.Add(oemName, 1);
                }
            }
            foreach (JoystickEntry joystick in defaultList)
            {
                if (connected_joys_count.ContainsKey(joystick.oemname))
                {
                    joystick.activecount = connected_joys_count[joystick.oemname];
                }
            }
            foreach (JoystickEntry joystick in defaultFilteredList)
            {
                if (connected_joys_count.ContainsKey(joystick.oemname))
                {
                    joystick.activecount = connected_joys_count[joystick.oemname];
                }
            }
            foreach (JoystickEntry joystick in currentList)
            {
                if (connected_joys_count.ContainsKey(joystick.oemname))
                {
                    joystick.activecount = connected_joys_count[joystick.oemname];
                }
            }
        }

        /// <summary>
        /// Compares val with each entry's name, not its oemname, ignoring case through ToUpper;
        /// returns true on the first match and false for an empty list.
        /// </summary>
        private bool listContains(string val, Collection<JoystickEntry> list)
        {
            foreach (JoystickEntry ent in list)
            {
                if (ent.name.ToUpper().CompareTo(val.ToUpper()) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the saved format from currentList in display order, trimming both parts.
        /// Entries with a blank name or custom name are dropped, so a controller added but not yet
        /// renamed is not saved; e.g. ("Pad A","P1") and ("Pad B","") yield "Pad A|P1".
        /// </summary>
        public string getSelectedValue()
        {
            string val = "";
            foreach (JoystickEntry entry in currentList)
            {
                if (entry.name.Trim().Length > 0 && entry.customname.Trim().Length > 0)
                {
                    val += entry.name.Trim() + "|" + entry.customname.Trim() + "\\";
                }
            }
            // Drops the trailing backslash left by the last pair; skipped when nothing was
            // written, so an empty list returns "".
            if (val.Length > 0) val = val.Substring(0, val.Length - 1);
            return val;
        }

        private void MoveUp(object sender, RoutedEventArgs e)
        {
            JoystickEntry selected = (JoystickEntry)grdCurrent.SelectedItem;
            if (selected != null)
            {
                int index = currentList.IndexOf(selected);
                // Covers both index 0, already at the top, and -1, an item no longer in the list.
                if (index <= 0)
                {
                    MessageBox.Show(selected.name + " is already at the top of the list", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                Swap(currentList, index, index - 1);
                // Reselects the moved entry after the swap so it stays selected and repeated
                // clicks keep moving it.
                grdCurrent.SelectedItem = selected;
            }
        }

        private void MoveDown(object sender, RoutedEventArgs e)
        {
            JoystickEntry selected = (JoystickEntry)grdCurrent.SelectedItem;
            if (selected != null)
            {
                int index = currentList.IndexOf(selected);
                // Count - 1 is the last row, so the bottom entry cannot move further down.
                if (index >= currentList.Count - 1)
                {
                    MessageBox.Show(selected.name + " is already at the bottom of the list", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                Swap(currentList, index, index + 1);
                grdCurrent.SelectedItem = selected;
            }
        }

        /// <summary>
        /// Swaps through the indexer, so an ObservableCollection reports two replacements rather
        /// than removes and inserts.
        /// </summary>
        private static void Swap(IList<JoystickEntry> list, int indexA, int indexB)
        {
            JoystickEntry tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
        }

        /// <summary>
        /// Adds a copy of the selected available entry, keeping its oemname and custom name, and
        /// removes the original from the available grid; the recount then gives the copy its
        /// activecount.
        /// </summary>
        private void AddToList(object sender, RoutedEventArgs e)
        {
            JoystickEntry selected = (JoystickEntry)grdAvailable.SelectedItem;
            if (selected != null)
            {
                if (!listContains(selected.name, currentList))
                {
                    JoystickEntry entry = JoystickUtil.createJoystickEntry(selected.name, selected.oemname, selected.customname);
                    currentList.Add(entry);
                    defaultFilteredList.Remove(selected);
                    updateJoystickCount(false);
                }
                else
                {
                    MessageBox.Show("Item " + selected.name + " is already in the list", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Nothing happens if the name is already in the available list. Otherwise the entry leaves
        /// the mapping list and returns to the available list with an empty custom name only if
        /// defaultList holds its name; names that came only from the saved string are simply
        /// dropped.
        /// </summary>
        private void RemoveFromList(object sender, RoutedEventArgs e)
        {
            JoystickEntry selected = (JoystickEntry)grdCurrent.SelectedItem;
            if (selected != null)
            {
                if (!listContains(selected.name, defaultFilteredList))
                {
                    if (listContains(selected.name, defaultList))
                    {
                        JoystickEntry entry = JoystickUtil.createJoystickEntry(selected.name, selected.oemname, "");
                        defaultFilteredList.Add(entry);
                        defaultFilteredList.Sort();
                        updateJoystickCount(false);
                    }
                    currentList.Remove(selected);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local so a handler removed between the null check and the
        /// call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
