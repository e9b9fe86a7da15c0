/*
 * Opens modal pickers and editors from the main window and writes the chosen values back into the
 * settings being edited. Most editor buttons name a target object and a string property; the
 * handler finds them by reflection, shows a dialog seeded with the current value, and sets the
 * property only when the returned value differs. Lookups pick games, emulators, systems, modules,
 * files and folders, and can turn picked paths into paths relative to a base folder when
 * RLUIini.userelativepaths is set. Shared window state used throughout includes the gameList
 * field, isGlobalSystem, main_folder, generalRLini.modulespath and the emulatorini and gameini
 * stores. Game add and delete, "use global" resets and the game audit start are also handled here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using log4net;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using TextOptions = RocketLauncher.UI.Entity.TextOptions;
using Module = RocketLauncher.UI.Entity.Module;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using SevenZip;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for BaseWindow.xaml
    /// </summary>
    public partial class BaseWindow : Window, INotifyPropertyChanged, PopupListener
    {
        #region //--------------------------- INTERFACE FORM METHODS --------------------------------//

        /// <summary>
        /// Edits the save-state keys of the emulator row being edited; with no such emulator the
        /// handler does nothing.
        /// </summary>
        private void SaveStateEdit(object sender, RoutedEventArgs e)
        {
            // getEditingEmulator returns null when no emulator is being edited, which is the only
            // case that skips the dialog.
            Emulator emulator = getEditingEmulator();
            if (emulator != null)
            {
                //display the savestate key popup
                new SaveStateForm(emulator.name, emulator.state_keys)
                                       {Owner = this}.ShowDialog();

                //save the changes to the emulator
                emulator.fillStateKeysText();
                // The dialog works on emulator.state_keys, so fillStateKeysText runs first to
                // rebuild the emulator's text from those keys before the emulator is written to
                // the ini store.
                emulatorini.updateEmulatorData(emulator);
            }
        }
        #endregion // FORM METHODS
        #region //---------------------- FIND GAME, FIND EMULATOR, FIND SYSTEM ------------------------//

        /// <summary>
        /// Lets the user pick one game from a system's XML database and returns its name, or null
        /// on a parse error, an empty or missing database, or a cancelled dialog.
        /// </summary>
        public string findGameName(string systemName)
        {
            // A local reference is used so that loading another system's list here does not
            // replace the window's gameList field; findGame, by contrast, does replace it.
            GameXmlList gameList = this.gameList;
            string selectedGameName = null;

            // The cached list is reused only when it was loaded for the same system name; a null
            // system on the cached list also forces a fresh load.
            if (this.gameList.system == null || this.gameList.system != systemName)
            {
                gameList = new GameXmlList(frontendFolder, systemName);
            }

            ObservableCollection<GameXml> gameCollection = null;
            try
            {
                // A malformed XML file makes getGameList throw; the message is shown and null is
                // returned, so callers see the same result as a cancel.
                gameCollection = gameList.getGameList(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error parsing database file, make sure the XML is well-formed.\r\n" + ex.Message, "Error",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }

            if (gameCollection.Count == 0)
            {
                // An empty collection has two causes told apart by databaseexists: the file exists
                // but lists no games, or no database file was found for the system.
                MessageBox.Show(gameList.databaseexists ? "Database file for " + systemName + " contains no games" : "Couldn't find the database file for " + systemName, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                GameLookupForm GameLookupForm = new GameLookupForm(gameCollection);
                GameLookupForm.Owner = GetWindow(this);
                GameLookupForm.ShowDialog();

                // selected_game is read only when the dialog was not cancelled, so a cancel leaves
                // the result null.
                if (!GameLookupForm.cancelled)
                {
                   selectedGameName = GameLookupForm.selected_game;
                }
            }

            return selectedGameName;
        }
        
        /// <summary>
        /// Builds a new Game for the selected system through GameForm, seeded with the system's XML
        /// game list; returns null on error, on an empty list or when the form is cancelled.
        /// </summary>
        public Game findGame()
        {
            Game game = null;
            string system = getSelectedSystem();
            // Unlike findGameName, this assigns the window's gameList field, so after the call the
            // shared list belongs to the selected system.
            if (gameList.system == null || gameList.system != system)
            {
                gameList = new GameXmlList(frontendFolder, system);
            }
            ObservableCollection<GameXml> gameCollection = null;
            try
            {
                gameCollection = gameList.getGameList(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error parsing database file for " + system + ", make sure the XML is well-formed.\r\n" + ex.Message, "Error",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }

            if (gameCollection.Count == 0)
            {
                MessageBox.Show(gameList.databaseexists
                                    ? "Database file for " + system + " contains no games"
                                    : "Couldn't find the database file for " + system, "Error",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                // The empty Game is passed to GameForm, which fills it; the same instance is
                // returned when the form is not cancelled.
                game = new Game("", "", null);

                List<GameSystem> systems = new List<GameSystem>();
                // The pseudo-system named GLOBAL is left out of the choices offered in the form,
                // so a game is tied to a real system; the comparison is case-sensitive.
                foreach (GameSystem s in systems_list)
                {
                    if (s.name.CompareTo("GLOBAL") != 0)
                        systems.Add(s);
                }

                // The emulator choices come from mergeEmuLists, the same merged list the emulator
                // lookup uses when no filtering applies.
                List<Emulator> emulators = mergeEmuLists();
                GameForm gfw = new GameForm(game, gameCollection, systems, emulators, main_folder, getSelectedSystem(), true);
                gfw.Owner = this;
                gfw.ShowDialog();
                if (gfw.cancelled)
                {
                    game = null;
                }
            }

            return game;
        }
        #endregion
        #region //----------------------------- GAME MANAGEMENT ---------------------------------------//
     

        /// <summary>
        /// Adds a game for the selected system; nothing happens while GLOBAL is selected or when
        /// findGame returns null.
        /// </summary>
        private void AddGame(object sender, RoutedEventArgs e)
        {
            if (getSelectedSystem().CompareTo("GLOBAL") != 0)
            {
                Game newGame = findGame();
                if (newGame != null)
                {
                    try
                    {
                        // Names containing a square bracket are refused before anything is stored,
                        // and the user is told why instead.
                        if (newGame.name.Contains("[") || newGame.name.Contains("]"))
                        {
                            var gameUnableError = MessageBox.Show("You cannot configure alternate emulators on games that have the '[' or ']' characters on their names", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            // Any exception from the ini store is caught below and its message
                            // shown, so a failed add leaves the window running.
                            gameini.AddGame(newGame);
                        }
                    }
                    catch (Exception ex)
                    {
                        var gameAddError = MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the single selected game after a Yes confirmation; a null sender makes the
        /// handler do nothing at all.
        /// </summary>
        private void DeleteGame(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                // Exactly one selected row is required; zero or several selected rows fall to the
                // warning below.
                if (grdGames != null && grdGames.SelectedItems != null && grdGames.SelectedItems.Count == 1)
                {
                    object obj = grdGames.SelectedItem;
                    // A selected item that is not a Game, such as a placeholder row, is ignored
                    // with no message.
                    if (obj is Game)
                    {
                        Game game = (Game)obj;
                        if (MessageBox.Show("Are you sure you want to delete the game " + game.name + " from this list?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // The grid's pending edit is cancelled before the game is removed from
                            // the ini store, and the grid items are refreshed afterwards to show
                            // the removal.
                            grdGames.CancelEdit();
                            gameini.DeleteGame(game);
                            grdGames.Items.Refresh();
                        }
                    }
                }
                else
                {
                    var noSelectionWarning = MessageBox.Show("No Game selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }
        #endregion
       
        #region //--------------------------- GENERAL BROWSE FUNCTIONS ----------------------------//
        /// <summary>
        /// Edits an artwork listing string; the button supplies the target object name, the
        /// property name and the artwork type.
        /// </summary>
        private void ArtworkListingEdit(object sender, EventArgs e)
        {
            ArtworkListingButton button = (ArtworkListingButton) sender;
            string obj = button.TargetObject;
            string prop = button.TargetProperty;
            ArtworkType artworkType = button.artworkType;

            object targetObj = null;
            PropertyInfo targetPropInfo = null;

            // An empty or null TargetObject means the property lives on the window itself;
            // otherwise TargetObject names a property of the window whose value holds the target
            // property.
            targetObj = this;
            if (obj != null && obj.Length > 0)
            {
                PropertyInfo objInfo = this.GetType().GetProperty(obj);
                targetObj = objInfo.GetValue(this, null);
            }
            if (targetObj != null)
            {
                Type t = targetObj.GetType();
                targetPropInfo = t.GetProperty(prop);
            }
            // When the named property is not found on the target, the handler returns without
            // showing anything.
            if (targetPropInfo != null)
            {
                string propValue = (string) targetPropInfo.GetValue(targetObj, null);

                DatabasePlugin db = DatabasePluginManager.getCurrentDatabasePlugin();

                // The current database plugin decides which artwork labels exist; with none for
                // this type the editor is not opened and an information box is shown.
                List<ArtworkLabel> labels = db.getArtworkLabels(artworkType);

                if (labels.Count == 0)
                {
                    var dbMissingWarning = MessageBox.Show("This frontend doesn't support the selected artwork type", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    ArtworkListingEditForm wnd = new ArtworkListingEditForm(artworkType, propValue, selectedSystemName);
                    wnd.Owner = this;
                    wnd.ShowDialog();

                    string newValue = wnd.getNewValue();

                    // The property is set only when the edited text differs from the original, so
                    // an unchanged dialog does not trigger the property setter.
                    if (newValue.CompareTo(propValue) != 0)
                    {
                        targetPropInfo.SetValue(targetObj, newValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Edits a text-options string with the same target lookup as the other editors:
        /// TargetObject on the window, or the window itself when empty, then TargetProperty on it.
        /// </summary>
        private void TextOptionsEditEdit(object sender, EventArgs e)
        {
            TextOptionsButton button = (TextOptionsButton) sender;
            string obj = button.TargetObject;
            string prop = button.TargetProperty;

            object targetObj = null;
            PropertyInfo targetPropInfo = null;

            targetObj = this;
            if (obj != null && obj.Length > 0)
            {
                PropertyInfo objInfo = this.GetType().GetProperty(obj);
                targetObj = objInfo.GetValue(this, null);
            }
            if (targetObj != null)
            {
                Type t = targetObj.GetType();
                targetPropInfo = t.GetProperty(prop);
            }
            if (targetPropInfo != null)
            {
                string propValue = (string) targetPropInfo.GetValue(targetObj, null);
                //init our structure with the current setting to allow graphics options tweaking without re-typing it.
                TextOptions options = new TextOptions();
                options.parseOptions(propValue);

                new TextOptionsForm(options, isGlobalSystem)
                                       {Owner = this}.ShowDialog();

                // The new string is rebuilt from the same options instance that was handed to the
                // form, so whatever the form changed on it is picked up here without a separate
                // result getter.
                string newValue = options.getOptionsString();

                if (newValue.CompareTo(propValue) != 0)
                {
                    targetPropInfo.SetValue(targetObj, newValue, null);
                }
            }
        }

        /// <summary>
        /// Edits a list of hotkeys stored as one string separated by '|' characters.
        /// </summary>
        private void HotKeyEdit(object sender, EventArgs e)
        {
            HotKeyButton button = (HotKeyButton) sender;
            string obj = button.TargetObject;
            string prop = button.TargetProperty;
            // The "use global" choice is offered only when the button allows it and the selected
            // system is not the global one.
            bool allowGlobal = button.allowUseGlobal && !isGlobalSystem;

            object targetObj = null;
            PropertyInfo targetPropInfo = null;

            targetObj = this;
            if (obj != null && obj.Length > 0)
            {
                PropertyInfo objInfo = this.GetType().GetProperty(obj);
                targetObj = objInfo.GetValue(this, null);
            }
            if (targetObj != null)
            {
                Type t = targetObj.GetType();
                targetPropInfo = t.GetProperty(prop);
            }
            if (targetPropInfo != null)
            {
                string propValue = (string) targetPropInfo.GetValue(targetObj, null);
                // Split always returns at least one element, so the dialog opens even for an empty
                // value; for example "" gives one empty piece, which is skipped, and the form
                // starts with no hotkeys.
                string[] HotKeyList = propValue.Split('|');
                if (HotKeyList.Length > 0)
                {
                    ObservableCollection<HotKey> hotKeyCollection = new ObservableCollection<HotKey>();
                    foreach (string hk in HotKeyList)
                    {
                        // Blank or whitespace-only pieces are dropped, so "A| |B" yields two
                        // HotKey entries, A and B.
                        if (hk.Trim().Length > 0)
                        {
                            HotKey obj2 = new HotKey(hk);
                            hotKeyCollection.Add(obj2);
                        }
                    }

                    //display the hotkey popup
                    HotKeyForm hotKeyForm = new HotKeyForm(hotKeyCollection, allowGlobal)
                                                {Owner = this};
                    hotKeyForm.ShowDialog();

                    // The form rebuilds the whole '|' string, and the property is written only
                    // when that string differs from the original.
                    string newValue = hotKeyForm.getHotKeyString();
                    if (newValue.CompareTo(propValue) != 0)
                    {
                        targetPropInfo.SetValue(targetObj, newValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Edits a display setting string through DisplayEditorForm for the selected system.
        /// </summary>
        private void DisplayEdit(object sender, EventArgs e)
        {
            DisplayEditorButton button = (DisplayEditorButton) sender;
            string obj = button.TargetObject;
            string prop = button.TargetProperty;
            bool allowGlobal = button.allowUseGlobal && !isGlobalSystem;

            object targetObj = null;
            PropertyInfo targetPropInfo = null;

            targetObj = this;
            if (obj != null && obj.Length > 0)
            {
                PropertyInfo objInfo = this.GetType().GetProperty(obj);
                targetObj = objInfo.GetValue(this, null);
            }

            if (targetObj != null)
            {
                Type t = targetObj.GetType();
                targetPropInfo = t.GetProperty(prop);
            }

            if (targetPropInfo != null)
            {
                string propValue = (string) targetPropInfo.GetValue(targetObj, null);

                // A null value is turned into an empty string, so the editor gets a string and the
                // later comparison has a non-null value to compare against.
                if (propValue == null)
                    propValue = "";

                //display the display editor popup
                DisplayEditorForm displayEditorForm = new DisplayEditorForm(selectedSystemName, null, propValue)
                                                          {Owner = this};
                displayEditorForm.ShowDialog();

                string newValue = displayEditorForm.getDisplayString();
                if (newValue.CompareTo(propValue) != 0)
                {
                    targetPropInfo.SetValue(targetObj, newValue, null);
                }
            }
        }

        /// <summary>
        /// Edits a colour through ColorPickerForm; only a ColorLabel sender is handled.
        /// </summary>
        private void ColorEdit(object sender, EventArgs e)
        {
            if (sender is ColorLabel)
            {
                ColorLabel button = (ColorLabel) sender;
                string obj = button.TargetObject;
                string prop = button.TargetProperty;

                object targetObj = null;
                PropertyInfo targetPropInfo = null;

                targetObj = this;
                if (obj != null && obj.Length > 0)
                {
                    PropertyInfo objInfo = this.GetType().GetProperty(obj);
                    targetObj = objInfo.GetValue(this, null);
                }
                if (targetObj != null)
                {
                    Type t = targetObj.GetType();
                    targetPropInfo = t.GetProperty(prop);
                }
                if (targetPropInfo != null)
                {
                    string propValue = (string) targetPropInfo.GetValue(targetObj, null);
                    // The starting colour is read from the label's current background brush rather
                    // than from the stored string, so the picker opens on the colour shown on
                    // screen.
                    Color color = ((SolidColorBrush) button.GetCurrentBackground()).Color;
                    string orgColorString = color.ToString();
                    // WPF's Color.ToString gives the form "#AARRGGBB"; removing the leading '#'
                    // gives the hex form that is compared with the picker's result, for example
                    // "#FF102030" becomes "FF102030".
                    if (orgColorString.StartsWith("#"))
                    {
                        orgColorString = orgColorString.Substring(1, orgColorString.Length - 1);
                    }
                    // The last argument tells the picker whether the stored value is the literal
                    // use_global, compared case-insensitively, so "USE_GLOBAL" matches too.
                    ColorPickerForm form = new ColorPickerForm(color, isGlobalSystem,
                                                               propValue.ToLower().CompareTo("use_global") == 0);
                    // Transparency is only ever switched off here, when the label has no
                    // transparency bits; otherwise the form's own setting stays.
                    if (!button.hasTransparencyBits)
                        form.hasTransparencyBits = false;

                    form.Owner = this;
                    form.ShowDialog();
                    // A cancelled picker changes nothing; otherwise the property is set only when
                    // the chosen colour string differs from the original.
                    if (!form.cancelled)
                    {
                        string newColor = form.GetSelectedColor();

                        if (!orgColorString.Equals(newColor))
                        {
                            targetPropInfo.SetValue(targetObj, newColor, null);
                        }
                    }
                }
            }
        }
        #endregion
        #region //------------------------ JOY CONFIG BROWSE FUNCTIONS -----------------------------//
        /// <summary>
        /// Edits a custom joystick configuration string with JoystickControlEditor; only a
        /// JoystickConfigButton sender is handled.
        /// </summary>
        private void CustomJoystickEdit(object sender, EventArgs e)
        {
            if (sender is JoystickConfigButton)
            {
                JoystickConfigButton button = (JoystickConfigButton) sender;
                string obj = button.TargetObject;
                string prop = button.TargetProperty;

                object targetObj = null;
                PropertyInfo targetPropInfo = null;

                targetObj = this;
                if (obj != null && obj.Length > 0)
                {
                    PropertyInfo objInfo = this.GetType().GetProperty(obj);
                    targetObj = objInfo.GetValue(this, null);
                }

                if (targetObj != null)
                {
                    Type t = targetObj.GetType();
                    targetPropInfo = t.GetProperty(prop);
                }

                if (targetPropInfo != null)
                {
                    string propValue = (string) targetPropInfo.GetValue(targetObj, null);
                    JoystickControlEditor wnd = new JoystickControlEditor(propValue)
                                                    {Owner = this};

                    wnd.ShowDialog();

                    string newValue = wnd.getSelectedValue();

                    // The stored value is written back only when the editor returns a different
                    // string.
                    if (!propValue.Equals(newValue))
                    {
                        targetPropInfo.SetValue(targetObj, newValue, null);
                    }
                }
            }
        }

        /// <summary>
        /// Edits the preferred joysticks string; like the custom joystick editor it expects a
        /// JoystickConfigButton.
        /// </summary>
        private void PreferredJoysticksEdit(object sender, EventArgs e)
        {
            if (sender is JoystickConfigButton)
            {
                JoystickConfigButton button = (JoystickConfigButton) sender;
                string obj = button.TargetObject;
                string prop = button.TargetProperty;

                object targetObj = null;
                PropertyInfo targetPropInfo = null;

                targetObj = this;
                if (obj != null && obj.Length > 0)
                {
                    PropertyInfo objInfo = this.GetType().GetProperty(obj);
                    targetObj = objInfo.GetValue(this, null);
                }

                if (targetObj != null)
                {
                    Type t = targetObj.GetType();
                    targetPropInfo = t.GetProperty(prop);
                }

                if (targetPropInfo != null)
                {
                    // A fresh game list for the selected system is loaded on each open and given
                    // to the editor, rather than reusing the window's gameList field.
                    GameXmlList gameList = new GameXmlList(frontendFolder, getSelectedSystem());

                    string propValue = (string) targetPropInfo.GetValue(targetObj, null);

                    // The editor's last flag is the inverse of the button's ExitProperty.
                    PreferredJoysticksEditor wnd = new PreferredJoysticksEditor(propValue, selectedSystemName, gameList, !button.ExitProperty)
                                                       {Owner = this};

                    wnd.ShowDialog();

                    string newValue = wnd.getSelectedValue();

                    if (!propValue.Equals(newValue))
                    {
                        targetPropInfo.SetValue(targetObj, newValue, null);
                    }
                }
            }
        }
        #endregion
        #region //-------------------------- OTHER BROWSE FUNCTIONS --------------------------------//
        /// <summary>
        /// Edits a value chosen from a list; the button supplies the static list items and its
        /// StaticList setting, both passed straight to ListOptionsEditor.
        /// </summary>
        private void ListEdit(object sender, EventArgs e)
        {
            if (sender is ListOptionsButton)
            {
                ListOptionsButton button = (ListOptionsButton)sender;
                string obj = button.TargetObject;
                string prop = button.TargetProperty;

                object targetObj = null;
                PropertyInfo targetPropInfo = null;

                targetObj = this;
                if (obj != null && obj.Length > 0)
                {
                    PropertyInfo objInfo = this.GetType().GetProperty(obj);
                    targetObj = objInfo.GetValue(this, null);
                }
                if (targetObj != null)
                {
                    Type t = targetObj.GetType();
                    targetPropInfo = t.GetProperty(prop);
                }
                if (targetPropInfo != null)
                {
                    string propValue = (string)targetPropInfo.GetValue(targetObj, null);
                    ListOptionsEditor wnd = new ListOptionsEditor(propValue, button.StaticListItems, button.StaticList, isGlobalSystem);
                    wnd.Owner = this;
                    wnd.ShowDialog();

                    string newValue = wnd.getSelectedValue();

                    // The new value is assigned only when it differs from the original string.
                    if (!propValue.Equals(newValue))
                    {
                        targetPropInfo.SetValue(targetObj, newValue, null);
                    }
                }
            }
        }
        #endregion

        #region //---------------------- FOLDER/FILE LOOKUP/BROWSE FUNCTIONS ------------------------//

        /// <summary>
        /// Handles every LookupButton: button.Command chooses the target object and base folders,
        /// and button.SearchMode chooses which picker opens.
        /// </summary>
        protected void LookupClick(object sender, EventArgs e)
        {
            if (sender is LookupButton)
            {
                LookupButton button = (LookupButton) sender;

                string searchCriteria = button.Command;
                string obj = button.TargetObject;
                string prop = button.TargetProperty;

                object targetObj = null;
                PropertyInfo targetPropInfo = null;

                // dialogInitDir is where a picker opens when there is no usable current value;
                // esSpecificDir is the base for resolving stored relative values and for making
                // picked paths relative.
                string dialogInitDir = main_folder;
                string esSpecificDir = main_folder;
                // A button's BasePath replaces main_folder as the base folder for relative paths.
                if (button.BasePath != null && button.BasePath.Length > 0)
                {
                    esSpecificDir = button.BasePath;
                }

                // Files default to executables; only the emulator module lookup below changes the
                // extension and sets a filter.
                string extension = ".exe";
                // FOLDER and FILE results are both made relative to esSpecificDir, the same base
                // used to resolve the stored value.
                string filter = null;
                // Commands starting with GRID, in any case, target the row being edited in a grid
                // instead of a window property found by reflection.
                if (searchCriteria.ToUpper().StartsWith("GRID"))
                {
                    targetObj = null;
                    if (searchCriteria.ToUpper().StartsWith("GRIDEMULATOR"))
                    {
                        targetObj = getEditingEmulator();
                        // Module browsing matches the exact, case-sensitive command
                        // GridEmulatorModule and the emulator's own module folder; for example
                        // modulespath "Modules" and emulator "MAME" give "Modules\MAME".
                        if (searchCriteria.CompareTo("GridEmulatorModule") == 0)
                        {
                            string origPath = generalRLini.modulespath;
                            string specificPath = origPath + "\\" + ((Emulator)targetObj).name;
                            // With the global system selected the dialog opens in the modules
                            // root, otherwise in that emulator's sub-folder; a relative result is
                            // then resolved against main_folder.
                            dialogInitDir = isGlobalSystem ? origPath : specificPath;

                            if (FileUtils.isRelativePath(dialogInitDir))
                            {
                                dialogInitDir = FileUtils.getFullPathFromRelative(main_folder, dialogInitDir);
                            }

                            extension = ".ahk";
                            filter = "RocketLauncher Modules (.ahk)|*.ahk";
                            // The emulator's module folder becomes the base, so a picked module
                            // file is stored relative to it.
                            esSpecificDir = specificPath;
                        }

                    }
                    else if (searchCriteria.ToUpper().StartsWith("GRIDGAME"))
                    {
                        targetObj = getEditingGame();
                    }
                }
                else
                {
                    // Non-grid commands use the same lookup as the editor handlers: the window
                    // itself, or the window property named by TargetObject.
                    targetObj = this;
                    if (obj != null && obj.Length > 0)
                    {
                        PropertyInfo objInfo = this.GetType().GetProperty(obj);
                        targetObj = objInfo.GetValue(this, null);
                    }
                }

                if (targetObj != null)
                {
                    Type t = targetObj.GetType();
                    targetPropInfo = t.GetProperty(prop);
                }

                // With no matching property nothing opens; editingChanged records whether a picker
                // returned a value that was assigned.
                if (targetPropInfo != null)
                {
                    bool editingChanged = false;
                    // SearchMode values are compared case-sensitively, so only exact FOLDER, FILE,
                    // EMULATOR, SYSTEM or MODULE open a picker.
                    if (button.SearchMode.CompareTo("FOLDER") == 0)
                    {
                        string currDir = (string) targetPropInfo.GetValue(targetObj, null);
                        if (currDir != null && currDir.Length > 0)
                        {
                            // A stored relative folder is resolved against esSpecificDir; a folder
                            // that no longer exists falls back to dialogInitDir.
                            if (FileUtils.isRelativePath(currDir))
                            {
                                currDir = FileUtils.getFullPathFromRelative(esSpecificDir, currDir);
                            }

                            if (!Directory.Exists(currDir))
                            {
                                currDir = dialogInitDir;
                            }
                        }
                        else
                        {
                            currDir = dialogInitDir;
                        }

                        // findFolder returns null on cancel, which leaves the property unchanged.
                        string newFolder = findFolder(currDir, esSpecificDir, RLUIini.userelativepaths);
                        if (newFolder != null && newFolder.Length > 0)
                        {
                            targetPropInfo.SetValue(targetObj, newFolder, null);
                            editingChanged = true;
                        }
                    }
                    else if (button.SearchMode.CompareTo("FILE") == 0)
                    {
                        string currDir = (string) targetPropInfo.GetValue(targetObj, null);
                        if (currDir != null && currDir.Length > 0)
                        {
                            if (FileUtils.isRelativePath(currDir))
                            {
                                currDir = FileUtils.getFullPathFromRelative(esSpecificDir, currDir);
                            }

                            // For FILE the dialog opens in the folder that holds the current file;
                            // a missing file falls back to dialogInitDir.
                            if (!File.Exists(currDir))
                            {
                                currDir = dialogInitDir;
                            }
                            else
                            {
                                FileInfo fi = new FileInfo(currDir);
                                currDir = fi.DirectoryName;
                            }
                        }
                        else
                        {
                            currDir = dialogInitDir;
                        }

                        string newFileName = findFile(currDir, extension, filter, esSpecificDir, RLUIini.userelativepaths);
                        if (newFileName != null && newFileName.Length > 0)
                        {
                            targetPropInfo.SetValue(targetObj, newFileName, null);
                            editingChanged = true;
                        }
                    }
                    else if (button.SearchMode.CompareTo("EMULATOR") == 0)
                    {
                        // The clear button is shown and the list is not restricted to global
                        // emulators; a null name leaves the property as it was.
                        string emulatorName = findEmulatorName(true, false);
                        if (emulatorName != null)
                        {
                            targetPropInfo.SetValue(targetObj, emulatorName, null);
                            editingChanged = true;
                        }
                    }
                    else if (button.SearchMode.CompareTo("SYSTEM") == 0)
                    {
                        string system = findSystem();
                        if (system != null && system.Length > 0)
                        {
                            targetPropInfo.SetValue(targetObj, system, null);
                            editingChanged = true;
                        }
                    }
                    else if (button.SearchMode.CompareTo("MODULE") == 0)
                    {
                        // esSpecificDir is passed as the base that findModule makes the chosen
                        // module path relative to.
                        string moduleName = findModule(esSpecificDir);
                        if (moduleName != null && moduleName.Length > 0)
                        {
                            targetPropInfo.SetValue(targetObj, moduleName, null);
                            editingChanged = true;
                        }
                    }

                    // Only grid targets are saved here: the row is written to its ini store, then
                    // the grid edit is committed with lookup_table_editing raised just for the
                    // duration of CommitEdit.
                    if (editingChanged)
                    {
                        if (searchCriteria.ToUpper().StartsWith("GRIDEMULATOR"))
                        {
                            emulatorini.updateEmulatorData((Emulator) targetObj);
                            lookup_table_editing = true;
                            grdEmulators.CommitEdit();
                            lookup_table_editing = false;
                        }
                        else if (searchCriteria.ToUpper().StartsWith("GRIDGAME"))
                        {
                            gameini.updateGameData((Game) targetObj);
                            lookup_table_editing = true;
                            grdGames.CommitEdit();
                            lookup_table_editing = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the system picker over a copy of systems_list and returns the chosen system name,
        /// or null on cancel.
        /// </summary>
        private string findSystem()
        {
            SystemLookupForm SystemLookupForm = new SystemLookupForm(new List<GameSystem>(systems_list));
            SystemLookupForm.Owner = this;
            SystemLookupForm.ShowDialog();
            string newEmulator = null;

            if (!SystemLookupForm.cancelled)
            {
                newEmulator = SystemLookupForm.selected_system;
            }

            return newEmulator;
        }

        /// <summary>
        /// Wraps findEmulator and returns only the chosen emulator's name, or null when nothing was
        /// chosen.
        /// </summary>
        public string findEmulatorName(bool showClearButton, bool showOnlyGlobal)
        {
            Emulator emu = findEmulator(showClearButton, showOnlyGlobal);
            return emu == null ? null : emu.name;
        }

        /// <summary>
        /// Shows an emulator picker and returns the chosen Emulator or null; the offered list
        /// depends on the flags and on RLUIini.systemcontextemumodules.
        /// </summary>
        public Emulator findEmulator(bool showClearButton, bool showOnlyGlobal)
        {
            List<Emulator> emulators = new List<Emulator>();
            List<Emulator> baseEmulators = mergeEmuLists();
            // Global-only lists are read fresh from the global emulator ini in settings_folder
            // instead of from the merged list.
            if (showOnlyGlobal)
            {
                GlobalEmulatorIni globalEmulatorIni = new GlobalEmulatorIni(BaseWindow.settings_folder);
                foreach (Emulator emu in globalEmulatorIni.emulators)
                {
                    emulators.Add(emu);
                }
            }
            else if (RLUIini.systemcontextemumodules && !isGlobalSystem)
            {
                // In system context, only emulators whose module supports the selected system are
                // offered; the modules path is made absolute against main_folder when relative.
                string emuModulesPath = generalRLini.modulespath;

                if (FileUtils.isRelativePath(emuModulesPath))
                {
                    emuModulesPath = FileUtils.getFullPathFromRelative(main_folder, emuModulesPath);
                }

                //Get the module list straight from the Modules folder
                ModuleLister.getInstance().getModuleListing(emuModulesPath, false, false, true, RLUIini.hideincompletemodules, null);

                // The listing call above keeps no result here; the getModuleByFullPath calls below
                // go through the same ModuleLister singleton.
                foreach (Emulator emu in baseEmulators)
                {
                    Emulator e = emu;
                    string emuPath = emuModulesPath + "\\" + e.name;

                    if (FileUtils.isRelativePath(emuPath))
                    {
                        emuPath = FileUtils.getFullPathFromRelative(main_folder, emuPath);
                    }

                    // An emulator with no module set defaults to "<name>.ahk" in its own
                    // sub-folder; for "MAME" with modules at "C:\RL\Modules" the path checked is
                    // "C:\RL\Modules\MAME\MAME.ahk".
                    string moduleFullPath = (e.module == null || e.module.Length == 0) ? e.name + ".ahk" : e.module;
                    if (FileUtils.isRelativePath(moduleFullPath))
                    {
                        moduleFullPath = FileUtils.getFullPathFromRelative(emuPath, moduleFullPath);
                    }

                    logger.Debug("Emulator " + e.name + " Found with module at " + moduleFullPath);
                    // Emulators whose module file is missing, cannot be loaded, or does not list
                    // the selected system are left out of the picker.
                    if (File.Exists(moduleFullPath))
                    {
                        logger.Debug("Retrieving module at " + moduleFullPath + " for emulator " + e.name);

                        Module module = ModuleLister.getInstance().getModuleByFullPath(moduleFullPath);
                        if (module != null)
                        {
                            if (module.supportsSystem(getSelectedSystem()))
                            {
                                emulators.Add(e);
                            }
                        }
                    }
                    else
                    {
                        logger.Debug("Module at " + moduleFullPath + " couldn't be found, probably a wrong path");
                    }
                }
            }
            else
            {
                // With neither flag applying, every emulator from mergeEmuLists is offered.
                emulators.AddRange(baseEmulators);
            }

            EmulatorLookupForm EmulatorLookupForm = new EmulatorLookupForm(emulators, false);
            // Hiding the clear button leaves the user to pick an emulator or cancel.
            if (!showClearButton) EmulatorLookupForm.setClearButtonVisible(false);
            EmulatorLookupForm.Owner = this;
            EmulatorLookupForm.ShowDialog();
            Emulator newEmulator = null;

            if (!EmulatorLookupForm.cancelled)
            {
                newEmulator = EmulatorLookupForm.selected_emulator;
            }

            return newEmulator;
        }
        /// <summary>
        /// Shows the module picker over the configured modules folder and returns the chosen module
        /// path, made relative to moduleBasePath when relative paths are enabled.
        /// </summary>
        private string findModule(string moduleBasePath)
        {
            string newModule = null;

            string modulesPath = generalRLini.modulespath;
            if (FileUtils.isRelativePath(modulesPath))
            {
                modulesPath = FileUtils.getFullPathFromRelative(main_folder, modulesPath);
            }
            // Both folders are made absolute against main_folder, so a relative base such as the
            // emulator sub-folder from LookupClick is usable for the relative-path step.
            if (FileUtils.isRelativePath(moduleBasePath))
            {
                moduleBasePath = FileUtils.getFullPathFromRelative(main_folder, moduleBasePath);
            }

            // When the modules folder does not exist no dialog is shown and null is returned.
            if (Directory.Exists(modulesPath))
            {
                ModuleLookupForm ModuleLookupForm = new ModuleLookupForm(modulesPath, RLUIini.systemcontextemumodules, getSelectedSystem(), RLUIini.hideincompletemodules);
                ModuleLookupForm.Owner = this;
                ModuleLookupForm.ShowDialog();
                if (!ModuleLookupForm.cancelled)
                {
                    newModule = ModuleLookupForm.selected_module;
                    if (RLUIini.userelativepaths)
                    {
                        // A trailing backslash is added so the base is treated as a folder when
                        // the relative path is computed.
                        if (!moduleBasePath.EndsWith("\\"))
                        {
                            moduleBasePath += "\\";
                        }
                        newModule = FileUtils.getRelativePathFromFull(moduleBasePath, newModule, true);
                    }
                }
            }
            return newModule;
        }

        /// <summary>
        /// Shows an Open File dialog centred over the window in the static instance field and
        /// returns the chosen path, or null when the dialog is not confirmed.
        /// </summary>
        public static string findFile(string InitialDirectory, string DefaultExt, string DefaultFilter, string basePath, bool returnRelativePath)
        {
            logger.Debug("Opening Windows File Dialog");
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.DefaultExt = DefaultExt;
            dialog.Filter = DefaultFilter;
            dialog.InitialDirectory = InitialDirectory;

            bool? ret = dialog.ShowDialog(GetWindow(instance)); // Open in the middle of this window

            string fileName = null;
            if (ret == true)
            {
                fileName = dialog.FileName;
                logger.Debug("Selected file was : " + fileName);
                if (returnRelativePath)
                {
                    // For relative results a trailing backslash is trimmed from the file and added
                    // to the base, so "C:\RL\Emus\a.exe" with base "C:\RL" is made relative
                    // against "C:\RL\".
                    if (fileName.EndsWith("\\")) fileName = fileName.Substring(0, fileName.Length - 1);
                    if (!basePath.EndsWith("\\")) basePath = basePath + "\\";
                    fileName = FileUtils.getRelativePathFromFull(basePath, fileName, true);
                }
                logger.Debug("Returning : " + fileName);
            }
            else
            {
                logger.Debug("Dialog returned false!");
            }
            return fileName;
        }

        /// <summary>
        /// Folder-only form of findFolderAndFiles, with files hidden in the browser.
        /// </summary>
        public static string findFolder(string SelectedPath, string basePath, bool returnRelativePaths)
        {
            return findFolderAndFiles(SelectedPath, basePath, false, returnRelativePaths);
        }

        /// <summary>
        /// Shows the extended folder browser with an edit box and no new-folder button, and returns
        /// the chosen path, optionally relative to basePath, or null on cancel.
        /// </summary>
        public static string findFolderAndFiles(string SelectedPath, string basePath, bool showFiles, bool returnRelativePaths)
        {
            FolderBrowserDialogEx folder = new FolderBrowserDialogEx();
            folder.ShowNewFolderButton = false;
            folder.ShowEditBox = true;
            folder.ShowFullPathInEditBox = false;
            folder.ShowBothFilesAndFolders = showFiles;
           
            if (SelectedPath != null && SelectedPath.Length > 0)
            {
                // A relative starting path is resolved against basePath before the dialog opens,
                // so the browser starts on the real folder.
                string selectedPath = FileUtils.isRelativePath(SelectedPath) ? FileUtils.getFullPathFromRelative(basePath, SelectedPath) : SelectedPath;
                folder.SelectedPath = selectedPath;
            }

            string newPath = null;
            System.Windows.Forms.DialogResult result = folder.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                newPath = folder.SelectedPath;
                if (newPath != null && newPath.CompareTo("") != 0)
                {
                    if (returnRelativePaths)
                    {
                        // Both paths get a trailing backslash so the relative path is computed
                        // between folders; the returned relative folder then keeps that backslash.
                        if (!newPath.EndsWith("\\")) newPath += "\\";
                        if (!basePath.EndsWith("\\")) basePath += "\\";
                        newPath = FileUtils.getRelativePathFromFull(basePath, newPath, true);
                    }
                }
                /*
                 * Added this hack to fix an issue with the Import Emulators File Browsing
                 * C:\ would have a backslash at the end and they I would do newPath + "\" in the importEmulators
                 * Causing 2 backslashes at the end. Later getting full path of the emulator went haywire and RL crashed
                 * that might be a problem somewhere else but it looks like nothing else use the FolderBrowseDialog
                 * Pretty sure everything else uses the 'Browse' from the lookup button                                                                                                                                                              
                 */
                if (newPath.EndsWith("\\") && newPath.Length == 3)
                {
                    // For a three-character result ending in a backslash, the second character is
                    // checked for a colon, so "D:\" becomes "D:" while other short paths are kept.
                    string drive = newPath.Substring(1, 1);
                    if (drive.CompareTo(":") == 0)
                    {
                        newPath = newPath.Substring(0,newPath.Length - 1); 
                    }
                }
            }

            return newPath;
        }
        #endregion

        #region //-------------------------- USE GLOBAL CLICK ACTIONS ------------------------------//
        /// <summary>
        /// Resets the main settings tab of the selected system to global values; answering No
        /// leaves everything as it is.
        /// </summary>
        private void SetRLUseGlobal(object sender, RoutedEventArgs e)
        {
            //Warn the user about resetting all the settings
            if (MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RLini.resetRLBaseToGlobal();
            }
        }

        /// <summary>
        /// Same confirmation flow, resetting the fade settings to their global values.
        /// </summary>
        private void SetFadeUseGlobal(object sender, RoutedEventArgs e)
        {
            //Warn the user about resetting all the settings
            if (MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RLini.resetFadeBaseToGlobal();
            }
        }

        /// <summary>
        /// Same confirmation flow, resetting the MG settings to their global values.
        /// </summary>
        private void SetMGUseGlobal(object sender, RoutedEventArgs e)
        {
            //Warn the user about resetting all the settings
            if (MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RLini.resetMGBaseToGlobal();
            }
        }
        /// <summary>
        /// Same confirmation flow, resetting the control mapping settings to their global values.
        /// </summary>
        private void SetControlMappingUseGlobal(object sender, RoutedEventArgs e)
        {
            //Warn the user about resetting all the settings
            if (MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RLini.resetControlMappingBaseToGlobal();
            }
        }

        /// <summary>
        /// Same confirmation flow, resetting the fade info settings to their global values.
        /// </summary>
        private void SetFadeInfoUseGlobal(object sender, RoutedEventArgs e)
        {
            //Warn the user about resetting all the settings
            if (MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RLini.resetFadeInfoBaseToGlobal();
            }
        }

        /// <summary>
        /// Same confirmation flow, resetting the ROM mapping settings to their global values.
        /// </summary>
        private void SetRomMappingUseGlobal(object sender, RoutedEventArgs e)
        {
            //Warn the user about resetting all the settings
            if (MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RLini.resetRomMappingBaseToGlobal();
            }
        }

        #endregion
        #region //---------------------------- AUDIT FUNCTIONS ---------------------------------------//
        /// <summary>
        /// Empties the database games grid by binding it to a view over a new empty collection, and
        /// clears the previous audit results.
        /// </summary>
        private void clearDbGamesList()
        {
            games_view = CollectionViewSource.GetDefaultView(new ObservableCollection<GameXml>());
            grdGamesDb.ItemsSource = games_view;
            auditResult.clear();
        }

        /// <summary>
        /// Starts a game audit on a background worker; nothing happens when gameList is null or
        /// holds no games.
        /// </summary>
        private void AuditGames()
        {
            if (gameList != null && gameList.getGameList(false).Count > 0)
            {
                // The audit controls are disabled and old results cleared before the worker
                // starts, so they are not used while the audit runs.
                setAuditGamesComponentsEnabled(false);
                auditResult.clear();
                auditResult.mainmessage = "Running Game Audit...";

                BackgroundWorker workerThread = new BackgroundWorker();
                workerThread.DoWork +=
                    workerThread_DoWork;
                workerThread.RunWorkerCompleted +=
                    workerThread_RunWorkerCompleted;

                // The work itself runs in workerThread_DoWork, and workerThread_RunWorkerCompleted
                // is called when it ends.
                workerThread.RunWorkerAsync();
            }
        }

        private void initSystemsAuditGrid()
        {
            // systems_audit_list is refilled in place by refreshSystemsList, so the grid keeps
            // showing the current systems. The cancel button is only usable while a full audit
            // runs.
            grdGamesFullAudit.ItemsSource = systems_audit_list;
            btCancelFullAudit.IsEnabled = false;
        }
        #endregion
    }
}
