/*
 * Reads entry lists of compressed archives through SevenZipSharp and measures extraction folders
 * on disk, returning plain numbers or "|"-joined strings to COM late-bound callers. Each archive
 * method opens its own SevenZipExtractor on the given path and walks ArchiveFileData, so no
 * archive state is shared between calls. set7zdllPath sets the native library location through the
 * static SevenZipExtractor.SetLibraryPath, so calling it first affects every archive method that
 * follows. The progress and size methods pick a folder walker by mode: Win32
 * FindFirstFile/FindNextFile for mode 1, System.IO recursion otherwise. Both walkers also report
 * the name of the most recently created file.
 */
using Ionic.Zip;
using RocketLauncher.Utils.Util;
using SevenZip;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;

namespace RocketLauncher.Utils.Zip
{
    /// <summary>
    /// AutoDispatch with a ProgId exposes the public methods to late-bound COM clients under this
    /// ProgID, which is why results are ints, longs and delimited strings rather than collections.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch), ProgId("RocketLauncher.Utils.Zip.ZipHandler")]
    public class ZipHandler
    {
        private string sevenzdllPath;

        #region Constructors
        /**
        * Constructor
        */
        public ZipHandler()
        {
        }
        #endregion

        #region Methods
        /**
         * Allows to set the path for the 7zDll.
         */
        public void set7zdllPath(string sevenzdllPath)
        {
            this.sevenzdllPath = sevenzdllPath;
            // A null argument falls back to "7z.dll" in the process's current directory; for
            // example, a current directory of C:\App gives C:\App\7z.dll. The field above still
            // keeps the raw argument, including null.
            String currentPath = (sevenzdllPath == null) ? Directory.GetCurrentDirectory() + "\\7z.dll" : sevenzdllPath;
            SevenZip.SevenZipExtractor.SetLibraryPath(currentPath);
        }

        /**
         * Finds the first file in a zip or compressed file that matches the extensions
         * provided in the extensions separated by pipe.
         */
        public string findByExtension(string zipfilepath, string extensions)
        {
            // Matching is delegated to the SevenZipSharp variant, so any archive format the loaded
            // 7z library reads is searched.
            return findByExtensionSevenZip(zipfilepath, extensions);
        }

        //Find longest path in the list of files in the zip to detect the root folder
        public int getLongestPathSize(string zipfilepath)
        {
            // Stays 0 for an archive with no entries.
            int length = 0;

            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            // Directory entries are measured too, so the result is the longest entry name of any
            // kind. For example, entries "a.txt" and "Game\Data\x.pak" give 15.
            foreach (ArchiveFileInfo entry in zf.ArchiveFileData)
            {
                string filename = entry.FileName;
                if(filename.Length > length) {
                    length = filename.Length;
                }
            }

            return length;
        }

        public int getZipFileCount(string zipfilepath)
        {
            int count = 0;
            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            ReadOnlyCollection<ArchiveFileInfo> fileList = zf.ArchiveFileData;
            foreach (ArchiveFileInfo entry in fileList)
            {
                // Directory entries are skipped, so an archive holding only folders counts 0.
                if (!entry.IsDirectory)
                {
                    count++;
                }
            }
            return count;
        }

        public string getZipFileList(string zipfilepath)
        {
            string fileList = "";
            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            ReadOnlyCollection<ArchiveFileInfo> fileList2 = zf.ArchiveFileData;
            foreach (ArchiveFileInfo entry in fileList2)
            {
                if (!entry.IsDirectory)
                {
                    // Each file becomes name|method followed by "/". For example, "a.txt" stored
                    // with LZMA and "b\c.bin" stored uncompressed build "a.txt|LZMA/b\c.bin|Copy/"
                    // before the trim below.
                    fileList = fileList + entry.FileName + "|" + entry.Method + "/";
                }
            }
            if (fileList.Length > 0)
            {
                // Drops the single trailing "/". An archive with no file entries skips the trim
                // and returns "".
                fileList = fileList.Substring(0, fileList.Length - 1);
            }
            return fileList;
        }

