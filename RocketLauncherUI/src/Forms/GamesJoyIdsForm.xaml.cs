/*
 * Lists the games that have a preferred-controller list in the system's Games Joyids.ini and lets
 * the user add, edit or delete those lists. The constructor indexes the database games by name
 * before ReadIni, which needs that index for descriptions and for flagging unknown sections. Every
 * change goes straight to the file through the IniFile field and then updates ini_games, the
 * collection the grid shows. Double-click and the edit button both go through EditGame.
 * AddSettings picks a game through GameLookupForm and keeps the new row only when EditGame wrote
 * something.
 */
using log4net;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace RocketLauncher.UI.Forms
{
    public partial class GamesJoyIdsForm : Window
    {
        public ObservableCollection<GameXml> items;
        public ObservableCollection<Game> ini_games { get; set; }

        /// <summary>
        /// Database games by exact name, first occurrence winning; used for descriptions and for
        /// deciding invalid_name.
        /// </summary>
        private Dictionary<String, GameXml> games_hashed = new Dictionary<String, GameXml>();

        private string systemName;
        private string iniPath;
        private IniFile iniF;

        public GamesJoyIdsForm(string systemName,  ObservableCollection<GameXml> items)
        {
            this.systemName = systemName;
            this.items = items;
            // For system "MAME" this is <rlfolder>\Settings\MAME\Games Joyids.ini.
            iniPath = BaseWindow.RLUIini.rlfolder + "\\Settings\\" + systemName + "\\Games Joyids.ini";
            ini_games = new ObservableCollection<Game>();

            foreach (GameXml xml in items) {
                if (!games_hashed.ContainsKey(xml.name))
                    games_hashed.Add(xml.name, xml);
            }

            // Must follow the hashing loop, since ReadIni looks sections up in games_hashed.
            ReadIni();

            this.DataContext = this;
            InitializeComponent();
            initInfoPanel();
        }

        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();

            Paragraph p1 = new Paragraph();
            p1.Inlines.Add(new Run("´The list below will show all the games that currently have preferred controllers lists configured. To edit a game's list simply double click on it or press the edit button in the toolbar."));

            Paragraph p2 = new Paragraph();
            p2.Inlines.Add(new Run("To add new games press the + button and select a game from the list."));
            
            doc.Blocks.Add(p1);
            doc.Blocks.Add(p2);

            pnlInfo.setFlowDoc(doc);
        }

        /// <summary>
        /// Builds one row per INI section. Sections naming a game absent from the database are
        /// still listed, with an empty description and invalid_name set. When the file does not
        /// exist, the list stays empty and the first edit creates the file.
        /// </summary>
        private void ReadIni()
        {
            // Created whether or not the file exists, so edits and deletes always have an IniFile
            // to write through.
            iniF = new IniFile(iniPath);
            if (System.IO.File.Exists(iniPath))
            {
                IniParser iniP = new IniParser(iniPath);


                string[] sections = iniP.EnumSections();
                string game_name, joyIdsControllerList, description;
                Game game;

                foreach (string section in sections)
                {
                    game_name = section;
                    joyIdsControllerList = iniF.IniReadValue(section, "JoyIDs_Preferred_Controllers");

                    description = "";
                    if (games_hashed.ContainsKey(section))
                    {
                        description = games_hashed[section].description;
                    }

                    game = new Game(game_name, "", systemName);
                    game.description = description;
                    game.joyidspreferredcontrollers = joyIdsControllerList;
                    // The lookup is case-sensitive, so a section "pacman" is flagged invalid when
                    // the database spells it "PacMan".
                    if (!games_hashed.ContainsKey(game.name))
                    {
                        game.invalid_name = true;
                    }

                    ini_games.Add(game);
                }
            }
        }

        /// <summary>
        /// Opens the editor only when the click lands on a cell or an element directly inside one,
        /// so header and scrollbar double-clicks are ignored. It also requires exactly one selected
        /// row.
        /// </summary>
        private void grdGames_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = e.MouseDevice.DirectlyOver;

            if (element != null && element is FrameworkElement)
            {
                if (((FrameworkElement)element is DataGridCell) || ((FrameworkElement)element).Parent is DataGridCell)
                {
                    DataGrid grd = sender as DataGrid;
                    if (grd != null && grd.SelectedItems != null && grd.SelectedItems.Count == 1)
                    {
                        
                        Game game = grd.SelectedItem as Game;
                        if (game != null)
                        {
                            EditGame(game);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes the new list to the INI at once and returns true only when it differs from the
        /// old one, ignoring case. A case-only change is discarded.
        /// </summary>
        private Boolean EditGame(Game game)
        {
            bool changed = false;
            // The dialog starts from the game's current list.
            PreferredJoysticksEditor dialog = new PreferredJoysticksEditor(game.joyidspreferredcontrollers, systemName, null, false);
            dialog.Owner = this;
            dialog.ShowDialog();

            string dialogResult = dialog.getSelectedValue();

            // A list that differs only in case counts as unchanged and is neither stored nor
            // written.
            if (iniF != null && !game.joyidspreferredcontrollers.Equals(dialogResult,StringComparison.OrdinalIgnoreCase))
            {
                game.joyidspreferredcontrollers = dialogResult;
                iniF.IniWriteValue(game.name, "JoyIDs_Preferred_Controllers", dialogResult);
                changed = true;
            }

            return changed;
        }

        private void EditSettings(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                // Acts only with exactly one row selected; unlike DeleteSettings, it shows no
                // message otherwise.
                if (grdGames != null && grdGames.SelectedItems != null && grdGames.SelectedItems.Count == 1)
                {

                    object o = grdGames.SelectedItem;
                    if (o is Game)
                    {
                        Game g = (Game)o;
                        EditGame(g);
                    }
                }
            }
        }

        private void DeleteSettings(object sender, RoutedEventArgs e)
        {
            if (sender != null) {
                if (grdGames != null && grdGames.SelectedItems != null && grdGames.SelectedItems.Count == 1)
                {
                    object o = grdGames.SelectedItem;
                    if (o is Game)
                    {
                        Game g = (Game)o;
                        MessageBoxResult resp = MessageBox.Show("Are you sure you want to delete the settings for the game " + g.name + "?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);

                        if (resp == MessageBoxResult.Yes)
                        {
                            // Called with a null key and value for the game's section, then the
                            // row leaves the list after the confirmation.
                            iniF.IniWriteValue(g.name, null, null);
                            ini_games.Remove(g);
                        }
                    }
                }
                else
                {
                    MessageBoxResult resp = MessageBox.Show("No Game selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        private void AddSettings(object sender, RoutedEventArgs e)
        {
           // Without database games the lookup dialog would have nothing to offer.
           if (items.Count == 0) {
                MessageBox.Show("Database file contains no games", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                GameLookupForm dialog = new GameLookupForm(items);
                dialog.Owner = this;
                dialog.ShowDialog();

                if (!dialog.cancelled)
                {
                    GameXml game = dialog.selected_gameXML;
                    Game newgame = new Game(game.name, "", systemName);
                    newgame.description = game.description;
                    // The duplicate test goes through Game's equality against the existing rows.
                    if (!ini_games.Contains(newgame))
                    {
                        //Attempt to edit settings.
                        bool configurationAdded = EditGame(newgame);
                        
                        //Don't add to list if no settings configured
                        if (configurationAdded)
                            ini_games.Add(newgame);
                    }
                    else {
                        MessageBox.Show("You already have settings for the game " + game.name, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            
        }
    }
}
