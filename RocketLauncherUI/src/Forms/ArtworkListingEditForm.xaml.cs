/*
 * Edits one system's artwork label list, a pipe-separated string with one entry per artwork folder
 * that the current database plugin reports for the artwork type. The constructor parses the
 * incoming value and builds one grid row per folder, holding the folder name, a text box and a
 * checkbox. It then decides which of these controls can be edited. The special values use_global
 * and keepFileName set flags instead, and either flag locks every row. Checkbox changes and flag
 * changes re-run the same enablement logic. When the window closes, the flags or rows are turned
 * back into a string that the caller reads with getNewValue.
 */
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// This form is used to setup an artworklist string which contains the label names for all artwork types.
    /// If there's views are setup but are not supported by the selected system's frontend then put #disabled# (without quotes),
    /// which will prevent the artwork from loading on that frontend
    /// </summary>
    public partial class ArtworkListingEditForm : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Written in place of a row's label when its checkbox is unchecked; buildForm looks for
        /// the same text, ignoring case, when it reads a value back.
        /// </summary>
        private static string DISABLEDTEXT = "#disabled#";

        private ArtworkType artworkType;
        /// <summary>
        /// The value passed in is kept unchanged; parseOriginalValue reads it once, during
        /// construction.
        /// </summary>
        private string originalValue;
        /// <summary>
        /// Stays null until updateNewValue runs on closing.
        /// </summary>
        private string newValue;
        /// <summary>
        /// Compared with GLOBAL, ignoring case, to tell the global entry apart from a game system.
        /// </summary>
        private string systemName;
        private bool _UseGlobal = false;
        private bool _KeepFilename = false;
        /// <summary>
        /// Set once in the constructor. On the global entry the use_global flag is neither read
        /// from the input nor written to the result.
        /// </summary>
        public bool isGlobalSystem { set; get; }

        public bool UseGlobal
        {
            get { return _UseGlobal; }

            set
            {
                // Only a real change notifies and re-applies enablement. Setting it true locks
                // every row; setting it false unlocks rows by checkbox state unless KeepFilename
                // is still set. While parseOriginalValue runs, the control lists are still empty,
                // so this call has no effect yet.
                if (_UseGlobal != value)
                {
                    _UseGlobal = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("UseGlobal"));
                    setTextBoxesDisabled(this.SpecialSetting);
                }
            }
        }

        public bool KeepFilename
        {
            get { return _KeepFilename; }

            set
            {
                // Follows the same pattern as UseGlobal; either flag alone is enough to lock all
                // rows.
                if (_KeepFilename != value)
                {
                    _KeepFilename = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("KeepFilename"));
                    setTextBoxesDisabled(this.SpecialSetting);
                }
            }
        }

        /// <summary>
        /// True while either flag is set. The setter ignores its value, so this can only change
        /// through UseGlobal or KeepFilename.
        /// </summary>
        public bool SpecialSetting { get { return this.KeepFilename || this.UseGlobal; } private set { } }
        /// <summary>
        /// Computed each time from systemName, and always the opposite of isGlobalSystem.
        /// </summary>
        public bool isGameSystem { get { return !this.systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase); } }

        /// <summary>
        /// These are parallel lists: index i in each holds the text box and checkbox of the i-th
        /// artwork label. The enablement, save and check-change code all rely on that pairing.
        /// </summary>
        private List<TextBox> textBoxes = new List<TextBox>();
        private List<CheckBox> checkBoxes = new List<CheckBox>();

        /// <summary>
        /// Constructor: the functions' args help pre-populate the form and pass the value out
        /// </summary>
        /// <param name="artworkType"></param>
        /// <param name="value"></param>
        /// <param name="systemName"></param>
        public ArtworkListingEditForm(ArtworkType artworkType, string value, string systemName)
        {
            this.artworkType = artworkType;
            this.originalValue = value;
            this.systemName = systemName;
            this.isGlobalSystem = systemName.Equals("GLOBAL", StringComparison.OrdinalIgnoreCase);
            // The window is its own DataContext, so XAML bindings resolve against these
            // properties.
            this.DataContext = this;
            InitializeComponent();
            // buildForm must run before the final enablement call, because the control lists stay
            // empty until it fills them. The call after it applies any flag that parsing set.
            this.buildForm();
            this.setTextBoxesDisabled(this.SpecialSetting);
        }


        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            this.pnlInfo.ImageSource = "..\\Forms\\resources\\png\\ArtworkList.png";

            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("In this form you can configure the label text you want to display for each artwork type in the Pause menus."));
            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("At the left column you'll see a list of all the artwork folders you currently active frontend supports, at the right column type the text you want to show displayed on the label for that respective artwork."));
            Paragraph p3 = new Paragraph();
            p3.Inlines.Add(new Run("For instance if you have Boxart in a frontend folder named Artwork1 then type for instance Boxart in the text box near the label named Artwork1 and 'Boxart' will be displayed in the Pause menu for that artwork type."));
            Paragraph p4 = new Paragraph();
            p4.Inlines.Add(new Run("If you want to hide any of the labels from showing in the menu simply uncheck the checkbox near the respective field."));

            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);
            doc.Blocks.Add(p3);
            doc.Blocks.Add(p4);
            this.pnlInfo.setFlowDoc(doc);
        }


        private void setTextBoxesDisabled(bool forceDisable)
        {
            // Rows are editable only when the caller does not force a lock and no special flag is
            // set. Then every checkbox is enabled and each text box follows its checkbox.
            if (!forceDisable && !this.SpecialSetting)
            {
                List<int> checkedRows = new List<int>();
                for (int i = 0; i < this.checkBoxes.Count; i++)
                {
                    CheckBox chk = this.checkBoxes[i];
                    chk.IsEnabled = true;
                    if (chk.IsChecked.Value) //checked, so don't block anything
                        checkedRows.Add(i);
                }

                for (int i = 0; i < this.textBoxes.Count; i++)
                {
                    // A text box is enabled when its row is checked, or when no row is checked at
                    // all. For example, checks true,false,true enable boxes 0 and 2; all unchecked
                    // enables every box.
                    if (checkedRows.Count == 0 || checkedRows.Contains((i)))
                        this.textBoxes[i].IsEnabled = true;
                    else
                        this.textBoxes[i].IsEnabled = false;
                }
            }
            else
            {
                // In the locked state nothing in the rows can be edited, the checkboxes included.
                foreach (TextBox txt in this.textBoxes)
                    txt.IsEnabled = false;
                foreach (CheckBox chk in this.checkBoxes)
                    chk.IsEnabled = false;
            }
        }

        private List<String> parseOriginalValue()
        {
            List<String> newList = new List<string>();
            // use_global is recognised only for a game system. On the global entry the same text
            // falls through to the list branch and becomes the first label.
            if (this.isGameSystem && this.originalValue.Trim().Equals("use_global", StringComparison.InvariantCultureIgnoreCase))
            {
                this.UseGlobal = true;
            }
            else if (this.originalValue.Trim().Equals("keepFileName", StringComparison.InvariantCultureIgnoreCase))
            {
                // keepFileName matches for any system, ignoring case and surrounding whitespace.
                this.KeepFilename = true;
            }
            else if (this.originalValue.Trim().Length > 0)
            {
                // Pieces come in label-list order; each is trimmed below.
                String[] arr = this.originalValue.Split(new char[] { '|' });
                DatabasePlugin plugin = DatabasePluginManager.getCurrentDatabasePlugin();
                List<ArtworkLabel> artworkLabelList = plugin.getArtworkLabels(this.artworkType);
                int idx = 0;
                foreach (String currentLabel in arr)
                {
                    // A blank piece takes the label's default. For example, with three labels and
                    // the input Boxart||Snap|Extra, the list becomes Boxart, the second default,
                    // Snap, and Extra is dropped by the break.
                    String newLabel = (currentLabel.Trim().Length == 0) ? artworkLabelList[idx].defaultLabelValue : currentLabel.Trim();
                    newList.Add(newLabel);

                    // Stops once every label has an entry, so extra pieces are ignored.
                    if (newList.Count == artworkLabelList.Count)
                        break;

                    idx++;
                }

                // Pads short input with defaults up to the label count. For example, Boxart with
                // three labels gives Boxart plus the second and third defaults.
                if (newList.Count < artworkLabelList.Count)
                {
                    int start = newList.Count;
                    for (int x = start; x < artworkLabelList.Count; x++)
                    {
                        newList.Add(artworkLabelList[x].defaultLabelValue);
                    }
                }
            }
            // The list is empty when a flag was found or the input was blank; buildForm then shows
            // blank, checked rows.
            return newList;
        }

        /// <summary>
        /// Returns null until the window has closed, since newValue is only set in updateNewValue.
        /// </summary>
        public String getNewValue()
        {
            return this.newValue;
        }


        private void updateNewValue()
        {
            // use_global is written only for a game system. On the global entry a set UseGlobal is
            // ignored here, and the rows are saved instead.
            if (!this.isGlobalSystem && this.UseGlobal)
            {
                this.newValue = "use_global";
            }
            else if (this.KeepFilename)
            {
                this.newValue = "keepFileName";
            }
            else
            {
                this.newValue = ""; //avoid user putting just '|' as input

                DatabasePlugin plugin = DatabasePluginManager.getCurrentDatabasePlugin();
                List<ArtworkLabel> artworkLabelList = plugin.getArtworkLabels(this.artworkType);

                // First pass: the result stays empty when every text box is blank and every
                // checkbox is checked, that is, when all defaults were kept. The loop stops at the
                // first non-blank text or unchecked row.
                bool checkBoxesAllChecked = true;
                int i = 0;
                foreach (TextBox txt in this.textBoxes) //check if any rules exist
                {
                    String value = txt.Text.Trim();

                    if (value.Length > 0)
                    {
                        checkBoxesAllChecked = false;
                        break;
                    }
                    
                    if (checkBoxesAllChecked) {
                        CheckBox chkBox = this.checkBoxes[i];
                        if (!(chkBox.IsChecked.Value)) {
                            checkBoxesAllChecked = false;
                            break;
                        }
                    }
                    i++;
                }

                // Otherwise every row is written in order, as the marker, its trimmed text or its
                // default. For example, texts Boxart, blank and x, with the third row unchecked,
                // give Boxart|D2|#disabled#, where D2 is the second label's default.
                if (!checkBoxesAllChecked)
                {
                    int index = 0;
                    foreach (TextBox txt in this.textBoxes)
                    {
                        CheckBox chkBox = this.checkBoxes[index];
                        // chkd is true when the row is unchecked; the marker then replaces any
                        // text.
                        bool chkd = !(chkBox.IsChecked.Value);

                        String value = txt.Text.Trim();
                        if (chkd)
                        {
                            value = DISABLEDTEXT;
                        }
                        else if (value.Length == 0)
                        {
                            value = artworkLabelList[index].defaultLabelValue;
                        }
                        this.newValue += value + "|";
                        index++;
                    }

                    //cut off last character: the pipe
                    if (this.newValue.Length > 0)
                    {
                        this.newValue = this.newValue.Substring(0, this.newValue.Length - 1);
                    }
                }
            }
        }

        /// <summary>
        /// This function builds all the textboxes on the screen
        /// </summary>
        private void buildForm()
        {
            this.initInfoPanel();

            DatabasePlugin plugin = DatabasePluginManager.getCurrentDatabasePlugin();
            List<ArtworkLabel> artworkLabelList = plugin.getArtworkLabels(this.artworkType);

            // Parsing runs after the label list is read, so originalList lines up with the labels
            // row for row. Parsing can also set UseGlobal or KeepFilename.
            List<String> originalList = this.parseOriginalValue();

            Grid nestedGrid = new Grid();
            nestedGrid.Margin = new Thickness(4);
            // There are three columns: the folder name sized to its content, the text box taking
            // the remaining width, and the checkbox sized to its content.
            nestedGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
            nestedGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            nestedGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

            ScrollViewer scroller = new ScrollViewer();
            scroller.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            Grid.SetColumn(scroller, 0);
            Grid.SetRow(scroller, 2);
            scroller.Content = nestedGrid;

            // A star-sized row, from height 0, is appended to mainGrid; the scroller sits in row
            // 2.
            this.mainGrid.RowDefinitions.Add(this.CreateRowDefinition(0));
            this.mainGrid.Children.Add(scroller);


            int rowIndex = 0;
            foreach (ArtworkLabel labelObj in artworkLabelList)
            {
                nestedGrid.RowDefinitions.Add(this.CreateRowDefinition());

                Label lbl = this.CreateLabel(labelObj.folderName, rowIndex, 0);
                nestedGrid.Children.Add(lbl);

                // An empty originalList gives blank text; otherwise the entry at the same index is
                // used.
                TextBox txt = this.CreateTextBox(rowIndex, 1, labelObj.folderName, (originalList.Count == 0) ? "" : originalList[rowIndex]);
                nestedGrid.Children.Add(txt);
                this.textBoxes.Add(txt);

                // A row starts checked unless its parsed entry is the disabled marker; with an
                // empty list every row is checked.
                bool chked = (originalList.Count == 0) || !(originalList[rowIndex].Equals("#disabled#", StringComparison.InvariantCultureIgnoreCase));
                CheckBox chk = this.CreateCheckBox(rowIndex, 2, labelObj.folderName, chked);
                nestedGrid.Children.Add(chk);
                this.checkBoxes.Add(chk);

                if (!chked) //not checked, clear text, we are replacing disable flags with textbox
                {
                    txt.Text = "";
                }

                // Checking and unchecking both go to one handler, which reads the new state from
                // the checkbox.
                chk.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(CheckBox_CheckChange));
                chk.AddHandler(CheckBox.UncheckedEvent, new RoutedEventHandler(CheckBox_CheckChange));

                // This runs after each row is added, so only the state after the last row lasts.
                this.setTextBoxesDisabled(false);

                rowIndex++;
            }
        }

        private void CheckBox_CheckChange(object sender, RoutedEventArgs e)
        {
            // The source is cast with as, and only checkboxes held in the list are acted on.
            CheckBox chk = e.Source as CheckBox;
            // Unchecking clears the row's text. Re-checking then shows a blank box, which saves as
            // the label's default.
            if (checkBoxes.Contains(chk) && !(chk.IsChecked.Value))
            {
                int idx = checkBoxes.IndexOf(chk);
                TextBox txt = textBoxes[idx];
                txt.Text = ""; //clean out text, overwriting special flag
            }

            // Re-applies enablement to every row after any change.
            this.setTextBoxesDisabled(false);
        }

        private RowDefinition CreateRowDefinition(double height = -1, double min_height = -1, double max_height = -1)
        {
            RowDefinition rdHeader = new RowDefinition();
            // A negative height means Auto, zero means one star share, and a positive value is a
            // fixed pixel height. For example, the default -1 gives Auto and 0 gives Star.
            rdHeader.Height = (height < 0) ? GridLength.Auto : ((height == 0) ? new GridLength(1, GridUnitType.Star) : new GridLength(height));
            // Limits apply only when positive, so the -1 defaults leave them unset.
            if (max_height > 0)
                rdHeader.MaxHeight = max_height;
            if (min_height > 0)
                rdHeader.MinHeight = min_height;
            return rdHeader;
        }

        private Label CreateLabel(string text, int row, int column)
        {
            Label lbl = new Label();

            lbl.Margin = new Thickness(5);
            lbl.Content = text;

            Grid.SetColumn(lbl, column);
            Grid.SetRow(lbl, row);
            return lbl;
        }

        private TextBox CreateTextBox(int row, int column, string key, string value)
        {
            TextBox txt = new TextBox();

            txt.Margin = new Thickness(5);
            txt.Tag = key;
            txt.Text = value;

            // Row and column are attached properties; they take effect once the box is added to a
            // Grid.
            Grid.SetColumn(txt, column);
            Grid.SetRow(txt, row);

            return txt;
        }
        private CheckBox CreateCheckBox(int row, int column, string key, bool value)
        {
            CheckBox chk = new CheckBox();

            chk.Margin = new Thickness(5);
            chk.Tag = key;
            chk.IsChecked = value;

            Grid.SetColumn(chk, column);
            Grid.SetRow(chk, row);

            return chk;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs whenever the window closes, so the result reflects the flags and rows as they
            // stand at that moment.
            this.updateNewValue();
        }


        #region Property Changed Implementation

        // Create the OnPropertyChanged method to raise the event
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when something has subscribed. UseGlobal and KeepFilename
        /// call it so that bindings against the window refresh.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion

    }
}
