/*
 * Collects the choices made while a new game system is being set up: its name, where it goes among
 * the existing systems, the emulator, the ROM folders and how a database is supplied. The
 * constructor takes the existing systems and builds systems_list as combo-box items. It skips
 * GLOBAL and appends a <BOTTOM> entry, which starts selected. ROM folders live in two parallel
 * collections, plain strings in rom_paths and RomPath objects in rom_paths_obj. These stay
 * index-aligned as long as changes go through AddRomPath, DeleteRomPath and UpdateRomPath.
 * validateSystemName checks the chosen name against the existing systems.
 */
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Resources;
using RocketLauncher.UI.Util;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace RocketLauncher.UI.Entity {
    /* Entity class describing a new game system */
    public class NewGameSystem {
        private bool _cancelled = false; // Is set to true when the user cancels window
        private string _systemName = ""; // System Name
        private string _selectedSystem = ""; // <BOTTOM> or selected system
        private string _selectedEmulatorName = "";
        private string _selectedEmulatorExtensions = "";
        private Emulator _newEmulator;
        private bool _addEmulatorToSystem = false; // Is set to true when a new emulator is added to a system
        private bool _clearOldData = false;
        /// <summary>
        /// Nullable, so the choice can be cleared; databaseType_str shows null the same way as
        /// NoUpload.
        /// </summary>
        private DatabaseUploadType? _databaseUpload = DatabaseUploadType.NoUpload;
        private string _uploadedDatabaseFilename = "";
        private int _nrGamesAddedToDatabase = 0;

        /* 		Systems List
				Contains existing systems
		*/
        private ObservableCollection<GameSystem> gameSystems_list;
        public ObservableCollection<ComboBoxItemString> systems_list { get; private set; }

        public bool cancelled {
            get { return this._cancelled; }
            set { this._cancelled = value; }
        }

        public string systemName {
            get { return this._systemName; }
            set { this._systemName = value; }
        }

        public string selectedSystem {
            get { return this._selectedSystem; }
            set { this._selectedSystem = value; }
        }

        public string selectedEmulatorName {
            get { return this._selectedEmulatorName; }
            set { this._selectedEmulatorName = value; }
        }

        public string selectedEmulatorExtensions {
            get { return this._selectedEmulatorExtensions; }
            set { this._selectedEmulatorExtensions = value; }
        }


        public Emulator newEmulator {
            get { return this._newEmulator; }
            set { this._newEmulator = value; }
        }

        public bool addEmulatorToSystem {
            get { return this._addEmulatorToSystem; }
            set { this._addEmulatorToSystem = value; }
        }

        public bool clearOldData {
            get { return this._clearOldData; }
            set { this._clearOldData = value; }
        }

        public DatabaseUploadType? databaseUpload {
            get {
                return this._databaseUpload;
            }
            set {
                if (value == this._databaseUpload) {
                    return;
                }

                this._databaseUpload = value;
            }
        }

        public string uploadedDatabaseFilename {
            get { return this._uploadedDatabaseFilename; }
            set { this._uploadedDatabaseFilename = value; }
        }

        public int nrGamesAddedToDatabase {
            get { return this._nrGamesAddedToDatabase; }
            set { this._nrGamesAddedToDatabase = value; }
        }

        /// <summary>
        /// rom_paths and rom_paths_obj hold the same folders in the same order, as strings and as
        /// RomPath wrappers; UpdateRomPath uses an index from rom_paths directly on rom_paths_obj.
        /// </summary>
        public ObservableCollection<string> rom_paths { get; private set; }
        public ObservableCollection<RomPath> rom_paths_obj { get; private set; }
        public string romPaths_str {
            get {
                string ret = "";
                // Once there are two or more paths, a newline follows every path including the
                // last: A and B give "A\nB\n", while a single A gives just "A" and an empty list
                // gives "".
                foreach (RomPath p in this.rom_paths_obj) { ret = ret + p.path + ((this.rom_paths_obj.Count > 1) ? System.Environment.NewLine : ""); }
                return ret;
            }
        }

        public string romPaths_piped {
            get {
                string ret = "";
                // Joins with pipes and then trims the final one, so A and B give "A|B"; an empty
                // list stays "" because the trim is skipped at length 0.
                foreach (RomPath p in this.rom_paths_obj) { ret = ret + p.path + "|"; }
                if (ret.Length > 0) ret = ret.Substring(0, ret.Length - 1);
                return ret;
            }
        }

        public string databaseType_str {
            get {
                // Starts with the no-upload text, which also covers a null databaseUpload;
                // UploadFile shows the uploaded file name instead of a fixed label.
                string type = Strings.DatabaseUpload_NoUpload;

                if (this.databaseUpload == DatabaseUploadType.Generated)
                {
                    type = Strings.DatabaseUpload_Generated;
                }
                else if (this.databaseUpload == DatabaseUploadType.UploadFile)
                {
                    type = this.uploadedDatabaseFilename;
                }

                return type;
            }
        }

        public NewGameSystem(ObservableCollection<GameSystem> gameSystems_list)
        {
            this.gameSystems_list = gameSystems_list;
            this.systems_list = new ObservableCollection<ComboBoxItemString>();
            this.rom_paths = new ObservableCollection<string>();
            this.rom_paths_obj = new ObservableCollection<RomPath>();
            // New systems start with clearOldData on, overriding the field's false initialiser.
            this.clearOldData = true;
            // Must run after gameSystems_list is assigned, since it reads that list.
            this.initSystemsList();
        }

        private void initSystemsList() {
            this.systems_list.Clear();
            foreach (GameSystem g in this.gameSystems_list) {
                // GLOBAL is left out, ignoring case; each item uses the system name as both value
                // and label.
                if (!g.name.Equals("GLOBAL", StringComparison.InvariantCultureIgnoreCase)) this.systems_list.Add(new ComboBoxItemString(g.name, g.name));
            }
            // <BOTTOM> is always the last item and is the default selection.
            this.systems_list.Add(new ComboBoxItemString("<BOTTOM>", "<BOTTOM>"));
            this.selectedSystem = "<BOTTOM>";
        }

        private void AddRomPathObj(string path)
        {
            RomPath new_path = new RomPath(path);
            this.rom_paths_obj.Add(new_path);
        }

        private void DeleteRomPathObj(string path)
        {
            var foundRomPaths = new System.Collections.Generic.List<RomPath>();

            foreach (RomPath rp in this.rom_paths_obj)
            {
                // Only the first RomPath with this path is removed, as rom_paths loses only its first.
                if (rp.path.CompareTo(path) == 0) { foundRomPaths.Add(rp); break; }
            }

            // Removal happens after the search loop, so rom_paths_obj is not changed while it is
            // being enumerated.
            foreach (RomPath rp in foundRomPaths)
            {
                this.rom_paths_obj.Remove(rp);
            }
        }

        private void UpdateRomPathObj(int pos, string newpath)
        {
            // Setting path raises PropertyChanged on that RomPath, so bound views and its
            // validation see the new folder.
            this.rom_paths_obj[pos].path = newpath;
        }

        public void AddRomPath(string path)
        {
            // Exact duplicates are ignored, so each path appears once in both collections.
            if(rom_paths.Contains(path) == false)
            {
                rom_paths.Add(path);
                AddRomPathObj(path);
            }
        }

        public void DeleteRomPath(string path)
        {
            // Unknown paths are ignored; Remove drops only the first match, mirroring
            // DeleteRomPathObj.
            if (rom_paths.Contains(path))
            {
                rom_paths.Remove(path);
                DeleteRomPathObj(path);
            }
        }

        public void UpdateRomPath(string oldpath, string newpath)
        {
            if (rom_paths.Contains(oldpath))
            {
                // The position found in rom_paths picks the same entry in rom_paths_obj, relying
                // on both lists keeping the same order.
                int pos = rom_paths.IndexOf(oldpath);
                rom_paths[pos] = newpath;
                UpdateRomPathObj(pos, newpath);
            }
        }

        /// <summary>
        /// Returns false when the name matches any existing system, ignoring case. GLOBAL counts
        /// too, since this scans gameSystems_list rather than systems_list.
        /// </summary>
        public bool validateSystemName()
        {
            //validate if systemName already exists
            foreach (GameSystem gs in this.gameSystems_list)
            {
                if (gs.name.Equals(this.systemName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

    }
}
