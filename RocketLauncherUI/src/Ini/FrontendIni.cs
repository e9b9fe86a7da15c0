/*
 * Loads the frontend list from Settings\Frontends.ini under the application directory, creating
 * the file from the bundled Frontends resource when it is absent. Each frontend is kept twice: in
 * an observable list for binding, and in a dictionary keyed by the upper-cased name for
 * case-insensitive lookup. The constructor reads the file and settles on a default frontend, which
 * also becomes the active one. It then resolves that frontend's database plugin and makes it
 * current in DatabasePluginManager, turning a failure there into a logged warning. Setting
 * activefrontend repeats that plugin switch, while setting defaultfrontend writes
 * Settings/Default_Frontend back. Add, delete and update write sections straight through IniFile,
 * and the getters for active data scan for the frontend flagged isActive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Forms;
using RocketLauncher.Properties;
using log4net;

namespace RocketLauncher.UI.Ini
{
    using Resources = RocketLauncher.Properties.Resources;

    public class FrontendIni : INotifyPropertyChanged
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Full path of Frontends.ini, fixed in the constructor before anything reads or creates
        /// the file.
        /// </summary>
        private String filename;
        /// <summary>
        /// The two readers are opened on the same file in readIniValues: iniLoader lists sections
        /// and reads values, and iniFile reads Default_Frontend and does every write, so the write
        /// methods depend on the constructor having run.
        /// </summary>
        private IniLoader iniLoader;
        private IniFile iniFile;

        /// <summary>
        /// Both backing fields start empty, but readIniValues always replaces them with a non-empty
        /// name.
        /// </summary>
        private String _defaultfrontend = "";
        private String _activefrontend = "";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Both plugin lists are filled only once, at the end of the constructor, after the active
        /// frontend has been chosen.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> rlui_plugins { get; private set; }
        public ObservableCollection<ComboBoxItemString> rl_plugins { get; private set; }
        public ObservableCollection<Frontend> frontends { get; private set; }

        /// <summary>
        /// Keys are name.ToUpper(), so two sections whose names differ only in case would make the
        /// Add in readIniValues throw.
        /// </summary>
        private Dictionary<String, Frontend> frontends_hashed { get; set; }

        public String defaultfrontend 
        {
            get
            {
                return _defaultfrontend;
            }

            set
            {
                // Null and unchanged values are ignored, so the ini is not rewritten and no event
                // fires. Only the Settings key is written; the isDefault flags and the active
                // frontend are left as they were.
                if (value != null && _defaultfrontend != value)
                {
                    _defaultfrontend = value;
                    setDefaultFrontend();
                    NotifyPropertyChanged("defaultfrontend");
                }
            }
        }

        public String activefrontend
        {
            get
            {
                return _activefrontend;
            }

            set
            {
                if (value != null)
                {
                    // setActiveFrontend returns false for an unknown name, leaving _activefrontend
                    // untouched. It throws when the frontend has no matching plugin, and that
                    // exception reaches whoever set this property. No PropertyChanged is raised
                    // here.
                    bool changedActiveFrontend = setActiveFrontend(value);
                    if (changedActiveFrontend)
                        _activefrontend = value;
                }
            }
        }

        public FrontendIni()
        {
            rlui_plugins = new ObservableCollection<ComboBoxItemString>();
            rl_plugins = new ObservableCollection<ComboBoxItemString>();
            frontends = new ObservableCollection<Frontend>();
            frontends_hashed = new Dictionary<String, Frontend>();

            filename = FileUtils.getApplicationDirectory() + @"\Settings\Frontends.ini";

            // The file is created before readIniValues so that reading never runs on a missing
            // file.
            if (!File.Exists(filename))
            {                
                createFile();
            }

            // The splash message is shown only while the main window is still starting.
            if (BaseWindow.instance != null && RocketLauncher.UI.Forms.BaseWindow.instance.isStarting) App.AddSplashMessage("Loading " + filename);
            logger.Debug("Frontends ini file path is " + filename);
            readIniValues();

            // The active frontend picks its database plugin and hands it the frontend path. If no
            // plugin matches, the default plugin stays current and the user is warned.
            try
            {
                setActiveFrontend(_activefrontend);
            }
            catch (Exception e)
            {
                logger.Error(e.Message, e);
                WarningBucket.getInstance().addWarning(e.Message);
            }

            loadRLUIPlugins();
            loadRLPlugins();
        }

        private void loadRLUIPlugins()
        {
            // Items are copied one by one into the existing collection so that anything already
            // bound to rlui_plugins sees them.
            List<ComboBoxItemString> plugins = PluginsListing.loadRLUIPlugins();

            foreach (ComboBoxItemString p in plugins)
            {
                rlui_plugins.Add(p);
            }
        }

        private void loadRLPlugins()
        {
            List<ComboBoxItemString> plugins = PluginsListing.loadRLPlugins();

            foreach (ComboBoxItemString p in plugins)
            {
                rl_plugins.Add(p);
            }
        }
                
        private void createFile()
        {
            // CreateDirectory does nothing when the Settings folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            String content = Resources.Frontends;
            FileUtils.WriteStringToFile(content, filename);            
        }

        private void readIniValues()
        {
            iniLoader = new IniLoader(filename);
            iniFile = new IniFile(filename);

            _defaultfrontend = iniFile.IniReadValue("Settings", "Default_Frontend");
            // A missing or whitespace-only Default_Frontend falls back to the name
            // RocketLauncherUI.
            if (_defaultfrontend == null || _defaultfrontend.Trim().Length == 0)
                _defaultfrontend = "RocketLauncherUI";
            // The active frontend always starts out equal to the default.
            _activefrontend = _defaultfrontend;

            bool foundDefaultFrontend = false;
            List<String> sections = iniLoader.ListSections();
            foreach (String section in sections) {
                // The Settings section holds only global keys and is not a frontend; the match
                // ignores case.
                if (!section.Equals("Settings", StringComparison.InvariantCultureIgnoreCase))
                {
                    String path = iniLoader.GetIniValue(section, "Path", "");
                    // A missing or blank RLUI_Plugin becomes Auto, which makes
                    // findPluginForFrontend choose the plugin from the file name of Path. A
                    // missing RL_Plugin stays empty here, whereas AddFrontend uses "Default".
                    String rluiPlugin = iniLoader.GetIniValue(section, "RLUI_Plugin", "Auto");
                    String rlPlugin = iniLoader.GetIniValue(section, "RL_Plugin", "");
                    if (rluiPlugin.Trim().Length == 0)
                        rluiPlugin = "Auto";

                    Frontend fe = new Frontend(section, path, rluiPlugin, rlPlugin);
                    // The match ignores case. For example, Default_Frontend=myfrontend flags the
                    // section MyFrontend, but _defaultfrontend keeps the spelling from the ini.
                    if (section.Equals(_defaultfrontend, StringComparison.InvariantCultureIgnoreCase))
                    {
                        fe.isDefault = true;
                        fe.isActive = true;
                        foundDefaultFrontend = true;
                    }

                    this.frontends.Add(fe);
                    this.frontends_hashed.Add(section.ToUpper(), fe);
                }                                    
            }

            // No Default Frontend found
            if (!foundDefaultFrontend)
            {
                if (frontends.Count > 0)
                {
                    Frontend fe = null;
                    // Fallback order: the RocketLauncherUI section if it exists, otherwise the
                    // first section listed. For example, Default_Frontend=Foo with sections Bar
                    // and Baz makes Bar the default.
                    if (this.frontends_hashed.ContainsKey("RocketLauncherUI".ToUpper()))
                        fe = this.frontends_hashed["RocketLauncherUI".ToUpper()];
                    else
                        fe = this.frontends[0];

                    _defaultfrontend = fe.name;
                    fe.isDefault = true;
                    fe.isActive = true;
                }
                else
                {
                    // With no frontend sections, the name is kept anyway; setActiveFrontend later
                    // finds no such entry and simply returns false.
                    _defaultfrontend = "RocketLauncherUI";
                }

                // Only the flags are set here. The constructor then makes the frontend's database
                // plugin the current one.
                _activefrontend = _defaultfrontend;

                // Writes the corrected default back. The backing field was set directly, so no
                // PropertyChanged is raised.
                setDefaultFrontend();
            }
        }

        private void setDefaultFrontend()
        {
            iniFile.IniWriteValue("Settings", "Default_Frontend", this.defaultfrontend);
        }

        /// <summary>
        /// Returns null for an unknown frontend. An RLUI_Plugin other than "auto" (ignoring case)
        /// is looked up by plugin name; otherwise the lookup uses the file name of Path, so a path
        /// ending in Launcher.exe is looked up as "Launcher.exe".
        /// </summary>
        private DatabasePlugin findPluginForFrontend(String frontend)
        {
            DatabasePlugin plugin = null;
            if (frontends_hashed.ContainsKey(frontend.ToUpper())) {
                Frontend fe = frontends_hashed[frontend.ToUpper()];

                if (fe.rluiPlugin != null && !fe.rluiPlugin.ToLower().Equals("auto"))
                    plugin = DatabasePluginManager.getPluginByName(fe.rluiPlugin);
                else
                    plugin = DatabasePluginManager.getPlugin(Path.GetFileName(fe.path));
            }

            return plugin;
        }

        /// <summary>
        /// An unknown name returns false and changes nothing. A known name with no plugin throws
        /// before any flag or current plugin is changed.
        /// </summary>
        private bool setActiveFrontend(String activeFE)
        {
            bool changedActiveFrontend = false;
            Frontend fe = null;

            if (frontends_hashed.ContainsKey(activeFE.ToUpper()))
            {
                fe = frontends_hashed[activeFE.ToUpper()];

                DatabasePlugin plugin = findPluginForFrontend(activeFE);
                if (plugin != null)
                {
                    String fepath = fe.path.Trim();
                    // A relative path is resolved against the application directory, and an empty
                    // path is passed on as empty.
                    if (fepath.Length > 0 && FileUtils.isRelativePath(fepath))
                    {
                        fepath = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), fepath);
                    }

                    // The plugin receives the frontend path before it is made the current plugin.
                    plugin.setFrontendFilePath(fepath);
                    DatabasePluginManager.setCurrentDatabasePlugin(plugin);
                    fe.isActive = true;

                    // Need to mark other frontends as non-active
                    foreach (Frontend nfe in this.frontends)
                    {
                        // The names are compared ignoring case, to match the upper-cased
                        // dictionary key, so only the chosen frontend keeps isActive.
                        if (!nfe.name.Equals(activeFE, StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (nfe.isActive)
                            {
                                nfe.isActive = false;
                            }
                        }
                    }

                    changedActiveFrontend = true;                    
                }
                else
                {
                    throw new Exception("Couldn't change the active Plugin. No Plugin found with the name " + fe.rluiPlugin);
                }
            }

            return changedActiveFrontend;
        }

        /// <summary>
        /// For each frontend flagged active, the RocketLauncher plugin name of its database plugin
        /// ("" when none is found) is pushed into the main window's plugins ini, and the artwork
        /// label is refreshed. This requires BaseWindow.instance to exist.
        /// </summary>
        public void UpdatePluginIniData()
        {
            foreach (Frontend fe in this.frontends)
            {
                if (fe.isActive)
                {
                    String plugin_name = "";
                    DatabasePlugin plugin = findPluginForFrontend(fe.name);
                    if (plugin != null)
                    {
                        plugin_name = plugin.getRocketLauncherPluginName();
                    }

                    BaseWindow.instance.pluginsini.pluginname = plugin_name;
                    BaseWindow.instance.notifyPluginArtworkLabelChange();
                }
            }
        }

        public bool checkIfRLPluginExists(String name)
        {
            foreach (ComboBoxItemString p in this.rl_plugins)
            {
                // Compares against each plugin's KeyString, ignoring case.
                if (name.Equals(p.KeyString, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            return false;
        }

        private bool checkIfFrontendExists(Frontend frontend)
        {
            foreach (Frontend fe in this.frontends)
            {
                if (fe.name.Equals(frontend.name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        public void AddFrontend(Frontend frontend)
        {
            // The duplicate check ignores case and throws before anything is added or written.
            bool exists = checkIfFrontendExists(frontend);

            if (exists)
                throw new Exception("Frontend " + frontend.name + " already exists for this system");

            if (frontend.path == null)
                frontend.path = "";
            if (frontend.rluiPlugin == null || frontend.rluiPlugin.Trim().Length == 0)
                frontend.rluiPlugin = "Auto";
            if (frontend.rlPlugin == null) 
                frontend.rlPlugin = "Default";

            this.frontends.Add(frontend);
            this.frontends_hashed.Add(frontend.name.ToUpper(), frontend);
            // The new section is written to the ini at once, using the defaults filled in above.
            updateFrontendData(frontend);
        }

        /// <summary>
        /// Only the section, the list entry and the dictionary key are removed; Default_Frontend
        /// and the active plugin are not touched.
        /// </summary>
        public void DeleteFrontend(Frontend frontend)
        {
            // Delete Section 
            iniFile.IniWriteValue(frontend.name, null, "");
            this.frontends.Remove(frontend);
            this.frontends_hashed.Remove(frontend.name.ToUpper());
        }

        public void updateFrontendData(Frontend frontend)
        {
            // Nothing is written when the name is null. Null fields are written as "", Auto and
            // Default respectively.
            if (frontend.name != null)
            {
                iniFile.IniWriteValue(frontend.name, "Path", frontend.path == null ? "" : frontend.path);
                iniFile.IniWriteValue(frontend.name, "RLUI_Plugin", frontend.rluiPlugin == null ? "Auto" : frontend.rluiPlugin);
                iniFile.IniWriteValue(frontend.name, "RL_Plugin", frontend.rlPlugin == null ? "Default" : frontend.rlPlugin);
            }
        }

        public String getActiveFrontendRLPlugin()
        {
            String rlplugin = "";
            Frontend activeFE = null;
            // If several frontends were flagged active, the last one in list order wins. With none
            // active, the method returns "" and activeFE stays null, but it is never used in that
            // case.
            foreach (Frontend fe in this.frontends)
            {
                if (fe.isActive)
                {
                    rlplugin = fe.rlPlugin.Trim();
                    activeFE = fe;
                }
            }

            // "Default" (ignoring case) is replaced by the RocketLauncher plugin name of the
            // frontend's database plugin, and stays "Default" if no plugin is found. An empty
            // value is returned as is.
            if (rlplugin.Equals("Default", StringComparison.InvariantCultureIgnoreCase))
            {
                DatabasePlugin plugin = findPluginForFrontend(activeFE.name);
                if (plugin != null)
                {
                    rlplugin = plugin.getRocketLauncherPluginName();
                }
            }
            

            return rlplugin;
        }

        public String getActiveFrontendFullPath()
        {
            String fepath = "";
            // Returns "" when no frontend is active or the active one has a blank path; a relative
            // path is resolved against the application directory.
            foreach (Frontend fe in this.frontends)
            {
                if (fe.isActive)
                {
                    String path = fe.path.Trim();
                    if (path.Length > 0)
                    {
                        fepath = FileUtils.isRelativePath(path) ? FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), path) : path;
                    }
                }
            }

            return fepath;
        }

        public String getActiveFrontendFolder()
        {
            String fefolder = "";
            foreach (Frontend fe in this.frontends)
            {
                if (fe.isActive)
                {
                    String path = fe.path.Trim();
                    if (path.Length > 0)
                    {
                        fefolder = FileUtils.isRelativePath(path) ? FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), path) : path;
                        FileInfo file = new FileInfo(fefolder);
                        // Only the directory part of the resolved path is kept, so a path to
                        // Frontend\Launcher.exe yields its Frontend folder.
                        fefolder = file.DirectoryName;
                    }
                }
            }

            return fefolder;
        }

        public Frontend getFrontend(String fe_name)
        {
            // The lookup ignores case because the key is upper-cased, and it returns null for an
            // unknown name.
            if (frontends_hashed.ContainsKey(fe_name.ToUpper()))
            {
                return frontends_hashed[fe_name.ToUpper()];
            }
            else
            {
                return null;
            }
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
