/*
 * Builds a WPF editor window for a module's INI settings from the module's schema. It then reads
 * the INI file into that form and writes each edit back to the file straight away. The constructor
 * finds the emulator folder used for %EmulatorPath% base paths and loads the system's game list.
 * It then calls buildForm and fillIniValues in that order: buildForm creates one tab per schema
 * section and one labelled control per key, recording each in controls_per_key under
 * "section|key", and fillIniValues puts the stored values into those controls. Edits flow back
 * through TextBox_LostFocus, ComboBox_SelectionChanged and the lookup, hotkey, window-title and
 * process-name dialogs, and each of these ends in IniUpdateValue or IniWriteValue. Keys of the
 * %RomName% section are shared by all games: selecting a row in the rom grid sets
 * selected_rom_name, reloads those controls from that game's own section and sends later writes
 * there, while fillingValues stops write-back during programmatic loads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using System.Management;
using RocketLauncher.UI.Util;
using System.Xml;
using log4net;

namespace RocketLauncher.UI.Forms
{
    public partial class ModuleIniFileEditor : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// One log4net logger for the class, named after the declaring type found by reflection;
        /// the process-detection code uses it to trace each step and to record errors that are
        /// caught and then skipped.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Placeholder names used by the schema. ROMNAME marks the per-game section whose controls
        /// are shared by every game; it stays literally in control tags so writes can be redirected
        /// to the selected game. SYSTEMNAME is replaced by the current system name wherever a
        /// section or ini file is named with it.
        /// </summary>
        private static string ROMNAME = "%RomName%";
        private static string SYSTEMNAME = "%SystemName%";
        /// <summary>
        /// Group used when a section declares no groups, and the fallback for keys without a group
        /// attribute when the group list is empty.
        /// </summary>
        private static string DEFAULT_GROUP_NAME = "General";

        /// <summary>
        /// Pairs a stored ini value with the text shown for it in a combo box. Entries come from
        /// the schema's VALUES list, and buildForm also builds the true/false entries and the blank
        /// entries this way; CreateComboBox turns each one into a ComboBoxItemString.
        /// </summary>
        private class AdmissibleValue
        {
            internal AdmissibleValue(string Value, string Description)
            {
                this.Value = Value;
                this.Description = Description;
            }

            internal string Value { get; private set; }
            internal string Description { get; private set; }
        }

        /// <summary>
        /// True when editing the module's global ini rather than a system-specific one; it picks
        /// which schema ini description is loaded, the info panel text and the window title.
        /// </summary>
        private bool globalIni;
        /// <summary>
        /// System whose settings are being edited; the exact string GLOBAL means no system, which
        /// hides the launch toolbar and drops Rom and System sections from the form.
        /// </summary>
        private string systemName;
        private Module module;
        private string iniPath;
        /// <summary>
        /// Maps "section|key" to the control that edits it. The same string is stored in each text
        /// box and combo box Tag, so handlers can go from a control to its ini key and from a key
        /// to its control. For rom-section keys the section part is the literal %RomName%, not a
        /// game name.
        /// </summary>
        private Dictionary<string, Control> controls_per_key = new Dictionary<string, Control>();
        /// <summary>
        /// Table of games that have their own settings; it stays null unless the schema has a rom
        /// section, and fillIniValues checks for that before listing sections.
        /// </summary>
        private DataGrid rom_grid = null;
        /// <summary>
        /// Names of the rom-section keys, used to reload or clear only those controls when the
        /// selected game changes or is deleted.
        /// </summary>
        private List<string> romSection_keys = new List<string>();
        /// <summary>
        /// Name of the game selected in the rom grid, or empty when none is selected. Its length
        /// drives isEditable, and writes to rom keys are dropped while it is empty.
        /// </summary>
        private string selected_rom_name = "";
        /// <summary>
        /// RocketLauncher folder from the UI settings; the constructor makes a relative value
        /// absolute against the application directory, and it is the base path for keys that name
        /// none.
        /// </summary>
        private string RL_Folder = BaseWindow.RLUIini.rlfolder;
        /// <summary>
        /// Names of the system's games in the same order as gamesList, so an index found by name
        /// here picks the matching GameXml there. Both stay null in the global context or when no
        /// game list is passed.
        /// </summary>
        private List<string> gameNamesList;
        private ObservableCollection<GameXml> gamesList;
        /// <summary>
        /// Set while controls are filled from the ini, so ComboBox_SelectionChanged does not write
        /// the loaded values straight back to the file.
        /// </summary>
        private bool fillingValues = false;
        /// <summary>
        /// User settings that allow editing of path and hotkey boxes. Outside the rom section they
        /// set IsEnabled once at build time; inside it they are combined with isEditable through
        /// the bound properties below.
        /// </summary>
        private bool paths_editable = BaseWindow.RLUIini.editablepaths;
        private bool hotkeys_editable = BaseWindow.RLUIini.editablehotkeys;
        /// <summary>
        /// Bound properties that enable rom-section controls. isEditable is true only while a game
        /// is selected, and the other two also need the matching user setting; for example, with
        /// paths_editable false a path box stays disabled even with a game selected. They are
        /// computed on each read, so DataGrid_SelectionChanged raises PropertyChanged for all three
        /// to refresh their bindings.
        /// </summary>
        public bool isEditable { get { bool rc = selected_rom_name.Length > 0; return rc; } private set { } }
        public bool isPathsEditable { get { bool rc = paths_editable && isEditable; return rc; } private set { } }
        public bool isHotkeysEditable { get { bool rc = hotkeys_editable && isEditable; return rc; } private set { } }
        /// <summary>
        /// Folder of the system's default emulator executable, or null when none was resolved; it
        /// replaces the %EmulatorPath% base path.
        /// </summary>
        private string emuFolder = null;
        /// <summary>
        /// Game chosen through LaunchMainGame, launched again next time when the launch-previous
        /// box is checked.
        /// </summary>
        private string lastLaunchedGame = null;

        /// <summary>
        /// Raises PropertyChanged on every set so bound controls refresh; the backing field starts
        /// as true.
        /// </summary>
        public bool launchLastGame
        {
            get
            {
                return _launchLastGame;
            }
            set
            {
                _launchLastGame = value;
                NotifyPropertyChanged("launchLastGame");
            }
        }
        private bool _launchLastGame = true;

        /// <summary>
        /// inif reads, writes and lists the keys of the module ini, and inip is used only to
        /// enumerate its section names when the rom grid is filled. buildForm opens both on the
        /// same iniPath.
        /// </summary>
        private IniFile inif;
        private IniParser inip;

        /// <summary>
        /// Games shown in the rom grid. It is the grid's ItemsSource, so adding or removing items
        /// updates the table.
        /// </summary>
        ObservableCollection<Game> rom_settings;

        /// <summary>
        /// Rom-section text boxes for the ExeTarget, ExeStartIn, ExeParams and steamid keys. Their
        /// Tag supplies the key name when a dropped shortcut or a newly added game writes those
        /// values straight into the ini, and each stays null when the schema has no such key.
        /// </summary>
        private TextBox txtExeTargetControl;
        private TextBox txtExeStartInControl;
        private TextBox txtExeParamsControl;
        private TextBox txtSteamIdControl;

        //BEGIN KEYBOARD HOOK

        public List<string> current_processes = new List<string>();
        /// <summary>
        /// Process names running before detection starts, and the processes found to be new on the
        /// latest Ctrl+Q press; ProcessNameClick clears both at the start of each run.
        /// </summary>
        public List<ProcessData> new_processes = new List<ProcessData>();

        //END KEYBOARD HOOK

        //BEGIN PROPERTY CHANGED EVENT

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Standard INotifyPropertyChanged raise; it does nothing when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //END PROPERTY CHANGED EVENT

        public ModuleIniFileEditor(bool globalIni, string systemName, Module module, GameXmlList gameXMLList)
        {
            // The constructor resolves emuFolder and the game list first. It sets DataContext
            // before InitializeComponent, and calls InitializeComponent before buildForm, because
            // buildForm uses the named controls tabMain, pnlInfo and toolbarLaunch and creates
            // bindings without a source that resolve against this window. fillIniValues must come
            // last, since it needs the controls and the ini objects created by buildForm.
            this.globalIni = globalIni;
            this.systemName = systemName;
            this.module = module;

            //BEGIN GET EMU FOLDER

            EmulatorIni globalEmulatorIni = new EmulatorIni(BaseWindow.settings_folder);
            // Two views of the same settings folder, one fixed to GLOBAL and one to the current
            // system, so an emulator can be looked up first in the system settings and then in the
            // global ones.
            globalEmulatorIni.systemname = "GLOBAL";

            EmulatorIni systemEmulatorIni = new EmulatorIni(BaseWindow.settings_folder);
            systemEmulatorIni.systemname = systemName;

            // The emulator folder is searched for only when the system names a default emulator;
            // otherwise emuFolder stays null.
            string defaultemulator = systemEmulatorIni.defaultemulator;
            if (defaultemulator != null && defaultemulator.Trim().Length > 0)
            {
                // Lookup order: the system emulator with the default name, then the global one
                // with that name, then a scan that matches emulators by module file.
                Emulator tmpEmu = systemEmulatorIni.GetEmulator(defaultemulator);
                if (tmpEmu == null)
                {
                    tmpEmu = globalEmulatorIni.GetEmulator(defaultemulator);
                    if (tmpEmu == null)
                    {
                        // Scans the system emulators when j is 0 and the global ones when j is 1,
                        // stopping as soon as a match is found.
                        for (int j = 0; j < 2 && tmpEmu == null; j++)
                        {
                            ObservableCollection<Emulator> emuList = ((j == 0) ? systemEmulatorIni.emulators : globalEmulatorIni.emulators);
                            foreach (Emulator emu in emuList)
                            {
                                // An emulator whose module is blank uses its name as the module.
                                // Only relative module values are compared below; absolute ones
                                // never match in this scan.
                                string moduleOfEmu = ((emu.module != null && emu.module.Trim().Length != 0) ? emu.module : emu.name);
                                if (FileUtils.isRelativePath(moduleOfEmu))
                                {
                                    // The modules folder is the configured modules path, or the
                                    // RocketLauncher folder plus Modules, and is made absolute
                                    // against the RocketLauncher folder when relative. A module
                                    // value Foo is then resolved to that folder plus Foo and
                                    // compared with module.filename ignoring case.
                                    string module_folder = ((BaseWindow.generalRLini.modulespath != null && BaseWindow.generalRLini.modulespath.Trim().Length != 0) ? BaseWindow.generalRLini.modulespath : BaseWindow.RLUIini.rlfolder + "\\" + "Modules");

                                    if (FileUtils.isRelativePath(module_folder))
                                    {
                                        module_folder = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, module_folder);
                                    }

                                    moduleOfEmu = FileUtils.getFullPathFromRelative(module_folder, moduleOfEmu);

                                    if (moduleOfEmu.Equals(module.filename, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        tmpEmu = emu;
                                        // break leaves the inner foreach, and the j loop then
                                        // stops because tmpEmu is set.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (tmpEmu != null)
                {
                    // A relative emulator path is resolved against the emulator's own basePath,
                    // and only its directory is kept; for example, an executable at
                    // Emus\Foo\foo.exe gives the folder Emus\Foo.
                    string tmpEmuPath = tmpEmu.path;
                    if (tmpEmuPath != null && tmpEmuPath.Trim().Length > 0)
                    {
                        if (FileUtils.isRelativePath(tmpEmuPath))
                        {
                            tmpEmuPath = FileUtils.getFullPathFromRelative(tmpEmu.basePath, tmpEmuPath);
                        }
                        emuFolder = Path.GetDirectoryName(tmpEmuPath);
                    }
                }
            }

            // Made absolute after the emulator search, which reads the folder from the settings
            // itself; from here on every base path uses this absolute value.
            if (FileUtils.isRelativePath(RL_Folder))
            {
                RL_Folder = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), RL_Folder);
            }

            //END GET EMU FOLDER

            if (!isGlobalSystem() && gameXMLList != null)
            {
                //BEGIN GET GAMES FOR SYSTEM
                
                gamesList = gameXMLList.getGameList(true);

                // Copied in order from gamesList so that the indexes of the two lists line up.
                gameNamesList = new List<string>();

                foreach (GameXml game in gamesList)
                {
                    gameNamesList.Add(game.name);
                }

                //END GET GAMES FOR SYSTEM
            }

            this.DataContext = this;

            InitializeComponent();
            // The title says Global or System according to globalIni, not systemName.
            Title = ((globalIni) ? "Global" : "System") + " Settings Editor for " + module.name;

            //BEGIN BUILD FORM

            buildForm();

            //END BUILD FORM

            //BEGIN FILL FIELDS WITH VALUES

            fillIniValues();

            //END FILL FIELDS WITH VALUES
        }

        /// <summary>
        /// The comparison is case-sensitive, so only the exact string GLOBAL counts as the global
        /// context.
        /// </summary>
        private bool isGlobalSystem()
        {
            return systemName.CompareTo("GLOBAL") == 0;
        }

        private void initInfoPanel()
        {
            // Fills the info panel with help text and an image. The two branches differ only in
            // the image and in whether they name global or system-specific settings. The paragraph
            // warning that rom settings apply to one system is added only when a real system is
            // selected.
            FlowDocument doc = new FlowDocument();

            if (globalIni)
            {
                pnlInfo.ImageSource = @"..\Forms\resources\png\ModuleInis.png";

                Paragraph p1 = new Paragraph();
                p1.Inlines.Add(new Run("In this form you can configure all the GLOBAL SETTINGS for the selected module, " +
                                       "navigate through the tabs to view the different settings and set the desired values."));

                Paragraph p2 = new Paragraph();
                p2.Inlines.Add(new Run("TextBoxes with a gray background means that those settings are currently not set and therefore the " + 
                                       "module will use the default values for it."));

                Paragraph p3 = new Paragraph();
                p3.Inlines.Add(new Run("If the module supports per game specific settings they will be defined under a tab called Rom Settings, " +
                                       "simply add the game to the table and set it's settings below."));

                doc.Blocks.Add(p1);
                doc.Blocks.Add(p2);
                doc.Blocks.Add(p3);

                if (systemName.CompareTo("GLOBAL") != 0)
                {
                    Paragraph p4 = new Paragraph();
                    p4.Inlines.Add(new Run("You are currently working in the context of "));
                    p4.Inlines.Add(new Bold(new Run(systemName)));
                    p4.Inlines.Add(new Run(" so be aware that any options you set under the Rom Settings tab (if one exists) " +
                                           "will only apply to that specific system."));
                    doc.Blocks.Add(p4);
                }
            }
            else
            {
                pnlInfo.ImageSource = @"..\Forms\resources\png\SystemInis.png";

                Paragraph p1 = new Paragraph();
                p1.Inlines.Add(new Run("In this form you can configure all the SYSTEM SPECIFIC SETTINGS settings for the selected module, " +
                                       "navigate through the tabs to view the different settings and set the desired values."));

                Paragraph p2 = new Paragraph();
                p2.Inlines.Add(new Run("TextBoxes with a gray background means that those settings are currently not set and therefore the " +
                                       "module will use the default values for it."));

                Paragraph p3 = new Paragraph();
                p3.Inlines.Add(new Run("If the module supports per game specific settings they will be defined under a tab called Rom Settings, " +
                                       "simply add the game to the table and set it's settings below."));

                doc.Blocks.Add(p1);
                doc.Blocks.Add(p2);
                doc.Blocks.Add(p3);

                if (systemName.CompareTo("GLOBAL") != 0)
                {
                    Paragraph p4 = new Paragraph();
                    p4.Inlines.Add(new Run("You are currently working in the context of "));
                    p4.Inlines.Add(new Bold(new Run(systemName)));
                    p4.Inlines.Add(new Run(" so be aware that any options you set under the Rom Settings tab (if one exists) " +
                                           "will only apply to that specific system."));
                    doc.Blocks.Add(p4);
                }
            }

            pnlInfo.setFlowDoc(doc);
        }

        private void buildForm()
        {
            // Launching needs a system, so the launch toolbar is hidden in the global context;
            // Hidden keeps the space it takes in the layout.
            if (isGlobalSystem())
            {
                toolbarLaunch.Visibility = System.Windows.Visibility.Hidden;
            }

            // The validator supplies the schema's ini description for GLOBAL when editing global
            // settings, or for the current system otherwise, and the schema file's path in
            // isdPath.
            IsdValidator validator = new IsdValidator(module);
            INISCHEMAINIFILE schemaIniFile = validator.getIniFileForSystem(globalIni ? "GLOBAL" : systemName);

            FileInfo fi = new FileInfo(validator.isdPath);
            string prefix_folder = fi.DirectoryName;
            // The ini file sits next to the schema file. Its base name is the schema's ini name,
            // except that %ModuleName% becomes the schema file name without its extension and
            // %SystemName% becomes the system name. For example, schema Foo.isd with ini name
            // %ModuleName% gives Foo.ini in the same folder.
            string prefix = schemaIniFile.name;
            string ini_type = schemaIniFile.INITYPE.ToString();
            if (prefix.Trim().ToUpper().CompareTo("%MODULENAME%") == 0)
            {
                prefix = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
            }
            else if (prefix.Trim().ToUpper().CompareTo(SYSTEMNAME.ToUpper()) == 0)
            {
                prefix = systemName;
            }
            bool required = schemaIniFile.required;

            iniPath = prefix_folder + @"\" + prefix + ".ini";
            inif = new IniFile(iniPath);
            inip = new IniParser(iniPath);

            bool is_global_system = isGlobalSystem();

            initInfoPanel();
            
            //BEGIN INI SECTIONS

            INISCHEMAINIFILESECTION[] sections = schemaIniFile.SECTIONS;

            // Each schema section becomes one main tab, after filtering. Rom and System sections
            // are skipped in the global context, and a System section is kept only when it is
            // named %SystemName% or exactly the current system. For example, with system Foo,
            // sections %SystemName% and Foo are shown (the first renamed to Foo) and Bar is
            // skipped.
            foreach (INISCHEMAINIFILESECTION section in sections)
            {
                string section_name = section.name;
                bool section_required = section.required;
                string section_type = section.SECTIONTYPE.ToString();

                // A section is the per-game section when its name matches %RomName% ignoring case
                // and surrounding spaces; this flag chooses the table, sub-tab and binding layout
                // below.
                bool is_rom_section = (section_name.Trim().ToUpper().CompareTo(ROMNAME.ToUpper()) == 0);

                if (section_type.CompareTo(INISCHEMAINIFILESECTIONSECTIONTYPE.Rom.ToString()) == 0 && is_global_system)
                    continue;

                if (section_type.CompareTo(INISCHEMAINIFILESECTIONSECTIONTYPE.System.ToString()) == 0)
                {
                    if (is_global_system)
                        continue;

                    if (section_name.Trim().ToUpper().CompareTo(SYSTEMNAME.ToUpper()) != 0 && section_name.CompareTo(systemName) != 0)
                        continue;

                    if (section_name.Trim().ToUpper().CompareTo(SYSTEMNAME.ToUpper()) == 0)
                    {
                        section_name = systemName;
                    }
                }

                //BEGIN GROUPS

                List<string> groups = new List<string>();
                // Group names are collected for every section, but only the rom section turns them
                // into sub-tabs; other sections put all their keys in one grid. A section with no
                // groups gets the single General group.
                if (section.GROUPS != null)
                {
                    foreach (INISCHEMAINIFILESECTIONGROUP group in section.GROUPS)
                    {
                        groups.Add(group.name.ToString().Trim());
                    }
                }
                if (groups.Count == 0)
                    groups.Add(DEFAULT_GROUP_NAME);

                //BEGIN MAIN TABS

                TabItem curr_sectionTabItem = new TabItem();
                // The tab header is a 16x16 icon plus text; the rom section shows Rom Settings and
                // a games icon instead of its placeholder name.
                StackPanel curr_sectionHeader = new StackPanel();
                curr_sectionHeader.Orientation = Orientation.Horizontal;
                Image curr_sectionHeaderImage = new Image();
                BitmapImage i2 = new BitmapImage();
                i2.BeginInit();
                i2.UriSource = new Uri( (is_rom_section) ? @"..\Forms\resources\png\Games_24x24.png" : @"..\Forms\resources\png\IniSettings_24x24.png", UriKind.Relative);
                i2.EndInit();
                curr_sectionHeaderImage.Source = i2;
                curr_sectionHeaderImage.Height = 16;
                curr_sectionHeaderImage.Width = 16;
                TextBlock curr_sectionHeaderText = new TextBlock();
                curr_sectionHeaderText.Text = (is_rom_section) ? "Rom Settings" : section_name;
                curr_sectionHeader.Children.Add(curr_sectionHeaderImage);
                curr_sectionHeader.Children.Add(curr_sectionHeaderText);
                curr_sectionTabItem.Header = curr_sectionHeader;

                tabMain.Items.Add(curr_sectionTabItem);

                // Six columns per settings grid: label, control and button for the left column of
                // keys (0 to 2), and the same again for the right column (3 to 5). Labels take 210
                // pixels and buttons 30, and the two control columns share the remaining width
                // equally.
                Grid curr_section = new Grid();
                curr_section.Margin = new Thickness(4);
                curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(210) });
                curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30) });
                curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(210) });
                curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30) });

                INISCHEMAINIFILESECTIONKEY[] keys = section.KEYS;

                //END MAIN TABS

                //BEGIN ROW 0 - ROM GRID & ADD/DEL/RUN ROM BUTTONS

                Grid curr_sectionRootGrid = null;
                // romActions holds the add, delete and launch buttons and later the shortcut drop
                // target. sectionGrids maps each group to its settings grid and stays empty
                // outside the rom section, which is how the key loop tells the two layouts apart.
                StackPanel romActions = null;
                Dictionary<string, Grid> sectionGrids = new Dictionary<string, Grid>();

                // Layout state for the key loop: curr_row and curr_column give the next free cell,
                // remaining_keys counts the keys still to place, and fullrow_rows records rows
                // taken by full-width keys so the right column skips them. In the rom section each
                // group keeps its own copy of this state in the dictionaries below.
                int curr_row = 0;
                int curr_column = 0;
                int remaining_keys = keys.Length;
                List<int> fullrow_rows = new List<int>();
                bool contains_exe_target = false;

                // Rom section layout: a root grid with the game table area on top (row 0, star), a
                // splitter (row 1, auto) and a tab control with one tab per group (row 2, star).
                // The first six-column grid is reused only to hold the table area; the keys go
                // into new per-group grids.
                if (is_rom_section)
                {
                    curr_sectionRootGrid = new Grid();
                    curr_sectionRootGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    curr_sectionRootGrid.RowDefinitions.Add(CreateRowDefinition(0, -1, -1));

                    Grid.SetColumn(curr_section, 0);
                    Grid.SetRow(curr_section, 0);
                    curr_sectionRootGrid.Children.Add(curr_section);

                    Grid curr_sectionRomBody = new Grid();
                    curr_sectionRomBody.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    // The table area has a 30-pixel caption row, a star row for the game table and
                    // a 30-pixel row (minimum 30) for the action buttons.
                    curr_sectionRomBody.RowDefinitions.Add(CreateRowDefinition(30, -1, -1));
                    Label lblRomSection = CreateLabel("Set specific Rom Settings for " + systemName + " below", 0, 0, 1);
                    lblRomSection.Margin = new Thickness(2);
                    curr_sectionRomBody.Children.Add(lblRomSection);
                    

                    curr_sectionRomBody.RowDefinitions.Add(CreateRowDefinition(0, -1, -1));
                    // The table lists games that have their own settings; selecting one loads that
                    // game's values into the shared rom controls through
                    // DataGrid_SelectionChanged.
                    DataGrid grid = CreateDataGrid(1, 0, 1);
                    curr_sectionRomBody.Children.Add(grid);
                    rom_grid = grid;
                    rom_settings = new ObservableCollection<Game>();
                    rom_grid.ItemsSource = rom_settings;

                    romActions = new StackPanel();
                    romActions.Orientation = Orientation.Horizontal;

                    Grid.SetColumn(romActions, 0);
                    Grid.SetRow(romActions, 2); 

                    // Icon buttons to add a game, delete the selected game's settings and launch
                    // it, handled by AddGameSection, DeleteGameSection and LaunchGame.
                    Button btnAdd = new Button();
                    btnAdd.Margin = new Thickness(0);
                    btnAdd.Height = 28;
                    btnAdd.Width = 30;
                    Image addImg = new Image();
                    BitmapImage x = new BitmapImage();
                    x.BeginInit();
                    x.UriSource = new Uri(@"..\Forms\resources\png\Add_16x16.png", UriKind.Relative);
                    x.EndInit();
                    addImg.Source = x;
                    btnAdd.Content = addImg;

                    ToolTip addTip = new ToolTip();
                    addTip.SetResourceReference(Control.StyleProperty, "AppToolTip");
                    addTip.Content = "Add new Rom Settings";
                    btnAdd.ToolTip = addTip;
                    btnAdd.Click += AddGameSection;

                    Button btnDelete = new Button();
                    btnDelete.Margin = new Thickness(0);
                    btnDelete.Height = 28;
                    btnDelete.Width = 30;
                    Image delImg = new Image();
                    BitmapImage x2 = new BitmapImage();
                    x2.BeginInit();
                    x2.UriSource = new Uri(@"..\Forms\resources\png\Remove_16x16.png", UriKind.Relative);
                    x2.EndInit();
                    delImg.Source = x2;
                    btnDelete.Content = delImg;

                    ToolTip deleteTip = new ToolTip();
                    deleteTip.SetResourceReference(Control.StyleProperty, "AppToolTip");
                    deleteTip.Content = "Delete Settings for selected Rom";
                    btnDelete.ToolTip = deleteTip;
                    btnDelete.Click += DeleteGameSection;

                    Button btnRun = new Button();
                    btnRun.Margin = new Thickness(0);
                    btnRun.Height = 28;
                    btnRun.Width = 30;
                    Image runImg = new Image();
                    BitmapImage x3 = new BitmapImage();
                    x3.BeginInit();
                    x3.UriSource = new Uri(@"..\Forms\resources\png\Launch.png", UriKind.Relative);
                    x3.EndInit();
                    runImg.Source = x3;
                    btnRun.Content = runImg;

                    ToolTip runTip = new ToolTip();
                    runTip.SetResourceReference(Control.StyleProperty, "AppToolTip");
                    runTip.Content = "Launch Selected Rom through RocketLauncher";
                    btnRun.ToolTip = runTip;
                    btnRun.Click += LaunchGame;

                    romActions.Children.Add(btnAdd);
                    romActions.Children.Add(btnDelete);
                    romActions.Children.Add(btnRun);

                    curr_sectionRomBody.RowDefinitions.Add(CreateRowDefinition(30, 30, -1));
                    curr_sectionRomBody.Children.Add(romActions);

                    // The reused six-column grid gets one star row and holds the whole table area
                    // across all six columns, so the table fills the top of the root grid.
                    RowDefinition rd = CreateRowDefinition(0, -1, -1);
                    curr_section.RowDefinitions.Add(rd);

                    Grid.SetColumn(curr_sectionRomBody, 0);
                    Grid.SetRow(curr_sectionRomBody, 0);
                    Grid.SetColumnSpan(curr_sectionRomBody, 6);
                    curr_section.Children.Add(curr_sectionRomBody);

                    // Splitter between the table area and the settings tabs; it lets the user
                    // resize the two star rows around it, and its 5-pixel height sets the size of
                    // its auto row.
                    GridSplitter gridSplitter = new GridSplitter();
                    gridSplitter.VerticalAlignment = VerticalAlignment.Center;
                    gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gridSplitter.Height = 5;

                    curr_sectionRootGrid.RowDefinitions.Add(CreateRowDefinition(-1, -1, -1));
                    Grid.SetColumn(gridSplitter, 0);
                    Grid.SetRow(gridSplitter, 1);
                    curr_sectionRootGrid.Children.Add(gridSplitter);

                    TabControl sectionTabsControl = new TabControl();
                    
                    // One sub-tab per group, each holding a fresh six-column grid in a vertical
                    // StackPanel inside a scroll viewer. curr_section is left pointing at the last
                    // one, but the key loop looks up the right grid for each key.
                    foreach (string group_name in groups)
                    {
                        TabItem sectionTabItem = new TabItem();
                        StackPanel sectionTabHeader = new StackPanel();
                        sectionTabHeader.Orientation = Orientation.Horizontal;
                        TextBlock sectionTabHeaderText = new TextBlock();
                        sectionTabHeaderText.Text = group_name;
                        sectionTabHeader.Children.Add(sectionTabHeaderText);
                        sectionTabItem.Header = sectionTabHeader;

                        curr_section = new Grid();
                        curr_section.Margin = new Thickness(4);
                        curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(210) });
                        curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                        curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30) });
                        curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(210) });
                        curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                        curr_section.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30) });

                        StackPanel panel = new StackPanel();
                        panel.Orientation = Orientation.Vertical;

                        panel.Children.Add(curr_section);

                        ScrollViewer scroll = new ScrollViewer();
                        scroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                        scroll.Content = panel;

                        // Add throws if two groups share the same trimmed name, since each group
                        // needs its own grid.
                        sectionGrids.Add(group_name, curr_section);

                        sectionTabItem.Content = scroll;

                        sectionTabsControl.Items.Add(sectionTabItem);
                    }

                    curr_sectionRootGrid.RowDefinitions.Add(CreateRowDefinition(0, -1, -1));

                    Grid.SetColumn(sectionTabsControl, 0);
                    Grid.SetRow(sectionTabsControl, 2);
                    curr_sectionRootGrid.Children.Add(sectionTabsControl);

                    GridLengthConverter glc = new GridLengthConverter();
                }
                else
                {
                    // Outside the rom section the six-column grid itself is the root and receives
                    // every key directly.
                    curr_sectionRootGrid = curr_section;
                }

                //END ROW 0 - ROM GRID & ADD/DEL/RUN ROM BUTTONS

                //BEGIN CONTENT FOR SECTION

                int curr_start_column = curr_column;
                // curr_start_column holds the row where the right column starts again; it is 0
                // here because curr_column is still 0, and it also seeds every group's starting
                // row. remaining_columns counts keys not yet placed, and remaining_normal_keys
                // counts the non-full-row keys placed in the left column.
                int remaining_columns = remaining_keys;
                int remaining_normal_keys = 0;

                // Per-group layout state for the rom section: current row and column, full-width
                // rows, group_rem_key_norm with each group's keys still to place (loaded into
                // remaining_columns), and group_rem_key_full with keys placed in its left column
                // (loaded into remaining_normal_keys).
                Dictionary<string, int> group_cur_rows = new Dictionary<string, int>();
                Dictionary<string, int> group_cur_column = new Dictionary<string, int>();
                Dictionary<string, int> group_rem_key_full = new Dictionary<string, int>();
                Dictionary<string, int> group_rem_key_norm = new Dictionary<string, int>();
                Dictionary<string, List<int>> group_fullrow_rows = new Dictionary<string, List<int>>();

                if (is_rom_section)
                {
                    foreach (string group_name in groups)
                    {
                        group_cur_rows.Add(group_name, curr_start_column);
                        group_cur_column.Add(group_name, curr_column);
                        group_rem_key_full.Add(group_name, remaining_normal_keys);
                        group_rem_key_norm.Add(group_name, 0);
                        group_fullrow_rows.Add(group_name, new List<int>());
                    }

                    // Counts the keys of each group, so each group splits its own keys between the
                    // two columns. For example, groups A and B with keys in A, A, B and one with
                    // no group give A 3 and B 1, because a key without a group goes to the first
                    // group.
                    foreach (INISCHEMAINIFILESECTIONKEY key in keys)
                    {
                        string group_name_key = (key.group != null) ? key.group.ToString().Trim() : (groups.Count > 0) ? groups.ElementAt<string>(0) : DEFAULT_GROUP_NAME;
                        group_rem_key_norm[group_name_key] = group_rem_key_norm[group_name_key] + 1;
                        
                    }
                }

                // The rom root grid is placed directly because each of its sub-tabs scrolls on its
                // own; other sections are wrapped in a scroll viewer.
                if (is_rom_section)
                {
                    curr_sectionTabItem.Content = curr_sectionRootGrid;
                }
                else
                {
                    ScrollViewer scroll2 = new ScrollViewer();
                    scroll2.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    scroll2.Content = curr_sectionRootGrid;

                    curr_sectionTabItem.Content = scroll2;
                }
                foreach (INISCHEMAINIFILESECTIONKEY key in keys)
                {
                    // Per-key schema values: the label falls back to the key name when altname is
                    // blank, a key without a group goes to the first group, and nullable is true
                    // when the schema leaves it unspecified. minLength and maxLength act as a
                    // value range for Integer and Decimal keys and as a length range for Binary,
                    // HexaDecimal and the String-like keys.
                    string key_name = key.name;
                    string key_altname = ((key.altname != null && key.altname.Trim().Length > 0) ? key.altname : key_name);
                    string key_description = (key.DESCRIPTION != null) ? key.DESCRIPTION.ToString() : "";
                    string group_name = (key.group != null) ? key.group.ToString().Trim() : (groups.Count > 0) ? groups.ElementAt<string>(0) : DEFAULT_GROUP_NAME;
                    bool key_required = key.required;
                    bool key_nullable = ((key.nullableSpecified) ? key.nullable : true);
                    // Missing limits default to the int extremes; int.Parse throws on a
                    // non-numeric or out-of-range limit, which stops the form build.
                    int minlength = ((key.minLength != null) ? int.Parse(key.minLength) : int.MinValue);
                    int maxlength = ((key.maxLength != null) ? int.Parse(key.maxLength) : int.MaxValue);

                    // In the rom section, this loads the state of the key's group, so keys of
                    // different groups fill their own grids independently.
                    if (sectionGrids.Count > 0)
                    {
                        curr_section = sectionGrids[group_name];
                        curr_row = group_cur_rows[group_name];
                        curr_column = group_cur_column[group_name];
                        remaining_columns = group_rem_key_norm[group_name];
                        remaining_normal_keys = group_rem_key_full[group_name];
                        fullrow_rows = group_fullrow_rows[group_name];
                    }
                    
                    // A key spans the full row only if the schema asks for it and the left column
                    // is the next free cell; a full-row key reached while filling the right column
                    // is laid out as a normal key.
                    bool is_full_row = ((key.FULLROWSpecified) ? key.FULLROW && curr_column == 0 : false);

                    // A required key can never be left empty, so it is treated as non-nullable
                    // whatever the schema says.
                    if (key_required)
                        key_nullable = false;

                    string type = key.KEYTYPE.ToString();
                    // PATHTYPE defaults to Any, which lets the validation rules accept both
                    // absolute and relative paths and lets the lookup follow the user's
                    // relative-path setting.
                    string pathType = (key.PATHTYPESpecified ? key.PATHTYPE.ToString() : INISCHEMAINIFILESECTIONKEYPATHTYPE.Any.ToString());
                    // Base path for relative values: the key's BASEPATH, with %EmulatorPath%,
                    // %RocketLauncherPath% and %ModulePath% replaced by the emulator folder, the
                    // RocketLauncher folder and the module file's folder, or the RocketLauncher
                    // folder when the key has none. %EmulatorPath% stays as the literal token when
                    // no emulator folder was found. LookupClick, WinTitleClick and HotkeyClick
                    // repeat this resolution.
                    string curr_base_path = ((key.BASEPATH != null) ? key.BASEPATH.ToString() : RL_Folder);
                    if (curr_base_path.Equals("%EmulatorPath%") && emuFolder != null && emuFolder.Trim().Length > 0)
                    {
                        curr_base_path = emuFolder;
                    }
                    else if (curr_base_path.Equals("%RocketLauncherPath%"))
                    {
                        curr_base_path = RL_Folder;
                    }
                    else if (curr_base_path.Equals("%ModulePath%"))
                    {
                        curr_base_path = Directory.GetParent(module.filename).FullName;
                    }

                    if (section_name.Trim().ToUpper().CompareTo(ROMNAME.ToUpper()) == 0)
                    {
                        romSection_keys.Add(key_name);
                    }

                    //BEGIN VALUES

                    object[] key_values = key.VALUES;
                    // Admissible values become combo box entries. A missing value counts as empty,
                    // and a blank description falls back to the value itself; for example, a value
                    // 2 with no description is shown as 2.
                    List<AdmissibleValue> admissibleValues = new List<AdmissibleValue>();
                    if (key_values != null)
                    {
                        foreach (VALUE val in key_values)
                        {
                            string value = (val.Value == null) ? "" : val.Value;
                            string description = (val.description == null || val.description.Trim().Length == 0) ? value : val.description.Trim();

                            AdmissibleValue av = new AdmissibleValue(value, description);

                            admissibleValues.Add(av);
                        }
                    }

                    //END VALUES

                    //BEGIN LISTBOX SUBTYPES

                    object[] fileextensions = key.FILEEXTENSIONS;
                    // Each FILEEXTENSIONS entry is read as an XmlNode array whose first node holds
                    // the extension. The entries build a dialog filter of name|*.ext pairs with
                    // the last separator trimmed, and the first one becomes the default; for
                    // example, exe and bat give "exe|*.exe|bat|*.bat" with default exe.
                    List<string> admissibleFileExtensions = new List<string>();
                    string filesFilter = string.Empty;
                    string defaultExtension = string.Empty;
                    if (fileextensions != null)
                    {
                        foreach (XmlNode[] node in fileextensions)
                        {
                            String value = node[0].Value;
                            admissibleFileExtensions.Add(value);
                            filesFilter += value + "|*." + value + "|";
                            if (defaultExtension.Length == 0)
                                defaultExtension = value;
                        }

                        if (filesFilter.Length > 0)
                            filesFilter = filesFilter.Substring(0, filesFilter.Length - 1);
                    }

                    //END LISTBOX SUBTYPES

                    //NOTE: the values for type can be (and the code will handle it as if they were):

                    // KeyType=FilePath
                    // KeyType=FolderPath
                    // KeyType=FileOrFolderPath
                    // KeyType=FileName
                    // KeyType=FileNameNoExt
                    // KeyType=Integer
                    // KeyType=Long
                    // KeyType=Decimal
                    // KeyType=HexaDecimal
                    // KeyType=Binary
                    // KeyType=Boolean
                    // KeyType=String
                    // KeyType=xHotkey
                    // KeyType=ExeTarget
                    // KeyType=ExeStartIn
                    // KeyType=ExeParams
                    // KeyType=URI
                    // KeyType=ProcessName
                    // KeyType=WinTitle


                    //BEGIN CREATE ROW PER KEY

                    curr_section.RowDefinitions.Add(CreateRowDefinition(-1, -1, -1));

                    // Every key adds an auto-height row definition to its grid and a label whose
                    // tooltip body is the key description. The control goes in the next column, or
                    // in columns 1 to 4 for a full-row key, and any lookup button comes after it.
                    InfoLabel label = CreateInfoLabel(key_altname, key_description, curr_row, curr_column);
                    curr_section.Children.Add(label);

                    //BEGIN FILE BROWSE BUTTONS

                    if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FilePath.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.URI.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeTarget.ToString()) == 0)
                    {
                        // FilePath, URI and ExeTarget keys get a text box with a file lookup
                        // button, a background bound to its own text and a file validation rule;
                        // URI and ExeTarget also accept URIs.
                        TextBox txt = CreateTextBox(curr_row, curr_column + 1, section_name, key_name, is_full_row);
                        txt.Height = 28;
                        
                        ToolTipService.SetShowOnDisabled(txt, true);

                        // The rom section's ExeTarget box is kept for shortcut drops, and having
                        // one adds the drop target after the key loop.
                        if (is_rom_section && type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeTarget.ToString()) == 0)
                        {
                            contains_exe_target = true;
                            txtExeTargetControl = txt;
                        }

                        // The button goes right after the control, in column 2 or 5, and in column
                        // 5 for a full-row key whose box spans columns 1 to 4.
                        int column_for_lookup = (curr_column == 0 && is_full_row ? 5 : curr_column + 2);

                        // Dictionary.Add throws when a section lists the same key twice, since
                        // each section|key pair must be unique.
                        controls_per_key.Add(section_name + "|" + key_name, txt);
                        LookupButton btLookupFile = CreateLookupButton(curr_row, column_for_lookup, "FILE", section_name, key_name);
                        btLookupFile.DefaultFilter = filesFilter;
                        btLookupFile.DefaultExtension = defaultExtension;
                        btLookupFile.taggedObject = key;
                        btLookupFile.Height = 28;

                        curr_section.Children.Add(txt);
                        curr_section.Children.Add(btLookupFile);

                        txt.SetResourceReference(Control.StyleProperty, "textBoxInError");

                        // The background is bound to the box's own Text through
                        // ModuleIniBackgroundConverter, so its colour follows the current value,
                        // including the single space that the fill code uses for a key present
                        // with no value.
                        Binding myBinding = new Binding("Text");
                        myBinding.Converter = new ModuleIniBackgroundConverter();
                        myBinding.RelativeSource = RelativeSource.Self;
                        myBinding.UpdateSourceTrigger = UpdateSourceTrigger.Default;

                        BindingOperations.SetBinding(txt, Control.BackgroundProperty, myBinding);

                        // URI and ExeTarget keys are enabled differently from plain file paths.
                        // Outside the rom section they stay enabled whatever the paths setting is.
                        // Inside it they follow isPathsEditable, while plain file paths follow
                        // isEditable, and the lookup button only needs a selected game.
                        bool txt_requires_file = type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.URI.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeTarget.ToString()) == 0;

                        if (!is_rom_section)
                        {
                            if (!txt_requires_file)
                                txt.IsEnabled = paths_editable;
                        }
                        else
                        {
                            Binding myBinding2 = ((!txt_requires_file) ? new Binding("isEditable") : new Binding("isPathsEditable"));
                            myBinding2.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(txt, TextBox.IsEnabledProperty, myBinding2);

                            Binding myBinding3 = new Binding("isEditable");
                            myBinding3.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(btLookupFile, Button.IsEnabledProperty, myBinding3);
                        }

                        // Binding Text to itself carries no data: it exists so the validation rule
                        // checks the raw text when the user types and also, through
                        // ValidatesOnTargetUpdated, when code sets the text during filling or a
                        // selection change. NotifyOnValidationError raises Validation.Error on
                        // failures.
                        Binding bind0 = new Binding("Text");
                        bind0.RelativeSource = RelativeSource.Self;
                        bind0.NotifyOnValidationError = true;
                        bind0.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                        Validation.FileRule absfileValidationRule = new Validation.FileRule();
                        absfileValidationRule.basepath = curr_base_path;
                        absfileValidationRule.isfolder = false;
                        absfileValidationRule.ismandatory = key_required;
                        // Allowed path kinds follow PATHTYPE: Any allows both, Absolute only
                        // absolute paths and Relative only relative ones; relative values are
                        // checked against curr_base_path.
                        absfileValidationRule.allowAbsolutePaths = pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Any.ToString()) == 0 || pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Absolute.ToString()) == 0;
                        absfileValidationRule.allowRelativePaths = pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Any.ToString()) == 0 || pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0;
                        if (txt_requires_file)
                            absfileValidationRule.allowURI = true;
                        absfileValidationRule.ValidatesOnTargetUpdated = true;
                        absfileValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                        bind0.ValidationRules.Add(absfileValidationRule);
                        txt.SetBinding(TextBox.TextProperty, bind0);
                    }
                    else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FolderPath.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeStartIn.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FileOrFolderPath.ToString()) == 0)
                    {
                        // FolderPath, ExeStartIn and FileOrFolderPath keys follow the same pattern
                        // with a folder lookup. FileOrFolderPath opens a browser that also lists
                        // files and validates as file or folder; the others validate as folders.
                        // The rom section's ExeStartIn box is kept for shortcut drops.
                        TextBox txt = CreateTextBox(curr_row, curr_column + 1, section_name, key_name, is_full_row);
                        txt.Height = 28;
                        ToolTipService.SetShowOnDisabled(txt, true);

                        bool blnLookupFile = type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FileOrFolderPath.ToString()) == 0;

                        if (is_rom_section && type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeStartIn.ToString()) == 0)
                        {
                            txtExeStartInControl = txt;
                        }

                        int column_for_lookup = (curr_column == 0 && is_full_row ? 5 : curr_column + 2);

                        controls_per_key.Add(section_name + "|" + key_name, txt);
                        LookupButton btLookupFolder = CreateLookupButton(curr_row, column_for_lookup, (blnLookupFile)?"FILEORFOLDER":"FOLDER", section_name, key_name);
                        btLookupFolder.taggedObject = key;
                        btLookupFolder.Height = 28;

                        curr_section.Children.Add(txt);
                        curr_section.Children.Add(btLookupFolder);

                        txt.SetResourceReference(Control.StyleProperty, "textBoxInError");

                        Binding myBinding = new Binding("Text");
                        myBinding.Converter = new ModuleIniBackgroundConverter();
                        myBinding.RelativeSource = RelativeSource.Self;
                        myBinding.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                        BindingOperations.SetBinding(txt, Control.BackgroundProperty, myBinding);

                        // Folder boxes follow the paths setting outside the rom section and
                        // isPathsEditable inside it.
                        if (!is_rom_section)
                        {
                            txt.IsEnabled = paths_editable;
                        }
                        else
                        {
                            Binding myBinding2 = new Binding("isPathsEditable");
                            myBinding2.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(txt, TextBox.IsEnabledProperty, myBinding2);

                            Binding myBinding3 = new Binding("isEditable");
                            myBinding3.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(btLookupFolder, Button.IsEnabledProperty, myBinding3);
                        }

                        Binding bind0 = new Binding("Text");
                        bind0.RelativeSource = RelativeSource.Self;
                        bind0.NotifyOnValidationError = true;
                        bind0.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                        Validation.FileRule folderValidationRule = new Validation.FileRule();
                        folderValidationRule.basepath = curr_base_path;
                        if (blnLookupFile)
                        {
                            folderValidationRule.isfileorfolder = true;
                        }
                        else
                        {
                            folderValidationRule.isfolder = true;
                        }
                        folderValidationRule.ismandatory = key_required;
                        folderValidationRule.allowAbsolutePaths = pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Any.ToString()) == 0 || pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Absolute.ToString()) == 0;
                        folderValidationRule.allowRelativePaths = pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Any.ToString()) == 0 || pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0;
                        folderValidationRule.ValidatesOnTargetUpdated = true;
                        folderValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                        bind0.ValidationRules.Add(folderValidationRule);
                        txt.SetBinding(TextBox.TextProperty, bind0);
                    }
                    else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FileName.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FileNameNoExt.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ProcessName.ToString()) == 0)
                    {
                        // FileName, FileNameNoExt and ProcessName keys store only a name, so they
                        // get no path validation. ProcessName gets a button that can detect a
                        // running process; the others get a file lookup that keeps only the file
                        // name, without its extension for FileNameNoExt.
                        TextBox txt = CreateTextBox(curr_row, curr_column + 1, section_name, key_name, is_full_row);
                        txt.Height = 28;
                        ToolTipService.SetShowOnDisabled(txt, true);


                        int column_for_lookup = (curr_column == 0 && is_full_row ? 5 : curr_column + 2);

                        controls_per_key.Add(section_name + "|" + key_name, txt);

                        LookupButton btLookupFile = null;
                        ProcessNameButton btProcessName = null;

                        if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ProcessName.ToString()) == 0)
                        {
                            btProcessName = CreateProcessNameButton(curr_row, column_for_lookup, section_name, key_name);
                            btProcessName.taggedObject = key;
                            btProcessName.Height = 28;
                            // initLookupButton hands the process button LookupClick and this key's
                            // filter and default extension; ProcessNameClick offers its
                            // btLookupFilename when the user chooses to browse.
                            btProcessName.initLookupButton(LookupClick, filesFilter, defaultExtension);
                            curr_section.Children.Add(btProcessName);
                        }
                        else
                        {
                            btLookupFile = CreateLookupButton(curr_row, column_for_lookup, "FILE", section_name, key_name);
                            btLookupFile.DefaultFilter = filesFilter;
                            btLookupFile.DefaultExtension = defaultExtension;
                            btLookupFile.taggedObject = key;
                            btLookupFile.FileNameOnly = true;
                            btLookupFile.ShowExtension = (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FileNameNoExt.ToString()) != 0);
                            btLookupFile.Height = 28;
                            curr_section.Children.Add(btLookupFile);
                        }
                        
                        curr_section.Children.Add(txt);

                        txt.SetResourceReference(Control.StyleProperty, "textBoxInError");

                        Binding myBinding = new Binding("Text");
                        myBinding.Converter = new ModuleIniBackgroundConverter();
                        myBinding.RelativeSource = RelativeSource.Self;
                        myBinding.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                        BindingOperations.SetBinding(txt, Control.BackgroundProperty, myBinding);

                        if (!is_rom_section)
                        {
                            txt.IsEnabled = paths_editable;
                        }
                        else
                        {
                            Binding myBinding2 = new Binding("isEditable");
                            myBinding2.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(txt, TextBox.IsEnabledProperty, myBinding2);

                            if (btLookupFile != null)
                            {
                                Binding myBinding3 = new Binding("isEditable");
                                myBinding3.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                                BindingOperations.SetBinding(btLookupFile, Button.IsEnabledProperty, myBinding3);
                            }

                            if (btProcessName != null)
                            {
                                Binding myBinding3 = new Binding("isEditable");
                                myBinding3.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                                BindingOperations.SetBinding(btProcessName.bt, Button.IsEnabledProperty, myBinding3);
                            }
                        }
                    }
                    else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.xHotkey.ToString()) == 0)
                    {
                        // Hotkey keys get a text box edited through HotKeyForm, with no validation
                        // rule. It is enabled by the hotkeys setting outside the rom section and
                        // by isHotkeysEditable inside it.
                        TextBox txt = CreateTextBox(curr_row, curr_column + 1, section_name, key_name, is_full_row);
                        txt.Height = 28;
                        ToolTipService.SetShowOnDisabled(txt, true);
                        controls_per_key.Add(section_name + "|" + key_name, txt);
                        int column_for_lookup = (curr_column == 0 && is_full_row ? 5 : curr_column + 2);
                        HotKeyButton btHotkey = CreateHotKeyButton(curr_row, column_for_lookup, section_name, key_name);
                        btHotkey.taggedObject = key;
                        btHotkey.Height = 28;

                        if (!is_rom_section)
                        {
                            txt.IsEnabled = hotkeys_editable;
                        }
                        else
                        {
                            Binding myBinding2 = new Binding("isHotkeysEditable");
                            myBinding2.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(txt, TextBox.IsEnabledProperty, myBinding2);

                            Binding myBinding3 = new Binding("isEditable");
                            myBinding3.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(btHotkey, Button.IsEnabledProperty, myBinding3);
                        }

                        Binding myBinding = new Binding("Text");
                        myBinding.Converter = new ModuleIniBackgroundConverter();
                        myBinding.RelativeSource = RelativeSource.Self;
                        myBinding.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                        BindingOperations.SetBinding(txt, Control.BackgroundProperty, myBinding);

                        curr_section.Children.Add(txt);
                        curr_section.Children.Add(btHotkey);
                    }
                    else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Boolean.ToString()) == 0)
                    {
                        // Boolean keys use a combo box: true, false, a single space when the key
                        // may be empty, and an empty value last, shown as <Not Set> for required
                        // keys and <Default> otherwise. The space entry matches a key present in
                        // the ini with no value.
                        List<AdmissibleValue> boolValues = new List<AdmissibleValue>();
                        boolValues.Add(new AdmissibleValue("true", "true"));
                        boolValues.Add(new AdmissibleValue("false", "false"));
                        if (key_nullable)
                            boolValues.Add(new AdmissibleValue(" ", " "));
                        boolValues.Add(new AdmissibleValue("", ""));

                        ComboBox comboBool = CreateComboBox(boolValues, curr_row, curr_column + 1, section_name, key_name, false, key_required);
                        comboBool.Height = 28;
                        comboBool.Width = 100;
                        comboBool.HorizontalAlignment = HorizontalAlignment.Left;
                        // SelectedValuePath makes SelectedValue compare against each entry's
                        // stored string, so setControlValue can select an entry straight from the
                        // raw ini value.
                        comboBool.SelectedValuePath = "KeyString";
                        controls_per_key.Add(section_name + "|" + key_name, comboBool);

                        curr_section.Children.Add(comboBool);

                        if (is_rom_section)
                        {
                            Binding myBinding = new Binding("isEditable");
                            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            // Button.IsEnabledProperty is the inherited UIElement IsEnabled
                            // property, so this binding also works on a combo box.
                            BindingOperations.SetBinding(comboBool, Button.IsEnabledProperty, myBinding);
                        }
                    }
                    else if (admissibleValues.Count == 0)
                    {
                        // Keys without admissible values get a free text box. Its validation rule
                        // depends on the type: value ranges for Integer, Long and Decimal, and
                        // length limits for Binary, HexaDecimal, String, ExeParams and WinTitle.
                        TextBox txt = CreateTextBox(curr_row, curr_column + 1, section_name, key_name, is_full_row);
                        txt.Height = 28;
                        controls_per_key.Add(section_name + "|" + key_name, txt);
                        txt.SetResourceReference(Control.StyleProperty, "textBoxInError");

                        Binding myBinding = new Binding("Text");
                        myBinding.Converter = new ModuleIniBackgroundConverter();
                        myBinding.RelativeSource = RelativeSource.Self;
                        myBinding.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                        BindingOperations.SetBinding(txt, Control.BackgroundProperty, myBinding);

                        // Outside the rom section these boxes stay enabled; inside it they need a
                        // selected game.
                        if (is_rom_section)
                        {
                            Binding myBinding2 = new Binding("isEditable");
                            myBinding2.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(txt, TextBox.IsEnabledProperty, myBinding2);
                        }

                        Binding bind0 = new Binding("Text");
                        bind0.RelativeSource = RelativeSource.Self;
                        bind0.NotifyOnValidationError = true;
                        bind0.UpdateSourceTrigger = UpdateSourceTrigger.Default;

                        if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Integer.ToString()) == 0)
                        {
                            Validation.IntValidationRule intValidationRule = new Validation.IntValidationRule();
                            intValidationRule.min = minlength;
                            intValidationRule.max = maxlength;
                            intValidationRule.allowNull = key_nullable;
                            intValidationRule.required = key_required;
                            intValidationRule.ValidatesOnTargetUpdated = true;
                            intValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                            bind0.ValidationRules.Add(intValidationRule);
                        }
                        else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Long.ToString()) == 0)
                        {
                            Validation.LongValidationRule longValidationRule = new Validation.LongValidationRule();
                            // Long keys re-parse the limits as long, so bounds beyond the int
                            // range can be used; missing limits default to the long extremes.
                            long min = ((key.minLength != null) ? long.Parse(key.minLength) : long.MinValue);
                            long max = ((key.maxLength != null) ? long.Parse(key.maxLength) : long.MaxValue);
                            longValidationRule.min = min;
                            longValidationRule.max = max;
                            longValidationRule.allowNull = key_nullable;
                            longValidationRule.required = key_required;
                            longValidationRule.ValidatesOnTargetUpdated = true;
                            longValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                            bind0.ValidationRules.Add(longValidationRule);

                            // A rom-section Long key named steamid (any case) is kept so
                            // AddGameSection can fill it from the game database.
                            if (is_rom_section && key_name.Equals("steamid", StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (is_rom_section)
                                {
                                    txtSteamIdControl = txt;
                                }
                            }
                        }
                        else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Decimal.ToString()) == 0)
                        {
                            Validation.DoubleValidationRule decimalValidationRule = new Validation.DoubleValidationRule();
                            decimalValidationRule.min = minlength;
                            decimalValidationRule.max = maxlength;
                            decimalValidationRule.allowNull = key_nullable;
                            decimalValidationRule.required = key_required;
                            decimalValidationRule.ValidatesOnTargetUpdated = true;
                            decimalValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                            bind0.ValidationRules.Add(decimalValidationRule);
                        }
                        else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Binary.ToString()) == 0)
                        {
                            Validation.BinaryValidationRule binaryValidationRule = new Validation.BinaryValidationRule();
                            binaryValidationRule.minLength = minlength;
                            binaryValidationRule.maxLength = maxlength;
                            binaryValidationRule.allowNull = key_nullable;
                            binaryValidationRule.required = key_required;
                            binaryValidationRule.ValidatesOnTargetUpdated = true;
                            binaryValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                            bind0.ValidationRules.Add(binaryValidationRule);
                        }
                        else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.HexaDecimal.ToString()) == 0)
                        {
                            Validation.HexadecimalValidationRule hexaDecValidationRule = new Validation.HexadecimalValidationRule();
                            hexaDecValidationRule.minLength = minlength;
                            hexaDecValidationRule.maxLength = maxlength;
                            hexaDecValidationRule.allowNull = key_nullable;
                            hexaDecValidationRule.required = key_required;
                            hexaDecValidationRule.ValidatesOnTargetUpdated = true;
                            hexaDecValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                            bind0.ValidationRules.Add(hexaDecValidationRule);
                        }
                        else if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.String.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeParams.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.WinTitle.ToString()) == 0 || type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ProcessName.ToString()) == 0)
                        {
                            if (is_rom_section && type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeParams.ToString()) == 0)
                            {
                                txtExeParamsControl = txt;
                            }

                            Validation.StringValidationRule stringValidationRule = new Validation.StringValidationRule();
                            stringValidationRule.minLength = minlength;
                            stringValidationRule.maxLength = maxlength;
                            stringValidationRule.allowNull = key_nullable;
                            stringValidationRule.required = key_required;
                            stringValidationRule.ValidatesOnTargetUpdated = true;
                            stringValidationRule.ValidationStep = ValidationStep.RawProposedValue;
                            bind0.ValidationRules.Add(stringValidationRule);
                        }

                        txt.SetBinding(TextBox.TextProperty, bind0);

                        curr_section.Children.Add(txt);

                        // WinTitle keys also get a button that runs a window-grabber script to
                        // capture a window title into the box.
                        if (type.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.WinTitle.ToString()) == 0)
                        {
                            int column_for_lookup = (curr_column == 0 && is_full_row ? 5 : curr_column + 2);

                            WinTitleButton btGetWinTitle = CreateWinTitleButton(curr_row, column_for_lookup, section_name, key_name);
                            btGetWinTitle.taggedObject = key;
                            btGetWinTitle.Height = 28;

                            if (is_rom_section)
                            {
                                Binding myBinding2 = new Binding("isEditable");
                                myBinding2.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                                BindingOperations.SetBinding(btGetWinTitle.bt, Button.IsEnabledProperty, myBinding2);
                            } 

                            curr_section.Children.Add(btGetWinTitle);
                        }
                    }
                    else
                    {
                        // Keys with admissible values get a combo box over a copy of the list,
                        // plus a single-space entry when nullable and an empty entry last. For
                        // example, values 0 and 1 on a nullable, optional key give 0, 1, a space
                        // and <Default>.
                        List<AdmissibleValue> admissibleValuesClone = new List<AdmissibleValue>(admissibleValues);

                        if (key_nullable)
                            admissibleValuesClone.Add(new AdmissibleValue(" ", " "));
                        admissibleValuesClone.Add(new AdmissibleValue("", ""));

                        ComboBox combo = CreateComboBox(admissibleValuesClone, curr_row, curr_column + 1, section_name, key_name, is_full_row, key_required);
                        combo.Height = 28;
                        combo.SelectedValuePath = "KeyString";
                        controls_per_key.Add(section_name + "|" + key_name, combo);

                        curr_section.Children.Add (combo);

                        if (is_rom_section)
                        {
                            Binding myBinding = new Binding("isEditable");
                            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.Default;
                            BindingOperations.SetBinding(combo, Button.IsEnabledProperty, myBinding);
                        }
                    }

                    // Advance the layout: move down one row and count the key as placed.
                    curr_row++;
                    remaining_columns--;

                    if (curr_column == 0) //CHECK NEXT COLUMN, OR CHECK IF NEED TO START OVER FROM COLUMN 0
                    {
                        if (!is_full_row)
                        {
                            remaining_normal_keys++;

                            // Switch to the right column once the keys still to place no longer
                            // outnumber those in the left column. With five normal keys, after the
                            // third one 2 keys remain and 3 sit on the left, so keys four and five
                            // go to column 3, rows 0 and 1, a 3/2 split. The right column restarts
                            // at the start row, stepping past rows held by full-width keys.
                            if (remaining_columns <= remaining_normal_keys)
                            {
                                curr_row = curr_start_column;
                                curr_column = 3;
                                if (fullrow_rows.Contains(curr_row))
                                {
                                    for (; fullrow_rows.Contains(curr_row); curr_row++) ;
                                }
                            }
                        }
                        else
                        {
                            // A full-row key records the row it used (curr_row has already moved
                            // on) and is not counted as a left-column key, so the right column
                            // later skips that row.
                            fullrow_rows.Add(curr_row - 1);
                        }
                    }
                    else
                    {
                        // In the right column, moving down past full-width rows keeps the next key
                        // off a row spanned by a full-row box.
                        if (fullrow_rows.Contains(curr_row))
                        {
                            for (; fullrow_rows.Contains(curr_row); curr_row++) ; //check next row in case it is the specific row with key fullrow=x
                        }
                    }

                    if (sectionGrids.Count > 0)
                    {
                        // Save the group's state back, so the next key of the same group continues
                        // where this one stopped.
                        group_cur_rows[group_name] = curr_row;
                        group_cur_column[group_name] = curr_column;
                        group_rem_key_norm[group_name] = remaining_columns;
                        group_rem_key_full[group_name] = remaining_normal_keys;
                        group_fullrow_rows[group_name] = fullrow_rows;
                    }

                    //END CREATE ROW PER KEY
                }

                // The drop target appears only in a rom section with an ExeTarget key, because
                // dropped shortcuts fill that key; ShortcutFile_DragOver and ShortcutFile_Drop
                // handle it.
                if (is_rom_section && contains_exe_target)
                {
                    //BEGIN CREATE BUTTON TO DRAG & DROP SHORTCUT FILES

                    Image imgDragDrop = new Image();
                    BitmapImage x = new BitmapImage();
                    x.BeginInit();
                    x.UriSource = new Uri(@"..\Forms\resources\png\Target.png", UriKind.Relative);
                    x.EndInit();
                    imgDragDrop.Source = x;

                    ToolTip dragDropImgTip = new ToolTip();
                    dragDropImgTip.SetResourceReference(Control.StyleProperty, "AppToolTip");
                    dragDropImgTip.Content = "Drag & Drop shortcut file(s) here";

                    imgDragDrop.Height = 28;
                    imgDragDrop.Width = 30;

                    imgDragDrop.ToolTip = dragDropImgTip;

                    imgDragDrop.AllowDrop = true;
                    imgDragDrop.DragOver += new DragEventHandler(ShortcutFile_DragOver);
                    imgDragDrop.Drop += new DragEventHandler(ShortcutFile_Drop);
                    
                    romActions.Children.Add(imgDragDrop);

                    //END CREATE BUTTON TO DRAG & DROP SHORTCUT FILES
                }
            }

            //END INI SECTION

        }

        private void setControlValue(Control control, string value)
        {
            // Puts a raw ini value into a control. Text boxes take it as is, check boxes are
            // checked only for true in any case after trimming, and combo boxes select the entry
            // whose stored value equals it. Other control types are left unchanged.
            if (control is TextBox)
            {
                ((TextBox)control).Text = value;
            }
            else if (control is CheckBox)
            {
                CheckBox chk = (CheckBox)control;
                int intvalue = ((value.ToUpper().Trim().CompareTo("TRUE") == 0) ? 1 : 0);
                chk.IsChecked = (intvalue == 1 ? true : false);
            }
            else if (control is ComboBox)
            {
                ComboBox cbx = (ComboBox)control;
                cbx.SelectedValue = value;
            }
        }

        private void fillIniValues()
        {
            // Loads every control from the ini once, after buildForm. Each key is split back into
            // section and name; for rom keys the section is the literal %RomName%, and real game
            // values are loaded when a row is selected below.
            fillingValues = true;
            foreach (string key in controls_per_key.Keys)
            {
                Control control = controls_per_key[key];
                string[] key_SectionAndVariable = key.Split(new char[] { '|' });
                if (key_SectionAndVariable.Length == 2)
                {
                    string section = key_SectionAndVariable[0];
                    string variable = key_SectionAndVariable[1];
                    // Section key names are upper-cased and trimmed so a key present with an empty
                    // value can be told apart from a missing one, since an empty read can mean
                    // either.
                    List<string> sectionKeys = inif.GetKeys(section);
                    List<string> sectionKeysInCaps = new List<string>();
                    foreach (string sectionKey in sectionKeys)
                    {
                        sectionKeysInCaps.Add(sectionKey.ToUpper().Trim());
                    }
                    string value = inif.IniReadValue(section, variable);
                    if (value.Length == 0 && sectionKeysInCaps.Contains(variable.ToUpper()))
                    {
                        value = " "; //if we don't do this then the text won't appear red because of missing value
                    }
                    setControlValue(control, value);
                }
            }

            // Lists the games that have their own settings. Every ini section whose name is a game
            // of this system becomes a row, with the description from the game database; any other
            // section is ignored.
            if (rom_grid != null)
            {
                //FILL GAME NAMES FROM INI FILE

                string[] section_names = inip.EnumSections();
                foreach (string sectionName in section_names)
                {
                    int index = gameNamesList.IndexOf(sectionName);
                    if (index >= 0)
                    {
                        GameXml gameXML = gamesList[index];
                        Game new_game = new Game(sectionName, "", systemName);
                        new_game.description = gameXML.description;
                        rom_settings.Add(new_game);
                    }
                }
                //END FILL GAME NAMES FROM INI FILE
            }

            // Selecting the first game raises DataGrid_SelectionChanged, which loads that game's
            // values into the rom controls; that handler sets fillingValues itself and clears it
            // before returning.
            if (rom_settings != null && rom_settings.Count > 0)
            {
                rom_grid.SelectedIndex = 0;
            }

            fillingValues = false;
        }

        private void ShortcutFile_DragOver(object sender, DragEventArgs e)
        {
            // Shows the copy cursor only when every dropped item exists and is a .lnk or .url
            // file. A missing file, another extension or an empty list keeps the effect at None.
            e.Effects = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                bool valid = false;
                // Note that you can have more than one file.
                foreach (string file in ((DataObject)e.Data).GetFileDropList())
                {
                    if (File.Exists(file))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Extension.ToUpper().CompareTo(".LNK") == 0 || fi.Extension.ToUpper().CompareTo(".URL") == 0)
                        {
                            valid = true;
                        }
                        else
                        {
                            valid = false;
                            break;
                        }
                    }
                    else
                    {
                        valid = false;
                        break;
                    }
                }

                if (valid)
                    e.Effects = DragDropEffects.Copy;
            }
        }

        private void ShortcutFile_Drop(object sender, DragEventArgs e)
        {
            // Handles each dropped file separately. A .lnk or .url shortcut adds a game named
            // after the shortcut and copies its target, working folder and arguments into that
            // game's ini section. A .exe or .bat file becomes the ExeTarget value of the selected
            // game.
            if (e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList())
            {
                foreach (string file in ((DataObject)e.Data).GetFileDropList())
                {
                    if (File.Exists(file))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Extension.ToUpper().CompareTo(".LNK") == 0 || fi.Extension.ToUpper().CompareTo(".URL") == 0)
                        {
                            // A null result from ShortcutParser skips the file without a message.
                            MsiShortcut msiShortCut = ShortcutParser.ParseShortcut(file);
                            if (msiShortCut != null)
                            {
                                Game new_game = new Game(msiShortCut.name, "", systemName);
                                new_game.description = msiShortCut.name;

                                if (rom_settings.Contains(new_game))
                                {
                                    MessageBoxResult result = MessageBox.Show(this, "Rom named " + new_game.name + " already has specific settings, so edit that record instead", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                else
                                {
                                    // The shortcut name must match a game of this system exactly.
                                    // Values are written straight into the ini section of that
                                    // name, with the key name taken from each kept box's Tag; for
                                    // example, a Tag of %RomName%|Target writes the key Target.
                                    int index = gameNamesList.IndexOf(msiShortCut.name);
                                    if (index >= 0)
                                    {
                                        if (msiShortCut.exePath != null && txtExeTargetControl != null)
                                        {
                                            string key_SectionAndVariable = txtExeTargetControl.Tag.ToString().Trim();
                                            string[] actual_key_SectionAndVariable = key_SectionAndVariable.Split(new char[] { '|' });
                                            if (actual_key_SectionAndVariable.Length == 2)
                                                inif.IniUpdateValue(msiShortCut.name, actual_key_SectionAndVariable[1], msiShortCut.exePath);
                                        }

                                        if (msiShortCut.workingFolder != null && txtExeStartInControl != null)
                                        {
                                            string key_SectionAndVariable = txtExeStartInControl.Tag.ToString().Trim();
                                            string[] actual_key_SectionAndVariable = key_SectionAndVariable.Split(new char[] { '|' });
                                            if (actual_key_SectionAndVariable.Length == 2)
                                                inif.IniUpdateValue(msiShortCut.name, actual_key_SectionAndVariable[1], msiShortCut.workingFolder);
                                        }

                                        if (msiShortCut.arguments != null && txtExeParamsControl != null)
                                        {
                                            string key_SectionAndVariable = txtExeParamsControl.Tag.ToString().Trim();
                                            string[] actual_key_SectionAndVariable = key_SectionAndVariable.Split(new char[] { '|' });
                                            if (actual_key_SectionAndVariable.Length == 2)
                                                inif.IniUpdateValue(msiShortCut.name, actual_key_SectionAndVariable[1], msiShortCut.arguments);
                                        }

                                        // The row is added when the shortcut had a target, working
                                        // folder or arguments; selecting it then loads the written
                                        // values into the controls through
                                        // DataGrid_SelectionChanged.
                                        if (msiShortCut.exePath != null || msiShortCut.workingFolder != null || msiShortCut.arguments != null)
                                        {
                                            rom_settings.Add(new_game);
                                            rom_grid.SelectedValue = new_game;
                                            rom_grid.ScrollIntoView(new_game);
                                            rom_grid.Focus();
                                        }
                                    }
                                    else
                                    {
                                        MessageBoxResult result = MessageBox.Show(this, "Rom named " + new_game.name + " doesn't exist on this system database therefore it won't be added", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                    }
                                }
                            }
                        }
                        else if (fi.Extension.ToUpper().CompareTo(".EXE") == 0 || fi.Extension.ToUpper().CompareTo(".BAT") == 0)
                        {
                            // An executable or batch file needs a selected game, because its path
                            // is written into that game's ExeTarget key through the text box.
                            if (selected_rom_name == null || selected_rom_name.Trim().Length == 0)
                            {
                                MessageBoxResult result = MessageBox.Show(this, "No rom is selected in the table.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                            }
                            else
                            {
                                if (txtExeTargetControl != null)
                                {
                                    setControlValue(txtExeTargetControl, file);
                                    UpdateIniValueForTextBox(txtExeTargetControl);
                                }
                            }
                        }
                    }
                }
            }
        }

        //BEGIN LOOKUP BUTTONS

        protected void LookupClick(object sender, EventArgs e)
        {
            // Opens a file or folder browser for the text box behind a LookupButton and writes the
            // chosen path back to the box and the ini. The button's TargetObject and
            // TargetProperty rebuild the section|key that finds the box.
            if (sender is LookupButton)
            {
                LookupButton bt = (LookupButton)sender;
                string searchmode = bt.Command;
                string curr_section = bt.TargetObject;
                string curr_key = bt.TargetProperty;
                INISCHEMAINIFILESECTIONKEY tagKey = (INISCHEMAINIFILESECTIONKEY)bt.taggedObject;
                string pathType = (tagKey.PATHTYPESpecified ? tagKey.PATHTYPE.ToString() : "Any");
                string curr_base_path = ((tagKey.BASEPATH != null) ? tagKey.BASEPATH.ToString() : RL_Folder);
                if (curr_base_path.Equals("%EmulatorPath%") && emuFolder != null && emuFolder.Trim().Length > 0)
                {
                    curr_base_path = emuFolder;
                }
                else if (curr_base_path.Equals("%RocketLauncherPath%"))
                {
                    curr_base_path = RL_Folder;
                }
                else if (curr_base_path.Equals("%ModulePath%"))
                {
                    curr_base_path = Directory.GetParent(module.filename).FullName;
                }

                string key = bt.TargetObject + "|" + bt.TargetProperty;

                if (bt.SearchMode.CompareTo("FILE") == 0)
                {
                    string defaultExtension = bt.DefaultExtension;
                    string defaultFilter = bt.DefaultFilter;
                    // hasServerFolder is true for Relative keys, false for Absolute keys and the
                    // user's relative-path setting for Any; name-only lookups always pass false.
                    // For example, PATHTYPE Any with relative paths enabled gives true.
                    bool hasServerFolder = (pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0);
                    if (!hasServerFolder && pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Absolute.ToString()) != 0)
                    {
                        hasServerFolder = BaseWindow.RLUIini.userelativepaths;
                    }

                    // The browser starts at the file already in the box when that file exists,
                    // after resolving a relative value against the base path; otherwise it starts
                    // at the base path.
                    string initialFolder = null;
                    if (controls_per_key.ContainsKey(key))
                    {
                        Control control = controls_per_key[key];
                        string value = ((TextBox)control).Text;
                        if (value != null && value.Trim().Length > 0)
                        {
                            if (FileUtils.isRelativePath(value))
                            {
                                value = FileUtils.getFullPathFromRelative(curr_base_path, value);
                            }
                            if (File.Exists(value))
                            {
                                initialFolder = value;
                            }

                        }
                    }

                    string fullFilePath = BaseWindow.findFile((initialFolder == null) ? curr_base_path : initialFolder, defaultExtension, defaultFilter, curr_base_path, (bt.FileNameOnly == false) ? hasServerFolder : false);

                    // A null or empty result leaves the box and the ini unchanged.
                    if (fullFilePath != null && fullFilePath.Length > 0)
                    {
                        // Name-only lookups keep just the file name, and keys with ShowExtension
                        // off also drop the extension; for example, Games\foo.exe becomes foo.exe
                        // or foo.
                        if (bt.FileNameOnly)
                        {
                            fullFilePath = new FileInfo(fullFilePath).Name;
                        }
                        if (!bt.ShowExtension)
                        {
                            fullFilePath = Path.GetFileNameWithoutExtension(fullFilePath);
                        }
                        if (controls_per_key.ContainsKey(key))
                        {
                            // Setting Text in code does not raise LostFocus, so the ini is updated
                            // explicitly right after.
                            setControlValue(controls_per_key[key], fullFilePath);
                            UpdateIniValueForTextBox((TextBox)controls_per_key[key]);
                        }
                    }
                }
                else if (bt.SearchMode.CompareTo("FOLDER") == 0 || bt.SearchMode.CompareTo("FILEORFOLDER") == 0)
                {
                    // Same path-kind rule as the file branch; a FILEORFOLDER button makes the
                    // folder browser list files as well.
                    bool hasServerFolder = (pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0);
                    if (!hasServerFolder && pathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Absolute.ToString()) != 0)
                    {
                        hasServerFolder = BaseWindow.RLUIini.userelativepaths;
                    }

                    bool boolLookupFiles = bt.SearchMode.CompareTo("FILEORFOLDER") == 0;

                    string initialFolder = null;
                    if (controls_per_key.ContainsKey(key))
                    {
                        Control control = controls_per_key[key];
                        string value = ((TextBox)control).Text;
                        if (value != null && value.Trim().Length > 0)
                        {
                            if (FileUtils.isRelativePath(value))
                            {
                                value = FileUtils.getFullPathFromRelative(curr_base_path, value);
                            }
                            // The folder browser starts at the folder in the box only when that
                            // folder exists.
                            if (Directory.Exists(value))
                            {
                                initialFolder = value;
                            }

                        }
                    }
                    string fullFilePath = BaseWindow.findFolderAndFiles((initialFolder == null) ? curr_base_path : initialFolder, curr_base_path, boolLookupFiles, hasServerFolder);

                    if (fullFilePath != null && fullFilePath.Length > 0)
                    {
                        if (controls_per_key.ContainsKey(key))
                        {
                            setControlValue(controls_per_key[key], fullFilePath);
                            UpdateIniValueForTextBox((TextBox)controls_per_key[key]);
                        }
                    }
                }
            }
        }

        private void WinTitleClick(object sender, EventArgs e)
        {
            // Captures a window title: it starts the window-grabber script, waits on a modal
            // dialog, stops the script, and, unless the dialog was cancelled, takes the clipboard
            // text as the value. The script runs only while the dialog is open.
            WinTitleButton bt = (WinTitleButton)sender;
            string curr_section = bt.TargetObject;
            string curr_key = bt.TargetProperty;
            INISCHEMAINIFILESECTIONKEY tagKey = (INISCHEMAINIFILESECTIONKEY)bt.taggedObject;
            string curr_base_path = ((tagKey.BASEPATH != null) ? tagKey.BASEPATH.ToString() : RL_Folder);
            if (curr_base_path.Equals("%EmulatorPath%") && emuFolder != null && emuFolder.Trim().Length > 0)
            {
                curr_base_path = emuFolder;
            }
            else if (curr_base_path.Equals("%RocketLauncherPath%"))
            {
                curr_base_path = RL_Folder;
            }
            else if (curr_base_path.Equals("%ModulePath%"))
            {
                curr_base_path = Directory.GetParent(module.filename).FullName;
            }


            string key = bt.TargetObject + "|" + bt.TargetProperty;

            if (controls_per_key.ContainsKey(key))
            {
                Control control = controls_per_key[key];
                string value = ((TextBox)control).Text;
                AhkScriptLauncher scriptLauncher = bt.scriptLauncher;

                // Without a script launcher on the button, an error is shown and nothing else
                // happens.
                if (scriptLauncher == null)
                {
                    MessageBoxResult result = MessageBox.Show(this, "Couldn't launch window grabber script", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    scriptLauncher.launchAhkScript("1");

                    WinTitleWaitingDialog f = new WinTitleWaitingDialog(systemName, selected_rom_name, 0);
                    f.Owner = this;
                    f.ShowDialog();

                    scriptLauncher.stopAhkScript();

                    if (!f.cancelled)
                    {
                        // The clipboard is read only after the script stops; an empty clipboard
                        // writes an empty value, which UpdateIniValueForTextBox passes as null.
                        string clipText = Clipboard.GetText();
                        if (clipText == null)
                            clipText = "";
                        setControlValue(controls_per_key[key], clipText);
                        UpdateIniValueForTextBox((TextBox)controls_per_key[key]);
                    }
                }
                
            }
        }

        private void ProcessNameClick(object sender, EventArgs e)
        {
            // Fills a ProcessName key either from a file browser or by finding which processes a
            // game starts. Detection snapshots the running process names, registers Ctrl+Q through
            // KeyboardHook and shows a waiting dialog. Each Ctrl+Q press runs hook_KeyPressed,
            // which collects processes whose names were not in the snapshot.
            ProcessNameButton btProcessName = (ProcessNameButton)sender;

            string curr_section = btProcessName.TargetObject;
            string curr_key = btProcessName.TargetProperty;
            LookupButton btnLook = btProcessName.btLookupFilename;

            string key = btProcessName.TargetObject + "|" + btProcessName.TargetProperty;

            INISCHEMAINIFILESECTIONKEY tagKey = (INISCHEMAINIFILESECTIONKEY)btProcessName.taggedObject;

            // Both lists are reset, so results from an earlier detection do not carry into this
            // one.
            current_processes.Clear();
            new_processes.Clear();

            //BEGIN ASK FOR BROWSE OR GETTING PROCESS LIST INSTEAD
            
            if (btnLook != null && MessageBox.Show("Do you want to browse for a file directly?\r\n\r\n" +
                                                   " - Answer yes if you know the executable you need to wait for and you will be able to pick it from a file browser.\r\n" +
                                                   " - Answer no otherwise, and you will be able to start the game and RLUI will help you find the correct name to use.",
                                                   "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Browsing calls the lookup button's click handler directly, so the key is filled
                // by the file lookup instead of detection.
                btnLook.btn_Click(sender, new RoutedEventArgs(Button.ClickEvent));
            }
            else
            {
                // Only names are stored, so a new instance of a program that was already running
                // is not reported as new.
                List<string> default_processes = new List<string>(); //To avoid system default running OS processes;
                Process[] processCollection_before = Process.GetProcesses(); 

                foreach (Process p in processCollection_before)
                {
                    default_processes.Add(p.ProcessName);
                }

                KeyboardHook curr_hook = new KeyboardHook();
                WinTitleWaitingDialog f = new WinTitleWaitingDialog(systemName, selected_rom_name, 1);
                f.Owner = this;

                current_processes.AddRange(default_processes);

                curr_hook.KeyPressed += new EventHandler<KeyPressedEventArgs>(hook_KeyPressed);
                int h_id = curr_hook.RegisterHotKey(ModifierKeys.Control, System.Windows.Forms.Keys.Q);

                f.ShowDialog();

                // The handler is detached and the hotkey released as soon as the dialog closes, so
                // Ctrl+Q is captured only while it is open. Removing a new delegate instance works
                // because delegates compare equal by target and method.
                curr_hook.KeyPressed -= new EventHandler<KeyPressedEventArgs>(hook_KeyPressed);
                curr_hook.UnregisterHotKey(h_id);
                curr_hook.Dispose();

                if (!f.cancelled)
                {
                    // No new process gives a message, exactly one is used directly, and several
                    // open a picker.
                    if (new_processes.Count == 0)
                    {
                        MessageBoxResult result = MessageBox.Show(this, "No new processes were found", "Info", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else if (new_processes.Count == 1)
                    {
                        ProcessData pd = new_processes[0];
                        setControlValue(controls_per_key[key], pd.name);
                        UpdateIniValueForTextBox((TextBox)controls_per_key[key]);
                    }
                    else
                    {
                        List<ProcessData> pds = new List<ProcessData>();
                        foreach (ProcessData item in new_processes)
                        {
                            ProcessData pd = (ProcessData) item;
                            pds.Add(pd);
                        }

                        ProcessListingForm pdForm = new ProcessListingForm(pds, systemName, selected_rom_name);
                        pdForm.Owner = this;

                        // The picker can run in a test loop. When the user asks to test, the
                        // chosen name is saved and the game is launched; answering No to the
                        // follow-up question ends the loop. Choosing without testing, or
                        // cancelling, ends it at once, and the last name saved stays in the ini.
                        bool looping = true;
                        while (looping)
                        {
                            pdForm.testing = false;
                            pdForm.ShowDialog();

                            if (!pdForm.cancelled)
                            {
                                string selected_process = pdForm.selected_process;
                                
                                setControlValue(controls_per_key[key], selected_process);
                                UpdateIniValueForTextBox((TextBox)controls_per_key[key]);

                                if (pdForm.testing)
                                {
                                    // Launches the current system and selected game so the saved
                                    // process name can be tried.
                                    LaunchGame(systemName, selected_rom_name);

                                    if (MessageBox.Show("Do you want to try with another process?\r\nSelect NO if the game launch worked fine.", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                                    {
                                        //Stop testing
                                        pdForm.Close();
                                        looping = false;
                                    }
                                }
                                else
                                {
                                    looping = false;
                                }
                            }
                            else
                            {
                                looping = false;
                            }
                        }
                    }
                }
            }
            //END ASK FOR BROWSE OR GETTING PROCESS LIST INSTEAD
        }

        private void hook_KeyPressed(object sender, KeyPressedEventArgs e)
        {
            logger.Debug("Key pressed to finish detecting processes");

            // Only the latest Ctrl+Q press counts, since the list is cleared each time.
            new_processes.Clear();

            // The OS version is read only for the log message.
            OperatingSystem osInfo = Environment.OSVersion;
            int majorVersion = osInfo.Version.Major;
            int minorVersion = osInfo.Version.Minor;

            logger.Debug("Getting new processes list --> " + majorVersion + "." + minorVersion);

            // Names in the snapshot and these three names are skipped, ignoring case; for example,
            // a process named Xpadder started during detection is not reported.
            List<string> exceptions = new List<string>();
            exceptions.Add("rocketlauncher");
            exceptions.Add("xpadder");
            exceptions.Add("joytokey");

            Process[] currentprocessCollection = Process.GetProcesses();

            logger.Debug("Current processes list read from system");

            foreach (Process p in currentprocessCollection)
            {
                try
                {
                    // Each process is checked in its own try block, so an error on one is logged
                    // and the others are still checked.
                    if (current_processes.Contains(p.ProcessName, StringComparer.InvariantCultureIgnoreCase) == false && exceptions.Contains(p.ProcessName, StringComparer.InvariantCultureIgnoreCase) == false)
                    {
                        logger.Debug("Checking process " + p.Id + " - " + p.ProcessName);
                        logger.Debug("This is a new process");
                        ProcessData pd = GetProcessData(p);
                        if (pd != null)
                        {
                            new_processes.Add(pd);
                            logger.Debug("Process added to new processes list");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Error while finding new processes on process " + p.Id + " - " + p.ProcessName, ex);
                }
            }

            logger.Debug("found " + new_processes.Count + " new processes");

            logger.Debug("Key pressed processing finished");
            // The system asterisk sound tells the user the key press was handled.
            SystemSounds.Asterisk.Play();
        }

        private static ProcessData GetProcessData(Process process)
        {
            // Returns details for one process from WMI, or null when the query throws or finds no
            // row for the id.
            ProcessData processData = null;
            logger.Debug("Searching for process with id " + process.Id);

            try
            {
                // Win32_Process is queried by ProcessID. When ExecutablePath is null the command
                // line is stored instead, and an empty string when both are null.
                string query = "SELECT Name, ExecutablePath, ProcessID, CreationDate, CommandLine FROM Win32_Process WHERE ProcessID = " + process.Id;
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                using (ManagementObjectCollection results = searcher.Get())
                foreach (ManagementObject item in results)
                {
                    object Name = item["Name"];
                    object ProcessID = item["ProcessID"];
                    object ExecutablePath = item["ExecutablePath"];
                    object CreationDate = item["CreationDate"];
                    object CommandLine = item["CommandLine"];

                    object exePathOrCommandLine = ((ExecutablePath == null) ? CommandLine : ExecutablePath);

                    if (ProcessID.ToString() == process.Id.ToString())
                    {
                        logger.Debug("Found it! Name is " + Name.ToString());
                        DateTime bootUpDate = DateTime.MinValue;
                        if (CreationDate != null)
                        {
                            // CreationDate is a WMI datetime string converted with
                            // ManagementDateTimeConverter; when it is missing, the start time
                            // stays DateTime.MinValue.
                            bootUpDate = ManagementDateTimeConverter.ToDateTime(CreationDate.ToString());
                        }
                        
                        // Processor time is counted in whole seconds from the hours, minutes and
                        // seconds parts; for example, 1 h 2 min 5.7 s gives 3600 + 120 + 5 = 3725,
                        // dropping the fraction.
                        long curr_proccessor_time = process.TotalProcessorTime.Hours * 60 * 60 + process.TotalProcessorTime.Minutes * 60 + process.TotalProcessorTime.Seconds;
                        Process parentProcess = ProcessUtil.getParentProcess(process.Id);

                        processData = new ProcessData(Name.ToString(), ((exePathOrCommandLine == null) ? "" : exePathOrCommandLine.ToString()), process.Id + "");
                        processData.parentProcessName = ((parentProcess == null) ? "" : parentProcess.ProcessName);
                        processData.startTime = bootUpDate;
                        processData.totalProcessorTime = curr_proccessor_time;
                        // The Process object itself is kept in processHandle next to the WMI
                        // details.
                        processData.processHandle = process;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Error while searching for process with Id " + process.Id, e);
            }

            return processData;
        }

        /// <summary>
        /// Returns a process's executable path, taken from its main module or, if that throws, from
        /// the ExecutablePath of the matching Win32_Process row; it returns an empty string when
        /// neither gives one.
        /// </summary>
        private static string ProcessExecutablePath(Process process)
        {
            try
            {
                logger.Debug("Getting filename from main module for " + process.ProcessName);
                string fileName = process.MainModule.FileName;
                logger.Debug("filename is " + fileName);
                return fileName;
            }
            catch
            {
                logger.Debug("Couldn't get filename from module, reading from Process database instead");

                string query = "SELECT Name, ExecutablePath, ProcessID, CreationDate FROM Win32_Process WHERE ProcessID = " + process.Id;
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                using (ManagementObjectCollection results = searcher.Get())
                foreach (ManagementObject item in results)
                {
                    object Name = item["Name"];
                    object ProcessID = item["ProcessID"];
                    object ExecutablePath = item["ExecutablePath"];
                    object CreationDate = item["CreationDate"];

                    if (ExecutablePath != null && ProcessID.ToString() == process.Id.ToString())
                    {
                        logger.Debug("filename found : " + ExecutablePath.ToString());
                        return ExecutablePath.ToString();
                    }
                }

                logger.Debug("filename not found");

                return "";
            }
        }

        private void HotkeyClick(object sender, EventArgs e)
        {
            // Edits a hotkey key in HotKeyForm. The stored value is a |-separated list, so a value
            // with two parts opens the form with two hotkeys, and blank parts are dropped. The
            // string from getHotKeyString after the form closes is written to the box and the ini.
            HotKeyButton bt = (HotKeyButton)sender;
            string curr_section = bt.TargetObject;
            string curr_key = bt.TargetProperty;
            INISCHEMAINIFILESECTIONKEY tagKey = (INISCHEMAINIFILESECTIONKEY)bt.taggedObject;
            string curr_base_path = ((tagKey.BASEPATH != null) ? tagKey.BASEPATH.ToString() : RL_Folder);
            if (curr_base_path.Equals("%EmulatorPath%") && emuFolder != null && emuFolder.Trim().Length > 0)
            {
                curr_base_path = emuFolder;
            }
            else if (curr_base_path.Equals("%RocketLauncherPath%"))
            {
                curr_base_path = RL_Folder;
            }
            else if (curr_base_path.Equals("%ModulePath%"))
            {
                curr_base_path = Directory.GetParent(module.filename).FullName;
            }

            string key = bt.TargetObject + "|" + bt.TargetProperty;
            if (controls_per_key.ContainsKey(key))
            {
                Control control = controls_per_key[key];
                string value = ((TextBox)control).Text;
                string [] hotkeysArr = value.Split(new char[] { '|' });

                ObservableCollection<HotKey> hotkeys = new ObservableCollection<HotKey>();

                foreach (string hotkeystr in hotkeysArr)
                {
                    if (hotkeystr.Trim().Length > 0)
                    {
                        HotKey hotkey = new HotKey(hotkeystr);

                        hotkeys.Add(hotkey);
                    }
                }

                HotKeyForm f = new HotKeyForm(hotkeys, false);
                f.Owner = this;
                f.ShowDialog();
                string result = f.getHotKeyString();

                setControlValue(controls_per_key[key], result);
                UpdateIniValueForTextBox((TextBox)controls_per_key[key]);
            }
        }

        //END LOOKUP BUTTONS

        //BEGIN KEY CONTROL CREATORS

        private DataGrid CreateDataGrid(int row, int column, int columnspan)
        {
            // Builds the read-only, single-selection game table with a Name column (auto width, at
            // least 100) and a Description column (the rest of the width), bound to each Game's
            // name and description; cell borders are removed and rows are 22 pixels high.
            DataGrid dg = new DataGrid();
            dg.AutoGenerateColumns = false;
            dg.IsReadOnly = true;
            dg.GridLinesVisibility = DataGridGridLinesVisibility.None;
            dg.SelectionMode = DataGridSelectionMode.Single;
            dg.SelectionUnit = DataGridSelectionUnit.FullRow;
            dg.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            dg.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;


            Setter setter = new Setter(Control.BorderThicknessProperty, new Thickness(0));
            Style style = new Style(typeof(DataGridCell));
            style.Setters.Add(setter);
            dg.CellStyle = style;

            dg.RowHeight = 22;


            Thickness thickness = dg.Margin;
            thickness.Left = 0;
            thickness.Right = 0;
            thickness.Top = 0;
            thickness.Bottom = 0;
            dg.Margin = thickness;
            dg.SelectionChanged += DataGrid_SelectionChanged;

            DataGridTextColumn nameColumn = new DataGridTextColumn();
            nameColumn.Header = "Name";
            nameColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Auto);
            nameColumn.MinWidth = 100;
            nameColumn.Binding = new Binding("name");
            nameColumn.IsReadOnly = true;

            DataGridTextColumn descriptionColumn = new DataGridTextColumn();
            descriptionColumn.Header = "Description";
            descriptionColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            descriptionColumn.Binding = new Binding("description");
            descriptionColumn.IsReadOnly = true;

            dg.Columns.Add(nameColumn);
            dg.Columns.Add(descriptionColumn);

            Grid.SetColumn(dg, column);
            Grid.SetRow(dg, row);
            Grid.SetColumnSpan(dg, columnspan);

            return dg;
        }        

        private InfoLabel CreateInfoLabel(string text, string help, int row, int column)
        {
            // Label showing the key name or altname, with the key description as tooltip body,
            // placed in the given cell.
            InfoLabel infoLabel = new InfoLabel();
            infoLabel.Text = text;
            infoLabel.TooltipBodyText = help;

            Grid.SetColumn(infoLabel, column);
            Grid.SetRow(infoLabel, row);
            return infoLabel;
        }

        private LookupButton CreateLookupButton(int row, int column, string searchmode, string section, string key)
        {
            // The button remembers its section and key so LookupClick can find the matching text
            // box, and its SearchMode (FILE, FOLDER or FILEORFOLDER) picks the dialog.
            LookupButton bt = new LookupButton();
            bt.TargetObject = section;
            bt.TargetProperty = key;
            bt.SearchMode = searchmode;
            bt.setClickHander(LookupClick);

            Grid.SetColumn(bt, column);
            Grid.SetRow(bt, row);
            return bt;
        }

        private HotKeyButton CreateHotKeyButton(int row, int column, string section, string key)
        {
            // Same pattern as the lookup button, with HotkeyClick as the click handler.
            HotKeyButton bt = new HotKeyButton();
            bt.TargetObject = section;
            bt.TargetProperty = key;
            bt.setClickHander(HotkeyClick);

            Grid.SetColumn(bt, column);
            Grid.SetRow(bt, row);
            return bt;
        }

        private WinTitleButton CreateWinTitleButton(int row, int column, string section, string key)
        {
            // Same pattern, with WinTitleClick as the click handler.
            WinTitleButton bt = new WinTitleButton();
            bt.TargetObject = section;
            bt.TargetProperty = key;
            bt.setClickHander(WinTitleClick);

            Grid.SetColumn(bt, column);
            Grid.SetRow(bt, row);
            return bt;
        }

        private ProcessNameButton CreateProcessNameButton(int row, int column, string section, string key)
        {
            // Same pattern, with ProcessNameClick as the click handler.
            ProcessNameButton bt = new ProcessNameButton();

            bt.TargetObject = section;
            bt.TargetProperty = key;

            bt.setClickHander(ProcessNameClick);

            Grid.SetColumn(bt, column);
            Grid.SetRow(bt, row);
            return bt;
        }

        private TextBox CreateTextBox(int row, int column, string section, string key, bool full_row)
        {
            // Every editable text box carries section|key in its Tag and writes itself to the ini
            // when it loses focus. A full-row box spans four columns, 1 through 4, which leaves
            // column 5 for its button.
            TextBox txt = new TextBox();
            txt.Margin = new Thickness(5);
            txt.Tag = section + "|" + key;
            txt.LostFocus += TextBox_LostFocus;

            Grid.SetColumn(txt, column);
            Grid.SetRow(txt, row);
            if (full_row)
                Grid.SetColumnSpan(txt, 4);
            return txt;
        }

        private Label CreateLabel(string text, int row, int column, int colSpan)
        {
            // Plain label with a 5-pixel margin across colSpan columns; it is used for the caption
            // above the game table.
            Label lbl = new Label();
            lbl.Margin = new Thickness(5);
            lbl.Content = text;

            Grid.SetColumn(lbl, column);
            Grid.SetRow(lbl, row);
            Grid.SetColumnSpan(lbl, colSpan);
            return lbl;
        }

        private Button CreateButton(string text, int row, int column)
        {
            // Small 22-pixel square text button placed in a grid cell.
            Button bt = new Button();
            bt.Margin = new Thickness(5);
            bt.Height = 22;
            bt.Width = 22;
            bt.Content = text;

            Grid.SetColumn(bt, column);
            Grid.SetRow(bt, row);
            return bt;
        }

        private ComboBox CreateComboBox(List<AdmissibleValue> options, int row, int column, string section, string key, bool full_row, bool key_required)
        {
            // Each option becomes a ComboBoxItemString built from its value and display text; the
            // empty value is shown as <Not Set> for required keys and <Default> otherwise.
            // Selection changes write to the ini through ComboBox_SelectionChanged.
            ComboBox comboBox = new ComboBox();

            comboBox.Margin = new Thickness(5);
            comboBox.Tag = section + "|" + key;

            foreach (AdmissibleValue option in options)
            {
                string description = (option.Value.Length == 0) ? ((key_required) ? "<Not Set>" : "<Default>") : option.Description;
                ComboBoxItemString cbi = new ComboBoxItemString(option.Value, description);
                comboBox.Items.Add(cbi);
            }

            comboBox.SelectionChanged += ComboBox_SelectionChanged;
            
            Grid.SetColumn(comboBox, column);
            Grid.SetRow(comboBox, row);
            if (full_row)
                Grid.SetColumnSpan(comboBox, 4);
            return comboBox;
        }

        private RowDefinition CreateRowDefinition(double height = -1, double min_height = -1, double max_height = -1)
        {
            RowDefinition rowDef = new RowDefinition();
            // A height below 0 gives Auto, exactly 0 gives one star share, and anything else a
            // fixed pixel height; min and max apply only when positive. For example, (30, 30, -1)
            // is a fixed 30-pixel row with MinHeight 30.
            rowDef.Height = (height < 0) ? GridLength.Auto : ((height == 0) ? new GridLength(1, GridUnitType.Star) : new GridLength(height));

            if (max_height > 0)
            {
                rowDef.MaxHeight = max_height;
            }

            if (min_height > 0)
            {
                rowDef.MinHeight = min_height;
            }

            return rowDef;
        }

        //END KEY NAME CONTROL CREATORS

        //BEGIN CONTROL EVENT HANDLERS

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs when the selected game changes. With exactly one game selected it records the
            // name, reads each rom key from that game's ini section into the shared control, and
            // refreshes the enabling properties; otherwise it clears the name so those controls
            // disable. fillingValues stops the combo changes made here from writing back.
            fillingValues = true;
            DataGrid grid = sender as DataGrid;
            if (grid != null && grid.SelectedItems != null && grid.SelectedItems.Count == 1)
            {
                Game gameData = grid.SelectedItem as Game;
                if (gameData != null)
                {
                    string rom_name = gameData.name;
                    selected_rom_name = rom_name;

                    List<string> sectionKeys = inif.GetKeys(rom_name);
                    List<string> sectionKeysInCaps = new List<string>();
                    foreach (string sectionKey in sectionKeys)
                    {
                        sectionKeysInCaps.Add(sectionKey.ToUpper().Trim());
                    }

                    foreach (string key in romSection_keys)
                    {
                        string section_key = ROMNAME + "|" + key;

                        if (controls_per_key.ContainsKey(section_key))
                        {
                            Control control = controls_per_key[section_key];
                            string value = inif.IniReadValue(rom_name, key);
                            // Same present-but-empty handling as in fillIniValues, checked against
                            // this game's own keys.
                            if (value.Length == 0 && sectionKeysInCaps.Contains(key.ToUpper()))
                            {
                                value = " "; //if we don't do this then the text won't appear red because of missing value
                            }

                            if (control is TextBox)
                            {
                                ((TextBox)control).Text = value;
                            }
                            else if (control is CheckBox)
                            {
                                CheckBox chk = (CheckBox)control;
                                int intvalue = ((value.ToUpper().Trim().CompareTo("TRUE") == 0) ? 1 : 0);
                                chk.IsChecked = (intvalue == 1 ? true : false);
                            }
                            else if (control is ComboBox)
                            {
                                ComboBox cbx = (ComboBox)control;
                                cbx.SelectedValue = value;
                            }
                        }
                    }

                    NotifyPropertyChanged("isEditable");
                    NotifyPropertyChanged("isPathsEditable");
                    NotifyPropertyChanged("isHotkeysEditable");
                }
            }
            else
            {
                selected_rom_name = "";
                NotifyPropertyChanged("isEditable");
                NotifyPropertyChanged("isPathsEditable");
                NotifyPropertyChanged("isHotkeysEditable");
            }
            fillingValues = false;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Writing on focus loss saves typed text without a save button; code that sets the
            // text calls UpdateIniValueForTextBox directly.
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                UpdateIniValueForTextBox(tb);
            }
        }

        private void UpdateIniValueForTextBox(TextBox tb)
        {
            if (tb != null)
            {
                // Uses the section|key in Tag. Rom keys go to the section named after the selected
                // game and are dropped when no game is selected; other keys go to their own
                // section. Empty text goes through IniWriteValue with a null value, and anything
                // else, including a single space, through IniUpdateValue.
                string key_SectionAndVariable = tb.Tag.ToString();
                string[] actual_key_SectionAndVariable = key_SectionAndVariable.Split(new char[] { '|' });
                if (actual_key_SectionAndVariable.Length == 2)
                {
                    string section2 = actual_key_SectionAndVariable[0];
                    string variable = actual_key_SectionAndVariable[1];
                    string value = tb.Text;

                    if (section2.Trim().CompareTo(ROMNAME) == 0)
                    {
                        if (selected_rom_name.Length > 0)
                        {
                            if (value.Length == 0)
                            {
                                inif.IniWriteValue(selected_rom_name, variable, null);
                            }
                            else
                            {
                                inif.IniUpdateValue(selected_rom_name, variable, value);
                            }
                        }
                    }
                    else
                    {
                        if (value.Length == 0)
                        {
                            inif.IniWriteValue(section2, variable, null);
                        }
                        else
                        {
                            inif.IniUpdateValue(section2, variable, value);
                        }
                    }
                }
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            // Writes the chosen entry's stored value by the same rules as
            // UpdateIniValueForTextBox, and writes nothing while fillingValues is set. For
            // example, choosing <Default> passes a null value for the key.
            if (comboBox != null && comboBox.SelectedItem != null && !fillingValues)
            {
                ComboBoxItemString selectedOption = comboBox.SelectedItem as ComboBoxItemString;
                if (selectedOption != null)
                {
                    string key_SectionAndVariable = comboBox.Tag.ToString();
                    string[] actual_key_SectionAndVariable = key_SectionAndVariable.Split(new char[] { '|' });
                    if (actual_key_SectionAndVariable.Length == 2)
                    {
                        string section2 = actual_key_SectionAndVariable[0];
                        string variable = actual_key_SectionAndVariable[1];
                        string value = selectedOption.KeyString;

                        if (section2.Trim().CompareTo(ROMNAME) == 0)
                        {
                            if (selected_rom_name.Length > 0)
                            {
                                if (value.Length == 0)
                                {
                                    inif.IniWriteValue(selected_rom_name, variable, null);
                                }
                                else
                                {
                                    inif.IniUpdateValue(selected_rom_name, variable, value);
                                }
                            }
                        }
                        else
                        {
                            if (value.Length == 0)
                            {
                                inif.IniWriteValue(section2, variable, null);
                            }
                            else
                            {
                                inif.IniUpdateValue(section2, variable, value);
                            }
                        }
                    }
                }
            }
        }

        protected void LaunchGame(object sender, RoutedEventArgs e)
        {
            // Handles the table's launch button; nothing happens without a selected game.
            if (selected_rom_name.Length > 0)
            {
                LaunchGame(systemName, selected_rom_name);
            }
        }

        private void LaunchGame(string system, string rom)
        {
            // Launching needs a system, so the global context shows an error instead; otherwise
            // the launch goes through BaseWindow.launchGame with a null third argument.
            if (isGlobalSystem())
            {
                MessageBoxResult result = MessageBox.Show("You are not in the context of any system so RocketLauncher cannot be launched", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                BaseWindow.launchGame(system, rom, null);
            }
        }

        //BEGIN bt Del

        protected void DeleteGameSection(object sender, RoutedEventArgs e)
        {
            // After confirmation, IniWriteValue is called with the game's section and a null key,
            // and the first table row with that name is removed. The loop breaks at once because
            // changing the collection while enumerating it would throw.
            if (selected_rom_name.Length > 0)
            {
                MessageBoxResult msgResult = MessageBox.Show("Are you sure you want to delete ALL the settings for the rom named " + selected_rom_name + "?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgResult == MessageBoxResult.Yes)
                {
                    int selectedIndex = rom_grid.SelectedIndex;
                    inif.IniWriteValue(selected_rom_name, null, "");
                    foreach (Game item in rom_settings)
                    {
                        if (item.name.CompareTo(selected_rom_name) == 0)
                        {
                            rom_settings.Remove(item);
                            break;
                        }
                    }
                    // When rows remain, the selection moves to the row above and the selection
                    // handler reloads the controls. When the table is empty, rom text boxes are
                    // cleared, check boxes unchecked and combo boxes set to their last entry, the
                    // empty <Default> or <Not Set> value.
                    if (rom_grid.Items.Count > 0)
                    {
                        rom_grid.SelectedIndex = selectedIndex - 1;
                        rom_grid.Focus();
                    }
                    else
                    {
                        foreach (string key in romSection_keys)
                        {
                            string section_key = ROMNAME + "|" + key;
                            if (controls_per_key.ContainsKey(section_key))
                            {
                                Control control = controls_per_key[section_key];

                                if (control is TextBox)
                                {
                                    ((TextBox)control).Text = "";
                                }
                                else if (control is CheckBox)
                                {
                                    ((CheckBox)control).IsChecked = false;
                                }
                                else if (control is ComboBox)
                                {
                                    ComboBox cbx = (ComboBox)control;
                                    if (cbx.Items.Count > 0)
                                    {
                                        cbx.SelectedIndex = cbx.Items.Count - 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //END bt Del

        //BEGIN bt Add

        protected void AddGameSection(object sender, RoutedEventArgs e)
        {
            // Offers only games without a row yet, lets the user pick one and adds it to the
            // table. Names with [ or ] are refused because INI section headers are written between
            // square brackets.
            ObservableCollection<GameXml> filteredList = new ObservableCollection<GameXml>();

            foreach (GameXml gameXMl in gamesList)
            {
                if (rom_settings.Contains(new Game(gameXMl.name, "", "")) == false)
                {
                    filteredList.Add(gameXMl);
                }
            }

            GameLookupForm gameForm = new GameLookupForm(filteredList);
            gameForm.Owner = this;

            gameForm.ShowDialog();

            if (gameForm.cancelled == false)
            {
                GameXml selectedGameXml = gameForm.selected_gameXML;
                if (selectedGameXml != null && selectedGameXml.name.Length > 0)
                {
                    if (selectedGameXml.name.Contains("[") || selectedGameXml.name.Contains("]"))
                    {
                        MessageBoxResult result = MessageBox.Show("You cannot add specific game settings to games that have the '[' or ']' characters on their names", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        Game new_game = new Game(selectedGameXml.name, "", systemName);
                        new_game.description = selectedGameXml.description;
                        if (rom_settings.Contains(new_game))
                        {
                            MessageBoxResult result = MessageBox.Show("Rom named " + selectedGameXml.name + " already has specific settings, so edit that record instead", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            //BEGIN FILL STEAM ID IF EXISTS

                            if (txtSteamIdControl != null && selectedGameXml.steamid != null && selectedGameXml.steamid.Trim().Length > 0)
                            {
                                // When the schema has a steamid key and the game has a Steam id,
                                // the id is written to the game's section before the row is added,
                                // so selecting the row shows it.
                                string key_SectionAndVariable = txtSteamIdControl.Tag.ToString().Trim();
                                string[] actual_key_SectionAndVariable = key_SectionAndVariable.Split(new char[] { '|' });
                                if (actual_key_SectionAndVariable.Length == 2)
                                    inif.IniUpdateValue(selectedGameXml.name, actual_key_SectionAndVariable[1], selectedGameXml.steamid);
                            }

                            //END FILL STEAM ID IF EXISTS

                            rom_settings.Add(new_game);
                            // Selecting the new row runs DataGrid_SelectionChanged, which makes
                            // the game current and loads any values already in its section.
                            rom_grid.SelectedValue = new_game;
                            rom_grid.ScrollIntoView(new_game);
                            rom_grid.Focus();
                        }
                    }
                }
            }
        }

        //END bt Add

        //BEGIN gen_bt Launch 

        private void LaunchMainGame(object sender, RoutedEventArgs e)
        {
            // Launches a game of the system from the toolbar. With the launch-previous box checked
            // and a previous game known, that game is launched again; otherwise the user picks
            // one, and cancelling the picker returns without launching.
            if (!isGlobalSystem())
            {
                if (chkLaunchPrevious.IsChecked.Value == false || lastLaunchedGame == null)
                {
                    GameLookupForm gameForm = new GameLookupForm(gamesList);
                    gameForm.Owner = this;
                    gameForm.ShowDialog();
                    if (gameForm.cancelled == false)
                    {
                        GameXml selectedGameXml = gameForm.selected_gameXML;
                        if (selectedGameXml != null && selectedGameXml.name.Length > 0)
                        {
                            lastLaunchedGame = selectedGameXml.name;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                if (lastLaunchedGame != null && lastLaunchedGame.Length > 0)
                {
                    BaseWindow.launchGame(systemName, lastLaunchedGame, null);
                }
            }
        }

        //END gen_bt Launch 

        //END CONTROL EVENT HANDLERS
    }
}
