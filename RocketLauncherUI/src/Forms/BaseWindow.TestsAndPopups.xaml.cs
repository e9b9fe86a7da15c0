/*
 * Handles the main window's test, export, settings and database actions, and keeps its custom
 * popups in step with the controls they belong to. Test actions read the single selected row of
 * grdGamesDb, or use the pseudo game "DUMMY", and pass a mode string such as "-m fade" or "-e
 * \"name\"" to launchGame. Bezel and IC actions confirm with the user, then reset settings to
 * global, load them from a chosen or global ini file, or save them to a chosen ini file.
 * setPopupVisibility sets isPopupActive and opens each popup only while its base control shows
 * inside its scroll viewer. While that flag stays set, scrolling and window moves re-run the
 * check; Escape, deactivation and resetPopupVisibility clear the flag and close the popups. The
 * games grid header menu toggles column visibility but always leaves at least one column visible.
 */
using Microsoft.Win32;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using log4net;
using System.Management;
using System.Xml.XPath;

namespace RocketLauncher.UI.Forms
{
    public partial class BaseWindow : Window, INotifyPropertyChanged, PopupListener
    {
        /*-----------------------------------------------------------*/
        /* ACTIONS */
        /*-----------------------------------------------------------*/


        private void LaunchMultiGameTest(object sender, RoutedEventArgs e)
        {
            // Multigame counts as enabled when the system value is "true", or when it is
            // "use_global" and the global ini value is "true", ignoring case in both checks. For
            // example, "use_global" with a global "TRUE" enables it, and any other system value
            // leaves it disabled.
            bool isEnabled = false;
            if (RLini.mgenabled.Equals("true", StringComparison.InvariantCultureIgnoreCase))
            {
                isEnabled = true;
            }
            else if (RLini.mgenabled.Equals("use_global", StringComparison.InvariantCultureIgnoreCase))
            {
                // The global ini data is keyed by section and key joined with "|".
                string value = rlglobalini.inidata["MultiGame|MultiGame_Enabled"];
                if (value.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                {
                    isEnabled = true;
                }
            }
            if (isEnabled)
            {
                // LaunchGameTest applies its name-tag check only when it receives this exact "-m
                // mg" string.
                LaunchGameTest("-m mg");
            }
            else {
                MessageBox.Show("You don't have MultiGame enabled for this system", ("Warning"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        private void LaunchGameTest(string mode)
        {
            // Needs a non-global system and exactly one selected row. Otherwise the user sees "No
            // game is selected", even when the actual reason is that the global system is
            // selected.
            if (!isGlobalSystem && grdGamesDb != null && grdGamesDb.SelectedItems != null && grdGamesDb.SelectedItems.Count == 1)
            {
                Object selected = grdGamesDb.SelectedItem;
                // A selected row that is not a GameXml does nothing and shows no message.
                if (selected is GameXml)
                {
                    GameXml game = (GameXml)selected;
                    string sysName = getSelectedSystem();
                    string gameName = game.name;

                    if (mode.Equals("-m mg"))
                    {
                        // In multigame mode the name must contain one of these tags, each
                        // including its trailing space. "Game (Disc 1)" passes, while "Game
                        // (Disc1)" and "Game (disc 1)" are rejected, because Contains compares
                        // ordinally and is case-sensitive.
                        if (!gameName.Contains("(Disc ") && !gameName.Contains("(Disk ") && !gameName.Contains("(Cart ") && !gameName.Contains("(Tape ") && !gameName.Contains("(Cassette ") && !gameName.Contains("(Part ") && !gameName.Contains("(Side "))
                        {
                            MessageBox.Show("Selected game doesn't have a proper multigame tag on it's name", ("Warning"), MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }

                    // The mode string goes unchanged to launchGame, together with the system and
                    // game names.
                    launchGame(sysName, gameName, mode);
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No game is selected", ("Information"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        //for WPF Bindings
        public void LaunchWith()
        {
            // Uses the same single-selection rule as LaunchGameTest, but launches with an emulator
            // chosen by the user.
            if (!isGlobalSystem && grdGamesDb != null && grdGamesDb.SelectedItems != null && grdGamesDb.SelectedItems.Count == 1)
            {
                Object selected = grdGamesDb.SelectedItem;
                if (selected is GameXml)
                {
                    GameXml game = (GameXml)selected;
                    string sysName = getSelectedSystem();
                    string gameName = game.name;

                    // A null result from findEmulatorName means no emulator was chosen, so the
                    // launch is skipped without a message.
                    string emuName = findEmulatorName(false, false);
                    if (emuName != null) {
                        // The emulator name is wrapped in double quotes so a name with spaces
                        // stays one argument. For example, Emu Two becomes -e "Emu Two".
                        string mode = "-e \"" + emuName + "\"";
                        launchGame(sysName, gameName, mode);
                    }
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No game is selected", ("Information"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        private void LaunchDummyGameTest(string mode)
        {
            // The dummy launch runs for every system except one whose name is exactly "GLOBAL".
            // CompareTo is case-sensitive, so "global" is not skipped here.
            string sysName = getSelectedSystem();
            if (sysName.CompareTo("GLOBAL") != 0)
            {
                launchGame(sysName, "DUMMY", mode);
            }
        }
        private void TestFade(object sender, RoutedEventArgs e)
        {
            // Each test handler differs only in the mode string it sends with the DUMMY game.
            LaunchDummyGameTest("-m fade");
        }
        private void TestFade7z(object sender, RoutedEventArgs e)
        {
            LaunchDummyGameTest("-m fade7z");
        }
        private void TestFadeSystem(object sender, RoutedEventArgs e)
        {
            // Sends the same "-m fade" mode as TestFade.
            LaunchDummyGameTest("-m fade");
        }
        private void TestFade7zSystem(object sender, RoutedEventArgs e)
        {
            // Sends the same "-m fade7z" mode as TestFade7z.
            LaunchDummyGameTest("-m fade7z");
        }
        private void TestPause(object sender, RoutedEventArgs e)
        {
            LaunchDummyGameTest("-m pause");
        }
        private void ViewSystemNotes(object sender, RoutedEventArgs e)
        {
            // The form is owned by this window and shown modally, so this handler waits until the
            // form closes.
            SystemNotesForm form = new SystemNotesForm(getSelectedSystem());
            form.Owner = this;
            form.ShowDialog();
        }
        private void LaunchFrontend(object sender, RoutedEventArgs e)
        {
            // A null or empty path means no active frontend is configured. An existing path is
            // then also checked on disk before anything starts.
            string fePath = frontendsini.getActiveFrontendFullPath();
            if (fePath == null || fePath.Length == 0)
            {
                MessageBox.Show("You don't have an active frontend defined, please configure it in the RLUI tab", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!File.Exists(fePath))
            {
                MessageBox.Show("Frontend not found in " + fePath, ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                ProcessStartInfo fepsi = new ProcessStartInfo();
                fepsi.FileName = fePath;
                // The working directory is the executable's own folder, so relative paths the
                // frontend uses resolve from there rather than from this application's folder.
                fepsi.WorkingDirectory = Path.GetDirectoryName(fePath);
                Process.Start(fepsi);
            }
        }
        private void ExportSystemAudit(object sender, RoutedEventArgs e)
        {
            if (!isGlobalSystem)
            {
                if (games_view != null)
                {
                    // The view's source is cast to ObservableCollection<GameXml>. Any other source
                    // type would throw an InvalidCastException here, because this handler has no
                    // catch.
                    ObservableCollection<GameXml> games = (ObservableCollection<GameXml>)games_view.SourceCollection;
                    if (games != null && games.Count > 0)
                    {
                        // An export format must be set in RLUIini before either export form opens.
                        if (RLUIini.auditlistexporter == null || RLUIini.auditlistexporter.Length == 0)
                        {
                            MessageBox.Show("You don't have an export format defined, please configure it in the RLUI tab", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else {
                            // The system-level export receives the selected system name and the
                            // games currently loaded in the view.
                            AuditExportForm exportForm = new AuditExportForm(getSelectedSystem(), games);
                            exportForm.Owner = this;
                            exportForm.ShowDialog();
                        }
                    }
                }
            }
        }
        private void ExportFullAudit(object sender, RoutedEventArgs e)
        {
            bool ranAudit = false;
            // At least one system in systems_audit_list must have auditRan set, otherwise the
            // export stops with an error.
            foreach (SystemXml system in systems_audit_list)
            {
                if (system.auditRan)
                {
                    ranAudit = true;
                    break;
                }
            }
            if (!ranAudit)
            {
                MessageBox.Show("You didn't run the audit in any system yet", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (systems_audit_list != null && systems_audit_list.Count > 0) {
                if (RLUIini.auditlistexporter == null || RLUIini.auditlistexporter.Length == 0)
                {
                    MessageBox.Show("You don't have an export format defined, please configure it in the RLUI tab", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The full export receives the whole systems_audit_list, including systems
                    // whose audit has not run.
                    AuditExportForm exportForm = new AuditExportForm(systems_audit_list);
                    exportForm.Owner = this;
                    exportForm.ShowDialog();
                }
            }
        }

        private void ChangeLaunchPassword(object sender, RoutedEventArgs e)
        {
            PasswordForm form = new PasswordForm();            
            form.Owner = this;
            form.ShowDialog();

            // The password is stored in generalRLini only when the dialog was not cancelled.
            // Cancelling leaves the existing value unchanged.
            if (!form.wasCancelled())
            {
                string password = form.getPassword();
                generalRLini.launchpassword = password;
            }
        }
        private void RenameSystem(object sender, RoutedEventArgs e)
        {
            string sysname = getSelectedSystem();
            if (sysname == null || sysname.Length == 0)
            {
                MessageBox.Show("No system selected", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // GLOBAL is matched here ignoring case, so "global" is also refused.
            if (sysname.Equals("GLOBAL", StringComparison.InvariantCultureIgnoreCase))
            {
                MessageBox.Show("GLOBAL system cannot be renamed", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            InputDialog inputDialog = new InputDialog("Type the new name for " + sysname + " and press the OK button", "This will rename all the necessary files and folders, but it won't touch your rom and emulator paths. If you want to change those you will need to do it yourself manually.");
            inputDialog.Owner = this;
            inputDialog.ShowDialog();
            if (!inputDialog.cancelled)
            {
                string newname = inputDialog.input;
                // The duplicate check builds a GameSystem whose name and description are both the
                // new name, and relies on how GameSystem defines equality for Contains. It runs
                // before the blank-name check below.
                if (systems_list.Contains(new GameSystem(newname, newname)))
                {
                    MessageBox.Show("System " + newname + " already exists!", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // A blank or whitespace-only name is ignored without any message.
                if (newname.Trim().Length > 0)
                {
                    // When the database plugin cannot rename systems, nothing happens and no
                    // message is shown.
                    if (DatabasePluginManager.getCurrentDatabasePlugin().canRenameSystem())
                    {
                        GameSystem sys = null;
                        // Finds the in-memory entry by name, ignoring case, so its fields can be
                        // updated after the database rename.
                        foreach (GameSystem s in systems_list)
                        {
                            if (s.name.Equals(sysname, StringComparison.InvariantCultureIgnoreCase))
                            {
                                sys = s;
                                break;
                            }
                        }
                        if (sys != null)
                        {
                            try
                            {
                                string newdescription = newname;
                                // The description is set equal to the new name. The database
                                // rename runs first, and the in-memory entry changes only after it
                                // returns, so an exception leaves the list showing the old name.
                                DatabasePluginManager.getCurrentDatabasePlugin().renameSystem(sysname, newname, newdescription);
                                string mediafolderPath = RLUIini.mediafolderpath;
                                // A relative media folder is resolved against the application
                                // directory before fillSystemPaths rebuilds this system's paths.
                                if (FileUtils.isRelativePath(mediafolderPath))
                                {
                                    mediafolderPath = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), mediafolderPath);
                                }
                                sys.name = newname;
                                sys.description = newdescription;
                                fillSystemPaths(sys, mediafolderPath);

                                // Clears and reapplies the system filter when its text would hide
                                // the renamed system, so the reselection below can find it. For
                                // example, the filter "AB" with the new name "XY" clears the
                                // filter. The check is case-insensitive because both strings are
                                // upper-cased.
                                if (txtFilterSystems.Text.Length > 0 && !newname.ToUpper().Contains(txtFilterSystems.Text.ToUpper()))
                                {
                                    txtFilterSystems.Clear();
                                    ApplySystemFilters();
                                }
                                // Selects the renamed entry by its new name so the rest of the
                                // window follows the change.
                                lstSystem.SelectedValue = newname;
                            }
                            catch (Exception ex)
                            {
                                // The failure is logged with its exception and the message is
                                // shown; the rename stops there.
                                logger.Error("Error renaming system " + sysname + " to " + newname, ex);
                                MessageBox.Show(ex.Message, ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Couldn't find a system named " + sysname + " in the list, something went wrong?", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
        }
        
        private void SetControlsUseGlobal(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Only an answer of Yes resets the controls to global.
                generalRLini.resetControlsToGlobal();
            }
        }

        private void EditSystemDatabase(object sender, RoutedEventArgs e)
        {
            DatabasePlugin newDB = DatabasePluginManager.getCurrentDatabasePlugin();

            // Editing runs only if the current plugin supports it. Otherwise the click does
            // nothing.
            if (newDB.canEditSystemDatabase())
            {
                newDB.editSystemDatabase(selectedSystemName);
            }
        }

        private void LoadBezelProfile(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);	
            if (result == MessageBoxResult.Yes)
            {
                // The file picker starts in main_folder and filters for ini files. A null or empty
                // result means no file was chosen.
                string selectedFile = findFile(main_folder, ".ini", "Ini File|*.ini", main_folder, false);

                if (selectedFile != null && selectedFile.Length > 0)
                {
                    // The second argument is true when loading a chosen profile, while the global
                    // copy below passes false.
                    bezelini.loadBezelOptions(selectedFile, true);
                }
            }
        }

        private void SetBezelUseGlobal(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // A bezel reset spans two ini objects: the bezel options in bezelini, and the
                // bezel-enabled and shader-base values in RLini.
                bezelini.resetBezelToGlobal();
                RLini.resetBezelEnabledToGlobal();
                RLini.resetShaderBaseToGlobal();
            }
        }

        private void CopyGlobalBezel(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The bezel options come from the shared "Global Bezel.ini" in settings_folder. A
                // file that does not exist is skipped silently.
                string filename = settings_folder + "\\Global Bezel.ini";
                // The bezel file is gated on this window's isGlobalSystem, while the two RLini
                // loads below are gated on RLini.isGlobalSystem().
                if (!isGlobalSystem && File.Exists(filename))
                {
                    bezelini.loadBezelOptions(filename, false);
                }

                // The same global RocketLauncher ini supplies both the bezel-enabled flag and the
                // shader options, so it is checked and read twice.
                filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!RLini.isGlobalSystem() && File.Exists(filename))
                {
                    RLini.loadBezelEnabledOption(filename);
                }

                if (!RLini.isGlobalSystem() && File.Exists(filename))
                {
                    RLini.loadShaderOptions(filename, false);
                }
            }
        }

        private void SetICUseGlobal(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Like the bezel reset, the IC reset touches both bezelini and RLini.
                bezelini.resetICToGlobal();
                RLini.resetBezelICEnabledToGlobal();
            }
        }

        private void CopyGlobalIC(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Reads the IC part of the same global bezel file and the IC-enabled flag from the
                // global RocketLauncher ini. Either one is skipped if its file is missing.
                string filename = settings_folder + "\\Global Bezel.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    bezelini.loadICOptions(filename, false);
                }

                filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!RLini.isGlobalSystem() && File.Exists(filename))
                {
                    RLini.loadBezelICEnabledOption(filename);
                }
            }
        }

        private void SaveBezelProfile(object sender, RoutedEventArgs e)
        {
            // DefaultExt adds ".ini" when the user types a name without an extension. ShowDialog
            // returns a nullable bool that is true only when the user confirms.
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = ".ini";
            dlg.Filter = "Ini File|*.ini";

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                string filename = dlg.FileName;

                // The current bezel options are written to the chosen file, which LoadBezelProfile
                // can read back later.
                bezelini.copyBezelOptions(filename);
            }
        }

        private void SaveICProfile(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = ".ini";
            dlg.Filter = "Ini File|*.ini";

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                string filename = dlg.FileName;

                // Only the IC options are written here, as the counterpart of LoadICProfile.
                bezelini.copyICOptions(filename);
            }
        }

        private void LoadICProfile(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                string selectedFile = findFile(main_folder, ".ini", "Ini File|*.ini", main_folder, false);

                if (selectedFile != null && selectedFile.Length > 0)
                {
                    bezelini.loadICOptions(selectedFile, true);
                }
            }
        }

        private void RocketLauncherUI_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                // Adding 1 and then removing 1 leaves the offset unchanged. The two changes make
                // each open popup recompute its position, so it follows the window when it moves.
                foreach (CustomPopup childPopup in popups_list)
                {
                    if (childPopup.IsOpen)
                    {
                        childPopup.HorizontalOffset = childPopup.HorizontalOffset + 1;
                        childPopup.HorizontalOffset = childPopup.HorizontalOffset - 1;
                    }
                }
            }
            catch (Exception) { }//This fails while the main control is initializing
        }
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            popupVisibilityUpdate();
        }
        public void popupVisibilityUpdate()
        {
            // Does nothing until setPopupVisibility has set isPopupActive. Escape, deactivation,
            // resetPopupVisibility and tab changes clear the flag and so stop these updates.
            if (isPopupActive)
            {
                try
                {
                    foreach (CustomPopup childPopup in popups_list)
                    {
                        if (childPopup.IsOpen)
                        {
                            childPopup.HorizontalOffset = childPopup.HorizontalOffset + 1;
                            childPopup.HorizontalOffset = childPopup.HorizontalOffset - 1;

                            // Runs once for each open popup, and every call re-evaluates all
                            // popups in popups_list.
                            setPopupVisibility(true);
                        }
                    }
                }
                catch (Exception) { }//This fails while the main control is initializing
            }
        }

        private void setupPopups(object sender, RoutedEventArgs e)
        {
            // A full pass that opens every popup whose base control is visible, including popups
            // that are currently closed.
            setPopupVisibility(false);
        }

        public void setPopupVisibility(bool onlyOpenPopups) {
            // Setting the flag lets later scroll changes re-run this check through
            // popupVisibilityUpdate.
            isPopupActive = true;
            try
            {
                Console.WriteLine("POPUP...");

                // In open-only mode, if no popup with a visible scroll viewer is open, all popups
                // are closed and the method returns. Scrolling therefore never reopens popups once
                // they are all closed.
                if (onlyOpenPopups)
                {
                    bool allClosed = true;
                    foreach (CustomPopup childPopup in popups_list)
                    {
                        // The cast throws if Scroll is not a ScrollViewer. The outer catch then
                        // ends the whole pass silently.
                        ScrollViewer scroll = (ScrollViewer)childPopup.Scroll;
                        if (scroll != null)
                        {
                            if (scroll.IsVisible)
                            {

                                if (childPopup.IsOpen)
                                {
                                    allClosed = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (allClosed)
                    {
                        //They are all closed, so no need to look for the visibility
                        foreach (CustomPopup childPopup in popups_list)
                        {
                            childPopup.IsOpen = false;
                        }
                        return;
                    }
                }

                foreach (CustomPopup childPopup in popups_list)
                {
                    // Popups with a null Scroll are left in whatever state they already have.
                    ScrollViewer scroll = (ScrollViewer)childPopup.Scroll;
                    if (scroll != null)
                    {
                        if (scroll.IsVisible)
                        {
                            Control baseControl = (Control)childPopup.getBaseControl();
                            if (baseControl != null && baseControl.IsVisible)
                            {
                                // Maps the base control's bounds into the scroll viewer's
                                // coordinates and intersects them with its visible area. With a
                                // 400x300 viewport, a 20-high control at y 350 gives Rect.Empty
                                // and its popup closes. At y 290 the 10-pixel overlap keeps it
                                // open.
                                GeneralTransform gt = baseControl.TransformToAncestor(scroll);
                                Rect bounds = gt.TransformBounds(new Rect(new Point(0, 0), baseControl.RenderSize));

                                Rect result = Rect.Intersect(new Rect(new Point(0, 0), scroll.RenderSize), bounds);

                                if (result == Rect.Empty)
                                {
                                    //Close
                                    childPopup.IsOpen = false;
                                }
                                else
                                {
                                    //Open
                                    childPopup.IsOpen = true;
                                }

                            }
                            else
                            {
                                //Close
                                childPopup.IsOpen = false;
                            }
                        }
                        else
                        {
                            //Close
                            childPopup.IsOpen = false;
                        }
                    }
                }
            }
            catch (Exception) { }//This fails while the main control is initializing
        }

        private void resetPopupVisibility()
        {
            // Clearing the flag stops scroll events from reopening popups. Only popups that have a
            // base control are closed.
            isPopupActive = false;
            try
            {
                foreach (CustomPopup childPopup in popups_list)
                {
                    Control baseControl = (Control)childPopup.getBaseControl();
                    if (baseControl != null)
                    {
                        childPopup.IsOpen = false;
                    }
                }
            }
            catch (Exception) { }//This fails while the main control is initializing
        }

        private void KewDownPreview(object sender, KeyEventArgs e)
        {
            // Only the Escape key closes the popups; any other key passes through.
            if (e.Key == Key.Escape)
                resetPopupVisibility();
        }

        /// <summary>
        /// Applies the same visibility test as setPopupVisibility, using ActualWidth and
        /// ActualHeight with IntersectsWith. An element hidden through IsVisible returns false
        /// before any transform is computed.
        /// </summary>
        private bool IsUserVisible(FrameworkElement element, FrameworkElement container)
        {
            if (!element.IsVisible)
                return false;

            Rect bounds = element.TransformToAncestor(container).TransformBounds(new Rect(0.0, 0.0, element.ActualWidth, element.ActualHeight));
            Rect rect = new Rect(0.0, 0.0, container.ActualWidth, container.ActualHeight);
            return rect.IntersectsWith(bounds);
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A tab change only clears the flag, so open popups stay open but stop following
            // scroll changes.
            isPopupActive = false;
        }

        private void RocketLauncherUI_Deactivated(object sender, EventArgs e)
        {
            resetPopupVisibility();
        }

        private void BrowseToRomPathFolder(object sender, RoutedEventArgs e)
        {
            RomPath rompath = null;
            // Acts only when exactly one rom path row is selected, and otherwise does nothing.
            if (grdRomPath != null && grdRomPath.SelectedItems != null && grdRomPath.SelectedItems.Count == 1)
            {
                rompath = (RomPath)grdRomPath.SelectedItem;
            }
            if (rompath != null)
            {
                string path = rompath.path;
                // A relative rom path is resolved against main_folder before the folder is checked
                // on disk.
                if (FileUtils.isRelativePath(path))
                {
                    path = FileUtils.getFullPathFromRelative(main_folder, path);
                }

                if (System.IO.Directory.Exists(path))
                {
                    // The path is quoted so a folder name containing spaces reaches Explorer as
                    // one argument.
                    ProcessStartInfo startInfo = new ProcessStartInfo { FileName = "Explorer.exe", Arguments = ("\"" + path + "\"") };
                    Process.Start(startInfo);
                }
                else
                {
                    MessageBoxResult result = MessageBox.Show("Folder " + path + " doesn't exist", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void SetGameOptions()
        {
            // The cached gameList is rebuilt only when it has no system or belongs to a different
            // system. Otherwise the same instance is reused.
            if (gameList.system == null || gameList.system != selectedSystemName)
            {
                gameList = new GameXmlList(frontendFolder, selectedSystemName);
            }
            // gameName stays empty for the global system or when there is not exactly one GameXml
            // selected, and the form still opens.
            string gameName = "";
            if (!isGlobalSystem)
            {
                if (grdGamesDb != null && grdGamesDb.SelectedItems != null && grdGamesDb.SelectedItems.Count == 1)
                {
                    Object selected = grdGamesDb.SelectedItem;
                    if (selected is GameXml)
                    {
                        GameXml game = (GameXml)selected;
                        gameName = game.name;
                    }
                }
            }
            ObservableCollection<GameXml> gameList_copy = null;
            try
            {
                // A parse failure shows the exception message and stops before the form opens.
                gameList_copy = gameList.getGameList(false);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error parsing database file, make sure the XML is well-formed.\r\n" + ex.Message, ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (gameList_copy.Count == 0)
            {
                // The message distinguishes an existing but empty database from a database file
                // that cannot be found, using databaseexists.
                MessageBox.Show(gameList.databaseexists ? ("Database file for " + selectedSystemName + " contains no games") : ("Couldn't find the database file for " + selectedSystemName), ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The form receives a new ObservableCollection holding the same GameXml items. Adding
            // or removing entries in it does not change gameList_copy.
            GameOptionsForm form = new GameOptionsForm(selectedSystemName, gameName, new System.Collections.ObjectModel.ObservableCollection<GameXml>(gameList_copy));
            form.Owner = Window.GetWindow(this);
            form.ShowDialog();
        }
        //for WPF
        private void ViewGameOptions(object sender, RoutedEventArgs e)
        {
            SetGameOptions();
        }

        /// <summary>
        /// Returns the number of games written. It returns 0 when no files are found, the user
        /// declines the overwrite, or an exception occurs before the count is set.
        /// </summary>
        private int generateDatabaseFromRomPaths(string systemName, bool issueWarnings)
        {
            int numberGenerated = 0;
            try
            {
                DatabasePlugin database = DatabasePluginManager.getCurrentDatabasePlugin();
                GameAuditor auditor = new GameAuditor(systemName, null);

                // Lists the files in the system's rom paths whose extensions are valid. The flag
                // lets this call issue its own warnings.
                List<string> fileList = auditor.listFilesFromRomPathWithValidExtensions(issueWarnings);                
                if (fileList.Count > 0)
                {
                    bool continueProcess = true;
                    // The overwrite confirmation appears only when warnings are requested; silent
                    // callers replace an existing database directly.
                    if (issueWarnings && database.checkIfSystemDatabaseExists(systemName))
                    {
                        continueProcess = MessageBox.Show("A database for this system already exists, if you continue this database will be replaced. Are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                    }
                    if (continueProcess)
                    {
                        List<string> addedRoms = new List<string>();
                        List<GameXml> gameXmlList = new List<GameXml>();
                        foreach (string file in fileList)
                        {
                            FileInfo info = new FileInfo(file);
                            // The rom name is the file name without its extension, and repeats are
                            // skipped ignoring case. For example, "Abc.zip" and "abc.7z" produce
                            // the single entry "Abc", keeping whichever file is listed first.
                            string rom = Path.GetFileNameWithoutExtension(info.Name);
                            if (!addedRoms.Contains(rom, StringComparer.InvariantCultureIgnoreCase))
                            {
                                gameXmlList.Add(new GameXml(rom, rom, "", "", "", systemName, ""));
                                addedRoms.Add(rom);
                            }
                        }
                        // The count is taken after removing duplicates, so it reflects unique rom
                        // names rather than files.
                        numberGenerated = gameXmlList.Count;
                        gameXmlList.Sort();
                        // Index and image tags are updated after sorting, so they follow the
                        // sorted order passed to createSystemDatabase.
                        GameXml.updateIndexAndImageTags(gameXmlList);
                        database.createSystemDatabase(systemName, gameXmlList, true);
                    }
                }
                else
                {
                    if (issueWarnings)
                        MessageBox.Show("No roms found, database won't be created", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return numberGenerated;
        }

        //for WPF Bindings
        private void GenerateDatabase(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("This will generate a database based on your defined rom paths and the default emulator file extensions for this system.\r\n This will replace your current database file if one exists, so make sure you make a BACKUP of that file before continuing. Are you sure you want to proceed?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                DatabasePlugin database = DatabasePluginManager.getCurrentDatabasePlugin();
                if (database.canCreateSystemDatabase())
                {
                    // A result of 0 means the helper has already shown a message or the user
                    // declined the overwrite, so no success message follows.
                    int numberGenerated = generateDatabaseFromRomPaths(selectedSystemName, true);
                    string message = "";
                    if (numberGenerated == 0)
                    {
                        return;
                    }
                    else
                    {
                        message = numberGenerated + " games were found and added to the database";
                    }
                    MessageBox.Show(message, ("Confirmation"), MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Current Plugin does not allow database creation", ("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void RocketLauncherUI_StateChanged(object sender, EventArgs e)
        {
            // Runs only when RLUIini.minimizetosystray is set and ni exists.
            if (RLUIini.minimizetosystray && ni != null)
            {
                try
                {
                    // Minimizing makes ni visible and hides the window. Any other state sets
                    // ni.Visible back to false.
                    if (this.WindowState == System.Windows.WindowState.Minimized)
                    {
                        ni.Visible = true;
                        this.Hide();
                    }
                    else
                    {
                        ni.Visible = false;
                    }
                }
                catch (Exception) { }
            }
        }

        private void LaunchGameAlternate(object sender, RoutedEventArgs e)
        {
            // A null sender makes the handler return without a message.
            if (sender != null)
            {
                // Uses grdGames and Game rather than grdGamesDb and GameXml, and launches with a
                // null mode.
                if (!isGlobalSystem && grdGames != null && grdGames.SelectedItems != null && grdGames.SelectedItems.Count == 1)
                {
                    Object selected = grdGames.SelectedItem;
                    if (selected is Game)
                    {
                        Game game = (Game)selected;
                        string sysName = getSelectedSystem();
                        string gameName = game.name;
                        launchGame(sysName, gameName, null);
                    }
                }
                else
                {
                    MessageBoxResult result = MessageBox.Show("No game is selected", ("Information"), MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        //for WPF
        public void OpenMediaFolder(object parameter)
        {
            if (!isGlobalSystem && grdGamesDb != null && grdGamesDb.SelectedItems != null && grdGamesDb.SelectedItems.Count == 1)
            {
                Object selected = grdGamesDb.SelectedItem;
                if (selected is GameXml)
                {
                    GameXml game = (GameXml)selected;
                    string path = RLUIini.rlfolder + "\\Media\\" + parameter + "\\" + selectedSystemName + "\\" + game.name;
                    if (Directory.Exists(path))
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo { FileName = "Explorer.exe", Arguments = ("\"" + path + "\"") };
                        Process.Start(startInfo);
                    }
                    else
                    {
                        if (MessageBox.Show("Folder " + path + " doesn't exist, do you want to create it?", ("Confirmation"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // After the folder is created, the method calls itself. The directory
                            // now exists, so the second call opens Explorer; if creation fails,
                            // CreateDirectory throws and the recursion stops.
                            Directory.CreateDirectory(path);
                            OpenMediaFolder(parameter);
                        }
                    }
                }
            }
            else
            {
                MessageBoxResult result = MessageBox.Show("No game is selected", ("Information"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        public void BrowseToModuleFolder()
        {
            // Delegates to the modules panel, which works out the folder to open.
            pnlModules.BrowseToFolder();
        }

        private void createGameGridHeaderPopup()
        {
            // Adds one checkable menu item per grid column, starting in the checked state when the
            // column is visible. Items are matched back to columns by header, so the first column
            // with an equal header is the one toggled.
            ContextMenu contextMenu = (ContextMenu)grdGamesDb.Resources["DataGridColumnHeaderContextMenu"];
            foreach(DataGridColumn column in grdGamesDb.Columns)
            {
                MenuItem menuItem = new MenuItem();
                menuItem.Header = column.Header;
                menuItem.IsCheckable = true;
                menuItem.IsChecked = column.Visibility.Equals(Visibility.Visible);
                contextMenu.Items.Add(menuItem);
                menuItem.Checked += GameGridHeader_menuItem_Checked;
                menuItem.Unchecked += GameGridHeader_menuItem_Unchecked;
            }
        }

        private void GameGridHeader_menuItem_Checked(object sender, RoutedEventArgs args) 
        {
            MenuItem menuItem = sender as MenuItem;
            foreach (DataGridColumn column in grdGamesDb.Columns)
            {
                // Headers are compared with Equals on the header objects, and the first match is
                // made visible.
                if (menuItem.Header.Equals(column.Header))
                {
                    column.Visibility = Visibility.Visible;
                    break;
                }
            }
        }

        private void GameGridHeader_menuItem_Unchecked(object sender, RoutedEventArgs args) 
        {
            MenuItem menuItem = sender as MenuItem;

            //Count active columns
            int numberOfVisibleMenus = 0;
            // Counts the currently visible columns before allowing one to be hidden.
            foreach (DataGridColumn column in grdGamesDb.Columns)
            {
                if (column.Visibility == Visibility.Visible)
                    numberOfVisibleMenus++;
            }
            //If we have at least 2 active columns, then we get to uncheck the current one, otherwise don't allow it
            if (numberOfVisibleMenus > 1)
            {
                foreach (DataGridColumn column in grdGamesDb.Columns)
                {
                    if (menuItem.Header.Equals(column.Header))
                    {
                        column.Visibility = Visibility.Collapsed;
                        break;
                    }
                }                
            }
            else
            {
                // When this is the last visible column, the event is marked handled and the item
                // is re-checked. That raises Checked, which leaves the column visible.
                args.Handled = true;
                menuItem.IsChecked = true;
            }
        }

        private void grdGamesDb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Any selection change closes the games context menu. The menu is hidden when nothing
            // is selected and made visible again when at least one row is selected.
            GamesContextMenu.IsOpen = false;

            if (grdGamesDb.SelectedItems.Count == 0)
            {
                GamesContextMenu.Visibility = Visibility.Hidden;
            }
            else {
                GamesContextMenu.Visibility = Visibility.Visible;
            }
        }

        private void grdGamesDb_KeyDown(object sender, KeyEventArgs e)
        {
            
            // The excluded list is rebuilt on every key press. Control, Escape, the menu key and
            // the Windows keys keep focus in the grid, so grid shortcuts and menus still work.
            List<Key> excludedKeys = new List<Key>();
            excludedKeys.Add(Key.LeftCtrl);
            excludedKeys.Add(Key.RightCtrl);
            excludedKeys.Add(Key.Escape);
            excludedKeys.Add(Key.Apps);
            excludedKeys.Add(Key.LWin);
            excludedKeys.Add(Key.RWin);
            //Check if we should focus filter and move keyboard action there
            if (!txtFilterGames.IsFocused)
            {
                // Any other key moves focus to the games filter box when it is not already
                // focused, so typing in the grid starts filtering.
                if (!excludedKeys.Contains(e.Key))
                {
                    txtFilterGames.Focus();
                }
            }
        }
    }
}
