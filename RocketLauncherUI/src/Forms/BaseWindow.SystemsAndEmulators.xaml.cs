/*
 * Manages the main window's systems list, the emulators and ROM paths of the selected system, and
 * the click handlers of its lookup and editor buttons. loadSystems clears the systems list, adds a
 * GLOBAL entry with its icon and logo, then calls refreshSystemsList, which drops every non-GLOBAL
 * entry and appends the systems read through the current database plugin, sorted, each with paths
 * from fillSystemPaths. Choosing a system runs systemSelectionChanged, which turns off per-system
 * controls while GLOBAL is chosen and resets the game list. The emulator and ROM path handlers act
 * on the grid's single selection and pass their changes to emulatorini.
 */
using System;
using System.Collections.Generic;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Forms
{
	/// <summary>
	/// Interaction logic for BaseWindow.xaml
	/// </summary>
	public partial class BaseWindow
	{
		#region Private

		/// <summary>
		/// Hooks up the lookup button event which is unique
		/// for each control
		/// </summary>
		private void setupLookupButtons()
		{
			// Path lookup buttons on the main window and on the pause and RLUI panels all share
			// LookupClick, which must tell the controls apart by sender.
			btModulesPath.setClickHander(LookupClick);
			btPauseHiToTextPath.setClickHander(LookupClick);
			btLedBlinkyPath.setClickHander(LookupClick);
			btDxWndPath.setClickHander(LookupClick);
			btVDPath.setClickHander(LookupClick);
			bt7zPath.setClickHander(LookupClick);
			btXpadderPath.setClickHander(LookupClick);
			btJoyToKeyPath.setClickHander(LookupClick);
			btRLProfilesPath.setClickHander(LookupClick);
			btDefaultFrontendPath.setClickHander(LookupClick);
			btCpwizardPath.setClickHander(LookupClick);
			btBetabritePath.setClickHander(LookupClick);
			bt7zExtractPath.setClickHander(LookupClick);
			btRLMediaPath.setClickHander(LookupClick);
			btBaseRomPath.setClickHander(LookupClick);
			btDefaultEmu.setClickHander(LookupClick);
			btVJoyPath.setClickHander(LookupClick);
			btUltramapPath.setClickHander(LookupClick);
			btWinipacPath.setClickHander(LookupClick);
			pnlPause.btExternalPlaylistPath.setClickHander(LookupClick);
			pnlRLUI.btModuleEditorPath.setClickHander(LookupClick);

			// Hotkey buttons all open the same hotkey editor through HotKeyEdit.
			btExitEmuKey.setClickHander(HotKeyEdit);
			btToggleCursorKey.setClickHander(HotKeyEdit);
			btNavUp.setClickHander(HotKeyEdit);
			btNavDown.setClickHander(HotKeyEdit);
			btNavSelectionKey.setClickHander(HotKeyEdit);
			btNavLeft.setClickHander(HotKeyEdit);
			btNavRight.setClickHander(HotKeyEdit);
			btNav2Up.setClickHander(HotKeyEdit);
			btNav2Down.setClickHander(HotKeyEdit);
			btNav2SelectionKey.setClickHander(HotKeyEdit);
			btNav2Left.setClickHander(HotKeyEdit);
			btNav2Right.setClickHander(HotKeyEdit);
			btFadeInInterrupt.setClickHander(HotKeyEdit);
			btMultiGameKey.setClickHander(HotKeyEdit);
			btPauseActivationKey.setClickHander(HotKeyEdit);
			btPauseBackKey.setClickHander(HotKeyEdit);
			btPauseScreenshotKey.setClickHander(HotKeyEdit);
			btPauseZoomIn.setClickHander(HotKeyEdit);
			btPauseZoomOut.setClickHander(HotKeyEdit);
			btNextBezelKey.setClickHander(HotKeyEdit);
			btPreviousBezelKey.setClickHander(HotKeyEdit);
			btShaderChangeKey.setClickHander(HotKeyEdit);
			btBezelICToggleVisibility.setClickHander(HotKeyEdit);
			btBezelICLeftMenuKey.setClickHander(HotKeyEdit);
			btBezelICRightMenuKey.setClickHander(HotKeyEdit);
			btBezelICChangeActiveIC.setClickHander(HotKeyEdit);
			btBezelICNextKey.setClickHander(HotKeyEdit);
			btBezelICPreviousKey.setClickHander(HotKeyEdit);
			btBezelICPreviousKey1.setClickHander(HotKeyEdit);
			btBezelICPreviousKey2.setClickHander(HotKeyEdit);
			btBezelICPreviousKey3.setClickHander(HotKeyEdit);
			btBezelICPreviousKey4.setClickHander(HotKeyEdit);
			btBezelICPreviousKey5.setClickHander(HotKeyEdit);
			btBezelICPreviousKey6.setClickHander(HotKeyEdit);
			btBezelICPreviousKey7.setClickHander(HotKeyEdit);
			btBezelICPreviousKey8.setClickHander(HotKeyEdit);
			btBezelICNextKey1.setClickHander(HotKeyEdit);
			btBezelICNextKey2.setClickHander(HotKeyEdit);
			btBezelICNextKey3.setClickHander(HotKeyEdit);
			btBezelICNextKey4.setClickHander(HotKeyEdit);
			btBezelICNextKey5.setClickHander(HotKeyEdit);
			btBezelICNextKey6.setClickHander(HotKeyEdit);
			btBezelICNextKey7.setClickHander(HotKeyEdit);
			btBezelICNextKey8.setClickHander(HotKeyEdit);

			// Buttons that edit text style options, shared by the fade, multi-game, stats and ROM
			// mapping sections.
			btTxt1Options.setClickHander(TextOptionsEditEdit);
			btTxt2Options.setClickHander(TextOptionsEditEdit);
			btmgText1Opt.setClickHander(TextOptionsEditEdit);
			btmgText2Opt.setClickHander(TextOptionsEditEdit);
			btFadeRomText1Opt.setClickHander(TextOptionsEditEdit);
			btFadeRomText2Opt.setClickHander(TextOptionsEditEdit);
			btFadeRomText3Opt.setClickHander(TextOptionsEditEdit);
			btFadeRomText4Opt.setClickHander(TextOptionsEditEdit);
			btFadeRomText5Opt.setClickHander(TextOptionsEditEdit);
			btFadeRomText6Opt.setClickHander(TextOptionsEditEdit);
			btFadeRomText7Opt.setClickHander(TextOptionsEditEdit);
			btFadeStatsInfoText1Options.setClickHander(TextOptionsEditEdit);
			btFadeStatsInfoText2Options.setClickHander(TextOptionsEditEdit);
			btFadeStatsInfoText3Options.setClickHander(TextOptionsEditEdit);
			btFadeStatsInfoText4Options.setClickHander(TextOptionsEditEdit);
			btFadeStatsInfoText5Options.setClickHander(TextOptionsEditEdit);
			btFadeStatsInfoText6Options.setClickHander(TextOptionsEditEdit);
			btRomMappingTitleTextOptions.setClickHander(TextOptionsEditEdit);
			btRomMappingTitle2TextOptions.setClickHander(TextOptionsEditEdit);
			btRomMappingTextOptions.setClickHander(TextOptionsEditEdit);
			btRomMappingGameInfoTextOptions.setClickHander(TextOptionsEditEdit);
			btFadeExtractionTimeTextOptions.setClickHander(TextOptionsEditEdit);
			btRomMappingNameTextOptions.setClickHander(TextOptionsEditEdit);

			// Frontend artwork label buttons share ArtworkListingEdit.
			btFeLogoLabels.setClickHander(ArtworkListingEdit);
			btFeArtworkLabels.setClickHander(ArtworkListingEdit);
			btFeBackgroundLabels.setClickHander(ArtworkListingEdit);
			btFeControllerLabels.setClickHander(ArtworkListingEdit);
			btFeGuidesLabels.setClickHander(ArtworkListingEdit);
			btFeManualsLabels.setClickHander(ArtworkListingEdit);
			btFeVideosLabels.setClickHander(ArtworkListingEdit);

			// Color and brush pickers, most of them on the pause panel, all go through ColorEdit.
			bgFadeLayer1Color.setClickHander(ColorEdit);
			bgfadebarBackColor.setClickHander(ColorEdit);
			bgfadebarColor.setClickHander(ColorEdit);
			bgmgBackgroundColor.setClickHander(ColorEdit);
			bgLayerAnimatedGifTranspColor.setClickHander(ColorEdit);
			bgRomMappingBackgroundBrush.setClickHander(ColorEdit);
			bgRomMappingButtonBrush1.setClickHander(ColorEdit);
			bgRomMappingButtonBrush2.setClickHander(ColorEdit);
			bgRomMappingColumnBrush.setClickHander(ColorEdit);
			bgRomMappingDisabledTextColor.setClickHander(ColorEdit);
			bgShaderColor.setClickHander(ColorEdit);
			pnlPause.bgBackgroundBrush.setClickHander(ColorEdit);
			pnlPause.bgBackgroundColor.setClickHander(ColorEdit);
			pnlPause.btMainBarGradientBrush1.setClickHander(ColorEdit);
			pnlPause.btMainBarGradientBrush2.setClickHander(ColorEdit);
			pnlPause.btMainBarTextDisColor.setClickHander(ColorEdit);
			pnlPause.btMainBarTextSelColor.setClickHander(ColorEdit);
			pnlPause.btGameInfoDescFontColor.setClickHander(ColorEdit);
			pnlPause.btGameInfoFontColor.setClickHander(ColorEdit);
			pnlPause.btStartExitFontColor.setClickHander(ColorEdit);
			pnlPause.btAppearanceBgBrush.setClickHander(ColorEdit);
			pnlPause.btAppearanceDisabledBrush.setClickHander(ColorEdit);
			pnlPause.btAppearanceSelectedBrush.setClickHander(ColorEdit);
			pnlPause.btFullScreenBgBrush.setClickHander(ColorEdit);
			pnlPause.btFullScreenLegTextBrush.setClickHander(ColorEdit);
			pnlPause.btFullScreenLegTextFontColor.setClickHander(ColorEdit);
			pnlPause.btArtworkPageNrFontColor.setClickHander(ColorEdit);
			pnlPause.btArtworkSelectedBrush.setClickHander(ColorEdit);
			pnlPause.btHighScoreHlPlayerFontColor.setClickHander(ColorEdit);
			pnlPause.btHighScoreScoreFontColor.setClickHander(ColorEdit);
			pnlPause.btHighScoreSelectedFontColor.setClickHander(ColorEdit);
			pnlPause.btHighScoreTitleFontColor.setClickHander(ColorEdit);
			pnlPause.btSoundDisabledColor.setClickHander(ColorEdit);
			pnlPause.btSoundSelectedColor.setClickHander(ColorEdit);
			pnlPause.btStatsTitleFontColor.setClickHander(ColorEdit);
			pnlPause.btControllerPageNrFontColor.setClickHander(ColorEdit);
			pnlPause.btControllerSelectedBrush.setClickHander(ColorEdit);
			pnlPause.btManualsPageNrFontColor.setClickHander(ColorEdit);
			pnlPause.btManualsSelectedBrush.setClickHander(ColorEdit);
			pnlPause.btGuidesPageNrFontColor.setClickHander(ColorEdit);
			pnlPause.btGuidesSelectedBrush.setClickHander(ColorEdit);
			pnlPause.btHistoryPageNrFontColor.setClickHander(ColorEdit);
			pnlPause.btHistoryPageSelectedBrush.setClickHander(ColorEdit);

			// Buttons that edit ordered item lists share ListEdit.
			pnlPause.btMainMenuItems.setClickHander(ListEdit);
			pnlPause.btGameInfoItems.setClickHander(ListEdit);
			btFadeRomInfoOrder.setClickHander(ListEdit);
			btFadeStatsInfoOrder.setClickHander(ListEdit);
			btBezelICPositions.setClickHander(ListEdit);
			btBezelICPositions.setClickHander(ListEdit);
			btBezelICLeftMenuPositions.setClickHander(ListEdit);
			btBezelICRightMenuPositions.setClickHander(ListEdit);

			// The two preferred joystick buttons share a handler, and the resolution button opens
			// DisplayEdit.
			btCustomJoyNames.setClickHander(CustomJoystickEdit);
			btJoyIdsPreferredControllers.setClickHander(PreferredJoysticksEdit);
			btJoyIdsPreferredControllersOnExit.setClickHander(PreferredJoysticksEdit);
			btSetResolution.setClickHander(DisplayEdit);
		}

		#endregion // Private

		#region Methods

		/// <summary>
		/// Rebuilds the systems list from the database while keeping any GLOBAL entry already in
		/// it. If selectFirstItem is true and the list is not empty, index 0 is selected before the
		/// rebuild; because GLOBAL entries are kept, an item at index 0 that is GLOBAL stays
		/// selected.
		/// </summary>
		public void refreshSystemsList(bool selectFirstItem)
		{
			var dp = RocketLauncher.UI.Database.DatabasePluginManager.getCurrentDatabasePlugin();
			// The audit list is filled again from scratch in the loop below, one entry per loaded
			// system name.
			systems_audit_list.Clear();

			if (selectFirstItem && systems_list.Count > 0)
				lstSystem.SelectedIndex = 0;

			updateButtonVisibility();

			// Despite its name, this list collects every system that is NOT GLOBAL. The comparison
			// ignores case, so "global" or "Global" entries are kept too. Removal happens in a
			// second loop because removing from systems_list while enumerating it would throw.
			var globalSystemToDelete =
					new List<RocketLauncher.UI.Entity.GameSystem>();
			foreach (var system in systems_list) {
				GameSystem gameSystem = system;
				if (!gameSystem.name.Equals("GLOBAL",
						System.StringComparison.InvariantCultureIgnoreCase)) {
					globalSystemToDelete.Add(gameSystem);
				}
			}

			foreach (var system in globalSystemToDelete) {
				GameSystem gameSystem = system;
				systems_list.Remove(gameSystem);
			}

			// We read the systems from the database
			logger.Debug("Database being read from " + dp.getMainDBFileName() + " according to plugin");

			// With no main database only GLOBAL remains, and the label below reports 0 systems.
			if (dp.checkIfMainDatabaseExists()) {
				var systems = new List<string>();

				string mediaFolder = RLUIini.mediafolderpath;
				// A relative media folder is resolved against the application directory so the
				// File.Exists checks in fillSystemPaths do not depend on the working directory.
				if (Util.FileUtils.isRelativePath(mediaFolder)) {
					mediaFolder = Util.FileUtils.getFullPathFromRelative(
						Util.FileUtils.getApplicationDirectory(), mediaFolder);
				}

				try {
					systems = dp.loadSystems();
				} catch (System.Exception e) {
					systems.Clear();
					RocketLauncher.UI.Util.WarningBucket.getInstance()
						.addWarning(
							dp.getMainDBFileName() +
							" is not well-formed, please correct the issue : " +
							e.Message);
				}

				var tmpSystemList =
						new List<RocketLauncher.UI.Entity.GameSystem>();
				// databaseIndex records each system's position in the order the plugin returned
				// it, so it still points into the database after the display list is sorted.
				int systemIndex = 0;
				foreach (var systemName in systems) {
					var gs =
						new RocketLauncher.UI.Entity.GameSystem(systemName,
							systemName);
					gs.databaseIndex = systemIndex;
					fillSystemPaths(gs, mediaFolder);
					tmpSystemList.Add(gs);
					++systemIndex;

					// Fill also the audit system list
					var gs_a = new Entity.SystemXml(systemName);
					// Every loaded system starts out selected in the audit list.
					gs_a.selected = true;
					systems_audit_list.Add(gs_a);
				}

				// Sort the list
				tmpSystemList.Sort();

				// The sorted systems are appended after the GLOBAL entry, so GLOBAL keeps its
				// place at the head of the list.
				foreach (var system in tmpSystemList) {
					RocketLauncher.UI.Entity.GameSystem gs = system;
					systems_list.Add(gs);
				}

				// systems.Count counts the names loaded from the database, which leaves out
				// GLOBAL.
				logger.Debug("Loading systems complete. " + systems.Count +
							 " systems found");
			} else {
				logger.Info(
					"Couldn't find a database to read from so systems list will be empty");
			}

			// Only a rebuild that selects the first item refreshes the window title.
			if (selectFirstItem)
				updateWindowTitle();

			// Display the number of systems
			if (null != lblSystem)
				lblSystem.Content = (systems_list.Count - 1) + " Systems found";
		}

		/// <summary>
		/// Loads the systems into the list
		/// </summary>
		private void loadSystems()
		{
			// Full reload: the list is cleared, GLOBAL is rebuilt first, and
			// refreshSystemsList(false) then appends the database systems without changing the
			// selection.
			logger.Debug("Loading systems...");
			systems_list.Clear();

			// Global system is added always at the start
			var system = new GameSystem("GLOBAL", "GLOBAL");
			// The media folder is resolved the same way as in refreshSystemsList, against the
			// application directory when it is relative.
			string mediaFolder = RLUIini.mediafolderpath;

			var dp =
				RocketLauncher.UI.Database.DatabasePluginManager.
					getCurrentDatabasePlugin();

			logger.Debug("RLUI Media folder is set to : " + mediaFolder);
			if (Util.FileUtils.isRelativePath(mediaFolder)) {
				mediaFolder = Util.FileUtils.getFullPathFromRelative(
					Util.FileUtils.getApplicationDirectory(), mediaFolder);
			}
			string custIconPath = mediaFolder + @"\Custom Icons\GLOBAL.png";
			string iconPath = mediaFolder + @"\Icons\GLOBAL.png";
			string wheelPath = RLUIini.rlfolder + @"\Media\Logos\_Default\GLOBAL.png";

			logger.Debug("Searching for icons in : " + iconPath);
			// Icon lookup order is the Custom Icons folder, then the Icons folder, then a bundled
			// transparent image, so a custom icon always wins when present.
			if (System.IO.File.Exists(custIconPath))
				system.iconpath = custIconPath;
			else if (System.IO.File.Exists(iconPath))
				system.iconpath = iconPath;
			else
				system.iconpath = @"resources\png\Transparent_24x24.png";

			logger.Debug("Searching for logos in : " + wheelPath);
			// Logo lookup tries the RocketLauncher default logo, then the path the database plugin
			// reports, and finally a bundled GLOBAL image. The plugin path can be null, which is
			// checked before File.Exists.
			if (System.IO.File.Exists(wheelPath)) {
				system.wheelpath = wheelPath;
			} else {
				wheelPath = dp.getSystemLogoFullPath("GLOBAL");
				if (null != wheelPath && System.IO.File.Exists(wheelPath)) {
					system.wheelpath = wheelPath;
				} else {
					system.wheelpath = @"resources\png\GLOBAL.png";
				}
			}

			// GLOBAL must be in the list before refreshSystemsList runs, since that method keeps
			// only GLOBAL entries and appends the rest after them.
			systems_list.Add(system);

			refreshSystemsList(false);
		}

		/// <summary>
		/// Sets the icon and logo paths of one system, using the same fallback order as the GLOBAL
		/// entry in loadSystems. media_folder is expected to be already resolved to an absolute
		/// path.
		/// </summary>
		private void fillSystemPaths(RocketLauncher.UI.Entity.GameSystem gs,
			string media_folder)
		{
			string custom_icon_path = media_folder + @"\Custom Icons\" + gs.name +
									  ".png";
			string icon_path = media_folder + @"\Icons\" + gs.name + ".png";
			// wheel_path first names a folder of default logos for this system, not a file.
			string wheel_path = RLUIini.rlfolder + @"\Media\Logos\" + gs.name +
								@"\_Default";
			if (System.IO.Directory.Exists(wheel_path)) {
				// When the folder holds PNG files, the first one in the array returned by GetFiles
				// becomes the logo. If the folder has no PNG, wheel_path still names the folder,
				// File.Exists returns false for a directory, and the plugin path is tried next.
				var filesFound = System.IO.Directory.GetFiles(wheel_path, "*.png");
				if (filesFound.Length > 0) {
					wheel_path = filesFound[0];
				}
			}

			if (System.IO.File.Exists(custom_icon_path))
				gs.iconpath = custom_icon_path;
			else if (System.IO.File.Exists(icon_path))
				gs.iconpath = icon_path;
			else
				gs.iconpath = @"resources\png\Transparent_24x24.png";

			if (System.IO.File.Exists(wheel_path)) {
				gs.wheelpath = wheel_path;
			} else {
				wheel_path =
					RocketLauncher.UI.Database.DatabasePluginManager.
						getCurrentDatabasePlugin().getSystemLogoFullPath(
							gs.name);
				if (null != wheel_path && System.IO.File.Exists(wheel_path)) {
					gs.wheelpath = wheel_path;
				} else {
					// The final fallback for ordinary systems is a transparent image, unlike the
					// dedicated image used for GLOBAL.
					gs.wheelpath = @"resources\png\Transparent.png";
				}
			}
		}

		/// <summary>
		/// Merges user and global emu list
		/// </summary>
		private System.Collections.Generic.List<RocketLauncher.UI.Entity.Emulator>
			mergeEmuLists()
		{
			// The global emulator ini is read again from settings_folder on every call.
			var tmp_emu_list =
				new RocketLauncher.UI.Ini.GlobalEmulatorIni(settings_folder);
			var emu_list =
				new System.Collections.Generic.List<RocketLauncher.UI.Entity.Emulator>();
			var stored_emu_names = new List<string>();

			foreach (var emu in emulatorini.emulators) {
				RocketLauncher.UI.Entity.Emulator new_emu = emu;
				emu_list.Add(new_emu);
				stored_emu_names.Add(new_emu.name);
			}

			foreach (var emu in tmp_emu_list.emulators) {
				RocketLauncher.UI.Entity.Emulator new_emu = emu;
				// Names are matched with List.Contains, that is, by exact case-sensitive string
				// equality, so "mame" and "MAME" would both be kept.
				if (!stored_emu_names.Contains(new_emu.name)) {
					emu_list.Add(new_emu);
				}
			}

			return emu_list;
		}

		private void lstSystem_SelectionChanged(object sender,
			System.Windows.Controls.SelectionChangedEventArgs e)
		{
			systemSelectionChanged();
		}

		/// <summary>
		/// Called on selection change of a system
		/// </summary>
		private void systemSelectionChanged()
		{
			// Each control below is enabled only for a real system; while GLOBAL is chosen, the
			// actions that need a specific system's games, emulators or copy-from-global source
			// are turned off.
			btDefaultEmu.IsEnabled = !isGlobalSystem;
			btAddRom.IsEnabled = !isGlobalSystem;
			btEditRom.IsEnabled = !isGlobalSystem;
			btDeleteRom.IsEnabled = !isGlobalSystem;
			cboSkipChecks.IsEnabled = !isGlobalSystem;
			btCopyGlobalMG.IsEnabled = !isGlobalSystem;
			btCopyGlobalFade.IsEnabled = !isGlobalSystem;
			btCopyGlobalFadeBar.IsEnabled = !isGlobalSystem;
			btCopyGlobalFadeInfo.IsEnabled = !isGlobalSystem;
			btCopyGlobalBase.IsEnabled = !isGlobalSystem;
			btCopyGlobalControlMaps.IsEnabled = !isGlobalSystem;
			btCopyGlobalRomMapping.IsEnabled = !isGlobalSystem;
			btCopyGlobalBezel.IsEnabled = !isGlobalSystem;
			btCopyGlobalIC.IsEnabled = !isGlobalSystem;
			btAddGame.IsEnabled = !isGlobalSystem;
			btDeleteGame.IsEnabled = !isGlobalSystem;
			btAuditGames.IsEnabled = !isGlobalSystem;
			btGameOptions.IsEnabled = !isGlobalSystem;
			btListGames.IsEnabled = !isGlobalSystem;
			txtFilterGames.IsEnabled = !isGlobalSystem;
			btLaunchGame.IsEnabled = !isGlobalSystem;
			btLaunchGameManual.IsEnabled = !isGlobalSystem;
			btLaunchPause.IsEnabled = !isGlobalSystem;
			btTestFade.IsEnabled = !isGlobalSystem;
			btTestFade7z.IsEnabled = !isGlobalSystem;
			btTestMultiGame.IsEnabled = !isGlobalSystem;
			btTestFadeSystem.IsEnabled = !isGlobalSystem;
			btTestFade7zSystem.IsEnabled = !isGlobalSystem;
			btExportSystemAudit.IsEnabled = !isGlobalSystem;
			btCheckAltGames.IsEnabled = !isGlobalSystem;
			btLaunchGameAlternate.IsEnabled = !isGlobalSystem;
			btOpenAlternateEmulatorFolder.IsEnabled = !isGlobalSystem;
			cboGameAuditFilter.IsEnabled = !isGlobalSystem;
			btGenerateDatabase.IsEnabled = !isGlobalSystem;
			btOpenDefaultEmulatorFolder.IsEnabled = !isGlobalSystem;

			// Pause main settings
			pnlPause.btCopyGlobalBase.IsEnabled = !isGlobalSystem;
			pnlPause.btCopyGlobalMenu.IsEnabled = !isGlobalSystem;
			pnlPause.btCopyGlobalAppearance1.IsEnabled = !isGlobalSystem;
			pnlPause.btCopyGlobalAppearance2.IsEnabled = !isGlobalSystem;
			pnlPause.btCopyGlobalAppearance3.IsEnabled = !isGlobalSystem;
			pnlPause.btCopyGlobalAppearance4.IsEnabled = !isGlobalSystem;
			pnlPause.btCopyGlobalAppearance5.IsEnabled = !isGlobalSystem;

			// Advanced settings
			btMainSettingsPopups.IsEnabled = !isGlobalSystem;
			btFadeGeneralPopups.IsEnabled = !isGlobalSystem;
			btFadeInfoPopups.IsEnabled = !isGlobalSystem;
			btFadeProgressPopups.IsEnabled = !isGlobalSystem;
			btMultiGamePopups.IsEnabled = !isGlobalSystem;
			btBezelPopups.IsEnabled = !isGlobalSystem;
			btICPopups.IsEnabled = !isGlobalSystem;
			btRomMappingPopups.IsEnabled = !isGlobalSystem;
			btControlMapsPopups.IsEnabled = !isGlobalSystem;

			pnlPause.btPausePopups.IsEnabled = !isGlobalSystem;
			pnlPause.btPauseMenuPopups.IsEnabled = !isGlobalSystem;
			pnlPause.btPauseAppearance1Popups.IsEnabled = !isGlobalSystem;
			pnlPause.btPauseAppearance2Popups.IsEnabled = !isGlobalSystem;
			pnlPause.btPauseAppearance3Popups.IsEnabled = !isGlobalSystem;
			pnlPause.btPauseAppearance4Popups.IsEnabled = !isGlobalSystem;
			pnlPause.btPauseAppearance5Popups.IsEnabled = !isGlobalSystem;

			// Select the correct key mapper list
			pnlKeymapper.selectTab(RLini.keymapper);

			if (isGlobalSystem) {
				// The ROM path grid is greyed with the system control color for GLOBAL and shown
				// on white otherwise.
				grdRomPath.Background = System.Windows.SystemColors.ControlBrush;
			} else {
				grdRomPath.Background = System.Windows.Media.Brushes.White;
			}

			// Clean up - there might be for example another game list
			gameList = new Entity.GameXmlList(frontendFolder, "");

			// The popup visibility and the database game list are reset after the new game list is
			// built, so nothing from the previous system stays on screen.
			resetPopupVisibility();
			clearDbGamesList();
		}

		/// <summary>
		/// Returns the description of the GameSystem selected in lstSystem, not its name. It
		/// assumes lstSystem has a selected item of that type.
		/// </summary>
		private string getSelectedSystem()
		{
			var selectedSystemItem = (RocketLauncher.UI.Entity.GameSystem)lstSystem.SelectedItem;
			string currentSystem = selectedSystemItem.description;
			return currentSystem;
		}

		/// <summary>
		/// Opens the emulator form modally for a new, empty emulator bound to the selected system
		/// and to whether GLOBAL is chosen. It returns that same instance unless the form reports
		/// it was cancelled, and null otherwise. The form's last argument is true here and false in
		/// EditEmulator.
		/// </summary>
		public RocketLauncher.UI.Entity.Emulator CreateNewEmulator()
		{
			var emu = new RocketLauncher.UI.Entity.Emulator("", "",
				isGlobalSystem, getSelectedSystem(), main_folder);
			var emuForm = new Forms.EmulatorForm(emu,
				main_folder,
				RLUIini.userelativepaths,
				RLUIini.systemcontextemumodules,
				getSelectedSystem(), true);

			// Add emulator to the list
			emuForm.Owner = this;
			emuForm.ShowDialog();

			if (!emuForm.cancelled)
				return emu;
			return null;
		}

		private void AddEmulator(object sender,
			System.Windows.RoutedEventArgs e)
		{
			// A null result means the dialog was cancelled, so nothing is added.
			var emu = CreateNewEmulator();
			if (null != emu) {
				// The state key list is filled before the emulator is handed to emulatorini. An
				// exception from AddEmulator is shown to the user, and the emulator is not added.
				emu.fillStateKeysList();
				try {
					emulatorini.AddEmulator(emu);
				} catch (System.Exception ex) {
					var result = System.Windows.MessageBox.Show(ex.Message, "Error",
						System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				}
			}
		}

		private void DeleteEmulator(object sender,
			System.Windows.RoutedEventArgs e)
		{
			// Deletion needs exactly one selected grid row. Zero or several rows show a warning,
			// and an item that is not an Emulator is ignored without a message.
			if (null != sender) {
				if (null != grdEmulators && null != grdEmulators.SelectedItems &&
					grdEmulators.SelectedItems.Count == 1) {
					Object item = grdEmulators.SelectedItem;
					if (item is RocketLauncher.UI.Entity.Emulator) {
						RocketLauncher.UI.Entity.Emulator emu = (RocketLauncher.UI.Entity.Emulator)item;
						if (System.Windows.MessageBox.Show(
							   "Are you sure you want to delete the emulator " + emu.name +
							   " from this system?", "Confirmation",
							   System.Windows.MessageBoxButton.YesNo,
							   System.Windows.MessageBoxImage.Question) ==
							System.Windows.MessageBoxResult.Yes) {
							// The emulator is removed only after the user answers Yes.
							emulatorini.DeleteEmulator(emu);
						}
					}
				} else {
					var result = System.Windows.MessageBox.Show("No Emulator selected", "Confirmation",
						System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
				}
			}
		}

		private void EditEmulator(object sender,
			System.Windows.RoutedEventArgs e)
		{
			if (null != sender) {
				if (null != grdEmulators && null != grdEmulators.SelectedItems &&
					grdEmulators.SelectedItems.Count == 1) {
					Object item = grdEmulators.SelectedItem;
					if (item is RocketLauncher.UI.Entity.Emulator) {
						RocketLauncher.UI.Entity.Emulator emu = (RocketLauncher.UI.Entity.Emulator)item;
						// These six values are copied before the dialog so that changes made on
						// the emulator object can be detected afterwards.
						var currentPath = emu.path;
						var currentRomExts = emu.rom_extensions;
						var currentModule = emu.module;
						var currentGuiPath = emu.guipath;
						var currentConfigParams = emu.configparams;
						var currentVirtual = emu.virtualemulator;

						// Add emulator to the list
						var emuForm = new Forms.EmulatorForm(emu,
							main_folder,
							RLUIini.userelativepaths,
							RLUIini.systemcontextemumodules,
							getSelectedSystem(), false);
						emuForm.Owner = this;
						emuForm.ShowDialog();

						// emulatorini is updated only when at least one of the six values changed;
						// closing the form without edits writes nothing.
						if (emu.path.CompareTo(currentPath) != 0 ||
							emu.rom_extensions.CompareTo(currentRomExts) != 0 ||
							emu.module.CompareTo(currentModule) != 0 ||
							emu.guipath.CompareTo(currentGuiPath) != 0 ||
							emu.configparams.CompareTo(currentConfigParams) != 0 ||
							emu.virtualemulator.CompareTo(currentVirtual) != 0) {
							emulatorini.updateEmulatorData(emu);
						}

						// Let emulator list know there was a possible change in the item
						grdEmulators.Items.Refresh();
						grdEmulators.UpdateLayout();
					}
				} else {
					var result = System.Windows.MessageBox.Show("No Emulator selected", "Confirmation",
						System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
				}
			}
		}

		private void AddRomPath(object sender,
			System.Windows.RoutedEventArgs e)
		{
			// The folder picker starts at main_folder and uses it as the base for relative paths
			// when relative paths are enabled. A null result adds nothing.
			string path = findFolder(main_folder, main_folder, RLUIini.userelativepaths);
			if (null != path) {
				emulatorini.AddRomPath(path);
			}
		}

		/// <summary>
		/// Replaces the selected ROM path with a newly picked folder, starting the picker at the
		/// current path. The old path string identifies which entry emulatorini changes.
		/// </summary>
		private void UpdateRomPath(object sender,
			System.Windows.RoutedEventArgs e)
		{
			RocketLauncher.UI.Entity.RomPath rp =
				(RocketLauncher.UI.Entity.RomPath)grdRomPath.SelectedItem;
			if (null != rp) {
				// Search the rom path
				string path = findFolder(rp.path, main_folder, RLUIini.userelativepaths);
				if (null != path) {
					emulatorini.UpdateRomPath(rp.path, path);
				}
			}
		}

		/// <summary>
		/// Removes the selected ROM path after a Yes confirmation; with no selection the method
		/// does nothing.
		/// </summary>
		private void DeleteRomPath(object sender,
			System.Windows.RoutedEventArgs e)
		{
			RocketLauncher.UI.Entity.RomPath rp =
				(RocketLauncher.UI.Entity.RomPath)grdRomPath.SelectedItem;
			if (null != rp) {
				if (System.Windows.MessageBox.Show(
					   "Are you sure you want to delete the rom path " + rp.path +
					   " from this system?", "Confirmation",
					   System.Windows.MessageBoxButton.YesNo,
					   System.Windows.MessageBoxImage.Question) ==
					System.Windows.MessageBoxResult.Yes) {
					emulatorini.DeleteRomPath(rp.path);
				}
			}
		}

		/// <summary>
		/// Returns the emulator selected in the grid when exactly one row is selected, and null for
		/// no selection or several.
		/// </summary>
		private RocketLauncher.UI.Entity.Emulator getEditingEmulator()
		{
			// Selected emulator
			if (null != grdEmulators && null != grdEmulators.SelectedItems &&
				grdEmulators.SelectedItems.Count == 1) {
				var emu = (RocketLauncher.UI.Entity.Emulator)grdEmulators.SelectedItem;
				return emu;
			}

			return null;
		}

		/// <summary>
		/// Returns the game selected in the games grid when exactly one row is selected, and null
		/// otherwise, using the same single-selection rule as getEditingEmulator.
		/// </summary>
		private RocketLauncher.UI.Entity.Game getEditingGame()
		{
			// Selected game
			if (null != grdGames && null != grdGames.SelectedItems &&
				grdGames.SelectedItems.Count == 1) {
				var game = (Entity.Game)grdGames.SelectedItem;
				return game;
			}

			return null;
		}

		#endregion // Methods
	}
}
