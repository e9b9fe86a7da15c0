/*
 * Holds per-game launch options from an ini file whose path is given through setFilename. That
 * call must come first, because it builds every collection and then reads the file. Each section
 * becomes a GameOptions object, stored in an observable list and in a dictionary keyed by the
 * exact section name. Each GameOptions is handed this instance so that it can write edits back
 * through updateGameOption. The fixed option lists feed combo boxes, and each ends with an empty
 * entry, which updateGameOption turns into a null write.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Ini
{
    public class GameOptionsIni
    {
        private String filename;
        /// <summary>
        /// iniLoader is used only for reading sections and values; iniFile is used only for writes.
        /// </summary>
        private IniLoader iniLoader;
        private IniFile iniFile;

        /// <summary>
        /// boolean_options holds plain strings, while the other lists hold key/label pairs whose
        /// key is what goes into the ini.
        /// </summary>
        public ObservableCollection<String> boolean_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> launchlock_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> screenrotationangle_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> hidecursor_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> servostikenabled_options { get; private set; }

        public ObservableCollection<GameOptions> gameoptions { get; private set; }

        public Dictionary<String, GameOptions> gameoptions_hashed { get; private set; }

        /// <summary>
        /// Every call builds fresh collections, so loading another file replaces the previous data
        /// rather than adding to it. The class raises no change notification, so anything still
        /// bound to the old collections keeps them.
        /// </summary>
        public void setFilename(String filename)
        {
            this.filename = filename;
            this.gameoptions = new ObservableCollection<GameOptions>();
            this.gameoptions_hashed = new Dictionary<String, GameOptions>();
            this.boolean_options = new ObservableCollection<String>();
            this.launchlock_options = new ObservableCollection<ComboBoxItemString>();
            this.screenrotationangle_options = new ObservableCollection<ComboBoxItemString>();
            this.hidecursor_options = new ObservableCollection<ComboBoxItemString>();
            this.servostikenabled_options = new ObservableCollection<ComboBoxItemString>();

            // The order of adds is the order shown in the lists, with the blank choice last in
            // each.
            this.boolean_options.Add("true");
            this.boolean_options.Add("false");
            this.boolean_options.Add("");
            this.launchlock_options.Add(new ComboBoxItemString("false", "false"));
            this.launchlock_options.Add(new ComboBoxItemString("true", "true"));
            this.launchlock_options.Add(new ComboBoxItemString("password", "password"));
            this.launchlock_options.Add(new ComboBoxItemString("directonly", "directonly"));
            this.launchlock_options.Add(new ComboBoxItemString("", ""));
            this.screenrotationangle_options.Add(new ComboBoxItemString("0", "0"));
            this.screenrotationangle_options.Add(new ComboBoxItemString("90", "90"));
            this.screenrotationangle_options.Add(new ComboBoxItemString("180", "180"));
            this.screenrotationangle_options.Add(new ComboBoxItemString("270", "270"));
            this.screenrotationangle_options.Add(new ComboBoxItemString("", ""));
            this.hidecursor_options.Add(new ComboBoxItemString("true", "true"));
            this.hidecursor_options.Add(new ComboBoxItemString("false", "false"));
            this.hidecursor_options.Add(new ComboBoxItemString("custom", "custom"));
            this.hidecursor_options.Add(new ComboBoxItemString("", ""));
            this.servostikenabled_options.Add(new ComboBoxItemString("false", "false"));
            // The stored value and the label differ here: the key "4" is written to the ini while
            // "4-way" is shown.
            this.servostikenabled_options.Add(new ComboBoxItemString("4", "4-way"));
            this.servostikenabled_options.Add(new ComboBoxItemString("8", "8-way"));
            this.servostikenabled_options.Add(new ComboBoxItemString("auto", "auto"));
            this.servostikenabled_options.Add(new ComboBoxItemString("", ""));

            readIniValues();
        }

        private void readIniValues()
        {
            iniLoader = new IniLoader(filename);
            iniFile = new IniFile(filename);

            List<String> sections = iniLoader.ListSections();
            foreach (String section in sections)
            {
                // A null default keeps a missing key as null, which stays distinguishable from a
                // key present with an empty value.
                String _7z_Delete_Temp = iniLoader.GetIniValue(section, "7z_Delete_Temp", null);
                String Lock_Launch = iniLoader.GetIniValue(section, "Lock_Launch", null);
                String Screen_Rotation_Angle = iniLoader.GetIniValue(section, "Screen_Rotation_Angle", null);
                String Hide_Cursor = iniLoader.GetIniValue(section, "Hide_Cursor", null);
                String Pause_Enabled = iniLoader.GetIniValue(section, "Pause_Enabled", null);
                String Bezel_Enabled = iniLoader.GetIniValue(section, "Bezel_Enabled", null);
                String Fade_In = iniLoader.GetIniValue(section, "Fade_In", null);
                String Fade_Out = iniLoader.GetIniValue(section, "Fade_Out", null);
                String ServoStik_Enabled = iniLoader.GetIniValue(section, "ServoStik_Enabled", null);
                String Fade_Click_Through = iniLoader.GetIniValue(section, "Fade_Click_Through", null);
                String Restore_Resolution_On_Exit = iniLoader.GetIniValue(section, "Restore_Resolution_On_Exit", null);
                String Set_Resolution = iniLoader.GetIniValue(section, "Set_Resolution", null);
                
                GameOptions gameoption = new GameOptions(this, section, _7z_Delete_Temp, Lock_Launch, Screen_Rotation_Angle, Hide_Cursor,
                                                        Pause_Enabled, Bezel_Enabled, Fade_In, Fade_Out,ServoStik_Enabled, 
                                                        Fade_Click_Through, Restore_Resolution_On_Exit, Set_Resolution);
                this.gameoptions.Add(gameoption);
                // The dictionary is keyed by the section name exactly as written, so lookups are
                // case-sensitive. Dictionary.Add throws on a repeated key.
                this.gameoptions_hashed.Add(section, gameoption);
            }
        }

        public void updateGameOption(String game, String key, String value)
        {
            // A null, empty or whitespace-only value is written as null, for example "  " becomes
            // null; any other value, such as "90", is written unchanged.
            iniFile.IniWriteValue(game, key, value == null || value.Trim().Length == 0 ? null : value);
        }
    }
}
