/*
 * Copies pause settings between the ini reached through inif and other ini files, one group of
 * sections at a time. Each load method reads a source file and picks the keys of its sections. It
 * filters each key by whether "section|key" in lower case is listed in pause_menu_items_list,
 * writes the kept keys into inif, and calls the bool overload of the same name if anything was
 * written. The copy methods go the other way, writing keys from inif into a target file, and
 * resetPauseAppearance5ToGlobal resets the four sections that loadAppearance5Options handles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace RocketLauncher.UI.Ini
{
    public partial class PauseIni : INotifyPropertyChanged
    {
        /// <summary>
        /// Sets every setting of the controller, moves list, manuals and guides sections to one of
        /// two values. When isGlobalSystem() is true, the value comes from the embedded
        /// Global_Pause resource; otherwise it is USE_GLOBAL.
        /// </summary>
        public void resetPauseAppearance5ToGlobal()
        {
            bool isGlobal = isGlobalSystem();
            // The resource parser is built only for the global system. In the other case
            // globalPauseIni stays null, and every read of it below is guarded by isGlobal.
            IniParser globalPauseIni = isGlobal ? new IniParser(RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_Pause)) : null;
            string oldvalue = null;
            string newvalue = null;


            // A property is assigned only when CompareTo reports a difference, so settings that
            // already hold the target value are not reassigned. The current value must not be
            // null, since CompareTo is called on it. A null new value compares as different and is
            // assigned.
            oldvalue = controllerverticalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerverticalmargin = newvalue;

            oldvalue = controllerhorizontalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerhorizontalmargin = newvalue;

            oldvalue = controllerselectedbrush;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Selected_Brush") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerselectedbrush = newvalue;

            oldvalue = controllerverticaldistbetweenlabels;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerverticaldistbetweenlabels = newvalue;

            oldvalue = controllerhorizontaldistbetweenlabelspages;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerhorizontaldistbetweenlabelspages = newvalue;

            oldvalue = controllerhorizontaldistbetweenpages;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Pages") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerhorizontaldistbetweenpages = newvalue;

            oldvalue = controllerpagenumberfontcolor;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Page_Number_Font_Color") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerpagenumberfontcolor = newvalue;


            oldvalue = controllerbannerheight;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Controller_Banner_Height") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerbannerheight = newvalue;

            oldvalue = controllerverticaldistancebetweenbuttons;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Buttons") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerverticaldistancebetweenbuttons = newvalue;

            oldvalue = controllerverticaldistancebetweenbanners;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Vertical_Distance_Between_Banners") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerverticaldistancebetweenbanners = newvalue;

            // Property names do not mirror key names: controllerhorizdistcontrollerbanner holds
            // Horizontal_Distance_Between_Controller_Banner_Elements. A new setting needs both
            // names paired by hand.
            oldvalue = controllerhorizdistcontrollerbanner;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Horizontal_Distance_Between_Controller_Banner_Elements") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerhorizdistcontrollerbanner = newvalue;

            oldvalue = controllerselectedcontbannerdisplacement;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Selected_Controller_Banner_Displacement") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllerselectedcontbannerdisplacement = newvalue;

            oldvalue = controllershowitemslabels;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Controller Appearance Options", "Show_Item_Labels") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) controllershowitemslabels = newvalue;




            // The moves list group uses its own key names, such as Vertical_Move_Image_Size and
            // Full_Screen_Width, which the other groups do not have.
            oldvalue = movesverticalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) movesverticalmargin = newvalue;

            oldvalue = moveshorizontalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) moveshorizontalmargin = newvalue;

            oldvalue = movessecondaryfontsize;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Secondary_Font_Size") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) movessecondaryfontsize = newvalue;

            oldvalue = movesverticalmoveimagesize;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Vertical_Move_Image_Size") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) movesverticalmoveimagesize = newvalue;

            oldvalue = movesverticaldistancebetweenlabels;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) movesverticaldistancebetweenlabels = newvalue;

            oldvalue = moveshorizontaldistbetweenlabelslist;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Horizontal_Distance_Between_Labels_and_MovesList") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) moveshorizontaldistbetweenlabelslist = newvalue;

            oldvalue = movesverticaldistancebetweenlines;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Vertical_Distance_Between_Moves_Lines") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) movesverticaldistancebetweenlines = newvalue;

            oldvalue = movesfullscreenwidth;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Full_Screen_Width") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) movesfullscreenwidth = newvalue;

            oldvalue = moveshorizontalfullscreenmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Moves List Appearance Options", "Horizontal_Full_Screen_Moves_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) moveshorizontalfullscreenmargin = newvalue;




            // Manuals and guides read the same eight key names, and only the section string tells
            // them apart. A key added to one group has to be added to the other pass separately if
            // both should reset it.
            oldvalue = manualsverticalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualsverticalmargin = newvalue;

            oldvalue = manualshorizontalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualshorizontalmargin = newvalue;

            oldvalue = manualsselectedbrush;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Selected_Brush") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualsselectedbrush = newvalue;

            oldvalue = manualsverticaldistancebetweenlabels;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualsverticaldistancebetweenlabels = newvalue;

            oldvalue = manualshorizontaldistbetweenlabelspages;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualshorizontaldistbetweenlabelspages = newvalue;

            oldvalue = manualshorizontaldistbetweenpages;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Horizontal_Distance_Between_Pages") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualshorizontaldistbetweenpages = newvalue;

            // manualspagefontcolor holds Page_Number_Font_Color, which the guides group stores in
            // guidespagenrfontcolor.
            oldvalue = manualspagefontcolor;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Page_Number_Font_Color") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualspagefontcolor = newvalue;

            oldvalue = manualsshowitemslabels;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Manuals Appearance Options", "Show_Item_Labels") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) manualsshowitemslabels = newvalue;






            // In the non-global case each property of this group ends up equal to USE_GLOBAL, and
            // one that already holds USE_GLOBAL is left untouched.
            oldvalue = guidesverticalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Vertical_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guidesverticalmargin = newvalue;

            oldvalue = guideshorizontalmargin;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Horizontal_Margin") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guideshorizontalmargin = newvalue;

            oldvalue = guidesselectedbrush;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Selected_Brush") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guidesselectedbrush = newvalue;

            oldvalue = guidesverticaldistbetweenlabels;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Vertical_Distance_Between_Labels") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guidesverticaldistbetweenlabels = newvalue;

            oldvalue = guideshorizontaldistbetweenlabelspages;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Horizontal_Distance_Between_Labels_and_Pages") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guideshorizontaldistbetweenlabelspages = newvalue;

            oldvalue = guideshorizontaldistbetweenpages;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Horizontal_Distance_Between_Pages") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guideshorizontaldistbetweenpages = newvalue;

            oldvalue = guidespagenrfontcolor;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Page_Number_Font_Color") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guidespagenrfontcolor = newvalue;

            oldvalue = guidesshowitemslabels;
            newvalue = (isGlobal) ? globalPauseIni.GetSetting("SubMenu Guides Appearance Options", "Show_Item_Labels") : USE_GLOBAL;
            if (oldvalue.CompareTo(newvalue) != 0) guidesshowitemslabels = newvalue;
        }

        /// <summary>
        /// Copies the General Options keys, matched case-insensitively, from sourceFileName into
        /// inif. Keys listed in pause_menu_items_list are skipped because loadMenuOptions copies
        /// those. With onlycopymatching true, a key is copied only if inif already has it; with
        /// false, every unlisted key is copied. Nothing happens if the source file is missing.
        /// </summary>
        public void loadBaseOptions(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile iniTempFile = new IniFile(sourceFileName);
                IniParser iniTempParser = new IniParser(sourceFileName);

                // IniParser lists the sections, while IniFile on the same file supplies keys and
                // values.
                string[] sections = iniTempParser.EnumSections();

                foreach (string section in sections)
                {
                    if (section.ToLower().CompareTo("general options") == 0)
                    {
                        List<string> tempKeys = iniTempFile.GetKeys(section);
                        // destKeys.Contains compares exactly. When onlycopymatching is true, a
                        // destination key that differs only in case counts as absent and is
                        // skipped.
                        List<string> destKeys = inif.GetKeys(section);

                        foreach (string key in tempKeys)
                        {
                            // The filter text is the lower-cased section and key joined by '|'.
                            // Section "General Options" with key "Key1" gives "general
                            // options|key1", so pause_menu_items_list must hold entries in that
                            // lower-case form to match.
                            String tempvalue = iniTempFile.IniReadValue(section, key);
                            //only allow copy if key exists on destination and is not on pause
                            if (!pause_menu_items_list.Contains(section.ToLower() + "|" + key.ToLower()) && (destKeys.Contains(key) || !onlycopymatching))
                            {
                                // changed only records that a write happened and does not compare
                                // old and new values. Copying identical values still triggers the
                                // reload.
                                changed = true;
                                inif.IniWriteValue(section, key, tempvalue);

                            }

                        }

                    }
                }
                // The reload runs once, after all writes, and only if at least one key was
                // written. A source with nothing to copy leaves the loaded values alone.
                if (changed)
                {
                    loadMainOptions(true);
                }
            }

        }

        /// <summary>
        /// Works the other way from the other load methods: only keys listed in
        /// pause_menu_items_list are copied. They are taken from every section of the source,
        /// General Options included.
        /// </summary>
        public void loadMenuOptions(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile iniTempFile = new IniFile(sourceFileName);
                IniParser iniTempParser = new IniParser(sourceFileName);

                string[] sections = iniTempParser.EnumSections();

                foreach (string section in sections)
                {
                    // Keys are read for each section in turn. A section that inif lacks gives
                    // destKeys no entries, so its keys are copied only when onlycopymatching is
                    // false.
                    List<string> tempKeys = iniTempFile.GetKeys(section);
                    List<string> destKeys = inif.GetKeys(section);

                    foreach (string key in tempKeys)
                    {
                        String tempvalue = iniTempFile.IniReadValue(section, key);
                        //only copy items from pause_menu_items_list and all items if it exists on destination
                        if (pause_menu_items_list.Contains(section.ToLower() + "|" + key.ToLower()) && (destKeys.Contains(key) || !onlycopymatching))
                        {
                            changed = true;
                            inif.IniWriteValue(section, key, tempvalue);
                        }
                    }
                }
                if (changed)
                {
                    // This calls the bool overload, not this method, so the copy does not repeat.
                    loadMenuOptions(true);
                }
            }
        }

        /// <summary>
        /// Handles the main menu and the start and exit screen sections. Keys listed in
        /// pause_menu_items_list are left for loadMenuOptions.
        /// </summary>
        public void loadAppearance1Options(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile iniTempFile = new IniFile(sourceFileName);
                IniParser iniTempParser = new IniParser(sourceFileName);

                string[] sections = iniTempParser.EnumSections();

                foreach (string section in sections)
                {


                    // Names are lower-cased before comparing, so a section header in any casing
                    // matches.
                    if (section.ToLower().CompareTo("main menu appearance options") == 0 || section.ToLower().CompareTo("start and exit screen") == 0)
                    {

                        List<string> tempKeys = iniTempFile.GetKeys(section);
                        List<string> destKeys = inif.GetKeys(section);

                        foreach (string key in tempKeys)
                        {
                            String tempvalue = iniTempFile.IniReadValue(section, key);

                            //skip items from pause_menu_items_list and copy if it exists on destination
                            if (!pause_menu_items_list.Contains(section.ToLower() + "|" + key.ToLower()) && (destKeys.Contains(key) || !onlycopymatching))
                            {
                                changed = true;
                                inif.IniWriteValue(section, key, tempvalue);

                            }

                        }

                    }
                }
                if (changed)
                {
                    loadAppearance1Options(true);
                }
            }
        }

        /// <summary>
        /// Applies the same copy rule to the general submenu section and the fullscreen submenu
        /// section, then reloads through the bool overload.
        /// </summary>
        public void loadAppearance2Options(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile iniTempFile = new IniFile(sourceFileName);
                IniParser iniTempParser = new IniParser(sourceFileName);

                string[] sections = iniTempParser.EnumSections();

                foreach (string section in sections)
                {


                    if (section.ToLower().CompareTo("submenu appearance options") == 0 || section.ToLower().CompareTo("submenu fullscreen appearance options") == 0)
                    {

                        List<string> tempKeys = iniTempFile.GetKeys(section);
                        List<string> destKeys = inif.GetKeys(section);

                        foreach (string key in tempKeys)
                        {
                            String tempvalue = iniTempFile.IniReadValue(section, key);

                            //skip items from pause_menu_items_list and copy if it exists on destination
                            if (!pause_menu_items_list.Contains(section.ToLower() + "|" + key.ToLower()) && (destKeys.Contains(key) || !onlycopymatching))
                            {

                                changed = true;
                                inif.IniWriteValue(section, key, tempvalue);


                            }

                        }

                    }
                }
                if (changed)
                {
                    loadAppearance2Options(true);
                }
            }
        }

        /// <summary>
        /// Covers six submenu sections: save and load state, change disc, artwork, highscore,
        /// history and settings.
        /// </summary>
        public void loadAppearance3Options(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile iniTempFile = new IniFile(sourceFileName);
                IniParser iniTempParser = new IniParser(sourceFileName);

                string[] sections = iniTempParser.EnumSections();

                foreach (string section in sections)
                {


                    if (section.ToLower().CompareTo("submenu save and load state appearance options") == 0 || section.ToLower().CompareTo("submenu change disc appearance options") == 0
                        || section.ToLower().CompareTo("submenu artwork appearance options") == 0 || section.ToLower().CompareTo("submenu highscore appearance options") == 0
                        || section.ToLower().CompareTo("submenu history appearance options") == 0 || section.ToLower().CompareTo("submenu settings appearance options") == 0)
                    {

                        List<string> tempKeys = iniTempFile.GetKeys(section);
                        List<string> destKeys = inif.GetKeys(section);

                        foreach (string key in tempKeys)
                        {
                            String tempvalue = iniTempFile.IniReadValue(section, key);
                            //skip items from pause_menu_items_list and copy if it exists on destination
                            if (!pause_menu_items_list.Contains(section.ToLower() + "|" + key.ToLower()) && (destKeys.Contains(key) || !onlycopymatching))
                            {
                                changed = true;
                                inif.IniWriteValue(section, key, tempvalue);


                            }

                        }

                    }
                }
                if (changed)
                {
                    loadAppearance3Options(true);
                }
            }
        }
        /// <summary>
        /// Covers the sound control, videos and statistics submenu sections with the same filter
        /// and reload.
        /// </summary>
        public void loadAppearance4Options(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile iniTempFile = new IniFile(sourceFileName);
                IniParser iniTempParser = new IniParser(sourceFileName);

                string[] sections = iniTempParser.EnumSections();

                foreach (string section in sections)
                {


                    if (section.ToLower().CompareTo("submenu sound control appearance options") == 0 || section.ToLower().CompareTo("submenu videos appearance options") == 0
                        || section.ToLower().CompareTo("submenu statistics appearance options") == 0)
                    {

                        List<string> tempKeys = iniTempFile.GetKeys(section);
                        List<string> destKeys = inif.GetKeys(section);

                        foreach (string key in tempKeys)
                        {
                            String tempvalue = iniTempFile.IniReadValue(section, key);
                            //skip items from pause_menu_items_list and copy if it exists on destination
                            if (!pause_menu_items_list.Contains(section.ToLower() + "|" + key.ToLower()) && (destKeys.Contains(key) || !onlycopymatching))
                            {

                                changed = true;
                                inif.IniWriteValue(section, key, tempvalue);


                            }

                        }

                    }
                }
                if (changed)
                {
                    loadAppearance4Options(true);
                }
            }
        }
        /// <summary>
        /// Covers the controller, moves list, manuals and guides sections, the same four that
        /// resetPauseAppearance5ToGlobal resets.
        /// </summary>
        public void loadAppearance5Options(string sourceFileName, bool onlycopymatching)
        {
            if (File.Exists(sourceFileName))
            {
                bool changed = false;
                IniFile iniTempFile = new IniFile(sourceFileName);
                IniParser iniTempParser = new IniParser(sourceFileName);

                string[] sections = iniTempParser.EnumSections();

                foreach (string section in sections)
                {


                    if (section.ToLower().CompareTo("submenu controller appearance options") == 0 || section.ToLower().CompareTo("submenu moves list appearance options") == 0
                        || section.ToLower().CompareTo("submenu manuals appearance options") == 0 || section.ToLower().CompareTo("submenu guides appearance options") == 0)
                    {

                        List<string> tempKeys = iniTempFile.GetKeys(section);
                        List<string> destKeys = inif.GetKeys(section);

                        foreach (string key in tempKeys)
                        {
                            String tempvalue = iniTempFile.IniReadValue(section, key);
                            //skip items from pause_menu_items_list and copy if it exists on destination
                            if (!pause_menu_items_list.Contains(section.ToLower() + "|" + key.ToLower()) && (destKeys.Contains(key) || !onlycopymatching))
                            {

                                changed = true;
                                inif.IniWriteValue(section, key, tempvalue);


                            }

                        }

                    }
                }
                if (changed)
                {
                    loadAppearance5Options(true);
                }
            }
        }

        /// <summary>
        /// Applies the pause-item copy and all five appearance groups from one source, in that
        /// order. General Options keys outside pause_menu_items_list are not included, because
        /// loadBaseOptions is not called. Each step opens the source again and reloads only its own
        /// group, and a missing source makes every step do nothing.
        /// </summary>
        public void loadFullAppearanceOptions(string sourceFileName, bool onlycopymatching)
        {
            loadMenuOptions(sourceFileName, onlycopymatching);
            loadAppearance1Options(sourceFileName, onlycopymatching);
            loadAppearance2Options(sourceFileName, onlycopymatching);
            loadAppearance3Options(sourceFileName, onlycopymatching);
            loadAppearance4Options(sourceFileName, onlycopymatching);
            loadAppearance5Options(sourceFileName, onlycopymatching);
        }

        /// <summary>
        /// Writes every General Options key of inif into targetFileName with no filter. From five
        /// submenu sections it writes only the keys listed in pause_menu_items_list. Values are
        /// read from inif and written one key at a time, and the target's existence is not checked
        /// here.
        /// </summary>
        public void copyBaseOptions(string targetFileName)
        {
            IniFile tempPauseIni = new IniFile(targetFileName);

            //copy items from General Options section
            string rlUISection = "General Options";


            // The section name keeps its mixed case for reading and writing. Only the pause list
            // lookup lower-cases it.
            List<string> rlUIKeys = inif.GetKeys(rlUISection);

            foreach (string key in rlUIKeys)
            {
                String tempvalue = inif.IniReadValue(rlUISection, key);
                tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);
            }

            // From here on only keys listed in pause_menu_items_list are exported. For four of
            // these sections, copyAppearanceOptions writes the remaining keys.
            rlUISection = "SubMenu Sound Control Appearance Options";


            rlUIKeys = inif.GetKeys(rlUISection);

            foreach (string key in rlUIKeys)
            {

                if (pause_menu_items_list.Contains(rlUISection.ToLower() + "|" + key.ToLower()))
                {
                    String tempvalue = inif.IniReadValue(rlUISection, key);
                    tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);

                }
            }

            rlUISection = "SubMenu Save and Load State Appearance Options";


            rlUIKeys = inif.GetKeys(rlUISection);

            foreach (string key in rlUIKeys)
            {

                if (pause_menu_items_list.Contains(rlUISection.ToLower() + "|" + key.ToLower()))
                {
                    String tempvalue = inif.IniReadValue(rlUISection, key);
                    tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);

                }
            }

            rlUISection = "SubMenu Videos Appearance Options";


            rlUIKeys = inif.GetKeys(rlUISection);

            foreach (string key in rlUIKeys)
            {

                if (pause_menu_items_list.Contains(rlUISection.ToLower() + "|" + key.ToLower()))
                {
                    String tempvalue = inif.IniReadValue(rlUISection, key);
                    tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);

                }
            }

            rlUISection = "SubMenu HighScore Appearance Options";


            rlUIKeys = inif.GetKeys(rlUISection);

            foreach (string key in rlUIKeys)
            {

                if (pause_menu_items_list.Contains(rlUISection.ToLower() + "|" + key.ToLower()))
                {
                    String tempvalue = inif.IniReadValue(rlUISection, key);
                    tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);

                }
            }


            // Settings keys listed as pause items are written here. copyAppearanceOptions writes
            // every Settings key, listed or not, because Settings is not among the sections it
            // filters.
            rlUISection = "SubMenu Settings Appearance Options";

            rlUIKeys = inif.GetKeys(rlUISection);

            foreach (string key in rlUIKeys)
            {

                if (pause_menu_items_list.Contains(rlUISection.ToLower() + "|" + key.ToLower()))
                {
                    String tempvalue = inif.IniReadValue(rlUISection, key);
                    tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);

                }
            }


        }

        /// <summary>
        /// Writes every section except General Options into targetFileName. For sound control, save
        /// and load state, videos and highscore, only keys outside pause_menu_items_list are
        /// written; every other section is written in full.
        /// </summary>
        public void copyAppearanceOptions(string targetFileName)
        {
            IniFile tempPauseIni = new IniFile(targetFileName);

            //copy items from all sections except General Options section
            IniParser iniTempParser = new IniParser(filename);

            // Sections come from parsing filename, while keys and values come from inif. A section
            // in inif that this parse does not list is not exported.
            string[] sections = iniTempParser.EnumSections();

            foreach (string rlUISection in sections)
            {
                if (rlUISection.ToLower().CompareTo("general options") != 0)
                {

                    // These four are the sections whose listed pause items copyBaseOptions
                    // exports. Running both methods on one target writes each of their keys
                    // exactly once.
                    if (rlUISection.ToLower().CompareTo("submenu sound control appearance options") == 0 || rlUISection.ToLower().CompareTo("submenu save and load state appearance options") == 0 || rlUISection.ToLower().CompareTo("submenu videos appearance options") == 0 || rlUISection.ToLower().CompareTo("submenu highscore appearance options") == 0)
                    {

                        List<string> rlUIKeys = inif.GetKeys(rlUISection);

                        foreach (string key in rlUIKeys)
                        {

                            if (!pause_menu_items_list.Contains(rlUISection.ToLower() + "|" + key.ToLower()))
                            {
                                String tempvalue = inif.IniReadValue(rlUISection, key);
                                tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);

                            }
                        }

                    }
                    else
                    {
                        // Sections outside the filtered four, Settings included, are copied key by
                        // key without consulting pause_menu_items_list.
                        List<string> rlUIKeys = inif.GetKeys(rlUISection);

                        foreach (string key in rlUIKeys)
                        {
                            String tempvalue = inif.IniReadValue(rlUISection, key);
                            tempPauseIni.IniWriteValue(rlUISection, key, tempvalue);

                        }
                    }

                }
            }
        }
    }
}