        /**
         * Checks if any entry in the zip file has a name that is not valid in the file system.
         * Returns 1 if an invalid name is found, 0 otherwise.
         */
        public int checkInvalidCharacters(string zipfilepath)
        {
            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            ReadOnlyCollection<ArchiveFileInfo> fileList = zf.ArchiveFileData;
            foreach (ArchiveFileInfo entry in fileList)
            {
                string filename = entry.FileName;
                // Backslash is absent from this list because it is treated as the path separator
                // below. Any other listed character, such as the ":" in "dir\a:b.txt", returns 1
                // at once.
                if (filename.Contains("<") || filename.Contains(">") || filename.Contains(":") || filename.Contains("\"")
                    || filename.Contains("/") || filename.Contains("|") || filename.Contains("?") || filename.Contains("*"))
                {
                    return 1;
                }

                string[] pathParts = filename.Split(new char[] { '\\' });
                // Only the last path segment is checked for blankness. "dir\ " and a name ending
                // in "\" both trim to "" and return 1, while blank middle segments pass.
                string shortName = pathParts[pathParts.Length - 1].Trim();
                if (shortName.Length == 0)
                {
                    return 1;
                }
            }
            return 0;
        }

        /**
         * Finds the first file in the zip file whose name and extension match the
         * file names and extensions provided separated by pipe.
         */
        public string findFileInZip(string zipfilepath, string filenames, string extensions)
        {
            // Both lists are pipe-separated. Their order sets priority: every extension is tried
            // for the first file name before the second name is tried.
            String[] filenameList = filenames.Split(new char[] { '|' });
            String[] extensionsList = extensions.Split(new char[] { '|' });

            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            ReadOnlyCollection<ArchiveFileInfo> fileList = zf.ArchiveFileData;

            string resulPath = "";

            List<String> filesInZip = new List<String>();
            List<String> validExtensions = new List<String>();

            //Populate file system contents
            foreach (ArchiveFileInfo entry in fileList)
            {
                // Collects the distinct lowercased extensions present in the archive, without the
                // leading dot. An entry with no extension contributes "".
                string fileZipExtensions = Path.GetExtension(entry.FileName).ToLower();
                if (fileZipExtensions.Length > 0)
                {
                    fileZipExtensions = fileZipExtensions.Substring(1, fileZipExtensions.Length - 1);
                }
                if (!filesInZip.Contains(fileZipExtensions))
                {
                    filesInZip.Add(fileZipExtensions);
                }
            }

            //Find if we are looking for a valiad extension (preventing the search on *)
            foreach (String extension in extensionsList)
            {
                // Requested extensions are compared case-insensitively against that set. If none
                // is present, validExtensions stays empty and the method returns "" without
                // scanning entries by name.
                if (filesInZip.Contains(extension.ToLower()))
                {
                    validExtensions.Add(extension.ToLower());
                }
            }

            if (validExtensions.Count > 0)
            {
                //Search by file name first
                foreach (String filename in filenameList)
                {
                    //And extensionsList after
                    foreach (String extension in extensionsList)
                    {
                        // The matching loop below uses the full extensionsList, not just
                        // validExtensions. That list only gates whether the search runs at all.
                        String filenameToMatch = filename + '.' + extension ; 
                        foreach (ArchiveFileInfo entry in fileList)
                        {
                            string filepath = entry.FileName;

                            int last = filepath.LastIndexOf('\\');
                            // Strips folders from the entry path. For example, "game\Install.EXE"
                            // gives "Install.EXE".
                            string fileShortPath = (last > 0) ? filepath.Substring(last + 1, filepath.Length - last - 1) : filepath;

                            string fileZipName = Path.GetFileNameWithoutExtension(fileShortPath);
                            string fileZipExtensions = Path.GetExtension(fileShortPath);
                            if (fileZipExtensions.Length > 0)
                            {
                                fileZipExtensions = fileZipExtensions.Substring(1, fileZipExtensions.Length - 1);
                            }

                            // Both the bare name and the full short name must match after
                            // uppercasing and trimming. For example, filenames "setup|install" and
                            // extensions "exe|bat" try setup.exe, setup.bat, then install.exe,
                            // which matches "game\Install.EXE". The full archive path is returned.
                            if (fileZipName.ToUpper().Trim().CompareTo(filename.ToUpper().Trim()) == 0
                                && fileShortPath.ToUpper().Trim().CompareTo(filenameToMatch.ToUpper().Trim()) == 0)
                            {
                                resulPath = filepath;
                                break;
                            }
                        }

                        // These two checks leave the extension loop and then the name loop once a
                        // match is found, so the first hit in priority order wins.
                        if (resulPath.Length > 0)
                        {
                            break;
                        }
                    }
                    if (resulPath.Length > 0)
                    {
                        break;
                    }
                }
            }

            return resulPath;
        }

