using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using log4net;
using System.Reflection;
using RocketLauncher.UI.Updater;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Forms
{
    /// <summary>
    /// Interaction logic for ChangeLogForm.xaml
    /// </summary>
    public partial class ChangeLogForm : Window, INotifyPropertyChanged
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        String baseUpdateUrl;
        WebClient client;
        
        /// <summary>
        /// Each changelog is saved here under its queue item name.
        /// </summary>
        private String downFolder = FileUtils.getTempDirectory();
        /// <summary>
        /// These three flags back the tabs' IsEnabled bindings. A tab becomes usable only after its
        /// changelog has been read into it.
        /// </summary>
        private bool _rlLogEnabled = false;
        private bool _rluiLogEnabled = false;
        private bool _modLogEnabled = false;
        private string _progressText = "";
        private List<string> downloadQueue = new List<string>();
        /// <summary>
        /// Each match becomes a Hyperlink's NavigateUri, so every match must parse as an absolute
        /// Uri. A UriFormatException there reaches the completion handler's catch, which closes the
        /// window.
        /// </summary>
        private static Regex RE_URL = new Regex(@"(http|ftp|https|www)://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?");

        public bool rlLogEnabled
        {
            get { return _rlLogEnabled; }
            set
            {
                if (_rlLogEnabled != value)
                {
                    _rlLogEnabled = value;
                    // The name passed here must match the binding path in the XAML exactly, or the
                    // tab never updates.
                    OnPropertyChanged(new PropertyChangedEventArgs("rlLogEnabled"));
                }
            }
        }

        public bool rluiLogEnabled
        {
            get { return _rluiLogEnabled; }
            set
            {
                if (_rluiLogEnabled != value)
                {
                    _rluiLogEnabled = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("rluiLogEnabled"));
                }
            }
        }

        public bool modLogEnabled
        {
            get { return _modLogEnabled; }
            set
            {
                if (_modLogEnabled != value)
                {
                    _modLogEnabled = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("modLogEnabled"));
                }
            }
        }

        public string progressText
        {
            get
            {
                return _progressText;
            }
            set
            {
                if (_progressText != value)
                {
                    _progressText = value;
                    // Bound to the text over the progress bar. Setting it to an empty string is
                    // how completion clears that text.
                    OnPropertyChanged(new PropertyChangedEventArgs("progressText"));
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="baseUpdateUrl"></param>
        public ChangeLogForm(String baseUpdateUrl)
        {
            // Init baseUpdateUrl
            this.baseUpdateUrl = baseUpdateUrl;

            // Create DataContext
            this.DataContext = this;
            
            // Init the form
            InitializeComponent();

            // Init InfoPanel
            initInfoPanel();

            // Start download async
            startDownloadAsync();
        }

        /// <summary>
        /// Init the InfoPanel
        /// </summary>
        private void initInfoPanel()
        {
            FlowDocument fd = new FlowDocument();

            Paragraph pTop = new Paragraph();
            pTop.Inlines.Add(new Run(@"You will find the full changelogs for RocketLauncher, RocketLauncherUI and Modules below, make sure you read it before updating as this might contain important info."));

            Paragraph pMid = new Paragraph();
            pMid.Inlines.Add(new Run(@"If there are some breaking changes that might require some manual intervention on your setup they will be highlighted in red in order to catch your attention and explain what you need to do. So please carefuly review the changes before posting any issues related to updates in the RocketLauncher forums."));

            Paragraph pMane = new Paragraph();
            pMane.Inlines.Add(new Run(@"All these log files are also available in their respective RocketLauncher installation folders."));

            fd.Blocks.Add(pTop);
            fd.Blocks.Add(pMid);
            fd.Blocks.Add(pMane);

            pnlInfo.setFlowDoc(fd);
        }

        /// <summary>
        /// Start to download ChangeLog files
        /// </summary>
        private void startDownloadAsync()
        {
            try
            {
                // Hide Log Box
                rlLogEnabled = false;

                // Set Progress
                progressText = "Downloading ChangeLogs...";

                // Clear download queue
                this.downloadQueue.Clear();
                
                // Create Client
                client = GitWebClient.getNewWebClient();

                // Hook handler
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(downloader_DownloadFileCompleted);

                // Create download queue
                downloadQueue.Add("RL_" + Guid.NewGuid().ToString());
                // Items are fetched one at a time in this order: RL, then RLUI, then MOD. The
                // prefix picks the URL and the target box, and the GUID gives each temp file a
                // distinct name.
                downloadQueue.Add("RLUI_" + Guid.NewGuid().ToString());
                downloadQueue.Add("MOD_" + Guid.NewGuid().ToString());

                // Start Download!
                downloadNextFile(client);
            }
            catch (Exception ex)
            {
                logger.Error("Error while downloading ChangeLog file", ex);
                MessageBox.Show("Error while downloading the ChangeLogs!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
            }            
        }

        /// <summary>
        /// Download next file in queue
        /// </summary>
        /// <param name="client"></param>
        private void downloadNextFile(WebClient client)
        {
            try
            {
                // Get File to download and destination
                String queueItem = "";
                String ApiName = "";
                // Read under the same lock the completion handler removes items under. The queue
                // must not be empty here: index 0 would throw, and the catch disposes the client
                // and rethrows.
                lock (downloadQueue)
                {
                    queueItem = downloadQueue[0];
                }

                // "RLUI_" items never match "RL_" because the third character differs, so these
                // checks can come in any order. An item with none of the prefixes leaves ApiName
                // empty and requests baseUpdateUrl itself.
                if (queueItem.StartsWith("RL_"))
                {
                    this.progressText = "Downloading RocketLauncher ChangeLog...";
                    ApiName = "/ChangeLog.txt";
                }
                else if (queueItem.StartsWith("RLUI_"))
                {
                    this.progressText = "Downloading RocketLauncherUI ChangeLog...";
                    ApiName = "/RocketLauncherUI/ChangeLog.txt";
                }
                else if (queueItem.StartsWith("MOD_"))
                {
                    this.progressText = "Downloading Modules ChangeLog...";
                    ApiName = "/Modules/ChangeLog.txt";
                }

                // Start download
                client.DownloadFileAsync(new Uri(baseUpdateUrl + ApiName), downFolder + "\\" + queueItem, queueItem);
            }
            catch (Exception ex)
            {
                progressText = "Error during download!";
                disposeWebClient(client);
                throw ex;
            }
        }

        /// <summary>
        /// Handle Event for when a file finished downloading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void downloader_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Get Item downloaded
                string QueueItem = e.UserState.ToString();
                string downloadFile = downFolder + QueueItem;

                // Remove item from download queue
                lock (downloadQueue)
                {
                    // Removed before the cancel and error checks, so a failed item is dropped
                    // rather than retried.
                    downloadQueue.Remove(QueueItem);
                }

                // Check if cancelled or error
                if (e.Cancelled)
                {
                    // Closing here also runs Window_Closing, which disposes the client a second
                    // time.
                    progressText = "Download Cancelled!";
                    disposeWebClient((WebClient)sender);
                    this.Close();
                    return;
                }
                else if (e.Error != null)
                {
                    progressText = "Error during download!";
                    disposeWebClient((WebClient)sender);
                    MessageBox.Show("Error while downloading the ChangeLogs!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    this.Close();
                    return;
                }

                // Update Log in screen if downloaded sucessfully
                if (File.Exists(downloadFile))
                {
                    if (QueueItem.StartsWith("RL_"))
                    {
                        updateRLlog(downloadFile);
                    }
                    else if (QueueItem.StartsWith("RLUI_"))
                    {
                        updateRLUIlog(downloadFile);
                    }
                    else if (QueueItem.StartsWith("MOD_"))
                    {
                        updateMODlog(downloadFile);
                    }
                }

                // Check if all downloaded
                if (downloadQueue.Count == 0)
                {
                    this.progressText = "";
                    disposeWebClient((WebClient)sender);
                    // disposeWebClient has just switched off the indeterminate animation, so
                    // setting 100 shows a full bar.
                    this.pbStatus.Value = 100;
                }
                else
                {
                    downloadNextFile((WebClient)sender);
                }
            }
            catch (Exception ex)
            {
                progressText = "Error during download!";
                disposeWebClient((WebClient)sender);
                logger.Error("Error while completing async file download", ex);
                MessageBox.Show("Error while downloading the ChangeLogs!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Read file into RLlog box
        /// </summary>
        /// <param name="filename"></param>
        private void updateRLlog(String filename)
        {
            // Make sure it's visible
            this.rlLogEnabled = true;

            // Show flowdoc
            this.txtRLlog.Document = this.readFileIntoDoc(filename);
            this.txtRLlog.UpdateLayout();
        }

        /// <summary>
        /// Read file into RLUIlog box
        /// </summary>
        /// <param name="filename"></param>
        private void updateRLUIlog(String filename)
        {
            // Make sure it's visible
            this.rluiLogEnabled = true;

            // Show flowdoc
            this.txtRLUIlog.Document = this.readFileIntoDoc(filename);
            this.txtRLUIlog.UpdateLayout();
        }

        /// <summary>
        /// Read file into MODlog box
        /// </summary>
        /// <param name="filename"></param>
        private void updateMODlog(String filename)
        {
            // Make sure it's visible
            this.modLogEnabled = true;

            // Show flowdoc
            this.txtMODlog.Document = this.readFileIntoDoc(filename);
            this.txtMODlog.UpdateLayout();
        }

        /// <summary>
        /// Takes a text file and converts it to a flowdoc for writing into the richtextbox.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private FlowDocument readFileIntoDoc(String filename)
        {
            FlowDocument fd = new FlowDocument();
            
            // Clear changeLog
            fd.Blocks.Clear();

            // Lines are streamed. An empty file gives an empty document, and a blank line gives an
            // empty paragraph.
            foreach (string line in File.ReadLines(filename, Encoding.UTF8))
            {
                Paragraph p = new Paragraph();
                // This is the default size of a fresh paragraph. Release lines get default + 3 and
                // breaking-change lines default + 2, so a default of 12 gives 15 and 14.
                double baseSize = p.FontSize;
                
                // Lines starting with "2" indicate a release, do bold and slightly larger text to indicate section start.
                if (line.StartsWith("2"))
                {
                    p.Inlines.Add(new Bold(new Run(line)));
                    p.FontSize = baseSize + 3;
                }
                // Lines starting with a single star marker indicate a larger sub section so do bold and Italic.
                else if (line.StartsWith(" *") && !line.StartsWith(" **"))
                {
                    // Excluding " **" also excludes " ***", so breaking-change lines fall through
                    // to the URL branch below.
                    p.Inlines.Add(new Bold(new Run(line)));
                    p.FontStyle = FontStyles.Italic;
                    p.Foreground = Brushes.DarkBlue;
                }
                else
                {
                    // Parse parts of words and add using with different fonts depending on the URLs.
                    int lastPos = 0;

                    // Match URLs
                    foreach (Match match in RE_URL.Matches(line))
                    {
                        // Only add text when there is some before this match.
                        if (match.Index != lastPos)
                        {
                            // Add the characters before this match.
                            string pre = line.Substring(lastPos, match.Index - lastPos);
                            p.Inlines.Add(new Run(pre));
                        }

                        // Hadle URL as hyper link
                        Hyperlink hyper = new Hyperlink(new Run(match.Value)) { NavigateUri = new Uri(match.Value) };
                        hyper.IsEnabled = true;
                        // The links only take clicks because the RichTextBox has IsDocumentEnabled
                        // set in the XAML.
                        hyper.Click += new RoutedEventHandler(OnUrlClick);

                        p.Inlines.Add(hyper);

                        // Update what we've processed so far.
                        lastPos = match.Index + match.Length;
                    }

                    // If we still have remaining text, then add it in.
                    if (lastPos < line.Length)
                        p.Inlines.Add(new Run(line.Substring(lastPos)));

                    // Specially detect breaking changes lines starting with the 3 stars marker
                    if (line.StartsWith(" ***"))
                    {
                        // Styling is applied after linking, so URLs in a breaking-change line stay
                        // clickable while the paragraph turns red and italic.
                        p.FontStyle = FontStyles.Italic;
                        p.Foreground = Brushes.Red;
                        p.FontSize = baseSize + 2;
                    }
                }

                // Add line to document
                fd.Blocks.Add(p);
            }

            return fd;
        }

        /// <summary>
        /// Properly dispose of webclient
        /// </summary>
        /// <param name="client"></param>
        private void disposeWebClient(WebClient client)
        {
            // Runs even when client is null, so every exit path stops the progress animation.
            pbStatus.IsIndeterminate = false;
            if (client != null)
            {
                try
                {
                    client.Dispose();
                }
                catch (Exception ex)
                {
                    logger.Debug("Exception thrown while closing WebClient", ex);
                }
            }
        }

        private static void OnUrlClick(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = (Hyperlink)sender;
            // Hands the URL to the shell, which opens it with the default handler. Handled stops
            // the click from going further up the document.
            System.Diagnostics.Process.Start(hyperlink.NavigateUri.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Cancel any downloads before closing window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancel any pending downloads
            try
            {
                // CancelAsync finishes asynchronously: DownloadFileCompleted fires later with
                // Cancelled set.
                if (client != null && client.IsBusy)
                {
                    client.CancelAsync();
                }
            }
            catch (Exception)
            {
                logger.Error("Error cancelling changeLog download when closing window");
            }

            // Dispose client
            disposeWebClient(client);
        }
    }
}
