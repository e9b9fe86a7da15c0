/*
 * Loads the global emulator definitions from "Global Emulators.ini" in the given folder. Each
 * section except ROMS becomes an Emulator object. Sections are listed through IniParser, and their
 * values are read through IniFile. Every Emulator goes into two places: an observable list with a
 * view grouped by name for data binding, and a dictionary keyed by upper-case section name for
 * lookups. The constructor does all the loading, so the collections are filled as soon as the
 * object exists. If the file is missing, both collections stay empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.IO;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Ini
{
    public class GlobalEmulatorIni
    {
        private IniFile ini;
        private IniParser inip;
        private string filename;
        private string basefolder;
        /// <summary>
        /// Holds the same Emulator instances as emulators. Upper-casing the key makes GetEmulator
        /// case-insensitive.
        /// </summary>
        private Dictionary<string, Emulator> hashed_emulators;

        public ObservableCollection<Emulator> emulators { get; private set; }
        public ListCollectionView grouped_emulators { get; private set; }

        public GlobalEmulatorIni(string basefolder)
        {
            this.basefolder = basefolder;
            this.filename = basefolder + "\\Global Emulators.ini";

            if (BaseWindow.instance != null && BaseWindow.instance.isStarting)
                App.AddSplashMessage("Loading " + filename);

            emulators = new ObservableCollection<Emulator>();
            hashed_emulators = new Dictionary<string, Emulator>();
            // The view wraps the emulators collection and follows it as items are added or
            // cleared, grouping by each item's "name" property.
            grouped_emulators = new ListCollectionView(emulators);
            grouped_emulators.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("name"));
            readIniValues();
        }

        private void readIniValues()
        {

            if (filename.Length > 0)
            {
                if (File.Exists(filename))
                {
                    ini = new IniFile(filename);
                    // IniParser is used only for the section list, which is in file order. It has
                    // already dropped case-insensitive duplicate sections, so hashed_emulators.Add
                    // below cannot meet a repeated key.
                    inip = new IniParser(filename);
                    string[] sections = inip.EnumSections();
                    emulators.Clear();
                    hashed_emulators.Clear();

                    foreach (string section in sections)
                    {
                        // Skips the ROMS section in any casing, e.g. "Roms" or "ROMS".
                        if (section.ToUpper().CompareTo("ROMS") != 0)
                        {
                            // DirectoryName gives the folder that contains basefolder, e.g.
                            // C:\RL\Settings\Global yields C:\RL\Settings.
                            FileInfo fileinfo = new FileInfo(basefolder);
                            Emulator emulator = new Emulator(section, section + " [Global]", true, "GLOBAL", fileinfo.DirectoryName);
                            // A key that is absent comes back as an empty string, because
                            // IniReadValue passes "" as the default.
                            var emu_path = ini.IniReadValue(section, "Emu_Path");
                            var rom_extension = ini.IniReadValue(section, "Rom_Extension");
                            var module = ini.IniReadValue(section, "Module");
                            var save_state_keys = ini.IniReadValue(section, "Pause_Save_State_Keys");
                            var load_state_keys = ini.IniReadValue(section, "Pause_Load_State_Keys");
                            var guipath = ini.IniReadValue(section, "GUI_Path");
                            var configparams = ini.IniReadValue(section, "Config_Params");
                            var virtual_emulator = ini.IniReadValue(section, "Virtual_Emulator");

                            emulator.path = emu_path;
                            emulator.rom_extensions = rom_extension;
                            emulator.module = module;
                            emulator.save_state_keys = save_state_keys;
                            emulator.load_state_keys = load_state_keys;
                            // Called only after both save and load state-key strings have been
                            // assigned.
                            emulator.fillStateKeysList();
                            emulator.guipath = guipath;
                            emulator.configparams = configparams;
                            emulator.virtualemulator = virtual_emulator;
                            emulators.Add(emulator);

                            hashed_emulators.Add(section.ToUpper(), emulator);
                        }
                    }
                }
                else
                {
                    emulators.Clear();
                    hashed_emulators.Clear();
                }
            }
            else
            {
                emulators.Clear();
                hashed_emulators.Clear();
            }
        }

        /// <summary>
        /// The lookup ignores case. It returns null for an unknown name and for ROMS, which is
        /// never stored.
        /// </summary>
        public Emulator GetEmulator(string name)
        {
            if (hashed_emulators.ContainsKey(name.ToUpper()))
            {
                return hashed_emulators[name.ToUpper()];
            }
            return null;
        }
    }
}
