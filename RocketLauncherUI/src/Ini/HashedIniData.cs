/*
 * Flattens a whole ini file into one dictionary keyed "section|key", so key Path in section Main
 * becomes "Main|Path", with missing values stored as "". refresh rereads the file and rebuilds the
 * entries.
 */
using System;
using System.Collections.Generic;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public class HashedIniData
    {
        private IniLoader iniLoader;
        private String iniPath;
        /// <summary>
        /// The same dictionary instance is always returned and only its contents are replaced, so
        /// holders of it see reloaded data.
        /// </summary>
        public PassthruDictionary<String, String> inidata {
            get
            {
                return _inidata;
            }
        }
        private PassthruDictionary<String, String> _inidata = new PassthruDictionary<String, String>();

        public HashedIniData(String iniPath)
        {
            this.iniPath = iniPath;
            this.iniLoader = new IniLoader(iniPath);
            this.loadIniData();
        }

        public void refresh()
        {
            this.iniLoader.refresh();
            this.loadIniData();
        }

        private void loadIniData()
        {
            // Clearing first makes keys that were removed from the file disappear on refresh.
            this.inidata.Clear();

            List<String> sections = iniLoader.ListSections();
            foreach (String section in sections)
            {
                List<String> keys = iniLoader.ListKeys(section);
                foreach (String key in keys)
                {
                    this.inidata.Add(section + "|" + key, iniLoader.GetIniValue(section, key, ""));
                }

            }
        }
    }
}
