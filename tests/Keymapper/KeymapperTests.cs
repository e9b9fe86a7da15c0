using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RocketLauncher.Properties;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Util;
using Xunit;

namespace RocketLauncher.Tests.Keymapper
{
    /// <summary>
    /// The parts below the keymapper, hotkey, password and log viewer windows: the capture scripts
    /// the forms run, the profile rows KeymapperLoader keeps, and the log entries the viewer shows.
    /// </summary>
    public class KeymapperTests
    {
        private static KeymapperData Profile(KeymapperData.KeymapperTypes mapper, KeymapperData.ProfileTypes type, string name, string file)
        {
            return new KeymapperData { keymappertype = mapper.ToDescription(), profiletype = type.ToDescription(), systemName = "MAME", name = name, specificName = file, filename = file };
        }

        [Fact]
        public void PasswordScriptBindsTheNavigationKeysThePasswordFormWritesToTheDirectionsItReads()
        {
            string script = Encoding.UTF8.GetString(Resources.NavigationalCapture);
            // PasswordForm.startScript puts these variables in place of <<NAVKEYS>>, and
            // clipboardUpdated shows an arrow for these directions.
            Assert.Contains("<<NAVKEYS>>", script);
            var bound = Regex.Matches(script, @"BindKeys\((\w+), ""(\w+)""\)").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            Assert.Equal(new Dictionary<string, string> {
                { "navUpKey", "up" }, { "navDownKey", "down" }, { "navLeftKey", "left" }, { "navRightKey", "right" },
                { "navP2UpKey", "p2up" }, { "navP2DownKey", "p2down" }, { "navP2LeftKey", "p2left" }, { "navP2RightKey", "p2right" } }, bound);
        }

        [Fact]
        public void HotkeyCaptureScriptsAreWhereTheRunnerLooksAndTakeTheDeadzone()
        {
            // new AhkScriptRunner("KeyCapture.ahk") runs the copy in the application folder.
            Assert.True(File.Exists(Path.Combine(FileUtils.getApplicationDirectory(), "KeyCapture.ahk")));
            // HotKeyForm.setupRunners replaces this exact text with the dead zone.
            string joystick = Encoding.UTF8.GetString(Resources.JoystickCapture);
            Assert.Single(Regex.Matches(joystick, Regex.Escape("Deadzone = %1%")));
        }

        [Fact]
        public void NewProfilesJoinTheRowOfTheirSystemTypeAndName()
        {
            KeymapperLoader loader = KeymapperLoader.getInstance();
            KeymapperData jtk = Profile(KeymapperData.KeymapperTypes.JOYTOKEY_TYPE, KeymapperData.ProfileTypes.EMULATOR_PROFILE, "MAME", "MAME.cfg");
            KeymapperData jtkCustom = Profile(KeymapperData.KeymapperTypes.JOYTOKEY_TYPE, KeymapperData.ProfileTypes.EMULATOR_PROFILE, "mame", "Arcade.cfg");
            KeymapperData jtkGame = Profile(KeymapperData.KeymapperTypes.JOYTOKEY_TYPE, KeymapperData.ProfileTypes.GAME_PROFILE, "MAME", "pacman.cfg");
            KeymapperData xpd = Profile(KeymapperData.KeymapperTypes.XPADDER_TYPE, KeymapperData.ProfileTypes.EMULATOR_PROFILE, "MAME", "p1.xpadderprofile");
            KeymapperData ahk = Profile(KeymapperData.KeymapperTypes.AHK_TYPE, KeymapperData.ProfileTypes.EMULATOR_PROFILE, "MAME", "MAME.ahk");
            foreach (KeymapperData kmd in new[] { jtk, jtkCustom, jtkGame, xpd, ahk })
                loader.addNewKeyMapperFile(kmd);

            // JoyToKey and Xpadder files sit under one row per system, type and name (any case);
            // each AHK file is its own row.
            List<KeymapperData> jtkRows = loader.joytokey_list.Where(r => r.systemName == "MAME").ToList();
            Assert.Equal(2, jtkRows.Count);
            KeymapperData emuRow = jtkRows.Single(r => r.profiletype == "Emulator");
            Assert.Equal("", emuRow.filename);
            Assert.Equal(new[] { jtk, jtkCustom }, emuRow.specific_profiles);
            Assert.Equal(new[] { xpd }, loader.xpadder_list.Single(r => r.systemName == "MAME").specific_profiles);
            Assert.Same(ahk, loader.ahk_list.Single(r => r.systemName == "MAME"));

            // Delete takes the file out of its row and the row goes with its last file.
            emuRow.specific_profiles.Remove(jtkCustom);
            emuRow.specific_profiles.Remove(jtk);
            foreach (KeymapperData row in new[] { emuRow, jtkRows.Single(r => r != emuRow), loader.xpadder_list.Single(r => r.systemName == "MAME"), ahk })
                loader.removeKeyMapperEntry(row);
            Assert.DoesNotContain(loader.joytokey_list.Concat(loader.xpadder_list).Concat(loader.ahk_list), r => r.systemName == "MAME");
        }

        [Fact]
        public void LogEntriesRankTheLevelsTheFiltersOfferAndKeepTheFullDataForDetailAndExport()
        {
            // The min/max level filters offer these; an unknown level ranks 0, which they read as NONE.
            int[] ranks = new[] { "DEBUG", "INFO", "WARNING", "ERROR" }.Select(LogEntry.getLogLevelIndex).ToArray();
            Assert.Equal(ranks.OrderBy(r => r), ranks);
            Assert.True(ranks[0] > 0 && ranks.Distinct().Count() == ranks.Length);
            Assert.Equal(LogEntry.getLogLevelIndex("WARNING"), LogEntry.getLogLevelIndex("warning"));
            Assert.Equal(0, LogEntry.getLogLevelIndex("NONE"));

            // A long entry shows 15 lines in the grid; the detail form and the HTML export get all.
            string data = string.Join(Environment.NewLine, Enumerable.Range(1, 20).Select(i => "line " + i));
            LogEntry entry = new LogEntry(1, "10:15:30:250", "MD", "DEBUG", "+5", data);
            entry.updateLogData();
            Assert.EndsWith("line 15" + Environment.NewLine + "[More...]", entry.logData);
            Assert.Equal(data, entry.fullLogData);
            Assert.Contains("line 19<br>line 20</td>", entry.exportToHTML());
        }
    }
}
