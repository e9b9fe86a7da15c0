// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Forms {
    /// <summary>
    ///   Interaction logic for ModuleLookupForm.xaml
    /// </summary>
    public partial class ModuleLookupForm {
        #region Properties

        /// <summary>
        /// Holds the modules shown in grdLookup. The search filter works on the default collection
        /// view of this same collection, so items are hidden without being removed.
        /// </summary>
        public ObservableCollection<Module> items;

        /// <summary>
        /// Set only when a single row is double-clicked. It holds that module's filename, not its
        /// display name.
        /// </summary>
        public string selected_module { get; set; }
        /// <summary>
        /// Starts as true and becomes false only on a double-click. Closing the window any other
        /// way reports a cancellation with selected_module left null.
        /// </summary>
        public bool cancelled { get; set; }
        private bool hideincompletemodules { get; set; }

        #endregion

        #region Constructors

        public ModuleLookupForm(string modulesfolder, bool filterModules, string system, bool hideincompletemodules) {
            cancelled = true;
            this.hideincompletemodules = hideincompletemodules;

            // The full listing comes from the shared ModuleLister instance for the given folder.
            // The loop below keeps only a subset of it.
            ObservableCollection<Module> temp = Util.ModuleLister.getInstance().getModuleListing(modulesfolder, false, false, true, hideincompletemodules, null);

            // Loop for filtering our data
            items = new ObservableCollection<Module>();

            foreach (Module mod in temp) {
                // Modules flagged notFound are always dropped. Test modules are dropped only when
                // hideincompletemodules is true, and with filterModules set a module must also
                // support the given system.
                if (!mod.notFound && (!hideincompletemodules || !mod.testModule)) {
                    if (filterModules) {
                        if (mod.supportsSystem(system)) {
                            items.Add(mod);
                        }
                    }
                    else {
                        items.Add(mod);
                    }
                }
            }

            // DataContext is set before InitializeComponent, so bindings declared in the XAML see
            // this form from the start.
            DataContext = this;

            InitializeComponent();

            initInfoPanel();

            // Assigned after InitializeComponent, because grdLookup only exists once the XAML has
            // loaded.
            grdLookup.ItemsSource = items;
        }

        private void initInfoPanel() {
            var flowDoc = new FlowDocument();

            var paragraph = new Paragraph();
            paragraph.Inlines.Add(new Run("Below you'll find a listing with all the modules currently installed on your system. If you selected \"Valid Emulator/Modules Only\" in the RocketLauncherUI tab only modules that are compatible with the currently selected system will be shown."));

            var paragraph1 = new Paragraph();
            paragraph1.Inlines.Add(new Run("You can search by module or emulator name by typing the desired name in the search text field. Click on the column headers to sort the records by that field."));

            flowDoc.Blocks.Add(paragraph);
            flowDoc.Blocks.Add(paragraph1);

            pnlInfo.setFlowDoc(flowDoc);
        }

        #endregion

        #region Methods

        private void dataGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (sender != null) {
                var grid = sender as DataGrid;
                // Acts only when exactly one row is selected, so a multi-row selection never picks
                // a module.
                if (grid != null && grid.SelectedItems != null && grid.SelectedItems.Count == 1) {
                    var mod = (Module) grid.SelectedItem;
                    selected_module = mod.filename;
                    cancelled = false;
                    Close();
                }
            }
        }

        #endregion

        #region Filters

        public void ApplyFilters() {
            // Assigning Filter on the view makes the grid re-evaluate every row. That lets each
            // keystroke reapply the current search text.
            ICollectionView view = CollectionViewSource.GetDefaultView(grdLookup.ItemsSource);
            if (view != null) {
                view.Filter = FilterPredicate;
            }
        }

        private bool FilterPredicate(object item) {
            var m = item as Module;
            // Only trailing whitespace is removed, and case is ignored through ToUpper. An empty
            // box matches every module, since Contains("") is true. Typing "mame" keeps any module
            // whose name or emu contains "MAME".
            string filterText = txtFilter.Text.TrimEnd();
            bool toReturn = m.name.ToUpper().Contains(filterText.ToUpper()) || m.emu.ToUpper().Contains(filterText.ToUpper());
            return toReturn;
        }

        #endregion

        /// <summary>
        /// Runs on every key release, so the grid narrows as the user types.
        /// </summary>
        private void txtFilter_KeyUp(object sender, KeyEventArgs e) {
            ApplyFilters();
        }
    }
}
