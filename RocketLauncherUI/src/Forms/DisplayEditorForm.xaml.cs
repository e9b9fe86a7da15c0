/*
 * Edits a display setting string that is either the word "use_global" or a list of entries joined
 * by '&', each parsed into a DisplayInfo. The constructor parses the string into the observable
 * items list, makes the window its own binding source and selects the first entry. The add and
 * delete handlers change the list, and getDisplayString turns the list back into the string form.
 * textFieldsEnabled depends on both the use-global flag and the grid's selection, so the code that
 * changes either one raises a change notice for it by hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using log4net;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Controls;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Lógica de interacción para DisplayEditorForm.xaml
    /// </summary>
    public partial class DisplayEditorForm : Window, INotifyPropertyChanged
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string system = null;
        private string game = null;
        private bool _useGlobal = false;

        /// <summary>
        /// True only when the system name is "GLOBAL" in any letter case; a null system gives
        /// false.
        /// </summary>
        public bool globalSystem { get; set; }

        public bool useGlobal
        {
            get { return _useGlobal; }
            set
            {
                // Notices go out only on a real change, and textFieldsEnabled is raised as well
                // because its value is derived from this flag.
                if (_useGlobal != value)
                {
                    _useGlobal = value;
                    OnPropertyChanged("useGlobal");
                    OnPropertyChanged("textFieldsEnabled");
                }
            }
        }

        public bool textFieldsEnabled
        {
            get
            {
                return (!useGlobal) && (grdLookup.SelectedItem != null);
            }
        }

        public ObservableCollection<DisplayInfo> items = new ObservableCollection<DisplayInfo>();

        public DisplayEditorForm(string system, string game, string data)
        {
            this.system = system;
            this.game = game;
            this.globalSystem = system != null && system.Equals("GLOBAL", StringComparison.InvariantCultureIgnoreCase);
            // data must not be null; "use_global" is compared ignoring case.
            this.useGlobal = data.Equals("use_global", StringComparison.InvariantCultureIgnoreCase);
            fillItemsList(data);
            // The DataContext is set before InitializeComponent so the XAML bindings find this
            // window as their source when they are created.
            this.DataContext = this;
            this.InitializeComponent();
            initInfoPanel();
            this.grdLookup.ItemsSource = items;
            // The first item is selected before textFieldsEnabled is raised, so the notice carries
            // a value that includes the new selection.
            if (items.Count() > 0)
            {
                selectItemOnGrid(items[0]);
                OnPropertyChanged("textFieldsEnabled");
            }
        }

        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            Paragraph para = new Paragraph();
            para.Inlines.Add(new Run("Below you'll find a listing with all the current configured display settings. To edit a display, select it in the left grid and change its values at the right."));
            Paragraph para2 = new Paragraph();
            para2.Inlines.Add(new Run("If you want to delete a display or add a new one, use the add and remove buttons at the bottom of the grid."));
            doc.Blocks.Add(para);
            doc.Blocks.Add(para2);
            pnlInfo.setFlowDoc(doc);
        }

        private void fillItemsList(string data)
        {
            items.Clear();
            // An empty or whitespace-only string leaves the list empty.
            if (data.Trim().Length > 0)
            {
                // For example, "a&b" yields two entries, "a" and "b", each parsed on its own.
                string[] itemData = data.Split(new char[] { '&' });
                foreach (string dataEntry in itemData)
                {
                    try
                    {
                        DisplayInfo dInfo = new DisplayInfo(dataEntry);
                        items.Add(dInfo);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Error creating DisplayInfo", e);
                    }
                }
            }
        }

        public string getDisplayString()
        {
            string res = "";
            // The use-global flag overrides the list completely: the items stay in memory but none
            // are written out.
            if (useGlobal)
            {
                res = "use_global";
            }
            else
            {
                foreach (DisplayInfo item in items)
                {
                    // Entries with null or empty text are dropped from the output.
                    if (item.text != null && item.text.Length > 0)
                    {
                        res += item.text + "&";
                    }
                }
                // Removes the trailing '&', so items "a" and "b" give "a&b"; an empty list gives
                // "".
                if (res.Length > 0)
                    res = res.Substring(0, res.Length - 1);
            }
            return res;
        }

        private void AddNew(object sender, RoutedEventArgs e)
        {
            // A new entry is parsed from a fixed default string and selected at once so it can be
            // edited straight away.
            DisplayInfo dInfo = new DisplayInfo("1|640|480|32|60");
            items.Add(dInfo);
            selectItemOnGrid(dInfo);
            OnPropertyChanged("textFieldsEnabled");
        }

        private void DeleteItem(object sender, RoutedEventArgs e)
        {
            if (grdLookup.SelectedItem != null)
            {
                items.Remove(((DisplayInfo)grdLookup.SelectedItem));
            }
            // After a removal the first remaining item is selected; if none remain, nothing is
            // selected and textFieldsEnabled turns false.
            if (items.Count() > 0)
            {
                selectItemOnGrid(items[0]);
            }
            OnPropertyChanged("textFieldsEnabled");
        }

        private void selectItemOnGrid(DisplayInfo item)
        {
            grdLookup.SelectedItem = item;
            grdLookup.Focus();
            // Layout is updated before ScrollIntoView so an item that was just added has been laid
            // out when the grid scrolls to it.
            grdLookup.UpdateLayout();
            grdLookup.ScrollIntoView(grdLookup.SelectedItem);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string property)
        {
            // With no subscribers the event is null, so the check skips raising it.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
