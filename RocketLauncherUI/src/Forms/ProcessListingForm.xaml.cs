/*
 * Shows candidate processes for a game and lets the user pick one. Double-clicking a row stores
 * its name and closes the window. The test button stores the name and only hides the window, and
 * for GLOBAL that button is hidden and disabled. Pruning drops every listed process whose id is
 * currently running. After the window goes away, the caller reads selected_process, cancelled and
 * testing to see what happened.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using log4net;
using System.Reflection;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for ProcessListingForm.xaml
    /// </summary>
    public partial class ProcessListingForm : Window
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string system;
        private string romname;

        /// <summary>
        /// Bound to the grid; pruning removes from this collection, not from the list passed in.
        /// </summary>
        public ObservableCollection<ProcessData> items { get; private set;}
        public String selected_process { get; set; }
        public bool cancelled { get; private set; }
        public bool testing { get; set; }
        public ProcessListingForm(List<ProcessData> items, string system, string romname)
        {
            // Starts as true so that closing the window without choosing reports a cancel.
            cancelled = true;
            testing = false;
            this.system = system;
            this.romname = romname;
            this.items = new ObservableCollection<ProcessData>(items);

            this.DataContext = this;
            InitializeComponent();

            initInfoPanel();
            
            if (this.isGlobalSystem())
            {
                this.btTestLaunching.Visibility = Visibility.Collapsed;
                this.btTestLaunching.IsEnabled = false;
            }
        }

        private void initInfoPanel()
        {
            FlowDocument fd = new FlowDocument();
            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("Below is the list of the best candidate processes for your game. RLUI was not able to determine automatically which process to use so please double click the desired process and test launching the game through RLUI."));

            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("If it's still not working properly try using a different process."));

            Paragraph p3 = new Paragraph();
            p3.Inlines.Add(new Run("As an extra help to detect the processes related to your game, after you see the process list in the screen make sure your game is not running and press the 'Prune Running Processes' button. This will remove all processes that are still running from the list, since those obviously won't be related to your game."));

            fd.Blocks.Add(p1);
            fd.Blocks.Add(p2);
            fd.Blocks.Add(p3);

            this.pnlInfo.setFlowDoc(fd);
        }

        void dataGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(sender != null)
            {
                // Acts only when exactly one row is selected. The pick is final: testing is
                // cleared and the window closes.
                var item = sender as DataGrid;
                // Acts only on exactly one selected row, whose item is the ProcessData.
                if(item != null && item.SelectedItems != null && item.SelectedItems.Count == 1)
                {
                    ProcessData selectedProcess = (ProcessData)item.SelectedItem;
                    this.selected_process = selectedProcess.name;
                    this.testing = false;
                    this.cancelled = false;
                    Close();
                }
            }
        }

        private void PruneRunningProcesses(object sender, RoutedEventArgs e)
        {
            List<String> runningpids = new List<string>();
            Process[] processlist = Process.GetProcesses();
            foreach (var p in processlist)
            {
                // Pids are turned into strings because ProcessData ids are compared as strings.
                runningpids.Add("" + p.Id);
            }

            // Matches are collected first and removed afterwards, since removing from a collection
            // while enumerating it throws.
            List<ProcessData> itemsToRemove = new List<ProcessData>();
            foreach (ProcessData item in this.items)
            {
                if (runningpids.Contains(item.id))
                {
                    itemsToRemove.Add(item);
                }
            }

            foreach (ProcessData item in itemsToRemove)
            {
                items.Remove(item);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on "GLOBAL".
        /// </summary>
        private bool isGlobalSystem()
        {
            return (this.system.CompareTo("GLOBAL") == 0);
        }

        private void TestLaunching(object sender, RoutedEventArgs e)
        {
            if(sender != null && this.isGlobalSystem() == false)
            {
                if (this.grdLookup != null && this.grdLookup.SelectedItems != null && this.grdLookup.SelectedItems.Count == 1)
                {
                    var dt = this.grdLookup.SelectedItem;
                    if (dt is ProcessData)
                    {
                        ProcessData selectedProcess = (ProcessData)dt;
                        this.selected_process = selectedProcess.name;
                        this.cancelled = false;
                        this.testing = true;
                        // Hides instead of closing: a closed WPF window cannot be shown again,
                        // while a hidden one keeps its list and state.
                        this.Hide();
                    }
                }
                else
                {
                    // Shown when the grid has no single selected row, including when several rows
                    // are selected.
                    MessageBoxResult rc = MessageBox.Show("No Process selected on the list", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
    }
}
