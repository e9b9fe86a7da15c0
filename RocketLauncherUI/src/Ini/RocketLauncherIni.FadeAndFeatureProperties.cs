using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        #region Fade tab get/set

        /// <summary>
        /// Every setter in this file has the same shape: reject null, skip when unchanged, write
        /// the key straight to the INI file, then raise PropertyChanged. Nothing here buffers the
        /// value, so each accepted assignment is one write to whichever file inif currently points
        /// at.
        /// </summary>
        public string faderomtext1options
        {
            get { return _faderomtext1options; }
            // The name passed to NotifyPropertyChanged must equal the property name exactly,
            // including case. WPF ignores a notification whose name matches no bound property, so
            // a mismatch leaves the view stale without any error.
            set
            {
                // A null assignment is ignored, so a binding can never push null into the file. An
                // empty string passes this check and is written as an empty value. The comparison
                // is ordinal and case-sensitive, so replacing "left" with "Left" counts as a
                // change and is saved.
                if (value != null && _faderomtext1options != value)
                {
                    // The field must be set before the write, because the write reads the value
                    // back through the getter. Swapping these two lines would save the previous
                    // value instead of the new one.
                    _faderomtext1options = value;
                    // The value is written exactly as given. Numeric settings such as sizes,
                    // offsets and durations are kept as text and are not parsed or range-checked
                    // here. The write comes before the notification, so bound views react only
                    // after the new value has been handed to the INI file.
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_1_Options", faderomtext1options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderomtext1options");
                }
            }
        }

        public string faderomtext2options
        {
            get { return _faderomtext2options; }
            set
            {
                if (value != null && _faderomtext2options != value)
                {
                    _faderomtext2options = value;
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_2_Options", faderomtext2options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderomtext2options");
                }
            }
        }

        public string faderomtext3options
        {
            get { return _faderomtext3options; }
            set
            {
                if (value != null && _faderomtext3options != value)
                {
                    _faderomtext3options = value;
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_3_Options", faderomtext3options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderomtext3options");
                }
            }
        }

        public string faderomtext4options
        {
            get { return _faderomtext4options; }
            set
            {
                if (value != null && _faderomtext4options != value)
                {
                    _faderomtext4options = value;
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_4_Options", faderomtext4options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderomtext4options");
                }
            }
        }

        public string faderomtext5options
        {
            get { return _faderomtext5options; }
            set
            {
                if (value != null && _faderomtext5options != value)
                {
                    _faderomtext5options = value;
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_5_Options", faderomtext5options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderomtext5options");
                }
            }
        }

        public string faderomtext6options
        {
            get { return _faderomtext6options; }
            set
            {
                if (value != null && _faderomtext6options != value)
                {
                    _faderomtext6options = value;
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_6_Options", faderomtext6options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderomtext6options");
                }
            }
        }

        public string faderomtext7options
        {
            get { return _faderomtext7options; }
            set
            {
                if (value != null && _faderomtext7options != value)
                {
                    _faderomtext7options = value;
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_7_Options", faderomtext7options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderomtext7options");
                }
            }
        }

        public string faderominfoorder
        {
            get { return _faderominfoorder; }
            set
            {
                if (value != null && _faderominfoorder != value)
                {
                    _faderominfoorder = value;
                    inif.IniWriteValue("Fade", "Fade_Rom_Info_Order", faderominfoorder);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("faderominfoorder");
                }
            }
        }

        public string fadestatsnrtimesplayed
        {
            get { return _fadestatsnrtimesplayed; }
            set
            {
                if (value != null && _fadestatsnrtimesplayed != value)
                {
                    _fadestatsnrtimesplayed = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Number_of_Times_Played", fadestatsnrtimesplayed);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsnrtimesplayed");
                }
            }
        }

        /// <summary>
        /// The property names here say "timesplayed", but the keys from this one on say
        /// "Time_Played"; only the first key, Fade_Stats_Number_of_Times_Played, uses "Times".
        /// Search by the key string when tracing a setting in the file.
        /// </summary>
        public string fadestatslasttimesplayed
        {
            get { return _fadestatslasttimesplayed; }
            set
            {
                if (value != null && _fadestatslasttimesplayed != value)
                {
                    _fadestatslasttimesplayed = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Last_Time_Played", fadestatslasttimesplayed);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatslasttimesplayed");
                }
            }
        }

        public string fadestatsaveragetimesplayed
        {
            get { return _fadestatsaveragetimesplayed; }
            set
            {
                if (value != null && _fadestatsaveragetimesplayed != value)
                {
                    _fadestatsaveragetimesplayed = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Average_Time_Played", fadestatsaveragetimesplayed);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsaveragetimesplayed");
                }
            }
        }

        public string fadestatstotaltimesplayed
        {
            get { return _fadestatstotaltimesplayed; }
            set
            {
                if (value != null && _fadestatstotaltimesplayed != value)
                {
                    _fadestatstotaltimesplayed = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Total_Time_Played", fadestatstotaltimesplayed);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatstotaltimesplayed");
                }
            }
        }

        public string fadestatssystemtotalplayedtime
        {
            get { return _fadestatssystemtotalplayedtime; }
            set
            {
                if (value != null && _fadestatssystemtotalplayedtime != value)
                {
                    _fadestatssystemtotalplayedtime = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_System_Total_Played_Time", fadestatssystemtotalplayedtime);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatssystemtotalplayedtime");
                }
            }
        }

        /// <summary>
        /// The word order differs from the system key above. This one is Total_Global_Played_Time,
        /// while the system key is System_Total_Played_Time.
        /// </summary>
        public string fadestatstotalglobalplayedtime
        {
            get { return _fadestatstotalglobalplayedtime; }
            set
            {
                if (value != null && _fadestatstotalglobalplayedtime != value)
                {
                    _fadestatstotalglobalplayedtime = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Total_Global_Played_Time", fadestatstotalglobalplayedtime);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatstotalglobalplayedtime");
                }
            }
        }

        public string fadestatsinfoorder
        {
            get { return _fadestatsinfoorder; }
            set
            {
                if (value != null && _fadestatsinfoorder != value)
                {
                    _fadestatsinfoorder = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Order", fadestatsinfoorder);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfoorder");
                }
            }
        }

        public string fadestatsinfotextplacement
        {
            get { return _fadestatsinfotextplacement; }
            set
            {
                if (value != null && _fadestatsinfotextplacement != value)
                {
                    _fadestatsinfotextplacement = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_Placement", fadestatsinfotextplacement);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotextplacement");
                }
            }
        }

        public string fadestatsinfotextmargin
        {
            get { return _fadestatsinfotextmargin; }
            set
            {
                if (value != null && _fadestatsinfotextmargin != value)
                {
                    _fadestatsinfotextmargin = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_Margin", fadestatsinfotextmargin);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotextmargin");
                }
            }
        }

        public string fadestatsinfotext1options
        {
            get { return _fadestatsinfotext1options; }
            set
            {
                if (value != null && _fadestatsinfotext1options != value)
                {
                    _fadestatsinfotext1options = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_1_Options", fadestatsinfotext1options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotext1options");
                }
            }
        }

        public string fadestatsinfotext2options
        {
            get { return _fadestatsinfotext2options; }
            set
            {
                if (value != null && _fadestatsinfotext2options != value)
                {
                    _fadestatsinfotext2options = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_2_Options", fadestatsinfotext2options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotext2options");
                }
            }
        }

        public string fadestatsinfotext3options
        {
            get { return _fadestatsinfotext3options; }
            set
            {
                if (value != null && _fadestatsinfotext3options != value)
                {
                    _fadestatsinfotext3options = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_3_Options", fadestatsinfotext3options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotext3options");
                }
            }
        }

        public string fadestatsinfotext4options
        {
            get { return _fadestatsinfotext4options; }
            set
            {
                if (value != null && _fadestatsinfotext4options != value)
                {
                    _fadestatsinfotext4options = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_4_Options", fadestatsinfotext4options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotext4options");
                }
            }
        }

        public string fadestatsinfotext5options
        {
            get { return _fadestatsinfotext5options; }
            set
            {
                if (value != null && _fadestatsinfotext5options != value)
                {
                    _fadestatsinfotext5options = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_5_Options", fadestatsinfotext5options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotext5options");
                }
            }
        }

        public string fadestatsinfotext6options
        {
            get { return _fadestatsinfotext6options; }
            set
            {
                if (value != null && _fadestatsinfotext6options != value)
                {
                    _fadestatsinfotext6options = value;
                    inif.IniWriteValue("Fade", "Fade_Stats_Info_Text_6_Options", fadestatsinfotext6options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadestatsinfotext6options");
                }
            }
        }

        // NOTE: Now that base options are available in the UI Theme AND Ini Options tabs this value is no longer 
        // being used in RocketLauncherUI UNLESS the user is using an older 4BS version. We are keeping it here so
        // that it doesn't get deleted from their config files. We do NOT want to delete this value in case a user
        // goes back to using 4BS.
        public string fadebaseresolutionwidth
        {
            get { return _fadebaseresolutionwidth; }
            set
            {
                if (value != null && _fadebaseresolutionwidth != value)
                {
                    _fadebaseresolutionwidth = value;
                    inif.IniWriteValue("Fade", "Fade_Base_Resolution_Width", fadebaseresolutionwidth);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadebaseresolutionwidth");
                }
            }
        }

        // NOTE: Now that base options are available in the UI Theme AND Ini Options tabs this value is no longer 
        // being used in RocketLauncherUI UNLESS the user is using an older 4BS version. We are keeping it here so
        // that it doesn't get deleted from their config files. We do NOT want to delete this value in case a user
        // goes back to using 4BS.
        public string fadebaseresolutionheight
        {
            get { return _fadebaseresolutionheight; }
            set
            {
                if (value != null && _fadebaseresolutionheight != value)
                {
                    _fadebaseresolutionheight = value;
                    inif.IniWriteValue("Fade", "Fade_Base_Resolution_Height", fadebaseresolutionheight);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadebaseresolutionheight");
                }
            }
        }

        // Extra texts are not yet supported in the UI
        public string fadetext3
        {
            get { return _fadetext3; }
            set
            {
                if (value != null && _fadetext3 != value)
                {
                    _fadetext3 = value;
                    inif.IniWriteValue("Fade", "Fade_Text_3", fadetext3);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadetext3");
                }
            }
        }

        // Extra texts are not yet supported in the UI
        public string fadetext4
        {
            get { return _fadetext4; }
            set
            {
                if (value != null && _fadetext4 != value)
                {
                    _fadetext4 = value;
                    inif.IniWriteValue("Fade", "Fade_Text_4", fadetext4);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadetext4");
                }
            }
        }

        public string fadeextractiontime
        {
            get { return _fadeextractiontime; }
            set
            {
                if (value != null && _fadeextractiontime != value)
                {
                    _fadeextractiontime = value;
                    inif.IniWriteValue("Fade", "Fade_Extraction_Time", fadeextractiontime);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadeextractiontime");
                }
            }
        }

        /// <summary>
        /// The upper-case X and Y suffixes are part of the property names. Bindings and the
        /// notification strings must use fadeextractiontimetextX and fadeextractiontimetextY
        /// exactly.
        /// </summary>
        public string fadeextractiontimetextX
        {
            get { return _fadeextractiontimetextX; }
            set
            {
                if (value != null && _fadeextractiontimetextX != value)
                {
                    _fadeextractiontimetextX = value;
                    inif.IniWriteValue("Fade", "Fade_Extraction_Time_Text_X", fadeextractiontimetextX);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadeextractiontimetextX");
                }
            }
        }

        public string fadeextractiontimetextY
        {
            get { return _fadeextractiontimetextY; }
            set
            {
                if (value != null && _fadeextractiontimetextY != value)
                {
                    _fadeextractiontimetextY = value;
                    inif.IniWriteValue("Fade", "Fade_Extraction_Time_Text_Y", fadeextractiontimetextY);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadeextractiontimetextY");
                }
            }
        }

        public string fadeextractiontimetextoptions
        {
            get { return _fadeextractiontimetextoptions; }
            set
            {
                if (value != null && _fadeextractiontimetextoptions != value)
                {
                    _fadeextractiontimetextoptions = value;
                    inif.IniWriteValue("Fade", "Fade_Extraction_Time_Text_Options", fadeextractiontimetextoptions);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadeextractiontimetextoptions");
                }
            }
        }

        public string fadeprogressduration
        {
            get { return _fadeprogressduration; }
            set
            {
                if (value != null && _fadeprogressduration != value)
                {
                    _fadeprogressduration = value;
                    inif.IniWriteValue("Fade", "Fade_Progress_Duration", fadeprogressduration);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadeprogressduration");
                }
            }
        }

        public string fademuteemulator
        {
            get { return _fademuteemulator; }
            set
            {
                if (value != null && _fademuteemulator != value)
                {
                    _fademuteemulator = value;
                    inif.IniWriteValue("Fade", "Fade_Mute_Emulator", fademuteemulator);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fademuteemulator");
                }
            }
        }

        public string fadeusebackgrounds
        {
            get { return _fadeusebackgrounds; }
            set
            {
                if (value != null && _fadeusebackgrounds != value)
                {
                    _fadeusebackgrounds = value;
                    inif.IniWriteValue("Fade", "Fade_Use_Backgrounds", fadeusebackgrounds);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadeusebackgrounds");
                }
            }
        }

        public string fadelayer2W
        {
            get { return _fadelayer2W; }
            set
            {
                if (value != null && _fadelayer2W != value)
                {
                    _fadelayer2W = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_2_W", fadelayer2W);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer2W");
                }
            }
        }

        public string fadelayer2H
        {
            get { return _fadelayer2H; }
            set
            {
                if (value != null && _fadelayer2H != value)
                {
                    _fadelayer2H = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_2_H", fadelayer2H);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer2H");
                }
            }
        }

        public string fadelayer3W
        {
            get { return _fadelayer3W; }
            set
            {
                if (value != null && _fadelayer3W != value)
                {
                    _fadelayer3W = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_3_W", fadelayer3W);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer3W");
                }
            }
        }

        public string fadelayer3H
        {
            get { return _fadelayer3H; }
            set
            {
                if (value != null && _fadelayer3H != value)
                {
                    _fadelayer3H = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_3_H", fadelayer3H);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer3H");
                }
            }
        }

        /// <summary>
        /// Layer 3 has two size pairs, this static one and fadelayer3W/H. Layers 2 and 4 have only
        /// one pair each, so the two layer 3 pairs are separate keys and are saved independently.
        /// </summary>
        public string fadelayer3staticW
        {
            get { return _fadelayer3staticW; }
            set
            {
                if (value != null && _fadelayer3staticW != value)
                {
                    _fadelayer3staticW = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_3_Static_W", fadelayer3staticW);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer3staticW");
                }
            }
        }

        public string fadelayer3staticH
        {
            get { return _fadelayer3staticH; }
            set
            {
                if (value != null && _fadelayer3staticH != value)
                {
                    _fadelayer3staticH = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_3_Static_H", fadelayer3staticH);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer3staticH");
                }
            }
        }

        public string fadelayer4W
        {
            get { return _fadelayer4W; }
            set
            {
                if (value != null && _fadelayer4W != value)
                {
                    _fadelayer4W = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_4_W", fadelayer4W);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer4W");
                }
            }
        }

        public string fadelayer4H
        {
            get { return _fadelayer4H; }
            set
            {
                if (value != null && _fadelayer4H != value)
                {
                    _fadelayer4H = value;
                    inif.IniWriteValue("Fade", "Fade_Layer_4_H", fadelayer4H);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadelayer4H");
                }
            }
        }

        public string fadeclickthrough
        {
            get { return _fadeclickthrough; }
            set
            {
                if (value != null && _fadeclickthrough != value)
                {
                    _fadeclickthrough = value;
                    inif.IniWriteValue("Fade", "Fade_Click_Through", fadeclickthrough);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadeclickthrough");
                }
            }
        }

        public string fadesounds
        {
            get { return _fadesounds; }
            set
            {
                if (value != null && _fadesounds != value)
                {
                    _fadesounds = value;
                    inif.IniWriteValue("Fade", "Fade_Sounds", fadesounds);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fadesounds");
                }
            }
        }

        /// <summary>
        /// The key keeps the digit as written, Fade_7z_Progress_Mode, so the property and key names
        /// line up only after the "fade" prefix.
        /// </summary>
        public string fade7zprogressmode
        {
            get { return _fade7zprogressmode; }
            set
            {
                if (value != null && _fade7zprogressmode != value)
                {
                    _fade7zprogressmode = value;
                    inif.IniWriteValue("Fade", "Fade_7z_Progress_Mode", fade7zprogressmode);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("fade7zprogressmode");
                }
            }
        }
        #endregion

        #region Special Features tab get/set

        /// <summary>
        /// The keys from here on go to several sections: Keymapper, VJoy, Pause, MultiGame,
        /// LEDBlinky, Ultimarc, Keyboard Encoder and Shader. All of them are in the single file
        /// chosen by setFilename, so the global file and each per-system file hold their own
        /// copies.
        /// </summary>
        public string keymapperenabled
        {
            get { return _keymapperenabled; }
            set
            {
                if (value != null && _keymapperenabled != value)
                {
                    _keymapperenabled = value;
                    inif.IniWriteValue("Keymapper", "Keymapper_Enabled", keymapperenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("keymapperenabled");
                }
            }
        }

        public string keymapper
        {
            get { return _keymapper; }
            set
            {
                if (value != null && _keymapper != value)
                {
                    _keymapper = value;
                    // The key is written for every system, but the static below is refreshed only
                    // while the global file is being edited. Changing a per-system keymapper
                    // leaves BaseWindow.global_keymapper as it was.
                    inif.IniWriteValue("Keymapper", "Keymapper", keymapper);
                    // Update global keymapper static variable for other Forms to access in Global mode
                    if (isGlobalSystem())
                    {
                        // Only the shared static falls back: a blank or whitespace-only value
                        // becomes "ahk" there, while the file keeps the blank value just written.
                        // A non-blank value is copied untrimmed, so " ahk " keeps its spaces in
                        // both places. Trim cannot throw here because null was rejected above.
                        BaseWindow.global_keymapper = value.Trim().Length == 0 ? "ahk" : keymapper;
                    }
                    // Update the property window if it matches the current property 
                    NotifyPropertyChanged("keymapper");
                }
            }
        }

        public string keymapper_ahk_method
        {
            get { return _keymapper_ahk_method; }
            set
            {
                if (value != null && _keymapper_ahk_method != value)
                {
                    _keymapper_ahk_method = value;
                    inif.IniWriteValue("Keymapper", "Keymapper_AHK_Method", keymapper_ahk_method);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("keymapper_ahk_method");
                }
            }
        }

        /// <summary>
        /// The JoyIDs keys live in the Keymapper section, not in a section of their own.
        /// </summary>
        public string joyidsenabled
        {
            get { return _joyidsenabled; }
            set
            {
                if (value != null && _joyidsenabled != value)
                {
                    _joyidsenabled = value;
                    inif.IniWriteValue("Keymapper", "JoyIDs_Enabled", joyidsenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("joyidsenabled");
                }
            }
        }

        public string joyidspreferredcontrollers
        {
            get { return _joyidspreferredcontrollers; }
            set
            {
                if (value != null && _joyidspreferredcontrollers != value)
                {
                    _joyidspreferredcontrollers = value;
                    inif.IniWriteValue("Keymapper", "JoyIDs_Preferred_Controllers", joyidspreferredcontrollers);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("joyidspreferredcontrollers");
                }
            }
        }

        public string joyidspreferredcontrollersonexit
        {
            get { return _joyidspreferredcontrollersonexit; }
            set
            {
                if (value != null && _joyidspreferredcontrollersonexit != value)
                {
                    _joyidspreferredcontrollersonexit = value;
                    inif.IniWriteValue("Keymapper", "JoyIDs_Preferred_Controllers_On_Exit", joyidspreferredcontrollersonexit);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("joyidspreferredcontrollersonexit");
                }
            }
        }

        public string vjoyenabled
        {
            get { return _vjoyenabled; }
            set
            {
                if (value != null && _vjoyenabled != value)
                {
                    _vjoyenabled = value;
                    inif.IniWriteValue("VJoy", "VJoy_Enabled", vjoyenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("vjoyenabled");
                }
            }
        }

        public string pauseenabled
        {
            get { return _pauseenabled; }
            set
            {
                if (value != null && _pauseenabled != value)
                {
                    _pauseenabled = value;
                    inif.IniWriteValue("Pause", "Pause_Enabled", pauseenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("pauseenabled");
                }
            }
        }

        public string mgenabled
        {
            get { return _mgenabled; }
            set
            {
                if (value != null && _mgenabled != value)
                {
                    _mgenabled = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Enabled", mgenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgenabled");
                }
            }
        }

        public string mgbackgroundcolor
        {
            get { return _mgbackgroundcolor; }
            set
            {
                if (value != null && _mgbackgroundcolor != value)
                {
                    _mgbackgroundcolor = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Background_Color", mgbackgroundcolor);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgbackgroundcolor");
                }
            }
        }

        public string mgsidepadding
        {
            get { return _mgsidepadding; }
            set
            {
                if (value != null && _mgsidepadding != value)
                {
                    _mgsidepadding = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Side_Padding", mgsidepadding);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgsidepadding");
                }
            }
        }

        /// <summary>
        /// The capital Y is part of the property name, and bindings must match it exactly. The key
        /// is MultiGame_Y_Offset.
        /// </summary>
        public string mgYoffset
        {
            get { return _mgYoffset; }
            set
            {
                if (value != null && _mgYoffset != value)
                {
                    _mgYoffset = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Y_Offset", mgYoffset);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgYoffset");
                }
            }
        }

        public string mgfont
        {
            get { return _mgfont; }
            set
            {
                if (value != null && _mgfont != value)
                {
                    _mgfont = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Font", mgfont);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgfont");
                }
            }
        }

        public string mgtext1options
        {
            get { return _mgtext1options; }
            set
            {
                if (value != null && _mgtext1options != value)
                {
                    _mgtext1options = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Text_1_Options", mgtext1options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgtext1options");
                }
            }
        }

        public string mgtext1text
        {
            get { return _mgtext1text; }
            set
            {
                if (value != null && _mgtext1text != value)
                {
                    _mgtext1text = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Text_1_Text", mgtext1text);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgtext1text");
                }
            }
        }

        public string mgtext2options
        {
            get { return _mgtext2options; }
            set
            {
                if (value != null && _mgtext2options != value)
                {
                    _mgtext2options = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Text_2_Options", mgtext2options);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgtext2options");
                }
            }
        }

        public string mgtext2offset
        {
            get { return _mgtext2offset; }
            set
            {
                if (value != null && _mgtext2offset != value)
                {
                    _mgtext2offset = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Text_2_Offset", mgtext2offset);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgtext2offset");
                }
            }
        }

        public string mgusesound
        {
            get { return _mgusesound; }
            set
            {
                if (value != null && _mgusesound != value)
                {
                    _mgusesound = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Use_Sound", mgusesound);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgusesound");
                }
            }
        }

        public string mgsoundfrequency
        {
            get { return _mgsoundfrequency; }
            set
            {
                if (value != null && _mgsoundfrequency != value)
                {
                    _mgsoundfrequency = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Sound_Frequency", mgsoundfrequency);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgsoundfrequency");
                }
            }
        }

        public string mgexiteffect
        {
            get { return _mgexiteffect; }
            set
            {
                if (value != null && _mgexiteffect != value)
                {
                    _mgexiteffect = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Exit_Effect", mgexiteffect);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgexiteffect");
                }
            }
        }

        public string mgselectedeffect
        {
            get { return _mgselectedeffect; }
            set
            {
                if (value != null && _mgselectedeffect != value)
                {
                    _mgselectedeffect = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Selected_Effect", mgselectedeffect);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgselectedeffect");
                }
            }
        }

        public string mgusegameart
        {
            get { return _mgusegameart; }
            set
            {
                if (value != null && _mgusegameart != value)
                {
                    _mgusegameart = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Use_Game_Art", mgusegameart);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgusegameart");
                }
            }
        }

        // NOTE: Now that base options are available in the UI Theme AND Ini Options tabs this value is no longer 
        // being used in RocketLauncherUI UNLESS the user is using an older 4BS version. We are keeping it here so
        // that it doesn't get deleted from their config files. We do NOT want to delete this value in case a user
        // goes back to using 4BS.
        public string mgonlaunch
        {
            get { return _mgonlaunch; }
            set
            {
                if (value != null && _mgonlaunch != value)
                {
                    _mgonlaunch = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_On_Launch", mgonlaunch);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgonlaunch");
                }
            }
        }

        // NOTE: Now that base options are available in the UI Theme AND Ini Options tabs this value is no longer 
        // being used in RocketLauncherUI UNLESS the user is using an older 4BS version. We are keeping it here so
        // that it doesn't get deleted from their config files. We do NOT want to delete this value in case a user
        // goes back to using 4BS.
        public string mgbaseresolutionwidth
        {
            get { return _mgbaseresolutionwidth; }
            set
            {
                if (value != null && _mgbaseresolutionwidth != value)
                {
                    _mgbaseresolutionwidth = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Base_Resolution_Width", mgbaseresolutionwidth);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgbaseresolutionwidth");
                }
            }
        }

        // NOTE: Now that base options are available in the UI Theme AND Ini Options tabs this value is no longer 
        // being used in RocketLauncherUI UNLESS the user is using an older 4BS version. We are keeping it here so
        // that it doesn't get deleted from their config files. We do NOT want to delete this value in case a user
        // goes back to using 4BS.
        public string mgbaseresolutionheight
        {
            get { return _mgbaseresolutionheight; }
            set
            {
                if (value != null && _mgbaseresolutionheight != value)
                {
                    _mgbaseresolutionheight = value;
                    inif.IniWriteValue("MultiGame", "MultiGame_Base_Resolution_Height", mgbaseresolutionheight);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("mgbaseresolutionheight");
                }
            }
        }

        public string ledblinkyenabled
        {
            get { return _ledblinkyenabled; }
            set
            {
                if (value != null && _ledblinkyenabled != value)
                {
                    _ledblinkyenabled = value;
                    inif.IniWriteValue("LEDBlinky", "LEDBlinky_Enabled", ledblinkyenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("ledblinkyenabled");
                }
            }
        }

        public string ledblinkysystemname
        {
            get { return _ledblinkysystemname; }
            set
            {
                if (value != null && _ledblinkysystemname != value)
                {
                    _ledblinkysystemname = value;
                    inif.IniWriteValue("LEDBlinky", "LEDBlinky_System_Name", ledblinkysystemname);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("ledblinkysystemname");
                }
            }
        }

        /// <summary>
        /// The ServoStik and UltraMap keys are stored under the section "Ultimarc", which differs
        /// from the property names.
        /// </summary>
        public string servostikenabled
        {
            get { return _servostikenabled; }
            set
            {
                if (value != null && _servostikenabled != value)
                {
                    _servostikenabled = value;
                    inif.IniWriteValue("Ultimarc", "ServoStik_Enabled", servostikenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("servostikenabled");
                }
            }
        }

        public string servostikexitmode
        {
            get { return _servostikexitmode; }
            set
            {
                if (value != null && _servostikexitmode != value)
                {
                    _servostikexitmode = value;
                    inif.IniWriteValue("Ultimarc", "ServoStik_Exit_Mode", servostikexitmode);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("servostikexitmode");
                }
            }
        }

        public string ultramapenabled
        {
            get { return _ultramapenabled; }
            set
            {
                if (value != null && _ultramapenabled != value)
                {
                    _ultramapenabled = value;
                    inif.IniWriteValue("Ultimarc", "UltraMap_Enabled", ultramapenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("ultramapenabled");
                }
            }
        }

        /// <summary>
        /// The section name contains a space, "Keyboard Encoder", and is passed through exactly as
        /// written.
        /// </summary>
        public string keyboardencoderenabled
        {
            get { return _keyboardencoderenabled; }
            set
            {
                if (value != null && _keyboardencoderenabled != value)
                {
                    _keyboardencoderenabled = value;
                    inif.IniWriteValue("Keyboard Encoder", "Keyboard_Encoder_Enabled", keyboardencoderenabled);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("keyboardencoderenabled");
                }
            }
        }

        public string keyboardencoder
        {
            get { return _keyboardencoder; }
            set
            {
                if (value != null && _keyboardencoder != value)
                {
                    _keyboardencoder = value;
                    inif.IniWriteValue("Keyboard Encoder", "Keyboard_Encoder", keyboardencoder);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("keyboardencoder");
                }
            }
        }

        /// <summary>
        /// Any non-null string is accepted and saved; the setter does not check it against the
        /// entries in shadernames_options.
        /// </summary>
        public string shadername
        {
            get { return _shadername; }
            set
            {
                if (value != null && _shadername != value)
                {
                    _shadername = value;
                    inif.IniWriteValue("Shader", "Shader_Name", shadername);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("shadername");
                }
            }
        }

        /// <summary>
        /// Stored as text like the other values; no numeric range is enforced here.
        /// </summary>
        public string shadertransparency
        {
            get { return _shadertransparency; }
            set
            {
                if (value != null && _shadertransparency != value)
                {
                    _shadertransparency = value;
                    inif.IniWriteValue("Shader", "Shader_Transparency", shadertransparency);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("shadertransparency");
                }
            }
        }

        public string shadercolor
        {
            get { return _shadercolor; }
            set
            {
                if (value != null && _shadercolor != value)
                {
                    _shadercolor = value;
                    inif.IniWriteValue("Shader", "Shader_Color", shadercolor);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("shadercolor");
                }
            }
        }

        public string shaderchangekey
        {
            get { return _shaderchangekey; }
            set
            {
                if (value != null && _shaderchangekey != value)
                {
                    _shaderchangekey = value;
                    inif.IniWriteValue("Shader", "Shader_Change_Key", shaderchangekey);
                    // Update the property window if it matches the current property
                    NotifyPropertyChanged("shaderchangekey");
                }
            }
        }
        #endregion

        /// <summary>
        /// The system name is matched without regard to case, so "Global", "global" and "GLOBAL"
        /// all select the global file. Only the whole word matches; "Global " with a trailing space
        /// does not. systemname must be non-null, since ToUpper is called on it directly.
        /// </summary>
        public bool isGlobalSystem()
        {
            // CompareTo returns 0 only when both strings are equal, so this is a plain equality
            // test on the upper-cased name.
            return systemname.ToUpper().CompareTo("GLOBAL") == 0;
        }

        /// <summary>
        /// Picks the per-system or global INI file, reports it on the splash screen during startup,
        /// opens it, then refreshes the option lists. basefolder and systemname must both be set
        /// before this is called.
        /// </summary>
        private void setFilename()
        {
            // For example, with basefolder "Settings" and systemname "Sys1" this gives
            // "Settings\Sys1\RocketLauncher.ini". With systemname "global" it gives
            // "Settings\Global RocketLauncher.ini". The global file sits directly in basefolder,
            // and the system name is not used as a folder for it.
            filename = isGlobalSystem() ? basefolder + "\\Global RocketLauncher.ini" : basefolder + "\\" + systemname + "\\RocketLauncher.ini";

            // The null test keeps this from failing before the main window exists. Messages are
            // added only while that window reports it is starting, so later switches between
            // systems load without splash output.
            if (BaseWindow.instance != null && BaseWindow.instance.isStarting)
                App.AddSplashMessage("Loading " + filename);

            // The IniFile is replaced only after filename is final. Every setter writes through
            // inif, so from this point on all assignments go to the newly chosen file rather than
            // the previous system's file.
            inif = new IniFile(filename);

            // This runs last, after inif already points at the new file. Anything it assigns
            // through the setters is therefore written to the file just selected.
            fillListOptions();
        }

        /// <summary>
        /// Appends every shader returned by ShaderListing.loadShaders, in the order returned.
        /// Entries already in shadernames_options are kept, so this adds to the list rather than
        /// replacing it.
        /// </summary>
        private void loadShaderNames()
        {
            List<ComboBoxItemString> shaders = ShaderListing.loadShaders();
            // When loadShaders returns an empty list, the loop does nothing and
            // shadernames_options stays as it was.
            foreach (ComboBoxItemString shader in shaders)
            {
                shadernames_options.Add(shader);
            }
        }
    }
}
