/*
 * Represents an emulator entry for editing and binding, with change notification and per-field
 * validation through IDataErrorInfo. The validation checks that rom_extensions is filled and uses
 * pipes, that path points to an existing file, and that the module script resolves to an existing
 * file. Relative emulator paths are resolved against basePath. Save and load state keys live in
 * two forms: the bindable state_keys list of StateKey pairs, and two pipe-joined strings.
 * fillStateKeysList fills the list from the strings, and fillStateKeysText joins the list back
 * into them. Entries sort and compare by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Entity
{
    public class Emulator : INotifyPropertyChanged, IDataErrorInfo, IComparable<Emulator>
    {
        /// <summary>
        /// Used both to join the key strings and, through ToCharArray, to split them again, so a
        /// key containing '|' would shift every later position.
        /// </summary>
        private const string STATE_KEYS_SEPARATOR = "|";

        private string _name;
        private string _uniquename;
        private string _description;
        private string _path;
        private string _rom_extensions;
        private string _module;
        private string _guipath;
        private string _configparams;
        private string _virtualemulator;
        private bool _isGlobalEmu;

        /// <summary>
        /// A plain field, not a property, so TypeDescriptor does not list it, Error never validates
        /// it and changes raise no event.
        /// </summary>
        public string system;
        public string basePath { get; set; }
        /// <summary>
        /// The save and load strings are kept position-aligned, so the n-th piece of each belongs
        /// to the same StateKey.
        /// </summary>
        public String save_state_keys { get; set; }
        public String load_state_keys { get; set; }
        /// <summary>
        /// The setter is private and the instance is created once in the constructor.
        /// fillStateKeysList refills this same collection, so existing bindings keep working.
        /// </summary>
        public ObservableCollection<StateKey> state_keys { get; private set; }

        public string name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged("name");
                }
            }
        }
        public string uniquename
        {
            get { return _uniquename; }
            set
            {
                if (_uniquename != value)
                {
                    _uniquename = value;
                    NotifyPropertyChanged("uniquename");
                }
            }
        }
        public string description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("description");
                }
            }
        }
        public string path
        {
            get { return _path; }
            set
            {
                if (_path != value)
                {
                    _path = value;
                    NotifyPropertyChanged("path");
                }
            }
        }
        public string rom_extensions
        {
            get { return _rom_extensions; }
            set
            {
                if (_rom_extensions != value)
                {
                    _rom_extensions = value;
                    NotifyPropertyChanged("rom_extensions");
                }
            }
        }
        public string module
        {
            get { return _module; }
            set
            {
                if (_module != value)
                {
                    _module = value;
                    NotifyPropertyChanged("module");
                }
            }
        }
        public string guipath
        {
            get { return _guipath; }
            set
            {
                if (_guipath != value)
                {
                    _guipath = value;
                    NotifyPropertyChanged("guipath");
                }
            }
        }
        public string configparams
        {
            get { return _configparams; }
            set
            {
                if (_configparams != value)
                {
                    _configparams = value;
                    NotifyPropertyChanged("configparams");
                }
            }
        }
        public string virtualemulator
        {
            get { return _virtualemulator; }
            set
            {
                if (_virtualemulator != value)
                {
                    _virtualemulator = value;
                    NotifyPropertyChanged("virtualemulator");
                    // isVirtualEmu is computed from virtualemulator, so it must be notified here
                    // or a binding on it would go stale.
                    NotifyPropertyChanged("isVirtualEmu");
                }
            }
        }
        public bool isGlobalEmu
        {
            get { return _isGlobalEmu; }
            set
            {
                if (_isGlobalEmu != value)
                {
                    _isGlobalEmu = value;
                    NotifyPropertyChanged("isGlobalEmu");
                }
            }
        }

        /// <summary>
        /// True only for the text "true" in any case. Setting false writes "", so an earlier value
        /// such as "false" is normalized to "". Setting true writes "true", and the write goes
        /// through the virtualemulator setter so both notifications fire.
        /// </summary>
        public bool isVirtualEmu {
            get { return this.virtualemulator != null && this.virtualemulator.Equals("true", StringComparison.InvariantCultureIgnoreCase); }
            set { var virtualemulatorValue = value ? "true" : ""; if (_virtualemulator != virtualemulatorValue) this.virtualemulator = virtualemulatorValue; }
        }

        /// <summary>
        /// uniquename starts equal to name. guipath, configparams and virtualemulator start as ""
        /// so later string checks don't meet null. path, rom_extensions and module stay null until
        /// set.
        /// </summary>
        public Emulator(string name, string description, bool isGlobalEmu, string system, string basePath)
		{
			this.name = name;
            this.uniquename = name;
			this.description = description;
            this.isGlobalEmu = isGlobalEmu;
            this.system = system;
            this.basePath = basePath;
            this.guipath = "";
            this.configparams = "";
            this.virtualemulator = "";
            state_keys = new ObservableCollection<StateKey>();
		}

        /// <summary>
        /// Pairs with both sides blank or null are dropped. Any other pair adds both sides,
        /// trimmed, each followed by the separator, which keeps the two strings aligned. For
        /// example, ("F1"," "), ("",""), (null,"F2") gives save "F1|" and load "|F2".
        /// </summary>
        public void fillStateKeysText()
        {
            save_state_keys = "";
            load_state_keys = "";
            String save_state_key, load_state_key;
            foreach (StateKey stateKey in this.state_keys)
            {
                save_state_key = stateKey.save_state_key;
                load_state_key = stateKey.load_state_key;
                if ((save_state_key != null && save_state_key.Trim().Length > 0) || (load_state_key != null && load_state_key.Trim().Length > 0))
                {
                    this.save_state_keys = this.save_state_keys + (save_state_key == null ? "" : save_state_key.Trim()) + Emulator.STATE_KEYS_SEPARATOR;
                    this.load_state_keys = this.load_state_keys + (load_state_key == null ? "" : load_state_key.Trim()) + Emulator.STATE_KEYS_SEPARATOR;
                }
            }
            // Removes the final trailing separator. When no pair was kept, both strings stay "".
            if (this.save_state_keys.Length > 0) { this.save_state_keys = this.save_state_keys.Substring(0, this.save_state_keys.Length - 1); }
            if (this.load_state_keys.Length > 0) { this.load_state_keys = this.load_state_keys.Substring(0, this.load_state_keys.Length - 1); }
        }

        /// <summary>
        /// Always rebuilds exactly ten StateKey entries. Missing positions are padded with "", and
        /// pieces past the tenth are dropped. A null string yields ten blanks. "" splits into one
        /// blank piece and is padded to ten. For example, "F1|" gives "F1" in slot 0 and blanks in
        /// slots 1 to 9.
        /// </summary>
        public void fillStateKeysList()
        {
            List<String> savekeys = new List<String>();
            List<String> loadkeys = new List<String>();
            if (this.save_state_keys!=null) { foreach (String savekey in (this.save_state_keys.Split(Emulator.STATE_KEYS_SEPARATOR.ToCharArray()))) { savekeys.Add(savekey); } }
            else { savekeys.Clear(); }
            while (savekeys.Count()<10) { savekeys.Add(""); }
            if (this.load_state_keys != null) { foreach (String loadkey in (this.load_state_keys.Split(Emulator.STATE_KEYS_SEPARATOR.ToCharArray()))) { loadkeys.Add(loadkey); } }
            else { loadkeys.Clear(); }
            while (loadkeys.Count()<10) { loadkeys.Add(""); }
            // The list is cleared only after both piece lists are ready, so the collection is
            // emptied and refilled in one pass.
            this.state_keys.Clear();
            for (int i = 0; i < 10; i++)
            {
                StateKey auxState = new StateKey(savekeys[i], loadkeys[i]);
                this.state_keys.Add(auxState);
            }
        }

        /// <summary>
        /// Compares name only, case-sensitively. Two entries with the same name but different paths
        /// count as equal.
        /// </summary>
        public bool Equals(Emulator p)
        {
            if (p == null)
            {
                return false;
            }
            return (this.name.Equals(p.name));
        }

        /// <summary>
        /// A null argument sorts before this entry. string.CompareTo is culture-sensitive, so sort
        /// order follows the current culture.
        /// </summary>
        public int CompareTo(Emulator emu)
        {
            if (emu == null) return 1;
            return this.name.CompareTo(emu.name);
        }

        /// <summary>
        /// Runs the indexer for every property TypeDescriptor reports and joins the non-empty
        /// messages with ", ". Properties without a rule return "" and add nothing.
        /// </summary>
        public string Error
        {
            get {
                StringBuilder errorStringBuilder = new StringBuilder();
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this);

                foreach (PropertyDescriptor property in properties)
                {
                    var propertyErrorResult = this[property.Name];
                    if (propertyErrorResult != string.Empty)
                    {
                        errorStringBuilder.Append((errorStringBuilder.Length == 0 ? "" : ", ") + propertyErrorResult);
                    }
                }

                return errorStringBuilder.ToString();
            }
        }
        
        public string this[string columnName]
        {
            get
            {
                // An empty extension list is allowed only for virtual emulators. A filled list
                // with any comma is rejected, because extensions must be pipe-separated.
                if (columnName == "rom_extensions")
                {
                    if (rom_extensions == null || rom_extensions.Length == 0)
                    {
                        if (!isVirtualEmu) return "Rom Extensions must be filled";
                    }
                    else if (rom_extensions != null && rom_extensions.Contains(","))
                    {
                        return "Rom Extensions must be split with the | character";
                    }
                }
                else if (columnName == "path")
                {
                    // An empty path is allowed only for virtual emulators. Otherwise a relative
                    // path is resolved against basePath, and the resulting file must exist.
                    var emuPath = path;
                    if (emuPath == null || emuPath.Length == 0)
                    {
                        if (!isVirtualEmu) return "Emulator Path must be filled";
                    }
                    else
                    {
                        if (emuPath != null && emuPath.Length > 0 && FileUtils.isRelativePath(path))
                        {
                            emuPath = FileUtils.getFullPathFromRelative(basePath, path);
                        }
                        // The file system is checked each time this rule is queried, so the result
                        // reflects the disk at that moment.
                        if (!System.IO.File.Exists(emuPath))
                        {
                            return "Emulator Path is invalid";
                        }
                    }
                }
                else if (columnName == "module")
                {
                    var moduleFullPath = getModuleFullPath();
                    //Only check the module if it's filled, but the RocketLauncher always fill it
                    if (moduleFullPath != null && moduleFullPath.Length > 0)
                    {
                        if (!System.IO.File.Exists(moduleFullPath))
                        {
                            return "Module Path is invalid";
                        }
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// An empty module falls back to name + ".ahk". A relative result is resolved under the
        /// modules folder from BaseWindow.generalRLini plus a subfolder named after the emulator.
        /// That modules folder is itself resolved against basePath when relative. For example, an
        /// emulator named "X" with no module resolves "X.ahk" under modulespath + "\X". An absolute
        /// module path is returned unchanged.
        /// </summary>
        public string getModuleFullPath()
        {
            String moduleFullPath = module;
            if (moduleFullPath == null || moduleFullPath.Length == 0)
            {
                moduleFullPath = name + ".ahk";
            }
            if (moduleFullPath != null && moduleFullPath.Length > 0 && FileUtils.isRelativePath(moduleFullPath))
            {
                string modulesPath = BaseWindow.generalRLini.modulespath;
                if (FileUtils.isRelativePath(modulesPath))
                {
                    modulesPath = FileUtils.getFullPathFromRelative(basePath, modulesPath);
                }
                modulesPath = modulesPath + @"\" + name;
                moduleFullPath = FileUtils.getFullPathFromRelative(modulesPath, moduleFullPath);
            }

            return moduleFullPath;
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