        /*
         * Calculates the total uncompressed size of a compressed file using SevenZipSharp.
         */
        public ulong getZipExtractedSize(string zipfilepath)
        {
            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            // PackedSize is read only for the log line below and has no effect on the returned
            // total.
            long packedSize = zf.PackedSize;
            ulong uncompressedTotalSize = 0;

            LogUtil.log("Inspecting compressed file : " + zipfilepath, true);
            LogUtil.log("Packed sized is : " + packedSize, true);

            ReadOnlyCollection<ArchiveFileInfo> fileList = zf.ArchiveFileData;
            foreach (ArchiveFileInfo entry in fileList)
            {
                // Sums the uncompressed Size of every entry, directories included, as an unsigned
                // total. An empty archive returns 0.
                uncompressedTotalSize += entry.Size;
                LogUtil.log("Found file " + entry.FileName + " with " + entry.Size + " bytes", true);
                LogUtil.log("Current total size is " + uncompressedTotalSize + " bytes", true);
            }

            LogUtil.log("Calculation complete, full size is " + uncompressedTotalSize + " bytes", true);

            return uncompressedTotalSize;
        }

        /**
         * Gets the current extraction progress.
         */
        public string getExtractionProgress(string extractionPath, long totalSize, int mode)
        {
            string lastUpdtFile = "";
            // Mode 1 measures with the Win32 walker; any other value uses the System.IO walker.
            // lastUpdtFile receives the name of the newest file by creation time.
            long currentFolderSize = getFolderSize(extractionPath, mode, out lastUpdtFile);

            // totalSize must be nonzero, since decimal division by zero throws. The cast to int
            // truncates: 999 bytes of 1000 gives 99, not 100. A folder larger than totalSize
            // yields values above 100.
            decimal ratio = ((decimal)currentFolderSize / (decimal)totalSize);
            int current = (int)(ratio * 100);

            // Formatted as percent|file name. For example, 250 of 1000 bytes with newest file
            // "a.pak" gives "25|a.pak".
            string dataToSend = current + "|" + lastUpdtFile;

            return dataToSend;
        }

        public string getExtractionSize(string path, int mode)
        {
            string lastUpdtFile = "";
            long currentFolderSize = getFolderSize(path, mode, out lastUpdtFile);
            // Same as progress but reports raw bytes, for example "250|a.pak". This suits callers
            // that do not know the expected total.
            string dataToSend = currentFolderSize + "|" + lastUpdtFile;

            return dataToSend;
        }

        public long getFolderSize(string path, int mode)
        {
            string lastUpdtFile = "";
            // Convenience overload that discards the newest-file name.
            return getFolderSize(path, mode, out lastUpdtFile);
        }

