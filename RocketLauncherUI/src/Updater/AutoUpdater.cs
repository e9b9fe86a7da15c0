/*
 * Compares the locally installed files against a remote encrypted index and brings them up to date
 * in three steps that the caller drives. First, detectFilesToUpdate downloads and decrypts the
 * index, hashes each listed target, and queues missing or mismatched files in cachedDataHashed
 * under fresh GUID keys. Next, startDownload fetches every queued file into the Updates folder
 * under its key and checks its MD5. Last, updateFiles moves each download onto its target, or
 * stages files from a fixed list into a restart folder. checkForUpdates is a lighter probe that
 * only compares a CRC of the index's MD5 with the hash saved after the last complete update.
 * cachedDataHashed is shared by the three steps, so they must run in that order, and failures or
 * cancellation clear it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;
using log4net;
using RocketLauncher.UI.Util.Extensions;
using CRCTool = RocketLauncher.Utils.Util.CRCTool;
using System.Windows.Controls;

namespace RocketLauncher.UI.Updater
{
    public class AutoUpdater
    {
        /// <summary>
        /// One entry per file that must be downloaded. indexName keeps the path exactly as written
        /// in the index, originPath is the download URL, targetPath is the resolved local
        /// destination, and remoteMD5 is compared case-sensitively with the lowercase hex produced
        /// by getMD5Hash.
        /// </summary>
        protected class CachedData
        {
            public string indexName;
            public string originPath;
            public string targetPath;
            public string remoteMD5;
            public long filesize;
            /// <summary>
            /// Display-only size string built on each read from filesize; the setter is empty, so
            /// assigning to it has no effect.
            /// </summary>
            public string formattedFilesize { get { return filesize.ToFileSize(); } private set { } }
        }

        /// <summary>
        /// Always kept at index 0 of versionTags. Passing it, or a blank tag, selects the untagged
        /// repository path in getGitPathToUse.
        /// </summary>
        public const string LATEST_GIT = "Latest Version";

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The bare host name is used only by PingTest. The two URL prefixes below are used for
        /// file downloads, with one for untagged files and one for tagged versions.
        /// </summary>
        private const string basegitPath = "update-server.example";
        private const string gitPath = "https://update-server.example/Git/";
        private const string gitTaggedPath = "https://update-server.example/Tags/";

        private string RLfolder;
        private string RLUIfolder;
        private string RLmodulesfolder;
        private string RLprofilesfolder;
        private string RLMediafolder;
        private string RLUIMediafolder;

        /// <summary>
        /// lastDownloadUpdate and lastDownloadBytes form the baseline for download speed.
        /// downloader_DownloadProgressChanged sets them on its first event and moves them forward
        /// each time it reports a speed.
        /// </summary>
        private DateTime lastDownloadUpdate;

        /// <summary>
        /// The index is always fetched from the untagged path, whatever version tag is chosen. Only
        /// the individual file URLs depend on the tag.
        /// </summary>
        private string repoURL = gitPath + "repo.index";
        private string repoFile = null;
        /// <summary>
        /// Holds the CRC of the index MD5 from the most recent detectFilesToUpdate call.
        /// updateFiles writes it to the ini only when every file was applied, so a partial update
        /// makes checkForUpdates report updates again on the next run.
        /// </summary>
        private string repoFileMD5Hashed = "";

        public ObservableCollection<string> versionTags { get; private set; }

        /// <summary>
        /// Staging area for downloads. It is emptied at the start of each detection and after
        /// updateFiles, except for the restart subfolder.
        /// </summary>
        private string updatesFolder = FileUtils.getApplicationDirectory() + "\\Updates";

        private SimpleAES aes = new SimpleAES();

        /// <summary>
        /// The keys are random GUIDs that also serve as the temporary file names in updatesFolder.
        /// Because a SortedList orders by key, files are downloaded and applied in GUID order
        /// rather than in index order.
        /// </summary>
        private SortedList<string, CachedData> cachedDataHashed = new SortedList<string, CachedData>();

        private List<string> changelogNotes = new List<string>();
        private bool restartRequired = false;
        /// <summary>
        /// Starts true for each updateFiles call and is set false whenever a read-only target is
        /// skipped. It decides whether the index hash and update date get saved.
        /// </summary>
        private bool updatedAllFiles = true;
        private string restartUpdatesFolder = null;

        private List<AutoUpdaterListener> listeners = new List<AutoUpdaterListener>();
        private List<DownloadComplete> downloadListeners = new List<DownloadComplete>();

        /// <summary>
        /// Polled at loop boundaries and inside download callbacks rather than acting at once. Each
        /// public entry point resets it to false, so a cancel only affects the operation in
        /// progress.
        /// </summary>
        private bool cancelRequested = false;

        private CRCTool compCRC = new CRCTool();
        /// <summary>
        /// These counters drive overall progress. fullDownloadSize is the sum of queued file sizes
        /// computed during detection, and currentDownloadSize is the number of bytes in files
        /// already finished.
        /// </summary>
        private int downloadedFiles = 0;
        private long fullDownloadSize = 0;
        private long currentDownloadSize = 0;
        private long lastDownloadBytes = 0;

        public AutoUpdater()
        {
            // The CRC table must be initialised before getCRC32 is used by checkForUpdates or
            // detectFilesToUpdate.
            compCRC.Init(CRCTool.CRCCode.CRC32);

            versionTags = new ObservableCollection<string>();
            versionTags.Add(LATEST_GIT);

            // Reads paths from BaseWindow's static ini objects, so those must be loaded before an
            // AutoUpdater is constructed.
            initFolders();
        }

        private void initFolders()
        {
            RLfolder = BaseWindow.RLUIini.rlfolder;
            RLUIfolder = FileUtils.getApplicationDirectory();
            RLmodulesfolder = BaseWindow.generalRLini.modulespath;
            RLprofilesfolder = BaseWindow.generalRLini.profilespath;

            // When the ini media path is blank, the media folder falls back to a Media subfolder
            // of its base folder. For example, an RL folder of C:\RL with no media path gives
            // C:\RL\Media.
            if (BaseWindow.generalRLini.rlmediapath == null || BaseWindow.generalRLini.rlmediapath.Trim().Length == 0)
            {
                RLMediafolder = RLfolder + "\\Media";
            }
            else
            {
                RLMediafolder = BaseWindow.generalRLini.rlmediapath.Trim();
            }

            if (BaseWindow.RLUIini.mediafolderpath == null || BaseWindow.RLUIini.mediafolderpath.Trim().Length == 0)
            {
                RLUIMediafolder = RLUIfolder + "\\Media";
            }
            else
            {
                RLUIMediafolder = BaseWindow.RLUIini.mediafolderpath.Trim();
            }

            // Relative paths are resolved against the RL folder, except the UI media folder, which
            // is resolved against the UI application directory.
            if (FileUtils.isRelativePath(RLmodulesfolder)) RLmodulesfolder = FileUtils.getFullPathFromRelative(RLfolder, RLmodulesfolder);
            if (FileUtils.isRelativePath(RLprofilesfolder)) RLprofilesfolder = FileUtils.getFullPathFromRelative(RLfolder, RLprofilesfolder);
            if (FileUtils.isRelativePath(RLMediafolder)) RLMediafolder = FileUtils.getFullPathFromRelative(RLfolder, RLMediafolder);
            if (FileUtils.isRelativePath(RLUIMediafolder)) RLUIMediafolder = FileUtils.getFullPathFromRelative(RLUIfolder, RLUIMediafolder);
        }

        /// <summary>
        /// Removes every tag after the first entry, so a fresh header line can repopulate the list
        /// without duplicating LATEST_GIT.
        /// </summary>
        private void resetVersionTags()
        {
            while (versionTags.Count > 1)
            {
                versionTags.RemoveAt(versionTags.Count - 1);
            }
        }

        public void cancel()
        {
            cancelRequested = true;
        }

        public bool wasCancelled()
        {
            return cancelRequested;
        }

        public void addAutoUpdaterListener(AutoUpdaterListener listener)
        {
            listeners.Add(listener);
        }

        public void addDownloadCompleteListener(DownloadComplete listener)
        {
            downloadListeners.Add(listener);
        }

        /// <summary>
        /// The three notify methods call each DownloadComplete listener in registration order on
        /// the calling thread. They are the only way the asynchronous download chain reports how it
        /// finished.
        /// </summary>
        private void notifyDownloadComplete()
        {
            foreach(DownloadComplete listener in downloadListeners)
            {
                listener.downloadComplete();
            }
        }

        private void notifyDownloadCancelled()
        {
            foreach (DownloadComplete listener in downloadListeners)
            {
                listener.downloadCancelled();
            }
        }

        private void notifyDownloadError(string error)
        {
            foreach(DownloadComplete listener in downloadListeners)
            {
                listener.errorDuringDownload(error);
            }
        }

        /// <summary>
        /// The helpers below fan out UI state to every AutoUpdaterListener. setCurrentMessage
        /// replaces a status line, while addNewMessage appends to a running log.
        /// </summary>
        private void setCurrentMessageOnListeners(string message)
        {
            foreach(AutoUpdaterListener listener in listeners)
            {
                listener.setCurrentMessage(message);
            }
        }

        private void addNewMessageToListeners(string message)
        {
            foreach(AutoUpdaterListener listener in listeners)
            {
                listener.addNewMessage(message);
            }
        }

        private void clearMessagesToListeners()
        {
            foreach (AutoUpdaterListener listener in listeners)
            {
                listener.clearMessages();
            }
        }

        private void setListenersProgress(double progress)
        {
            foreach (AutoUpdaterListener listener in listeners)
            {
                listener.setProgress(progress);
            }
        }

        private void setListenersInnerProgress(double progress)
        {
            foreach(AutoUpdaterListener listener in listeners)
            {
                listener.setInnerProgress(progress);
            }
        }

        private void setListenersDownloadSpeed(long downloadSpeed)
        {
            foreach(AutoUpdaterListener listener in listeners)
            {
                listener.setDownloadSpeed(downloadSpeed);
            }
        }

        /// <summary>
        /// Returns true when the index differs from the one recorded after the last complete
        /// update, or when no hash was ever recorded. It throws rather than returning false when
        /// the server can't be pinged or the index can't be downloaded.
        /// </summary>
        public bool checkForUpdates()
        {
            cancelRequested = false;

            if (PingTest())
            {
                WebClient tmpClient = null;
                // Uses a GUID file name in the temp directory so concurrent or leftover downloads
                // never collide.
                String tmpFile = FileUtils.getTempDirectory() + "\\" + Guid.NewGuid().ToString();
                try
                {
                    tmpClient = GitWebClient.getNewWebClient();
                    tmpClient.DownloadFile(repoURL, tmpFile);
                    Thread.Sleep(20);
                }
                catch (Exception e)
                {
                    logger.Error("Error downloading index file", e);
                    throw new Exception("Couldn't download index file, it's not possible to check for updates at this time");
                }
                finally
                {
                    disposeWebClient(tmpClient);
                }

                if (File.Exists(tmpFile))
                {
                    addNewMessageToListeners("Checking " + tmpFile);
                    // Produces the same fingerprint that detectFilesToUpdate stores in
                    // repoFileMD5Hashed: an MD5 of the file, then a CRC32 of that hex text. Only
                    // that makes the comparison with lastupdatehash meaningful.
                    string fileMD5Hash = getMD5Hash(tmpFile);
                    fileMD5Hash = getCRC32(fileMD5Hash);
                    // The temp copy is deleted only on the path where it exists. The hash is all
                    // that is kept.
                    File.Delete(tmpFile);
                    if ((BaseWindow.RLUIini.lastupdatehash == null) || (!fileMD5Hash.Equals(BaseWindow.RLUIini.lastupdatehash)))
                    {
                        return true;
                    }
                }
                else
                {
                    throw new Exception("Couldn't download index file, it's not possible to check for updates at this time");
                }

                return false;
            }
            else
            {
                throw new Exception("Couldn't connect to server, please check if you have internet connectivity");
            }
        }

        /// <summary>
        /// The CRC is taken over the UTF-8 bytes of the given text, here an MD5 hex string, and not
        /// over the file contents. The result is returned as uppercase hexadecimal.
        /// </summary>
        private string getCRC32(string str)
        {
            logger.Debug("Calculating crc for file");
            UTF8Encoding enc = new UTF8Encoding();
            byte[] buffer = enc.GetBytes(str);
            return this.compCRC.crctablefast(buffer).ToString("X0").ToUpper();
        }

        /// <summary>
        /// Appends each '|'-separated token after LATEST_GIT. An input of "a||b" adds "a", an empty
        /// entry, and "b", because empty segments are not filtered out. Blank input adds nothing.
        /// </summary>
        public void listTaggedVersions(string versions)
        {
            if (versions.Trim().Length > 0)
            {
                string[] versionsSplit = versions.Trim().Split('|');
                foreach(string version in versionsSplit)
                {
                    versionTags.Add(version);
                }
            }
        }

        /// <summary>
        /// A blank tag is first normalised to LATEST_GIT, which maps to the untagged prefix. Any
        /// other tag maps to the tagged prefix plus the tag and a trailing slash; for example "v2"
        /// gives the Tags base followed by "v2/".
        /// </summary>
        public string getGitPathToUse(string versionTag)
        {
            versionTag = (versionTag == null || versionTag.Trim().Length == 0) ? LATEST_GIT : versionTag;

            string gitPathToUse = (versionTag == null || versionTag.Trim().Length == 0 || versionTag.Equals(LATEST_GIT))
                                ? gitPath
                                : gitTaggedPath + versionTag + "/";

            return gitPathToUse;
        }

        /// <summary>
        /// Rebuilds the download plan from scratch. It resets counters, clears listener output,
        /// empties updatesFolder, parses the index and refills cachedDataHashed. On any exception
        /// the plan is cleared and the exception rethrown, and the temp index and client are always
        /// released.
        /// </summary>
        public void detectFilesToUpdate(string versionTag)
        {
            cancelRequested = false;
            WebClient tmpClient = null;
            // Stored in a field so the chosen tag survives beyond this call. The URL base for each
            // queued file is derived from it below.
            versionTagToUse = (versionTag == null || versionTag.Trim().Length == 0) ? LATEST_GIT : versionTag;
            try
            {
                logger.Debug("Step 1");
                clearMessagesToListeners();
                setListenersProgress(0);
                setListenersInnerProgress(0);
                setListenersDownloadSpeed(0);
                addNewMessageToListeners("Detecting updated files for '" + versionTag + "'");
                addNewMessageToListeners("Retrieving remote info...");
                setCurrentMessageOnListeners("");
                this.downloadedFiles = 0;
                this.fullDownloadSize = 0;
                this.currentDownloadSize = 0;
                
                logger.Debug("Step 2");
                // The tag list is cut back before the header is read, because the header line
                // repopulates it with the server's current tags.
                resetVersionTags();
                
                logger.Debug("Step 3");
                repoFile = FileUtils.getTempDirectory() + "\\" + Guid.NewGuid().ToString();
                
                logger.Debug("Step 4");
                tmpClient = GitWebClient.getNewWebClient();
                logger.Debug("Starting to download index file");
                tmpClient.DownloadFile(repoURL, repoFile);
                Thread.Sleep(20);
                logger.Debug("index file downloaded");
                if (File.Exists(repoFile))
                {
                    int lineCount = 0;
                    bool validFileDetected = false;

                    string gitPathToUse = getGitPathToUse(versionTagToUse);

                    if (!Directory.Exists(updatesFolder))
                    {
                        Directory.CreateDirectory(updatesFolder);
                    }

                    // Leftover downloads from an earlier run are discarded here, because their
                    // GUID names would no longer match any new plan entry.
                    FileUtils.clearFolder(updatesFolder);

                    cachedDataHashed.Clear();
                    changelogNotes.Clear();

                    // Fingerprints the index before parsing so it matches what checkForUpdates
                    // computes. It is saved to the ini only after a fully successful updateFiles.
                    repoFileMD5Hashed = getMD5Hash(repoFile);
                    repoFileMD5Hashed = getCRC32(repoFileMD5Hashed);

                    addNewMessageToListeners("Detecting outdated files...");

                    logger.Debug("Parsing index file");
                    string[] lines = File.ReadAllLines(repoFile);
                    int linesCount = lines.Count();
                    int processed = 0;
                    double currentProgress = 0;

                    List<string> modulesToUpdate = new List<string>();
                    List<string> uiToUpdate = new List<string>();
                    List<string> rlToUpdate = new List<string>();

                    logger.Debug("Reading index file");
                    // Blank lines are skipped and do not advance lineCount, but they still count
                    // toward the progress percentage through processed.
                    foreach (string line in lines)
                    {
                        if (line.Trim().Length > 0)
                        {
                            // Reset on every non-empty line, so the file is accepted only if its
                            // very last non-empty line is a valid end marker. A truncated download
                            // never ends on that marker and is rejected after the loop.
                            validFileDetected = false;
                            if (cancelRequested)
                            {
                                // cancelUpdate clears the plan, so a later download or apply step
                                // finds nothing to do. The finally block still deletes the temp
                                // index.
                                cancelUpdate();
                                return;
                            }

                            logger.Debug("Reading line " + lineCount);
                            // The first non-empty line must decrypt to "ValidTags=<tags>". The
                            // value after the first '=' is split into version tags, and any other
                            // key aborts the whole detection.
                            if (lineCount == 0)
                            {
                                logger.Debug("Decrypting data");
                                string decryptedLine = aes.Decrypt(line);
                                logger.Debug("Decrypted!");
                                int equalsPos = decryptedLine.IndexOf("=");
                                string key = decryptedLine.Substring(0, equalsPos);
                                string value = decryptedLine.Substring(equalsPos + 1, decryptedLine.Length - (equalsPos + 1));
                                if (!key.Equals("ValidTags"))
                                {
                                    throw new Exception("Invalid header format found on index file");
                                }
                                listTaggedVersions(value);
                            }
                            else
                            {
                                logger.Debug("Decrypting data");
                                string decryptedLine = aes.Decrypt(line);
                                logger.Debug("Decrypted!");
                                // The end marker has the form "|@EOF@<n>|", where n must equal the
                                // number of non-empty lines before it, header included. With a
                                // header and 11 file lines, the marker arrives when lineCount is
                                // 12 and must carry 12.
                                if (decryptedLine.StartsWith("|@EOF@"))
                                {
                                    // This is the last line written by the index file creator, it has the total number of lines as data
                                    if (decryptedLine.EndsWith("|"))
                                    {
                                        // Drops the 6-character "|@EOF@" prefix and the trailing
                                        // '|'. For example "|@EOF@12|" (length 9) takes
                                        // Substring(6, 2), which gives "12". A non-numeric count
                                        // makes Int32.Parse throw, and that aborts detection.
                                        string linesDataOnIndex = decryptedLine.Substring(6, decryptedLine.Length - 7);
                                        int numLinesDataOnIndex = Int32.Parse(linesDataOnIndex);
                                        if (numLinesDataOnIndex == lineCount)
                                        {
                                            validFileDetected = true;
                                        }
                                    }
                                }
                                else
                                {
                                    int separatorPos = decryptedLine.IndexOf("|");
                                    if (separatorPos > 0)
                                    {
                                        // Each file line must have exactly three '|'-separated
                                        // fields: index path, lowercase MD5 hex, and size in
                                        // bytes. A line that starts with '|' or has no '|' at all
                                        // fails the separatorPos check instead.
                                        string[] lineValues = decryptedLine.Split('|');
                                        if (lineValues.Length == 3)
                                        {
                                            string filename = lineValues[0];
                                            string indexFilename = filename;
                                            string realMD5 = lineValues[1];
                                            string fileSize = lineValues[2];
                                            long fileSizeLong = 0;
                                            if (!Int64.TryParse(fileSize, out fileSizeLong))
                                            {
                                                throw new Exception("Error parsing line " + lineCount + " size isn't numeric");
                                            }

                                            string targetFolder = RLfolder;

                                            // Maps the index path prefix to a local root and
                                            // strips that prefix. The UI Media prefix is tested
                                            // before the plain RocketLauncherUI prefix, otherwise
                                            // media files would land in the UI folder. Paths with
                                            // no known prefix stay relative to the RL folder. For
                                            // example "Modules\X\Y.ahk" drops 8 characters and
                                            // becomes <modules folder>\X\Y.ahk.
                                            if (filename.StartsWith("RocketLauncherUI\\Media\\", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                targetFolder = RLUIMediafolder;
                                                filename = filename.Substring(23, filename.Length - 23);
                                            }
                                            else if (filename.StartsWith("RocketLauncherUI\\", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                targetFolder = RLUIfolder;
                                                filename = filename.Substring(17, filename.Length - 17);
                                            }
                                            else if (filename.StartsWith("Media\\", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                targetFolder = RLMediafolder;
                                                filename = filename.Substring(6, filename.Length - 6);
                                            }
                                            else if (filename.StartsWith("Modules\\", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                targetFolder = RLmodulesfolder;
                                                filename = filename.Substring(8, filename.Length - 8);
                                            }
                                            else if (filename.StartsWith("Profiles\\", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                targetFolder = RLprofilesfolder;
                                                filename = filename.Substring(9, filename.Length - 9);
                                            }

                                            if (!targetFolder.EndsWith("\\"))
                                            {
                                                targetFolder += "\\";
                                            }

                                            string targetFile = targetFolder + filename;

                                            bool filenameOk = false;

                                            setCurrentMessageOnListeners("Checking " + targetFile);
                                            // A file is queued when it is missing locally or when
                                            // its lowercase MD5 differs from the index value.
                                            // Matching files are skipped, so an unchanged
                                            // installation produces an empty plan.
                                            if (!File.Exists(targetFile))
                                            {
                                                filenameOk = true;
                                            }
                                            else
                                            {
                                                string localMD5 = getMD5Hash(targetFile);
                                                if (!realMD5.Equals(localMD5))
                                                {
                                                    filenameOk = true;
                                                }
                                            }

                                            if (filenameOk)
                                            {
                                                // The fresh GUID is both the plan key and the
                                                // temporary download name in updatesFolder, so two
                                                // index entries never collide even if they resolve
                                                // to the same target.
                                                string targetFilename = Guid.NewGuid().ToString();
                                                CachedData cd = new CachedData();
                                                cd.indexName = indexFilename;
                                                string indexFilenameForWeb = indexFilename.Replace("\\", "/");
                                                // The URL reuses the unstripped index path with
                                                // forward slashes, under the prefix for the chosen
                                                // tag. The local prefix stripping above only affects
                                                // targetFile.
                                                cd.originPath = gitPathToUse + indexFilenameForWeb;
                                                cd.targetPath = targetFile;
                                                cd.remoteMD5 = realMD5;
                                                cd.filesize = fileSizeLong;
                                                // Accumulates the total bytes to download. The
                                                // download progress percentages are computed against
                                                // this total.
                                                fullDownloadSize += fileSizeLong;
                                                cachedDataHashed.Add(targetFilename, cd);

                                                // Grouping is for the summary messages only. It
                                                // tests the original index path, so UI Media files
                                                // are listed under RocketLauncherUI, and Media and
                                                // Profiles files fall into the RocketLauncher group.
                                                if (indexFilename.StartsWith("Modules", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    modulesToUpdate.Add(targetFile);
                                                }
                                                else if (indexFilename.StartsWith("RocketLauncherUI", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    uiToUpdate.Add(targetFile);
                                                }
                                                else
                                                {
                                                    rlToUpdate.Add(targetFile);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("Invalid data found at line " + lineCount + ", not all elements were filled");
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception("Error parsing data : " + decryptedLine);
                                    }
                                }
                            }
                            lineCount++;
                        }
                        processed++;
                        // Percentage of all raw lines read, blank ones included. For example,
                        // after 50 of 200 lines it reports 25.
                        currentProgress = (((double)processed) / ((double)linesCount)) * 100.0;
                        if (currentProgress > 100) currentProgress = 100;
                        setListenersProgress((int)currentProgress);
                    }
                    logger.Debug("Index file parsing complete");
                    if (!validFileDetected)
                    {
                        // Discards any plan built from a file that lacked a valid end marker, so a
                        // partly downloaded index can never trigger downloads.
                        cachedDataHashed.Clear();
                        changelogNotes.Clear();
                        addNewMessageToListeners("Repository Index file seems to be corrupted, please try updating again");
                        throw new Exception("Repository Index file seems to be corrupted, please try updating again");
                    }

                    if (cachedDataHashed.Count == 0)
                    {
                        setCurrentMessageOnListeners("");
                        addNewMessageToListeners("No Updates detected");
                    }
                    else if (cachedDataHashed.Count > 0)
                    {
                        setCurrentMessageOnListeners("");
                        addNewMessageToListeners("Updates detected, the following files will be created or updated:");
                        if (modulesToUpdate.Count > 0)
                        {
                            addNewMessageToListeners("-------------------------------");
                            addNewMessageToListeners("Module Files:");
                            foreach (string mod in modulesToUpdate)
                            {
                                string s = mod;
                                addNewMessageToListeners(s);
                            }
                        }

                        if (uiToUpdate.Count > 0)
                        {
                            addNewMessageToListeners("-------------------------------");
                            addNewMessageToListeners("RocketLauncherUI Files:");
                            foreach (string ui in uiToUpdate)
                            {
                                string s = ui;
                                addNewMessageToListeners(s);
                            }
                        }

                        if (rlToUpdate.Count > 0)
                        {
                            addNewMessageToListeners("-------------------------------");
                            addNewMessageToListeners("RocketLauncher Files:");
                            foreach (string rl in rlToUpdate)
                            {
                                string s = rl;
                                addNewMessageToListeners(s);
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                cachedDataHashed.Clear();
                changelogNotes.Clear();

                throw e;
            }
            finally
            {
                // Runs after success, exceptions and the early return on cancel alike, so the
                // decrypted index's temp copy never outlives the call.
                disposeWebClient(tmpClient);
                if (repoFile != null && File.Exists(repoFile))
                {
                    File.Delete(repoFile);
                }
            }
        }

        /// <summary>
        /// Streams the file through MD5 and returns 32 lowercase hex characters without dashes. For
        /// example, bytes 0x0A 0xBC become "0abc…". Callers compare this text exactly with the
        /// index values.
        /// </summary>
        private string getMD5Hash(string fullName)
        {
            logger.Debug("Calculating hash for file");
            string hash = "";
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                using (var stream = File.OpenRead(fullName))
                {
                    byte[] data = md5.ComputeHash(stream);
                    hash = BitConverter.ToString(data).Replace("-", "").ToLower();
                }
            }

            return hash;
        }

        public bool hasUpdatesAvailable()
        {
            return cachedDataHashed.Count > 0;
        }

        public int getNumberOfFilesToUpdate()
        {
            return cachedDataHashed.Count;
        }

        /// <summary>
        /// Clears the plan as well as the UI, so after a cancel detectFilesToUpdate must run again
        /// before anything can be downloaded or applied.
        /// </summary>
        private void cancelUpdate()
        {
            addNewMessageToListeners("Update cancelled by user");
            setListenersProgress(0);
            setListenersInnerProgress(0);
            setListenersDownloadSpeed(0);
            cachedDataHashed.Clear();
            changelogNotes.Clear();
            setCurrentMessageOnListeners("");
        }

        /// <summary>
        /// Overall progress is finished-file bytes plus bytes of the current file, divided by
        /// fullDownloadSize. With 4,000,000 bytes done, 1,000,000 received and 10,000,000 in total,
        /// it reports 50. Inner progress is the client's own percentage for the current file.
        /// </summary>
        private void downloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            long overallCurrent = this.currentDownloadSize + e.BytesReceived;
            double promediatedInnerProgress = ((double)overallCurrent / (double)fullDownloadSize) * 100;
            if (promediatedInnerProgress > 100) promediatedInnerProgress = 100;
            DateTime currentCheck = System.DateTime.Now;
            // A zero lastDownloadBytes marks the first event of a run, since startDownloadAsync
            // resets it. That event only records the baseline and reports a speed of 0.
            if (this.lastDownloadBytes == 0)
            {
                this.lastDownloadUpdate = currentCheck;
                this.lastDownloadBytes = overallCurrent;
                this.setListenersDownloadSpeed(0);
            }
            else
            {
                TimeSpan timePassed = currentCheck - lastDownloadUpdate;
                long timeMilisecondsPassed = (long)timePassed.TotalMilliseconds;
                // During the first file, any elapsed time triggers a speed update; after that,
                // only gaps over 1200 ms do. Both conditions also keep the divisor above zero.
                bool timePassedEnough = (currentDownloadSize == 0 && timeMilisecondsPassed > 0) || timeMilisecondsPassed > 1200;
                if (timePassedEnough)
                {
                    long currentDownloadedBytes = overallCurrent - this.lastDownloadBytes;
                    // Integer bytes per millisecond, scaled to bytes per second. For example, 6000
                    // bytes over 1500 ms gives 6000/1500 = 4, which is reported as 4000.
                    long currentDownloadSpeed = (currentDownloadedBytes / timeMilisecondsPassed) * 1000;

                    this.lastDownloadBytes = overallCurrent;
                    this.lastDownloadUpdate = currentCheck;
                    this.setListenersDownloadSpeed(currentDownloadSpeed);
                }
            }
            setListenersProgress((int)promediatedInnerProgress);
            setListenersInnerProgress(e.ProgressPercentage);

            // Cancellation is requested from inside the progress callback. The client then raises
            // DownloadFileCompleted with Cancelled set, and that handler performs the cleanup.
            if (cancelRequested)
            {
                ((WebClient)sender).CancelAsync();
            }
        }

        /// <summary>
        /// Continues the asynchronous chain. UserState carries the GUID key passed to
        /// DownloadFileAsync, which is used to find the plan entry. Only a download that succeeds
        /// and passes its hash check is removed from the queue and triggers the next one; cancel,
        /// transport errors and hash mismatches stop the chain and dispose the client.
        /// </summary>
        private void downloader_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                string targetFilename = e.UserState.ToString();
                CachedData data = asyncDownloadQueue[targetFilename];

                if (e.Cancelled)
                {
                    cancelUpdate();
                    disposeWebClient((WebClient)sender);
                    notifyDownloadCancelled();
                }
                else if (e.Error != null)
                {
                    notifyDownloadError(e.Error.Message);
                    addNewMessageToListeners("Error downloading " + data.targetPath + " : " + e.Error.Message);
                    disposeWebClient((WebClient)sender);
                }
                else
                {
                    string localMD5 = this.getMD5Hash(updatesFolder + "\\" + targetFilename);
                    // The staged download is checked against the index MD5 before it counts as
                    // done, so a corrupt file never advances currentDownloadSize.
                    if (!data.remoteMD5.Equals(localMD5))
                    {
                        disposeWebClient((WebClient)sender);
                        addNewMessageToListeners("File " + data.targetPath + " hash check failed, something went wrong with the download");
                        notifyDownloadError("File " + data.targetPath + " hash check failed, something went wrong with the download");
                    }
                    else
                    {
                        addNewMessageToListeners("Download of " + data.indexName + " complete");
                        downloadedFiles++;
                        currentDownloadSize += data.filesize;
                        asyncDownloadQueue.Remove(targetFilename);
                        startNextAsyncDownload((WebClient)sender);
                    }
                }
            }
            catch (Exception ex)
            {
                notifyDownloadError(ex.Message);
                logger.Error("Error while completing async file download", ex);
                addNewMessageToListeners(ex.Message);
            }
        }

        /// <summary>
        /// Starts the download at the front of the queue, which is the smallest GUID key, or
        /// reports completion when the queue is empty. Because it is called again from the
        /// completion handler, only one file is in flight at a time on the shared client.
        /// </summary>
        private void startNextAsyncDownload(WebClient client)
        {
            try
            {
                if (asyncDownloadQueue.Count > 0)
                {
                    double progress = ((double)currentDownloadSize / (double)fullDownloadSize) * 100;
                    if (progress > 100) progress = 100;
                    setListenersProgress((int)(progress));
                    setListenersInnerProgress(0);
                    string downloadTargetFilename = asyncDownloadQueue.Keys[0];
                    CachedData data  = asyncDownloadQueue[downloadTargetFilename];
                    setCurrentMessageOnListeners("Downloading file '" + data.indexName + "' (" + data.formattedFilesize + ") [#" + (downloadedFiles + 1) + "/" + (cachedDataHashed.Count) + "]");
                    // The cancel check sits after the status message but before the request, so a
                    // cancel issued between files stops the chain without starting another
                    // download.
                    if (cancelRequested)
                    {
                        cancelUpdate();
                        disposeWebClient(client);
                        notifyDownloadCancelled();
                        return;
                    }

                    // Only '#', '+' and '&' are percent-encoded. Otherwise '#' would be read as a
                    // fragment, and '+' and '&' could be misinterpreted by the server. Other
                    // characters are left to the Uri constructor.
                    string urlEncodedDownloadUrl = data.originPath.Replace("#", "%23");
                    urlEncodedDownloadUrl = urlEncodedDownloadUrl.Replace("+", "%2B");
                    urlEncodedDownloadUrl = urlEncodedDownloadUrl.Replace("&", "%26");

                    addNewMessageToListeners("Downloading '" + data.indexName + "'...");
                    // The third argument becomes e.UserState in downloader_DownloadFileCompleted,
                    // which is how that handler finds the finished entry.
                    client.DownloadFileAsync(new Uri(urlEncodedDownloadUrl), updatesFolder + "\\" + downloadTargetFilename, downloadTargetFilename);
                }
                else
                {
                    setListenersProgress(100);
                    notifyDownloadComplete();
                    disposeWebClient(client);
                    client = null;
                }
            }
            catch (Exception e)
            {
                notifyDownloadError(e.Message);
                disposeWebClient(client);
                if (Directory.Exists(updatesFolder))
                {
                    FileUtils.clearFolder(updatesFolder);
                }
                // The staging folder is wiped before rethrowing, so a failed start leaves no
                // partial downloads behind.
                throw e;
            }
        }

        /// <summary>
        /// Accepts null and logs any exception from Dispose at debug level instead of letting it
        /// escape. That lets the error paths call it freely.
        /// </summary>
        private void disposeWebClient(WebClient client)
        {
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

        /// <summary>
        /// A working copy of the plan for the asynchronous chain. Entries are removed as each file
        /// succeeds, while cachedDataHashed stays complete so that updateFiles can apply every
        /// file.
        /// </summary>
        private SortedList<string, CachedData> asyncDownloadQueue = new SortedList<string, CachedData>();

        private string versionTagToUse = null;

        /// <summary>
        /// In asynchronous mode the call returns as soon as the first request starts, and the
        /// outcome arrives through DownloadComplete listeners. Synchronous mode blocks and throws
        /// on failure.
        /// </summary>
        public void startDownload(bool async)
        {
            if (async)
                startDownloadAsync();
            else
                startDownloadSync();
        }

        /// <summary>
        /// Copies every plan entry into the queue before starting the chain. A cancel seen during
        /// the copy abandons the run before any request is made. fullDownloadSize is left as
        /// computed by detection so byte-based progress works.
        /// </summary>
        private void startDownloadAsync()
        {
            cancelRequested = false;
            setListenersProgress(0);
            setListenersInnerProgress(0);
            setListenersDownloadSpeed(0);
            setCurrentMessageOnListeners("");
            this.downloadedFiles = 0;
            this.currentDownloadSize = 0;
            this.lastDownloadBytes = 0;
            asyncDownloadQueue.Clear();
            if (cachedDataHashed.Count > 0)
            {
                WebClient tmpClient = GitWebClient.getNewWebClient();
                tmpClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(downloader_DownloadProgressChanged);
                tmpClient.DownloadFileCompleted += new AsyncCompletedEventHandler(downloader_DownloadFileCompleted);
                string filename = "";
                try
                {
                    addNewMessageToListeners("Downloading update files...");
                    foreach (string downloadTargetFilename in cachedDataHashed.Keys)
                    {
                        if (cancelRequested)
                        {
                            cancelUpdate();
                            disposeWebClient(tmpClient);
                            return;
                        }
                        CachedData data = cachedDataHashed[downloadTargetFilename];
                        filename = data.originPath;
                        asyncDownloadQueue.Add(downloadTargetFilename, data);
                    }

                    startNextAsyncDownload(tmpClient);
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("Current file is " + filename);
                    if (Directory.Exists(updatesFolder))
                    {
                        FileUtils.clearFolder(updatesFolder);
                    }
                    disposeWebClient(tmpClient);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Downloads each planned file in key order on the calling thread and verifies its MD5
        /// immediately. The first hash mismatch throws, which clears the whole staging folder.
        /// Progress here is by file count, for example 3 of 12 files gives 25.
        /// </summary>
        private void startDownloadSync()
        {
            cancelRequested = false;
            setListenersProgress(0);
            setListenersInnerProgress(0);
            setListenersDownloadSpeed(0);
            setCurrentMessageOnListeners("");
            this.downloadedFiles = 0;
            this.fullDownloadSize = 0;
            if (cachedDataHashed.Count > 0)
            {
                WebClient tmpClient = GitWebClient.getNewWebClient();
                string filename = "";
                int totalFiles = cachedDataHashed.Count;
                int processedFiles = 0;
                double progress = 0;
                try
                {
                    addNewMessageToListeners("Downloading update files...");
                    foreach (string downloadTargetFilename in cachedDataHashed.Keys)
                    {
                        if (cancelRequested)
                        {
                            cancelUpdate();
                            disposeWebClient(tmpClient);
                            return;
                        }
                        CachedData data = cachedDataHashed[downloadTargetFilename];
                        filename = data.originPath;
                        string urlEncodedDownloadUrl = data.originPath.Replace("#", "%23");
                        urlEncodedDownloadUrl = urlEncodedDownloadUrl.Replace("+", "%2B");
                        urlEncodedDownloadUrl = urlEncodedDownloadUrl.Replace("&", "%26");

                        setCurrentMessageOnListeners("Downloading '" + data.indexName + "'...");
                        // The file is saved under its GUID key, the same name updateFiles later
                        // looks for in updatesFolder.
                        tmpClient.DownloadFile(urlEncodedDownloadUrl, updatesFolder + "\\" + downloadTargetFilename);
                        Thread.Sleep(20);
                        setCurrentMessageOnListeners("Download Ok");
                        this.downloadedFiles++;
                        this.currentDownloadSize += data.filesize;
                        string localMD5 = this.getMD5Hash(updatesFolder + "\\" + downloadTargetFilename);
                        if (!data.remoteMD5.Equals(localMD5))
                        {
                            throw new Exception("File " + data.targetPath + " hash check failed, something went wrong with the download");
                        }
                        processedFiles++;
                        progress = ((double)processedFiles / (double)totalFiles) * 100.0;
                        if (progress > 100) progress = 100;
                        setListenersProgress((int)progress);
                    }
                    setListenersProgress(100);
                    disposeWebClient(tmpClient);
                    tmpClient = null;
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("Current file is " + filename);
                    if (Directory.Exists(updatesFolder))
                    {
                        FileUtils.clearFolder(updatesFolder);
                    }
                    throw e;
                }
                finally
                {
                    disposeWebClient(tmpClient);
                }
            }
        }

        /// <summary>
        /// Applies the downloads. Ordinary files replace their targets straight away, while index
        /// paths on the fixed list are moved into a new GUID subfolder of updatesFolder for later
        /// installation. A staged file that is missing throws and aborts the remaining work; files
        /// already moved stay in place and the staging folder is cleared.
        /// </summary>
        public void updateFiles()
        {
            cancelRequested = false;
            setListenersProgress(0);
            setListenersInnerProgress(0);
            setListenersDownloadSpeed(0);
            setCurrentMessageOnListeners("");
            changelogNotes.Clear();
            updatedAllFiles = true;
            if (cachedDataHashed.Count > 0)
            {
                int totalFiles = cachedDataHashed.Count;
                int processedFiles = 0;
                double progress = 0;
                try
                {
                    addNewMessageToListeners("Applying updates...");
                    SortedList<string, CachedData> filesToUpdateAfterRestart = new SortedList<string, CachedData>();
                    List<String> uacWarningFiles = new List<String>();

                    // These entries are compared with indexName ignoring case, so they must be
                    // written as full index paths with the RocketLauncherUI prefix, not as local
                    // paths.
                    uacWarningFiles.Add("RocketLauncherUI\\RocketLauncherUI.exe");
                    uacWarningFiles.Add("RocketLauncherUI\\Lib\\log4net.dll");
                    uacWarningFiles.Add("RocketLauncherUI\\Lib\\SevenZipSharp.dll");
                    uacWarningFiles.Add("RocketLauncherUI\\Lib\\System.Data.SQLite.dll");
                    uacWarningFiles.Add("RocketLauncherUI\\Lib\\TrinetNtfs.dll");

                    // Changelog entries are diffed against the currently installed copy before
                    // that copy is replaced. This is why the check below runs before File.Delete.
                    List<String> changelogFiles = new List<string>();
                    changelogFiles.Add("ChangeLog.txt");
                    changelogFiles.Add("RocketLauncherUI\\ChangeLog.txt");
                    changelogFiles.Add("Modules\\ChangeLog.txt");

                    foreach (string targetDBFilename in cachedDataHashed.Keys)
                    {
                        string keyName = targetDBFilename;
                        CachedData val = cachedDataHashed[keyName];

                        if (File.Exists(updatesFolder + "\\" + keyName))
                        {
                            if (uacWarningFiles.Contains(val.indexName, StringComparer.InvariantCultureIgnoreCase))
                            {
                                // Exe Files will be updated after restarting and in the restarting folder
                                filesToUpdateAfterRestart.Add(keyName, val);
                            }
                            else
                            {
                                FileInfo fileToUpdateInfo = new FileInfo(val.targetPath);
                                bool apply = true;
                                if (changelogFiles.Contains(val.indexName, StringComparer.InvariantCultureIgnoreCase))
                                {
                                    // If file is a changelog files, check if it contains critical updates
                                    string logType = val.indexName.ToLower().Contains("modules")
                                                            ? "Modules"
                                                            : (val.indexName.ToLower().Contains("rocketlauncherui")
                                                                ? "RocketLauncherUI"
                                                                : "RocketLauncher");
                                    changelogNotes.AddRange(getChangeLogCriticalUpdates(val.targetPath, updatesFolder + "\\" + keyName, logType));
                                }

                                if (File.Exists(val.targetPath))
                                {
                                    // Read-only targets are left untouched and recorded through
                                    // updatedAllFiles. Their staged download stays in
                                    // updatesFolder until the folder is cleared below.
                                    if (!new FileInfo(val.targetPath).IsReadOnly)
                                    {
                                        logger.Debug("Replacing file '" + val.targetPath + "'");
                                        addNewMessageToListeners("Replacing file '" + val.targetPath + "'");
                                        File.Delete(val.targetPath);
                                    }
                                    else
                                    {
                                        logger.Debug("File '" + val.targetPath + "' is set to read-only and won't be updated, this can cause issues running RL");
                                        addNewMessageToListeners("File '" + val.targetPath + "' is set to read-only and won't be updated, this can cause issues running RL");
                                        apply = false;
                                        updatedAllFiles = false;
                                    }
                                }
                                else
                                {
                                    logger.Debug("Creating file '" + val.targetPath + "'");
                                    addNewMessageToListeners("Creating file '" + val.targetPath + "'");
                                }

                                // Creates missing parent folders for new files, for example a
                                // module folder that is new in this update, before the move.
                                if (!Directory.Exists(fileToUpdateInfo.DirectoryName))
                                {
                                    Directory.CreateDirectory(fileToUpdateInfo.DirectoryName);
                                }

                                if (apply)
                                {
                                    File.Move(updatesFolder + "\\" + keyName, val.targetPath);
                                }
                            }
                        }
                        else
                        {
                            throw new Exception("File " + keyName + " couldn't be found, update will abort");
                        }
                        processedFiles++;
                        progress = ((double)processedFiles / (double)totalFiles) * 100.0;
                        if (progress > 100) progress = 100;
                        setListenersProgress((int)progress);
                    }

                    if (filesToUpdateAfterRestart.Count > 0)
                    {
                        // A single GUID subfolder per run holds every deferred file. Its path is
                        // exposed through getRestartUpdatesFolder, and restartRequired is set for
                        // the caller to act on.
                        string folder = Guid.NewGuid().ToString();
                        this.restartUpdatesFolder = updatesFolder + "\\" + folder;
                        Directory.CreateDirectory(updatesFolder + "\\" + folder);
                        this.restartRequired = true;
                        foreach (string keyName in filesToUpdateAfterRestart.Keys)
                        {
                            CachedData val = filesToUpdateAfterRestart[keyName];

                            if (File.Exists(updatesFolder + "\\" + keyName))
                            {
                                bool apply = true;
                                string indexFilename = val.indexName;
                                // Strips the RocketLauncherUI prefix so the restart folder mirrors
                                // the layout relative to the UI folder. For example
                                // "RocketLauncherUI\Lib\log4net.dll" is staged as <restart
                                // folder>\Lib\log4net.dll.
                                if (indexFilename.StartsWith("RocketLauncherUI\\", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    indexFilename = indexFilename.Substring(17, indexFilename.Length - 17);
                                }

                                if (File.Exists(val.targetPath))
                                {
                                    // Unlike the immediate branch, an existing writable target is
                                    // not deleted here, because only the staged copy is moved now.
                                    if (!new FileInfo(val.targetPath).IsReadOnly)
                                    {
                                        logger.Debug("Replacing file '" + val.targetPath + "' (Restart required)");
                                        addNewMessageToListeners("Replacing file '" + val.targetPath + "' (Restart required)");
                                    }
                                    else
                                    {
                                        logger.Debug("File '" + val.targetPath + "' is set to read-only and won't be updated, this can cause issues running RL");
                                        addNewMessageToListeners("File '" + val.targetPath + "' is set to read-only and won't be updated, this can cause issues running RL");
                                        apply = false;
                                        updatedAllFiles = false;
                                    }
                                }
                                else
                                {
                                    logger.Debug("Creating file '" + val.targetPath + "' (Restart required)");
                                    addNewMessageToListeners("Creating file '" + val.targetPath + "' (Restart required)");
                                }

                                string targetFullAltPath = updatesFolder + "\\" + folder + "\\" + indexFilename;
                                FileInfo fileToMove = new FileInfo(targetFullAltPath);
                                if (!Directory.Exists(fileToMove.DirectoryName))
                                {
                                    Directory.CreateDirectory(fileToMove.DirectoryName);
                                }
                                if (apply)
                                {
                                    File.Move(updatesFolder + "\\" + keyName, targetFullAltPath);
                                }
                            }
                            else
                            {
                                throw new Exception("File " + keyName + " couldn't be found, update will abort");
                            }
                        }

                        if (Directory.Exists(updatesFolder))
                        {
                            // This branch passes false as the second argument, the only call in
                            // the class that does so. The restart subfolder created above sits
                            // inside updatesFolder and is what getRestartUpdatesFolder later
                            // reports.
                            FileUtils.clearFolder(updatesFolder, false);
                        }
                    }
                    else
                    {
                        if (Directory.Exists(updatesFolder))
                        {
                            FileUtils.clearFolder(updatesFolder);
                        }
                    }
                    // The index fingerprint and date are saved only when every file was applied.
                    // After a partial update, checkForUpdates keeps reporting updates, so the user
                    // is prompted again.
                    if (updatedAllFiles)
                    {
                        BaseWindow.RLUIini.lastupdatedate = String.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now);
                        BaseWindow.RLUIini.lastupdatehash = repoFileMD5Hashed;

                        AdsUtil.deleteADSInfo(BaseWindow.RLUIini.rlfolder + "\\Module Extensions\\RocketLauncher.dll");

                        addNewMessageToListeners("All updates applied");
                    }
                    else
                    {
                        addNewMessageToListeners("WARNING: Some updates weren't applied, please review the update log to fix the issues");
                    }
                }
                catch (Exception e)
                {
                    if (Directory.Exists(updatesFolder))
                    {
                        FileUtils.clearFolder(updatesFolder);
                    }
                    throw e;
                }
            }
        }

        /// <summary>
        /// Returns the critical notes added in a newer changelog, led by a "*** type ***" heading.
        /// The list is empty when the new log is missing, when it has no more lines than the
        /// current one, or when any error occurs, which is logged and swallowed.
        /// </summary>
        private List<string> getChangeLogCriticalUpdates(string currentLogFile, string newLogFile, string logType)
        {
            List<String> criticalUpdates = new List<string>();
            StreamReader reader = null;
            try
            {
                bool currentLogFileExist = File.Exists(currentLogFile);
                if (File.Exists(newLogFile))
                {
                    // A quick raw line-count comparison avoids reading both files when the new log
                    // has not grown.
                    int linesCurrent = (currentLogFileExist ? File.ReadLines(currentLogFile).Count() : 0);
                    int linesNew = File.ReadLines(newLogFile).Count();

                    if (linesCurrent < linesNew)
                    {
                        List<string> currentLogLines = new List<string>();
                        List<string> newLogLines = new List<string>();

                        string s;
                        bool firstLineDetected = false;
                        if (currentLogFileExist)
                        {
                            reader = new StreamReader(currentLogFile, System.Text.Encoding.UTF8);
                            while ((s = reader.ReadLine()) != null)
                            {
                                if (!firstLineDetected)
                                {
                                    // Lines before the first one beginning with the character '2'
                                    // are ignored in both logs, so the counts compared below cover
                                    // only the portion from that line onward.
                                    if (s.StartsWith("2"))
                                    {
                                        firstLineDetected = true;
                                    }
                                }
                                if(firstLineDetected)
                                {
                                    currentLogLines.Add(s);
                                }
                            }
                            reader.Close();
                            reader = null;
                        }

                        reader = new StreamReader(newLogFile, System.Text.Encoding.UTF8);
                        s = "";
                        firstLineDetected = false;
                        while ((s = reader.ReadLine()) != null)
                        {
                            if (!firstLineDetected)
                            {
                                if (s.StartsWith("2"))
                                {
                                    firstLineDetected = true;
                                }
                            }
                            if (firstLineDetected)
                            {
                                newLogLines.Add(s);
                            }
                        }
                        reader.Close();
                        reader = null;

                        linesCurrent = currentLogLines.Count();
                        linesNew = newLogLines.Count();
                        if (linesCurrent < linesNew)
                        {
                            int difference = linesNew - linesCurrent;
                            for (int i = 0; i < difference; i++)
                            {
                                string line = newLogLines[i];
                                // A critical line starts with a space and three asterisks. Those 4
                                // characters are removed and the rest trimmed, so " *** Fix crash"
                                // becomes "Fix crash".
                                if (line.StartsWith(" ***"))
                                {
                                    line = line.Substring(4, line.Length - 4).Trim();
                                    criticalUpdates.Add(line);
                                }
                            }
                        }
                    }
                }
                if (criticalUpdates.Count() > 0)
                {
                    criticalUpdates.Insert(0, "*** " + logType + " ***");
                }
            }
            catch(Exception e)
            {
                logger.Error("Error finding critical updates", e);
                if (reader != null)
                {
                    try
                    {
                        reader.Close();
                    }
                    catch (Exception)
                    { }
                }
            }
            return criticalUpdates;
        }

        /// <summary>
        /// Returns the live list, not a copy. It is refilled by each updateFiles call and cleared
        /// by detection, cancel and failures.
        /// </summary>
        public List<string> getCriticalChangeNotes()
        {
            return this.changelogNotes;
        }

        public bool isRestartRequired()
        {
            return restartRequired;
        }

        public string getRestartUpdatesFolder()
        {
            return restartUpdatesFolder;
        }

        public bool didUpdateAllFiles()
        {
            return updatedAllFiles;
        }

        public void releaseObjects()
        {
            if (aes != null)
                aes.releaseObjects();
        }

        /// <summary>
        /// Sends a single ping to the update host with a 2000 ms timeout. Any non-success reply, or
        /// any exception such as an unresolvable host, yields false, and checkForUpdates turns that
        /// into an exception.
        /// </summary>
        public bool PingTest()
        {
            try
            {
                PingReply reply;
                using (Ping ping = new Ping())
                {
                    reply = ping.Send(basegitPath, 2000);
                }
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                logger.Error("Error connecting to the update repository, please check if you have internet connectivity");
                return false;
            }
        }
    }
}
