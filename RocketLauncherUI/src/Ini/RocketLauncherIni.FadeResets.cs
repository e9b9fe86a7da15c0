/*
 * Resets Fade, Pause and Bezel settings of the loaded ini to their global state. It also copies
 * whole sections, or filtered groups of keys, between the loaded ini (inif) and another ini file
 * on disk. The reset methods ask isGlobalSystem which source to use: if true they read values from
 * the embedded global RocketLauncher ini resource, otherwise they use USE_GLOBAL, and each member
 * is written only when its value differs. The copy methods push every key of one section from inif
 * into a target file, while the load methods pull keys from an existing source file into inif,
 * optionally only keys inif already has. Each load method calls its same-named overload with true
 * once, and only when at least one key was written; the Fade keys are split across three loaders
 * by the lowercase lists fadebar_options and fadeinfo_options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.ComponentModel;
using System.Windows.Shell;

using RocketLauncher.UI.Util;
using RocketLauncher.Properties;
using log4net;

using System.Windows.Controls;

using System.Collections.Concurrent;
using System.Windows.Threading;
using System.ServiceProcess;
using System.Management;

/// <summary>
/// this class creates a new instance of a iniparser and reads all values from the given RocketLauncher.ini-File
/// basically a wrapper for the iniparser
/// </summary>

namespace RocketLauncher.UI.Ini
{
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        #region Fade functions

        /// <summary>
        /// Brings the rom info, font and stats members of the Fade section back to their global
        /// state. The ternary on each line picks the source: the embedded global ini when
        /// isGlobalSystem is true, otherwise USE_GLOBAL. Each current value is compared with
        /// CompareTo and replaced only on a difference, so a member that already holds the target
        /// string is not written again. Every current value must be non-null, because CompareTo is
        /// called on it.
        /// </summary>
        public void resetFadeInfoBaseToGlobal()
        {
            // Queried once and reused for every key below, so all members in one call follow the
            // same branch.
            var isglobal = isGlobalSystem();
            // The parser is built from the embedded resource, not from a file on disk, and only
            // when isglobal is true. Otherwise it stays null and is never dereferenced, because
            // every ternary then yields USE_GLOBAL without touching it. A new parser is created on
            // each call, so nothing is cached between resets.
            IniParser globalinid = isglobal ? new IniParser(FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_RocketLauncher)) : null;
#pragma warning disable 0219
            // Receives each target value inside the CompareTo argument, so the string that was
            // compared is the one assigned. Example: isglobal is false and faderomyear holds a
            // value other than USE_GLOBAL. setting becomes USE_GLOBAL, CompareTo returns nonzero,
            // and faderomyear is set to USE_GLOBAL; a second call then finds them equal and
            // assigns nothing.
            string setting;
            #region Rom Info
            /////////////////
            ///Rom Info
            /////////////////
            if (faderomdescription.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Description") : USE_GLOBAL) != 0) faderomdescription = setting;
            // If GetSetting returns null for a key, string.CompareTo(null) returns a positive
            // value, so the member is set to null.
            if (faderomsysname.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_System_Name") : USE_GLOBAL) != 0) faderomsysname = setting;
            if (faderomyear.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Year") : USE_GLOBAL) != 0) faderomyear = setting;
            if (faderomdeveloper.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Developer") : USE_GLOBAL) != 0) faderomdeveloper = setting;
            if (faderompublisher.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Publisher") : USE_GLOBAL) != 0) faderompublisher = setting;
            if (faderomgenre.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Genre") : USE_GLOBAL) != 0) faderomgenre = setting;
            if (faderomrating.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Rating") : USE_GLOBAL) != 0) faderomrating = setting;
            if (faderomtextplacement.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_Placement") : USE_GLOBAL) != 0) faderomtextplacement = setting;
            if (faderomtextmargin.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_Margin") : USE_GLOBAL) != 0) faderomtextmargin = setting;
            // The rom info block resets text option members 1 to 7; the stats block below stops at
            // 6.
            if (faderomtext1options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_1_Options") : USE_GLOBAL) != 0) faderomtext1options = setting;
            if (faderomtext2options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_2_Options") : USE_GLOBAL) != 0) faderomtext2options = setting;
            if (faderomtext3options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_3_Options") : USE_GLOBAL) != 0) faderomtext3options = setting;
            if (faderomtext4options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_4_Options") : USE_GLOBAL) != 0) faderomtext4options = setting;
            if (faderomtext5options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_5_Options") : USE_GLOBAL) != 0) faderomtext5options = setting;
            if (faderomtext6options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_6_Options") : USE_GLOBAL) != 0) faderomtext6options = setting;
            if (faderomtext7options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Text_7_Options") : USE_GLOBAL) != 0) faderomtext7options = setting;
            // The order string is copied as-is, with no parsing or check of its contents.
            if (faderominfoorder.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Rom_Info_Order") : USE_GLOBAL) != 0) faderominfoorder = setting;
            #endregion

            // Fade_Font sits outside both regions but follows the same compare-then-assign rule.
            if (fadefont.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Font") : USE_GLOBAL) != 0) fadefont = setting;

            #region Stats

            // Stats keys come from the same Fade section of the same parser instance as the rom
            // info keys.
            if (fadestatsnrtimesplayed.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Number_of_Times_Played") : USE_GLOBAL) != 0) fadestatsnrtimesplayed = setting;
            if (fadestatslasttimesplayed.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Last_Time_Played") : USE_GLOBAL) != 0) fadestatslasttimesplayed = setting;
            if (fadestatsaveragetimesplayed.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Average_Time_Played") : USE_GLOBAL) != 0) fadestatsaveragetimesplayed = setting;
            if (fadestatstotaltimesplayed.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Total_Time_Played") : USE_GLOBAL) != 0) fadestatstotaltimesplayed = setting;
            if (fadestatssystemtotalplayedtime.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_System_Total_Played_Time") : USE_GLOBAL) != 0) fadestatssystemtotalplayedtime = setting;
            if (fadestatstotalglobalplayedtime.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Total_Global_Played_Time") : USE_GLOBAL) != 0) fadestatstotalglobalplayedtime = setting;
            if (fadestatsinfoorder.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Order") : USE_GLOBAL) != 0) fadestatsinfoorder = setting;
            if (fadestatsinfotextplacement.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_Placement") : USE_GLOBAL) != 0) fadestatsinfotextplacement = setting;
            if (fadestatsinfotextmargin.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_Margin") : USE_GLOBAL) != 0) fadestatsinfotextmargin = setting;
            if (fadestatsinfotext1options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_1_Options") : USE_GLOBAL) != 0) fadestatsinfotext1options = setting;
            if (fadestatsinfotext2options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_2_Options") : USE_GLOBAL) != 0) fadestatsinfotext2options = setting;
            if (fadestatsinfotext3options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_3_Options") : USE_GLOBAL) != 0) fadestatsinfotext3options = setting;
            if (fadestatsinfotext4options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_4_Options") : USE_GLOBAL) != 0) fadestatsinfotext4options = setting;
            if (fadestatsinfotext5options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_5_Options") : USE_GLOBAL) != 0) fadestatsinfotext5options = setting;
            // Stats text options end at number 6; no seventh stats text member is reset here.
            if (fadestatsinfotext6options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Stats_Info_Text_6_Options") : USE_GLOBAL) != 0) fadestatsinfotext6options = setting;

            #endregion
        }

        /// <summary>
        /// Resets the layer 3, fade bar, fade text, extraction time and progress members of the
        /// Fade section. It uses the same isGlobalSystem branch and compare-then-assign rule as
        /// resetFadeInfoBaseToGlobal. The two methods reset different member sets, and within this
        /// method no line reads a member written by another line.
        /// </summary>
        public void resetFadeBarBaseToGlobal()
        {
            // Same test as in resetFadeInfoBaseToGlobal, repeated so that this method can be
            // called on its own.
            var isglobal = isGlobalSystem();
            // A fresh parser on the embedded global ini, or null when the system is not global.
            // The null is never dereferenced, because every ternary below checks isglobal first.
            IniParser globalinid = isglobal ? new IniParser(FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_RocketLauncher)) : null;

            string setting;

            #region Fade Layer 3
            /////////////////
            ///Fade Layer 3
            /////////////////
            if (fadelayer3aligment.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Alignment") : USE_GLOBAL) != 0) fadelayer3aligment = setting;
            // X and Y stay strings here; no numeric parsing happens during the reset, so whatever
            // text the global ini holds is assigned unchanged.
            if (fadelayer3x.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_X") : USE_GLOBAL) != 0) fadelayer3x = setting;
            if (fadelayer3y.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Y") : USE_GLOBAL) != 0) fadelayer3y = setting;
            if (fadelayer3adjust.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Adjust") : USE_GLOBAL) != 0) fadelayer3adjust = setting;
            if (fadelayer3animation.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Animation") : USE_GLOBAL) != 0) fadelayer3animation = setting;
            if (fadelayer37zanimation.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_7z_Animation") : USE_GLOBAL) != 0) fadelayer37zanimation = setting;
            // Member name and ini key differ here: fadelayer3show7zprog is filled from
            // Fade_Layer_3_Image_Follow_7z_Progress, so searches should use the string literal.
            if (fadelayer3show7zprog.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Image_Follow_7z_Progress") : USE_GLOBAL) != 0) fadelayer3show7zprog = setting;
            if (fadelayer3repeat.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Repeat") : USE_GLOBAL) != 0) fadelayer3repeat = setting;
            // fadelayer37ztype is filled from the key Fade_Layer_3_Type.
            if (fadelayer37ztype.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Type") : USE_GLOBAL) != 0) fadelayer37ztype = setting;
            if (fadelayer3padding.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Padding") : USE_GLOBAL) != 0) fadelayer3padding = setting;
            if (fadelayer3speed.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Speed") : USE_GLOBAL) != 0) fadelayer3speed = setting;
            #endregion
            #region Fade Bar
            /////////////////
            ///Fade Bar
            /////////////////
            if (fadebarwindow.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window") : USE_GLOBAL) != 0) fadebarwindow = setting;
            if (fadebar.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar") : USE_GLOBAL) != 0) fadebar = setting;
            if (fadebarwindowwidth.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window_Width") : USE_GLOBAL) != 0) fadebarwindowwidth = setting;
            if (fadebarwindowheight.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window_Height") : USE_GLOBAL) != 0) fadebarwindowheight = setting;
            if (fadebarwindowradius.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window_Radius") : USE_GLOBAL) != 0) fadebarwindowradius = setting;
            if (fadebarwindowmargin.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window_Margin") : USE_GLOBAL) != 0) fadebarwindowmargin = setting;
            if (fadebarwindowhatchstyle.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window_Hatch_Style") : USE_GLOBAL) != 0) fadebarwindowhatchstyle = setting;
            if (fadebarback.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Back") : USE_GLOBAL) != 0) fadebarback = setting;
            if (fadebarbackcolor.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Back_Color") : USE_GLOBAL) != 0) fadebarbackcolor = setting;
            if (fadebarheight.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Height") : USE_GLOBAL) != 0) fadebarheight = setting;
            if (fadebarradius.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Radius") : USE_GLOBAL) != 0) fadebarradius = setting;
            if (fadebarcolor.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Color") : USE_GLOBAL) != 0) fadebarcolor = setting;
            if (fadebarhatchstyle.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Hatch_Style") : USE_GLOBAL) != 0) fadebarhatchstyle = setting;
            if (fadebarwindowX.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window_X") : USE_GLOBAL) != 0) fadebarwindowX = setting;
            if (fadebarwindowY.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Window_Y") : USE_GLOBAL) != 0) fadebarwindowY = setting;
            if (fadebarpercentagetext.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Percentage_Text") : USE_GLOBAL) != 0) fadebarpercentagetext = setting;
            if (fadebarinfotext.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Info_Text") : USE_GLOBAL) != 0) fadebarinfotext = setting;
            if (fadebarXoffset.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_X_Offset") : USE_GLOBAL) != 0) fadebarXoffset = setting;
            if (fadebarYoffset.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Bar_Y_Offset") : USE_GLOBAL) != 0) fadebarYoffset = setting;
            // Texts 1 and 2 each reset position, options and content; texts 3 and 4 below reset
            // only their content member.
            if (fadetxt1x.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_1_X") : USE_GLOBAL) != 0) fadetxt1x = setting;
            if (fadetxt1y.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_1_Y") : USE_GLOBAL) != 0) fadetxt1y = setting;
            if (fadetxt1options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_1_Options") : USE_GLOBAL) != 0) fadetxt1options = setting;
            if (fadetxt1.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_1") : USE_GLOBAL) != 0) fadetxt1 = setting;
            if (fadetxt2x.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_2_X") : USE_GLOBAL) != 0) fadetxt2x = setting;
            if (fadetxt2y.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_2_Y") : USE_GLOBAL) != 0) fadetxt2y = setting;
            if (fadetxt2options.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_2_Options") : USE_GLOBAL) != 0) fadetxt2options = setting;
            if (fadetxt2.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_2") : USE_GLOBAL) != 0) fadetxt2 = setting;
            // Only the content is reset for texts 3 and 4; this method has no position or option
            // members for them.
            if (fadetext3.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_3") : USE_GLOBAL) != 0) fadetext3 = setting;
            if (fadetext4.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Text_4") : USE_GLOBAL) != 0) fadetext4 = setting;
            // Extraction time has its own text position and options, reset in the following lines
            // with the same rule.
            if (fadeextractiontime.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Extraction_Time") : USE_GLOBAL) != 0) fadeextractiontime = setting;
            if (fadeextractiontimetextX.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Extraction_Time_Text_X") : USE_GLOBAL) != 0) fadeextractiontimetextX = setting;
            if (fadeextractiontimetextY.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Extraction_Time_Text_Y") : USE_GLOBAL) != 0) fadeextractiontimetextY = setting;
            if (fadeextractiontimetextoptions.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Extraction_Time_Text_Options") : USE_GLOBAL) != 0) fadeextractiontimetextoptions = setting;
            if (fadeprogressduration.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Progress_Duration") : USE_GLOBAL) != 0) fadeprogressduration = setting;
            if (fade7zprogressmode.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_7z_Progress_Mode") : USE_GLOBAL) != 0) fade7zprogressmode = setting;
            // These three layer 3 keys are reset in the Fade Bar region, not with the other layer
            // 3 keys. They read from the same Fade section, so the region only groups code.
            if (fadelayer3shadowimgtransparency.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_Shadow_Image_Transparency") : USE_GLOBAL) != 0) fadelayer3shadowimgtransparency = setting;
            if (fadelayer3W.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_W") : USE_GLOBAL) != 0) fadelayer3W = setting;
            if (fadelayer3H.CompareTo(setting = isglobal ? globalinid.GetSetting("Fade", "Fade_Layer_3_H") : USE_GLOBAL) != 0) fadelayer3H = setting;
            #endregion
        }

        /// <summary>
        /// Resets only the pauseenabled member from the Pause_Enabled key of the Pause section, so
        /// pausing can be reset without touching any Fade value. In the non-global case
        /// pauseenabled becomes USE_GLOBAL.
        /// </summary>
        public void resetPauseEnabledToGlobal() {
            var isglobal = isGlobalSystem();
            // The whole global ini resource is parsed even though only one key is read.
            IniParser globalinid = isglobal ? new IniParser(FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_RocketLauncher)) : null;

            string setting;
            #region Pause
            if (pauseenabled.CompareTo(setting = isglobal ? globalinid.GetSetting("Pause", "Pause_Enabled") : USE_GLOBAL) != 0) pauseenabled = setting;
            #endregion
        }
        /// <summary>
        /// Same pattern for Bezel_Enabled in the Bezel section. The instruction-card flag has its
        /// own reset method below, so calling this one leaves bezelICenabled unchanged.
        /// </summary>
        public void resetBezelEnabledToGlobal()
        {
            var isglobal = isGlobalSystem();
            IniParser globalinid = isglobal ? new IniParser(FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_RocketLauncher)) : null;

            string setting;
            #region Bezel
            if (bezelenabled.CompareTo(setting = isglobal ? globalinid.GetSetting("Bezel", "Bezel_Enabled") : USE_GLOBAL) != 0) bezelenabled = setting;
            #endregion

        }

        /// <summary>
        /// Resets Bezel_Instruction_Cards_Enabled from the Bezel section, independently of
        /// resetBezelEnabledToGlobal, so each flag can go back to its global value alone.
        /// </summary>
        public void resetBezelICEnabledToGlobal() {
            var isglobal = isGlobalSystem();
            IniParser globalinid = isglobal ? new IniParser(FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_RocketLauncher)) : null;

            string setting;
            #region Bezel
            if (bezelICenabled.CompareTo(setting = isglobal ? globalinid.GetSetting("Bezel", "Bezel_Instruction_Cards_Enabled") : USE_GLOBAL) != 0) bezelICenabled = setting;
            #endregion
        }

        /// <summary>
        /// Pushes every key of inif's Fade section into the ini named by targetFileName, one key at
        /// a time. Keys in the target that inif lacks are left as they are, since the method only
        /// writes and deletes nothing. Keys present in both take inif's value. Unlike the load
        /// methods, it does not check whether the file exists.
        /// </summary>
        public void copyFadeOptions(string targetFileName) {
            // Only the other file changes, so no reload of this instance follows.
            var otherinid = new IniFile(targetFileName);

            // Fade
            var fade_keys = inif.GetKeys("Fade");
            // Each value is read from inif at the moment it is written, so the target gets the
            // values inif holds during the call.
            foreach (var key in fade_keys) {
                otherinid.IniWriteValue("Fade", key, inif.IniReadValue("Fade", key));
            }

        }

        /// <summary>
        /// Pulls Fade keys from sourceFileName into inif. With onlycopymatching true, a key is
        /// taken only if inif's Fade section already lists it, so no new keys are added. With
        /// false, every source key is written, which adds keys inif lacked. A missing source file
        /// makes the call do nothing and raises no error.
        /// </summary>
        public void loadFullFadeOptions(string sourceFileName, bool onlycopymatching) {
            // Guards every step below: no IniFile is opened and no reload happens for a path that
            // does not exist.
            if (File.Exists(sourceFileName)) {
                // Records whether inif changed, so the reload runs at most once after all writes
                // and is skipped when nothing was copied.
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                // Fade
                List<string> fade_keys = otherinid.GetKeys("Fade");
                // Captured before the loop, so keys added by earlier writes in the loop do not
                // change the matching test. List.Contains is case-sensitive: a source key Fade_Bar
                // does not match fade_bar in inif.
                List<string> main_keys = inif.GetKeys("Fade");
                foreach (var key in fade_keys) {
                    // Example: source has A and B, inif has only A. With onlycopymatching true, A
                    // is written and B is skipped; with false, both are written.
                    if (main_keys.Contains(key) || !onlycopymatching) {
                        loadagain = true;
                        inif.IniWriteValue("Fade", key, otherinid.IniReadValue("Fade", key));
                    }
                }

                if (loadagain) {
                    // Calls the overload taking a bool, with true, once after all keys were
                    // written to inif.
                    loadFullFadeOptions(true);
                }
            }
        }

        /// <summary>
        /// Like loadFullFadeOptions, but copies only Fade keys that belong to neither the fade bar
        /// group nor the fade info group. Those two groups are loaded by loadFadeBarOptions and
        /// loadFadeInfoOptions. The reload goes through loadFadeOptions(true), not the full-fade
        /// overload.
        /// </summary>
        public void loadFadeOptions(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                // Fade
                List<string> fade_keys = otherinid.GetKeys("Fade");
                List<string> main_keys = inif.GetKeys("Fade");
                foreach (var key in fade_keys)
                {
                    if (main_keys.Contains(key) || !onlycopymatching)
                    {
                        // The lists are tested with the lowercased key, so they must hold
                        // lowercase names: Fade_Bar_Color is skipped only if fadebar_options
                        // contains fade_bar_color. A key in either list is skipped even when it
                        // matches, and a skipped key does not set loadagain.
                        if (!fadebar_options.Contains(key.ToLower()) && !fadeinfo_options.Contains(key.ToLower())) {
                            loadagain = true;
                            inif.IniWriteValue("Fade", key, otherinid.IniReadValue("Fade", key));
                        }
                    }
                }

                if (loadagain)
                {
                    // Runs only when at least one key outside both groups was written.
                    loadFadeOptions(true);
                }
            }
        }

        /// <summary>
        /// Copies only Fade keys whose lowercase name is in fadebar_options, with the same
        /// onlycopymatching rule and file check as the other Fade loaders. A key listed in both
        /// fadebar_options and fadeinfo_options would also be copied by loadFadeInfoOptions.
        /// </summary>
        public void loadFadeBarOptions(string sourceFileName, bool onlycopymatching) {
            if (File.Exists(sourceFileName)) {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                // Fade
                List<string> fade_keys = otherinid.GetKeys("Fade");
                List<string> main_keys = inif.GetKeys("Fade");
                foreach (var key in fade_keys) {
                    if (main_keys.Contains(key) || !onlycopymatching) {
                        // The key is lowercased only for the lookup; the write still uses the key
                        // as it is spelled in the source file.
                        if (fadebar_options.Contains(key.ToLower())) {
                            loadagain = true;
                            inif.IniWriteValue("Fade", key, otherinid.IniReadValue("Fade", key));
                        }
                    }
                }

                if (loadagain) {
                    loadFadeBarOptions(true);
                }
            }
        }

        /// <summary>
        /// Counterpart of loadFadeBarOptions for the fadeinfo_options group, followed by a reload
        /// through loadFadeInfoOptions(true).
        /// </summary>
        public void loadFadeInfoOptions(string sourceFileName, bool onlycopymatching) {
            if (File.Exists(sourceFileName)) {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                // Fade
                List<string> fade_keys = otherinid.GetKeys("Fade");
                List<string> main_keys = inif.GetKeys("Fade");
                foreach (var key in fade_keys) {
                    if (main_keys.Contains(key) || !onlycopymatching) {
                        // Only the info list is checked here, so a key is copied whether or not it
                        // also appears in fadebar_options.
                        if (fadeinfo_options.Contains(key.ToLower())) {
                            loadagain = true;
                            inif.IniWriteValue("Fade", key, otherinid.IniReadValue("Fade", key));
                        }
                    }
                }

                if (loadagain) {
                    loadFadeInfoOptions(true);
                }
            }
        }
        #endregion

        #region MultiGame funcs
        /// <summary>
        /// Pushes every key of inif's MultiGame section into the target ini, writing only as
        /// copyFadeOptions does. Other sections of the target are not touched.
        /// </summary>
        public void copyMultiGameOptions(string targetFileName)
        {
            var otherinid = new IniFile(targetFileName);

            // MultiGame
            var multigame_keys = inif.GetKeys("MultiGame");
            foreach (var key in multigame_keys)
            {
                otherinid.IniWriteValue("MultiGame", key, inif.IniReadValue("MultiGame", key));
            }

        }

        #endregion

        #region Rom Mapping funcs
        /// <summary>
        /// Same for the section named Rom Mapping, spelled with a space in both files.
        /// </summary>
        public void copyRomMappingOptions(string targetFileName)
        {
            var otherinid = new IniFile(targetFileName);

            // Rom Mapping
            var romMapping_keys = inif.GetKeys("Rom Mapping");
            foreach (var key in romMapping_keys)
            {
                otherinid.IniWriteValue("Rom Mapping", key, inif.IniReadValue("Rom Mapping", key));
            }

        }

        #endregion

        /// <summary>
        /// Pulls MultiGame keys from sourceFileName into inif with the same onlycopymatching rule
        /// as the Fade loaders. It then calls loadMultiGameOptions(true) once if anything was
        /// written. There is no group filter, so every key of the section can be copied.
        /// </summary>
        public void loadMultiGameOptions(string sourceFileName, bool onlycopymatching) {

            if (File.Exists(sourceFileName))
            {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                // MultiGame
                var multigame_keys = otherinid.GetKeys("MultiGame");
                var main_keys = inif.GetKeys("MultiGame");
                foreach (var key in multigame_keys)
                {
                    if (main_keys.Contains(key) || !onlycopymatching)
                    {
                        loadagain = true;
                        inif.IniWriteValue("MultiGame", key, otherinid.IniReadValue("MultiGame", key));
                    }
                }

                if (loadagain)
                {
                    loadMultiGameOptions(true);
                }
            }
        }

        /// <summary>
        /// Rom Mapping counterpart of loadMultiGameOptions; the section name, with its space, is
        /// used for both files.
        /// </summary>
        public void loadRomMappingOptions(string sourceFileName, bool onlycopymatching)
        {

            if (File.Exists(sourceFileName))
            {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                // RomMapping
                var romMapping_keys = otherinid.GetKeys("Rom Mapping");
                var main_keys = inif.GetKeys("Rom Mapping");
                foreach (var key in romMapping_keys)
                {
                    if (main_keys.Contains(key) || !onlycopymatching)
                    {
                        loadagain = true;
                        inif.IniWriteValue("Rom Mapping", key, otherinid.IniReadValue("Rom Mapping", key));
                    }
                }

                if (loadagain)
                {
                    loadRomMappingOptions(true);
                }
            }
        }

        /// <summary>
        /// Copies keys from four control-related sections in one pass. Each section gets its own
        /// key lists, so onlycopymatching compares within that section only: having a key in inif's
        /// Keymapper section does not let the same key through in VJoy. One reload follows after
        /// all four sections if any write happened.
        /// </summary>
        public void loadControlMappingOptions(string sourceFileName, bool onlycopymatching) {

            if (File.Exists(sourceFileName)) {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                // In lowercase, these four names are also in the list loadBaseOptions skips, so
                // control-mapping keys are loaded only here.
                string[] sections = new string[] { "Keymapper", "VJoy", "Keyboard Encoder", "Ultimarc" };
                foreach (var section in sections) {
                    var keymapper_keys = otherinid.GetKeys(section);
                    var main_keys = inif.GetKeys(section);

                    foreach (var key in keymapper_keys) {
                        if (main_keys.Contains(key) || !onlycopymatching) {
                            loadagain = true;
                            inif.IniWriteValue(section, key, otherinid.IniReadValue(section, key));
                        }
                    }
                }

                if (loadagain) {
                    loadControlMappingOptions(true);
                }
            }
        }

        /// <summary>
        /// Same loop as loadControlMappingOptions, over the single Shader section. Shader is not in
        /// the list loadBaseOptions skips, so a base load with the same source and flag also copies
        /// these keys.
        /// </summary>
        public void loadShaderOptions(string sourceFileName, bool onlycopymatching) {

            if (File.Exists(sourceFileName)) {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                string[] sections = new string[] { "Shader" };
                foreach (var section in sections) {
                    var keymapper_keys = otherinid.GetKeys(section);
                    var main_keys = inif.GetKeys(section);

                    foreach (var key in keymapper_keys) {
                        if (main_keys.Contains(key) || !onlycopymatching) {
                            loadagain = true;
                            inif.IniWriteValue(section, key, otherinid.IniReadValue(section, key));
                        }
                    }
                }

                if (loadagain) {
                    loadShaderOptions(true);
                }
            }
        }

        /// <summary>
        /// Copies every section of the source except Fade, MultiGame, Rom Mapping and the four
        /// control-mapping sections, and skips any Pause_Enabled key, which loadPauseEnabledOption
        /// handles. Bezel_Enabled and Bezel_Instruction_Cards_Enabled are not filtered, so a base
        /// load also copies them when they are present and onlycopymatching allows them.
        /// </summary>
        public void loadBaseOptions(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);
                // A second reader on the same file, used only to list its sections; key names and
                // values still come through IniFile.
                var otherparser = new IniParser(sourceFileName);
                var all_sections = otherparser.EnumSections();

                // Base except fade, multigame, rom mapping and control mapping
                string[] not_base_sections = new string[] { "fade", "multigame", "rom mapping", "keymapper", "vjoy", "keyboard encoder", "ultimarc" };
                foreach (var section in all_sections)
                {
                    // Section names are lowercased before the check, so MultiGame and MULTIGAME
                    // both match multigame; the list itself must stay lowercase.
                    if (!not_base_sections.Contains(section.ToLower()))
                    {
                        var base_keys = otherinid.GetKeys(section);
                        var main_keys = inif.GetKeys(section);
                        foreach (var key in base_keys)
                        {
                            // Lowercasing makes this skip ignore case: Pause_Enabled in any
                            // spelling, in any section, is not copied here, and skipping it does
                            // not set loadagain.
                            if (key.ToLower().CompareTo("pause_enabled") != 0) {
                                if (main_keys.Contains(key) || !onlycopymatching) {
                                    loadagain = true;
                                    inif.IniWriteValue(section, key, otherinid.IniReadValue(section, key));
                                }
                            }
                        }
                    }
                }

                if (loadagain)
                {
                    // One reload after all sections, and only if some base key was written.
                    loadBaseOptions(true);
                }
            }
        }

        /// <summary>
        /// Copies only Pause_Enabled from the Pause section of sourceFileName. There is no
        /// onlycopymatching parameter: the key is written whenever the source has it, even if
        /// inif's Pause section lacks it. The lookup in the source key list is case-sensitive, so a
        /// key spelled pause_enabled there is not found.
        /// </summary>
        public void loadPauseEnabledOption(string sourceFileName) {
            if (File.Exists(sourceFileName)) {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                var base_keys = otherinid.GetKeys("Pause");
                var main_keys = inif.GetKeys("Pause");
                // This is the only place loadagain is set, so the reload below runs exactly when
                // this write happens.
                if (base_keys.Contains("Pause_Enabled")) {
                    loadagain = true;
                    inif.IniWriteValue("Pause", "Pause_Enabled", otherinid.IniReadValue("Pause", "Pause_Enabled"));
                }
                
                if (loadagain) {
                    loadPauseEnabledOption(true);
                }
            }
        }

        /// <summary>
        /// Same single-key copy for Bezel_Enabled in the Bezel section, followed by
        /// loadBezelEnabledOption(true) only when the key was written.
        /// </summary>
        public void loadBezelEnabledOption(string sourceFileName) {
            if (File.Exists(sourceFileName)) {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                var base_keys = otherinid.GetKeys("Bezel");
                var main_keys = inif.GetKeys("Bezel");
                if (base_keys.Contains("Bezel_Enabled")) {
                    loadagain = true;
                    inif.IniWriteValue("Bezel", "Bezel_Enabled", otherinid.IniReadValue("Bezel", "Bezel_Enabled"));
                }

                if (loadagain) {
                    loadBezelEnabledOption(true);
                }
            }
        }

        /// <summary>
        /// Same single-key copy for Bezel_Instruction_Cards_Enabled, kept apart from Bezel_Enabled
        /// so each bezel flag can be taken from another file on its own.
        /// </summary>
        public void loadBezelICEnabledOption(string sourceFileName) {
            if (File.Exists(sourceFileName)) {
                bool loadagain = false;
                var otherinid = new IniFile(sourceFileName);

                var base_keys = otherinid.GetKeys("Bezel");
                var main_keys = inif.GetKeys("Bezel");
                if (base_keys.Contains("Bezel_Instruction_Cards_Enabled")) {
                    loadagain = true;
                    inif.IniWriteValue("Bezel", "Bezel_Instruction_Cards_Enabled", otherinid.IniReadValue("Bezel", "Bezel_Instruction_Cards_Enabled"));
                }

                if (loadagain) {
                    loadBezelICEnabledOption(true);
                }
            }
        }

    }
}
