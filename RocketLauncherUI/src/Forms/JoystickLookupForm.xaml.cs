/*
 * Shows a grid of known joysticks, each tagged with how many connected devices share its OEM name,
 * and returns the row the user double-clicks. LoadItems counts connected devices per OEM name,
 * then stamps each entry from JoystickUtil's full list with its count before the grid is bound.
 * Callers read cancelled and selected_joystick once the window has closed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for JoystickLookupForm.xaml
    /// </summary>
    public partial class JoystickLookupForm : Window
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public List<JoystickEntry> items;
        public JoystickEntry selected_joystick { get; set; }
        /// <summary>
        /// Starts true, so closing the window by any means other than double-clicking a row reports
        /// cancellation.
        /// </summary>
        public bool cancelled { get; set; }

        public JoystickLookupForm()
        {
            cancelled = true;
            items = new List<JoystickEntry>();
            DataContext = this;
            InitializeComponent();
            LoadItems();
            // items is a plain List, so it is filled before being bound; later changes to it would
            // not refresh the grid.
            grdLookup.ItemsSource = items;
        }

        private void LoadItems()
        {
            logger.Debug("getConnectedJoystickOEMNames from LoadItems");
            // E.g. connected names "X", "X", "Y" give X→2 and Y→1; entries whose oemname has no
            // connected device are still added, with activecount unchanged.
            Dictionary<string, int> connected_joys_count = new Dictionary<string, int>();
            var oemNames = new List<string>(JoystickUtil.getConnectedJoystickOEMNames(true).Values);
            foreach (string oemName in oemNames)
            {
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

            List<JoystickEntry> joystick_list = JoystickUtil.getFullJoystickList(true);
            foreach (JoystickEntry joystick in joystick_list)
            {
                if (connected_joys_count.ContainsKey(joystick.oemname))
                {
                    joystick.activecount = connected_joys_count[joystick.oemname];
                }
                items.Add(joystick);
            }
        }

        void dataGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender != null)
            {
                DataGrid grd = sender as DataGrid;
                // Only a single selected row counts as a choice; selected_joystick and cancelled
                // are set before Close so they are ready when the window has closed.
                if (grd != null && grd.SelectedItems != null && grd.SelectedItems.Count == 1)
                {
                    JoystickEntry ent = (JoystickEntry)grd.SelectedItem;
                    selected_joystick = ent;
                    cancelled = false;
                    this.Close();
                }
            }
        }
    }
}
