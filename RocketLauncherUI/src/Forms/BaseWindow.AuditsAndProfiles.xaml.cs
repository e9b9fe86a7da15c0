/*
 * Runs the games audits and the launch and profile actions of the main window, split from the rest
 * of its partial class. A single-system audit and a multi-system full audit each run on a
 * BackgroundWorker and report through the shared auditResult object. Each audit disables the
 * window controls before it starts, and its completion handler enables them again. The same file
 * launches RocketLauncher with a game, or an emulator on its own, and writes a status message for
 * the selected tab. It saves the window state and the keymapper ini options on close. It saves and
 * loads fade, multi-game and rom mapping profiles, or copies them from the global ini. It
 * validates alternate game entries, edits emulators and games in modal dialogs, filters the game
 * and system lists and opens the module ini editor. Most of these paths share gameList, and each
 * replaces it when it belongs to another system than the selected one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Markup;
using System.IO;
using System.Diagnostics;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Entity;
using System.Collections.ObjectModel;
using WF = System.Windows.Forms;
using Microsoft.Win32;
using RocketLauncher.UI.Util.Framework;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Data;
using WinInterop = System.Windows.Interop;
using System.Management;
using log4net;
using log4net.Core;
using System.Windows.Input.StylusPlugIns;
using System.Windows.Automation;
using System.Xml.Serialization;

namespace RocketLauncher.UI.Forms
{
    public partial class BaseWindow : Window, INotifyPropertyChanged, PopupListener
    {
        /// <summary>
        /// Turns every Games tab control on or off together while a single-system audit runs. It
        /// also locks the Alt Emus and Full Audit tabs, so a full audit can't be started from them
        /// while this one runs, and then passes the flag on to the window-wide controls.
        /// </summary>
        private void setAuditGamesComponentsEnabled(bool enabled)
        {
            btAuditGames.IsEnabled = enabled;
            btGameOptions.IsEnabled = enabled;
            btListGames.IsEnabled = enabled;
            txtFilterGames.IsEnabled = enabled;
            btLaunchGame.IsEnabled = enabled;
            btLaunchGameManual.IsEnabled = enabled;
            btLaunchPause.IsEnabled = enabled;
            btTestFade.IsEnabled = enabled;
            btTestFade7z.IsEnabled = enabled;
            btTestFadeSystem.IsEnabled = enabled;
            btTestFade7zSystem.IsEnabled = enabled;
            btTestMultiGame.IsEnabled = enabled;
            btExportSystemAudit.IsEnabled = enabled;
            cboGameAuditFilter.IsEnabled = enabled;
            tabItemAltEmus.IsEnabled = enabled;
            // The Full Audit tab is locked here, and setFullAuditGamesComponentsEnabled locks the
            // Games audit tab the same way, so the two audit kinds exclude each other from the
            // interface.
            tabItemFullAudit.IsEnabled = enabled; 
            setWindowComponentsEnabled(enabled);
        }

        /// <summary>
        /// Full-audit counterpart of setAuditGamesComponentsEnabled. Every control follows the flag
        /// except the cancel button, which takes the opposite value and so can only be clicked
        /// while the full audit runs.
        /// </summary>
        private void setFullAuditGamesComponentsEnabled(bool enabled)
        {
            btFullAuditCheckAll.IsEnabled = enabled;
            btFullAuditUncheck.IsEnabled = enabled;
            btFullAudit.IsEnabled = enabled;
            // Inverted on purpose: with enabled = false (audit starting) the cancel button becomes
            // clickable, and with enabled = true (audit done) it is greyed out again.
            btCancelFullAudit.IsEnabled = !enabled;
            tabItemAltEmus.IsEnabled = enabled;
            tabItemGamesAudit.IsEnabled = enabled;
            setWindowComponentsEnabled(enabled);
        }

        /// <summary>
        /// Locks or unlocks the system list, the previous-system button and every tab of tabMain.
        /// Because the tabs are switched as a whole, calling this with true re-enables tabs that
        /// the two methods above had locked one by one.
        /// </summary>
        public void setWindowComponentsEnabled(Boolean enabled)
        {
            lstSystem.IsEnabled = enabled;
            btPreviousSystem.IsEnabled = enabled;
            // Each item of tabMain must be a TabItem, because the result of the as-cast is used
            // without a null check.
            foreach (var c in tabMain.Items)
            {
                (c as TabItem).IsEnabled = enabled;
            }
        }

        /// <summary>
        /// Runs when the single-system audit worker ends and writes one of three final messages
        /// into auditResult. Cancellation is checked before Error, so a cancelled run never reports
        /// an error. The game filters are refreshed before runningAudit is cleared. During that
        /// refresh GameFilterPredicate still treats the audit as running.
        /// </summary>
        private void workerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                auditResult.mainmessage = "Game Audit Cancelled";
            }
            else if (e.Error != null)
            {
                auditResult.mainmessage = "Error thrown during Game Audit";
                logger.Error("Error thrown during Game Audit", e.Error);
            }
            else
            {
                auditResult.mainmessage = "Game Audit Finished";
                // Example: with nrfound = 120 and totalnr = 150 the detail line reads "Found 120
                // of 150 roms". It is only written on a normal finish, so a cancelled or failed
                // run keeps the earlier detail text.
                auditResult.detail_message = "Found " + auditResult.nrfound  + " of " + auditResult.totalnr + " roms";
            }
            // The controls are unlocked on every outcome, cancelled or failed included. Without
            // this the Games tab would stay disabled after an error.
            setAuditGamesComponentsEnabled(true);
            // Dispatcher.Invoke runs the delegate on the window's thread and waits for it. The
            // view refresh must happen on that thread because the view belongs to the grid.
            this.Dispatcher.Invoke(new Action(() => {
                ApplyGameFilters();
            }), new object[] { });
            runningAudit = false;
        }

        /// <summary>
        /// Worker-thread body of the single-system audit. It reads selectedSystemName and the
        /// cached gameList as they are when the worker runs. It passes index 0 and count 1, the
        /// same arguments the full audit passes for each of its systems, here for the first of one
        /// system. Progress and results go into the shared auditResult, so UI code must not reset
        /// that object while this runs.
        /// </summary>
        private void workerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            GameAuditor auditor = new GameAuditor(selectedSystemName, gameList.getGameList(false));
            auditor.auditSystem(auditResult, 0, 1);
        }

        /// <summary>
        /// Holds the full-audit worker only while a run is in progress. FullAudit sets it and the
        /// completion handler clears it again. CancelFullAudit uses the null check to tell whether
        /// there is anything to cancel.
        /// </summary>
        private BackgroundWorker fullAuditWorker = null;

        /// <summary>
        /// Marks every system of systems_audit_list for the next full audit. It only sets the
        /// selected flags and does not start anything.
        /// </summary>
        private void FullAuditCheckAll(object sender, RoutedEventArgs e)
        {
            foreach (SystemXml system in systems_audit_list)
            {
                system.selected = true;
            }
        }

        /// <summary>
        /// Clears every selected flag. If FullAudit is then pressed, it shows the "no system
        /// selected" error.
        /// </summary>
        private void FullAuditUncheck(object sender, RoutedEventArgs e)
        {
            foreach (SystemXml system in systems_audit_list)
            {
                system.selected = false;
            }
        }

        private void FullAudit(object sender, RoutedEventArgs e)
        {
            // The checked systems are taken when the audit starts, so checking or unchecking a
            // system while it runs does not change what is audited.
            List<SystemXml> systemsToAudit = new List<SystemXml>();
            foreach (SystemXml system in systems_audit_list)
            {
                if (system.selected) systemsToAudit.Add(system);
            }
            // With nothing checked the method stops before touching the controls or auditResult.
            // The previous results stay on screen.
            if (systemsToAudit.Count == 0)
            {
                System.Windows.MessageBox.Show("You didn't select any system to audit", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Controls are locked before the worker is created. A second click on the audit button
            // can therefore not start a parallel run that would share auditResult.
            setFullAuditGamesComponentsEnabled(false);
            // The counters are cleared here because the worker only adds to nrfoundFull and
            // totalnrFull per system. Without the reset a second run would add to the totals of
            // the first.
            auditResult.clear();
            auditResult.mainmessage = "Running Full Audit...";
            txtFullAuditResult.Text = "";

            fullAuditWorker = new BackgroundWorker();
            // Required for CancelAsync in CancelFullAudit. Without it CancelAsync throws
            // InvalidOperationException.
            fullAuditWorker.WorkerSupportsCancellation = true;
            fullAuditWorker.DoWork +=
                fullAuditWorker_DoWork;
            fullAuditWorker.RunWorkerCompleted +=
                fullAuditWorker_RunWorkerCompleted;

            // The snapshot list travels to the worker as e.Argument. The worker therefore never
            // reads systems_audit_list while the user can still change it.
            fullAuditWorker.RunWorkerAsync(systemsToAudit);
        }

        /// <summary>
        /// Only requests cancellation. The worker sees the request at the start of its next loop
        /// pass, and the completion handler writes the final "Cancelled" message. With no worker,
        /// or one that has already finished, nothing happens.
        /// </summary>
        private void CancelFullAudit(object sender, RoutedEventArgs e)
        {
            if (fullAuditWorker != null && fullAuditWorker.IsBusy)
            {
                auditResult.mainmessage = "Cancelling Full Audit...";
                fullAuditWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Worker-thread body of the full audit. The systems are audited in list order, and the
        /// index and count are passed to the auditor with each system. Each system gets a fresh
        /// game list and auditor, and the totals are only added after that system's audit returned
        /// normally.
        /// </summary>
        private void fullAuditWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            List<SystemXml> systemsToAudit = (List<SystemXml>)e.Argument;
            for (int i = 0; i < systemsToAudit.Count; i++)
            {
                // A cancel takes effect between systems. The system being audited is finished
                // first.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                SystemXml system = systemsToAudit[i];
                // Cleared before each attempt, so an error message left from an earlier run
                // disappears once the system audits cleanly.
                system.errorMessage = "";
                try
                {
                    // Each system is audited against its own game list, read from the database
                    // like the single system audit does.
                    GameXmlList systemGameList = new GameXmlList(frontendFolder, system.name);
                    ObservableCollection<GameXml> games = systemGameList.getGameList(true);
                    // The current auditor is kept in the full_gameauditor field and not just in a
                    // local. The completion handler sets it back to null.
                    full_gameauditor = new GameAuditor(system.name, games);
                    full_gameauditor.auditSystem(auditResult, i, systemsToAudit.Count);

                    // These updates only run when auditSystem returned without throwing. A failed
                    // system keeps its old games and audit fields and adds nothing to the totals.
                    system.games = games;
                    system.updateAuditFields();
                    system.auditRan = true;
                    // Example: two systems with 10 of 12 and 5 of 8 roms found leave nrfoundFull =
                    // 15 and totalnrFull = 20, shown as "Found 15 of 20 roms" on a normal finish.
                    auditResult.nrfoundFull += system.gamesFound;
                    auditResult.totalnrFull += system.gameCount;
                }
                catch (Exception ex)
                {
                    // An error stops only this system. It shows in the system's row and the audit
                    // goes on with the next one.
                    logger.Error("Error thrown during Full Audit of " + system.name, ex);
                    system.errorMessage = ex.Message;
                }
            }
        }

        /// <summary>
        /// Runs when the full-audit worker ends. Like the single-system handler, it checks
        /// Cancelled before Error. On a normal finish it copies the detail line into
        /// txtFullAuditResult. That box was emptied when the audit started, so after a cancel or an
        /// error it stays empty even though some systems may already carry results.
        /// </summary>
        private void fullAuditWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                auditResult.mainmessage = "Full Audit Cancelled";
            }
            else if (e.Error != null)
            {
                auditResult.mainmessage = "Error thrown during Full Audit";
                logger.Error("Error thrown during Full Audit", e.Error);
            }
            else
            {
                auditResult.mainmessage = "Full Audit Finished";
                auditResult.detail_message = "Found " + auditResult.nrfoundFull + " of " + auditResult.totalnrFull + " roms";
                txtFullAuditResult.Text = auditResult.detail_message;
            }
            // Both references are dropped, so CancelFullAudit finds no worker and a later
            // FullAudit starts from a new BackgroundWorker.
            full_gameauditor = null;
            fullAuditWorker = null;
            // The controls are re-enabled on every outcome, as after a single system audit.
            setFullAuditGamesComponentsEnabled(true);
        }

        /// <summary>
        /// Numbers the audit grid rows from one. GetIndex is zero-based, so the first row (index 0)
        /// gets header "1" and the tenth gets "10".
        /// </summary>
        private void Audit_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Command handler used for the launch command. It passes true, so a launch started this
        /// way only acts while the Games tab is selected.
        /// </summary>
        private void LaunchGame(object sender, ExecutedRoutedEventArgs e)
        {
            LaunchGame(true);
        }

        /// <summary>
        /// The command is always executable. The tab check and the selection check happen inside
        /// LaunchGame.
        /// </summary>
        private void CanLaunchGame(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Launches the single game selected in grdGamesDb for the selected system. With
        /// onlyInGamesTab false it ignores which tab is shown. The "No game is selected" message
        /// also appears when GLOBAL is selected or when several rows are selected. A single
        /// selected item that is not a GameXml does nothing.
        /// </summary>
        private void LaunchGame(Boolean onlyInGamesTab)
        {
            if (!onlyInGamesTab || tabGames.IsSelected)
            {
                if (!isGlobalSystem && grdGamesDb != null && grdGamesDb.SelectedItems != null && grdGamesDb.SelectedItems.Count == 1)
                {
                    Object selectedGame = grdGamesDb.SelectedItem;
                    if (selectedGame is GameXml)
                    {
                        GameXml game = (GameXml)selectedGame;
                        String selectedSystem = getSelectedSystem();
                        String gameName = game.name;
                        launchGame(selectedSystem, gameName);
                    }
                }
                else
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show("No game is selected", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        /// <summary>
        /// Builds the RocketLauncher command line and starts it. Extra parameters are added in this
        /// order: caller parameters, frontend (-f), plugin (-p), -ignorecrc, -c 1 for a database
        /// plugin other than RocketLauncherUI, and -o 1 always. Example: system "MAME", game
        /// "pacman", no caller parameters, active frontend "FE.exe", no plugin, ignorecrc off and
        /// the RocketLauncherUI database plugin give: -s "MAME" -r "pacman" -f "FE.exe" -o 1.
        /// </summary>
        public static void launchGame(String system, String game, String parameters = null)
        {
            // The executable is looked for only directly in rlfolder. If it is missing, a message
            // names the folder and nothing else runs.
            String rlpath = RLUIini.rlfolder + "\\RocketLauncher.exe";
            if (File.Exists(rlpath))
            {
                // Check if .Net 2.0 is installed
                Boolean isInstalled = FrameworkVersionDetection.IsInstalled(FrameworkVersion.Fx20);
                // If .NET 2.0 is not detected the user only gets an error, and no process is
                // started.
                if (!isInstalled)
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show(".NET 2.0 isn't installed, this is required for RocketLauncher to work", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    ProcessStartInfo rlpsi = new ProcessStartInfo();
                    rlpsi.FileName = rlpath;

                    // Check if there is a frontend
                    if (frontendsini.getActiveFrontendFullPath() != null && frontendsini.getActiveFrontendFullPath().Length > 0)
                    {
                        if (parameters == null) parameters = "";
                        // The separator is only added when parameters already holds text, so the
                        // line never starts with a space or has two spaces between switches.
                        parameters = parameters + (parameters.Length > 0 ? " " : "") + "-f \"" + frontendsini.getActiveFrontendFullPath() + "\"";
                    }

                    String plugin = frontendsini.getActiveFrontendRLPlugin();
                    if (plugin != null && plugin.Length > 0)
                    {
                        if (parameters == null) parameters = "";
                        parameters = parameters + (parameters.Length > 0 ? " " : "") + "-p \"" + plugin + "\"";
                    }

                    // Set ignorecrc
                    if (RLUIini.ignorecrc)
                    {
                        if (parameters == null) parameters = "";
                        parameters = parameters + (parameters.Length > 0 ? " " : "") + "-ignorecrc";
                    }

                    // From this point parameters is non-null, so the -c and -o appends below can
                    // read its Length without their own null checks.
                    if (parameters == null) parameters = "";

                    // Add the -c parameter if using something different than RocketLauncherUI
                    String dbPluginName = DatabasePluginManager.getCurrentDatabasePlugin().getPluginName();
                    // The name comparison ignores case, so "rocketlauncherui" also counts as the
                    // default plugin and gets no -c 1.
                    if (!dbPluginName.Equals("RocketLauncherUI", StringComparison.InvariantCultureIgnoreCase))
                    {
                        parameters = parameters + (parameters.Length > 0 ? " " : "") + "-c 1";
                    }

                    // Additionally we always add the -o parameter
                    parameters = parameters + (parameters.Length > 0 ? " " : "") + "-o 1";

                    // The system and game names are each wrapped in double quotes, so names with
                    // spaces arrive as single arguments.
                    rlpsi.Arguments = "-s \"" + system + "\" -r \"" + game + "\"" + (parameters == null ? "" : " " + parameters);
                    // With ErrorDialog set, Windows shows its own error dialog when the process
                    // can't be started.
                    rlpsi.ErrorDialog = true;
                    // The working directory is the folder of RocketLauncher.exe, so paths that
                    // RocketLauncher resolves against its current directory start from its own
                    // folder and not from this program's.
                    rlpsi.WorkingDirectory = Path.GetDirectoryName(rlpath);
                    Process.Start(rlpsi);
                    // The static flag is only set after Process.Start returned. An early exit
                    // above, such as the .NET message or a missing exe, leaves it unchanged.
                    RLlaunched = true;
                }
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("RocketLauncher.exe not found in " + RLUIini.rlfolder, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation and, only on Yes, resets the fade bar base settings to the global
        /// values. No, or closing the box, changes nothing.
        /// </summary>
        private void SetUseGlobalFadeBar(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RLini.resetFadeBarBaseToGlobal();
            }
        }

        /// <summary>
        /// Any tab change first clears isPopupActive. It then updates the status without force, so
        /// the message is only rewritten when the tab really changed.
        /// </summary>
        private void tabMain_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            isPopupActive = false;
            updateSelectedTabInfo(false);
        }

        /// <summary>
        /// Writes a "Viewing ..." status for the selected tab into auditResult, clears the detail
        /// line and sets the percentage to zero. The first selected tab in the chain wins.
        /// currentSelectedTab remembers which tab the status was last written for. Without
        /// forcemode a repeated call for the same tab does nothing, and forcemode rewrites it
        /// anyway. Nothing happens before the first five tabs exist.
        /// </summary>
        private void updateSelectedTabInfo(Boolean forcemode)
        {
            if (tabGeneralSettings != null && tabSettings != null && tabEmulators != null && tabGames != null && tabModules != null)
            {
                if (tabGeneralSettings.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabGeneralSettings)
                    {
                        auditResult.mainmessage = "Viewing General Settings";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabGeneralSettings;
                    }
                }
                else if (tabSettings.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabSettings)
                    {
                        auditResult.mainmessage = "Viewing Settings";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabSettings;
                    }
                }
                else if (tabEmulators.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabEmulators)
                    {
                        auditResult.mainmessage = "Viewing Emulators";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabEmulators;
                    }
                }
                else if (tabGames.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabGames)
                    {
                        auditResult.mainmessage = "Viewing Games";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabGames;
                    }
                }
                else if (tabModules.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabModules)
                    {
                        auditResult.mainmessage = "Viewing Modules";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabModules;
                    }
                }
                else if (tabPause.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabPause)
                    {
                        auditResult.mainmessage = "Viewing Pause Settings";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabPause;
                    }
                }
                else if (tabRLUI.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabRLUI)
                    {
                        auditResult.mainmessage = "Viewing RocketLauncherUI Settings";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabRLUI;
                        // The RocketLauncherUI tab is the only one that does more than set the
                        // status: each time its status is written, it also checks whether
                        // RocketLauncher is running.
                        pnlRLUI.checkIfRLisRunning(true);
                    }
                }
                else if (tabKeymapper.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabKeymapper)
                    {
                        auditResult.mainmessage = "Viewing Keymapper Settings";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabKeymapper;
                    }
                }
                else if (tabLogViewer.IsSelected)
                {
                    if (forcemode || currentSelectedTab != tabLogViewer)
                    {
                        auditResult.mainmessage = "Viewing Log";
                        auditResult.detail_message = "";
                        auditResult.realpercentage = 0;
                        currentSelectedTab = tabLogViewer;
                    }
                }
            }
        }

        /// <summary>
        /// On closing, the window saves the selected tab index as a string and its size and
        /// position. It then writes the keymapper minimize options back and stops the timers. The
        /// tray step only runs when minimize-to-tray is on.
        /// </summary>
        private void RocketLauncherUI_Closing(object sender, CancelEventArgs e)
        {
            // Save last selection
            RLUIini.lasttabselection = tabMain.SelectedIndex.ToString();

            // Save window position
            double width = this.Width;
            double height = this.Height;
            double left = Left;
            double top = Top;
            // Width, Height, Left and Top are read as they are at close time and stored together
            // in one call.
            RLUIini.updateWindowCoordinates(width, height, left, top);

            // Reset mame.cfg
            resetKeymapperIniFilesToOriginal();

            // Stop the timers
            if (myTimer != null) myTimer.Stop();
            if (eeTimer != null) eeTimer.Stop();

            // Hide the icon in the tray
            if (RLUIini.minimizetosystray && ni != null) ni.Visible = false;
        }

        /// <summary>
        /// Puts back the start-minimized options of the keymapper programs to the values they had
        /// before the Keymapper tab changed them. Only an original that was saved is written back.
        /// </summary>
        private void resetKeymapperIniFilesToOriginal()
        {
            // Xpadder.ini [Options] StartMinimized
            string xpadderExecutablePath = generalRLini.xpadderPath;
            // A null original means no value was saved for Xpadder, so nothing is written. An
            // empty or missing executable path is skipped the same way.
            if (xpadder_minimize_original != null && xpadderExecutablePath != null && xpadderExecutablePath.Length > 0)
            {
                // A relative Xpadder path is resolved against rlfolder before its folder is taken.
                if (FileUtils.isRelativePath(xpadderExecutablePath)) xpadderExecutablePath = FileUtils.getFullPathFromRelative(RLUIini.rlfolder, xpadderExecutablePath);
                // The ini is expected in the executable's own folder. Example: an executable in
                // folder X gives X\Xpadder.ini.
                string configFilePath = new FileInfo(xpadderExecutablePath).DirectoryName + "\\Xpadder.ini";
                // If the ini does not exist it is not created, so a missing file stays missing.
                if (File.Exists(configFilePath))
                {
                    IniFile ini = new IniFile(configFilePath);
                    ini.IniUpdateValue("Options", "StartMinimized", xpadder_minimize_original);
                }
            }

            // JoyToKey.ini [LastStatus] StartIconified
            string joyToKeyExecutablePath = generalRLini.joytokeyPath;
            // Same rule for JoyToKey: only an original that was saved is restored, and only when a
            // path is set.
            if (joytokey_minimize_original != null && joyToKeyExecutablePath != null && joyToKeyExecutablePath.Length > 0)
            {
                if (FileUtils.isRelativePath(joyToKeyExecutablePath)) joyToKeyExecutablePath = FileUtils.getFullPathFromRelative(RLUIini.rlfolder, joyToKeyExecutablePath);
                // JoyToKey.ini is looked for next to the JoyToKey executable, after a relative
                // path was made absolute with rlfolder.
                string configFilePath = new FileInfo(joyToKeyExecutablePath).DirectoryName + "\\JoyToKey.ini";
                if (File.Exists(configFilePath))
                {
                    IniFile ini = new IniFile(configFilePath);
                    ini.IniUpdateValue("LastStatus", "StartIconified", joytokey_minimize_original);
                }
            }
        }

        /// <summary>
        /// Switches between GLOBAL and the last system used. From GLOBAL it selects previousSystem
        /// if one is stored. From any other system it selects GLOBAL. With GLOBAL selected and no
        /// previous system, nothing happens.
        /// </summary>
        private void SelectPreviousSystem(object sender, RoutedEventArgs e)
        {
            if (isGlobalSystem && previousSystem != null && previousSystem.Length > 0)
            {
                // First of all make sure that the previous system won't be filter out
                if (txtFilterSystems.Text.Length > 0 && !previousSystem.ToUpper().Contains(txtFilterSystems.Text.ToUpper()))
                {
                    // Clearing the text raises no KeyUp, so the filter is applied again
                    // explicitly. Otherwise the list would keep hiding the system about to be
                    // selected.
                    txtFilterSystems.Clear();
                    ApplySystemFilters();
                }
                lstSystem.SelectedValue = previousSystem;
            }
            else if (!isGlobalSystem)
            {
                // GLOBAL is always let through by SystemFilterPredicate, so here the system filter
                // does not need to be cleared.
                lstSystem.SelectedValue = "GLOBAL";
            }
        }

        /// <summary>
        /// Lets the user pick a target ini and copies the fade options into it. The dialog opens in
        /// Profiles\Fade under RLUI_folder when that folder exists, and otherwise in the dialog's
        /// own default place. Cancelling writes nothing.
        /// </summary>
        private void SaveFadeProfile(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.DefaultExt = ".ini";
            sfd.Filter = "Ini File|*.ini";
            if (System.IO.Directory.Exists(RLUI_folder + "\\Profiles\\Fade"))
            {
                sfd.InitialDirectory = RLUI_folder + "\\Profiles\\Fade";
            }
            if (sfd.ShowDialog() == true)
            {
                String filename = sfd.FileName;
                RLini.copyFadeOptions(filename);
            }
        }

        /// <summary>
        /// Replaces the fade options of the current settings with those of a chosen profile ini,
        /// after a Yes. Profile loads pass true as the second argument, while the CopyGlobal
        /// methods pass false for the global ini.
        /// </summary>
        private void LoadFadeProfile(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Falls back to main_folder when the Profiles\Fade folder does not exist.
                String initialFolder = System.IO.Directory.Exists(RLUI_folder + "\\Profiles\\Fade") ? RLUI_folder + "\\Profiles\\Fade" : main_folder;
                String filename = findFile(initialFolder, ".ini", "Ini File|*.ini", initialFolder, false);
                // A cancelled file dialog gives null or an empty name, and then nothing is loaded.
                if (filename != null && filename.Length > 0)
                {
                    RLini.loadFullFadeOptions(filename, true);
                }
            }
        }

        /// <summary>
        /// Saves the multi-game options to a chosen ini. Unlike the fade profile, no initial folder
        /// is set, and Cancel writes nothing.
        /// </summary>
        private void SaveMGProfile(object sender, RoutedEventArgs e)
        {
            // First save the existing MG config
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.DefaultExt = ".ini";
            sfd.Filter = "Ini File|*.ini";
            if (sfd.ShowDialog() == true)
            {
                String filename = sfd.FileName;
                RLini.copyMultiGameOptions(filename);
            }
        }

        /// <summary>
        /// Loads multi-game options from a chosen ini after confirmation. The file dialog starts in
        /// main_folder.
        /// </summary>
        private void LoadMGProfile(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = findFile(main_folder, ".ini", "Ini File|*.ini", main_folder, false);
                if (filename != null && filename.Length > 0)
                {
                    RLini.loadMultiGameOptions(filename, true);
                }
            }
        }

        /// <summary>
        /// Saves the rom mapping options to a chosen ini. This works like SaveMGProfile, with no
        /// initial folder.
        /// </summary>
        private void SaveRomMappingProfile(object sender, RoutedEventArgs e)
        {
            // First save the existing Rom Mapping config
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.DefaultExt = ".ini";
            sfd.Filter = "Ini File|*.ini";
            if (sfd.ShowDialog() == true)
            {
                String filename = sfd.FileName;
                RLini.copyRomMappingOptions(filename);
            }
        }

        /// <summary>
        /// Loads rom mapping options from a chosen ini after confirmation, passing true as for the
        /// other profile loads.
        /// </summary>
        private void LoadRomMappingProfile(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = findFile(main_folder, ".ini", "Ini File|*.ini", main_folder, false);
                if (filename != null && filename.Length > 0)
                {
                    RLini.loadRomMappingOptions(filename, true);
                }
            }
        }

        /// <summary>
        /// The CopyGlobal methods all follow one pattern. They first confirm, then read one group
        /// of options from the global ini in settings_folder, passing false. They only act when the
        /// selected system is not GLOBAL and the file exists. In every other case nothing happens,
        /// with no message, even after Yes.
        /// </summary>
        private void CopyGlobalMG(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Example: a settings_folder S gives S\Global RocketLauncher.ini. The same file
                // name is used by each of the CopyGlobal methods.
                String filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    RLini.loadMultiGameOptions(filename, false);
                }
            }
        }

        /// <summary>
        /// Copies only the rom mapping group from the global ini into the current system's
        /// settings.
        /// </summary>
        private void CopyGlobalRomMapping(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    RLini.loadRomMappingOptions(filename, false);
                }
            }
        }

        /// <summary>
        /// Copies the fade options group. It uses loadFadeOptions, not the loadFullFadeOptions used
        /// by LoadFadeProfile.
        /// </summary>
        private void CopyGlobalFade(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    RLini.loadFadeOptions(filename, false);
                }
            }
        }

        /// <summary>
        /// Copies only the fade bar group from the global ini.
        /// </summary>
        private void CopyGlobalFadeBar(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    RLini.loadFadeBarOptions(filename, false);
                }
            }
        }

        /// <summary>
        /// Copies only the fade info group from the global ini.
        /// </summary>
        private void CopyGlobalFadeInfo(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    RLini.loadFadeInfoOptions(filename, false);
                }
            }
        }

        /// <summary>
        /// Copies only the base group from the global ini.
        /// </summary>
        private void CopyGlobalBase(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    RLini.loadBaseOptions(filename, false);
                }
            }
        }

        /// <summary>
        /// Copies only the control mapping group from the global ini.
        /// </summary>
        private void CopyGlobalControlMapping(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                String filename = settings_folder + "\\Global RocketLauncher.ini";
                if (!isGlobalSystem && File.Exists(filename))
                {
                    RLini.loadControlMappingOptions(filename, false);
                }
            }
        }

        /// <summary>
        /// Validates every alternate game entry of the selected system and sets three flags on
        /// each: invalid_name, invalid_system and invalid_emulator. The grid then shows them. A
        /// single message sums up whether any flag was set. The shared gameList is replaced with a
        /// fresh list for the selected system first. For GLOBAL the method does nothing.
        /// </summary>
        private void CheckAltGames(object sender, RoutedEventArgs e)
        {
            if (!isGlobalSystem)
            {
                Boolean foundErrors = false;
                gameList = new GameXmlList(frontendFolder, getSelectedSystem());
                ObservableCollection<GameXml> roms = null;
                try
                {
                    // If the database can't be parsed the method stops before any flag is touched,
                    // so the flags from an earlier check stay as they were.
                    roms = gameList.getGameList(true);
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Error parsing database file, make sure the XML is well-formed.\r\n" + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Extract system names
                List<String> systemsList = new List<String>();
                foreach (GameSystem system in systems_list)
                {
                        // System names are stored lower-cased, so the later system check ignores
                        // case. GLOBAL is left out, so an alternate system of "GLOBAL" counts as
                        // invalid.
                        if (system.name.CompareTo("GLOBAL") != 0) systemsList.Add(system.name.ToLower());
                }

                // Get the default from Global
                GlobalEmulatorIni globalEEini = new GlobalEmulatorIni(settings_folder);
                List<String> defaultEmuList = new List<String>();
                List<String> emuList = new List<String>();
                // Emulators from the global ini are valid for every alternate game, whatever its
                // system.
                foreach (Emulator emu in globalEEini.emulators)
                {
                    defaultEmuList.Add(emu.name.ToLower());
                }
                foreach (Emulator emu in emulatorini.emulators)
                {
                    emuList.Add(emu.name.ToLower());
                }

                foreach (Game altGame in gameini.games)
                {
                    // Verify the name
                    if (!gameList.containsGame(altGame.name))
                    {
                        altGame.invalid_name = true;
                        foundErrors = true;
                    }
                    else
                    {
                        altGame.invalid_name = false;
                    }
                    // If there is no system, it should be checked against this system's emulators
                    if (altGame.system != null && altGame.system.Length > 0)
                    {
                        // If there is a system, make sure that system exists
                        if (!systemsList.Contains(altGame.system.ToLower()))
                        {
                            altGame.invalid_system = true;
                            foundErrors = true;
                        }
                        else
                        {
                            altGame.invalid_system = false;
                        }
                    }
                    else
                    {
                        altGame.invalid_system = false;
                    }

                    // Determine what System should be used to check the emulator
                    string systemToCheck = null;
                    // An invalid system leaves systemToCheck null, so only the global emulators
                    // count for that entry.
                    if (!altGame.invalid_system)
                    {
                        if (altGame.system == null || altGame.system.Length == 0)
                        {
                            systemToCheck = getSelectedSystem();
                        }
                        else
                        {
                            systemToCheck = altGame.system;
                        }
                    }

                    List<String> allEmulators = new List<String>();
                    allEmulators.AddRange(defaultEmuList);
                    if (systemToCheck != null)
                    {
                        List<String> emulatorsInSystemToCheck = new List<String>();
                        // This comparison is case-sensitive. A system that equals the selected one
                        // except for case does not use emuList, and its Emulators.ini is read from
                        // disk instead.
                        if (systemToCheck.CompareTo(getSelectedSystem()) == 0) 
                        {
                            emulatorsInSystemToCheck = emuList;
                        }
                        else
                        { 
                            // Open the ini for this system
                            String emusFile = settings_folder + "\\" + systemToCheck + "\\Emulators.ini";
                            if (File.Exists(emusFile))
                            {
                                IniParser systemEEini = new IniParser(emusFile);;

                                // Export the sections (emulators) excluding the 
                                String[] emuSections = systemEEini.EnumSections();
                                foreach(String emu in emuSections) 
                                {
                                    // Every section except ROMS is taken as an emulator name. The
                                    // test ignores case, so "roms" and "Roms" are skipped too.
                                    if (emu.ToUpper().CompareTo("ROMS") != 0)
                                    {
                                        emulatorsInSystemToCheck.Add(emu.ToLower());
                                    }
                                }
                            }
                        }
                        allEmulators.AddRange(emulatorsInSystemToCheck);
                    }

                    // Verify the emulator
                    if (!allEmulators.Contains((altGame.emulator ?? "").ToLower()))
                    {
                        // A game with no emulator set is marked as having an invalid emulator.
                        altGame.invalid_emulator = true;
                        foundErrors = true;
                    }
                    else
                    {
                        altGame.invalid_emulator = false;
                    }
                }

                // Show a message
                if (!foundErrors)
                {
                    System.Windows.MessageBox.Show("No Errors Found!", "Validation", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    System.Windows.MessageBox.Show("Errors were found! Please review the information in the grid so you can correct them", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // Items.Refresh rebuilds the rows, so the flags just changed on the items show in
                // the grid.
                grdGames.Items.Refresh();
                grdGames.UpdateLayout();
            }
        }

        /// <summary>
        /// Opens the emulator dialog on a double-click in the emulators grid. The click must land
        /// on a cell or an element whose parent is a cell, so headers and empty space are ignored.
        /// Exactly one Emulator must be selected. The dialog works on the selected object itself,
        /// so its fields are read again after ShowDialog.
        /// </summary>
        private void EditSelectedEmulator(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = e.MouseDevice.DirectlyOver;
            if (element != null && element is FrameworkElement)
            {
                //this condition is to check if the double click event is raised for a datagrid header
                if ((FrameworkElement)element is DataGridCell || ((FrameworkElement)element).Parent is DataGridCell)
                {
                    DataGrid dg = sender as DataGrid;
                    if (dg != null && dg.SelectedItems != null && dg.SelectedItems.Count == 1)
                    {
                        Emulator selectedEmulator = dg.SelectedItem as Emulator;
                        if (selectedEmulator != null)
                        {
                            // Save the original values 
                            String originalEmulatorPath = selectedEmulator.path;
                            String originalRomExtensions = selectedEmulator.rom_extensions;
                            String originalModule = selectedEmulator.module;
                            String originalGui = selectedEmulator.guipath;
                            String originalConfigParams = selectedEmulator.configparams;
                            String originalVirtEmulator = selectedEmulator.virtualemulator;

                            EmulatorForm form = new EmulatorForm(selectedEmulator, main_folder, RLUIini.userelativepaths, RLUIini.systemcontextemumodules, getSelectedSystem(), false);
                            // set main window as owner
                            form.Owner = this;
                            form.ShowDialog();

                            // Update the selected game, but only if the values have been changed
                            if (selectedEmulator.path.CompareTo(originalEmulatorPath) != 0 ||
                                selectedEmulator.rom_extensions.CompareTo(originalRomExtensions) != 0 ||
                                selectedEmulator.module.CompareTo(originalModule) != 0 ||
                                selectedEmulator.guipath.CompareTo(originalGui) != 0 ||
                                selectedEmulator.configparams.CompareTo(originalConfigParams) != 0 ||
                                selectedEmulator.virtualemulator.CompareTo(originalVirtEmulator) != 0)
                            {
                                emulatorini.updateEmulatorData(selectedEmulator);
                            }

                            grdEmulators.Items.Refresh();
                            grdEmulators.UpdateLayout();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the alternate game dialog on a double-click in the games grid, with the same cell
        /// check as EditSelectedEmulator. The form gets the selected game, the database entries of
        /// the selected system, every system except GLOBAL and the merged emulator list. Only the
        /// system and the emulator are compared afterwards to decide whether to save.
        /// </summary>
        private void EditSelectedGame(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = e.MouseDevice.DirectlyOver;
            if (element != null && element is FrameworkElement)
            {
                //this condition is to check if the double click event is raised for a datagrid header
                if ((FrameworkElement)element is DataGridCell || ((FrameworkElement)element).Parent is DataGridCell)
                {
                    DataGrid dg = sender as DataGrid;
                    if (dg != null && dg.SelectedItems != null && dg.SelectedItems.Count == 1)
                    {
                        Game selectedGame = dg.SelectedItem as Game;
                        if (selectedGame != null)
                        {
                            // Null is turned into an empty string, so a change from null to ""
                            // does not count as an edit, and CompareTo below never runs on null.
                            String originalEmulator = selectedGame.emulator == null ? "" : selectedGame.emulator;
                            String originalSystem = selectedGame.system == null ? "" : selectedGame.system;

                            // First of all reload the game list to refresh it with any change that might have happened
                            if (gameList.system == null || gameList.system != getSelectedSystem()) gameList = new GameXmlList(frontendFolder, getSelectedSystem());
                            try
                            {
                                ObservableCollection<GameXml> xmlEntries = gameList.getGameList(true);
                                List<GameSystem> systems = new List<GameSystem>();
                                foreach (GameSystem system in systems_list)
                                {
                                    if (system.name.CompareTo("GLOBAL") != 0) systems.Add(system);
                                }

                                // Merge GLOBAL list (RocketLauncher default emus) with this systems list (which could be different from the selected system)
                                List<Emulator> emus = mergeEmuLists();
                                GameForm form = new GameForm(selectedGame, xmlEntries, systems, emus, main_folder, getSelectedSystem(), false);
                                // set main window as owner
                                form.Owner = this;
                                form.ShowDialog();

                                // Update the selected game, but only if something has changed
                                String newEmulator = selectedGame.emulator == null ? "" : selectedGame.emulator;
                                String newSystem = selectedGame.system == null ? "" : selectedGame.system;
                                // The game ini is only updated when the system or the emulator
                                // changed. Other fields the form may have touched are not what
                                // decides the save.
                                if (newSystem.CompareTo(originalSystem) != 0 || newEmulator.CompareTo(originalEmulator) != 0)
                                {
                                    gameini.updateGameData(selectedGame);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A parse error of the database stops the edit before the dialog
                                // opens, and the game is left as it was.
                                System.Windows.MessageBox.Show("Error parsing database file for " + getSelectedSystem() + ", make sure the XML is well-formed.\r\n" + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a confirmed reset to the global values, PropertyChanged is raised for logginglevel
        /// and defaultplugin. Anything bound to these two properties reads them again.
        /// </summary>
        private void SetRLUseGlobalGeneral(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                generalRLini.resetRLBaseToGlobal();
                OnPropertyChanged(new PropertyChangedEventArgs("logginglevel"));
                OnPropertyChanged(new PropertyChangedEventArgs("defaultplugin"));
            }
        }

        /// <summary>
        /// Resets the third-party settings to global after a Yes and signals keymapperFEProfile,
        /// the only property re-announced for this group.
        /// </summary>
        private void SetThirdPartyUseGlobal(object sender, RoutedEventArgs e)
        {
            // Add a confirmation
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                generalRLini.resetThirdPartyToGlobal();
                OnPropertyChanged(new PropertyChangedEventArgs("keymapperFEProfile"));
            }
        }

        private void grdGamesDb_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Fills the games grid without auditing.
        /// </summary>
        private void ListDbGames(object sender, RoutedEventArgs e)
        {
            ListGames(false);
        }

        /// <summary>
        /// Starts a games audit after one check. With no default emulator set, the user is warned
        /// that roms may not be found and can stop there. runningAudit is set before ListGames
        /// runs. ListGames clears it again when the list is empty or the database fails, and the
        /// worker's completion handler clears it after a real audit.
        /// </summary>
        private void AuditDbGames(object sender, RoutedEventArgs e)
        {
            // Confirm if we should continue
            Boolean proceedAudit = true;
            // Check if there is a default emu, that's a requirement for checking roms
            if (emulatorini.defaultemulator == null || emulatorini.defaultemulator.Trim().Length == 0)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("You have no default emulator set for this system. Unless you have configured every single game to use an alternate emulator no roms will be found, do you still want to run the audit?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result != MessageBoxResult.Yes) proceedAudit = false;
            }
            if (proceedAudit)
            {
                runningAudit = true;
                ListGames(true);
            }
        }

        /// <summary>
        /// Loads the selected system's database into grdGamesDb through a filtered view and, if
        /// asked, starts the audit. The cached gameList is only replaced when it belongs to another
        /// system. For GLOBAL nothing happens, and runningAudit is not cleared on that path.
        /// </summary>
        private void ListGames(Boolean audit)
        {
            if (!isGlobalSystem)
            {
                try
                {
                    if (gameList.system == null || gameList.system != getSelectedSystem())
                    {
                        gameList = new GameXmlList(frontendFolder, getSelectedSystem());
                    }
                    ObservableCollection<GameXml> romsCollection = gameList.getGameList(true);
                    if (romsCollection.Count > 0)
                    {
                        // GetDefaultView returns the view shared by every user of this collection.
                        // Setting Filter on it is what makes the grid show only rows that pass
                        // GameFilterPredicate.
                        games_view = CollectionViewSource.GetDefaultView(romsCollection);
                        games_view.Filter = GameFilterPredicate;
                        grdGamesDb.ItemsSource = games_view;
                        if (audit)
                        {
                            AuditGames();
                        }
                    }
                    else
                    {
                        // An empty database still gets a view, so a later ApplyGameFilters has
                        // something to refresh. The grid's ItemsSource is not reassigned on this
                        // path.
                        games_view = CollectionViewSource.GetDefaultView(new ObservableCollection<GameXml>());
                        if (audit) runningAudit = false;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Error parsing database file, make sure the XML is well-formed.\r\n" + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    if (audit) runningAudit = false;
                }
            }
        }

        private void txtFilterGames_KeyUp(object sender, KeyEventArgs e)
        {
            ApplyGameFilters();
        }

        /// <summary>
        /// Re-runs GameFilterPredicate over every game in the current view. games_view must already
        /// be set by ListGames before this is called.
        /// </summary>
        public void ApplyGameFilters()
        {
            games_view.Refresh();
        }

        /// <summary>
        /// Keeps a game when its name or description contains the filter text, ignoring case and
        /// trailing spaces, and it also passes the audit filter. An audit filter is only active
        /// when the selected combo item has a non-empty ValueString, and its KeyString is then
        /// compared.
        /// </summary>
        private Boolean GameFilterPredicate(object item)
        {
            GameXml rom = item as GameXml;
            String filterByName = txtFilterGames.Text.TrimEnd();
            String auditFilter = "";
            // Select Item Type
            ComboBoxItemString item2 = (ComboBoxItemString)cboGameAuditFilter.SelectedItem;
            if (item2 != null && item2.ValueString.Length > 0)
            {
                auditFilter = item2.KeyString;
            }
            // A game passes the audit test in three cases: no audit filter is set; no audit is
            // running and its found value is empty (not yet audited); or found equals the filter
            // key, ignoring case. Example: key "K", found "" and no audit running gives true. The
            // same game during an audit gives false.
            Boolean foundNameCriteria = ((auditFilter.Length == 0) || ((!runningAudit && rom.found.ToUpper().Length == 0) || rom.found.ToUpper().CompareTo(auditFilter.ToUpper()) == 0));
            // Example: filter text "pac " is trimmed to "pac", and name "Pac-Man" upper-cased
            // contains "PAC", so the game passes if the audit test also passes.
            Boolean foundItemId = (
                (
                (rom.name.ToUpper().Contains(filterByName.ToUpper()))) || (rom.description.ToUpper().Contains(filterByName.ToUpper()))) && foundNameCriteria;
            return foundItemId;
        }

        private void cboGameAuditFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyGameFilters();
        }

        /// <summary>
        /// Re-applies the system filter to the view behind lstSystem. Assigning Filter makes the
        /// view run it again, so this also serves as a refresh. When the list has no ItemsSource
        /// there is no view, and nothing happens.
        /// </summary>
        public void ApplySystemFilters()
        {
            ICollectionView view = CollectionViewSource.GetDefaultView(lstSystem.ItemsSource);
            if (view != null)
            {
                view.Filter = SystemFilterPredicate;
            }
        }

        /// <summary>
        /// Keeps a system when its name contains the filter text, ignoring case. GLOBAL and the
        /// selected system always stay visible, so typing a filter never hides the current
        /// selection. Example: filter "nin" keeps "Super Nintendo" and hides "Sega Genesis" unless
        /// that system is selected.
        /// </summary>
        private Boolean SystemFilterPredicate(object item)
        {
            GameSystem system = item as GameSystem;
            String filterByName = txtFilterSystems.Text.TrimEnd();
            Boolean foundItemId = ((system.name.ToUpper().Contains(filterByName.ToUpper()) || system.name.ToUpper().CompareTo("GLOBAL") == 0) || system.name.ToUpper().CompareTo(selectedSystemName.ToUpper()) == 0);
            return foundItemId;
        }

        private void txtFilterSystems_KeyUp(object sender, KeyEventArgs e)
        {
            ApplySystemFilters();
        }

        /// <summary>
        /// Button handler that launches the single emulator selected in grdEmulators. With no
        /// selection or several, it shows a message. A selected item that is not an Emulator does
        /// nothing.
        /// </summary>
        private void LaunchEmulator(object sender, RoutedEventArgs e)
        {
            if (sender != null && grdEmulators != null && grdEmulators.SelectedItems != null && grdEmulators.SelectedItems.Count == 1)
            {
                Object selectedEmu = grdEmulators.SelectedItem;
                if (selectedEmu is Emulator)
                {
                    Emulator emu = (Emulator)selectedEmu;
                    LaunchEmulator(emu);
                }
            }
            else
            {
                System.Windows.MessageBox.Show("No Emulator selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Starts the emulator on its own, without a game. The GUI path is started when one is
        /// set, otherwise the emulator executable. Returns false when nothing was started.
        /// </summary>
        public static bool LaunchEmulator(Emulator emu)
        {
            // A GUI path that is only whitespace counts as unset, and then the emulator path is
            // used.
            String emuPath = (emu.guipath != null && emu.guipath.Trim().Length > 0) ? emu.guipath : emu.path;
            if (emuPath == null || emuPath.Trim().Length == 0)
            {
                System.Windows.MessageBox.Show("Selected emulator doesn't have a path set", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            // Relative emulator paths are resolved with rlfolder as the base, as in openEmuFolder.
            if (FileUtils.isRelativePath(emuPath))
            {
                // Relative paths are made absolute before the File.Exists test, so the check and
                // the start use the same full path.
                emuPath = FileUtils.getFullPathFromRelative(RLUIini.rlfolder, emuPath);
            }
            if (!File.Exists(emuPath))
            {
                System.Windows.MessageBox.Show("Emulator not found in " + emuPath, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            try
            {
                ProcessStartInfo emupsi = new ProcessStartInfo();
                emupsi.FileName = emuPath;
                // The working directory is the folder of the started file, so the emulator or its
                // GUI starts from its own folder.
                emupsi.WorkingDirectory = Path.GetDirectoryName(emuPath);
                Process.Start(emupsi);
            }
            catch (Exception ex)
            {
                // A start failure is logged with the emulator name and shown to the user, and
                // false is returned just as for a missing path or file.
                logger.Error("Error launching emulator " + emu.name, ex);
                System.Windows.MessageBox.Show("Error launching emulator - " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the module editor on the global ini of the selected emulator's module. When no
        /// module can be found, the lookup method has already told the user why.
        /// </summary>
        private void EditInis(object sender, RoutedEventArgs e)
        {
            Module mod = getSelectedEmulatorModule();
            if (mod != null)
            {
                StartEditingGlobalInis(mod);
            }
        }

        /// <summary>
        /// Same lookup, but the editor opens on the selected system's ini of the module.
        /// </summary>
        private void EditSystemInis(object sender, RoutedEventArgs e)
        {
            Module mod = getSelectedEmulatorModule();
            if (mod != null)
            {
                StartEditingSystemInis(mod);
            }
        }

        /// <summary>
        /// Returns the module of the single emulator selected on the Emulators tab, or null after
        /// telling the user why there is none.
        /// </summary>
        private Module getSelectedEmulatorModule()
        {
            if (grdEmulators != null && grdEmulators.SelectedItems != null && grdEmulators.SelectedItems.Count == 1 && grdEmulators.SelectedItem is Emulator)
            {
                Emulator emu = (Emulator)grdEmulators.SelectedItem;
                string moduleFullPath = emu.getModuleFullPath();
                // The module file must exist on disk before the module listing is read at all.
                if (!File.Exists(moduleFullPath))
                {
                    System.Windows.MessageBox.Show("Module " + moduleFullPath + " couldn't be found", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return null;
                }

                // The modules folder path is resolved against main_folder when relative, while
                // emulator paths in this file use rlfolder.
                string emuModulesPath = generalRLini.modulespath;
                if (FileUtils.isRelativePath(emuModulesPath))
                {
                    emuModulesPath = FileUtils.getFullPathFromRelative(main_folder, emuModulesPath);
                }
                //Get the module list straight from the Modules folder
                ModuleLister.getInstance().getModuleListing(emuModulesPath, false, false, true, RLUIini.hideincompletemodules, null);
                Module mod = ModuleLister.getInstance().getModuleByFullPath(moduleFullPath);
                // The file can exist and still not be in the listing. The user is then told, and
                // null is returned just as for a missing file.
                if (mod == null)
                {
                    System.Windows.MessageBox.Show("Module " + moduleFullPath + " couldn't be found", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                return mod;
            }
            else
            {
                System.Windows.MessageBox.Show("No Emulator selected", "Confirmation", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return null;
            }
        }

        /// <summary>
        /// Opens the module settings editor on the module's global ini, in the context of the
        /// selected system.
        /// </summary>
        public void StartEditingGlobalInis(Module mod)
        {
            startEditingInis(mod, true);
        }

        /// <summary>
        /// Opens the module settings editor on the selected system's ini of the module.
        /// </summary>
        public void StartEditingSystemInis(Module mod)
        {
            if (isGlobalSystem)
            {
                System.Windows.MessageBox.Show("Select a system first, GLOBAL has no system settings", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            startEditingInis(mod, false);
        }

        /// <summary>
        /// Opens the module ini editor as a modal dialog owned by this window. Two checks come
        /// first. The module must have an ISD file, and the ISD must define an ini for "GLOBAL" or
        /// for the selected system, depending on globalIni. Failing either gives a message and no
        /// editor.
        /// </summary>
        private void startEditingInis(Module mod, bool globalIni)
        {
            String selectedSystem = getSelectedSystem();
            IsdValidator validator = new IsdValidator(mod);
            if (!validator.IsdExists())
            {
                System.Windows.MessageBox.Show("Module doesn't have an associated ISD file", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // A null ini means this module has no settings of the asked kind. For example, a
            // module with only global settings shows "Module doesn't have system settings".
            if (validator.getIniFileForSystem(globalIni ? "GLOBAL" : selectedSystem) == null)
            {
                System.Windows.MessageBox.Show("Module doesn't have " + (globalIni ? "global" : "system") + " settings", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The editor lists the system's games for its Rom Settings tab, so the game list must
            // belong to the selected system. GLOBAL has no games.
            if (!isGlobalSystem && (gameList.system == null || gameList.system != selectedSystem))
            {
                gameList = new GameXmlList(frontendFolder, selectedSystem);
            }
            // The editor gets null as game list when GLOBAL is selected, and otherwise the game
            // list of the selected system made current just above.
            ModuleIniFileEditor editor = new ModuleIniFileEditor(globalIni, selectedSystem, mod, isGlobalSystem ? null : gameList);
            editor.Owner = this;
            editor.ShowDialog();
        }
    }
}
