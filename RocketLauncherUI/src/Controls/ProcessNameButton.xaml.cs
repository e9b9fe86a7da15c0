using System;
using System.Windows;
using System.Windows.Controls;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for ProcessNameButton.xaml
    /// Finds the process name for the value named by TargetObject (section) and TargetProperty
    /// (key). The embedded btLookupFilename lets the click handler browse for the executable
    /// instead.
    /// </summary>
    public partial class ProcessNameButton : UserControl
    {
        public event EventHandler btnClickHandler;

        public string TargetObject { get; set; }
        public string TargetProperty { get; set; }
        public object taggedObject { get; set; }

        public ProcessNameButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces any handler already attached rather than adding one.
        /// </summary>
        public void setClickHander(EventHandler evt)
        {
            btnClickHandler = evt;
        }

        /// <summary>
        /// Sets up the embedded file lookup with this button's target and tag, so its handler
        /// writes the chosen file name to the same key. TargetObject, TargetProperty and
        /// taggedObject must be set before this is called.
        /// </summary>
        public void initLookupButton(EventHandler lookupClick, string defaultFilter, string defaultExtension)
        {
            btLookupFilename.SearchMode = LookupButton.FILE;
            btLookupFilename.TargetObject = TargetObject;
            btLookupFilename.TargetProperty = TargetProperty;
            btLookupFilename.taggedObject = taggedObject;
            btLookupFilename.DefaultFilter = defaultFilter;
            btLookupFilename.DefaultExtension = defaultExtension;
            btLookupFilename.FileNameOnly = true;
            btLookupFilename.setClickHander(lookupClick);
        }

        /// <summary>
        /// Sender is this control, so the handler can read the target fields.
        /// </summary>
        protected void btn_Click(object sender, RoutedEventArgs e)
        {
            if (btnClickHandler != null)
                btnClickHandler(this, e);
        }
    }
}
