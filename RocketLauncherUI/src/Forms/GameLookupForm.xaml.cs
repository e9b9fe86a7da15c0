/*
 * Lists the games in the given collection in a grid and lets the user pick one by double-clicking
 * a row. Typing in the filter box narrows the grid to games whose name or description contains the
 * typed text, ignoring case. The collection itself is never changed; only its default view is
 * filtered. The caller reads selected_game, selected_gameXML and cancelled after the window
 * closes. Closing also clears the filter, so the collection's default view is left showing every
 * game.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Data;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for GameLookupForm.xaml
    /// </summary>
    public partial class GameLookupForm : Window
    {

        public ObservableCollection<GameXml> items;

        string _selected_game;
        public string selected_game { get { return _selected_game; } set { _selected_game = value; } }

        GameXml _selected_gameXML;
        public GameXml selected_gameXML { get { return _selected_gameXML; } private set { _selected_gameXML = value; } }

        bool _cancelled;
        public bool cancelled { get { return _cancelled; } set { _cancelled = value; } }


        public GameLookupForm(ObservableCollection<GameXml> items)
        {
            // Starts as true, so closing the window in any way other than a double-click selection
            // reports a cancellation to the caller.
            cancelled = true;

            this.items = items;
            // Set before InitializeComponent so that bindings created while the XAML loads already
            // resolve against this window's public members.
            this.DataContext = this;
            InitializeComponent();

            // Has to run after InitializeComponent, because it uses pnlInfo, which exists only
            // once the XAML has loaded.
            initInfoPanel();

            // Databinding Source
            grdLookup.ItemsSource = items;

        }

        private void initInfoPanel()
        {
            System.Windows.Documents.FlowDocument flDoc = new System.Windows.Documents.FlowDocument();

            System.Windows.Documents.Paragraph par1 = new System.Windows.Documents.Paragraph();
            par1.Inlines.Add(new System.Windows.Documents.Run("Below you'll find a listing with all the games currently on this system's database. Double click on a game to select it."));

            System.Windows.Documents.Paragraph par2 = new System.Windows.Documents.Paragraph();
            par2.Inlines.Add(new System.Windows.Documents.Run("You can search by game name or description by typing the desired name in the search text field. Click on the column headers to sort the records by that field."));

            // Add paragraphs into the FlowDocument.
            flDoc.Blocks.Add(par1);
            flDoc.Blocks.Add(par2);

            pnlInfo.setFlowDoc(flDoc);
        }

        private void grdLookup_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender != null)
            {

                DataGrid grid = sender as DataGrid;

                // Only a single selected row counts; with no row or several rows selected, the
                // double-click does nothing and the window stays open.
                if (grid != null && grid.SelectedItems != null && grid.SelectedItems.Count == 1)
                {
                    GameXml row = (GameXml)grid.SelectedItem;

                    // The results are stored and cancelled is cleared before Close, so the caller
                    // can read them once the window has closed.
                    selected_gameXML = row;
                    selected_game = row.name;
                    cancelled = false;
                    this.Close();
                }

            }
        
        }

        public void ApplyFilters()
        {
            // Works on the default view of the grid's source, so the filter changes what the grid
            // shows without adding or removing items in the collection.
            ICollectionView dataView = CollectionViewSource.GetDefaultView(grdLookup.ItemsSource);

            if (dataView != null)
            {
                // Assigning Filter makes the view run FilterPredicate again for every item, so
                // each call refreshes the listing against the current text.
                dataView.Filter = new Predicate<object>(FilterPredicate);
            }
        }

        private bool FilterPredicate(object item)
        {
            GameXml trm = item as GameXml;

            // Only trailing whitespace is trimmed: "zel  " becomes "zel", but leading spaces stay
            // part of the search. Empty text matches every game, because Contains("") is true.
            string filter = txtFilter.Text.TrimEnd();

            // Both sides are upper-cased to get a case-insensitive substring match. For example,
            // filter "zel" becomes "ZEL", which matches a name such as "The Legend of Zelda". A
            // game is kept if either its name or its description matches.
            bool retValue =
                trm.name.ToUpper().Contains(filter.ToUpper())
                || trm.description.ToUpper().Contains(filter.ToUpper());

            return retValue;
        }
        private void txtFilter_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // KeyUp fires after the text box has taken the key, so the filter reads the text that
            // already includes it.
            ApplyFilters();
        }

        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            txtFilter.Text = "";

            // Removing the predicate from the default view means that later uses of the same
            // collection see every game again, not the last search result.
            ICollectionView dataView = CollectionViewSource.GetDefaultView(grdLookup.ItemsSource);
            if (dataView != null)
            {
                dataView.Filter = null;
            }
        }

    }
}
