/*
 * Shows a system's audit results in a grid and lets the user narrow them with a text search and an
 * existing/missing choice. The constructor binds the window to itself and builds the three filter
 * choices. It then wraps the caller's collection in its default collection view, with
 * GameFilterPredicate as the filter. The predicate reads the search box and combo box each time it
 * runs, so each control event calls ApplyFilters to refresh the view. Closing resets both controls
 * so the shared view shows every game again.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for SystemAuditResult.xaml
    /// </summary>
    public partial class SystemAuditResult : Window
    {
        private ICollectionView games_view;
        private String systemName;
        public ObservableCollection<GameXml> items;
        public ObservableCollection<ComboBoxItemString> gameaudit_filter_options { get; set; }

        public SystemAuditResult(ObservableCollection<GameXml> items, String systemName)
        {
            this.items = items;
            this.systemName = systemName;

            //Filters
            gameaudit_filter_options = new ObservableCollection<ComboBoxItemString>();
            gameaudit_filter_options.Add(new ComboBoxItemString("", "All"));
            gameaudit_filter_options.Add(new ComboBoxItemString("Yes", "Existing Only"));
            gameaudit_filter_options.Add(new ComboBoxItemString("No", "Missing Only"));

            // Set before InitializeComponent so XAML bindings, such as the filter options list,
            // resolve against this window when it is built.
            this.DataContext = this;

            InitializeComponent();

            //Init Info Panel
            initInfoPanel();

            //Set start filter
            cboGameAuditFilter.SelectedIndex = 0;

            //Dispaly audit
            games_view = CollectionViewSource.GetDefaultView(items);
            // Selecting index 0 above raises SelectionChanged while games_view is still null,
            // which is why that handler checks for null. GetDefaultView hands the same view to
            // every caller for this collection, so this filter also applies to any other binding
            // to that default view.
            games_view.Filter = GameFilterPredicate;
            grdGames.ItemsSource = games_view;
        }

        /***
         * Init Info Panel
         ***/
        private void initInfoPanel()
        {
            // Builds a two-paragraph help text naming the system and hands it to the info panel;
            // it runs after InitializeComponent because pnlInfo is created there.
            FlowDocument doc = new FlowDocument();
            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("Below you'll find a listing with the result of the audit for " + systemName + "."));
            Paragraph p2 = new Paragraph();
			p2.Inlines.Add(new Run("Auditing tries to match roms against your XML file names ONLY! It will not take in consideration any rom mapping settings you might have defined. Also be aware that if you have skipchecks enabled, just because a rom cannot be found doesn't mean the game won't launch."));
            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);
            pnlInfo.setFlowDoc(doc);
        }

        /***
         * Apply all the filters
         ***/
        public void ApplyFilters()
        {
            // Refresh re-runs GameFilterPredicate on every item, and the predicate reads the
            // controls live, so nothing needs to be passed in.
            games_view.Refresh();
        }

        /***
        * Predicate Function for the games datagrid
        ***/
        private bool GameFilterPredicate(object item)
        {
            GameXml game = item as GameXml;
            // Only trailing spaces are trimmed, so leading spaces typed in the search box still
            // have to match.
            String searchText = txtFilterGames.Text.TrimEnd();
            String searchAudit = "";
            ComboBoxItemString searchAuditCBI = (ComboBoxItemString)cboGameAuditFilter.SelectedItem;
            // searchAudit stays empty, meaning no audit filtering, when nothing is selected or the
            // selected option's ValueString is empty; otherwise it holds that option's KeyString.
            if (searchAuditCBI != null && searchAuditCBI.ValueString.Length > 0) searchAudit = searchAuditCBI.KeyString;

            //Audit
            Boolean audited = (searchAudit.Length == 0) || (game.found.ToUpper().Length == 0 || game.found.ToUpper().CompareTo(searchAudit.ToUpper()) == 0);

            //Search Box
            Boolean search = (game.name.ToUpper().Contains(searchText.ToUpper()) || game.description.ToUpper().Contains(searchText.ToUpper())) && audited;
            // A game passes when its name or description contains the search text, ignoring case,
            // and it passed the audit test. An empty box matches everything, and a game with an
            // empty found value passes any audit choice. Example: with key "No", a game found "no"
            // passes and one found "Yes" does not.
            return search;
        }

        /***
         * Events
         ***/
        private void txtFilterGames_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Runs on each key release so the grid follows the typing.
            ApplyFilters();
        }

        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Reset the filters
            txtFilterGames.Text = "";
            // The filter stays attached to the collection's default view after this window closes.
            // Because the first option always leaves searchAudit empty and empty text matches
            // every game, this reset makes the filter pass every item.
            cboGameAuditFilter.SelectedIndex = 0;
            ApplyFilters();
        }

        private void cboGameAuditFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Null while the constructor sets the initial selection, before the view exists.
            if (games_view != null) ApplyFilters();
        }

        /***
         * Export System Audit
         ***/
        private void ExportSystemAudit(object sender, RoutedEventArgs e)
        {
            if (games_view != null)
            {
                // SourceCollection is the unfiltered collection, so the export covers every
                // audited game whatever the current filters; nothing opens for an empty list.
                ObservableCollection<GameXml> items = (ObservableCollection<GameXml>)games_view.SourceCollection;
                if (items != null && items.Count > 0)
                {
                    AuditExportForm auditExport = new AuditExportForm(systemName, items);
                    // Owned and modal, so this window waits until the export form is closed.
                    auditExport.Owner = this;
                    auditExport.ShowDialog();
                }
            }
        }
    }
}
