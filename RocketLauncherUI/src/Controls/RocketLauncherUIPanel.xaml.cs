/*
 * Displays version labels, library version grids, a WMI service warning, the running state of the
 * RocketLauncher process and update checks, and forwards web service start/stop to the main
 * window. The library grids are built by populateLibraryGrid, which reads each file's version
 * header through getLibraryVersion. RLisRunning holds the running state last shown in the UI;
 * checkIfRLisRunning compares against it, and only setRocketLauncherIsRunning changes it. Settings
 * reset and web service calls go through the static BaseWindow.RLUIini and BaseWindow.instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using RocketLauncher.UI.Controls;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;
using System.Linq;
using log4net;

namespace RocketLauncher.UI.Controls
{
	/// <summary>
	/// Interaction logic for RocketLauncherUIPanel.xaml
	/// </summary>
	public partial class RocketLauncherUIPanel : UserControl
	{
		/// <summary>
		/// Logger named after the declaring type, found by reflection.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public RocketLauncherUIPanel()
		{
			logger.Debug("Initializing RocketLauncherUIPanel");
			try
			{
				InitializeComponent();
			}
			catch(Exception e)
			{
				logger.Error("Error during RocketLauncherUIPanel Initialization", e);
				// Logged here, then rethrown so the panel's creator still sees the failure.
				throw e;
			}
            logger.Debug("RocketLauncherUIPanel Initialization complete");
        }

        public void setRLVersion(string version)
        {
            lblRLVersionValue.Content = version;
        }

        public void setRLUIVersion(string version)
        {
            lblRLUIVersionValue.Content = version;
        }

        public void setRLDLLVersion(string version)
        {
            lblRLDLLVersionValue.Content = version;
        }

        private void SetRLUIUseGlobal(object sender, RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("This will reset all the settings on the current tab, are you sure you want to proceed?", "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Reset the ini values first, so the window properties below receive the reset
                // values rather than the old ones.
                BaseWindow.RLUIini.resetValues();
                // The window shows these three through its own properties: hand them the reset values.
                BaseWindow.instance.internaltabplacement = BaseWindow.RLUIini.internaltabplacement;
                BaseWindow.instance.auditlistexporter = BaseWindow.RLUIini.auditlistexporter;
                BaseWindow.instance.mainiconssizeStr = BaseWindow.RLUIini.mainiconssize;
            }
        }

        /// <summary>
        /// Running state as last shown in the UI, not necessarily the current process state; set
        /// only by setRocketLauncherIsRunning.
        /// </summary>
        public bool RLisRunning { get; private set; } = false;
        public void CheckWinMgmtService()
        {
            try
            {
                logger.Debug("Detecting if WMI Service is running...");
                // Only a status of 1 counts as running; any other value adds the warning.
                bool wmiRunning = RocketLauncher.Utils.Util.WindowsServiceUtil.getServiceStatus("Winmgmt") == 1;
                if (!wmiRunning)
                {
                    WarningBucket.getInstance().addWarning("WMI Service is not running. This service is required by RocketLauncher.");

                    logger.Warn("WMI Service isn't running");
                }
                else
                {
                    logger.Info("WMI Service is running");
                }
            }
            catch (Exception e)
            {
                // A failure of the check itself also becomes a warning instead of propagating.
                WarningBucket.getInstance().addWarning("RLUI couldn't not check if the WMI Service is running. This service is required by RocketLauncher.");
                logger.Error("Error trying to access WMI service info", e);
            }
        }


        public void populateLibs(string[] libs)
        {
            populateLibraryGrid(libs, null, grdLibs);
        }

        public void populateClassLibs(string[] libs, string basePath)
        {
            populateLibraryGrid(libs, basePath, grdClassLibs);
        }

        /// <summary>
        /// Lays out two name/version pairs per row, at columns 0–1 and 3–4. With three versioned
        /// libraries: first goes to row 0 col 0 (row added), second to row 0 col 3, third to row 1
        /// col 0 (new row). Libraries with no version are skipped and take no slot.
        /// </summary>
        private void populateLibraryGrid(string[] libs, string basePath, Grid gridToUse)
        {
            //Set grid here
            int currentRow = 0;
            int currentColumn = 0;
            foreach (string lib in libs)
            {
                FileInfo libInfo = new FileInfo(lib);

                // Without basePath the label is the bare file name without extension; with one it
                // is the path relative to basePath, whose extension is cut off below.
                string libpath = basePath == null ? Path.GetFileNameWithoutExtension(libInfo.Name) : FileUtils.getRelativePathFromFull(basePath, lib, false);
                if (basePath != null)
                {
                    string ext = libInfo.Extension;
                    // Removes as many characters as the extension is long, e.g. "Sub\Foo.txt" with
                    // ".txt" (4 chars) becomes "Sub\Foo".
                    libpath = libpath.Substring(0, libpath.Length - ext.Length);
                }

                string version = getLibraryVersion(lib);

                if (version.Trim().Length > 0)
                {
                    if (currentColumn == 0)
                    {
                        // A new 28-pixel row is added only when a pair starts at column 0.
                        RowDefinition rd = new RowDefinition();
                        rd.Height = new GridLength(28);
                        gridToUse.RowDefinitions.Add(rd);
                    }

                    Label lbl = new Label();
                    lbl.Margin = new Thickness(2);
                    lbl.Content = libpath;
                    lbl.FontWeight = System.Windows.FontWeights.Bold;
                    Grid.SetColumn(lbl, currentColumn);
                    Grid.SetRow(lbl, currentRow);
                    lbl.Margin = new Thickness(2);
                    lbl.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    gridToUse.Children.Add(lbl);

                    lbl = new Label();
                    lbl.Margin = new Thickness(2);
                    lbl.Content = version;
                    Grid.SetColumn(lbl, currentColumn + 1);
                    Grid.SetRow(lbl, currentRow);
                    lbl.Margin = new Thickness(2);
                    lbl.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    gridToUse.Children.Add(lbl);

                    // Alternates between the left pair (0) and the right pair (3).
                    currentColumn = currentColumn == 3 ? 0 : 3;

                    if (currentColumn == 0)
                    {
                        currentRow++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text after the first '=' (up to any next '=') on a line that starts with
        /// MVERSION, case-insensitive after trimming, e.g. "mVersion = 1.2" gives "1.2". A later
        /// matching line overwrites an earlier one; an empty string means none was found. Errors
        /// opening the file propagate to the caller.
        /// </summary>
        private string getLibraryVersion(string filepath)
        {
            string toReturn = "";

            FileInfo fileInfo = new FileInfo(filepath);
            StreamReader sr = new StreamReader(filepath);
            string line;
            int numlinesread = 0;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.ToUpper().Trim().StartsWith("MVERSION"))
                {
                    string[] split = line.Trim().Split('=');
                    if (split.Length > 1)
                    {
                        toReturn = split[1].Trim();
                    }
                }

                numlinesread++;

                // The counter rises after each line, so reading stops after the eleventh line.
                if (numlinesread > 10)
                {
                    break;
                }
            }

            sr.Close();

            return toReturn;
        }

        /// <summary>
        /// Returns whether any process named RocketLauncher exists. The UI update goes through
        /// Dispatcher.Invoke so this can be called from a non-UI thread, and happens only when the
        /// state differs from RLisRunning and updateUI is true; with updateUI false RLisRunning
        /// stays unchanged.
        /// </summary>
        public bool checkIfRLisRunning(bool updateUI = true)
        {
            bool running = Process.GetProcessesByName("RocketLauncher").Count() > 0;

            if (running != RLisRunning && updateUI == true)
            {
                Dispatcher.Invoke(new Action(() => setRocketLauncherIsRunning(running)));
            }

            return running;
        }

        /// <summary>
        /// Must run on the UI thread; RLisRunning is recorded last, after the controls reflect the
        /// new state.
        /// </summary>
        private void setRocketLauncherIsRunning(bool isrunning)
        {
            lblRocketLauncherRunning.Text = isrunning ? "RocketLauncher is Running" : "RocketLauncher is not Running";
            imgRun.Visibility = isrunning ? Visibility.Visible : Visibility.Collapsed;
            imgNotRun.Visibility = isrunning ? Visibility.Collapsed : Visibility.Visible;
            btStopRL.IsEnabled = isrunning;
            RLisRunning = isrunning;
        }

        private void StopRocketLauncher(object sender, RoutedEventArgs e)
        {
            // Kills every process with that name, then re-checks to refresh the display.
            Process[] pname = Process.GetProcessesByName("RocketLauncher");
            foreach (Process p in pname)
            {
                p.Kill();
            }

            checkIfRLisRunning();
        }

        private void StopWebService(object sender, RoutedEventArgs e)
        {
            // Web service control belongs to the main window; the panel only forwards the click.
            BaseWindow.instance.stopWebService();
        }

        private void StartWebService(object sender, RoutedEventArgs e)
        {
            BaseWindow.instance.startWebService();
        }

        private void CheckForUpdates(object sender, RoutedEventArgs e)
        {
            // The button always passes true, so the user is asked even when no updates are found.
            CheckForUpdates(true);
        }

        /// <summary>
        /// With askToForce false the dialog appears only when updates are available. Any exception,
        /// from the check or the dialog, is shown in a message box and logged instead of
        /// propagating.
        /// </summary>
        public void CheckForUpdates(bool askToForce)
        {
            try
            {
                Updater.AutoUpdater au = new Updater.AutoUpdater();
                bool updatesAvailable = au.checkForUpdates();
                // The updater's objects are released right after the check, before any dialog is
                // shown.
                au.releaseObjects();

                string message = updatesAvailable ? "New updates were detected, do you want to update now?" : "There are no new updates available, do want to force checking for new updates?";

                if (updatesAvailable || askToForce)
                {
                    if (System.Windows.MessageBox.Show(Window.GetWindow(this), message, "Confirmation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        AutoUpdaterForm aUpdaterForm = new AutoUpdaterForm();
                        aUpdaterForm.Owner = Window.GetWindow(this);

                        int height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                        int width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                        
                        // Sized from the primary screen's working area: 75% height and 60% width,
                        // e.g. 1040×1920 gives 780×1152.
                        aUpdaterForm.Height = height * 0.75;
                        aUpdaterForm.Width = width * 0.6;

                        aUpdaterForm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult mesResult = System.Windows.MessageBox.Show(ex.Message, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                logger.Error("Error checking for updates", ex);
            }
        }

    }
}
