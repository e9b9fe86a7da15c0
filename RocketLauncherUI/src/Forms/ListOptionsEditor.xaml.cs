using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for ListOptionsEditor.xaml
    /// </summary>
    public partial class ListOptionsEditor : Window, INotifyPropertyChanged
    {
        //These are the dynamic lists in string format
        private string currentValues, defaultValues;

        public bool isGlobalSystem { get; set; }

        //If no new options can be typed into the current list then staticList will be true
        private bool staticList;

        //Holds the actual lists
        public ObservableCollection<ListOptionItem> currentList = new ObservableCollection<ListOptionItem>();
        public ObservableCollection<ListOptionItem> defaultList = new ObservableCollection<ListOptionItem>();





        public ObservableCollection<ListOptionItem> defaultFilteredList = new ObservableCollection<ListOptionItem>();








        /// <summary>
        /// Both strings must be non-null, since they are split and lower-cased without checks.
        /// Options are separated by '|', e.g. "a|b|c".
        /// </summary>
        public ListOptionsEditor(string currentValues, string defaultValues, bool staticList, bool isGlobalSystem)
        {


            this.currentValues = currentValues;

            this.defaultValues = defaultValues;

            this.staticList = staticList;

            this.isGlobalSystem = isGlobalSystem;


            //We take the values provided by the UI Options and separate them in to two lists
            //current list and default list
            setupLists();

            // DataContext is set before InitializeComponent so the chkUseGlobal binding finds
            // UseGlobal when the XAML loads.
            this.DataContext = this;

            InitializeComponent();

            //init the infopanel
            initInfoPanel();

            // The grids only exist after InitializeComponent, so their sources are attached here
            // and not in setupLists.
            grdCurrent.ItemsSource = currentList;

            grdAvailable.ItemsSource = defaultFilteredList;

            //If no new options can be typed into the current list, staticList will be true 
            //thus, hide the fields to add new options
            if (staticList) {
                txtNewOption.Visibility = Visibility.Collapsed;
                btNewOption.Visibility = Visibility.Collapsed;
            }

            //Disable the useGlobal checkbox if we are editing the global system
            if (isGlobalSystem)
            {
                chkUseGlobal.IsEnabled = false;
            }
            else
            {
                // Only a value that is exactly "use_global" (any case) ticks the box. Going
                // through the property raises PropertyChanged, so the two-way binding shows it.
                if (currentValues.ToLower().CompareTo("use_global") == 0)
                {
                    UseGlobal = true;
                }
            }
        }

        /// <summary>
        /// Transform the strings (currentValues and defaultValues) passed to this form, into lists
        /// </summary>
        private void setupLists()
        {
            //take the current values list and separate it into individual options
            var temp = currentValues.Split('|');

            foreach (var item in temp)
            {
                // A "use_global" entry anywhere in the string is dropped, so it never appears as
                // an option to reorder.
                if (item.ToLower().CompareTo("use_global") != 0)
                    currentList.Add(new ListOptionItem(item));
            }

            //take the default values list and separate it into individual options
            temp = defaultValues.Split('|');

            foreach (var item in temp)
            {
                // defaultList keeps every default, unfiltered. RemoveFromList uses it to decide
                // whether a removed item goes back to the right-hand list.
                defaultList.Add(new ListOptionItem(item));

                //only add an item to the default list if it isn't already in the current list
                if (!listContains(item, currentList))
                {
                    // The match is case-insensitive: with current "Foo", a default "FOO" is not
                    // offered on the right.
                    defaultFilteredList.Add(new ListOptionItem(item));
                }
            }

            defaultFilteredList.Sort();

        }


        /// <summary>
        /// Case-insensitive name match, shared by every duplicate check in this form.
        /// </summary>
        private bool listContains(string val, Collection<ListOptionItem> list)
        {
            foreach (var item in list)
            {
                if (item.name.ToUpper().CompareTo(val.ToUpper()) == 0)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Add an item from the default list to the current list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddToList(object sender, RoutedEventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the click does nothing.
            ListOptionItem listItem = (ListOptionItem)grdAvailable.SelectedItem;
            if(listItem !=null )
            {
                if (!listContains(listItem.name, currentList))
                {
                    var temp = new ListOptionItem(listItem.name);
                    currentList.Add(temp);

                    //remove the newly added item from the deafaultlist
                    defaultFilteredList.Remove(listItem);
                }
                else
                {
                    MessageBox.Show("Item " + listItem.name + " is already in the list", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }


        /// <summary>
        /// Remove an item from the current list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveFromList(object sender, RoutedEventArgs e)
        {
            ListOptionItem listItem = (ListOptionItem)grdCurrent.SelectedItem;
            if (listItem != null)
            {

                // An item already shown on the right is left where it is, so the available list
                // never gets a duplicate.
                if (!listContains(listItem.name, defaultFilteredList))
                {

                    // Typed options that are not defaults are simply discarded on removal, not
                    // offered on the right.
                    if (listContains(listItem.name, defaultList))
                    {
                        //We are removing an item that existed in the default list so we need to add it back since it was filtered
                        var temp = new ListOptionItem(listItem.name);
                        defaultFilteredList.Add(temp);
                        // Sorted again after each insertion so the available list keeps the same
                        // order setupLists gave it.
                        defaultFilteredList.Sort();
                    }

                    currentList.Remove(listItem);
                  
                }

            }
        }


        /// <summary>
        /// Check if lists contains any item and returns it in string format
        /// The string can either contain the use_global parameter or a list of items
        /// </summary>
        /// <returns></returns>
        public string getSelectedValue()
        {

            // For the global system the checkbox is disabled and ignored, so the list is always
            // returned.
            if (!isGlobalSystem && chkUseGlobal.IsChecked.Value)
            {
                return "use_global";
            }
            else
            {
                // Joins in display order, e.g. ["a","b"] gives "a|b"; an empty list gives "".
                // "use_global" is never added back here.
                string items = "";

                foreach (var item in currentList)
                {
                    items += item.name + "|";
                }
                //in case we didn't select anything we don't want a trailing | so let's remove it
                if (items.Length > 0)
                    items = items.Substring(0, items.Length - 1);

                return items;
            }
        }

        private void initInfoPanel() {

            FlowDocument mainFlowDocument = new FlowDocument();
            Paragraph paragraph1 = new Paragraph();
            paragraph1.Inlines.Add(new Run("You can configure the list below, at the right you have a list with all the currently available options use the left and right arrows to add/remove options to the current list."));
            Paragraph paragraph2 = new Paragraph();
            paragraph2.Inlines.Add(new Run("Use the Up and Down buttons on the left list to move an item up and down. If a list can have customizable content you'll see a text field below the Current List items where you can type an option name and add it to the list."));
            mainFlowDocument.Blocks.Add(paragraph1);           
            mainFlowDocument.Blocks.Add(paragraph2);
            pnlInfo.setFlowDoc(mainFlowDocument);

        }


        #region INotifiedProperty

        // Update fields and perform operations on field update



        private bool _UseGlobal;
        public bool UseGlobal
        {
            get
            {
                return _UseGlobal;
            }
            set
            {
                // Fires only on a real change, so the binding is not notified twice with the same
                // value.
                if (this._UseGlobal != value)
                {
                    this._UseGlobal = value;

                    this.OnPropertyChanged(new PropertyChangedEventArgs("UseGlobal"));
                }
            }
        }

        // Update property when underlying members update
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copied to a local so the handler cannot become null between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion




        private void MoveUp(object sender, RoutedEventArgs e)
        {
            ListOptionItem listItem = (ListOptionItem)grdCurrent.SelectedItem;
            if (listItem != null)
            {
                var index = currentList.IndexOf(listItem);

                // Also covers IndexOf returning -1.
                if (index <= 0)
                {
                    MessageBox.Show(listItem.name + " is already at the top of the list", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {

                    Swap(currentList, index, index - 1);
                    // Swap replaces items through the indexer, which can clear the grid's
                    // selection, so it is restored for repeated Up/Down clicks.
                    grdCurrent.SelectedItem = listItem;
                }

            }
        }

        private void MoveDown(object sender, RoutedEventArgs e)
        {
            ListOptionItem listItem = (ListOptionItem)grdCurrent.SelectedItem;
            if (listItem != null)
            {
                var index = currentList.IndexOf(listItem);

                if (index >= currentList.Count - 1)
                {
                    MessageBox.Show(listItem.name + " is already at the bottom of the list", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {

                    Swap(currentList, index, index + 1);
                    grdCurrent.SelectedItem = listItem;
                }

            }
        }

        /// <summary>
        /// Uses index assignment, so an ObservableCollection raises two Replace notifications, not
        /// a move.
        /// </summary>
        private static void Swap(IList<ListOptionItem> list, int indexA, int indexB)
        {
            ListOptionItem tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
        }

        private void AddNewOption(object sender, RoutedEventArgs e)
        {
            if (txtNewOption.Text.Length > 0) {

                var itemName = txtNewOption.Text.Trim();

                
                if (!listContains(itemName, currentList))
                {
                    // A name that is still available on the right must be moved from there, so one
                    // option never sits in both lists.
                    if (!listContains(itemName, defaultFilteredList))
                    {
                        var temp = new ListOptionItem(itemName);
                        currentList.Add(temp);
                        txtNewOption.Clear();
                    }
                    else {
                        MessageBox.Show("Item " + itemName + " belongs to the default list, so move it from the list at the right instead", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Item " + itemName + " is already added to the list", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

    }
}
