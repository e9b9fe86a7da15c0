/*
 * Event handlers and helpers on the main window for managing systems. They create and delete
 * systems through the current database plugin, write emulator and ROM settings into ini files, and
 * rebuild ini files against embedded templates. They also open emulator and 7z folders in
 * Explorer, sort the games grid and launch a ROM chosen by hand. CreateSystem hands systems_list
 * to a modal form, then refreshes the list, resets the filter and selects the new system. The
 * handlers share window state: selectedSystemName, isGlobalSystem, settings_folder, systems_list
 * and the loaded ini objects (emulatorini, RLini, rlglobalini, pluginsini). All folder-opening
 * paths end in openEmuFolder and browseToFolder.
 */
using log4net;
using Microsoft.Win32;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace RocketLauncher.UI.Forms
{
    public partial class BaseWindow
    {

        /// <summary>
        /// Ctrl, Escape, the menu key and the Windows keys are left alone; any other key moves
        /// focus to the filter box. With Ctrl+F, the Ctrl press is ignored, but the F press arrives
        /// with e.Key == F and moves focus.
        /// </summary>
        private void lstSystem_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            //Focus on filter text box when a key is pressed
            List<Key> keys = new List<Key>();
            keys.Add(Key.LeftCtrl);
            keys.Add(Key.RightCtrl);
            keys.Add(Key.Escape);
            keys.Add(Key.Apps);
            keys.Add(Key.LWin);
            keys.Add(Key.RWin);
            // Once the filter box has focus, this check no longer calls Focus again on later
            // keystrokes.
            if (!txtFilterSystems.IsFocused && !keys.Contains(e.Key))
            {
                //Focus on Filter textbox
                txtFilterSystems.Focus();
            }
        }

        /// <summary>
        /// Opens CreateSystemForm as a modal dialog owned by this window and gives it the current
        /// systems_list. The result is acted on only when ShowDialog returns true and the returned
        /// NewGameSystem is not marked cancelled; a dialog closed any other way changes nothing.
        /// </summary>
        private void CreateSystem(object sender, System.Windows.RoutedEventArgs e)
        {
            CreateSystemForm createWindow = new CreateSystemForm(systems_list);
            createWindow.Owner = this;
            Nullable<bool> dialogResult = createWindow.ShowDialog();
            if (dialogResult == true)
            {
                NewGameSystem NewGameSystem = createWindow.Result;
                if (!NewGameSystem.cancelled)
                {
                    string resultsMsg = "";
                    // A results line is added only for Generated uploads. For example,
                    // nrGamesAddedToDatabase of 12 produces "12 games were found using extensions
                    // '...' and added to the database", while 0 produces the "database won't be
                    // created" text.
                    if (NewGameSystem.databaseUpload == DatabaseUploadType.Generated)
                    {
                        if (NewGameSystem.nrGamesAddedToDatabase == 0)
                        {
                            resultsMsg = "\r\nNo roms were found using extensions '" + NewGameSystem.selectedEmulatorExtensions + "', database won't be created";
                        }
                        else
                        {
                            resultsMsg = "\r\n" + NewGameSystem.nrGamesAddedToDatabase + " games were found using extensions '" + NewGameSystem.selectedEmulatorExtensions + "' and added to the database";
                        }
                    }
                    MessageBoxResult result = System.Windows.MessageBox.Show("System was successfully created!" + resultsMsg, "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    // The list is refreshed, the filter text cleared and the filters reapplied
                    // before selecting. If a filter still hid the new system, setting
                    // SelectedValue to its name would find no item to select.
                    refreshSystemsList(true);
                    txtFilterSystems.Clear();
                    ApplySystemFilters();
                    lstSystem.SelectedValue = NewGameSystem.systemName;
                }
            }
        }

        /// <summary>
        /// Returns true only when the plugin allows system creation and every step below completes
        /// without an exception. Returns false when the plugin refuses, or after showing the error
        /// box for a failure. The wait cursor lasts for the whole using block.
        /// </summary>
        public bool AddNewSystemToDatabase(NewGameSystem ngs)
        {
            DatabasePlugin dbplugin = DatabasePluginManager.getCurrentDatabasePlugin();
            if (dbplugin.canCreateSystem())
            {
                using (new WaitCursor())
                {
                    // The "<BOTTOM>" choice, matched in any case, is passed to the plugin as a
                    // null parent system; any other selection is passed through as the parent
                    // name.
                    string parentsystem = ngs.selectedSystem.Equals("<BOTTOM>", StringComparison.InvariantCultureIgnoreCase) ? null : ngs.selectedSystem;

                    try
                    {
                        // The system name is used for both of the first two arguments.
                        dbplugin.createSystem(ngs.systemName, ngs.systemName, parentsystem, ngs.clearOldData);

                        //Setup settings for this system
                        if (ngs.newEmulator != null)
                        {
                            // The new emulator goes into the system's own Emulators.ini when
                            // addEmulatorToSystem is set, and otherwise into Global Emulators.ini.
                            // For system "MySystem" the first case gives
                            // rlfolder\Settings\MySystem\Emulators.ini.
                            string emuidfile = RLUIini.rlfolder + "\\Settings\\" + (ngs.addEmulatorToSystem ? ngs.systemName + "\\Emulators.ini" : "Global Emulators.ini");
                            string emuidpath = System.IO.Path.GetDirectoryName(emuidfile);
                            // A missing folder and file are created first so IniFile has a file to
                            // write into. The stream returned by File.Create is disposed at once
                            // so its handle is released before the ini writes.
                            if (!System.IO.File.Exists(emuidfile))
                            {
                                System.IO.Directory.CreateDirectory(emuidpath);
                                System.IO.File.Create(emuidfile).Dispose();
                            }
                            IniFile emuMainIni = new IniFile(emuidfile);
                            // The first five keys write an empty string for a null field. The
                            // GUI_Path, Config_Params and Virtual_Emulator writes below instead
                            // pass null when the value is null or only whitespace.
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "Emu_Path", ngs.newEmulator.path == null ? "" : ngs.newEmulator.path);
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "Rom_Extension", ngs.newEmulator.rom_extensions == null ? "" : ngs.newEmulator.rom_extensions);
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "Module", ngs.newEmulator.module == null ? "" : ngs.newEmulator.module);
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "Pause_Save_State_Keys", ngs.newEmulator.save_state_keys == null ? "" : ngs.newEmulator.save_state_keys);
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "Pause_Load_State_Keys", ngs.newEmulator.load_state_keys == null ? "" : ngs.newEmulator.load_state_keys);
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "GUI_Path", (ngs.newEmulator.guipath==null || ngs.newEmulator.guipath.Trim().Length==0) ? null : ngs.newEmulator.guipath);
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "Config_Params", (ngs.newEmulator.configparams == null || ngs.newEmulator.configparams.Trim().Length == 0) ? null : ngs.newEmulator.configparams);
                            emuMainIni.IniWriteValue(ngs.newEmulator.name, "Virtual_Emulator", (ngs.newEmulator.virtualemulator == null || ngs.newEmulator.virtualemulator.Trim().Length == 0) ? null : ngs.newEmulator.virtualemulator);
                        }

                        // Every new system gets its own Emulators.ini with a ROMS section, whether
                        // or not an emulator was added. When the emulator was written to this same
                        // file above, the existence check finds it and skips creation.
                        string filename = RLUIini.rlfolder + "\\Settings\\" + ngs.systemName + "\\Emulators.ini";
                        string path = System.IO.Path.GetDirectoryName(filename);
                        if (!System.IO.File.Exists(filename))
                        {
                            System.IO.Directory.CreateDirectory(path);
                            System.IO.File.Create(filename).Dispose();
                        }
                        IniFile emuSystemIni = new IniFile(filename);
                        // A null default emulator name or rom path is written as an empty string.
                        emuSystemIni.IniWriteValue("ROMS", "Default_Emulator", ngs.selectedEmulatorName == null ? "" : ngs.selectedEmulatorName);
                        emuSystemIni.IniWriteValue("ROMS", "Rom_Path", ngs.romPaths_piped == null ? "" : ngs.romPaths_piped);

                        //Create database
                        DatabasePlugin dbplug = DatabasePluginManager.getCurrentDatabasePlugin();
                        // nrGamesAddedToDatabase is only set for Generated on a plugin that
                        // can create databases, and CreateSystem reads it for its message. An
                        // upload whose file is null or missing is skipped without any message.
                        switch (ngs.databaseUpload)
                        {
                            // generateDatabaseFromRomPaths returns the number of games it added,
                            // which is stored back on the NewGameSystem.
                            case DatabaseUploadType.Generated:
                                {
                                    if (dbplug.canCreateSystemDatabase())
                                    {
                                        int nrGames = generateDatabaseFromRomPaths(ngs.systemName, false);
                                        ngs.nrGamesAddedToDatabase = nrGames;
                                    }
                                }
                                break;
                            // The uploaded file is passed to the plugin only when the plugin
                            // supports uploads and the file exists.
                            case DatabaseUploadType.UploadFile:
                                {
                                    if (dbplug.canUploadSystemDatabase())
                                    {
                                        if (ngs.uploadedDatabaseFilename != null && System.IO.File.Exists(ngs.uploadedDatabaseFilename))
                                            dbplug.uploadSystemDatabase(ngs.systemName, ngs.uploadedDatabaseFilename);
                                    }
                                }
                                break;
                            // Any other upload type leaves the system without a database step.
                            default:
                                break;
                        }

                        // Reached only after every write above has finished.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // An exception from any step, including file creation or ini writes, ends
                        // up here and the method returns false. Steps completed before the failure
                        // stay in place.
                        System.Windows.MessageBox.Show(ex.Message, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                }
            }
            return false;
        }

        private void RefreshSystems(object sender, System.Windows.RoutedEventArgs e)
        {
            refreshSystemsList(true);
        }

        /// <summary>
        /// Runs only when the plugin supports deletion; otherwise it returns without a message.
        /// Answering No to the first question cancels. The second question only decides removeAll,
        /// which is passed to deleteSystem. An exception from deleteSystem leaves the handler
        /// before the success message and the refresh.
        /// </summary>
        private void DeleteSystem(object sender, System.Windows.RoutedEventArgs e)
        {
            DatabasePlugin dbplugin = DatabasePluginManager.getCurrentDatabasePlugin();
            if (dbplugin.canDeleteSystem())
            {
                if (System.Windows.MessageBox.Show("System " + selectedSystemName + " will be deleted and this operation cannot be reverted, are you sure you want to continue?", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    bool removeAll = false;
                    if (System.Windows.MessageBox.Show("Do you want to remove all associated settings and artwork with this system? Emulators and Roms won't be deleted. If you answer NO the system will only be removed from the database and no content will be deleted.", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                    {
                        removeAll = true;
                    }

                    dbplugin.deleteSystem(selectedSystemName, removeAll);

                    MessageBoxResult result = System.Windows.MessageBox.Show("System was successfully deleted!", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    refreshSystemsList(true);
                }
            }
        }

        /// <summary>
        /// After the user confirms, resets the current tab's plugin settings through
        /// pluginsini.resetPluginsToGlobal.
        /// </summary>
        private void SetPluginsUseGlobal(object sender, System.Windows.RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                pluginsini.resetPluginsToGlobal();
            }
        }
        /// <summary>
        /// Loads Global Plugins.ini from settings_folder into pluginsini. This is skipped without a
        /// message when the selected system is the global one or the file is missing.
        /// </summary>
        private void CopyGlobalPlugins(object sender, System.Windows.RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                string configfile = settings_folder + "\\Global Plugins.ini";
                if (!isGlobalSystem && System.IO.File.Exists(configfile))
                {
                    pluginsini.loadPluginsOptions(configfile, false);
                }
            }
        }

        /// <summary>
        /// Requires exactly one selected row in grdEmulators; zero or several rows show "No
        /// Emulator selected". A single selected row that is not an Emulator does nothing.
        /// </summary>
        private void OpenEmulatorFolder(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdEmulators != null && grdEmulators.SelectedItems != null && grdEmulators.SelectedItems.Count == 1)
                {
                    object emuObj = grdEmulators.SelectedItem;
                    if (emuObj != null && emuObj is RocketLauncher.UI.Entity.Emulator)
                    {
                        RocketLauncher.UI.Entity.Emulator emu = (RocketLauncher.UI.Entity.Emulator)emuObj;
                        openEmuFolder(emu);
                    }
                }
                else
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show("No Emulator selected", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                }
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("No Emulator selected", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// A relative emulator path is resolved against RLUIini.rlfolder. The folder opened is the
        /// path's parent directory, so the path is expected to name the executable. A blank path
        /// shows an error instead.
        /// </summary>
        private void openEmuFolder(RocketLauncher.UI.Entity.Emulator emu)
        {
            string emuPath = emu.path;
            if (emuPath != null && emuPath.Trim().Length > 0)
            {
                if (FileUtils.isRelativePath(emuPath))
                {
                    emuPath = FileUtils.getFullPathFromRelative(RLUIini.rlfolder, emuPath);
                }

                //Get path only
                System.IO.FileInfo fi = new System.IO.FileInfo(emuPath);
                // FileInfo.DirectoryName returns the parent of whatever the path names. If
                // emu.path points at a folder rather than a file, that folder's parent is opened.
                string emuPathFolder = fi.DirectoryName;
                browseToFolder(emuPathFolder);
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("Selected emulator doesn't have a path set", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the folder in Explorer only if it exists; otherwise shows an error naming the
        /// folder. The quotes keep a path containing spaces as a single argument.
        /// </summary>
        private void browseToFolder(string folder)
        {
            if (System.IO.Directory.Exists(folder))
            {
                ProcessStartInfo filebrowserStartInfo = new ProcessStartInfo()
                {
                    FileName = "Explorer.exe",
                    Arguments = "\"" + folder + "\""
                };
                Process.Start(filebrowserStartInfo);
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("Folder " + folder + " doesn't exist", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Looks up the default emulator named in the current emulator ini.
        /// </summary>
        private void OpenDefaultEmulatorFolder(object sender, System.Windows.RoutedEventArgs e)
        {
            string emuName = emulatorini.defaultemulator;
            OpenEmulatorFolderByName(emuName);
        }

        /// <summary>
        /// The name is looked up first in emulatorini. If it is not found there and the system is
        /// not global, it is looked up in Global Emulators.ini under settings_folder. Each kind of
        /// failure shows its own message, and a blank name shows "No Default Emulator is set".
        /// </summary>
        private void OpenEmulatorFolderByName(string emuName)
        {
            if (emuName != null && emuName.Trim().Length > 0)
            {
                RocketLauncher.UI.Entity.Emulator emu = emulatorini.GetEmulator(emuName);
                if (emu != null)
                {
                    openEmuFolder(emu);
                }
                else
                {
                    if (isGlobalSystem)
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show("Emulator " + emuName + " not found in Global Emulators file", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    }
                    else
                    {
                        //Need to check Global file as an emulator with the same name could be defined in Global but not in the system file
                        RocketLauncher.UI.Ini.GlobalEmulatorIni emuGlobalIni = new RocketLauncher.UI.Ini.GlobalEmulatorIni(settings_folder);
                        RocketLauncher.UI.Entity.Emulator emuGlobal = emuGlobalIni.GetEmulator(emuName);
                        if (emuGlobal != null)
                        {
                            openEmuFolder(emuGlobal);
                        }
                        else
                        {
                            MessageBoxResult result = System.Windows.MessageBox.Show("Emulator " + emuName + " not found in this system's Emulators file nor Global Emulators file", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                        }
                    }
                }
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("No Default Emulator is set", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Needs exactly one selected game in grdGames. The game's own emulator is used, or the
        /// default emulator when that field is blank. If both are blank, OpenEmulatorFolderByName
        /// reports that no default emulator is set.
        /// </summary>
        private void OpenAlternateEmulatorFolder(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender != null)
            {
                if (grdGames != null && grdGames.SelectedItems != null && grdGames.SelectedItems.Count == 1)
                {
                    object gameObj = grdGames.SelectedItem;
                    if (gameObj != null && gameObj is RocketLauncher.UI.Entity.Game)
                    {
                        RocketLauncher.UI.Entity.Game game = (RocketLauncher.UI.Entity.Game)gameObj;
                        string emuName = game.emulator;
                        if (emuName == null || emuName.Trim().Length == 0)
                            emuName = emulatorini.defaultemulator;
                        OpenEmulatorFolderByName(emuName);
                    }
                }
                else
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show("No Game selected", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                }
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("No Game selected", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Opens the 7z extract folder in Explorer. For a non-global system, a "use_global" value,
        /// matched in any case, is replaced by the matching value from rlglobalini. The attach flag
        /// is honoured only when it trims to the exact lowercase "true". For example, path "Temp"
        /// with the flag set for system "MySystem" becomes "Temp\MySystem". That result is then
        /// resolved against rlfolder because it is relative.
        /// </summary>
        private void Clear7zExtractPath(object sender, System.Windows.RoutedEventArgs e)
        {
            string filepath = RLini.sevenzpath;
            if (filepath != null && filepath.Trim().Length > 0)
            {
                if (!isGlobalSystem)
                {
                    if (filepath.Equals("use_global", StringComparison.InvariantCultureIgnoreCase))
                    {
                        filepath = rlglobalini.inidata["7z|7z_Extract_Path"];
                    }
                    string attachSystem = RLini.sevenzattachsystem;
                    if (attachSystem.Equals("use_global", StringComparison.InvariantCultureIgnoreCase))
                    {
                        attachSystem = rlglobalini.inidata["7z|7z_Attach_System_Name"];
                    }
                    if (attachSystem.Trim().Equals("true"))
                    {
                        filepath = filepath + "\\" + selectedSystemName;
                    }
                }

                // The system name is appended before relative paths are resolved, so the appended
                // folder also lands under rlfolder.
                if (FileUtils.isRelativePath(filepath))
                {
                    filepath = FileUtils.getFullPathFromRelative(RLUIini.rlfolder, filepath);
                }
                browseToFolder(filepath);
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("Extract Path isn't set", "Confirmation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Rewrites ini files using the embedded templates in Properties.Resources as the
        /// reference. A global system uses the Global_* templates, and every other system uses the
        /// per-system ones. For the global system, a second question sets fixAll, which also
        /// repairs each other system's files.
        /// </summary>
        private void FixIniFiles(object sender, System.Windows.RoutedEventArgs e)
        {
            string phrase = isGlobalSystem ? "This operation will fix your settings files by removing any settings that are no longer used by RocketLauncher and adding any new settings with their default values. Your current settings that are still valid will be left untouched.\r\nThis will be applied to all your GLOBAL settings files, it's recommended that you backup your files before continuing. Are you sure you want to proceed?" : "This will fix all settings files for " + selectedSystemName + ", it's recommended that you backup your files before continuing. Are you sure you want to proceed?";
            if (System.Windows.MessageBox.Show(phrase, "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                bool fixAll = false;
                if (isGlobalSystem)
                {
                    if (System.Windows.MessageBox.Show("Do you want to fix the settings files for ALL your systems besides the GLOBAL settings?\r\nIf you answer 'No' only your GLOBAL settings will be fixed.", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                    {
                        fixAll = true;
                    }
                }

                // file is updated before each fixIniFile call so the catch can name the file that
                // failed. The single try covers the whole sequence, so one failure stops all later
                // files.
                string file = "";
                using (new WaitCursor())
                {
                    try
                    {
                        IniFixer rliniFixer = new IniFixer();
                        file = settings_folder + (isGlobalSystem ? "\\Global RocketLauncher.ini" : "\\" + selectedSystemName + "\\RocketLauncher.ini");
                        rliniFixer.fixIniFile(file, isGlobalSystem ? RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_RocketLauncher) : RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.RocketLauncher), null);

                        file = settings_folder + (isGlobalSystem ? "\\Global Pause.ini" : "\\" + selectedSystemName + "\\Pause.ini");
                        rliniFixer.fixIniFile(file, isGlobalSystem ? RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_Pause) : RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Pause), null);

                        file = settings_folder + (isGlobalSystem ? "\\Global Bezel.ini" : "\\" + selectedSystemName + "\\Bezel.ini");
                        rliniFixer.fixIniFile(file, isGlobalSystem ? RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Global_Bezel) : RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Bezel), null);

                        // Global only: the general RocketLauncher.ini and the UI ini in the
                        // application directory are also repaired.
                        if (isGlobalSystem)
                        {
                            //Fix Global RL.ini
                            rliniFixer.fixIniFile(settings_folder + "\\RocketLauncher.ini", RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.General_RocketLauncher), null);

                            //Fix UI ini
                            List<string> cantfixtags = new List<string>();
                            // The ADMIN and UPDATER tags are passed as the third argument of
                            // fixIniFile only for the UI ini; every other call passes null.
                            cantfixtags.Add("ADMIN");
                            cantfixtags.Add("UPDATER");
                            rliniFixer.fixIniFile(FileUtils.getApplicationDirectory() + "\\Settings\\RocketLauncherUI.ini", RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.RocketLauncherUI), cantfixtags);
                        }

                        // The entry named GLOBAL, matched in any case, is skipped because its
                        // files were handled above with the global templates.
                        if (fixAll)
                        {
                            foreach (GameSystem system in systems_list)
                            {
                                if (!system.name.Equals("GLOBAL", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    file = settings_folder + "\\" + system.name + "\\RocketLauncher.ini";
                                    rliniFixer.fixIniFile(file, RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.RocketLauncher), null);
                                    file = settings_folder + "\\" + system.name + "\\Pause.ini";
                                    rliniFixer.fixIniFile(file, RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Pause), null);
                                    file = settings_folder + "\\" + system.name + "\\Bezel.ini";
                                    rliniFixer.fixIniFile(file, RocketLauncher.UI.Util.FileUtils.ToStream(RocketLauncher.Properties.Resources.Bezel), null);
                                }
                            }
                        }
                        // The global flag and system name are copied before
                        // refreshSystemsList(true), so the branch below uses the values from
                        // before the refresh. A non-global system is reselected by name. For the
                        // global system, the loaded ini objects are reloaded so they reflect the
                        // rewritten files.
                        bool currentSystemIsGlobal = isGlobalSystem;
                        string currentSystemName = selectedSystemName;
                        refreshSystemsList(true);
                        if (!currentSystemIsGlobal)
                        {
                            lstSystem.SelectedValue = currentSystemName;
                        }
                        else
                        {
                            RLini.reloadIni();
                            Pauseini.reloadIni();
                            bezelini.reloadIni();
                            generalRLini.reloadIni();
                            RLUIini.reloadIni();
                        }
                        System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show("Process Complete!", "Complete", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("Error fixing ini File '" + file + "'", ex);
                        System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show("Error fixing ini File '" + file + "' - " + ex.Message, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the DataGrid's built-in sorting. Clicking the column that is already the first
        /// sort key flips its direction; any other column starts ascending. With no sort,
        /// FirstOrDefault returns a default SortDescription whose PropertyName is null, so the
        /// click sorts ascending. For example, clicking "year" twice sorts year ascending, then
        /// descending, each time with name ascending as the second key.
        /// </summary>
        private void grdGamesDb_Sorting(object sender, DataGridSortingEventArgs e)
        {
            var myDataGrid = (DataGrid)sender;
            var view = CollectionViewSource.GetDefaultView(myDataGrid.ItemsSource);
            ListSortDirection direction = ListSortDirection.Ascending;
            if (view.SortDescriptions.FirstOrDefault().PropertyName == e.Column.SortMemberPath)
                direction = ((view.SortDescriptions.FirstOrDefault().Direction == ListSortDirection.Descending) ? ListSortDirection.Ascending : ListSortDirection.Descending);
            // All previous sort keys are dropped, so only the clicked column and the name
            // tie-breaker remain.
            view.SortDescriptions.Clear();

            AddSortColumn((DataGrid)sender, e.Column.SortMemberPath, direction);
            if (e.Column.SortMemberPath != "name")
            {
                AddSortColumn((DataGrid)sender, "name", ListSortDirection.Ascending);
            }

            // Marking the event handled stops the DataGrid from applying its own sort on top of
            // this one.
            e.Handled = true;
        }

        /// <summary>
        /// Appends one sort key to the grid's default collection view. It also sets SortDirection
        /// on every column bound to that property so the header shows the direction.
        /// </summary>
        private void AddSortColumn(DataGrid sender, string sortColumn, ListSortDirection direction)
        {
            ICollectionView view;
            string sortColumnLocal = sortColumn;
            view = CollectionViewSource.GetDefaultView(sender.ItemsSource);
            view.SortDescriptions.Add(new SortDescription(sortColumnLocal, direction));
            foreach (DataGridColumn column in sender.Columns.Where(c => c.SortMemberPath == sortColumnLocal))
            {
                column.SortDirection = direction;
            }

        }

        /// <summary>
        /// Shows a file dialog that starts in the first configured ROM path that exists. A relative
        /// path is resolved against main_folder. If no path exists, the dialog keeps its default
        /// folder. Only a confirmed selection is launched, for the currently selected system.
        /// </summary>
        private void LaunchGameManual(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            Collection<string> rompaths = emulatorini.rom_paths;
            if (rompaths != null && rompaths.Count > 0)
            {
                string folderToOpen;
                foreach (string rompath in rompaths)
                {
                    folderToOpen = rompath;
                    if (FileUtils.isRelativePath(rompath))
                    {
                        folderToOpen = FileUtils.getFullPathFromRelative(main_folder, rompath);
                    }
                    if (System.IO.Directory.Exists(folderToOpen))
                    {
                        // Existence is checked on the untrimmed path, while the trimmed form
                        // becomes the initial directory. The break keeps the first match in
                        // rom_paths order.
                        openFileDialog.InitialDirectory = folderToOpen.Trim();
                        break;
                    }
                }
            }
            if (openFileDialog.ShowDialog() == true)
            {
                string fileToOpen = openFileDialog.FileName;
                var sys = getSelectedSystem();
                launchGame(sys, fileToOpen, null);
            }
        }
    }
}
