using System;
using System.Collections.Generic;
using System.IO;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Builds the plugin choices offered for a frontend: the RocketLauncherUI database plugins and
    /// the RocketLauncher plugins installed on disk.
    /// </summary>
    public static class PluginsListing
    {
        /// <summary>
        /// "Auto" (pick the plugin by the frontend executable) followed by the name of every
        /// database plugin, in DatabasePluginManager order.
        /// </summary>
        public static List<ComboBoxItemString> loadRLUIPlugins()
        {
            List<ComboBoxItemString> plugins = new List<ComboBoxItemString>();
            plugins.Add(new ComboBoxItemString("Auto", "Auto"));
            foreach (DatabasePlugin plugin in DatabasePluginManager.getPlugins())
            {
                String name = plugin.getPluginName();
                plugins.Add(new ComboBoxItemString(name, name));
            }
            return plugins;
        }

        /// <summary>
        /// "Default" (the RocketLauncher plugin named by the database plugin) followed by one entry
        /// per folder in the Plugins folder of RocketLauncher, sorted by name. A missing folder
        /// gives only "Default".
        /// </summary>
        public static List<ComboBoxItemString> loadRLPlugins()
        {
            List<ComboBoxItemString> plugins = new List<ComboBoxItemString>();
            plugins.Add(new ComboBoxItemString("Default", "Default"));
            String pluginsFolder = BaseWindow.RLUIini.rlfolder + "\\Plugins";
            if (Directory.Exists(pluginsFolder))
            {
                List<String> names = new List<String>();
                foreach (String dir in Directory.GetDirectories(pluginsFolder))
                {
                    names.Add(new DirectoryInfo(dir).Name);
                }
                names.Sort();
                foreach (String name in names)
                {
                    plugins.Add(new ComboBoxItemString(name, name));
                }
            }
            return plugins;
        }
    }
}
