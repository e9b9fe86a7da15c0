/*
 * Holds the pause-screen settings of one system as string properties and writes each accepted
 * change straight to an INI file through an IniFile instance. Listeners, such as data bindings,
 * learn of changes through PropertyChanged. Setting systemname stores the name, notifies, then
 * calls setFilename and readIniValues in that order. Every other public setter shown drops null,
 * skips an unchanged value, passes the new text to IniWriteValue under a fixed section and key,
 * and only then notifies. The constructor fills five option collections for pick lists. Values are
 * never parsed, so numbers, colors and flags reach the file exactly as the caller supplies them.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Util;
using log4net;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// A system pause config file
    /// </summary> 
    public partial class PauseIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Target of every IniWriteValue call in the setters. The constructor does not assign it,
        /// so it must refer to an IniFile before any setter receives a new non-null value. If it is
        /// still null, the setter has already stored the new value in its backing field, and the
        /// write then throws NullReferenceException before any notification is raised.
        /// </summary>
        private IniFile inif;
        /// <summary>
        /// Plain private wrapper over _basefolder with no logic of its own. The constructor stores
        /// its argument here unchecked, so a null or empty folder is kept exactly as passed.
        /// </summary>
        private string basefolder
        {
            get { return _basefolder; }
            set { _basefolder = value; }
        }
        private string _basefolder;
        /// <summary>
        /// Plain private wrapper over _filename. Nothing in the constructor sets it, so it holds
        /// null until something assigns it.
        /// </summary>
        private string filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
        private string _filename;

        /// <summary>
        /// Sentinel text that use_global_object pairs with itself. Because it is a const, its value
        /// is fixed at compile time and is the same for every instance.
        /// </summary>
        private const string USE_GLOBAL = "use_global";

        /// <summary>
        /// Holds only "true" and "false" as plain strings, not ComboBoxItemString entries, so a
        /// list bound to it yields the text itself. The private setter keeps the instance fixed
        /// once the constructor creates it. Callers can still add or remove entries, because an
        /// ObservableCollection is mutable.
        /// </summary>
        public ObservableCollection<string> boolean_options
        {
            get;
            private set;
        }
        /// <summary>
        /// Nine alignment choices. Each entry passes its text as both constructor arguments, so the
        /// shown text and the stored text are the same, for example "Center Width". The
        /// backgroundalignimage setter accepts any non-null string, so this list does not limit
        /// what gets written.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> bgimagealignment_options
        {
            get;
            private set;
        }
        /// <summary>
        /// Eleven extensions. Spelling variants such as jpe, jpeg and jpg, or tif and tiff, are
        /// separate entries, so each one is stored exactly as picked.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> screenshotextension_options
        {
            get;
            private set;
        }
        /// <summary>
        /// Four page-layout words. The pdfpagelayout setter does not check its value against them.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> pdfpagelayout_options
        {
            get;
            private set;
        }
        /// <summary>
        /// Angles as text in 90-degree steps. The pausescreenrotationangle setter does not check
        /// against this list, so a value such as "45" would still be written to the file.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> screenrotationangle_options
        {
            get;
            private set;
        }

        /// <summary>
        /// The field initializer creates this list, and initializers run before the constructor
        /// body, so the list already exists when the constructor calls buildPauseMenuItemsList.
        /// </summary>
        private List<string> pause_menu_items_list = new List<string>();
        /// <summary>
        /// Built once per instance, with the USE_GLOBAL constant passed for both arguments, the
        /// same pattern the option entries use.
        /// </summary>
        private ComboBoxItemString use_global_object = new ComboBoxItemString(USE_GLOBAL, USE_GLOBAL);

        /// <summary>
        /// This field and the nineteen after it have no initializer, so they start as null. The
        /// backing fields declared with property setters further down start as empty strings
        /// instead.
        /// </summary>
        private string _artworkshowitemslabels;
        private string _controllershowitemslabels;
        private string _movesverticalmargin;
        private string _moveshorizontalmargin;
        private string _movessecondaryfontsize;
        private string _movesverticalmoveimagesize;
        private string _movesverticaldistancebetweenlabels;
        private string _moveshorizontaldistbetweenlabelslist;
        private string _movesverticaldistancebetweenlines;
        private string _movesfullscreenwidth;
        private string _moveshorizontalfullscreenmargin;
        private string _manualsverticalmargin;
        private string _manualshorizontalmargin;
        private string _manualsselectedbrush;
        private string _manualsverticaldistancebetweenlabels;
        private string _manualshorizontaldistbetweenlabelspages;
        private string _manualshorizontaldistbetweenpages;
        private string _manualspagefontcolor;
        private string _manualsshowitemslabels;
        private string _guidesshowitemslabels;

        // Constructor (same name as the class name)
        public PauseIni(string basefolder)
        {
            // The argument is stored as given, before the collections are created or filled.
            this.basefolder = basefolder;

            // All five collections are created before buildPauseMenuItemsList runs and before any
            // entries are added. None of them is null once the constructor returns.
            boolean_options = new ObservableCollection<string>();
            bgimagealignment_options = new ObservableCollection<ComboBoxItemString>();
            screenshotextension_options = new ObservableCollection<ComboBoxItemString>();
            pdfpagelayout_options = new ObservableCollection<ComboBoxItemString>();
            screenrotationangle_options = new ObservableCollection<ComboBoxItemString>();

            // Runs after the collections exist but before any option is added, so at this moment
            // all five collections are still empty.
            buildPauseMenuItemsList();

            // An ObservableCollection keeps insertion order, so a bound list shows true first,
            // then false.
            boolean_options.Add("true");
            boolean_options.Add("false");

            // Each alignment text is passed twice, once per constructor argument, in the order a
            // list shows them.
            bgimagealignment_options.Add(new ComboBoxItemString("Stretch and Lose Aspect", "Stretch and Lose Aspect"));
            bgimagealignment_options.Add(new ComboBoxItemString("Stretch and Keep Aspect", "Stretch and Keep Aspect"));
            bgimagealignment_options.Add(new ComboBoxItemString("Center", "Center"));
            bgimagealignment_options.Add(new ComboBoxItemString("Center Width", "Center Width"));
            bgimagealignment_options.Add(new ComboBoxItemString("Center Height", "Center Height"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Bottom Left", "Align to Bottom Left"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Bottom Right", "Align to Bottom Right"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Top Right", "Align to Top Right"));
            bgimagealignment_options.Add(new ComboBoxItemString("Align to Top Left", "Align to Top Left"));

            // Extensions are added in alphabetical order, and that is the order a bound list
            // keeps.
            screenshotextension_options.Add(new ComboBoxItemString("bmp", "bmp"));
            screenshotextension_options.Add(new ComboBoxItemString("dib", "dib"));
            screenshotextension_options.Add(new ComboBoxItemString("gif", "gif"));
            screenshotextension_options.Add(new ComboBoxItemString("jfif", "jfif"));
            screenshotextension_options.Add(new ComboBoxItemString("jpe", "jpe"));
            screenshotextension_options.Add(new ComboBoxItemString("jpeg", "jpeg"));
            screenshotextension_options.Add(new ComboBoxItemString("jpg", "jpg"));
            screenshotextension_options.Add(new ComboBoxItemString("png", "png"));
            screenshotextension_options.Add(new ComboBoxItemString("rle", "rle"));
            screenshotextension_options.Add(new ComboBoxItemString("tif", "tif"));
            screenshotextension_options.Add(new ComboBoxItemString("tiff", "tiff"));

            // The four layouts go in as given, and their order is kept.
            pdfpagelayout_options.Add(new ComboBoxItemString("1page", "1page"));
            pdfpagelayout_options.Add(new ComboBoxItemString("2pages", "2pages"));
            pdfpagelayout_options.Add(new ComboBoxItemString("coverup", "coverup"));
            pdfpagelayout_options.Add(new ComboBoxItemString("frompdf", "frompdf"));

            // Angles are added in ascending order: 0, 90, 180, 270.
            screenrotationangle_options.Add(new ComboBoxItemString("0", "0"));
            screenrotationangle_options.Add(new ComboBoxItemString("90", "90"));
            screenrotationangle_options.Add(new ComboBoxItemString("180", "180"));
            screenrotationangle_options.Add(new ComboBoxItemString("270", "270"));
        }

        /// <summary>
        /// Starts as an empty string, so assigning "" first does nothing. The first non-empty name
        /// counts as a change and triggers the file name step and the read.
        /// </summary>
        private string _systemname = "";
        public string systemname
        {
            get { return _systemname; }
            set
            {
                // A null assignment is dropped, and the currently loaded system stays as it is.
                if (value == null) return;
                // String != compares ordinally and case-sensitively. Switching from "MAME" to
                // "mame" counts as a change and reloads, while assigning "MAME" again does
                // nothing.
                if (_systemname != value)
                {
                    _systemname = value;
                    // Listeners are told about the new name before setFilename and readIniValues
                    // run. A handler that reads other properties at this point still sees the
                    // previous system's values.
                    NotifyPropertyChanged("systemname");
                    // setFilename comes first and readIniValues last. By then _systemname already
                    // holds the new name, so both calls run with it.
                    setFilename();
                    readIniValues();
                }
            }
        }

        #region General Options

        /// <summary>
        /// Every General Options setter below follows the same steps: drop null, skip if equal,
        /// store, write the key, then notify. Because the write comes before the notification, a
        /// handler runs only after IniWriteValue has returned. If that call throws, the field keeps
        /// the new value and no PropertyChanged is raised.
        /// </summary>
        private string _controllermenu_enabled = "";
        public string controllermenu_enabled
        {
            get { return _controllermenu_enabled; }
            set
            {
                if (value == null) return;
                if (_controllermenu_enabled != value)
                {
                    _controllermenu_enabled = value;
                    // Passes the property rather than value. After the assignment above, both
                    // refer to the same string.
                    inif.IniWriteValue("General Options", "Controller_Menu_Enabled", controllermenu_enabled);
                    NotifyPropertyChanged("controllermenu_enabled");
                }
            }
        }

        /// <summary>
        /// The key spells Disc, while the property spells disk. A search of the INI file for the
        /// property name will not find this key.
        /// </summary>
        private string _changediskmenu_enabled = "";
        public string changediskmenu_enabled
        {
            get { return _changediskmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_changediskmenu_enabled != value)
                {
                    _changediskmenu_enabled = value;
                    // An unchanged value makes no write at all. Assigning "true" when the field
                    // already holds "true" leaves the file untouched.
                    inif.IniWriteValue("General Options", "ChangeDisc_Menu_Enabled", changediskmenu_enabled);
                    NotifyPropertyChanged("changediskmenu_enabled");
                }
            }
        }

        private string _saveandloadmenu_enabled = "";
        public string saveandloadmenu_enabled
        {
            get { return _saveandloadmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_saveandloadmenu_enabled != value)
                {
                    _saveandloadmenu_enabled = value;
                    inif.IniWriteValue("General Options", "SaveandLoad_Menu_Enabled", saveandloadmenu_enabled);
                    NotifyPropertyChanged("saveandloadmenu_enabled");
                }
            }
        }

        private string _highscoremenu_enabled = "";
        public string highscoremenu_enabled
        {
            get { return _highscoremenu_enabled; }
            set
            {
                if (value == null) return;
                if (_highscoremenu_enabled != value)
                {
                    _highscoremenu_enabled = value;
                    inif.IniWriteValue("General Options", "HighScore_Menu_Enabled", highscoremenu_enabled);
                    NotifyPropertyChanged("highscoremenu_enabled");
                }
            }
        }

        private string _artworkmenu_enabled = "";
        public string artworkmenu_enabled
        {
            get { return _artworkmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_artworkmenu_enabled != value)
                {
                    _artworkmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Artwork_Menu_Enabled", artworkmenu_enabled);
                    NotifyPropertyChanged("artworkmenu_enabled");
                }
            }
        }

        /// <summary>
        /// This is a flag in General Options. The SubMenu Guides Appearance Options section holds
        /// only layout values.
        /// </summary>
        private string _guidesmenu_enabled = "";
        /// <summary>
        /// Writes only the General Options flag. Changing it does not touch any layout value.
        /// </summary>
        public string guidesmenu_enabled
        {
            get { return _guidesmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_guidesmenu_enabled != value)
                {
                    _guidesmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Guides_Menu_Enabled", guidesmenu_enabled);
                    NotifyPropertyChanged("guidesmenu_enabled");
                }
            }
        }

        private string _manualsmenu_enabled = "";
        public string manualsmenu_enabled
        {
            get { return _manualsmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_manualsmenu_enabled != value)
                {
                    _manualsmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Manuals_Menu_Enabled", manualsmenu_enabled);
                    NotifyPropertyChanged("manualsmenu_enabled");
                }
            }
        }

        /// <summary>
        /// This is a menu flag only. The sound menu layout keys are written to SubMenu Sound
        /// Control Appearance Options.
        /// </summary>
        private string _soundmenu_enabled = "";
        public string soundmenu_enabled
        {
            get { return _soundmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_soundmenu_enabled != value)
                {
                    _soundmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Sound_Menu_Enabled", soundmenu_enabled);
                    NotifyPropertyChanged("soundmenu_enabled");
                }
            }
        }

        private string _videomenu_enabled = "";
        public string videomenu_enabled
        {
            get { return _videomenu_enabled; }
            set
            {
                if (value == null) return;
                if (_videomenu_enabled != value)
                {
                    _videomenu_enabled = value;
                    // The key is plural, Videos_Menu_Enabled, while the property name is singular.
                    inif.IniWriteValue("General Options", "Videos_Menu_Enabled", videomenu_enabled);
                    NotifyPropertyChanged("videomenu_enabled");
                }
            }
        }

        /// <summary>
        /// The statistics layout values go to SubMenu Statistics Appearance Options, not here.
        /// </summary>
        private string _statisticsmenu_enabled = "";
        public string statisticsmenu_enabled
        {
            get { return _statisticsmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_statisticsmenu_enabled != value)
                {
                    _statisticsmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Statistics_Menu_Enabled", statisticsmenu_enabled);
                    NotifyPropertyChanged("statisticsmenu_enabled");
                }
            }
        }

        private string _moveslistmenu_enabled = "";
        public string moveslistmenu_enabled
        {
            get { return _moveslistmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_moveslistmenu_enabled != value)
                {
                    _moveslistmenu_enabled = value;
                    inif.IniWriteValue("General Options", "MovesList_Menu_Enabled", moveslistmenu_enabled);
                    NotifyPropertyChanged("moveslistmenu_enabled");
                }
            }
        }

        /// <summary>
        /// The history layout keys live under SubMenu History Appearance Options.
        /// </summary>
        private string _historymenu_enabled = "";
        public string historymenu_enabled
        {
            get { return _historymenu_enabled; }
            set
            {
                if (value == null) return;
                if (_historymenu_enabled != value)
                {
                    _historymenu_enabled = value;
                    inif.IniWriteValue("General Options", "History_Menu_Enabled", historymenu_enabled);
                    NotifyPropertyChanged("historymenu_enabled");
                }
            }
        }

        private string _shutdownlabel_enabled = "";
        /// <summary>
        /// A label flag rather than a menu flag, but it is written to the same General Options
        /// section as the menu switches.
        /// </summary>
        public string shutdownlabel_enabled
        {
            get { return _shutdownlabel_enabled; }
            set
            {
                if (value == null) return;
                if (_shutdownlabel_enabled != value)
                {
                    _shutdownlabel_enabled = value;
                    inif.IniWriteValue("General Options", "Shutdown_Label_Enabled", shutdownlabel_enabled);
                    NotifyPropertyChanged("shutdownlabel_enabled");
                }
            }
        }

        /// <summary>
        /// The settings layout uses two other sections, SubMenu Settings Appearance Options and
        /// SubMenu Appearance Options.
        /// </summary>
        private string _settingsmenu_enabled = "";
        public string settingsmenu_enabled
        {
            get { return _settingsmenu_enabled; }
            set
            {
                if (value == null) return;
                if (_settingsmenu_enabled != value)
                {
                    _settingsmenu_enabled = value;
                    inif.IniWriteValue("General Options", "Settings_Menu_Enabled", settingsmenu_enabled);
                    NotifyPropertyChanged("settingsmenu_enabled");
                }
            }
        }

        private string _mutewhenloading = "";
        public string mutewhenloading
        {
            get { return _mutewhenloading; }
            set
            {
                if (value == null) return;
                if (_mutewhenloading != value)
                {
                    _mutewhenloading = value;
                    // The key ends in _Pause, which the property name leaves out.
                    inif.IniWriteValue("General Options", "Mute_when_Loading_Pause", mutewhenloading);
                    NotifyPropertyChanged("mutewhenloading");
                }
            }
        }

        private string _loadpdfandcompressed_firststart = "";
        public string loadpdfandcompressed_firststart
        {
            get { return _loadpdfandcompressed_firststart; }
            set
            {
                if (value == null) return;
                if (_loadpdfandcompressed_firststart != value)
                {
                    _loadpdfandcompressed_firststart = value;
                    // The long key is written verbatim. The property name shortens it, so match on
                    // the key text when looking in the file.
                    inif.IniWriteValue("General Options", "Load_PDF_and_Compressed_Files_at_Pause_First_Start", loadpdfandcompressed_firststart);
                    NotifyPropertyChanged("loadpdfandcompressed_firststart");
                }
            }
        }

        /// <summary>
        /// Stored as text with no numeric check. Both "150" and "abc" are written unchanged.
        /// </summary>
        private string _pdfdpi_resolution = "";
        public string pdfdpi_resolution
        {
            get { return _pdfdpi_resolution; }
            set
            {
                if (value == null) return;
                if (_pdfdpi_resolution != value)
                {
                    _pdfdpi_resolution = value;
                    inif.IniWriteValue("General Options", "Pdf_Dpi_Resolution", pdfdpi_resolution);
                    NotifyPropertyChanged("pdfdpi_resolution");
                }
            }
        }

        /// <summary>
        /// The text is written as is. "True" and "true" count as different values, because the
        /// comparison is case-sensitive.
        /// </summary>
        private string _disablepausemenu = "";
        public string disablepausemenu
        {
            get { return _disablepausemenu; }
            set
            {
                if (value == null) return;
                if (_disablepausemenu != value)
                {
                    _disablepausemenu = value;
                    inif.IniWriteValue("General Options", "Disable_Pause_Menu", disablepausemenu);
                    NotifyPropertyChanged("disablepausemenu");
                }
            }
        }

        private string _enablemousecontrol = "";
        public string enablemousecontrol
        {
            get { return _enablemousecontrol; }
            set
            {
                if (value == null) return;
                if (_enablemousecontrol != value)
                {
                    _enablemousecontrol = value;
                    inif.IniWriteValue("General Options", "Enable_Mouse_Control", enablemousecontrol);
                    NotifyPropertyChanged("enablemousecontrol");
                }
            }
        }

        private string _mutesound = "";
        public string mutesound
        {
            get { return _mutesound; }
            set
            {
                if (value == null) return;
                if (_mutesound != value)
                {
                    _mutesound = value;
                    inif.IniWriteValue("General Options", "Mute_Sound", mutesound);
                    NotifyPropertyChanged("mutesound");
                }
            }
        }

        private string _supportadditionalimages = "";
        public string supportadditionalimages
        {
            get { return _supportadditionalimages; }
            set
            {
                if (value == null) return;
                if (_supportadditionalimages != value)
                {
                    _supportadditionalimages = value;
                    inif.IniWriteValue("General Options", "Support_Additional_Image_Files", supportadditionalimages);
                    NotifyPropertyChanged("supportadditionalimages");
                }
            }
        }

        /// <summary>
        /// Like every flag here, only the text is stored. Nothing in this setter acts on the flag's
        /// meaning.
        /// </summary>
        private string _forceresolutionchange = "";
        public string forceresolutionchange
        {
            get { return _forceresolutionchange; }
            set
            {
                if (value == null) return;
                if (_forceresolutionchange != value)
                {
                    _forceresolutionchange = value;
                    inif.IniWriteValue("General Options", "Force_Resolution_Change", forceresolutionchange);
                    NotifyPropertyChanged("forceresolutionchange");
                }
            }
        }

        /// <summary>
        /// Any non-null text is written, whether or not it matches one of the
        /// screenshotextension_options entries.
        /// </summary>
        private string _screenshotextension = "";
        public string screenshotextension
        {
            get { return _screenshotextension; }
            set
            {
                if (value == null) return;
                if (_screenshotextension != value)
                {
                    _screenshotextension = value;
                    inif.IniWriteValue("General Options", "Screenshot_Extension", screenshotextension);
                    NotifyPropertyChanged("screenshotextension");
                }
            }
        }

        /// <summary>
        /// No range check is made. "85" is written as "85", and a value outside any quality range
        /// is written just the same.
        /// </summary>
        private string _screenshotjpgquality = "";
        public string screenshotjpgquality
        {
            get { return _screenshotjpgquality; }
            set
            {
                if (value == null) return;
                if (_screenshotjpgquality != value)
                {
                    _screenshotjpgquality = value;
                    inif.IniWriteValue("General Options", "Screenshot_JPG_Quality", screenshotjpgquality);
                    NotifyPropertyChanged("screenshotjpgquality");
                }
            }
        }

        private string _pauseuseparentgamemediaassets = "";
        public string pauseuseparentgamemediaassets
        {
            get { return _pauseuseparentgamemediaassets; }
            set
            {
                if (value == null) return;
                if (_pauseuseparentgamemediaassets != value)
                {
                    _pauseuseparentgamemediaassets = value;
                    inif.IniWriteValue("General Options", "Pause_Use_Parent_Game_Media_Assets", pauseuseparentgamemediaassets);
                    NotifyPropertyChanged("pauseuseparentgamemediaassets");
                }
            }
        }

        private string _pauseloadpdfonlabel = "";
        public string pauseloadpdfonlabel
        {
            get { return _pauseloadpdfonlabel; }
            set
            {
                if (value == null) return;
                if (_pauseloadpdfonlabel != value)
                {
                    _pauseloadpdfonlabel = value;
                    inif.IniWriteValue("General Options", "Pause_Load_PDF_On_Label", pauseloadpdfonlabel);
                    NotifyPropertyChanged("pauseloadpdfonlabel");
                }
            }
        }

        private string _pdfmaxheight = "";
        public string pdfmaxheight
        {
            get { return _pdfmaxheight; }
            set
            {
                if (value == null) return;
                if (_pdfmaxheight != value)
                {
                    _pdfmaxheight = value;
                    inif.IniWriteValue("General Options", "PDF_Max_Height", pdfmaxheight);
                    NotifyPropertyChanged("pdfmaxheight");
                }
            }
        }

        /// <summary>
        /// The value is checked only for null and equality, not against pdfpagelayout_options.
        /// </summary>
        private string _pdfpagelayout = "";
        public string pdfpagelayout
        {
            get { return _pdfpagelayout; }
            set
            {
                if (value == null) return;
                if (_pdfpagelayout != value)
                {
                    _pdfpagelayout = value;
                    inif.IniWriteValue("General Options", "PDF_Page_Layout", pdfpagelayout);
                    NotifyPropertyChanged("pdfpagelayout");
                }
            }
        }

        /// <summary>
        /// Compared as text, so "1" and "01" are different values. Changing one to the other
        /// rewrites the key.
        /// </summary>
        private string _pausemonitor = "";
        public string pausemonitor
        {
            get { return _pausemonitor; }
            set
            {
                if (value == null) return;
                if (_pausemonitor != value)
                {
                    _pausemonitor = value;
                    inif.IniWriteValue("General Options", "Pause_Monitor", pausemonitor);
                    NotifyPropertyChanged("pausemonitor");
                }
            }
        }

        /// <summary>
        /// Compared as text, so "90" and "090" differ and both would be written as given.
        /// </summary>
        private string _pausescreenrotationangle = "";
        public string pausescreenrotationangle
        {
            get { return _pausescreenrotationangle; }
            set
            {
                if (value == null) return;
                if (_pausescreenrotationangle != value)
                {
                    _pausescreenrotationangle = value;
                    inif.IniWriteValue("General Options", "Pause_Screen_Rotation_Angle", pausescreenrotationangle);
                    NotifyPropertyChanged("pausescreenrotationangle");
                }
            }
        }

        #endregion

        #region Main Menu Appearance Options

        /// <summary>
        /// The Main Menu Appearance Options setters use the same store, write, notify order as
        /// General Options, with only the section name changed.
        /// </summary>
        private string _enableglobalbackground = "";
        public string enableglobalbackground
        {
            get { return _enableglobalbackground; }
            set
            {
                if (value == null) return;
                if (_enableglobalbackground != value)
                {
                    _enableglobalbackground = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Enable_Global_Background", enableglobalbackground);
                    NotifyPropertyChanged("enableglobalbackground");
                }
            }
        }

        private string _usescreenshotasbackground = "";
        public string usescreenshotasbackground
        {
            get { return _usescreenshotasbackground; }
            set
            {
                if (value == null) return;
                if (_usescreenshotasbackground != value)
                {
                    _usescreenshotasbackground = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Use_Screenshot_As_Background", usescreenshotasbackground);
                    NotifyPropertyChanged("usescreenshotasbackground");
                }
            }
        }

        /// <summary>
        /// Width and height are separate keys. Setting one writes only its own key, so between two
        /// assignments the file holds a new width with the old height.
        /// </summary>
        private string _pausebaseresolutionwidth = "";
        public string pausebaseresolutionwidth
        {
            get { return _pausebaseresolutionwidth; }
            set
            {
                if (value == null) return;
                if (_pausebaseresolutionwidth != value)
                {
                    _pausebaseresolutionwidth = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Pause_Base_Resolution_Width", pausebaseresolutionwidth);
                    NotifyPropertyChanged("pausebaseresolutionwidth");
                }
            }
        }

        private string _pausebaseresolutionheight = "";
        public string pausebaseresolutionheight
        {
            get { return _pausebaseresolutionheight; }
            set
            {
                if (value == null) return;
                if (_pausebaseresolutionheight != value)
                {
                    _pausebaseresolutionheight = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Pause_Base_Resolution_Height", pausebaseresolutionheight);
                    NotifyPropertyChanged("pausebaseresolutionheight");
                }
            }
        }

        /// <summary>
        /// Written verbatim. This setter does no brush or color parsing, so whatever text arrives
        /// reaches the file unchanged.
        /// </summary>
        private string _backgroundbrush = "";
        public string backgroundbrush
        {
            get { return _backgroundbrush; }
            set
            {
                if (value == null) return;
                if (_backgroundbrush != value)
                {
                    _backgroundbrush = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Background_Brush", backgroundbrush);
                    NotifyPropertyChanged("backgroundbrush");
                }
            }
        }

        /// <summary>
        /// Takes any non-null text, not just one of the nine bgimagealignment_options entries.
        /// </summary>
        private string _backgroundalignimage = "";
        public string backgroundalignimage
        {
            get { return _backgroundalignimage; }
            set
            {
                if (value == null) return;
                if (_backgroundalignimage != value)
                {
                    _backgroundalignimage = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Background_Align_Image", backgroundalignimage);
                    NotifyPropertyChanged("backgroundalignimage");
                }
            }
        }

        private string _enableclock = "";
        public string enableclock
        {
            get { return _enableclock; }
            set
            {
                if (value == null) return;
                if (_enableclock != value)
                {
                    _enableclock = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Enable_Clock", enableclock);
                    NotifyPropertyChanged("enableclock");
                }
            }
        }

        /// <summary>
        /// The whole item list is a single string under Main_Menu_Items. Reassigning identical text
        /// does nothing, but any change in order or spacing rewrites the entire value.
        /// </summary>
        private string _mainmenuitems = "";
        public string mainmenuitems
        {
            get { return _mainmenuitems; }
            set
            {
                if (value == null) return;
                if (_mainmenuitems != value)
                {
                    _mainmenuitems = value;
                    inif.IniWriteValue("Main Menu Appearance Options", "Main_Menu_Items", mainmenuitems);
                    NotifyPropertyChanged("mainmenuitems");
                }
            }
        }

        /// <summary>
        /// From here to the end of the region, backing fields start as empty strings. A getter over
        /// one of them returns "" rather than null before any value is set.
        /// </summary>
        private string _gameinfoitems = "";

        private string _clockfont = "";

        private string _clockfontsize = "";

        private string _mainbartextfont = "";

        private string _mainbartextfontsize = "";

        private string _mainbartextselectedcolor = "";

        private string _mainbartextdisabledcolor = "";

        /// <summary>
        /// Bar height and horizontal label distance are held as text like everything else, so units
        /// or number formats are not checked here.
        /// </summary>
        private string _mainbarheight = "";

        private string _mainbarhorizontallabeldistance = "";

        /// <summary>
        /// Two separate gradient brush fields, each holding its own text.
        /// </summary>
        private string _mainbargradientbrush1 = "";

        private string _mainbargradientbrush2 = "";

        private string _gameinfofont = "";

        private string _gameinfofontsize = "";

        private string _gameinfofontcolor = "";

        private string _gameinfodescfont = "";

        private string _gameinfodescfontsize = "";

        private string _gameinfodescfontcolor = "";

        /// <summary>
        /// Velocity is held as text. No numeric conversion takes place at this level.
        /// </summary>
        private string _gameinfodescvelocity = "";

        private string _mousecontroloverlaytransp = "";

        /// <summary>
        /// The key is Bar_Vertical_Offset, without the Main_Bar_ prefix of the keys
        /// above.
        /// </summary>
        private string _mainmenubarverticaloffset = "";

        /// <summary>
        /// Last field of the main menu region. It starts as an empty string like the others.
        /// </summary>
        private string _mainmenubackgroundcolor = "";

        #endregion

        #region SubMenu Sound Control Appearance Options

        /// <summary>
        /// SubMenu Sound Control Appearance Options starts here. The sound menu keys further down
        /// are written to this same section.
        /// </summary>
        private string _enablemusicplayer = "";

        /// <summary>
        /// Music player flags in this region start as "", matching the other string-initialized
        /// backing fields.
        /// </summary>
        private string _enablemusiconpausestartup = "";

        private string _enableshuffle = "";

        /// <summary>
        /// Enable_Loop also exists in SubMenu Videos Appearance Options. The section keeps this one
        /// separate from videosenableloop.
        /// </summary>
        private string _enableloop = "";

        private string _keepplayingafterexitpause = "";

        /// <summary>
        /// Playlist and music file extensions are separate fields, so each can hold its own
        /// extension text.
        /// </summary>
        private string _playlistextension = "";

        private string _musicfilesextension = "";

        /// <summary>
        /// A path kept as plain text. Nothing here checks that it exists or is well formed.
        /// </summary>
        private string _externalplaylistpath = "";

        // Sound Menu Music Player

        private string _soundmusicplayervertdistance = "";
        /// <summary>
        /// This key and the ones after it go to SubMenu Sound Control Appearance Options as
        /// well.
        /// </summary>

        private string _soundspacebetweenbuttons = "";

        /// <summary>
        /// Size_of_Music_Player_Buttons is distinct from the video player's Size_of_Video_Player_Buttons.
        /// </summary>
        private string _soundsizeofplayerbuttons = "";

        /// <summary>
        /// Sound_Button_Growing_Velocity is distinct from the video player's
        /// Video_Button_Growing_Velocity.
        /// </summary>
        private string _soundbuttongrowingvelocity = "";

        private string _soundmutebuttonfontsize = "";

        private string _soundmutebuttonvertdistance = "";

        /// <summary>
        /// Volume steps and bar sizes are all text. Numbers such as "10" are stored as strings and
        /// never converted here.
        /// </summary>
        private string _soundvolumesteps = "";

        private string _soundsinglebarwidth = "";

        private string _soundsinglebarheight = "";

        private string _soundsinglebarspacing = "";

        private string _soundheightdiffbetweenbars = "";

        /// <summary>
        /// This Selected_Color differs from Main_Bar_Text_Selected_Color in Main Menu Appearance
        /// Options.
        /// </summary>
        private string _soundselectedcolor = "";

        private string _sounddisabledcolor = "";

        // Sound Menu Music Player

        private string _soundspacebetweenbarbitmap = "";
        /// <summary>
        /// Still written to SubMenu Sound Control Appearance Options, like the block above.
        /// </summary>

        private string _sounddistancetosoundlevel = "";

        /// <summary>
        /// Music_Player_Volume_Level is distinct from the video player's Video_Player_Volume_Level.
        /// </summary>
        private string _soundmusicplayervolumelevel = "";

        #endregion

        #region SubMenu FullScreen Appearance Options

        /// <summary>
        /// The FullScreen region's fields all start as empty strings. Zoom and pan steps are
        /// separate values.
        /// </summary>
        private string _zoomsteps = "";

        private string _pansteps = "";

        /// <summary>
        /// The key is just Margin within SubMenu FullScreen Appearance Options.
        /// </summary>
        private string _fullscreenmargin = "";

        /// <summary>
        /// The Background_Brush key also appears in SubMenu Appearance Options, and the section
        /// decides which one is written.
        /// </summary>
        private string _fullscreenbgbrush = "";

        /// <summary>
        /// Radius_of_Rounded_Corners also appears in SubMenu Appearance Options; this one
        /// belongs to the fullscreen player.
        /// </summary>
        private string _fullscreenradiusroundedcorners = "";

        private string _fullscreenlegendtextfontsize = "";

        private string _fullscreenlegendtextfontcolor = "";

        /// <summary>
        /// The key is Legend_Text_Brush.
        /// </summary>
        private string _fullscreenlegendtextbrush = "";

        /// <summary>
        /// A timer value held as text, with no unit enforced at this level.
        /// </summary>
        private string _fullscreenhelptexttimer = "";

        /// <summary>
        /// The send-keys delay and the set-key delay are two distinct fields.
        /// </summary>
        private string _delaytosendkeys = "";

        private string _setkeydelay = "";

        #endregion

        #region SubMenu Save and Load State Appearance Options

        /// <summary>
        /// The key is Vertical_Distance_Between_Labels, as in other
        /// sections.
        /// </summary>
        private string _saveloadVerticalLabelDist = "";

        /// <summary>
        /// Horizontal and vertical margins for save and load are separate fields, each starting as
        /// "".
        /// </summary>
        private string _saveloadHorizontalMargin = "";

        private string _saveloadVerticalMargin = "";

        /// <summary>
        /// A flag held as text, like the other switches in this class.
        /// </summary>
        private string _saveloadenablescreenshot = "";

        #endregion

        #region SubMenu Change Disc Appearance Options

        /// <summary>
        /// The selected disc effect is held as free text, with no option list built for it in the
        /// constructor.
        /// </summary>
        private string _selecteddisceffect = "";

        private string _usegameartfordisc = "";

        /// <summary>
        /// The change-disc margin is separate from the same-named margins of other sections.
        /// </summary>
        private string _changediscverticalmargin = "";

        /// <summary>
        /// The key is Text_Distance_to_Image.
        /// </summary>
        private string _changedisctextdisttoimage = "";

        private string _changediscsidepadding = "";

        #endregion

        #region SubMenu Videos Appearance Options

        /// <summary>
        /// The supported video list is one string field, not a collection.
        /// </summary>
        private string _supportedvideos = "";

        private string _videosenableloop = "";

        /// <summary>
        /// Seconds for forward and rewind are held as text.
        /// </summary>
        private string _videosecstofforrwd = "";

        /// <summary>
        /// A plain Vertical_Margin key, like those of other
        /// sections.
        /// </summary>
        private string _videoverticalmargin = "";

        /// <summary>
        /// Likewise a plain Horizontal_Margin key.
        /// </summary>
        private string _videohorizontalmargin = "";

        /// <summary>
        /// The video label distance, button velocity, sizes and spacings that follow each have
        /// their own field starting as "".
        /// </summary>
        private string _videovertdistancebetweenlabels = "";

        private string _videobuttongrowvelocity = "";

        private string _videosizeofvideoplayerbuttons = "";

        private string _videospacebetweenvideoplayerbuttons = "";

        private string _videospacebetweenlabelandbuttons = "";

        /// <summary>
        /// This is the video Video_Player_Volume_Level, separate from the music player's.
        /// </summary>
        private string _videosplayervolumelevel = "";

        #endregion

        #region SubMenu HighScore Appearance Options

        /// <summary>
        /// Player name and its highlight color are separate fields.
        /// </summary>
        private string _highlightedplayername = "";

        private string _highscorehlplayerfontcolor = "";

        /// <summary>
        /// The Font_Size key is shared by name with Start and Exit Screen.
        /// </summary>
        private string _highscorefontsize = "";

        /// <summary>
        /// Font_Color is also a Start and Exit Screen key.
        /// </summary>
        private string _highscorefontcolor = "";

        /// <summary>
        /// Title_Font_Color also exists in SubMenu Statistics Appearance Options.
        /// </summary>
        private string _highscoretitlefontcolor = "";

        /// <summary>
        /// Title_Font_Size also exists in SubMenu Statistics Appearance Options.
        /// </summary>
        private string _highscoretitlefontsize = "";

        private string _highscoreselectedfontcolor = "";

        /// <summary>
        /// The superior margin is a text value like the other HighScore fields.
        /// </summary>
        private string _highscoresuperiormargin = "";

        /// <summary>
        /// Full_Screen_Width also exists in SubMenu Statistics Appearance Options.
        /// </summary>
        private string _highscorefullscreenwidth = "";

        #endregion

        #region Start and Exit Screen

        /// <summary>
        /// Loading and exiting texts are separate fields. An empty string here is a value of its
        /// own, distinct from null.
        /// </summary>
        private string _loadingtext = "";

        private string _exitingtext = "";

        /// <summary>
        /// The text margin is kept apart from the font fields that follow.
        /// </summary>
        private string _textmargin = "";

        /// <summary>
        /// The section name is written exactly as Start and Exit Screen.
        /// </summary>
        private string _startexitfont = "";

        private string _startexitfontsize = "";

        private string _startexitfontcolor = "";

        #endregion

        #region SubMenu Appearance Options

        /// <summary>
        /// A plain Width key, scoped only by the SubMenu Appearance Options section.
        /// </summary>
        private string _appearancewidth = "";

        /// <summary>
        /// Height pairs with _appearancewidth, but the two are independent fields.
        /// </summary>
        private string _appearanceheight = "";

        /// <summary>
        /// The Background_Brush key is shared by name with SubMenu FullScreen Appearance Options.
        /// </summary>
        private string _appearancebgbrush = "";

        /// <summary>
        /// Appearance_Delay_in_Milliseconds and Appearance_Duration are separate keys.
        /// </summary>
        private string _appearancedelay = "";

        /// <summary>
        /// The key Top_Right_Chamfer_Size orders its words differently from the property
        /// name.
        /// </summary>
        private string _appearancetoprightchamfersize = "";

        private string _appearanceselectedbrush = "";

        /// <summary>
        /// Selected and disabled brushes are separate text values.
        /// </summary>
        private string _appearancedisabledbrush = "";

        private string _appearancecontentfont = "";

        private string _appearancecontentfontsize = "";

        private string _appearancecontentsmallfontsize = "";

        /// <summary>
        /// The minimum text box width is held as text.
        /// </summary>
        private string _appearancemintextboxwidth = "";

        /// <summary>
        /// Radius_of_Rounded_Corners is shared by name with SubMenu FullScreen Appearance Options.
        /// </summary>
        private string _appearanceradiusroundedcorners = "";

        private string _appearancelabelfont = "";

        private string _appearancelabelfontsize = "";

        /// <summary>
        /// The additional text margin is separate from the label and help font fields around it.
        /// </summary>
        private string _appearanceadditionaltextmargincontour = "";

        private string _appearancehelpfont = "";

        private string _appearancehelpfontsize = "";

        /// <summary>
        /// Duration is kept apart from _appearancedelay, even though both describe the appearance
        /// timing.
        /// </summary>
        private string _appearanceduration = "";

        #endregion

        #region SubMenu Artwork Appearance Options

        /// <summary>
        /// The artwork layout fields start as "", unlike the guides and history fields below.
        /// </summary>
        private string _artworkverticalmargin = "";

        private string _artworkhorizontalmargin = "";

        private string _artworkselectedbrush = "";

        private string _artworkvertdistancebetweenlabels = "";

        /// <summary>
        /// Horizontal_Distance_Between_Labels_and_Pages is also used by Guides, History and Controller.
        /// </summary>
        private string _artworkhorizdistbetweenlabelspages = "";

        private string _artworkhorizdistbetweenpages = "";

        /// <summary>
        /// The page number color is text, passed through with no color parsing.
        /// </summary>
        private string _artworkpagenumberfontcolor = "";

        #endregion

        #region SubMenu Guides Appearance Options

        /// <summary>
        /// Guides fields have no initializer and so start as null. The artwork, statistics and
        /// controller fields around them start as "", so any code that compares or concatenates
        /// these values has to allow for both.
        /// </summary>
        private string _guidesverticalmargin;

        private string _guideshorizontalmargin;

        /// <summary>
        /// Selected_Brush scoped to SubMenu Guides Appearance Options.
        /// </summary>
        private string _guidesselectedbrush;

        private string _guidesverticaldistbetweenlabels;

        private string _guideshorizontaldistbetweenlabelspages;

        private string _guideshorizontaldistbetweenpages;

        private string _guidespagenrfontcolor;

        #endregion

        #region SubMenu History Appearance Options

        /// <summary>
        /// History fields also start as null, like the guides fields.
        /// </summary>
        private string _historyverticalmargin;

        private string _historyhorizontalmargin;

        /// <summary>
        /// The pages distance; History also has a Horizontal_Distance_Between_Labels_and_Pages
        /// key.
        /// </summary>
        private string _historyhorizontaldistancebetweenpages;

        /// <summary>
        /// The history selected brush is separate from the same-named fields of the other sections.
        /// </summary>
        private string _historyselectedbrush;

        private string _historyverticaldistancebetweenlabels;

        /// <summary>
        /// Despite the property name, the key is Horizontal_Distance_Between_Labels_and_Pages, as
        /// in the other sections.
        /// </summary>
        private string _historyverticaldistancebetweenlabelsandpages;

        /// <summary>
        /// Last history field, also null until assigned.
        /// </summary>
        private string _historypagenumberfontcolor;

        #endregion

        #region SubMenu Statistics Appearance Options

        /// <summary>
        /// SubMenu Statistics Appearance Options shares Vertical_Margin and Horizontal_Margin names with other
        /// sections.
        /// </summary>
        private string _statsverticalmargin = "";

        /// <summary>
        /// Starts as "", like the other statistics fields.
        /// </summary>
        private string _statshorizontalmargin = "";

        /// <summary>
        /// Title_Font_Size also exists in SubMenu HighScore Appearance Options.
        /// </summary>
        private string _statstitlefontsize = "";

        /// <summary>
        /// Title_Font_Color also exists in SubMenu HighScore Appearance Options.
        /// </summary>
        private string _statstitlefontcolor = "";

        /// <summary>
        /// The table font size is separate from the title font size and color above.
        /// </summary>
        private string _statstablefontsize = "";

        private string _statsverticaldistbetweenlabels = "";

        private string _statsverticaldistbetweentablelines = "";

        private string _statsdistbetweenlabelsandtable = "";

        /// <summary>
        /// Full_Screen_Width also exists in SubMenu HighScore Appearance Options.
        /// </summary>
        private string _statsfullscreenwidth = "";

        #endregion

        #region SubMenu Controller Appearance Options

        /// <summary>
        /// Controller layout fields start as "". Margins, label distances and page values mirror
        /// those of the artwork section but are held separately.
        /// </summary>
        private string _controllerverticalmargin = "";

        private string _controllerhorizontalmargin = "";

        private string _controllerselectedbrush = "";

        private string _controllerverticaldistbetweenlabels = "";

        private string _controllerhorizontaldistbetweenlabelspages = "";

        private string _controllerhorizontaldistbetweenpages = "";

        private string _controllerpagenumberfontcolor = "";

        /// <summary>
        /// Banner height and the distances between buttons and banners are each their own text
        /// field.
        /// </summary>
        private string _controllerbannerheight = "";

        private string _controllerverticaldistancebetweenbuttons = "";

        private string _controllerverticaldistancebetweenbanners = "";

        /// <summary>
        /// The property abbreviates the key Horizontal_Distance_Between_Controller_Banner_Elements.
        /// </summary>
        private string _controllerhorizdistcontrollerbanner = "";

        /// <summary>
        /// The key spells out Selected_Controller_Banner_Displacement in full.
        /// </summary>
        private string _controllerselectedcontbannerdisplacement = "";

        #endregion

        #region SubMenu Settings Appearance Options

        /// <summary>
        /// The key is Vertical_Distance_Between_Labels, the form used in other menu sections.
        /// </summary>
        private string _settingsverticaldistancelabels = "";

        /// <summary>
        /// The settings margins start as "", like the other fields in this region.
        /// </summary>
        private string _settingshorizontalmargin = "";

        private string _settingsverticalmargin = "";

        /// <summary>
        /// The only font size key in SubMenu Settings Appearance Options. The appearance font sizes
        /// are in SubMenu Appearance Options.
        /// </summary>
        private string _settingsoptionfontsize = "";

        #endregion

        /// <summary>
        /// Raised once for each accepted change, named after the property. Null or unchanged
        /// assignments raise nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property name exactly, case included, because listeners
        /// such as data bindings compare against it. Every call in this class passes a literal that
        /// matches its own property.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null and nothing happens, so setters behave the
            // same whether or not anything is listening.
            if (PropertyChanged != null)
            {
                // The sender is this instance, so a handler can read the changed property from it
                // straight away.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }

}
