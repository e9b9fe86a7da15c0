/*
 * Keeps the state of an INI-backed settings object that WPF bindings can watch through
 * INotifyPropertyChanged. It holds the INI file handle, a property-changed delegate, a base folder
 * and file name, one observable string list and thirty-two observable lists of combo-box items.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini {
    public partial class RocketLauncherIni : INotifyPropertyChanged {
        const string USE_GLOBAL = "use_global";

        /// <summary>
        /// Like every field here without an initializer, this stays null until something assigns
        /// it.
        /// </summary>
        IniFile inif;

        /// <summary>
        /// Holds a PropertyChangedEventHandler delegate; it is null while nothing has been assigned
        /// to it.
        /// </summary>
        PropertyChangedEventHandler propertyChangedHandler;
        string basefolderValue;
        string filenameValue;
        /// <summary>
        /// ObservableCollection raises CollectionChanged when items are added or removed. A bound
        /// list therefore updates when its contents change, but replacing the collection itself
        /// gives no such notice.
        /// </summary>
        ObservableCollection<string> stringList;
        /// <summary>
        /// All thirty-two combo lists share one item type, ComboBoxItemString, and no order or link
        /// between them is set here.
        /// </summary>
        ObservableCollection<ComboBoxItemString> comboList01;
        ObservableCollection<ComboBoxItemString> comboList02;
        ObservableCollection<ComboBoxItemString> comboList03;
        ObservableCollection<ComboBoxItemString> comboList04;
        ObservableCollection<ComboBoxItemString> comboList05;
        ObservableCollection<ComboBoxItemString> comboList06;
        ObservableCollection<ComboBoxItemString> comboList07;
        ObservableCollection<ComboBoxItemString> comboList08;
        ObservableCollection<ComboBoxItemString> comboList09;
        ObservableCollection<ComboBoxItemString> comboList10;
        ObservableCollection<ComboBoxItemString> comboList11;
        ObservableCollection<ComboBoxItemString> comboList12;
        ObservableCollection<ComboBoxItemString> comboList13;
        ObservableCollection<ComboBoxItemString> comboList14;
        ObservableCollection<ComboBoxItemString> comboList15;
        ObservableCollection<ComboBoxItemString> comboList16;
        ObservableCollection<ComboBoxItemString> comboList17;
        ObservableCollection<ComboBoxItemString> comboList18;
        ObservableCollection<ComboBoxItemString> comboList19;
        ObservableCollection<ComboBoxItemString> comboList20;
        ObservableCollection<ComboBoxItemString> comboList21;
        ObservableCollection<ComboBoxItemString> comboList22;
        ObservableCollection<ComboBoxItemString> comboList23;
        ObservableCollection<ComboBoxItemString> comboList24;
        ObservableCollection<ComboBoxItemString> comboList25;
        ObservableCollection<ComboBoxItemString> comboList26;
        ObservableCollection<ComboBoxItemString> comboList27;
        ObservableCollection<ComboBoxItemString> comboList28;
        ObservableCollection<ComboBoxItemString> comboList29;
        ObservableCollection<ComboBoxItemString> comboList30;
        ObservableCollection<ComboBoxItemString> comboList31;
        ObservableCollection<ComboBoxItemString> comboList32;

        /// <summary>
        /// The getter and setter only pass through to the backing field, so a change here raises no
        /// property-changed notice.
        /// </summary>
        string basefolder {
            get => basefolderValue;
            set => basefolderValue = value;
        }

        string filename {
            get => filenameValue;
            set => filenameValue = value;
        }
    }
}
