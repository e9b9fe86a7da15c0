/*
 * Lets the user pick a system name from the given list by double-clicking a row, or return an
 * empty name through the clear button. cancelled starts as true, so closing the window any other
 * way reports a cancellation. Unlike the game lookup, this window has no filtering.
 */
using System.Collections.Generic;
using System.Windows;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for SystemLookupForm.xaml
    /// </summary>
    public partial class SystemLookupForm : Window
    {
        public List<GameSystem> items;
        string _selected_system;
        public string selected_system { get { return _selected_system; } set { _selected_system = value; } }

        bool _cancelled;
        public bool cancelled { get { return _cancelled; } set { _cancelled = value; } }

        public SystemLookupForm(List<GameSystem> items)
        {
            cancelled = true;

            this.items = items;
            this.DataContext = this;
            InitializeComponent();

            // Databinding Source
            grdLookup.ItemsSource = items;
        }

        private void grdLookup_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender != null)
            {

                System.Windows.Controls.DataGrid grid = sender as System.Windows.Controls.DataGrid;

                // With no row or several rows selected, the double-click is ignored and the window
                // stays open.
                if (grid != null && grid.SelectedItems != null && grid.SelectedItems.Count == 1)
                {
                    GameSystem row = (GameSystem)grid.SelectedItem;

                    selected_system = row.name;
                    cancelled = false;
                    this.Close();
                }

            }
        
        }

        public void HideClearButton()
        {
            // Hidden keeps the button's layout space, unlike Collapsed. Afterwards, the only way
            // to close with a result is a double-click selection.
            this.btClear.Visibility = System.Windows.Visibility.Hidden;
        }

        private void Button_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clearing counts as a successful result rather than a cancellation: the caller sees
            // cancelled as false and selected_system as an empty string.
            selected_system = "";
            cancelled = false;
            this.Close();
        }
    }
}