        public string getZipRootFolder(string zipfilepath)
        {
            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            ReadOnlyCollection<ArchiveFileInfo> fileList = zf.ArchiveFileData;

            string possibleRootFolder = "";
            foreach (ArchiveFileInfo entry in fileList)
            {
                string currentFile = entry.FileName;
                int indx = currentFile.LastIndexOf('\\');
                // Only top-level entries, whose names have no backslash, decide the result. Nested
                // entries are ignored.
                if (indx < 0)
                {
                    bool isFile = !entry.IsDirectory;
                    if (isFile)
                    {
                        // Any top-level file means there is no single root folder, so "" is
                        // returned.
                        possibleRootFolder = "";
                        break;
                    }

                    if (possibleRootFolder.Length == 0)
                    {
                        possibleRootFolder = currentFile;
                    }
                    else
                    {
                        // A second top-level directory also means no single root. For example,
                        // entries "Game" and "Game\a.exe" return "Game", while "Game" and "Tools"
                        // return "". An archive that lists only "Game\a.exe", with no separate
                        // "Game" entry, has no top-level entry and returns "".
                        possibleRootFolder = "";
                        break;
                    }
                }
            }

            return possibleRootFolder;
        }
        #endregion

        #region Local logic
        private long getFolderSize(string path, int mode, out string lastUpdtFile)
        {
            lastUpdtFile = "";
            // Get array of all file names.
            long bytes = 0;
            if (mode == 1)
            {
                //Using Windows Api
                int files, folders;
                string lastUpdtFile2 = "";
                long lastUpdtFileTime = 0;
                // Level -1 means unlimited depth, and a starting date of 0 lets any file become
                // the newest.
                bytes = RecurseDirectory(path, -1, out files, out folders, out lastUpdtFile2, out lastUpdtFileTime, 0);
                lastUpdtFile = lastUpdtFile2;
            }
            else
            {
                //Using CSing REcurse Folder
                bytes = CalculateFolderSize(path, out lastUpdtFile, out long lastupdatedDate, 0);
            }

            return bytes;
        }

