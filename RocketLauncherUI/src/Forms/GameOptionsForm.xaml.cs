/*
 * Shows a system's games in a grid with the per-game options from that system's Game Options.ini,
 * and narrows the grid by typed text and a chosen option filter. The constructor first attaches a
 * GameOptions object to every game through loadGameOptions. Only then does it bind the grid and
 * select the requested game. Typing or changing the combo calls ApplyFilters, which installs
 * FilterPredicate on the grid's default view; the predicate reads the text box and selectedFilter
 * each time it runs. DisplayEdit uses reflection to find the string property a DisplayEditorButton
 * points at, edits it in DisplayEditorForm and writes any changed value back.
 */
using log4net;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace RocketLauncher.UI.Forms
{
    public partial class GameOptionsForm : Window
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public string selected_game
        {
            get; set;
        }

        public ObservableCollection<GameXml> items;
        public GameOptionsIni gmoIni { get; set; }

        public ObservableCollection<ComboBoxItemString> game_filter_options { get; set; }

        /// <summary>
        /// Code of the chosen combo entry; the empty string, its starting value, means the combo
        /// imposes no restriction.
        /// </summary>
        private string selectedFilter = "";

        private string system = null;
        private string selectedGame = null;

        /// <summary>
        /// Order matters here: options are attached before the grid binds, DataContext is set
        /// before InitializeComponent so XAML bindings resolve against this form, and the named
        /// controls are only usable after InitializeComponent.
        /// </summary>
        public GameOptionsForm(string system, string selectedGame,  ObservableCollection<GameXml> items)
        {
            this.system = system;
            this.selectedGame = selectedGame;
            this.items = items;

            gmoIni = new GameOptionsIni();

            game_filter_options = new ObservableCollection<ComboBoxItemString>();
            // The first argument of each entry is the same code FilterPredicate compares
            // selectedFilter against; the entry at index 0 is the default selection.
            game_filter_options.Add(new ComboBoxItemString("","All"));
            game_filter_options.Add(new ComboBoxItemString("Settings", "With Settings Only"));
            game_filter_options.Add(new ComboBoxItemString("Locked", "Locked Only"));
            game_filter_options.Add(new ComboBoxItemString("7zFalse", "Clean7z Disabled Only"));
            game_filter_options.Add(new ComboBoxItemString("ScreenRotated", "Rotated Screen Only"));
            game_filter_options.Add(new ComboBoxItemString("HideCursor", "HideCursor Enabled Only"));
            game_filter_options.Add(new ComboBoxItemString("PauseEnabled", "Pause Enabled Only"));
            game_filter_options.Add(new ComboBoxItemString("BezelEnabled", "Bezel Enabled Only"));
            game_filter_options.Add(new ComboBoxItemString("FadeInEnabled", "Fade-In Enabled Only"));
            game_filter_options.Add(new ComboBoxItemString("FadeOutEnabled", "Fade-Out Enabled Only"));
            game_filter_options.Add(new ComboBoxItemString("ServoStikSettings", "ServoStik Settings Only"));
            game_filter_options.Add(new ComboBoxItemString("FadeClickThrough", "Fade Click-Through Enabled Only"));
            game_filter_options.Add(new ComboBoxItemString("RestoreResolutionOnExit", "Restore Resolution On Exit Only"));
            game_filter_options.Add(new ComboBoxItemString("SetResolution", "Set Resolution Only"));

            loadGameOptions();

            this.DataContext = this;
            InitializeComponent();
            initInfoPanel();
            // This may raise SelectionChanged before ItemsSource is assigned, in which case
            // ApplyFilters finds no view and installs nothing.
            cboGameFilter.SelectedIndex = 0;
            grdLookup.ItemsSource = items;
            setupLookupButtons();

            // Runs last so the items are already bound and SelectedItem can match one of them.
            selectGameByName();
        }

        private void setupLookupButtons()
        {
            // DisplayEdit works out what to edit from the button's own TargetObject and
            // TargetProperty, so no per-button handler is needed.
            btSetResolution.setClickHander(DisplayEdit);
        }

           /// <summary>
           /// Selects the first game whose name matches selectedGame ignoring case, so "pacman"
           /// finds "PacMan"; a null, empty or whitespace name, or no match, falls back to row 0.
           /// UpdateLayout brings the grid's layout up to date before ScrollIntoView brings the
           /// selection into view.
           /// </summary>
           private void selectGameByName()
        {
            bool gameFound = false;
            if (selectedGame != null && selectedGame.Trim().Length > 0)
            {
                //search for a game with that name
                foreach (GameXml xml in items)
                {
                    if (xml.name.Equals(selectedGame, StringComparison.InvariantCultureIgnoreCase))
                    {
                        grdLookup.SelectedItem = xml;
                        gameFound = true;
                        break;
                    }
                }
            }
            if (!gameFound)
            {
                grdLookup.SelectedIndex = 0;
            }

            grdLookup.Focus();
            grdLookup.UpdateLayout();
            if (grdLookup.SelectedItem != null)
                grdLookup.ScrollIntoView(grdLookup.SelectedItem);
        }

        /// <summary>
        /// Maps names to games, with the first occurrence winning and later duplicates only logged.
        /// It then gives each game the INI options whose section name equals its name exactly, with
        /// case sensitivity. Every game still lacking options gets a blank GameOptions, so
        /// FilterPredicate and the option panel never see null. With two games both named "x", only
        /// the first receives the INI options; the second gets blank ones.
        /// </summary>
        private void loadGameOptions()
        {
            Dictionary<string, GameXml> games = new Dictionary<string, GameXml>();

            GameXml xml;
            foreach (GameXml game in items)
            {
                xml = game;

                if (!games.ContainsKey(xml.name))
                    games.Add(xml.name, xml);
                else
                    logger.Warn("Game " + xml.name + " seems to be duplicated on your list");
            }

            // For system "MAME" this is settings_folder\MAME\Game Options.ini.
            string gmoPath = BaseWindow.settings_folder + "\\" + system + "\\Game Options.ini";
            gmoIni.setFilename(gmoPath);


            ObservableCollection<GameOptions> options = gmoIni.gameoptions;

            foreach (GameOptions opt in options)
            {
                // Options whose section names no game in the list are left unattached.
                if (games.ContainsKey(opt.gamename))
                {
                    games[opt.gamename].gameoptions = opt;
                }
            }

            foreach (GameXml game in items) {
                xml = game;
                // Blank options carry the ini object and the game name, presumably so later edits
                // can be written to the right section.
                if (xml.gameoptions == null)
                    xml.gameoptions = new GameOptions(gmoIni, xml.name, "", "", "", "", "", "", "", "", "", "", "", "");
            }
        }
      
        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();

            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("Below you'll find a listing with all the games currently on this system's database. At the right you'll find the specific options for the selected game. Select the desired game and change the options on the right panel."));

            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("You can search by game name or description by typing the desired name in the search text field. Click on the column headers to sort the records by that field."));

            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);

            pnlInfo.setFlowDoc(doc);
        }

        /// <summary>
        /// Assigning Filter makes the view re-evaluate every item, so calling this after each input
        /// change refreshes the grid. The view is null while ItemsSource is unset.
        /// </summary>
        public void ApplyFilters()
        {
            ICollectionView cv = System.Windows.Data.CollectionViewSource.GetDefaultView(grdLookup.ItemsSource);

            if (cv != null)
            {
                cv.Filter = new Predicate<object>(FilterPredicate);
            }
        }

        /// <summary>
        /// An item passes only when both the text test and the combo test pass. The text test trims
        /// trailing spaces and compares upper-cased strings, so "str " keeps "Street Fighter", and
        /// an empty box keeps all. Every combo test also requires gameoptions to be non-null. A
        /// non-empty code that matches none of the branches leaves combo false and hides every row.
        /// </summary>
        private bool FilterPredicate(object item)
        {
            GameXml game = item as GameXml;
            string filter = txtFilter.Text.TrimEnd();
            bool combo = selectedFilter.Length == 0;

            if (!combo)
            {
                if (selectedFilter.Equals("Settings", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && !game.gameoptions.hasEmptyOptions();
                else
                if (selectedFilter.Equals("Locked", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isLocked();
                else
                if (selectedFilter.Equals("7zFalse", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.is7zCleanupDisabled();
                else
                if (selectedFilter.Equals("ScreenRotated", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isScreenRotated();
                else
                if (selectedFilter.Equals("HideCursor", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isHideCursorSet();
                else
                if (selectedFilter.Equals("PauseEnabled", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isPauseEnabled();
                else
                if (selectedFilter.Equals("BezelEnabled", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isBezelEnabled();
                else
                if (selectedFilter.Equals("FadeInEnabled", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isFadeInEnabled();
                else
                if (selectedFilter.Equals("FadeOutEnabled", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isFadeOutEnabled();
                else
                if (selectedFilter.Equals("ServoStikSettings", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.hasServostickSettings();
                else
                if (selectedFilter.Equals("FadeClickThrough", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isFadeClickThroughEnabled();
                else
                if (selectedFilter.Equals("RestoreResolutionOnExit", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isRestoreresolutiononexit();
                else
                if (selectedFilter.Equals("SetResolution", StringComparison.InvariantCultureIgnoreCase))
                    combo = game.gameoptions != null && game.gameoptions.isSetResolution();
            }

            bool text = game.name.ToUpper().Contains(filter.ToUpper()) || game.description.ToUpper().Contains(filter.ToUpper());

            return text && combo;
        }

        /// <summary>
        /// Re-filters on every key release, including keys that do not change the text.
        /// </summary>
        private void txtFilter_KeyUp(object sender, KeyEventArgs e)
        {
            ApplyFilters();
        }

        /// <summary>
        /// selectedFilter changes only when the selected entry has a non-empty ValueString;
        /// otherwise the previous code stays, though filters are reapplied either way.
        /// </summary>
        private void cboGameFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItemString selFilter = (ComboBoxItemString)cboGameFilter.SelectedItem;
            if (selFilter != null && selFilter.ValueString.Length>0) selectedFilter = selFilter.KeyString;

            ApplyFilters();
        }

        /// <summary>
        /// With no selected game, or when the named property cannot be found, nothing happens. An
        /// empty TargetObject makes the form itself the target; otherwise the value of that
        /// property on the selected game is the target. TargetProperty must name a string property
        /// on that target.
        /// </summary>
        private void DisplayEdit(Object sender, EventArgs e)
        {
            DisplayEditorButton button = (DisplayEditorButton)sender;

            string sourceGamesProperty = button.TargetObject;   //applies to the given property of the selected game or else to this form
            string sourceProperty = button.TargetProperty;
            object target = null;
            PropertyInfo prop = null;

            //Getting the currently selected game's configuration resolution values
            GameXml game = (GameXml)grdLookup.SelectedItem;

            if (game != null)
            {
                target = this;
                if (sourceGamesProperty != null && sourceGamesProperty.Length > 0)
                {
                    PropertyInfo iniProp = game.GetType().GetProperty(sourceGamesProperty);
                    target = iniProp.GetValue(game, null);
                }

                if (target != null)
                {
                    Type type = target.GetType();
                    prop = type.GetProperty(sourceProperty);
                }

                if (prop != null)
                {
                    // A null value becomes "" so the editor starts empty and the CompareTo below
                    // has an instance to call.
                    string cur_width = (string)prop.GetValue(target, null);
                    if (cur_width == null) cur_width = "";

                    DisplayEditorForm diag = new DisplayEditorForm("GLOBAL",null, cur_width);
                    diag.Owner = this;
                    diag.ShowDialog();

                    string new_width = diag.getDisplayString();

                    // Writes only when the edited string differs, so confirming an unchanged value
                    // leaves the target untouched.
                    if (new_width.CompareTo(cur_width) != 0)
                    {
                        prop.SetValue(target, new_width, null);
                    }
                }
            }
        }
    }
}
