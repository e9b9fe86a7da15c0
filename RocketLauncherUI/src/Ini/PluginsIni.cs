using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// Frontend artwork labels of one system, or of the global system, backed by an INI file. The
    /// labels of each RocketLauncher plugin live in a section named after the plugin, so both the
    /// system and the plugin pick what is read and written. Each label property holds the
    /// "|"-separated list ArtworkListingEditForm edits, use_global, or keepFileName.
    /// </summary>
    public class PluginsIni : INotifyPropertyChanged
    {
        private string basefolder { get; set; }
        private string filename { get; set; }
        /// <summary>
        /// The value stored in a per-system file for a setting that defers to the global file.
        /// </summary>
        private const string USE_GLOBAL = "use_global";

        private IniFile inif;

        public PluginsIni(string basefolder)
        {
            this.basefolder = basefolder;
        }

        private bool isGlobalSystem()
        {
            // The match ignores case, so "global", "Global" and "GLOBAL" all select the global
            // file.
            return (systemname.ToUpper().CompareTo("GLOBAL") == 0);
        }

        private string _systemname = "";
        public string systemname
        {
            get
            {
                return _systemname;
            }
            set
            {
                // Null and unchanged names are ignored, so assigning the same system again does
                // not reload the file.
                if (value != null && _systemname != value)
                {
                    _systemname = value;
                    NotifyPropertyChanged("systemname");
                    // Changing the system switches the backing file and reloads every value.
                    setFilename();
                }
            }
        }

        private string _pluginname = "";
        /// <summary>
        /// The RocketLauncher plugin of the active frontend; its name is the section the labels are
        /// read from and written to.
        /// </summary>
        public string pluginname
        {
            get
            {
                return _pluginname;
            }
            set
            {
                if (value != null && _pluginname != value)
                {
                    _pluginname = value;
                    NotifyPropertyChanged("pluginname");
                    // Until a system is selected there is no file to read from.
                    if (inif != null)
                        readIniValues();
                }
            }
        }

        private void setFilename()
        {
            // Example: with basefolder "Settings", system "MAME" gives "Settings\MAME\Plugins.ini",
            // and system "Global" gives "Settings\Global Plugins.ini".
            filename = (isGlobalSystem()) ? (basefolder + "\\Global Plugins.ini") : basefolder + "\\" + systemname + "\\Plugins.ini";
            // The splash message is shown only while the main window is still starting.
            if (BaseWindow.instance != null && BaseWindow.instance.isStarting)
                App.AddSplashMessage("Loading " + filename);
            inif = new IniFile(filename);
            readIniValues();
        }

        /// <summary>
        /// Setters save each change immediately, so rereading the file loses no pending edits.
        /// </summary>
        private void readIniValues()
        {
            // There is no built-in template for this file; a missing file reads as empty labels,
            // which ArtworkListingEditForm shows as the plugin's default labels.
            loadPluginsOptions(File.Exists(filename));
        }

        private void loadPluginsOptions(bool fileexists)
        {
            // Backing fields are assigned directly, not through the setters, so loading never
            // writes the values back to the INI.
            _feLogoLabels = (fileexists) ? inif.IniReadValue(pluginname, "Logo_Labels") : "";
            _feArtworkLabels = (fileexists) ? inif.IniReadValue(pluginname, "Artwork_Labels") : "";
            _feBackgroundLabels = (fileexists) ? inif.IniReadValue(pluginname, "Background_Labels") : "";
            _feControllerLabels = (fileexists) ? inif.IniReadValue(pluginname, "Controller_Labels") : "";
            _feGuidesLabels = (fileexists) ? inif.IniReadValue(pluginname, "Guides_Labels") : "";
            _feManualsLabels = (fileexists) ? inif.IniReadValue(pluginname, "Manuals_Labels") : "";
            _feVideosLabels = (fileexists) ? inif.IniReadValue(pluginname, "Videos_Labels") : "";
            _feDiscArtworkLabel = (fileexists) ? inif.IniReadValue(pluginname, "Disc_Artwork_Label") : "";

            NotifyPropertyChanged("feLogoLabels");
            NotifyPropertyChanged("feArtworkLabels");
            NotifyPropertyChanged("feBackgroundLabels");
            NotifyPropertyChanged("feControllerLabels");
            NotifyPropertyChanged("feGuidesLabels");
            NotifyPropertyChanged("feManualsLabels");
            NotifyPropertyChanged("feVideosLabels");
            NotifyPropertyChanged("feDiscArtworkLabel");
        }

        /// <summary>
        /// Resets every label of the current plugin: the global system gets empty labels, which
        /// stand for the plugin's defaults, and other systems get use_global.
        /// </summary>
        public void resetPluginsToGlobal()
        {
            string newval = (isGlobalSystem()) ? "" : USE_GLOBAL;

            // Each assignment goes through the property setter, so a reset writes every changed
            // key to the INI and raises PropertyChanged.
            if (feLogoLabels.CompareTo(newval) != 0) feLogoLabels = newval;
            if (feArtworkLabels.CompareTo(newval) != 0) feArtworkLabels = newval;
            if (feBackgroundLabels.CompareTo(newval) != 0) feBackgroundLabels = newval;
            if (feControllerLabels.CompareTo(newval) != 0) feControllerLabels = newval;
            if (feGuidesLabels.CompareTo(newval) != 0) feGuidesLabels = newval;
            if (feManualsLabels.CompareTo(newval) != 0) feManualsLabels = newval;
            if (feVideosLabels.CompareTo(newval) != 0) feVideosLabels = newval;
            if (feDiscArtworkLabel.CompareTo(newval) != 0) feDiscArtworkLabel = newval;
        }

        /// <summary>
        /// Copies the current plugin's keys from another INI file into this one.
        /// </summary>
        public void loadPluginsOptions(string sourceFileName, bool onlycopymatching)
        {
            // A missing source file is ignored silently. Nothing is written and nothing is
            // reloaded.
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile source = new IniFile(sourceFileName);
                List<string> keyssource = source.GetKeys(pluginname);
                List<string> keystarget = inif.GetKeys(pluginname);
                foreach (string key in keyssource)
                {
                    // With onlycopymatching set, only keys already present in this file are
                    // copied. Otherwise every source key is written.
                    if (keystarget.Contains(key) || !onlycopymatching)
                    {
                        changed = true;
                        inif.IniWriteValue(pluginname, key, source.IniReadValue(pluginname, key));
                    }
                }
                if (changed)
                {
                    // The write went straight to the file, so the fields are refreshed from it.
                    loadPluginsOptions(true);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _feLogoLabels = "";
        public string feLogoLabels
        {
            get
            {
                return _feLogoLabels;
            }
            set
            {
                // Setter pattern used by every property below: null is ignored, and an equal value
                // skips both the write and the notification. The change is saved to disk at once.
                if (value != null && _feLogoLabels != value)
                {
                    _feLogoLabels = value;
                    inif.IniWriteValue(pluginname, "Logo_Labels", feLogoLabels);
                    NotifyPropertyChanged("feLogoLabels");
                }
            }
        }

        private string _feArtworkLabels = "";
        public string feArtworkLabels
        {
            get
            {
                return _feArtworkLabels;
            }
            set
            {
                if (value != null && _feArtworkLabels != value)
                {
                    _feArtworkLabels = value;
                    inif.IniWriteValue(pluginname, "Artwork_Labels", feArtworkLabels);
                    NotifyPropertyChanged("feArtworkLabels");
                }
            }
        }

        private string _feBackgroundLabels = "";
        public string feBackgroundLabels
        {
            get
            {
                return _feBackgroundLabels;
            }
            set
            {
                if (value != null && _feBackgroundLabels != value)
                {
                    _feBackgroundLabels = value;
                    inif.IniWriteValue(pluginname, "Background_Labels", feBackgroundLabels);
                    NotifyPropertyChanged("feBackgroundLabels");
                }
            }
        }

        private string _feControllerLabels = "";
        public string feControllerLabels
        {
            get
            {
                return _feControllerLabels;
            }
            set
            {
                if (value != null && _feControllerLabels != value)
                {
                    _feControllerLabels = value;
                    inif.IniWriteValue(pluginname, "Controller_Labels", feControllerLabels);
                    NotifyPropertyChanged("feControllerLabels");
                }
            }
        }

        private string _feGuidesLabels = "";
        public string feGuidesLabels
        {
            get
            {
                return _feGuidesLabels;
            }
            set
            {
                if (value != null && _feGuidesLabels != value)
                {
                    _feGuidesLabels = value;
                    inif.IniWriteValue(pluginname, "Guides_Labels", feGuidesLabels);
                    NotifyPropertyChanged("feGuidesLabels");
                }
            }
        }

        private string _feManualsLabels = "";
        public string feManualsLabels
        {
            get
            {
                return _feManualsLabels;
            }
            set
            {
                if (value != null && _feManualsLabels != value)
                {
                    _feManualsLabels = value;
                    inif.IniWriteValue(pluginname, "Manuals_Labels", feManualsLabels);
                    NotifyPropertyChanged("feManualsLabels");
                }
            }
        }

        private string _feVideosLabels = "";
        public string feVideosLabels
        {
            get
            {
                return _feVideosLabels;
            }
            set
            {
                if (value != null && _feVideosLabels != value)
                {
                    _feVideosLabels = value;
                    inif.IniWriteValue(pluginname, "Videos_Labels", feVideosLabels);
                    NotifyPropertyChanged("feVideosLabels");
                }
            }
        }

        private string _feDiscArtworkLabel = "";
        /// <summary>
        /// The Disc Change artwork label; empty stands for the plugin's default
        /// (DatabasePlugin.getDefaultDiscChangeArtworkLabel).
        /// </summary>
        public string feDiscArtworkLabel
        {
            get
            {
                return _feDiscArtworkLabel;
            }
            set
            {
                if (value != null && _feDiscArtworkLabel != value)
                {
                    _feDiscArtworkLabel = value;
                    inif.IniWriteValue(pluginname, "Disc_Artwork_Label", feDiscArtworkLabel);
                    NotifyPropertyChanged("feDiscArtworkLabel");
                }
            }
        }
    }
}
