/*
 * Keeps the main settings window in step with its data and its surroundings. It raises
 * PropertyChanged so that bindings re-read the artwork badge counts and the three global ini
 * objects. It builds the flat popups_list of option popups, answers the panic hotkey, and handles
 * the 1 s launch timer and the 10 min logo timer. It also reads the file versions of the
 * RocketLauncher executable and native DLL and the AutoHotkey library file lists into the RLUI
 * panel. State passes between these methods through fields of the partial class such as
 * RLlaunched, connected_joysticks, popups_list, eeImage and the ini objects. Every notification
 * here goes through OnPropertyChanged, which does nothing when no handler is attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using log4net;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Database;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Util.Framework;

namespace RocketLauncher.UI.Forms
{
public partial class BaseWindow : Window, INotifyPropertyChanged, PopupListener {
        // Refresh badge count for plugin artworks I.E as soon as a user clicks
        // on a plugin library all the artwork badge are refreshed...
        public void notifyPluginArtworkLabelChange() {
            // Each string must match a bindable property name exactly; a misspelt name raises no
            // error, and the bound badge simply keeps its old text.
            OnPropertyChanged(new PropertyChangedEventArgs("feLogoLabelCount"));
            OnPropertyChanged(new PropertyChangedEventArgs("feArtworkLabelCount"));
            OnPropertyChanged(new PropertyChangedEventArgs("feBackgroundLabelCount"));
            OnPropertyChanged(new PropertyChangedEventArgs("feControllerLabelCount"));
            OnPropertyChanged(new PropertyChangedEventArgs("feGuidesLabelCount"));
            OnPropertyChanged(new PropertyChangedEventArgs("feManualsLabelCount"));
            OnPropertyChanged(new PropertyChangedEventArgs("feVideosLabelCount"));

            // After the notifications, each badge box pushes its Text binding back to the source
            // and re-measures its layout. The null checks allow calls before the named controls
            // exist. A box that exists must have Text bound, because the result of
            // GetBindingExpression is used without a check.
            if (txtFeLogoLabels != null) { txtFeLogoLabels.GetBindingExpression(TextBox.TextProperty).UpdateSource(); txtFeLogoLabels.UpdateLayout(); }
            if (txtFeArtworkLabels != null) { txtFeArtworkLabels.GetBindingExpression(TextBox.TextProperty).UpdateSource(); txtFeArtworkLabels.UpdateLayout(); }
            if (txtFeBackgroundLabels != null) { txtFeBackgroundLabels.GetBindingExpression(TextBox.TextProperty).UpdateSource(); txtFeBackgroundLabels.UpdateLayout(); }
            if (txtFeControllerLabels != null) { txtFeControllerLabels.GetBindingExpression(TextBox.TextProperty).UpdateSource(); txtFeControllerLabels.UpdateLayout(); }
            if (txtFeGuidesLabels != null) { txtFeGuidesLabels.GetBindingExpression(TextBox.TextProperty).UpdateSource(); txtFeGuidesLabels.UpdateLayout(); }
            if (txtFeManualsLabels != null) { txtFeManualsLabels.GetBindingExpression(TextBox.TextProperty).UpdateSource(); txtFeManualsLabels.UpdateLayout(); }
            if (txtFeVideosLabels != null) { txtFeVideosLabels.GetBindingExpression(TextBox.TextProperty).UpdateSource(); txtFeVideosLabels.UpdateLayout(); }
        }

        /// <summary>
        /// Only sets the isWebServiceRunning flag; the method opens nothing itself.
        /// </summary>
        public void startWebService() {
            isWebServiceRunning = true;
        }

        /// <summary>
        /// Only clears the isWebServiceRunning flag; the method closes nothing itself.
        /// </summary>
        public void stopWebService() {
            isWebServiceRunning = false;
        }

        /// <summary>
        /// Returns the Front-end profile name to use, preference is to use the mapper profile field, if none is specificed, the active plugin name is used instead.
        /// </summary>
        public string getFrontendProfileName() {
            // A null keymapper profile field is treated as empty, and the field is trimmed, so a
            // field of only spaces also counts as unset.
            string mapperKeyProfileName = generalRLini.keymapperFEProfileName == null ? "" : generalRLini.keymapperFEProfileName.Trim();

            string activePluginName = frontendsini.getActiveFrontendRLPlugin();

            // The active plugin name is used only when the trimmed mapper field is empty and the
            // plugin name is non-empty. For example, a field of "  " and a plugin "P" give "P",
            // while a field of "A" gives "A" whatever the plugin is.
            if (mapperKeyProfileName.Length == 0 && activePluginName != null && activePluginName.Length > 0) {
                mapperKeyProfileName = activePluginName;
            }

            // When both sources are empty the fixed default name below is returned, so the result
            // is never null or empty.
            if (mapperKeyProfileName == null || mapperKeyProfileName.Length == 0) mapperKeyProfileName = "HyperSpin";

            return mapperKeyProfileName;
        }

        /// <summary>
        /// Creates the WinForms tray icon. Double-clicking it shows the window and puts it in the
        /// Normal state.
        /// </summary>
        private void initSysTray() {
            ni = new System.Windows.Forms.NotifyIcon();
            // ExtractAssociatedIcon on the entry assembly's location takes the icon of the running
            // executable.
            ni.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            // The icon starts hidden; only other code can make it visible.
            ni.Visible = false;
            // The state is set to Normal whether the window was minimized or maximized before.
            ni.DoubleClick += (object sender, EventArgs args) => { Show(); WindowState = System.Windows.WindowState.Normal; };
        }

        /// <summary>
        /// Appends the window's option popups to popups_list in a fixed order, then adds those of
        /// the pause panel. The list is not cleared first, so each call adds every popup again.
        /// </summary>
        private void fillPopupsList() {
            popups_list.Add(popHideCursor);
            popups_list.Add(popHideDesktop);
            popups_list.Add(popHideTaskbar);
            popups_list.Add(popHideEmu);
            popups_list.Add(popHideFrontend);
            popups_list.Add(popSuspendFrontend);
            popups_list.Add(popExitEmuKey);
            popups_list.Add(popRestoreFEOnExit);
            popups_list.Add(popRestoreResolutionOnExit);
            popups_list.Add(popVDEnabled);
            popups_list.Add(popVDUseSCSI);
            popups_list.Add(pop7zAttachSystem);
            popups_list.Add(pop7zEnabled);
            popups_list.Add(pop7zExtractPath);
            popups_list.Add(popFadeSounds);
            popups_list.Add(pop7zDeleteOnExit);
            popups_list.Add(popCpwEnabled);
            popups_list.Add(popCpwDelay);
            popups_list.Add(popCpwCloseOnExit);
            popups_list.Add(popCpwParams);
            popups_list.Add(popKeymapperEnabled);
            popups_list.Add(popJoyIdsEnabled);
            popups_list.Add(popKeymapper);
            popups_list.Add(popKeymapperAhkMethod);
            popups_list.Add(popJoyIdsPreferredControllers);
            popups_list.Add(popJoyIdsPreferredControllersOnExit);
            popups_list.Add(popvjoyenabled);
            popups_list.Add(popStatisticsEnabled);
            popups_list.Add(popledblinkyenabled);
            popups_list.Add(popledblinkysystemname);
            popups_list.Add(popServostikEnabled);
            popups_list.Add(popServostikExitMode);
            popups_list.Add(popUltramapEnabled);
            popups_list.Add(popRomMatchExtension);
            popups_list.Add(popBlockInput);
            popups_list.Add(popErrorLevelReporting);
            popups_list.Add(popLaunchBlock);
            popups_list.Add(popScreenRotationAngle);
            popups_list.Add(popModeRotationAngle);
            popups_list.Add(popSetResolution);
            popups_list.Add(popKeyboardEncoderEnabled);
            popups_list.Add(popKeyboardEncoder);
            popups_list.Add(popFadeLayerInterpolation);
            popups_list.Add(popFadeRomLayersOnly);
            popups_list.Add(popFadeBaseResolutionWidth);
            popups_list.Add(popFadeBaseResolutionHeight);
            popups_list.Add(popFadeMuteEmulator);
            popups_list.Add(popFadeUseBackgrounds);
            popups_list.Add(popFadeClickThrough);

            // The fade-in and fade-out popups form separate blocks, and the order of Add calls is
            // the order they take in popups_list.
            popups_list.Add(popFadeInEnabled);
            popups_list.Add(popFadeInTransAnim);
            popups_list.Add(popFadeInDuration);
            popups_list.Add(popFadeInDelay);
            popups_list.Add(popFadeInExitDelay);

            popups_list.Add(popFadeOutEnabled);
            popups_list.Add(popFadeOutTransAnim);
            popups_list.Add(popFadeOutDuration);
            popups_list.Add(popFadeOutDelay);
            popups_list.Add(popFadeOutExitDelay);
            popups_list.Add(popFadeOutExtraScreen);

            popups_list.Add(popFadeLayer1Color);
            popups_list.Add(popFadeLayer1Stretch);

            popups_list.Add(popFadeLayer2Prefix);
            popups_list.Add(popFadeLayer2X);
            popups_list.Add(popFadeLayer2Y);
            popups_list.Add(popFadeLayer2W);
            popups_list.Add(popFadeLayer2H);
            popups_list.Add(popFadeLayer2Alig);
            popups_list.Add(popLayer2Adjust);
            popups_list.Add(popLayer2Padding);

            popups_list.Add(popFadeLayer3StaticPrefix);
            popups_list.Add(popFadeLayer3StaticX);
            popups_list.Add(popFadeLayer3StaticY);
            popups_list.Add(popFadeLayer3StaticW);
            popups_list.Add(popFadeLayer3StaticH);
            popups_list.Add(popFadeLayer3StaticAlig);
            popups_list.Add(popLayer3StaticAdjust);
            popups_list.Add(popLayer3StaticPadding);

            popups_list.Add(popLayer4Pos);
            popups_list.Add(popLayer4X);
            popups_list.Add(popLayer4Y);
            popups_list.Add(popLayer4W);
            popups_list.Add(popLayer4H);
            popups_list.Add(popLayer4FPS);
            popups_list.Add(popLayer4Adjust);
            popups_list.Add(popLayer4Padding);

            popups_list.Add(popLayerAnimatedGifTranspColor);
            popups_list.Add(popFadeFont);

            //Rom Information
            popups_list.Add(popFadeRomDesc);
            popups_list.Add(popFadeRomSystem);
            popups_list.Add(popFadeRomYear);
            popups_list.Add(popFadeRomDeveloper);
            popups_list.Add(popFadeRomPublisher);
            popups_list.Add(popFadeRomGenre);
            popups_list.Add(popFadeRomRating);
            popups_list.Add(popFadeRomTxtPlacement);
            popups_list.Add(popFadeRomTxtMargin);
            popups_list.Add(popFadeRomInfoOrder);
            popups_list.Add(popFadeRomText1Opt);
            popups_list.Add(popFadeRomText2Opt);
            popups_list.Add(popFadeRomText3Opt);
            popups_list.Add(popFadeRomText4Opt);
            popups_list.Add(popFadeRomText5Opt);
            popups_list.Add(popFadeRomText6Opt);
            popups_list.Add(popFadeRomText7Opt);

            // Stats
            popups_list.Add(popFadeStatsNrTimesPlayed);
            popups_list.Add(popFadeStatsLastTimePlayed);
            popups_list.Add(popFadeStatsAverageTimePlayed);
            popups_list.Add(popFadeStatsTotalTimePlayed);
            popups_list.Add(popFadeStatsSystemTotalPlayedTime);
            popups_list.Add(popFadeStatsGlobalTotalPlayedTime);
            popups_list.Add(popFadeStatsInfoTextPlacement);
            popups_list.Add(popFadeStatsInfoOrder);
            popups_list.Add(popFadeStatsInfoTextMargin);
            popups_list.Add(popFadeStatsInfoText1Options);
            popups_list.Add(popFadeStatsInfoText2Options);
            popups_list.Add(popFadeStatsInfoText3Options);
            popups_list.Add(popFadeStatsInfoText4Options);
            popups_list.Add(popFadeStatsInfoText5Options);
            popups_list.Add(popFadeStatsInfoText6Options);

            popups_list.Add(popLayer3Animation);
            popups_list.Add(popLayer37zType);
            popups_list.Add(popLayer3Show7zProg);
            popups_list.Add(popLayer3X);
            popups_list.Add(popLayer3Y);
            popups_list.Add(popLayer3W);
            popups_list.Add(popLayer3H);
            popups_list.Add(popLayer3Padding);
            popups_list.Add(popLayer37zAnimation);
            popups_list.Add(popLayer3Alig);
            popups_list.Add(popLayer3Adjust);
            popups_list.Add(popLayer3Speed);
            popups_list.Add(popLayer3Repeat);
            popups_list.Add(popLayer3ShadowImgTransparency);
            popups_list.Add(popfadebar);
            popups_list.Add(popfadebarBack);
            popups_list.Add(popfadebarBackColor);
            popups_list.Add(popfadebarColor);
            popups_list.Add(popfadebarHatchStyle);
            popups_list.Add(popfadebarHeight);
            popups_list.Add(popfadebarRadius);
            popups_list.Add(popfadebarXoffset);
            popups_list.Add(popfadebarYoffset);
            popups_list.Add(popfadeprogressduration);
            popups_list.Add(popFade7zProgressMode);
            popups_list.Add(popfadebarWindow);
            popups_list.Add(popfadebarWindowX);
            popups_list.Add(popfadebarWindowY);
            popups_list.Add(popfadebarWindowWidth);
            popups_list.Add(popfadebarWindowHeight);
            popups_list.Add(popfadebarWindowRadius);
            popups_list.Add(popfadebarWindowMargin);
            popups_list.Add(popfadebarWindowHatchStyle);
            popups_list.Add(popfadebarPercText);
            popups_list.Add(popTxt1);
            popups_list.Add(popTxt1X);
            popups_list.Add(popTxt1Y);
            popups_list.Add(popTxt1Options);
            popups_list.Add(popfadebarInfoText);
            popups_list.Add(popTxt2);
            popups_list.Add(popTxt2X);
            popups_list.Add(popTxt2Y);
            popups_list.Add(popTxt2Options);
            popups_list.Add(popTxt3);
            popups_list.Add(popTxt4);
            popups_list.Add(popFadeExtractionTime);
            popups_list.Add(popFadeExtractionTimeTextOptions);
            popups_list.Add(popFadeExtractionTimeTextX);
            popups_list.Add(popFadeExtractionTimeTextY);
            popups_list.Add(popmgEnabled);
            popups_list.Add(popmgBackgroundColor);
            popups_list.Add(popmgSidePadding);
            popups_list.Add(popmgYoffset);
            popups_list.Add(popmgFont);
            popups_list.Add(popmgText1Opt);
            popups_list.Add(popmgText1Text);
            popups_list.Add(popmgText2Opt);
            popups_list.Add(popmgText2Offset);
            popups_list.Add(popmgUseSound);
            popups_list.Add(popmgSoundFrequency);
            popups_list.Add(popmgExitEffect);
            popups_list.Add(popmgSelectedEffect);
            popups_list.Add(popmgUseGameArt);
            popups_list.Add(popmgOnLaunch);
            popups_list.Add(popmgBaseResolutionWidth);
            popups_list.Add(popmgBaseResolutionHeight);
            popups_list.Add(popBezelEnabled);
            popups_list.Add(popBezelbgChangeTimer);
            popups_list.Add(popBezelbgTransitionAnimation);
            popups_list.Add(popBezelbgTransitionDuration);
            popups_list.Add(popBezelTransitionDuration);
            popups_list.Add(popBezelSaveSelected);
            popups_list.Add(popBezelExtraFSBezel);
            popups_list.Add(popNextBezelKey);
            popups_list.Add(popPreviousBezelKey);
            popups_list.Add(popBezelUseBackgrounds);
            popups_list.Add(popBezelSupportedImageFiles);
            popups_list.Add(popBezelGameMonitor);
            popups_list.Add(popShaderName);
            popups_list.Add(popShaderTransparency);
            popups_list.Add(popShaderColor);
            popups_list.Add(popShaderChangeKey);
            popups_list.Add(popBezelICEnabled);
            popups_list.Add(popBezelICPositions);
            popups_list.Add(popBezelICTransitionAnimation);
            popups_list.Add(popBezelICTransitionDuration);
            popups_list.Add(popBezelICEnableTransitionSound);
            popups_list.Add(popBezelICScaleFactor);
            popups_list.Add(popBezelICSaveSelected);
            popups_list.Add(popBezelICLeftMenuPositions);
            popups_list.Add(popBezelICLeftMenuNrListItems);
            popups_list.Add(popBezelICRightMenuPositions);
            popups_list.Add(popBezelICRightMenuNrListItems);
            popups_list.Add(popBezelICToggleVisibility);
            popups_list.Add(popBezelICDisplayRandomStartup);
            popups_list.Add(popBezelICRandomSlideshowTimer);
            popups_list.Add(popBezelICLeftMenuKey);
            popups_list.Add(popBezelICRightMenuKey);
            popups_list.Add(popBezelICChangeActiveIC);
            popups_list.Add(popBezelICPreviousKey);
            popups_list.Add(popBezelICNextKey);

            // The numbered previous and next key popups are added after the unnumbered pair, eight
            // of each.
            popups_list.Add(popBezelICPreviousKey1);
            popups_list.Add(popBezelICPreviousKey2);
            popups_list.Add(popBezelICPreviousKey3);
            popups_list.Add(popBezelICPreviousKey4);
            popups_list.Add(popBezelICPreviousKey5);
            popups_list.Add(popBezelICPreviousKey6);
            popups_list.Add(popBezelICPreviousKey7);
            popups_list.Add(popBezelICPreviousKey8);
            popups_list.Add(popBezelICNextKey1);
            popups_list.Add(popBezelICNextKey2);
            popups_list.Add(popBezelICNextKey3);
            popups_list.Add(popBezelICNextKey4);
            popups_list.Add(popBezelICNextKey5);
            popups_list.Add(popBezelICNextKey6);
            popups_list.Add(popBezelICNextKey7);
            popups_list.Add(popBezelICNextKey8);

            // Rom Mapping
            popups_list.Add(popRomMappingEnabled);
            popups_list.Add(popRomMappingFirstMatchingExt);
            popups_list.Add(popRomMappingLaunchMenuEnabled);
            popups_list.Add(popRomMappingDefaultMenuList);
            popups_list.Add(popRomMappingShowAllRomsInArch);
            popups_list.Add(popRomMappingSingleFilteredMatch);
            popups_list.Add(popRomMappingBackgroundAlign);
            popups_list.Add(popRomMappingBackgroundBrush);
            popups_list.Add(popRomMappingTitleTextFont);
            popups_list.Add(popRomMappingTitleTextOptions);
            popups_list.Add(popRomMappingTitle2TextFont);
            popups_list.Add(popRomMappingTitle2TextOptions);
            popups_list.Add(popRomMappingMenuWidth);
            popups_list.Add(popRomMappingGamesByScreen);
            popups_list.Add(popRomMappingTextFont);
            popups_list.Add(popRomMappingTextOptions);
            popups_list.Add(popRomMappingDisabledTextColor);
            popups_list.Add(popRomMappingGameNameSizeDifference);
            popups_list.Add(popRomMappingGameNameMargin);
            popups_list.Add(popRomMappingMenuMargin);
            popups_list.Add(popRomMappingColumnBrush);
            popups_list.Add(popRomMappingButtonBrush1);
            popups_list.Add(popRomMappingButtonBrush2);
            popups_list.Add(popRomMappingLanguageFlagWidth);
            popups_list.Add(popRomMappingLanguageFlagSeparation);
            popups_list.Add(popRomMappingGameInfoTextFont);
            popups_list.Add(popRomMappingGameInfoTextOptions);
            popups_list.Add(popRomMappingHideParent);
            popups_list.Add(popRomMappingNameTextFont);
            popups_list.Add(popRomMappingNameTextOptions);

            // The pause panel hands over its own popups through getPopupsList, so they follow all
            // of this window's popups in the same list.
            popups_list.AddRange(pnlPause.getPopupsList());
        }

        /// <summary>
        /// Reloads the three global ini objects and then raises PropertyChanged under their names
        /// so that bindings re-read them. The reloads come first; notifying before them would let
        /// bindings read the values from before the reload.
        /// </summary>
        private void refreshPopups() {
            rlglobalini.refresh();
            bezelglobalini.refresh();
            pauseglobalini.refresh();

            OnPropertyChanged(new PropertyChangedEventArgs("rlglobalini"));
            OnPropertyChanged(new PropertyChangedEventArgs("bezelglobalini"));
            OnPropertyChanged(new PropertyChangedEventArgs("pauseglobalini"));
        }

        /// <summary>
        /// Panic hotkey handler. Nothing happens unless panic mode is enabled in the UI ini;
        /// otherwise every process named RocketLauncher is killed and the outcome is logged.
        /// </summary>
        private void RocketLauncher_Kill(object sender, UI.Util.KeyPressedEventArgs e) {
            if (RLUIini.panicmodeenabled) {
                try {
                    logger.Info("Panic button pressed, closing RocketLauncher");
                    bool foundRLAndKilled = false;
                    // GetProcessesByName takes the process name without the .exe extension. If
                    // Kill throws, the catch below logs the error, and any processes left in the
                    // loop are not killed.
                    foreach (Process rlProc in Process.GetProcessesByName("RocketLauncher")) {
                        rlProc.Kill();
                        foundRLAndKilled = true;
                    }

                    // foundRLAndKilled is set only after a Kill call returns, so the "force
                    // closed" message means at least one process was killed.
                    if (foundRLAndKilled)
                        logger.Info("RocketLauncher was force closed");
                    else
                        logger.Info("RocketLauncher wasn't running");

                } catch (Exception ex) {
                    logger.Error("Error force closing RocketLauncher", ex);
                }
            }
        }

        /// <summary>
        /// 1 s tick. Once RocketLauncher was launched from this session, its running state on the
        /// RLUI tab is kept up to date. When it has ended, the window comes back (shown, restored
        /// and activated) if Activate After Launch is on.
        /// </summary>
        private void TimerEventProcessor(object sender, EventArgs e) {
            // Thanks to the short-circuit &&, checkIfRLisRunning is called only while RLlaunched
            // is set. Clearing RLlaunched here means the window is brought back at most once per
            // launch.
            if (RLlaunched && !pnlRLUI.checkIfRLisRunning(true)) {
                RLlaunched = false;
                if (RLUIini.activateafterlaunch) {
                    Show();
                    // Show alone leaves a minimized window minimized, so the state is set to
                    // Normal before Activate.
                    if (WindowState == System.Windows.WindowState.Minimized) WindowState = System.Windows.WindowState.Normal;
                    Activate();
                }
            }
        }

        /// <summary>
        /// 10 min tick of the easter egg. It shows the logo of a random system that has a logo
        /// file, and hides the image when no system has one.
        /// </summary>
        private void EETimerEventProcessor(object sender, EventArgs e) {
            // Collects the wheel image paths of systems that are not the GLOBAL entry and whose
            // path is set and exists on disk.
            List<string> logos = new List<string>();
            foreach (Entity.GameSystem system in systems_list) {
                // CompareTo is a case-sensitive, culture-aware comparison, so only a name spelled
                // exactly GLOBAL is skipped; "global" in lower case would be included.
                if (system.name.CompareTo("GLOBAL") != 0 && system.wheelpath != null && File.Exists(system.wheelpath)) {
                    logos.Add(system.wheelpath);
                }
            }
            // With no logo found, an empty string is assigned. With three logos, Next(3) returns
            // 0, 1 or 2, and that entry is chosen.
            eeImage = logos.Count > 0 ? logos[new Random().Next(logos.Count)] : "";
        }

        /// <summary>
        /// Fills connected_joysticks with the connected controllers. The key is the controller's
        /// port, its 0-based position among them, which the Keymapper tab reads back as the
        /// Xpadder port. Without forceRefresh the list is only rebuilt when the number of
        /// connected controllers changed.
        /// </summary>
        public void LoadConnectedJoysticks(bool forceRefresh) {
            logger.Debug("getConnectedJoystickOEMNames from LoadConnectedJoysticks : " + (forceRefresh ? "true" : "false"));
            // The names come keyed by int in a SortedList. Only the values are used, in ascending
            // key order.
            SortedList<int, string> oemNames = JoystickUtil.getConnectedJoystickOEMNames(forceRefresh);
            // Without forceRefresh, an empty result leaves the previous list as it was. With
            // forceRefresh, an empty result clears the list.
            if (forceRefresh || oemNames.Count > 0) {
                connected_joysticks.Clear();
                int port = 0;
                foreach (string oemName in oemNames.Values) {
                    // The item value is the 0-based port as a string, and the label is 1-based.
                    // For example, the second controller, named N, gets the value "1" and the
                    // label "2 - N".
                    connected_joysticks.Add(new ComboBoxItemString("" + port, (port + 1) + " - " + oemName));
                    port++;
                }
            }
        }

        private void clearAuditMessages() {
            // Clearing is done by calling updateSelectedTabInfo with true.
            updateSelectedTabInfo(true);
        }

        private void UpdateValidation() {
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
            // The handler is copied to a local before the null check. A subscriber that detaches
            // between the check and the call then cannot leave a null delegate to be invoked.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        #region PropertyNotifier

        /// <summary>
        /// Raised only through OnPropertyChanged. Bindings that use this window as their source
        /// listen to it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion PropertyNotifier

        /// <summary>
        /// Returns the frontendFolder field as stored, without checking that the folder exists.
        /// </summary>
        public string getFrontendFolder() {
            return frontendFolder;
        }

        /// <summary>
        /// Builds the title from rlui_version, the active frontend name and the name of the current
        /// database plugin. For a version V, a frontend F and a plugin P, the title is
        /// "RocketLauncherUI vV [ FE = F | Plugin = P ]".
        /// </summary>
        private void updateWindowTitle() {
            logger.Debug("Updating Main Window title...");
            string activeFrontend = frontendsini.activefrontend;
            // getCurrentDatabasePlugin is called here and again for the version log line. Both
            // results are used without a null check, so a current plugin must already be set.
            string activePlugin = DatabasePluginManager.getCurrentDatabasePlugin().getPluginName();

            logger.Debug("Active plugin is " + activePlugin + " on version v" + DatabasePluginManager.getCurrentDatabasePlugin().getPluginVersion());

            string title = "RocketLauncherUI v" + rlui_version + " [ FE = " + activeFrontend + " | Plugin = " + activePlugin + " ]";
            Title = title;
            logger.Debug("Main Window title Updated to " + title);
        }

        /// <summary>
        /// Fills the RLUI panel from files under main_folder. It reads the executable and native
        /// DLL versions, lists the AutoHotkey library files, optionally checks the WMI service, and
        /// adds a warning when .NET 2.0 is not installed.
        /// </summary>
        private void readRLInfo() {
            string rocketLauncherEXE = main_folder + @"\RocketLauncher.exe";
            // A missing file leaves its version as an empty string, and that empty string is what
            // the panel receives.
            string rlversion = "";

            if (File.Exists(rocketLauncherEXE)) {
                var FileInJustRead = FileVersionInfo.GetVersionInfo(rocketLauncherEXE);
                // FileVersion is null when the file has no version resource, so the panel can
                // receive null rather than "".
                rlversion = FileInJustRead.FileVersion;
            }

            string nativeLibDLL = main_folder + @"\Module Extensions\RocketLauncher.dll";

            string nativeDLLVersion = "";
            if (File.Exists(nativeLibDLL)) {
                var FileInJustRead = FileVersionInfo.GetVersionInfo(nativeLibDLL);
                nativeDLLVersion = FileInJustRead.FileVersion;
            }

            // The panel gets all three versions whether or not the files were found.
            pnlRLUI.setRLVersion(rlversion);
            pnlRLUI.setRLUIVersion(rlui_version);
            pnlRLUI.setRLDLLVersion(nativeDLLVersion);

            string ahk_lib_folder = main_folder + @"\Lib";
            if (Directory.Exists(ahk_lib_folder)) {
                // Only top-level .ahk files in Lib are listed here.
                string[] files = Directory.GetFiles(ahk_lib_folder, "*.ahk", SearchOption.TopDirectoryOnly);
                // Sorting with an invariant, case-insensitive comparer gives an alphabetical order
                // that does not depend on the order the file system returns or on letter case.
                Array.Sort(files, StringComparer.InvariantCultureIgnoreCase);
                pnlRLUI.populateLibs(files);

                // Classes is looked at only when Lib exists. Its path ends with a backslash and is
                // passed to populateClassLibs together with the file list.
                string ahk_lib_classes_folder = ahk_lib_folder + @"\Classes\";
                if (Directory.Exists(ahk_lib_classes_folder)) {
                    // Unlike Lib, the Classes folder is searched recursively, so files in its
                    // subfolders are included.
                    string[] classFiles = Directory.GetFiles(ahk_lib_classes_folder, "*.ahk", SearchOption.AllDirectories);
                    Array.Sort(classFiles, StringComparer.InvariantCultureIgnoreCase);
                    pnlRLUI.populateClassLibs(classFiles, ahk_lib_classes_folder);
                }
            }

            // The Windows Management Instrumentation service is checked only when the UI ini
            // enables this at startup.
            if (RLUIini.checkwmiatstartup) {
                pnlRLUI.CheckWinMgmtService();
            }

            bool isDotNetTwoInstalled = FrameworkVersionDetection.IsInstalled(FrameworkVersion.Fx20);
            // A missing .NET 2.0 is reported through the shared WarningBucket rather than by
            // stopping, so the rest of startup goes on.
            if (!isDotNetTwoInstalled) {
                WarningBucket.getInstance().addWarning(".NET 2.0 isn't installed, this is required for RocketLauncher to work");
            }
        }
    }
    
}
