/*
 * Lists the emulators attached to one module and launches whichever one the user double-clicks.
 * The caller supplies the collection, and cancelled and selected_emulator report the outcome. A
 * double-click on exactly one row records that row and clears cancelled. It then closes the window
 * only if BaseWindow.LaunchEmulator returns true.
 */
using log4net;
using RocketLauncher.UI.Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for EmulatorLaunchingForm.xaml
    /// </summary>
    public partial class EmulatorLaunchingForm : Window
    {
        /// <summary>
        /// Holds the same collection instance the caller passed in, not a copy.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Emulator> items { get; private set; }
        public Emulator selected_emulator { get; set; }
        public bool cancelled { get; set; }

        public EmulatorLaunchingForm(System.Collections.ObjectModel.ObservableCollection<Emulator> items)
        {
            // Stays true unless a row is double-clicked, so closing the window by any other means
            // reports a cancel.
            this.cancelled = true;
            this.items = items;

            DataContext = this;
            InitializeComponent();
            initInfoPanel();
        }
        
        /**
         * Default "help text" that shows up in the info panel of this form.
         **/
        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("This module has more than one emulator attached to it, therefore below you will find a list of all emulators attached to the selected module. Double click the one" +
                                   " you want to launch."));
            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("Make sure you have the emulator properly configured under the Emulators tab first, namely it's path and CLI options or GUI path if needed."));
            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);
            pnlInfo.setFlowDoc(doc);
        }

        private void dataGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender != null)
            {
                System.Windows.Controls.DataGrid grid = sender as System.Windows.Controls.DataGrid;
                // With no row or several rows selected, the double-click does nothing.
                if (grid != null && grid.SelectedItems != null && grid.SelectedItems.Count == 1)
                {
                    Emulator emu = (Emulator)grid.SelectedItem;
                    selected_emulator = emu;
                    cancelled = false;

                    // The selection is recorded before launching, so a failed launch leaves the
                    // window open with cancelled already false.
                    bool launchOk = BaseWindow.LaunchEmulator(emu);
                    if (launchOk)
                    {
                        Close();
                    }
                }
            }
        }

    }
}
