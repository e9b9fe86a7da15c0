/*
 * Drives a WPF window that takes the user through checking, downloading and installing updates,
 * with every real step handed to one AutoUpdater instance held in au. Each step runs off the UI
 * thread. The check and install steps use a BackgroundWorker. The download step uses either
 * AutoUpdater's own async download, which reports back through the DownloadComplete methods, or a
 * worker, depending on asyncDownload. The flow is check for selectedTag, then download after a
 * confirmation, then a second confirmation, then install, then an optional restart through
 * Updater.exe. The shared state is the set of runningProgress/can* flags, which each handler sets
 * as a group and which raise PropertyChanged; the window is its own DataContext. Progress text
 * goes to the listener through addNewMessage.
 */
#region using

using log4net;
using RocketLauncher.UI.Application;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Updater;
using RocketLauncher.UI.Util;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Forms = System.Windows.Forms;

#endregion

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for AutoUpdaterForm.xaml
    /// </summary>
    public partial class AutoUpdaterForm : Window, INotifyPropertyChanged, DownloadComplete
    {
        #region Private static fields

        /// <summary>
        /// One logger per type, named after the declaring type, which is resolved by reflection
        /// once when the class is initialized.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Private fields

        // UI states
        private bool _runningProgress = false;

        /// <summary>
        /// Initial button state: change log, check and tag selection are on, and apply stays off
        /// until a check has found updates.
        /// </summary>
        private bool _canViewChangeLog = true;
        private bool _canCheckUpdates = true;
        private bool _canApplyUpdates = false;
        private bool _canChangeTag = true;

        // Async Download
        private bool asyncDownload = true;

        #endregion        

        #region Public properties

        /// <summary>
        /// Created once in the constructor and released in Window_Closing; every check, download
        /// and install call goes through it.
        /// </summary>
        public AutoUpdater au { get; private set; }
        /// <summary>
        /// Registered with au in the constructor; the form writes separator and status lines
        /// through it, after the worker steps have run.
        /// </summary>
        public AutoUpdaterDefaultImpl listener { get; private set; }

        /// <summary>
        /// True while a background step is running; btCancelUpdates_Click clears it at once, before
        /// any completion handler runs.
        /// </summary>
        public bool runningProgress
        {
            get
            {
                return _runningProgress;
            }
            set
            {
                // Raises PropertyChanged only on a real change. The handlers often re-assign the
                // same value, for example canApplyUpdates = false, and that causes no
                // notification.
                if (_runningProgress != value)
                {
                    _runningProgress = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("runningProgress"));
                }
            }
        }

        public bool canViewChangeLog
        {
            get
            {
                return _canViewChangeLog;
            }
            set
            {
                if (_canViewChangeLog != value)
                {
                    _canViewChangeLog = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("canViewChangeLog"));
                }
            }
        }

        public bool canCheckUpdates
        {
            get
            {
                return _canCheckUpdates;
            }
            set
            {
                if (_canCheckUpdates != value)
                {
                    _canCheckUpdates = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("canCheckUpdates"));
                }
            }
        }

        public bool canApplyUpdates
        {
            get
            {
                return _canApplyUpdates;
            }
            set
            {
                if (_canApplyUpdates != value)
                {
                    _canApplyUpdates = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("canApplyUpdates"));
                }
            }
        }

        public bool canChangeTag
        {
            get
            {
                return _canChangeTag;
            }
            set
            {
                if (_canChangeTag != value)
                {
                    _canChangeTag = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("canChangeTag"));
                }
            }
        }

        private string _selectedTag;
        public string selectedTag
        {
            get
            {
                return _selectedTag;
            }

            set
            {
                // String comparison here is by value, so setting the same tag text again raises
                // nothing.
                if (_selectedTag != value)
                {
                    _selectedTag = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("selectedTag"));
                }
            }
        }

        #endregion

        #region Database properties

        /// <summary>
        /// Has no backing field and reads the shared ini value on every get. For that reason
        /// applyUpdatesCompleted raises PropertyChanged("lastUpdateOn") by hand after a successful
        /// update.
        /// </summary>
        public string lastUpdateOn
        {
            get
            {
                return BaseWindow.RLUIini.lastupdatedate;
            }
        }

        #endregion

        #region Public events

        /// <summary>
        /// Event which notifies on property change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AutoUpdaterForm()
        {            
            // au has to exist first, because the collection synchronization and both listener
            // registrations below all use it.
            au = new AutoUpdater();
            // detectFilesToUpdate refills versionTags (the tag combo's items) on the worker thread.
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(au.versionTags, au.versionTags);
            listener = new AutoUpdaterDefaultImpl();
            au.addAutoUpdaterListener(listener);
            // asyncDownload starts as true, so the form registers itself and receives
            // downloadComplete, errorDuringDownload and downloadCancelled. When it is false, those
            // callbacks are not wired, and completion comes from updatesDownloadCompleted instead.
            if (asyncDownload)
                au.addDownloadCompleteListener(this);
            // This text must match the first entry of au.versionTags (AutoUpdater.LATEST_GIT),
            // the item the tag combo selects.
            selectedTag = "Latest Version";
            // DataContext is set before InitializeComponent so that bindings created during
            // initialization resolve against this window. initInfoPanel comes last because pnlInfo
            // only exists after InitializeComponent.
            DataContext = this;
            InitializeComponent();
            initInfoPanel();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Inits Info panel
        /// </summary>
        private void initInfoPanel()
        {           
            // Builds a three-paragraph instruction text and hands the finished FlowDocument to
            // pnlInfo.setFlowDoc.
            System.Windows.Documents.FlowDocument fd = new System.Windows.Documents.FlowDocument();
            System.Windows.Documents.Paragraph p1 = new System.Windows.Documents.Paragraph();
            p1.Inlines.Add(new System.Windows.Documents.Run("In order to update first select the version you want to update to from the dropdown box below. Normally you should be updating to the latest version, but if any previous stable version is available in the list you'll also be able to revert to it."));
            System.Windows.Documents.Paragraph p2 = new System.Windows.Documents.Paragraph();
            p2.Inlines.Add(new System.Windows.Documents.Run("Press the 'Check Updates' button to start checking for new updates. If any updates are found a listing with all the content that will be added or updated will be listed in the text box below."));
            System.Windows.Documents.Paragraph p3 = new System.Windows.Documents.Paragraph();
            p3.Inlines.Add(new System.Windows.Documents.Run("Afterwards press the 'Apply Updates' button to download and apply the new updates. If there were any updates to certain RLUI files the application will restart itself once all updates are applied."));
            fd.Blocks.Add(p1);
            fd.Blocks.Add(p2);
            fd.Blocks.Add(p3);
            pnlInfo.setFlowDoc(fd);
        }

        /// <summary>
        /// Handles Check Updates Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCheckUpdates_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                logger.Debug("Starting to check for updates...");
                // Each click builds a fresh worker. All flags are cleared before RunWorkerAsync,
                // so the buttons are disabled before the work starts.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(detectFilesToUpdate);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(detectFilesToUpdateCompleted);
                runningProgress = true;
                canCheckUpdates = false;
                canViewChangeLog = false;
                canApplyUpdates = false;
                canChangeTag = false;
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // A failure while setting up or starting the worker closes the whole window after
                // the message is shown.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
            }
        }

        /// <summary>
        /// Method to check updates from Git Repository
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void detectFilesToUpdate(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. selectedTag cannot change meanwhile because canChangeTag
            // was cleared before the start.
            au.detectFilesToUpdate(selectedTag);
        }

        /// <summary>
        /// Called when async update files task is completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void detectFilesToUpdateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The idle state is restored first, whatever the outcome. canApplyUpdates stays false
            // unless the success branch below finds updates.
            runningProgress = false;
            canCheckUpdates = true;
            canViewChangeLog = true;
            canApplyUpdates = false;
            canChangeTag = true;

            if (e.Cancelled)
            {
                MessageBox.Show("Operation Cancelled", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                logger.Debug("Check for updates cancelled");
            }
            else if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                logger.Debug("Check for updates errored out", e.Error);
            }
            else
            {
                // If au reports a user cancel, the summary lines and the prompt are skipped, and
                // the form stays in the idle state set above.
                if (!au.wasCancelled())
                {
                    listener.addNewMessage("-------------------------------");
                    listener.addNewMessage("Update detection finished");
                    logger.Debug("Check for updates completed");
                    // Dispatcher.Invoke runs the block synchronously on the window's thread. That
                    // is the same thread RunWorkerCompleted uses when the worker was started from
                    // the UI.
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        if (au.hasUpdatesAvailable())
                        {
                            int numberOfFilesToUpdate = au.getNumberOfFilesToUpdate();
                            MessageBox.Show("There are " + numberOfFilesToUpdate + " files that need to be updated, please review the list above and press the 'Apply Updates' button to install the updates", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            canApplyUpdates = true;
                            // Once updates are found, apply is enabled and the tag is locked. This
                            // keeps the files to be downloaded matched to the version that was
                            // checked. The tag unlocks again when a later step finishes, fails or
                            // is cancelled.
                            canChangeTag = false;
                        }
                    }));
                }
                
            }
        }

        /// <summary>
        /// Handles Apply Updates button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btApplyUpdates_Click(object sender, RoutedEventArgs e)
        {
            // Guards the apply step. If the last check found nothing, or no check has run, this
            // shows "There's nothing to update" and changes no flags.
            if (au.hasUpdatesAvailable())
            {
                int numberOfFilesToUpdate = au.getNumberOfFilesToUpdate();
                if (MessageBox.Show("This action will update " + numberOfFilesToUpdate + " files on your current installation, are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    try
                    {
                        // Moves the listing to its end so that the download messages appended next
                        // are in view.
                        scrlListing.ScrollToBottom();

                        if (asyncDownload)
                        {
                            runningProgress = true;
                            canCheckUpdates = false;
                            canViewChangeLog = false;
                            canApplyUpdates = false;
                            canChangeTag = false;
                            // Async path: startDownload(true) is called directly on the UI thread.
                            // The result arrives through downloadComplete, errorDuringDownload or
                            // downloadCancelled, not through a worker.
                            au.startDownload(asyncDownload);
                        }
                        else
                        {
                            // Sync path: startDownload(false) runs inside a worker, and
                            // updatesDownloadCompleted takes over when it returns.
                            BackgroundWorker bw = new BackgroundWorker();
                            bw.DoWork += new DoWorkEventHandler(startUpdatesDownload);
                            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(updatesDownloadCompleted);
                            runningProgress = true;
                            canCheckUpdates = false;
                            canViewChangeLog = false;
                            canApplyUpdates = false;
                            canChangeTag = false;
                            bw.RunWorkerAsync();
                        }                        
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("There's nothing to update", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Start updates download process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void startUpdatesDownload(object sender, DoWorkEventArgs e)
        {
            au.startDownload(asyncDownload);
        }

        /// <summary>
        /// Called after updates files are downloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updatesDownloadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On a cancel or an error, the idle state is restored with apply off. On success, the
            // flags stay cleared and control goes to the install prompt.
            runningProgress = false;

            if (e.Cancelled)
            {
                MessageBox.Show("Operation Cancelled", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                canCheckUpdates = true;
                canViewChangeLog = true;
                canApplyUpdates = false;
                canChangeTag = true;
            }
            else if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                canCheckUpdates = true;
                canViewChangeLog = true;
                canApplyUpdates = false;
                canChangeTag = true;
            }
            else
            {
                startUpdateInstallation();
            }
        }

        /// <summary>
        /// Shared by both download paths. The prompt and the flag changes are marshalled through
        /// Dispatcher.Invoke, so this works on whichever thread reports that the download has
        /// completed.
        /// </summary>
        private void startUpdateInstallation()
        {
            if (!au.wasCancelled())
            {
                listener.addNewMessage("All files downloaded");
                this.Dispatcher.Invoke((Action)(() =>
                {
                    // Second confirmation before files are overwritten. Yes starts a worker
                    // running au.updateFiles. No returns to idle with apply off, so another check
                    // is needed before applying.
                    if (MessageBox.Show("Download of updates is complete, next step will install these updates overwritting any existing files. Are you sure you want to proceed?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler(applyUpdates);
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(applyUpdatesCompleted);
                        runningProgress = false;
                        canCheckUpdates = false;
                        canViewChangeLog = false;
                        canApplyUpdates = false;
                        canChangeTag = false;
                        bw.RunWorkerAsync();
                    }
                    else
                    {
                        runningProgress = false;
                        canCheckUpdates = true;
                        canViewChangeLog = true;
                        canApplyUpdates = false;
                        canChangeTag = true;
                    }
                }));
            }
        }

        /// <summary>
        /// Called from DownloadComplete interface when all downloads are completed
        /// </summary>
        public void downloadComplete()
        {
            startUpdateInstallation();
        }

        /// <summary>
        /// Called from DownloadComplete interface when error occurs during download
        /// </summary>
        /// <param name="error"></param>
        public void errorDuringDownload(string error)
        {
            // Async-download failure: shows the error text that au passed in and restores the same
            // idle state as the other failure paths.
            MessageBox.Show(error, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            canCheckUpdates = true;
            canViewChangeLog = true;
            canApplyUpdates = false;
            runningProgress = false;
            canChangeTag = true;
        }

        /// <summary>
        /// Called from DownloadComplete interface when download is cancelled by user
        /// </summary>
        public void downloadCancelled()
        {
            // Async-download cancel: restores idle without showing any message.
            canCheckUpdates = true;
            canViewChangeLog = true;
            canApplyUpdates = false;
            runningProgress = false;
            canChangeTag = true;
        }

        /// <summary>
        /// Apply file updates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void applyUpdates(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the outcome is read afterwards in applyUpdatesCompleted
            // through au's query methods.
            au.updateFiles();
        }

        /// <summary>
        /// Called after apply updates background task is done
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void applyUpdatesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancel and error restore idle. Success continues only if au was not cancelled, and
            // the flags then stay cleared until a branch below sets them.
            runningProgress = false;

            if (e.Cancelled)
            {
                MessageBox.Show("Operation Cancelled", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                canCheckUpdates = true;
                canViewChangeLog = true;
                canApplyUpdates = false;
                canChangeTag = true;
            }
            else if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                canCheckUpdates = true;
                canViewChangeLog = true;
                canApplyUpdates = false;
                canChangeTag = true;
            }
            else
            {
                if (!au.wasCancelled())
                {
                    listener.addNewMessage("-------------------------------");
                    listener.addNewMessage("Update finished");
                    // Refreshes the bound last-update date now that the update has run; the getter
                    // reads the current ini value.
                    OnPropertyChanged(new PropertyChangedEventArgs("lastUpdateOn"));
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        // Critical notes are shown modally before any restart message, so the user
                        // sees them before the application can shut down.
                        if (au.getCriticalChangeNotes().Count() > 0)
                        {
                            CriticalUpdatesForm cuf = new CriticalUpdatesForm(au.getCriticalChangeNotes()) { Owner = this };
                            cuf.ShowDialog();
                            
                        }
                        // When a restart is required, the message reflects didUpdateAllFiles. It
                        // is "Update Complete." if every file was applied, otherwise a warning,
                        // and either one is followed by the restart notice.
                        if (au.isRestartRequired())
                        {
                            string result;
                            if (au.didUpdateAllFiles())
                                result = "Update Complete.";
                            else
                                result = "WARNING: Some updates weren't applied, please review the update log to fix the issues.";
                            MessageBox.Show(result + "\r\nRocketLauncherUI will now restart since some of the updated files require it", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            // Updater.exe is expected in the application directory. If it is
                            // found, it starts hidden with arguments shaped as -updatesfolder
                            // "<folder>" -appexepath "<exe path>"; the quotes keep paths with
                            // spaces intact as single arguments.
                            string updaterPath = FileUtils.getApplicationDirectory() + "\\Updater.exe";
                            if (System.IO.File.Exists(updaterPath))
                            {
                                string rluiExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                                Process.Start(new ProcessStartInfo
                                {
                                    FileName = updaterPath,
                                    Arguments = "-updatesfolder \"" + au.getRestartUpdatesFolder() + "\" -appexepath \"" + rluiExePath + "\"",
                                    WorkingDirectory = FileUtils.getApplicationDirectory(),
                                    WindowStyle = ProcessWindowStyle.Hidden
                                });
                                // Shuts this application down immediately after starting the
                                // updater, without waiting for that process.
                                System.Windows.Application.Current.Shutdown();
                            }
                            else
                            {
                                // Without Updater.exe there is no restart. The form returns to
                                // idle, and the message asks for the file to be placed in the base
                                // folder.
                                MessageBox.Show("The Updater.exe is missing from your folder, without this file updates cannot be applied. Make sure you get this file in the base folder and run the auto update again", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                canCheckUpdates = true;
                                canViewChangeLog = true;
                                canApplyUpdates = false;
                                canChangeTag = true;
                            }
                        }
                        else
                        {
                            // No restart is needed, so the update is finished here and the form
                            // returns to the idle state.
                            MessageBox.Show("Update Complete", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                            canCheckUpdates = true;
                            canViewChangeLog = true;
                            canApplyUpdates = false;
                            canChangeTag = true;
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Handles Cancel Update Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCancelUpdates_Click(object sender, RoutedEventArgs e)
        {
            // Only asks au to cancel and clears runningProgress. The other flags are restored by
            // whichever completion handler or downloadCancelled callback runs next.
            au.cancel();
            runningProgress = false;
        }

        /// <summary>
        /// Called when property is changed, sends notification to the UI
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Lets au release its resources when the window closes; the null check covers a
            // constructor that failed before au was assigned.
            if(au!=null)
                au.releaseObjects();
        }

        private void btChangeLog_Click(object sender, RoutedEventArgs e)
        {
            // The change log is opened only after au.PingTest succeeds, and it uses the git path
            // that au derives from the currently selected tag.
            if (au.PingTest())
            {
                ChangeLogForm changeLogForm = new ChangeLogForm(au.getGitPathToUse(selectedTag));
                changeLogForm.Owner = this;
                int screenHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                int screenWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                // Sized at 70% of the primary screen's working area, with the width capped at 950.
                // For example, a 1920x1040 area gives a height of 728, and the width of 1344 is
                // capped to 950.
                changeLogForm.Height = screenHeight * 0.7;
                changeLogForm.Width = screenWidth * 0.7 > 950 ? 950 : screenWidth * 0.7;
                changeLogForm.ShowDialog();
            }
            else
            {
                // A failed ping is reported to the user in an error message.
                MessageBox.Show("Couldn't connect to server, please check if you have internet connectivity", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
