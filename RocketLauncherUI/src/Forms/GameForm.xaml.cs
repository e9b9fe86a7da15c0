/*
 * A WPF dialog that sets a per-game entry: the game name, the system it points to, and the
 * emulator that launches it. The constructor builds lowercase name lists of systems, games and
 * emulators, then makes the form its own DataContext so XAML can bind to them. Lookup buttons go
 * through LookupClick, which uses reflection to find the target property and opens a game, system
 * or emulator picker. The emulator choices depend on whether game.system differs from the selected
 * system, so picking a system rebuilds them. The cancelled flag stays true unless the OK checks
 * pass.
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
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for GameForm.xaml
    /// </summary>
    public partial class GameForm : Window
    {
        /// <summary>
        /// Compared with game.system to decide whether emulators must come from another system.
        /// </summary>
        private String selectedSystem;
        private Boolean newGame;

        /// <summary>
        /// Handed to GameLookupForm as the games to pick from.
        /// </summary>
        private ObservableCollection<GameXml> xmlgames;
        private List<GameSystem> systems_list;
        private List<Emulator> emu_list;
        /// <summary>
        /// The Emulator objects offered by findEmulator. Rebuilt by buildEmulatorsList.
        /// </summary>
        private List<Emulator> filtered_emu_list;
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public bool cancelled
        {
            get;
            set;
        }
        public Game game
        {
            get;
            set;
        }
        private String main_folder
        {
            get;
            set;
        }
        public List<String> systems
        {
            get;
            set;
        }
        public List<String> games
        {
            get;
            set;
        }
        public List<String> emulators
        {
            get;
            set;
        }

        public GameForm(Game game, ObservableCollection<GameXml> xmlgames, List<GameSystem> systems_list, List<Emulator> emu_list, String main_folder, String selectedSystem, Boolean newGame)
        {
            this.game = game;
            this.xmlgames = xmlgames;
            this.emu_list = emu_list;
            this.systems_list = systems_list;
            this.main_folder = main_folder;
            this.selectedSystem = selectedSystem;
            this.newGame = newGame;

            // Names are stored lowercased in all three lists.
            systems = new List<String>();
            foreach (GameSystem s in systems_list)
            {
                systems.Add(s.name.ToLower());
            }

            games = new List<String>();
            foreach (GameXml g in xmlgames)
            {
                games.Add(g.name.ToLower());
            }

            emulators = new List<String>();
            filtered_emu_list = new List<Emulator>();
            // Must run after emulators and filtered_emu_list are created, because it clears both.
            buildEmulatorsList();

            // Starts true so that any close other than an accepted OK counts as a cancel.
            this.cancelled = true;
            this.DataContext = this;
            InitializeComponent();
            initInfoPanel();
            setupLookupButtons();
            btOk.Visibility = newGame ? Visibility.Visible : Visibility.Hidden;
            btOk.IsEnabled = newGame;
            // In edit mode the game name and its lookup button are locked.
            txtGame.IsEnabled = newGame;
            btGame.IsEnabled = newGame;
            if (!newGame)
                this.Title = "Edit " + game.name + " Game";
        }

        private void setupLookupButtons()
        {
            btGame.setClickHander(LookupClick);
            btSystem.setClickHander(LookupClick);
            btEmulator.setClickHander(LookupClick);
        }

        /// <summary>
        /// Rebuilds both emulator lists from the current game.system. If the game uses the selected
        /// system, or has none, every emulator in emu_list is offered. Otherwise only global
        /// emulators are offered, plus those read from the other system's Emulators.ini.
        /// </summary>
        private void buildEmulatorsList()
        {
            emulators.Clear();
            filtered_emu_list.Clear();

            // Compared case-insensitively: game.system "SNES" with selectedSystem "snes" gives
            // false, so all emulators are kept.
            bool from_other_systems = (game.system != null && game.system.Length > 0 && game.system.ToLower().CompareTo(selectedSystem.ToLower()) != 0);
            foreach (Emulator e in emu_list)
            {
                if (!from_other_systems || e.isGlobalEmu)
                {
                    emulators.Add(e.name.ToLower());
                    filtered_emu_list.Add(e);
                }
            }
            if (from_other_systems)
            {
                // For main_folder "C:\RL" and system "Nintendo 64", this builds
                // "C:\RL\Settings\Nintendo 64\Emulators.ini".
                String other_emu_ini = main_folder + "\\Settings\\" + game.system + "\\Emulators.ini";
                List<Emulator> other_emulators = new List<Emulator>();
                if (File.Exists(other_emu_ini))
                {
                    IniParser emu_ini = new IniParser(other_emu_ini);
                    String[] emu_names = emu_ini.EnumSections();
                    foreach (String emu_name in emu_names)
                    {
                        // Every INI section except ROMS, compared case-insensitively, is taken as
                        // an emulator name and used for both arguments of the new Emulator.
                        if (emu_name.ToUpper().CompareTo("ROMS") != 0)
                        {
                            emulators.Add(emu_name.ToLower());
                            other_emulators.Add(new Emulator(emu_name, emu_name, false, game.system, ""));
                        }
                    }
                }
                // The other system's emulators are placed ahead of the global ones in
                // filtered_emu_list. The emulators name list holds the global names first. If the
                // INI file is missing, only the global emulators remain.
                other_emulators.AddRange(filtered_emu_list);
                filtered_emu_list.Clear();
                filtered_emu_list.AddRange(other_emulators);
            }
        }

        private void initInfoPanel()
        {
            FlowDocument doc = new FlowDocument();
            Paragraph para1 = new Paragraph();
            para1.Inlines.Add(new Run("Use this form if you want to launch a game with an emulator rather than the default one for this system. You can even use emulators from other systems if you desire."));
            Paragraph para2 = new Paragraph();
            para2.Inlines.Add(new Run("You can use this form if you want to merge games from different databases together, simply create the database and then point each game to it's respective system."));
            doc.Blocks.Add(para1);
            doc.Blocks.Add(para2);
            pnlInfo.setFlowDoc(doc);
        }

        /// <summary>
        /// The target object and property are resolved by reflection, the same way as in the other
        /// lookup forms: TargetObject names a property of this form, or is empty to mean the form
        /// itself.
        /// </summary>
        protected void LookupClick(Object sender, EventArgs e)
        {
            if (sender is LookupButton)
            {
                LookupButton lsb = (LookupButton)sender;
                String command = lsb.Command;
                String targetObject = lsb.TargetObject;
                String targetProperty = lsb.TargetProperty;
                Object obj = null;
                PropertyInfo propInfo = null;
                String basepath = main_folder;
                String emupath = main_folder;

                obj = this;
                if (targetObject != null && targetObject.Length > 0)
                {
                    PropertyInfo pi = this.GetType().GetProperty(targetObject);
                    obj = pi.GetValue(this, null);
                }

                if (obj != null)
                {
                    Type type = obj.GetType();
                    propInfo = type.GetProperty(targetProperty);
                }

                if (propInfo != null)
                {
                    Boolean changed = false;
                    // The game is set only if the picker was not cancelled and returned a
                    // non-empty name.
                    if (lsb.SearchMode.CompareTo("GAME") == 0)
                    {
                        GameLookupForm lf = new GameLookupForm(xmlgames);
                        lf.Owner = this;
                        lf.ShowDialog();
                        if (!lf.cancelled)
                        {
                            String selectedGame = lf.selected_game;
                            if (selectedGame != null && selectedGame.Length > 0)
                            {
                                propInfo.SetValue(obj, selectedGame, null);
                                changed = true;
                            }
                        }
                    }
                    else if (lsb.SearchMode.CompareTo("SYSTEM") == 0)
                    {
                        SystemLookupForm sf = new SystemLookupForm(systems_list);
                        sf.Owner = this;
                        sf.ShowDialog();
                        if (!sf.cancelled)
                        {
                            String selectedSystem = sf.selected_system;
                            // buildEmulatorsList reads game.system, so it is rerun after the
                            // property is set. UpdateSource then pushes the emulator text box's
                            // current text back into its bound source.
                            propInfo.SetValue(obj, selectedSystem, null);
                            changed = true;
                            buildEmulatorsList();
                            txtEmulator.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                        }
                    }
                    else if (lsb.SearchMode.CompareTo("EMULATOR") == 0)
                    {
                        // findEmulator returns "" when cancelled, which leaves the property
                        // untouched.
                        String selEmu = findEmulator();
                        if (selEmu != null && selEmu.Length > 0)
                        {
                            propInfo.SetValue(obj, selEmu, null);
                            txtEmulator.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                            changed = true;
                        }
                    }
                }
            }
        }

        private Boolean isGlobalSystem()
        {
            return selectedSystem.CompareTo("GLOBAL") == 0;
        }

        private String findEmulator()
        {
            // A new list is passed, so the lookup form cannot add or remove entries in
            // filtered_emu_list.
            List<Emulator> filteredEmuList = new List<Emulator>();
            filteredEmuList.AddRange(filtered_emu_list);

            EmulatorLookupForm lf = new EmulatorLookupForm(filteredEmuList, false);
            lf.Owner = this;
            lf.ShowDialog();
            Emulator emu = null;
            if (!lf.cancelled)
            {
                emu = lf.selected_emulator;
            }
            // Returns an empty string when the picker was cancelled or nothing was selected.
            return emu == null ? "" : emu.name;
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // A game name is required. After that, either an emulator or a system is enough; only
            // both empty is rejected.
            String name = txtGame.Text.Trim();
            String emulator = txtEmulator.Text.Trim();
            String sysname = txtSystem.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show("You must fill the game name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (emulator.Length == 0 && sysname.Length == 0)
            {
                MessageBox.Show("You must fill either the emulator or system names", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // Cleared before Close so that Window_Closing_1 skips its confirmation prompt.
                this.cancelled = false;
                this.Close();
            }
        }

        private void Window_Closing_1(object sender, CancelEventArgs e)
        {
            // Asks only for a new game that was not accepted. Answering No sets e.Cancel, which
            // keeps the form open.
            if (newGame && cancelled)
            {
                if (MessageBox.Show("You are closing this form without saving, game settings won't be created. Are you sure you want to continue?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
