/*
 * Exercises the ini readers and writers behind the settings screens against files in a fresh
 * temporary folder per test. IniFile is checked for writes, reads, key listing and deletion
 * through a null value. IniFixer is checked for merging an existing file with an embedded
 * template. IniParser, IniLoader and HashedIniData are checked for reading, saving and refreshing,
 * and two small UI types for parsing and sorting. Most tests read their result back through a
 * second, newly built reader, so the assertions see what reached the file rather than one object's
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using RocketLauncher.Properties;
using RocketLauncher.Tests.Utils;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using Xunit;

namespace RocketLauncher.Tests.Settings
{
    /// <summary>
    /// The ini layer under the settings tabs: the per-system ini classes read and write through
    /// IniFile, the Use Global resets read the shipped templates through IniParser, the global
    /// value popups read HashedIniData, and Fix runs IniFixer.
    /// </summary>
    public class IniTests : TempDir
    {
        [Fact]
        public void IniFileWritesAKeyAndReadsItBackUnderThatKeyOnly()
        {
            string file = Write("Global RocketLauncher.ini", "[Settings]\r\nBlock_Input=false\r\n");
            // The path built with '\' as the program builds it.
            IniFile ini = new IniFile(Dir + @"\Global RocketLauncher.ini");
            // Rom_Match_Extension goes into the existing Settings section and Fade_In into a new
            // Fade section.
            ini.IniWriteValue("Settings", "Rom_Match_Extension", "true");
            ini.IniWriteValue("Fade", "Fade_In", "true");
            Assert.Equal("true", ini.IniReadValue("Settings", "Rom_Match_Extension"));
            Assert.Equal("false", ini.IniReadValue("Settings", "Block_Input"));
            // A key asked for under the wrong section reads as an empty string here, not null.
            Assert.Equal("", ini.IniReadValue("Fade", "Rom_Match_Extension"));
            // Keys are expected in file order: the original Block_Input first, then the one just
            // appended.
            Assert.Equal(new[] { "Block_Input", "Rom_Match_Extension" }, ini.GetKeys("Settings"));

            // A null value deletes the key; deleting the last key drops the section.
            ini.IniWriteValue("Settings", "Block_Input", null);
            // Fade held only Fade_In, so removing it leaves an empty section that must disappear;
            // a new IniLoader over the file confirms this.
            ini.IniWriteValue("Fade", "Fade_In", null);
            Assert.Equal(new[] { "Rom_Match_Extension" }, ini.GetKeys("Settings"));
            Assert.DoesNotContain("Fade", new IniLoader(file).ListSections());

            // A missing file reads empty, and a delete does not create it.
            IniFile missing = new IniFile(Path.Combine(Dir, "MAME", "RocketLauncher.ini"));
            Assert.Equal("", missing.IniReadValue("Settings", "Block_Input"));
            Assert.Empty(missing.GetKeys("Settings"));
            missing.IniWriteValue("Settings", "Block_Input", null);
            // The MAME subfolder was never created, and the null write must not bring the file
            // into being.
            Assert.False(File.Exists(missing.path));
        }

        [Fact]
        public void FixDropsUnknownKeysAddsMissingOnesAndKeepsValuesAndTheKeptSections()
        {
            string rl = Write("Global RocketLauncher.ini", "[Settings]\r\nrom_match_extension=true\r\nOld_Key=1\r\n[Obsolete]\r\nA=1\r\n");
            string rlui = Write("RocketLauncherUI.ini", "[Admin]\r\nUser_Hash=abc\r\n[Updater]\r\nLast_Update_Hash=h\r\n[Junk]\r\na=1\r\n[WebService]\r\nWebService_Port=9000\r\n");

            IniFixer fixer = new IniFixer();
            // A null list of kept sections means only the template decides what stays.
            fixer.fixIniFile(rl, FileUtils.ToStream(Resources.Global_RocketLauncher), null);
            // The kept list spells ADMIN and UPDATER in capitals while the file has Admin and
            // Updater, so matching against that list must ignore case.
            fixer.fixIniFile(rlui, FileUtils.ToStream(Resources.RocketLauncherUI), new List<string> { "ADMIN", "UPDATER" });

            IniLoader fixedRl = new IniLoader(rl);
            IniLoader template = new IniLoader(FileUtils.ToStream(Resources.Global_RocketLauncher));
            // The file held rom_match_extension=true in lower case; its value must survive the
            // fix, while Old_Key, which the template lacks, must be gone.
            Assert.Equal("true", fixedRl.GetIniValue("Settings", "Rom_Match_Extension"));
            Assert.Null(fixedRl.GetIniValue("Settings", "Old_Key"));
            // Both section lists are sorted before comparing, so their order does not matter;
            // Obsolete must be gone and every template section present.
            Assert.Equal(template.ListSections().OrderBy(s => s), fixedRl.ListSections().OrderBy(s => s));
            // Apart from the one key the file supplied, every template key must carry the
            // template's default value.
            foreach (string section in template.ListSections())
                foreach (string key in template.ListKeys(section))
                    if (key.ToLower() != "rom_match_extension")
                        Assert.Equal(template.GetIniValue(section, key), fixedRl.GetIniValue(section, key));

            IniLoader fixedRlui = new IniLoader(rlui);
            Assert.Equal("abc", fixedRlui.GetIniValue("Admin", "User_Hash"));
            Assert.Equal("h", fixedRlui.GetIniValue("Updater", "Last_Update_Hash"));
            // Junk is not in the kept list and must be dropped.
            Assert.DoesNotContain("Junk", fixedRlui.ListSections());
            // WebService_Port keeps the file's 9000 although WebService is not in the kept list.
            Assert.Equal("9000", fixedRlui.GetIniValue("WebService", "WebService_Port"));
            // Paths was absent from the file and is filled in from the template.
            Assert.Equal("true", fixedRlui.GetIniValue("Paths", "Use_Relative_Paths"));
        }

        [Fact]
        public void FixLeavesAMissingSystemFileMissing()
        {
            // Neither the MAME folder nor the file exists, and fixIniFile must not create the
            // file.
            string file = Path.Combine(Dir, "MAME", "Pause.ini");
            new IniFixer().fixIniFile(file, FileUtils.ToStream(Resources.Pause), null);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void IniParserReadsSectionKeysAndSavesWhatIsSetUnderItsKey()
        {
            // The file opens with a comment line, and Params holds a value that itself contains
            // '='; it must come back whole as a=b.
            string file = Write("Global Pause.ini", "; comment\r\n[General Options]\r\nPause_Monitor=2\r\nParams=a=b\r\n[Sound]\r\nMute_Sound=false\r\n");
            IniParser parser = new IniParser(file);
            Assert.Equal(new[] { "General Options", "Sound" }, parser.EnumSections());
            Assert.Equal("2", parser.GetSetting("General Options", "Pause_Monitor"));
            Assert.Equal("a=b", parser.GetSetting("General Options", "Params"));
            // A key is found only in its own section, and a missing key gives null, unlike
            // IniFile's empty string.
            Assert.Null(parser.GetSetting("Sound", "Pause_Monitor"));
            Assert.Null(parser.GetSetting("General Options", "Missing"));

            // AddSetting both overwrites an existing key and adds a new one; nothing is checked on
            // disk until SaveSettings, after which a second parser reads the file back.
            parser.AddSetting("Sound", "Mute_Sound", "true");
            parser.AddSetting("Sound", "Mute_When_Loading", "true");
            parser.DeleteSetting("General Options", "Params");
            parser.SaveSettings();

            IniParser saved = new IniParser(file);
            Assert.Equal("2", saved.GetSetting("General Options", "Pause_Monitor"));
            Assert.Null(saved.GetSetting("General Options", "Params"));
            Assert.Equal("true", saved.GetSetting("Sound", "Mute_Sound"));
            Assert.Equal("true", saved.GetSetting("Sound", "Mute_When_Loading"));

            // A parser over a file that does not exist must come up with no sections rather than
            // throw.
            IniParser missing = new IniParser(Path.Combine(Dir, "none.ini"));
            Assert.Empty(missing.EnumSections());
            Assert.Null(missing.GetSetting("General Options", "Pause_Monitor"));
        }

        [Fact]
        public void IniLoaderIgnoresCaseKeepsTheFirstValueAndFilesARepeatedSectionUnderItself()
        {
            // Settings appears twice. The second block's Game_Monitor=2 must lose to the first
            // value, while its new key still lands under Settings rather than under Background.
            string file = Write("Bezel.ini", "[Settings]\r\nGame_Monitor=1\r\n[Background]\r\nUse_Backgrounds=true\r\n[Settings]\r\nGame_Monitor=2\r\nBezel_Supported_Image_Files=png\r\n");
            IniLoader loader = new IniLoader(file);
            // Section and key are given in a different case from the file and must still match.
            Assert.Equal("1", loader.GetIniValue("SETTINGS", "game_monitor"));
            Assert.Equal("png", loader.GetIniValue("Settings", "Bezel_Supported_Image_Files"));
            Assert.Equal(new[] { "Use_Backgrounds" }, loader.ListKeys("Background"));
            // The third argument is the value returned when the key is missing.
            Assert.Equal("x", loader.GetIniValue("Settings", "Missing", "x"));
            Assert.Empty(loader.ListKeys("Missing"));
        }

        [Fact]
        public void HashedIniDataLooksUpSectionAndKeyAndFollowsTheFileOnRefresh()
        {
            // The file does not exist yet when HashedIniData is built; the indexer takes
            // "section|key" and gives null for an unknown entry.
            string file = Path.Combine(Dir, "Global RocketLauncher.ini");
            HashedIniData data = new HashedIniData(file);
            Assert.Null(data.inidata["Settings|Hide_Cursor"]);

            File.WriteAllText(file, "[Desktop]\r\nHide_Cursor=true\r\nHide_Taskbar=false\r\n");
            // refresh rereads the file. After the second write drops Hide_Taskbar, that entry must
            // read null, so nothing is kept from the earlier read.
            data.refresh();
            Assert.Equal("true", data.inidata["Desktop|Hide_Cursor"]);
            Assert.Null(data.inidata["Settings|Hide_Cursor"]);

            File.WriteAllText(file, "[Desktop]\r\nHide_Cursor=false\r\n");
            data.refresh();
            Assert.Equal("false", data.inidata["Desktop|Hide_Cursor"]);
            Assert.Null(data.inidata["Desktop|Hide_Taskbar"]);
        }

        [Fact]
        public void DisplayInfoReadsOnlyAFivePartMode()
        {
            // A mode has five '|'-separated parts. Five parts come back unchanged in text, four
            // give all zeros, and a non-numeric part throws FormatException.
            Assert.Equal("2|1920|1080|32|60", new DisplayInfo("2|1920|1080|32|60").text);
            Assert.Equal("0|0|0|0|0", new DisplayInfo("1|640|480|32").text);
            Assert.Throws<FormatException>(() => new DisplayInfo("1|w|480|32|60"));
        }

        [Fact]
        public void ListOptionItemsSortByName()
        {
            ObservableCollection<ListOptionItem> list = new ObservableCollection<ListOptionItem>
            {
                new ListOptionItem("Sound"), new ListOptionItem("Artwork"), new ListOptionItem("Guides")
            };
            // ObservableCollection has no Sort of its own, so this is an extension method; it must
            // leave the items ordered by name.
            list.Sort();
            Assert.Equal(new[] { "Artwork", "Guides", "Sound" }, list.Select(i => i.name));
        }
    }
}
