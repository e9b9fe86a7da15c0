/*
 * Lets the user pick one emulator from a grid filtered by typed text, or clear the choice. The
 * constructor copies the caller's list into an ObservableCollection, calls SortCollection on it,
 * binds it to grdLookup and installs FilterPredicate on the grid's default collection view. Each
 * key release in txtFilter reapplies the filter. A double-click on one row, or the clear button,
 * sets cancelled to false and closes the window, with selected_emulator holding that row or null.
 */
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for EmulatorLookupForm.xaml
    /// </summary>
    public partial class EmulatorLookupForm : Window
    {
        public System.Collections.ObjectModel.ObservableCollection<Emulator> items;
        public Emulator selected_emulator { get; set; }  
        public bool cancelled { get; set; }

        public EmulatorLookupForm(List<Emulator> items, bool showContextCheckbox)
        {
            this.cancelled = true;
            // A new collection is built from the list, so the SortCollection call below acts on
            // this copy rather than on the caller's list.
            this.items = new System.Collections.ObjectModel.ObservableCollection<Emulator>(items);
            this.items.SortCollection(false);
            DataContext = this;

            InitializeComponent();
            chkContext.Visibility = (showContextCheckbox ? Visibility.Visible : Visibility.Collapsed);

            grdLookup.ItemsSource = this.items;
            ApplyFilters();
        }

        private void dataGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender != null)
            {
                System.Windows.Controls.DataGrid grid = sender as System.Windows.Controls.DataGrid;
                if (grid != null && grid.SelectedItems != null && grid.SelectedItems.Count == 1)
                {
                    Emulator emu = (Emulator)grid.SelectedItem;
                    selected_emulator = emu;
                    cancelled = false;
                    this.Close();
                }
            }
        }

        /**
         * Invoked to filter records in the grid.
         **/
        public void ApplyFilters()
        {
            ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(grdLookup.ItemsSource);
            // Assigning Filter makes the view re-run FilterPredicate over every item, which is why
            // each key release calls this method.
            if (view != null) view.Filter = FilterPredicate;
        }

        /**
         * Evaluation of each item row to check if it should be filtered out based on text written by the user.
         **/
        private bool FilterPredicate(object item)
        {
            Emulator system = item as Emulator;
            // Trailing spaces are dropped, and both sides are upper-cased, so the match ignores
            // case. For example, "ab " matches a name "CaBle", and an empty filter matches every
            // name.
            string filter = txtFilter.Text.TrimEnd();
            Boolean filteredIn = (system.name.ToUpper().Contains(filter.ToUpper()));
            return filteredIn;
        }

        public void setClearButtonVisible(Boolean visible)
        {
            btClear.Visibility = (visible ? Visibility.Visible : Visibility.Collapsed);
        }

        private void ClearEmulator(object sender, RoutedEventArgs e)
        {
            // A null selection with cancelled set to false distinguishes clearing the choice from
            // cancelling.
            selected_emulator = null;
            cancelled = false;
            this.Close();
        }

        private void txtFilter_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ApplyFilters();
        }
    }
}
