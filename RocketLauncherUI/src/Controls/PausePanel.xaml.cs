/*
 * A WPF user control for editing pause settings, backed by a PauseIni and a RocketLauncherIni that
 * callers supply through setPauseini and setRLini. Its button handlers ask for confirmation, then
 * reset a section to global values, copy it from the global ini files, or save and load profile
 * ini files, always through those two objects. The constructor gathers the XAML-declared
 * CustomPopup elements into one ordered list that outside code reads through getPopupsList.
 * Registered PopupListener objects are told to hide their popups when setupPopups fires and to
 * refresh whenever the scroll viewer scrolls. Both setters must be called before any settings
 * button is used, because the handlers call the ini objects directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Controls
{
    /// <summary>
    /// Interaction logic for PausePanel.xaml
    /// </summary>
    public partial class PausePanel : UserControl
    {        
        /// <summary>
        /// InitializeComponent must run before fillPopupsList, because it is what assigns the pop*
        /// fields generated from the XAML; reversing the two calls would fill the list with nulls.
        /// </summary>
        public PausePanel()
        {
            InitializeComponent();
            fillPopupsList();
        }

        /// <summary>
        /// Used by both profile-load handlers as the first and fourth argument to
        /// BaseWindow.findFile. Because it is backed by MainPathProperty, it can be set through
        /// data binding as well as from code.
        /// </summary>
        public string MainPath
        {
            get { return (string)GetValue(MainPathProperty); }
            set { SetValue(MainPathProperty, value); }
        }
        /// <summary>
        /// The metadata gives only a change callback and no default value, so MainPath reads as
        /// null until it is assigned. OnMainPathChanged is empty, so a new value is only stored and
        /// nothing reacts to it.
        /// </summary>
        public static readonly DependencyProperty MainPathProperty =
            DependencyProperty.Register("MainPath", typeof(string), typeof(PausePanel), new PropertyMetadata(OnMainPathChanged));

        /// <summary>
        /// The setter drops null, so the property starts as an empty string and can never become
        /// null. For example, after systemname = "abc", assigning null leaves "abc" in place.
        /// Assigning the same value again changes nothing.
        /// </summary>
        public string systemname
        {
            get
            {
                return _systemname;
            }
            set
            {
                if (value != null)
                    if (_systemname != value)
                        _systemname = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, which is what the getter returns until a non-null value is
        /// set.
        /// </summary>
        string _systemname = "";

        /// <summary>
        /// Stores the PauseIni that every reset, copy, save and load handler in this control works
        /// on. The old reference is replaced without any check.
        /// </summary>
        public void setPauseini(PauseIni Pauseini)
        {
            this.pauseini = Pauseini;
        }

        /// <summary>
        /// Stores the RocketLauncherIni used only by SetUseGlobalMainPause and CopyGlobalBase; the
        /// other handlers touch pauseini alone.
        /// </summary>
        public void setRLini(RocketLauncherIni RLini)
        {
            this.rlini = RLini;
        }

        /// <summary>
        /// The field is readonly, but the list itself is not; it is filled once in the constructor
        /// and never cleared here.
        /// </summary>
        readonly List<CustomPopup> popups_list = new List<CustomPopup>();

        /// <summary>
        /// Returns the live list, not a copy, so a caller that adds or removes entries changes what
        /// every later caller sees. Entries come in the order fillPopupsList adds them.
        /// </summary>
        public List<CustomPopup> getPopupsList()
        {
            return popups_list;
        }

        /// <summary>
        /// Each Add appends one element generated from the XAML, so a popup's index in popups_list
        /// equals its position in this sequence. Inserting a line shifts the index of every entry
        /// after it. List&lt;T&gt; does not reject duplicates, so adding the same popup twice would
        /// give it two entries.
        /// </summary>
        private void fillPopupsList()
        {
            // The first entry added ends up at index 0 of popups_list.
            popups_list.Add(popPauseEnabled);
            popups_list.Add(popControllerMenu);
            popups_list.Add(popChangeDiskMenu);
            popups_list.Add(popSaveLoadStateMenu);
            popups_list.Add(popHighScoreMenu);
            popups_list.Add(popArtworkMenu);
            popups_list.Add(popGuidesMenu);
            popups_list.Add(popManualsMenu);
            popups_list.Add(popSoundMenu);
            popups_list.Add(popVideosMenu);
            popups_list.Add(popStatisticsMenu);
            popups_list.Add(popMovesMenu);
            popups_list.Add(popHistoryMenu);
            popups_list.Add(popSettingsMenu);
            popups_list.Add(popShutdownLabel);
            popups_list.Add(popMuteEmulator);
            popups_list.Add(popLoadPdfAndCompressed);
            popups_list.Add(popPdfDpiResolution);
            popups_list.Add(popPdfMaxHeight);
            popups_list.Add(popDisablePauseMenu);
            popups_list.Add(popEnableMouseControl);
            popups_list.Add(popMuteSound);
            popups_list.Add(popSupportAdditionalImages);
            popups_list.Add(popForceResolutionChange);
            popups_list.Add(popScreenshotExtension);
            popups_list.Add(popScreenshotImageQuality);
            popups_list.Add(popPauseUseParentGameMediaAssets);
            popups_list.Add(popLoadPdFOnLabel);
            popups_list.Add(popPdfPageLayout);
            popups_list.Add(popPauseMonitor);
            popups_list.Add(popPauseScreenRotationAngle);
            popups_list.Add(popEnableGlobalBg);
            popups_list.Add(popBackgroundAlignImage);
            popups_list.Add(popUseScreenshotAsBg);
            popups_list.Add(popBackgroundBrush);
            popups_list.Add(popMainMenuItems);
            popups_list.Add(popGameInfoItems);
            popups_list.Add(popPauseBaseResolutionWidth);
            popups_list.Add(popPauseBaseResolutionHeight);
            popups_list.Add(popEnableClock);
            popups_list.Add(popAppearanceDelay);
            popups_list.Add(popBackgroundColor);
            popups_list.Add(popAppearanceDuration);
            popups_list.Add(popEnableMusicPlayer);
            popups_list.Add(popStartMusiconPauseStart);
            popups_list.Add(popEnableShuffle);
            popups_list.Add(popEnableLoop);
            popups_list.Add(popExternalPlaylistPath);
            popups_list.Add(popKeepPlayingAfterExitPause);
            popups_list.Add(popSupportedPlaylistExtensions);
            popups_list.Add(popMusicFilesExtension);
            popups_list.Add(popMusicPlayerVolumeLevel);
            popups_list.Add(popZoomSteps);
            popups_list.Add(popPanSteps);
            popups_list.Add(popDelayToSendKeys);
            popups_list.Add(popSetKeyDelay);
            popups_list.Add(popSaveLoadUseScreenshot);
            popups_list.Add(popEnableLoopVideos);
            popups_list.Add(popSupportedVideoExtensions);
            popups_list.Add(popVideoSecsFwRwd);
            popups_list.Add(popVideoPlayerVolumeLevel);
            popups_list.Add(popUseGameArt);
            popups_list.Add(poppauseSelectedEffect);
            popups_list.Add(popHighlightedPlayerName);
            popups_list.Add(popClockFont);
            popups_list.Add(popClockFontSize);
            popups_list.Add(popMouseControlOverlayTransp);
            popups_list.Add(popMainBarTextFont);
            popups_list.Add(popMainBarTextFontSize);
            popups_list.Add(popMainBarTextSelColor);
            popups_list.Add(popMainBarTextDisColor);
            popups_list.Add(popMainBarHorLabelDist);
            popups_list.Add(popMainBarHeight);
            popups_list.Add(popMainBarVerticalOffset);
            popups_list.Add(popMainBarGradientBrush1);
            popups_list.Add(popMainBarGradientBrush2);
            popups_list.Add(popGameInfoFont);
            popups_list.Add(popGameInfoFontSize);
            popups_list.Add(popGameInfoFontColor);
            popups_list.Add(popGameInfoDescFont);
            popups_list.Add(popGameInfoDescFontSize);
            popups_list.Add(popGameInfoDescFontColor);
            popups_list.Add(popGameInfoDescScrollVelocity);
            popups_list.Add(popLoadingText);
            popups_list.Add(popExitingText);
            popups_list.Add(popTextMargin);
            popups_list.Add(popStartExitFont);
            popups_list.Add(popStartExitFontSize);
            popups_list.Add(popStartExitFontColor);
            popups_list.Add(popAppearanceWidth);
            popups_list.Add(popAppearanceHeight);
            popups_list.Add(popAppearanceBgBrush);
            popups_list.Add(popAppearanceTopRightChamferSize);
            popups_list.Add(popAppearanceSelectedBrush);
            popups_list.Add(popAppearanceDisabledBrush);
            popups_list.Add(popAppearanceContentFont);
            popups_list.Add(popAppearanceContentFontSize);
            popups_list.Add(popAppearanceContentSmallFontSize);
            popups_list.Add(popAppearanceMinTextboxWidth);
            popups_list.Add(popAppearanceRadiusOfRoundedCorners);
            popups_list.Add(popAppearanceLabelFont);
            popups_list.Add(popAppearanceLabelFontSize);
            popups_list.Add(popAppearanceAdditionalTxtMarginContour);
            popups_list.Add(popAppearanceHelpFont);
            popups_list.Add(popAppearanceHelpFontSize);
            popups_list.Add(popFullScreenMargin);
            popups_list.Add(popFullScreenBgBrush);
            popups_list.Add(popFullScreenRadiusRoundedCorners);
            popups_list.Add(popFullScreenHelpTextTimer);
            popups_list.Add(popFullScreenLegTextFontSize);
            popups_list.Add(popFullScreenLegTextFontColor);
            popups_list.Add(popFullScreenLegTextBrush);
            popups_list.Add(popSaveLoadVertLabelDist);
            popups_list.Add(popSaveLoadHorizMargin);
            popups_list.Add(popSaveLoadVertMargin);
            popups_list.Add(popChangeDiscVerticalMargin);
            popups_list.Add(popChangeDiscTxtDistanceToImg);
            popups_list.Add(popChangeDiscPaddingPercent);
            popups_list.Add(popArtworkVertMargin);
            popups_list.Add(popArtworkHorizMargin);
            popups_list.Add(popArtworkSelectedBrush);
            popups_list.Add(popArtworVertLabelDist);
            popups_list.Add(popArtworkHorizLabelPagesDist);
            popups_list.Add(popArtworkHorizPagesDist);
            popups_list.Add(popArtworkPageNrFontColor);
            popups_list.Add(popArtworkShowItemsLabels);
            popups_list.Add(popHighScoreHlPlayerFontColor);
            popups_list.Add(popHighScoreTitleFontSize);
            popups_list.Add(popHighScoreTitleFontColor);
            popups_list.Add(popHighScoreScoreFontSize);
            popups_list.Add(popHighScoreScoreFontColor);
            popups_list.Add(popHighScoreSelectedFontColor);
            popups_list.Add(popHighScoreSuperiorMargin);
            popups_list.Add(popHighScoreFullscreenWidth);
            popups_list.Add(popHistoryVerticalMargin);
            popups_list.Add(popHistoryHorizontalMargin);
            popups_list.Add(popHistoryPageSelectedBrush);
            popups_list.Add(popHistoryVerticalDistance);
            popups_list.Add(popHistoryLabelsPageHorDistance);
            popups_list.Add(popHistoryPageHorDistance);
            popups_list.Add(popHistoryPageNrFontColor);
            popups_list.Add(popSettingsVertMargin);
            popups_list.Add(popSettingsHorizMargin);
            popups_list.Add(popSettingsVerticalLabelDist);
            popups_list.Add(popSettingsOptionFontSize);
            popups_list.Add(popSoundMusicPlayerVerticalDist);
            popups_list.Add(popSoundSpaceBetweenButtons);
            popups_list.Add(popSoundSizeButtons);
            popups_list.Add(popSoundButtonGrowVelocity);
            popups_list.Add(popSoundMuteButtonFontSize);
            popups_list.Add(popSoundMuteButtonVertDistance);
            popups_list.Add(popSoundSelectedColor);
            popups_list.Add(popSoundDisabledColor);
            popups_list.Add(popSoundVolumeSteps);
            popups_list.Add(popSoundSingleBarWidth);
            popups_list.Add(popSoundSingleBarHeight);
            popups_list.Add(popSoundSingleBarSpacing);
            popups_list.Add(popSoundHeightDiffBetweenBars);
            popups_list.Add(popSoundDiffBetweenBarBitmap);
            popups_list.Add(popSoundDistanceToSoundLevel);
            popups_list.Add(popVideoVerticalMargin);
            popups_list.Add(popVideoHorizontalMargin);
            popups_list.Add(popVideoVertDistanceBetweenLabels);
            popups_list.Add(popVideoButtonGrowVelocity);
            popups_list.Add(popVideoSizeoOfPlayerButtons);
            popups_list.Add(popVideoSpaceBetweenPlayerButtons);
            popups_list.Add(popVideoSpaceBetweenLabelButtons);
            popups_list.Add(popStatsVerticalMargin);
            popups_list.Add(popStatsHorizontalMargin);
            popups_list.Add(popStatsTitleFontSize);
            popups_list.Add(popStatsTitleFontColor);
            popups_list.Add(popStatsFontSize);
            popups_list.Add(popStatsVertDistBetweenLabels);
            popups_list.Add(popStatsVertDistBetweenLines);
            popups_list.Add(popStatsDistBetweenLabelsTable);
            popups_list.Add(popStatsFullscreenWidth);
            popups_list.Add(popControllerVerticalMargin);
            popups_list.Add(popControllerHorizontalMargin);
            popups_list.Add(popControllerSelectedBrush);
            popups_list.Add(popControllerVertDistBetweenLabels);
            popups_list.Add(popControllerHorizDistBetweenLabelsPages);
            popups_list.Add(popControllerHorizDistBetweenPages);
            popups_list.Add(popControllerPageNrFontColor);
            popups_list.Add(popControllerBannerHeight);
            popups_list.Add(popControllerVertDistBetweenButtons);
            popups_list.Add(popControllerVertDistBetweenBanners);
            popups_list.Add(popControllerHorizDistBetweenBanner);
            popups_list.Add(popControllerSelectedContentBannerDisplacement);
            popups_list.Add(popControllerShowItemsLabels);
            popups_list.Add(popMovesVerticalMargin);
            popups_list.Add(popMovesHorizontalMargin);
            popups_list.Add(popMovesSecondaryFontSize);
            popups_list.Add(popMovesVerticalMoveImageSize);
            popups_list.Add(popMovesVerticalDistBetweenLabels);
            popups_list.Add(popMovesVertDistBetweenLines);
            popups_list.Add(popMovesHorizDistBetweenLabelsList);
            popups_list.Add(popMovesFullscreenWidth);
            popups_list.Add(popMovesHorizFullscreenMargin);
            popups_list.Add(popManualsVerticalMargin);
            popups_list.Add(popManualsHorizontalMargin);
            popups_list.Add(popManualsSelectedBrush);
            popups_list.Add(popManualsVertDistBetweenLabels);
            popups_list.Add(popManualsHorizDistBetweenLabelsPages);
            popups_list.Add(popManualsHorizDistBetweenPages);
            popups_list.Add(popManualsPageNrFontColor);
            popups_list.Add(popManualsShowItemsLabels);
            popups_list.Add(popGuidesVerticalMargin);
            popups_list.Add(popGuidesHorizontalMargin);
            popups_list.Add(popGuidesSelectedBrush);
            popups_list.Add(popGuidesVertDistBetweenLabels);
            popups_list.Add(popGuidesHorizDistBetweenLabelsPages);
            popups_list.Add(popGuidesHorizDistBetweenPages);
            popups_list.Add(popGuidesPageNrFontColor);
            popups_list.Add(popGuidesShowItemsLabels);
        }

        /// <summary>
        /// Listeners are notified in the order they were added. Adding the same listener twice
        /// makes it run twice per notification.
        /// </summary>
        readonly List<PopupListener> popupListeners = new List<PopupListener>();
        /// <summary>
        /// Appends without any check, so null or repeated listeners are accepted as given.
        /// </summary>
        public void addPopupListener(PopupListener list)
        {
            popupListeners.Add(list);
        }
        /// <summary>
        /// List&lt;T&gt;.Remove drops only the first matching entry and does nothing if the
        /// listener is absent. A listener added twice therefore needs two removals.
        /// </summary>
        public void removePopupListener(PopupListener list)
        {
            popupListeners.Remove(list);
        }

        /// <summary>
        /// Only a Yes answer does anything; No or closing the box leaves both files untouched. This
        /// is the only reset that also changes rlini: the pause ini's base section and the
        /// RocketLauncher ini's pause-enabled setting go back to global together.
        /// </summary>
        private void SetUseGlobalMainPause(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                // Called before the rlini reset, so an exception here stops the second reset from
                // running.
                pauseini.resetPauseBaseToGlobal();
                rlini.resetPauseEnabledToGlobal();
            }
        }

        /// <summary>
        /// Same confirmation pattern as the other resets, but only the menu section of pauseini is
        /// reset.
        /// </summary>
        private void SetUseGlobalMenuPause(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                pauseini.resetPauseMenuToGlobal();
            }
        }

        /// <summary>
        /// Resets only the first appearance section; sections two to five each have their own
        /// handler below.
        /// </summary>
        private void SetUseGlobalAppearance1Pause(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                pauseini.resetPauseAppearance1ToGlobal();
            }
        }

        /// <summary>
        /// Resets only the second appearance section of pauseini after a Yes answer.
        /// </summary>
        private void SetUseGlobalAppearance2Pause(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                pauseini.resetPauseAppearance2ToGlobal();
            }
        }

        /// <summary>
        /// Resets only the third appearance section of pauseini after a Yes answer.
        /// </summary>
        private void SetUseGlobalAppearance3Pause(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                pauseini.resetPauseAppearance3ToGlobal();
            }
        }

        /// <summary>
        /// Resets only the fourth appearance section of pauseini after a Yes answer.
        /// </summary>
        private void SetUseGlobalAppearance4Pause(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                pauseini.resetPauseAppearance4ToGlobal();
            }
        }

        /// <summary>
        /// Resets only the fifth appearance section of pauseini after a Yes answer.
        /// </summary>
        private void SetUseGlobalAppearance5Pause(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                pauseini.resetPauseAppearance5ToGlobal();
            }
        }

        /// <summary>
        /// Static because WPF requires property-changed callbacks to be static; the changed
        /// instance arrives as sender. The body is empty, so MainPath changes have no side effects.
        /// </summary>
        private static void OnMainPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
        }
        
        /// <summary>
        /// After a Yes answer, copies the base options from the global pause ini and the
        /// pause-enabled option from the global RocketLauncher ini. Each copy is guarded on its
        /// own, so one can run while the other is skipped.
        /// </summary>
        private void CopyGlobalBase(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                // The path is built by plain string concatenation: with settings_folder set to F,
                // the result is F\Global Pause.ini.
                string global_pause_ini = BaseWindow.settings_folder + "\\Global Pause.ini";
                // Skipped when the current pause ini is itself the global system, so the global
                // file is never loaded onto itself. Also skipped when the file does not exist, and
                // no message is shown in that case. The false argument differs from the true
                // passed by the profile loaders.
                if (!pauseini.isGlobalSystem() && System.IO.File.Exists(global_pause_ini))
                    pauseini.loadBaseOptions(global_pause_ini, false);
                string global_rl_ini = BaseWindow.settings_folder + "\\Global RocketLauncher.ini";
                // Same two guards, applied to rlini and the global RocketLauncher ini,
                // independently of the pause ini check above.
                if (!rlini.isGlobalSystem() && System.IO.File.Exists(global_rl_ini))
                    rlini.loadPauseEnabledOption(global_rl_ini);
            }
        }

        /// <summary>
        /// Copies only the menu section from Global Pause.ini. The same guards apply: the copy is
        /// skipped for the global system itself or when the file is missing.
        /// </summary>
        private void CopyGlobalMenu(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                string global_pause_ini = BaseWindow.settings_folder + "\\Global Pause.ini";
                if (!pauseini.isGlobalSystem() && System.IO.File.Exists(global_pause_ini))
                    pauseini.loadMenuOptions(global_pause_ini, false);
            }
        }

        /// <summary>
        /// Loads only the first appearance section from Global Pause.ini, subject to the same
        /// global-system and file-exists guards.
        /// </summary>
        private void CopyGlobalAppearance1(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                string global_pause_ini = BaseWindow.settings_folder + "\\Global Pause.ini";
                if (!pauseini.isGlobalSystem() && System.IO.File.Exists(global_pause_ini))
                    pauseini.loadAppearance1Options(global_pause_ini, false);
            }
        }

        /// <summary>
        /// Loads only the second appearance section from Global Pause.ini, subject to the same
        /// guards.
        /// </summary>
        private void CopyGlobalAppearance2(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                string global_pause_ini = BaseWindow.settings_folder + "\\Global Pause.ini";
                if (!pauseini.isGlobalSystem() && System.IO.File.Exists(global_pause_ini))
                    pauseini.loadAppearance2Options(global_pause_ini, false);
            }
        }

        /// <summary>
        /// Loads only the third appearance section from Global Pause.ini, subject to the same
        /// guards.
        /// </summary>
        private void CopyGlobalAppearance3(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                string global_pause_ini = BaseWindow.settings_folder + "\\Global Pause.ini";
                if (!pauseini.isGlobalSystem() && System.IO.File.Exists(global_pause_ini))
                    pauseini.loadAppearance3Options(global_pause_ini, false);
            }
        }

        /// <summary>
        /// Loads only the fourth appearance section from Global Pause.ini, subject to the same
        /// guards.
        /// </summary>
        private void CopyGlobalAppearance4(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                string global_pause_ini = BaseWindow.settings_folder + "\\Global Pause.ini";
                if (!pauseini.isGlobalSystem() && System.IO.File.Exists(global_pause_ini))
                    pauseini.loadAppearance4Options(global_pause_ini, false);
            }
        }

        /// <summary>
        /// Loads only the fifth appearance section from Global Pause.ini, subject to the same
        /// guards.
        /// </summary>
        private void CopyGlobalAppearance5(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                string global_pause_ini = BaseWindow.settings_folder + "\\Global Pause.ini";
                if (!pauseini.isGlobalSystem() && System.IO.File.Exists(global_pause_ini))
                    pauseini.loadAppearance5Options(global_pause_ini, false);
            }
        }
        /// <summary>
        /// No confirmation is asked because the user already picks a target file. DefaultExt adds
        /// .ini when the typed name has no extension, and the filter limits the listing to .ini
        /// files.
        /// </summary>
        private void SavePauseMainProfile(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveProfileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".ini",
                Filter = "Ini File|*.ini"
            };
            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null (cancel or close) as doing nothing.
            if (saveProfileDialog.ShowDialog() == true)
            {
                string filepath = saveProfileDialog.FileName;
                pauseini.copyBaseOptions(filepath);
            }
        }

        /// <summary>
        /// Asks for confirmation before choosing a file, so answering No never opens the picker.
        /// Unlike CopyGlobalBase, this changes only pauseini and never rlini.
        /// </summary>
        private void LoadPauseMainProfile(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                // MainPath serves as both the starting location and the fourth argument. A null or
                // empty result is treated as a cancelled pick and skipped by the check below.
                string filepath = BaseWindow.findFile(MainPath, ".ini", "Ini File|*.ini", MainPath, false);
                if (filepath != null && filepath.Length > 0)
                {
                    // Passes true where the global copy passes false.
                    pauseini.loadBaseOptions(filepath, true);
                }
            }
        }

        /// <summary>
        /// Same save flow as SavePauseMainProfile, except that the appearance options are written
        /// to the chosen file instead of the base options.
        /// </summary>
        private void SavePauseAppearanceProfile(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveProfileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                DefaultExt = ".ini",
                Filter = "Ini File|*.ini"
            };
            if (saveProfileDialog.ShowDialog() == true)
            {
                string filepath = saveProfileDialog.FileName;
                pauseini.copyAppearanceOptions(filepath);
            }
        }

        /// <summary>
        /// Loads through loadFullAppearanceOptions instead of one of the numbered appearance
        /// loaders, so a profile can replace every appearance section at once. The per-tab global
        /// copy and reset handlers each touch only one section.
        /// </summary>
        private void LoadPauseAppearanceProfile(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will replace all the settings on the current tab, are you sure you want to proceed?",
                                          "Confirmation",
                                          System.Windows.MessageBoxButton.YesNo,
                                          System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                // A null or empty path means nothing was chosen, and no load happens.
                string filepath = BaseWindow.findFile(MainPath, ".ini", "Ini File|*.ini", MainPath, false);
                if (filepath != null && filepath.Length > 0)
                {
                    pauseini.loadFullAppearanceOptions(filepath, true);
                }
            }
        }

        /// <summary>
        /// Hides every registered listener's popup. Iterating a List&lt;T&gt; throws
        /// InvalidOperationException if a listener adds or removes itself during the loop, so
        /// listeners must not change registration from setPopupVisibility.
        /// </summary>
        private void setupPopups(object sender, RoutedEventArgs e)
        {
            foreach (PopupListener list in popupListeners)
            {
                list.setPopupVisibility(false);
            }
        }

        /// <summary>
        /// WPF raises ScrollChanged for offset changes and also for extent or viewport size
        /// changes, so listeners are asked to recompute visibility after resizes as well as user
        /// scrolling. The same rule about not changing registration during the loop applies.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            foreach (PopupListener list in popupListeners)
                list.popupVisibilityUpdate();
        }

        /// <summary>
        /// Null until setPauseini is called; every handler above dereferences it.
        /// </summary>
        private RocketLauncher.UI.Ini.PauseIni pauseini;
        /// <summary>
        /// Null until setRLini is called; it is needed only by SetUseGlobalMainPause and
        /// CopyGlobalBase.
        /// </summary>
        private RocketLauncher.UI.Ini.RocketLauncherIni rlini;
    }
}
