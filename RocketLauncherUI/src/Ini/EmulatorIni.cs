/*
 * Loads and edits one system's emulator settings from an ini file, and keeps observable lists for
 * the UI in step with what is written to disk. Setting systemname picks the file, creates it when
 * missing and reloads every collection. After that, adding or deleting emulators, editing rom
 * paths and setting the default emulator change memory and write the matching ini keys straight
 * away. The system named GLOBAL (in any case) uses one shared file in the base folder and never
 * reads or writes the Roms section. The ini handle is first created when systemname first changes,
 * so callers must set it before any write.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public class EmulatorIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Handle used for every key read and write; it is replaced on each systemname change and
        /// is null until the first one.
        /// </summary>
        private IniFile ini;

        private string basefolder { get; set; }
        /// <summary>
        /// Full path of the current ini file, built by setFilename from basefolder and systemname.
        /// </summary>
        private string filename { get; set; }
        /// <summary>
        /// Starts empty rather than null, so isGlobalSystem never sees null; the setter also
        /// rejects null.
        /// </summary>
        private string _systemname = "";
        private string _defaultemulator = "";

        /// <summary>
        /// Only stores the folder and creates empty collections; nothing is read until systemname
        /// is assigned.
        /// </summary>
        public EmulatorIni(string basefolder)
        {
            this.basefolder = basefolder;
            rom_paths = new ObservableCollection<string>();
            rom_paths_obj = new ObservableCollection<RomPath>();
            emulators = new ObservableCollection<Emulator>();
            hashed_emulators = new Dictionary<string, Emulator>();
        }

        public string systemname
        {
            get { return _systemname; }
            set
            {
                // Null and unchanged names are ignored; listeners hear of the new name before
                // setFilename reloads every collection from the matching file.
                if (value != null && _systemname != value)
                {
                    _systemname = value;
                    NotifyPropertyChanged("systemname");
                    setFilename();
                }
            }
        }

        public string defaultemulator
        {
            get { return _defaultemulator; }
            set
            {
                // The value is written to the ini before listeners are notified; readIniValues
                // sets the backing field directly, so loading a file does not write the value
                // back.
                if (value != null && _defaultemulator != value)
                {
                    _defaultemulator = value;
                    setDefaultEmulator();
                    NotifyPropertyChanged("defaultemulator");
                }                
            }
        }

        public ObservableCollection<Emulator> emulators { get; private set; }
        /// <summary>
        /// Holds the same Emulator objects as emulators, keyed by upper-cased name, so lookups
        /// ignore case.
        /// </summary>
        public Dictionary<string, Emulator> hashed_emulators { get; private set; }
        public ObservableCollection<string> rom_paths { get; private set; }
        /// <summary>
        /// rom_paths and rom_paths_obj are parallel lists kept at matching indexes; UpdateRomPath
        /// relies on this to edit the RomPath at the same position.
        /// </summary>
        public ObservableCollection<RomPath> rom_paths_obj { get; private set; }

        public void AddEmulator(Emulator emu)
        {

            // Names are compared ignoring case, so adding "mame" when "MAME" exists throws.
            if (checkIfEmulatorExists(emu))
                throw new Exception("Emulator " + emu.name + " already exists for this system");

            // Missing fields become empty strings, so the object in the lists matches the empty
            // values written to the ini.
            if (emu.module == null) emu.module = "";
            if (emu.path == null) emu.path = "";
            if (emu.rom_extensions == null) emu.rom_extensions = "";

            // The new emulator is appended at the end, not placed in the sorted position that
            // readIniValues gives loaded ones.
            emulators.Add(emu);

            hashed_emulators.Add(emu.name.ToUpper(), emu);
            
            // Persists the section at once; this needs ini, so systemname must already be set.
            updateEmulatorData(emu);

        }

        public void DeleteEmulator(Emulator emu)
        {
            // The emulator's section is written with a null key before both collections drop the
            // emulator; the map key is upper-cased to match how entries were added.
            ini.IniWriteValue(emu.name, null, "");
            emulators.Remove(emu);
            hashed_emulators.Remove(emu.name.ToUpper());
        }

        private bool checkIfEmulatorExists(Emulator emu)
        {
            foreach (Emulator game in emulators)
            {
                if (game.name.ToUpper().CompareTo(emu.name.ToUpper()) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public Emulator GetEmulator(string name)
        {
            // Case-insensitive lookup: "snes9x" and "Snes9x" find the same entry, and an unknown
            // name returns null instead of throwing.
            if (hashed_emulators.ContainsKey(name.ToUpper()))
            {
                return hashed_emulators[name.ToUpper()];
            }
            else
            {
                return null;
            }
        }

        public void AddRomPath(string path)
        {
            // An exact, case-sensitive match keeps duplicates out; a new path is appended to both
            // parallel lists and the whole list is rewritten to the ini.
            if (!rom_paths.Contains(path))
            {
                rom_paths.Add(path);
                AddRomPathObj(path);
                setRomPath();
            }
        }

        public void UpdateRomPath(string oldpath, string newpath)
        {
            if (rom_paths.Contains(oldpath))
            {
                // The position of the first match is reused for the RomPath list; an unknown
                // oldpath is ignored.
                int pos = rom_paths.IndexOf(oldpath);
                rom_paths[pos] = newpath;
                UpdateRomPathObj(pos, newpath);
                setRomPath();
            }
        }

        public void DeleteRomPath(string path)
        {
            if (rom_paths.Contains(path))
            {
                rom_paths.Remove(path);
                DeleteRomPathObj(path);
                setRomPath();
            }
        }

        private void AddRomPathObj(string path)
        {
            RomPath rp = new RomPath(path);
            rom_paths_obj.Add(rp);
        }

        private void UpdateRomPathObj(int pos, string newpath)
        {
            rom_paths_obj[pos].path = newpath;
        }

        private void DeleteRomPathObj(string path)
        {
            // Matches are collected first because an ObservableCollection cannot be changed while
            // it is being enumerated; the break limits removal to the first match, like
            // rom_paths.Remove.
            List<RomPath> toremove= new List<RomPath>();
            foreach (RomPath rp in rom_paths_obj)
            {
                if (rp.path.CompareTo(path) == 0)
                {
                    toremove.Add(rp);
                    break;
                }
            }

            foreach (RomPath rp in toremove)
            {
                rom_paths_obj.Remove(rp);
            }
            
        }

        private bool isGlobalSystem()
        {
            // Case-insensitive check for the shared GLOBAL system.
            return systemname.ToUpper().CompareTo("GLOBAL") == 0;
        }

        private void setFilename()
        {
            // GLOBAL maps to a single file in the base folder; any other system gets its own
            // subfolder, e.g. base\SNES\Emulators.ini.
            if (isGlobalSystem())
            {
                filename = basefolder + "\\Global Emulators.ini";
            }
            else
            {
                filename = basefolder + "\\" + systemname + "\\Emulators.ini";
            }
            // The splash message appears only while the main window reports that it is starting.
            if (BaseWindow.instance != null && BaseWindow.instance.isStarting)
                App.AddSplashMessage("Loading " + filename + "");

            // A new handle is made before reading, so later writes go to the newly selected file.
            ini = new IniFile(filename);

            readIniValues();
        }

        private void readIniValues()
        {
            // An empty systemname skips all file access and just empties every collection.
            if (systemname.Length > 0)
            {
                //File exists?
                if (!File.Exists(filename))
                {
                    //Create the directory
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));

                    // A new system file starts from the bundled Emulators resource, while a new
                    // global file starts empty.
                    if (!isGlobalSystem())
                    {
                        //Copy all emulators from the default emulator files
                        string configcontents = Properties.Resources.Emulators;
                        FileUtils.WriteStringToFile(configcontents, filename);
                    }
                    else
                    {
                        //Create an empty file
                        File.Create(filename).Dispose();
                    }
                }

                //Read the file
                IniParser ip = new IniParser(filename);
                //Roms
                //Update the path

                if (isGlobalSystem())
                {
                    // The global file has no Roms section, so the rom paths and default emulator
                    // are cleared instead of read.
                    updateRomPath("");
                    _defaultemulator = "";
                }
                else
                {
                    updateRomPath(ini.IniReadValue("Roms", "Rom_Path"));
                    _defaultemulator = ini.IniReadValue("Roms", "Default_Emulator");
                }
                // Raised by hand because the backing field was set directly.
                NotifyPropertyChanged("defaultemulator");


                //Emulators
                string[] emulator_list = ip.EnumSections();
                // Both collections are cleared before refilling, so switching systems leaves none
                // of the previous file's emulators.
                emulators.Clear();
                hashed_emulators.Clear();

                List<Emulator> emu_unsorted = new List<Emulator>();

                foreach(string emu in emulator_list)
                {
                    // Every section except Roms (in any case) becomes an emulator named after that
                    // section.
                    if (emu.ToUpper().CompareTo("ROMS") != 0)
                    {
                        // The parent directory of basefolder is passed to each Emulator.
                        FileInfo file = new FileInfo(basefolder);
                        Emulator e = new Emulator(emu, emu, isGlobalSystem(), systemname, file.DirectoryName);
                        //View the stuff inside the section
                        string emu_path = ini.IniReadValue(emu, "Emu_Path");
                        string rom_extension = ini.IniReadValue(emu, "Rom_Extension");
                        string module = ini.IniReadValue(emu, "Module");
                        string save_state_keys = ini.IniReadValue(emu, "Pause_Save_State_Keys");
                        string load_state_keys = ini.IniReadValue(emu, "Pause_Load_State_Keys");

                        string gui_path = ini.IniReadValue(emu, "GUI_Path");
                        string config_params = ini.IniReadValue(emu, "Config_Params");
                        string virtual_emulator = ini.IniReadValue(emu, "Virtual_Emulator");

                        e.path = emu_path;
                        e.rom_extensions = rom_extension;
                        e.module = module;
                        e.save_state_keys = save_state_keys;
                        e.load_state_keys = load_state_keys;
                        e.fillStateKeysList();
                        e.guipath = gui_path;
                        e.configparams = config_params;
                        e.virtualemulator = virtual_emulator;

                        emu_unsorted.Add(e);
                        // Section names must be unique ignoring case, since Dictionary.Add throws
                        // on a repeated upper-cased key.
                        hashed_emulators.Add(emu.ToUpper(), e);
                    }

                }
                // Sorting uses Emulator's own comparison; the map needs no order, so only the
                // observable list is filled from the sorted result.
                emu_unsorted.Sort();

                //Add to observable list to show in programs combo
                foreach (Emulator e in emu_unsorted)
                {
                    emulators.Add(e);
                }

            }
            else
            {
                updateRomPath("");
                _defaultemulator = "";
                NotifyPropertyChanged("defaultemulator");
                emulators.Clear();
                hashed_emulators.Clear();
            }
        }

        private void updateRomPath(string rom_path)
        {
            rom_paths.Clear();
            rom_paths_obj.Clear();

            if (rom_path != null && rom_path.Length > 0)
            {
                // The stored value is a '|'-separated list: "C:\A|D:\B" gives two entries, and
                // "a||b" keeps an empty middle entry. A null or empty value gives no paths.
                string[] paths = rom_path.Split('|');

                foreach (string path in paths)
                {
                    rom_paths.Add(path);
                    rom_paths_obj.Add(new RomPath(path));
                }
            }
        }

        public void updateEmulatorData(Emulator emu)
        {
            // Writes every emulator key under the section named after emu.name; nothing is written
            // when the name is null.
            if (emu.name != null)
            {
                // One trailing backslash is cut from the path on the object itself, so "C:\Emu\"
                // is stored and kept as "C:\Emu".
                if (emu.path != null && emu.path.EndsWith("\\"))
                {
                    emu.path = emu.path.Substring(0, emu.path.Length - 1);
                }
                ini.IniWriteValue(emu.name, "Emu_Path", (emu.path == null) ? "" : emu.path);
                ini.IniWriteValue(emu.name, "Rom_Extension", (emu.rom_extensions == null) ? "" : emu.rom_extensions);
                ini.IniWriteValue(emu.name, "Module", (emu.module == null) ? "" : emu.module);
                ini.IniWriteValue(emu.name, "Pause_Save_State_Keys", (emu.save_state_keys == null) ? "" : emu.save_state_keys);
                ini.IniWriteValue(emu.name, "Pause_Load_State_Keys", (emu.load_state_keys == null) ? "" : emu.load_state_keys);

                // The three optional keys are passed as null when they are blank or
                // whitespace-only, whereas the five keys above always get a string.
                ini.IniWriteValue(emu.name, "GUI_Path", (emu.guipath == null || emu.guipath.Trim().Length == 0) ? null : emu.guipath);
                ini.IniWriteValue(emu.name, "Config_Params", (emu.configparams == null || emu.configparams.Trim().Length == 0) ? null : emu.configparams);
                ini.IniWriteValue(emu.name, "Virtual_Emulator", (emu.virtualemulator == null || emu.virtualemulator.Trim().Length == 0) ? null : emu.virtualemulator);
            }
        }

        private void setDefaultEmulator()
        {
            // GLOBAL and empty systems keep no default emulator; this guard also ensures ini
            // exists whenever the write runs.
            if (systemname != null && systemname.Length > 0 && !isGlobalSystem())
            {
                ini.IniWriteValue("Roms", "Default_Emulator", defaultemulator);
            }
        }

        private void setRomPath()
        {
            if (systemname != null && systemname.Length > 0 && !isGlobalSystem())
            {
                // Each path is trimmed and loses one trailing backslash before joining, so ["
                // C:\Roms\ ", "D:\X"] is written as "C:\Roms|D:\X". The list in memory stays as it
                // is, and an empty list writes an empty value.
                string roms = "";
                foreach (string path in rom_paths)
                {
                    string tmp= path.Trim();
                    if (tmp.EndsWith("\\"))
                    {
                        tmp = tmp.Substring(0, tmp.Length - 1);
                    }
                    roms = roms + tmp + "|";
                }
                // Drops the final separator added by the loop.
                if (roms.Length > 0)
                {
                    roms = roms.Substring(0, roms.Length - 1);
                }
                ini.IniWriteValue("Roms", "Rom_Path", roms);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // The event is null when nothing has subscribed, so it is checked before raising.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
