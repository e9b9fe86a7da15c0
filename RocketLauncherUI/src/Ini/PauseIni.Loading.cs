/*
 * Keeps one system's pause-menu settings in memory and in step with its ini file. setFilename
 * picks Global Pause.ini or a per-system Pause.ini under basefolder, opens inif on it and adjusts
 * the option lists to the kind of system. readIniValues, also reached through reloadIni, creates
 * the file from an embedded default if it is absent and then fills the backing fields section by
 * section. Loading assigns fields directly and raises change notifications afterwards, while each
 * property setter here writes its one key back to the file at once. setFilename must run before
 * any read or write, because both go through filename and inif.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public partial class PauseIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs the Vertical_Distance_Between_Labels key of the Manuals appearance section. Like
        /// every setter in this file, it ignores null and unchanged values, so rebinding the same
        /// text costs no file write and no notification. Any other value is stored, written to the
        /// ini at once and then announced.
        /// </summary>
        public string manualsverticaldistancebetweenlabels
        {
            get
            {
                return _manualsverticaldistancebetweenlabels;
            }
            set
            {
                // A null assignment is dropped silently rather than clearing the key, so a null
                // from a binding leaves both the field and the file as they were.
                if (value != null && _manualsverticaldistancebetweenlabels != value)
                {
                    _manualsverticaldistancebetweenlabels = value;
                    // The value is read back through the getter, which now returns the field
                    // assigned just above, so the text written is exactly the accepted value.
                    inif.IniWriteValue("SubMenu Manuals Appearance Options", "Vertical_Distance_Between_Labels", manualsverticaldistancebetweenlabels);
                    // Raised only after IniWriteValue has returned, so anything listening runs
                    // after the write call and not before it.
                    NotifyPropertyChanged("manualsverticaldistancebetweenlabels");
                }
            }
        }

        /// <summary>
        /// Horizontal gap between labels and pages in the Manuals section. The value is a plain
        /// string, so any text, numeric or not, is passed to the ini unchanged with no parsing or
        /// range check.
        /// </summary>
        public string manualshorizontaldistbetweenlabelspages
        {
            get
            {
                return _manualshorizontaldistbetweenlabelspages;
            }
            set
            {
                if (value != null && _manualshorizontaldistbetweenlabelspages != value)
                {
                    _manualshorizontaldistbetweenlabelspages = value;
                    // Each setter writes only its own key in its own section. Changing one
                    // property never rewrites the others, even when several belong to the same
                    // section.
                    inif.IniWriteValue("SubMenu Manuals Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages", manualshorizontaldistbetweenlabelspages);
                    NotifyPropertyChanged("manualshorizontaldistbetweenlabelspages");
                }
            }
        }

        /// <summary>
        /// Gap between pages for Manuals. For example, setting "15" when the field holds "10"
        /// writes 15 to Horizontal_Distance_Between_Pages, while setting "10" again does nothing.
        /// </summary>
        public string manualshorizontaldistbetweenpages
        {
            get
            {
                return _manualshorizontaldistbetweenpages;
            }
            set
            {
                if (value != null && _manualshorizontaldistbetweenpages != value)
                {
                    _manualshorizontaldistbetweenpages = value;
                    inif.IniWriteValue("SubMenu Manuals Appearance Options", "Horizontal_Distance_Between_Pages", manualshorizontaldistbetweenpages);
                    NotifyPropertyChanged("manualshorizontaldistbetweenpages");
                }
            }
        }

        /// <summary>
        /// Page number font colour for Manuals, kept as raw text in whatever notation the ini file
        /// holds. No colour format is checked here.
        /// </summary>
        public string manualspagefontcolor
        {
            get
            {
                return _manualspagefontcolor;
            }
            set
            {
                if (value != null && _manualspagefontcolor != value)
                {
                    _manualspagefontcolor = value;
                    inif.IniWriteValue("SubMenu Manuals Appearance Options", "Page_Number_Font_Color", manualspagefontcolor);
                    NotifyPropertyChanged("manualspagefontcolor");
                }
            }
        }

        /// <summary>
        /// Show_Item_Labels for Manuals. Although it reads like a flag, it is a string, and no
        /// true/false check is made before the value is written.
        /// </summary>
        public string manualsshowitemslabels
        {
            get
            {
                return _manualsshowitemslabels;
            }
            set
            {
                if (value != null && _manualsshowitemslabels != value)
                {
                    _manualsshowitemslabels = value;
                    inif.IniWriteValue("SubMenu Manuals Appearance Options", "Show_Item_Labels", manualsshowitemslabels);
                    NotifyPropertyChanged("manualsshowitemslabels");
                }
            }
        }

        /// <summary>
        /// First of the Guides submenu properties. They keep the same null-and-change guard and
        /// write to the SubMenu Guides Appearance Options section, whose key names repeat those of
        /// the Manuals section.
        /// </summary>
        public string guidesverticalmargin
        {
            get
            {
                return _guidesverticalmargin;
            }
            set
            {
                if (value != null && _guidesverticalmargin != value)
                {
                    _guidesverticalmargin = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Vertical_Margin", guidesverticalmargin);
                    NotifyPropertyChanged("guidesverticalmargin");
                }
            }
        }

        /// <summary>
        /// Horizontal margin of the Guides submenu, written to its Horizontal_Margin key.
        /// </summary>
        public string guideshorizontalmargin
        {
            get
            {
                return _guideshorizontalmargin;
            }
            set
            {
                if (value != null && _guideshorizontalmargin != value)
                {
                    _guideshorizontalmargin = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Horizontal_Margin", guideshorizontalmargin);
                    NotifyPropertyChanged("guideshorizontalmargin");
                }
            }
        }

        /// <summary>
        /// Selected_Brush of the Guides submenu, stored and written as the exact text supplied.
        /// </summary>
        public string guidesselectedbrush
        {
            get
            {
                return _guidesselectedbrush;
            }
            set
            {
                if (value != null && _guidesselectedbrush != value)
                {
                    _guidesselectedbrush = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Selected_Brush", guidesselectedbrush);
                    NotifyPropertyChanged("guidesselectedbrush");
                }
            }
        }

        /// <summary>
        /// Vertical distance between labels for Guides. The comparison with the current field is
        /// ordinal string equality, so "5" and "05" count as a change and cause a write.
        /// </summary>
        public string guidesverticaldistbetweenlabels
        {
            get
            {
                return _guidesverticaldistbetweenlabels;
            }
            set
            {
                if (value != null && _guidesverticaldistbetweenlabels != value)
                {
                    _guidesverticaldistbetweenlabels = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Vertical_Distance_Between_Labels", guidesverticaldistbetweenlabels);
                    NotifyPropertyChanged("guidesverticaldistbetweenlabels");
                }
            }
        }

        /// <summary>
        /// Distance between labels and pages for Guides, written to the key that has the same name
        /// in the Manuals section, but in the Guides section.
        /// </summary>
        public string guideshorizontaldistbetweenlabelspages
        {
            get
            {
                return _guideshorizontaldistbetweenlabelspages;
            }
            set
            {
                if (value != null && _guideshorizontaldistbetweenlabelspages != value)
                {
                    _guideshorizontaldistbetweenlabelspages = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages", guideshorizontaldistbetweenlabelspages);
                    NotifyPropertyChanged("guideshorizontaldistbetweenlabelspages");
                }
            }
        }

        /// <summary>
        /// Distance between pages for Guides.
        /// </summary>
        public string guideshorizontaldistbetweenpages
        {
            get
            {
                return _guideshorizontaldistbetweenpages;
            }
            set
            {
                if (value != null && _guideshorizontaldistbetweenpages != value)
                {
                    _guideshorizontaldistbetweenpages = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Horizontal_Distance_Between_Pages", guideshorizontaldistbetweenpages);
                    NotifyPropertyChanged("guideshorizontaldistbetweenpages");
                }
            }
        }

        /// <summary>
        /// Page number font colour for Guides.
        /// </summary>
        public string guidespagenrfontcolor
        {
            get
            {
                return _guidespagenrfontcolor;
            }
            set
            {
                if (value != null && _guidespagenrfontcolor != value)
                {
                    _guidespagenrfontcolor = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Page_Number_Font_Color", guidespagenrfontcolor);
                    NotifyPropertyChanged("guidespagenrfontcolor");
                }
            }
        }

        /// <summary>
        /// Show_Item_Labels for Guides, a string with no value check, like its Manuals counterpart.
        /// </summary>
        public string guidesshowitemslabels
        {
            get
            {
                return _guidesshowitemslabels;
            }
            set
            {
                if (value != null && _guidesshowitemslabels != value)
                {
                    _guidesshowitemslabels = value;
                    inif.IniWriteValue("SubMenu Guides Appearance Options", "Show_Item_Labels", guidesshowitemslabels);
                    NotifyPropertyChanged("guidesshowitemslabels");
                }
            }
        }

        /// <summary>
        /// The History submenu properties start here and write to SubMenu History Appearance
        /// Options. This group has a Selected_Brush key but no Show_Item_Labels key.
        /// </summary>
        public string historyverticalmargin
        {
            get
            {
                return _historyverticalmargin;
            }
            set
            {
                if (value != null && _historyverticalmargin != value)
                {
                    _historyverticalmargin = value;
                    inif.IniWriteValue("SubMenu History Appearance Options", "Vertical_Margin", historyverticalmargin);
                    NotifyPropertyChanged("historyverticalmargin");
                }
            }
        }

        /// <summary>
        /// Horizontal margin of the History submenu.
        /// </summary>
        public string historyhorizontalmargin
        {
            get
            {
                return _historyhorizontalmargin;
            }
            set
            {
                if (value != null && _historyhorizontalmargin != value)
                {
                    _historyhorizontalmargin = value;
                    inif.IniWriteValue("SubMenu History Appearance Options", "Horizontal_Margin", historyhorizontalmargin);
                    NotifyPropertyChanged("historyhorizontalmargin");
                }
            }
        }

        /// <summary>
        /// Distance between pages for History.
        /// </summary>
        public string historyhorizontaldistancebetweenpages
        {
            get
            {
                return _historyhorizontaldistancebetweenpages;
            }
            set
            {
                if (value != null && _historyhorizontaldistancebetweenpages != value)
                {
                    _historyhorizontaldistancebetweenpages = value;
                    inif.IniWriteValue("SubMenu History Appearance Options", "Horizontal_Distance_Between_Pages", historyhorizontaldistancebetweenpages);
                    NotifyPropertyChanged("historyhorizontaldistancebetweenpages");
                }
            }
        }

        /// <summary>
        /// Selected_Brush of the History submenu.
        /// </summary>
        public string historyselectedbrush
        {
            get
            {
                return _historyselectedbrush;
            }
            set
            {
                if (value != null && _historyselectedbrush != value)
                {
                    _historyselectedbrush = value;
                    inif.IniWriteValue("SubMenu History Appearance Options", "Selected_Brush", historyselectedbrush);
                    NotifyPropertyChanged("historyselectedbrush");
                }
            }
        }

        /// <summary>
        /// Vertical distance between labels for History.
        /// </summary>
        public string historyverticaldistancebetweenlabels
        {
            get
            {
                return _historyverticaldistancebetweenlabels;
            }
            set
            {
                if (value != null && _historyverticaldistancebetweenlabels != value)
                {
                    _historyverticaldistancebetweenlabels = value;
                    inif.IniWriteValue("SubMenu History Appearance Options", "Vertical_Distance_Between_Labels", historyverticaldistancebetweenlabels);
                    NotifyPropertyChanged("historyverticaldistancebetweenlabels");
                }
            }
        }

        /// <summary>
        /// Writes the Horizontal_Distance_Between_Labels_and_Pages key of the History section. A
        /// change here therefore lands on the same key name that the matching Manuals and Guides
        /// properties use in their own sections.
        /// </summary>
        public string historyverticaldistancebetweenlabelsandpages
        {
            get
            {
                return _historyverticaldistancebetweenlabelsandpages;
            }
            set
            {
                if (value != null && _historyverticaldistancebetweenlabelsandpages != value)
                {
                    _historyverticaldistancebetweenlabelsandpages = value;
                    inif.IniWriteValue("SubMenu History Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages", historyverticaldistancebetweenlabelsandpages);
                    NotifyPropertyChanged("historyverticaldistancebetweenlabelsandpages");
                }
            }
        }

        /// <summary>
        /// Page number font colour for History.
        /// </summary>
        public string historypagenumberfontcolor
        {
            get
            {
                return _historypagenumberfontcolor;
            }
            set
            {
                if (value != null && _historypagenumberfontcolor != value)
                {
                    _historypagenumberfontcolor = value;
                    inif.IniWriteValue("SubMenu History Appearance Options", "Page_Number_Font_Color", historypagenumberfontcolor);
                    NotifyPropertyChanged("historypagenumberfontcolor");
                }
            }
        }

        /// <summary>
        /// The Settings submenu properties start here and write to SubMenu Settings Appearance
        /// Options, which has its own vertical label distance, margins and option font size.
        /// </summary>
        public string settingsverticaldistancelabels
        {
            get
            {
                return _settingsverticaldistancelabels;
            }
            set
            {
                if (value != null && _settingsverticaldistancelabels != value)
                {
                    _settingsverticaldistancelabels = value;
                    inif.IniWriteValue("SubMenu Settings Appearance Options", "Vertical_Distance_Between_Labels", settingsverticaldistancelabels);
                    NotifyPropertyChanged("settingsverticaldistancelabels");
                }
            }
        }

        /// <summary>
        /// Horizontal margin of the Settings submenu.
        /// </summary>
        public string settingshorizontalmargin
        {
            get
            {
                return _settingshorizontalmargin;
            }
            set
            {
                if (value != null && _settingshorizontalmargin != value)
                {
                    _settingshorizontalmargin = value;
                    inif.IniWriteValue("SubMenu Settings Appearance Options", "Horizontal_Margin", settingshorizontalmargin);
                    NotifyPropertyChanged("settingshorizontalmargin");
                }
            }
        }

        /// <summary>
        /// Vertical margin of the Settings submenu.
        /// </summary>
        public string settingsverticalmargin
        {
            get
            {
                return _settingsverticalmargin;
            }
            set
            {
                if (value != null && _settingsverticalmargin != value)
                {
                    _settingsverticalmargin = value;
                    inif.IniWriteValue("SubMenu Settings Appearance Options", "Vertical_Margin", settingsverticalmargin);
                    NotifyPropertyChanged("settingsverticalmargin");
                }
            }
        }

        /// <summary>
        /// Option_Font_Size of the Settings submenu, kept as text. A value such as "18" is written
        /// as given and never converted to a number here.
        /// </summary>
        public string settingsoptionfontsize
        {
            get
            {
                return _settingsoptionfontsize;
            }
            set
            {
                if (value != null && _settingsoptionfontsize != value)
                {
                    _settingsoptionfontsize = value;
                    inif.IniWriteValue("SubMenu Settings Appearance Options", "Option_Font_Size", settingsoptionfontsize);
                    NotifyPropertyChanged("settingsoptionfontsize");
                }
            }
        }   

        /// <summary>
        /// Decides between the shared global file and a per-system file. Both setFilename and
        /// fillListOptions branch on this result, and readIniValues uses it to pick the default
        /// content. systemname must be non-null, since ToUpper is called on it directly.
        /// </summary>
        public bool isGlobalSystem()
        {
            // The name is upper-cased before the comparison, so "global", "Global" and "GLOBAL"
            // all return true, while "Global2" or a name with spaces returns false.
            return (systemname.ToUpper().CompareTo("GLOBAL") == 0);
        }

        /// <summary>
        /// Points the instance at the ini for the current systemname and must run before
        /// readIniValues or any setter, since those rely on filename and inif. It builds a fresh
        /// IniFile each time it is called, so calling it again after systemname changes retargets
        /// all later reads and writes.
        /// </summary>
        private void setFilename()
        {
            // Set file name and ini instance based on given system name
            this.filename = (isGlobalSystem()) ? this.basefolder + "\\Global Pause.ini" : this.basefolder + "\\" + systemname + "\\" + "Pause.ini";

            // The splash message is added only while the main window exists and is still starting,
            // so a later switch to another system loads without touching the splash.
            if (BaseWindow.instance != null && BaseWindow.instance.isStarting)
                App.AddSplashMessage("Loading " + filename);

            // Replaces any earlier IniFile. From here on, every IniReadValue and IniWriteValue
            // call in this class targets the new filename.
            this.inif = new IniFile(this.filename);

            // Runs last so the option lists match the system kind that was just chosen.
            fillListOptions();
        }

        /// <summary>
        /// Keeps the choice lists in line with the kind of file being edited. The global file
        /// offers no entry that defers to the global settings, while every per-system file does.
        /// The Contains checks make the method idempotent, so repeated calls and switches between
        /// systems never stack duplicate entries.
        /// </summary>
        private void fillListOptions()
        {
            if(isGlobalSystem())
            {
                // In the global branch, the USE_GLOBAL entry for boolean choices and
                // use_global_object for the other four lists are removed when present. Remove
                // deletes only the first match, but the add branch never inserts a second copy.
                if (boolean_options.Contains(USE_GLOBAL))
                {
                    boolean_options.Remove(USE_GLOBAL);
                }
                if (bgimagealignment_options.Contains(use_global_object))
                {
                    bgimagealignment_options.Remove(use_global_object);
                }
                if (screenshotextension_options.Contains(use_global_object))
                {
                    screenshotextension_options.Remove(use_global_object);
                }
                if (pdfpagelayout_options.Contains(use_global_object))
                {
                    pdfpagelayout_options.Remove(use_global_object);
                }
                if (screenrotationangle_options.Contains(use_global_object))
                {
                    screenrotationangle_options.Remove(use_global_object);
                }
            }
            else
            {
                // In the per-system branch, each list gains its defer-to-global entry once,
                // appended after the entries it already holds.
                if (!boolean_options.Contains(USE_GLOBAL))
                {
                    boolean_options.Add(USE_GLOBAL);
                }
                if (!bgimagealignment_options.Contains(use_global_object))
                {
                    bgimagealignment_options.Add(use_global_object);
                }
                if (!screenshotextension_options.Contains(use_global_object))
                {
                    screenshotextension_options.Add(use_global_object);
                }
                if (!pdfpagelayout_options.Contains(use_global_object))
                {
                    pdfpagelayout_options.Add(use_global_object);
                }
                if (!screenrotationangle_options.Contains(use_global_object))
                {
                    screenrotationangle_options.Add(use_global_object);
                }
            }
        }

        /// <summary>
        /// Collects keys as "section|key" strings, lowercased. Every section and key pair that
        /// loadMenuOptions reads appears here, so the list follows that method's key set. A new key
        /// added to loadMenuOptions needs a matching entry here to stay covered.
        /// </summary>
        private void buildPauseMenuItemsList()
        {
            // For example, this call stores "main menu appearance
            // options|enable_global_background". Any text compared against these entries has to be
            // lowercased in the same way to match.
            pause_menu_items_list.Add("Main Menu Appearance Options|Enable_Global_Background".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Use_Screenshot_As_Background".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Pause_Base_Resolution_Width".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Pause_Base_Resolution_Height".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Background_Brush".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Background_Align_Image".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Enable_Clock".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Main_Menu_Items".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Game_Info_Items".ToLower());
            pause_menu_items_list.Add("Main Menu Appearance Options|Background_Color".ToLower());
            pause_menu_items_list.Add("SubMenu Appearance Options|Appearance_Delay_in_Milliseconds".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Enable_Music_Player".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Enable_Music_on_Pause_Startup".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Enable_Shuffle".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Enable_Loop".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Keep_Playing_after_Exiting_Pause".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Playlist_Extension".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Music_Files_Extension".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|External_Playlist_Path".ToLower());
            pause_menu_items_list.Add("SubMenu FullScreen Appearance Options|Zoom_Steps".ToLower());
            pause_menu_items_list.Add("SubMenu FullScreen Appearance Options|Pan_Steps".ToLower());
            pause_menu_items_list.Add("SubMenu Save and Load State Appearance Options|Delay_to_Send_Keys".ToLower());
            pause_menu_items_list.Add("SubMenu Save and Load State Appearance Options|Set_Key_Delay".ToLower());
            pause_menu_items_list.Add("SubMenu Change Disc Appearance Options|Selected_Disc_Effect".ToLower());
            pause_menu_items_list.Add("SubMenu Change Disc Appearance Options|Use_Game_Art_for_Disc_Image".ToLower());
            pause_menu_items_list.Add("SubMenu Videos Appearance Options|Supported_Videos".ToLower());
            pause_menu_items_list.Add("SubMenu Videos Appearance Options|Enable_Loop".ToLower());
            pause_menu_items_list.Add("SubMenu Videos Appearance Options|Video_Seconds_to_Jump_in_Rewind_and_Fast_Forward_Buttons".ToLower());
            pause_menu_items_list.Add("SubMenu HighScore Appearance Options|Highlighted_Player_Name".ToLower());
            pause_menu_items_list.Add("SubMenu Sound Control Appearance Options|Music_Player_Volume_Level".ToLower());
            pause_menu_items_list.Add("SubMenu Videos Appearance Options|Video_Player_Volume_Level".ToLower());
            pause_menu_items_list.Add("SubMenu Save and Load State Appearance Options|Enable_Save_State_Screenshot".ToLower());
            pause_menu_items_list.Add("SubMenu HighScore Appearance Options|Highlighted_Player_Name".ToLower());
        }

        /// <summary>
        /// Public entry point that rereads the file already chosen. It does not call setFilename,
        /// so it neither changes the path nor rebuilds inif, and it depends on setFilename having
        /// run before.
        /// </summary>
        public void reloadIni()
        {
            readIniValues();
        }

        /// <summary>
        /// Loads every value from filename, creating the file first if needed. The fileexists flag
        /// passed to each loader decides, for the whole file at once, whether values come from the
        /// ini or from the hardcoded fallbacks in the loaders.
        /// </summary>
        private void readIniValues()
        {
            bool fileexists = File.Exists(this.filename);

            if (!fileexists)
            {
                // If settings file does not exist, load the default content and create the file 
                Directory.CreateDirectory(Path.GetDirectoryName(this.filename));
                // The global system gets the Global_Pause resource and any other system gets the
                // Pause resource, so a new file starts from the embedded template that matches its
                // kind.
                string def = (isGlobalSystem()) ? Properties.Resources.Global_Pause : Properties.Resources.Pause;
                // The parent directory is created just above because a system's Pause.ini sits in
                // its own subfolder, which may not exist yet. CreateDirectory does nothing when
                // the folder is already there.
                FileUtils.WriteStringToFile(def, this.filename);
                // Checked again instead of being set to true, so if the write did not produce a
                // file, the loaders still use their fallbacks rather than reading from a missing
                // file.
                fileexists = File.Exists(this.filename);
            }

            //LoadGeneral
            loadMainOptions(fileexists);

            //Load Pause Menu Appearance - Main Menu
            loadMenuOptions(fileexists);

            // The loaders run in a fixed sequence, and each one receives the same fileexists flag
            // computed above.
            loadAppearance1Options(fileexists);

            loadAppearance2Options(fileexists);

            loadAppearance3Options(fileexists);

            loadAppearance4Options(fileexists);

            loadAppearance5Options(fileexists);
        }
        
        /// <summary>
        /// Fills the General Options fields. It assigns the backing fields directly rather than
        /// going through setters, so loading never writes values back to the ini. All change
        /// notifications come after every field is set.
        /// </summary>
        private void loadMainOptions(bool fileexists)
        {
            // The same pattern repeats for every field: read the key when the file exists,
            // otherwise use a fixed fallback. When the file exists, the field gets whatever
            // IniReadValue returns for that key, and the fallback is not applied per key.
            _controllermenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Controller_Menu_Enabled") : "false";
            _changediskmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "ChangeDisc_Menu_Enabled") : "false";
            _saveandloadmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "SaveandLoad_Menu_Enabled") : "false";
            _highscoremenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "HighScore_Menu_Enabled") : "false";
            _artworkmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Artwork_Menu_Enabled") : "false";
            _guidesmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Guides_Menu_Enabled") : "false";
            _manualsmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Manuals_Menu_Enabled") : "false";
            _soundmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Sound_Menu_Enabled") : "false";
            _videomenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Videos_Menu_Enabled") : "false";
            _statisticsmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Statistics_Menu_Enabled") : "false";
            _moveslistmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "MovesList_Menu_Enabled") : "false";
            _historymenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "History_Menu_Enabled") : "false";
            _shutdownlabel_enabled = (fileexists) ? inif.IniReadValue("General Options", "Shutdown_Label_Enabled") : "false";
            _settingsmenu_enabled = (fileexists) ? inif.IniReadValue("General Options", "Settings_Menu_Enabled") : "false";
            _mutewhenloading = (fileexists) ? inif.IniReadValue("General Options", "Mute_when_Loading_Pause") : "false";
            _loadpdfandcompressed_firststart = (fileexists) ? inif.IniReadValue("General Options", "Load_PDF_and_Compressed_Files_at_Pause_First_Start") : "false";
            // Numeric and free-text keys such as the PDF DPI fall back to an empty string, while
            // flag-style keys fall back to "false".
            _pdfdpi_resolution = (fileexists) ? inif.IniReadValue("General Options", "Pdf_Dpi_Resolution") : "";
            _disablepausemenu = (fileexists) ? inif.IniReadValue("General Options", "Disable_Pause_Menu") : "false";
            _enablemousecontrol = (fileexists) ? inif.IniReadValue("General Options", "Enable_Mouse_Control") : "false";
            _mutesound = (fileexists) ? inif.IniReadValue("General Options", "Mute_Sound") : "false";
            _supportadditionalimages = (fileexists) ? inif.IniReadValue("General Options", "Support_Additional_Image_Files") : "false";
            _forceresolutionchange = (fileexists) ? inif.IniReadValue("General Options", "Force_Resolution_Change") : "false";
            _screenshotextension = (fileexists) ? inif.IniReadValue("General Options", "Screenshot_Extension") : "";
            _screenshotjpgquality = (fileexists) ? inif.IniReadValue("General Options", "Screenshot_JPG_Quality") : "";
            // Pause_Use_Parent_Game_Media_Assets is the one key in this method whose fallback is
            // "true" rather than "false" or empty.
            _pauseuseparentgamemediaassets = (fileexists) ? inif.IniReadValue("General Options", "Pause_Use_Parent_Game_Media_Assets") : "true";
            _pauseloadpdfonlabel = (fileexists) ? inif.IniReadValue("General Options", "Pause_Load_PDF_On_Label") : "false";
            _pdfmaxheight = (fileexists) ? inif.IniReadValue("General Options", "PDF_Max_Height") : "";
            _pdfpagelayout = (fileexists) ? inif.IniReadValue("General Options", "PDF_Page_Layout") : "";
            _pausemonitor = (fileexists) ? inif.IniReadValue("General Options", "Pause_Monitor") : "";
            _pausescreenrotationangle = (fileexists) ? inif.IniReadValue("General Options", "Pause_Screen_Rotation_Angle") : "";

            // One notification for each field assigned above, raised only after all of them are
            // loaded. The strings passed in must stay in step with the property names that bound
            // views listen for.
            NotifyPropertyChanged("controllermenu_enabled");
            NotifyPropertyChanged("changediskmenu_enabled");
            NotifyPropertyChanged("saveandloadmenu_enabled");
            NotifyPropertyChanged("highscoremenu_enabled");
            NotifyPropertyChanged("artworkmenu_enabled");
            NotifyPropertyChanged("guidesmenu_enabled");
            NotifyPropertyChanged("manualsmenu_enabled");
            NotifyPropertyChanged("soundmenu_enabled");
            NotifyPropertyChanged("videomenu_enabled");
            NotifyPropertyChanged("statisticsmenu_enabled");
            NotifyPropertyChanged("moveslistmenu_enabled");
            NotifyPropertyChanged("historymenu_enabled");
            NotifyPropertyChanged("shutdownlabel_enabled");
            NotifyPropertyChanged("settingsmenu_enabled");
            NotifyPropertyChanged("mutewhenloading");
            NotifyPropertyChanged("loadpdfandcompressed_firststart");
            NotifyPropertyChanged("pdfdpi_resolution");
            NotifyPropertyChanged("disablepausemenu");
            NotifyPropertyChanged("enablemousecontrol");
            NotifyPropertyChanged("mutesound");
            NotifyPropertyChanged("supportadditionalimages");
            NotifyPropertyChanged("forceresolutionchange");
            NotifyPropertyChanged("screenshotextension");
            NotifyPropertyChanged("screenshotjpgquality");
            NotifyPropertyChanged("pauseuseparentgamemediaassets");
            NotifyPropertyChanged("pauseloadpdfonlabel");
            NotifyPropertyChanged("pdfmaxheight");
            NotifyPropertyChanged("pdfpagelayout");
            NotifyPropertyChanged("pausemonitor");
            NotifyPropertyChanged("pausescreenrotationangle");
        }

        /// <summary>
        /// Fills the Main Menu and submenu fields that buildPauseMenuItemsList also lists, using
        /// the same direct field assignment and the read-or-fallback rule as loadMainOptions.
        /// </summary>
        private void loadMenuOptions(bool fileexists)
        {
            _enableglobalbackground = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Enable_Global_Background") : "false";
            _usescreenshotasbackground = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Use_Screenshot_As_Background") : "false";
            _pausebaseresolutionwidth = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Pause_Base_Resolution_Width") : "";
            _pausebaseresolutionheight = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Pause_Base_Resolution_Height") : "";
            _backgroundbrush = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Background_Brush") : "";
            _backgroundalignimage = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Background_Align_Image") : "";
            _enableclock = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Enable_Clock") : "false";
            _mainmenuitems = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Main_Menu_Items") : "";
            _gameinfoitems = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Game_Info_Items") : "";
            _mainmenubackgroundcolor = (fileexists) ? inif.IniReadValue("Main Menu Appearance Options", "Background_Color") : "";
            //Load Submenu Options
            //Main Options
            _appearancedelay = (fileexists) ? inif.IniReadValue("SubMenu Appearance Options", "Appearance_Delay_in_Milliseconds") : "";
            //Specific Options
            _enablemusicplayer = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Enable_Music_Player") : "false";
            // The Sound Control flags that follow fall back to "false", while the extension and
            // path keys of that section fall back to an empty string.
            _enablemusiconpausestartup = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Enable_Music_on_Pause_Startup") : "false";
            _enableshuffle = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Enable_Shuffle") : "false";
            _enableloop = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Enable_Loop") : "false";
            _keepplayingafterexitpause = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Keep_Playing_after_Exiting_Pause") : "false";
            _playlistextension = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Playlist_Extension") : "";
            _musicfilesextension = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Music_Files_Extension") : "";
            _externalplaylistpath = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "External_Playlist_Path") : "";
            _zoomsteps = (fileexists) ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Zoom_Steps") : "";
            _pansteps = (fileexists) ? inif.IniReadValue("SubMenu FullScreen Appearance Options", "Pan_Steps") : "";
            _delaytosendkeys = (fileexists) ? inif.IniReadValue("SubMenu Save and Load State Appearance Options", "Delay_to_Send_Keys") : "";
            _setkeydelay = (fileexists) ? inif.IniReadValue("SubMenu Save and Load State Appearance Options", "Set_Key_Delay") : "";
            _selecteddisceffect = (fileexists) ? inif.IniReadValue("SubMenu Change Disc Appearance Options", "Selected_Disc_Effect") : "";
            _usegameartfordisc = (fileexists) ? inif.IniReadValue("SubMenu Change Disc Appearance Options", "Use_Game_Art_for_Disc_Image") : "false";
            _supportedvideos = (fileexists) ? inif.IniReadValue("SubMenu Videos Appearance Options", "Supported_Videos") : "";
            // The Videos section's Enable_Loop falls back to an empty string, whereas the Sound
            // Control Enable_Loop above falls back to "false". The two sit in different sections
            // and have separate fields.
            _videosenableloop = (fileexists) ? inif.IniReadValue("SubMenu Videos Appearance Options", "Enable_Loop") : "";
            _videosecstofforrwd = (fileexists) ? inif.IniReadValue("SubMenu Videos Appearance Options", "Video_Seconds_to_Jump_in_Rewind_and_Fast_Forward_Buttons") : "";
            _highlightedplayername = (fileexists) ? inif.IniReadValue("SubMenu HighScore Appearance Options", "Highlighted_Player_Name") : "";
            _soundmusicplayervolumelevel = (fileexists) ? inif.IniReadValue("SubMenu Sound Control Appearance Options", "Music_Player_Volume_Level") : "";
            _videosplayervolumelevel = (fileexists) ? inif.IniReadValue("SubMenu Videos Appearance Options", "Video_Player_Volume_Level") : "";
            // Enable_Save_State_Screenshot also falls back to an empty string rather than "false".
            _saveloadenablescreenshot = (fileexists) ? inif.IniReadValue("SubMenu Save and Load State Appearance Options", "Enable_Save_State_Screenshot") : "";

            // The notifications follow the order of the assignments above, one per field, so every
            // field loaded here raises exactly one change notification.
            NotifyPropertyChanged("enableglobalbackground");
            NotifyPropertyChanged("usescreenshotasbackground");
            NotifyPropertyChanged("pausebaseresolutionwidth");
            NotifyPropertyChanged("pausebaseresolutionheight");
            NotifyPropertyChanged("backgroundbrush");
            NotifyPropertyChanged("backgroundalignimage");
            NotifyPropertyChanged("enableclock");
            NotifyPropertyChanged("mainmenuitems");
            NotifyPropertyChanged("gameinfoitems");
            NotifyPropertyChanged("mainmenubackgroundcolor");
            NotifyPropertyChanged("appearancedelay");
            NotifyPropertyChanged("enablemusicplayer");
            NotifyPropertyChanged("enablemusiconpausestartup");
            NotifyPropertyChanged("enableshuffle");
            NotifyPropertyChanged("enableloop");
            NotifyPropertyChanged("keepplayingafterexitpause");
            NotifyPropertyChanged("playlistextension");
            NotifyPropertyChanged("musicfilesextension");
            NotifyPropertyChanged("externalplaylistpath");
            NotifyPropertyChanged("zoomsteps");
            NotifyPropertyChanged("pansteps");
            NotifyPropertyChanged("delaytosendkeys");
            NotifyPropertyChanged("setkeydelay");
            NotifyPropertyChanged("selecteddisceffect");
            NotifyPropertyChanged("usegameartfordisc");
            NotifyPropertyChanged("supportedvideos");
            NotifyPropertyChanged("videosenableloop");
            NotifyPropertyChanged("videosecstofforrwd");
            NotifyPropertyChanged("highlightedplayername");
            NotifyPropertyChanged("soundmusicplayervolumelevel");
            NotifyPropertyChanged("videosplayervolumelevel");
            NotifyPropertyChanged("saveloadenablescreenshot");
        }
    }
}