        /**
        * Scans a directory and all the directories inside it.
        * Code sample from here: https://stackoverflow.com/questions/468119/whats-the-best-way-to-calculate-the-size-of-a-directory-in-net
        */
        private long CalculateFolderSize(string folder, out string lastUpdatedFile, out long lastupdatedDate, long currentupdatedDate)
        {
            long folderSize = 0;
            lastUpdatedFile = "";
            lastupdatedDate = currentupdatedDate;
            try
            {
                //Checks if the path is valid or not
                if (!Directory.Exists(folder))
                    return folderSize;
                else
                {
                    try
                    {
                        foreach (string file in Directory.GetFiles(folder))
                        {
                            // Check for files that may not exist due to a concurrent file system
                            if (System.IO.File.Exists(file))
                            {
                                FileInfo finfo = new FileInfo(file);
                                // Refresh re-reads attributes so the length reflects a file that
                                // may still be growing during extraction.
                                finfo.Refresh();
                                folderSize += finfo.Length;

                                //Check if is the last updated file
                                if (finfo.CreationTime.Ticks >= lastupdatedDate)
                                {
                                    lastUpdatedFile = finfo.Name;
                                    lastupdatedDate = finfo.CreationTime.Ticks;
                                }
                            }
                        }

                        foreach (string subFolder in Directory.GetDirectories(folder))
                        {
                            string lastUpdtedFile = "";
                            long lastupdatedTime = lastupdatedDate;
                            // The current newest date is passed down as the threshold, so a
                            // subfolder returns a non-empty name only when one of its files is at
                            // least that recent. A non-empty name therefore replaces the current
                            // winner.
                            folderSize += CalculateFolderSize(subFolder, out lastUpdtedFile, out lastupdatedTime, lastupdatedDate);

                            if (lastUpdtedFile.Length > 0)
                            {
                                lastUpdatedFile = lastUpdtedFile;
                                lastupdatedDate = lastupdatedTime;
                            }
                        }
                    }
                    catch (NotSupportedException e)
                    {
                        LogUtil.log(string.Format("Unable to calculate folder size: {0}", e.Message), true);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                // Both catch blocks return whatever folderSize summed before the exception. Deeper
                // calls catch their own exceptions, so one unreadable subfolder does not stop the
                // rest of the walk.
                LogUtil.log(string.Format("Unable to calculate folder size: {0}", e.Message), true);
            }
            return folderSize;
        }

        private long RecurseDirectory(string directory, int level, out int files, out int folders, out string lastUpdatedFile, out long lastupdatedDate, long currentupdatedDate)
        {
            long bytes = 0;
            files = 0;
            folders = 0;

            lastUpdatedFile = "";
            lastupdatedDate = currentupdatedDate;
            Kernel32Api.WIN32_FIND_DATA data;

            // The \\?\ prefix makes Windows skip path normalization and accept paths longer than
            // MAX_PATH. The trailing \* enumerates every entry in the folder. The using block
            // closes the find handle when the walk ends.
            using (Kernel32Api.SafeFindHandle handle = Kernel32Api.FindFirstFile(@"\\?\" + directory + @"\*", out data))
            {
                // An invalid handle, for example on a missing folder, leaves all outputs at zero
                // or empty.
                if (!handle.IsInvalid)
                {
                    do
                    {
                        //Recurse only if level is not 0. If it's -1, it's infinite recursion mode.
                        if ((data.dwFileAttributes & FileAttributes.Directory) != 0)
                        {
                            // Skips the "." and ".." pseudo-entries, which would otherwise recurse
                            // into the same or the parent folder.
                            if (data.cFileName != "." && data.cFileName != "..")
                            {
                                string path = directory + (directory.EndsWith(@"\") ? "" : @"\") + data.cFileName;
                                folders++;
                                // A subfolder is counted even when level is 0 and no recursion
                                // happens. Each call passes level - 1, so -1 keeps descending
                                // indefinitely.
                                if (level != 0)
                                {
                                    string lastUpdtFile2 = "";
                                    long lastUpdtFileTime = lastupdatedDate;
                                    // As in the System.IO walker, the current newest date is the
                                    // threshold, and a non-empty returned name means the subfolder
                                    // holds the newer file.
                                    bytes += RecurseDirectory(path, level - 1, out int subfiles, out int subfolders, out lastUpdtFile2, out lastUpdtFileTime, lastupdatedDate);
                                    if (lastUpdtFile2.Length > 0)
                                    {
                                        lastUpdatedFile = lastUpdtFile2;
                                        lastupdatedDate = lastUpdtFileTime;
                                    }
                                    folders += subfolders;
                                    files += subfiles;
                                }
                            }
                        }
                        else
                        {
                            files++;
                            // Combines the two 32-bit halves of the size. For example, high 1 and
                            // low 5 give 4294967296 + 5 = 4294967301.
                            bytes += ((long)data.nFileSizeLow) + (((long)data.nFileSizeHigh) << 32);
                            // Creation times here are converted as UTC ticks, while the System.IO
                            // walker compares local CreationTime ticks. The two modes therefore
                            // compare dates on different bases.
                            DateTime creationTime = FiletimeToDateTime(data.ftCreationTime);
                            if (creationTime.Ticks >= lastupdatedDate)
                            {
                                lastupdatedDate = creationTime.Ticks;
                                lastUpdatedFile = data.cFileName;
                            }
                        }
                    } while (Kernel32Api.FindNextFile(handle, out data));

                }
            }
            return bytes;
        }

        private static DateTime FiletimeToDateTime(System.Runtime.InteropServices.FILETIME fileTime)
        {
            long highBits = fileTime.dwHighDateTime;
            highBits = highBits << 32;
            // Casting the low half to UInt32 stops sign extension. A low word of 0xFFFFFFFF read
            // as int -1 would otherwise fill the upper 32 bits with ones when ORed into the long.
            UInt32 lowBits = (UInt32)fileTime.dwLowDateTime;
            long fileTimeValue = highBits | lowBits;
            return DateTime.FromFileTimeUtc(fileTimeValue);
        }

        private static System.Runtime.InteropServices.FILETIME DateTimeToFiletime(DateTime time)
        {
            System.Runtime.InteropServices.FILETIME output = new System.Runtime.InteropServices.FILETIME();

            long hFT2 = time.ToFileTimeUtc();

            // The mask keeps the low 32 bits and the shift keeps the high 32. For example,
            // 0x1_00000005 splits into low 5 and high 1.
            output.dwLowDateTime = (int)(hFT2 & 0xFFFFFFFF);
            output.dwHighDateTime = (int)(hFT2 >> 32);

            return output;
        }

        private string findByExtensionSevenZip(string zipfilepath, string extensions)
        {
            string resulPath = "";
            SevenZipExtractor zf = new SevenZipExtractor(zipfilepath);
            string[] extensionList = extensions.Split(new char[] { '|' });

            // Returns the first entry in archive order whose name ends with "." plus any listed
            // extension, compared case-insensitively. Extension order only matters within a single
            // entry. For example, "iso|cue" matches "data\Game.ISO" if it comes before any .cue
            // entry. Directory names can match too.
            foreach (ArchiveFileInfo entry in zf.ArchiveFileData)
            {
                if (resulPath.Length > 0) break;
                string path = entry.FileName;
                foreach (String extension in extensionList)
                {
                    if (path.ToUpper().EndsWith("." + extension.ToUpper()))
                    {
                        resulPath = path;
                        break;
                    }
                }
            }

            return resulPath;
        }

        private string findByExtensionIonic(string zipfilepath, string extensions)
        {
            string resulPath = "";
            string[] extensionList = extensions.Split(new char[] { '|' });

            // Same matching as the SevenZipSharp variant, but reads the archive with DotNetZip.
            // The ZipFile is disposed when the search ends.
            using (ZipFile zf = ZipFile.Read(zipfilepath))
            {
                foreach (ZipEntry entry in zf)
                {
                    if (resulPath.Length > 0) break;
                    string path = entry.FileName;
                    foreach (String extension in extensionList)
                    {
                        if (path.ToUpper().EndsWith("." + extension.ToUpper()))
                        {
                            resulPath = path;
                            break;
                        }
                    }
                }
            }

            return resulPath;
        }

        /**
        * Lists the files in a zip file.
        * Code sample from here: https://dotnetzip.codeplex.com/
        */
        private void listFiles(string zipfilepath)
        {
            using (ZipFile zip = ZipFile.Read(zipfilepath))
            {
                bool header = true;

                // display the files in the zip
                foreach (ZipEntry e in zip)
                {
                    // only show the header if it's the first file
                    if (header)
                    {
                        LogUtil.log(String.Format("Zipfile: {0}", zip.Name), true);
                        if (zip.Comment != null && zip.Comment != "")
                        {
                            LogUtil.log(String.Format("Comment: {0}", zip.Comment), true);
                        }

                        LogUtil.log(String.Format("\n{1,-22} {2,9}  {3,5}   {4,9}  {5,3} {6,8} {0}", "Filename", "Modified", "Size", "Ratio", "Packed", "pw?", "CRC"), true);
                        LogUtil.log(new String('-', 80), true);
                        header = false;
                    }

                    // Argument 0, the file name, is printed last. The ratio is shown with no
                    // decimals followed by %, and the CRC as eight hex digits.
                    LogUtil.log(String.Format("{1,-22} {2,9} {3,5:F0}%   {4,9}  {5,3} {6:X8} {0}",
                                      e.FileName,
                                      e.LastModified.ToString("yyyy-MM-dd HH:mm:ss"),
                                      e.UncompressedSize,
                                      e.CompressionRatio,
                                      e.CompressedSize,
                                      (e.UsesEncryption) ? "Y" : "N",
                                      e.Crc), true);

                    if (e.Comment != null && e.Comment != "")
                    {
                        LogUtil.log(String.Format("  Comment: {0}", e.Comment), true);
                    }

                }
            }
        }
        #endregion
    }
}
