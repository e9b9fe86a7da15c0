/*
 * Locates the application, temp, plugin and library folders, converts between relative and
 * absolute Windows paths, and wraps file tasks such as renaming, clearing folders, searching by
 * extension and opening a file in an external editor. The static constructor reads the probing
 * privatePath from the assembly's .config once. findDllFolder then walks those semicolon-separated
 * folders, resolving relative ones against the application directory, and falls back to a lib
 * subfolder. Paths are joined with backslashes throughout, so the helpers assume Windows path
 * syntax. editFile chains isRelativePath and getFullPathFromRelative to locate the editor before
 * launching it.
 */
using log4net;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Linq;

namespace RocketLauncher.UI.Util
{
    public class FileUtils
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Semicolon-separated folder list from the config's probing element, or null when the
        /// config file, the element or its privatePath attribute is absent.
        /// </summary>
        private static string lib_folders;

        /// <summary>
        /// Runs once before the class is first used. The reader moves to the configuration start
        /// tag and then forward to the next probing element, whose privatePath becomes lib_folders.
        /// </summary>
        static FileUtils()
        {
            lib_folders = null;
            string self_path = Assembly.GetExecutingAssembly().Location;
            // The config file sits beside the assembly with .config appended, so app.exe is paired
            // with app.exe.config.
            string config_file = self_path + ".config";
            if (File.Exists(config_file))
            {
                var settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                settings.IgnoreComments = true;
                var reader = XmlReader.Create(config_file, settings);

                using(reader)
                {
                    if (reader.ReadToFollowing("configuration"))
                    {
                        if (reader.ReadToFollowing("probing"))
                        {
                            lib_folders = reader.GetAttribute("privatePath");                             
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current assembly directory
        /// </summary>
        /// <returns>A string containing the directory where the current module is located</returns>
        public static string getApplicationDirectory()
        {
            // Parent of the assembly file, with no trailing backslash, which the string
            // concatenations in this class rely on.
            var app_directory = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            return app_directory;
        }

		 /// <summary>
        /// Returns the temporary folder
        /// </summary>
        /// <returns>A string containing the path of the temporary folder</returns>
        public static string getTempDirectory()
        {
            // Unlike getApplicationDirectory, this path ends with a backslash.
            var practical_temp_path = Path.GetTempPath();
            return practical_temp_path;
        }

        public static string getLibFolders()
        {
            return lib_folders;
        }

        public static string getPluginsFolder()
        {
            // For example, C:\App becomes C:\App\Plugins.
            return getApplicationDirectory() + @"\Plugins";
        }

        public static string getPluginsDatabaseFolder()
        {
            return getPluginsFolder() + @"\Database";
        }

        /// <summary>
        /// Gets the folder of the first folder containing the 7z lib found in the lib folders
        /// </summary>
        /// <returns>Folder of 7z.dll</returns>
        public static string findDllFolder(string dllName)
        {
            // Stays null until a folder holding dllName is found. The first match in config order
            // wins.
            string path = null;
            //Find 7z.dll
            string dir = getApplicationDirectory();
            string libFolders = getLibFolders(); //Check first in the lib folders configured

            if (libFolders != null)
            {
                // For example, with privatePath "lib;x64" and dir C:\App, the loop checks
                // C:\App\lib\dllName and then C:\App\x64\dllName.
                foreach (var folder in libFolders.Split(';'))
                {
                    var searchPath = folder + @"\" + dllName;

                    if (isRelativePath(folder))
                    {
                        searchPath = dir + @"\" + folder + @"\" + dllName;
                    }

                    if (File.Exists(searchPath))
                    {
                        // The folder is taken from FileInfo, so the result is the directory and
                        // not the file path.
                        var file = new FileInfo(searchPath);
                        path = file.DirectoryName;

                        break;
                    }
                }
            }

            // The fallback is returned without checking that the DLL exists there.
            if (path == null) //If still not found we add the default
            {
                path = dir + @"\lib";
                logger.Info("7z.dll not found in any library paths, setting default path to " + path);
            }
            else
            {
                logger.Info("7z.dll found in " + path);
            }

            return path;
        }

        public static void renameFolder(string old_path, string new_path)
        {
            if (Directory.Exists(old_path))
            {
                // This is checked up front so that an existing target gives a clear message
                // instead of the IOException from Directory.Move. A missing source is a silent
                // no-op.
                if(Directory.Exists(new_path))
                {
                    throw new Exception("Rename failed. Directory " + old_path + " couldn't be renamed to " + new_path + " because a directory with the same name already exists");
                }
                try {
                    Directory.Move(old_path, new_path);
                }
                catch(Exception ex)
                {
                    throw new Exception("Error renaming directory " + old_path + " : " + ex.Message, ex);
                }
            }
        }

        public static void renameFile(string old_path, string new_path)
        {
            // Same rules as renameFolder: a missing source does nothing, an existing target
            // throws, and move failures are wrapped with the original as InnerException.
            if (File.Exists(old_path))
            {
                if (File.Exists(new_path))
                {
                    throw new Exception("Rename failed. File " + old_path + " couldn't be renamed to " + new_path + " because a file with the same name already exists");
                }
                try {
                    File.Move(old_path, new_path);
                }
                catch(Exception ex)
                {
                    throw new Exception("Error renaming file " + old_path + " : " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Empties FolderName, subfolders included, but keeps the folder itself.
        /// </summary>
        public static void clearFolder(string FolderName)
        {
            clearFolder(FolderName, true);
        }

        /// <summary>
        /// Files go first. Then each subfolder is emptied recursively before it is deleted, since
        /// DirectoryInfo.Delete() without arguments fails on a non-empty folder. With recurseDirs
        /// false, only top-level files are removed and subfolders stay. A failing delete throws and
        /// leaves the folder partly cleared.
        /// </summary>
        public static void clearFolder(string FolderName, bool recurseDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(FolderName);

            foreach (FileInfo fi in dir.GetFiles())
            {
                fi.Delete();
            }

            if(recurseDirs)
            {
                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    clearFolder(di.FullName, true);
                    di.Delete();
                }
            }
        }

        public static bool isRelativePath(string path)
        {
            // Only UNC paths starting with two backslashes, or drive forms where the second
            // character is a colon and the length exceeds two, such as C:\x, count as absolute. A
            // bare "C:" or a rooted "\foo" is treated as relative.
            if (path.StartsWith(@"\\") || (path.Length > 2 && path.Substring(1, 1).CompareTo(":") == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines a base path and a relative path into a full path
        /// </summary>
        /// <param name="basePath">The path the relative path starts from</param>
        /// <param name="relativePath">The relative path</param>
        /// <returns>The full path, or the relative path if it couldn't be resolved</returns>
        public static string getFullPathFromRelative(string basePath, string relativePath)
        {
            //First we try to get the path in the parent execuables directory
            string path = Path.Combine(basePath, relativePath);

            // GetFullPath collapses . and .. segments, so base C:\App\bin with ..\tools\ed.exe
            // gives C:\App\tools\ed.exe. If the path is invalid it throws, and the raw relative
            // path is returned instead.
            try
            {
                path = Path.GetFullPath(path);

                // The trailing backslash is trimmed so directory results match
                // getApplicationDirectory's format.
                if(path != null && path.EndsWith(@"\"))
                {
                    path = path.Substring(0, path.Length - 1);
                }
            }
            catch(Exception)
            {
                path = relativePath;
            }

            return path;
        }

        /// <summary>
        /// Builds a path to absolutePath relative to the folder of basePath. GetDirectoryName drops
        /// basePath's last segment, so pass a file path or a folder ending in a backslash. Segment
        /// comparison ignores case. If either input is blank or the roots differ, absolutePath
        /// comes back unchanged.
        /// </summary>
        public static string getRelativePathFromFull(string basePath, string absolutePath, bool forcedotatbeginning)
        {
            string path = null;
            string currDir = basePath == null ? "" : basePath.Trim();
            string dest = absolutePath == null ? "" : absolutePath.Trim();

            if (currDir.Length > 0 && dest.Length > 0 && Path.GetPathRoot(currDir.ToUpper()).Equals(Path.GetPathRoot(dest.ToUpper())))
            {
                char[] cSlash = { '\\' };
                string cTempDirectory = Path.GetDirectoryName(currDir) == null ? Path.GetPathRoot(currDir.ToUpper()) : Path.GetDirectoryName(currDir);
                string cTempDest      = Path.GetDirectoryName(dest) == null ? Path.GetPathRoot(dest.ToUpper()) : Path.GetDirectoryName(dest);
                string cSelfName      = Path.GetFileName(dest) == null ? "" : Path.GetFileName(dest);

                // Splitting on backslashes turns C:\App\bin into [C:, App, bin].
                String[] cFullDirList = cTempDirectory.Split(cSlash);
                String[] cFullDestList = cTempDest.Split(cSlash);

                int cFullCurrDirCount = cFullDirList.Length;
                int cFullLastDirCount = cFullDestList.Length;
                int iSamePos = 0;
                int iStartPos = 0;

                // Counts the leading segments both lists share. With [C:, App, bin] and [C:, App,
                // tools], iSamePos ends at 2.
                while (cFullLastDirCount > 0 && iSamePos < cFullLastDirCount)
                {
                    if (iStartPos < cFullCurrDirCount)
                    {
                        if (cFullDirList[iStartPos].ToUpper().Equals(cFullDestList[iStartPos].ToUpper()))
                            iSamePos++;
                        else
                            break;
                    }
                    else
                        break;

                    iStartPos++;
                }

                String cSlicedPath = "";

                // Appends the destination segments after the shared prefix, giving tools\ in that
                // example. An empty segment stops the walk.
                for (int a = iSamePos; a < cFullLastDirCount; a++)
                {
                    if (cFullDestList[a].Length > 0)
                        cSlicedPath += cFullDestList[a] + @"\";
                    else
                        break;
                }

                // Adds one .. per unshared base segment: 3 - 2 = 1 gives ..\tools\, and with the
                // file name ..\tools\ed.exe. An empty last base segment, as from a root like C:\,
                // adds no step up.
                int iUpDir = Math.Abs(cFullCurrDirCount - iSamePos);

                if (iUpDir > 0 && cFullDirList[cFullCurrDirCount - 1].Length > 0)
                {
                    while (iUpDir > 0)
                    {
                        iUpDir--;
                        cSlicedPath = @"..\" + cSlicedPath;
                    }
                }

                path = cSlicedPath + cSelfName;
            }

            if(path == null)
            {
                path = absolutePath;
            }

            if (path != null && path.EndsWith(@"\"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            // absolutePath without its trailing backslash, so an unchanged absolute result is
            // recognised below and left unprefixed.
            string baseStr = absolutePath;

            if (absolutePath != null && absolutePath.EndsWith(@"\"))
            {
                baseStr = absolutePath.Substring(0, absolutePath.Length - 1);
            }

            // Only true relative results get .\ in front. For example, ed.exe becomes .\ed.exe,
            // while ..\ paths, UNC paths and the unchanged absolute path stay as they are.
            if (forcedotatbeginning && !path.StartsWith(".") && !path.StartsWith(@"\\") && path.ToUpper().CompareTo(baseStr.ToUpper()) != 0)
            {
                path = @".\" + path;
            }

            return path;
        }

        /// <summary>
        /// A three-letter *.ext pattern can also match longer extensions, such as .xmlx for xml, so
        /// the Where keeps only exact, case-sensitive extension matches. Subfolders are searched
        /// too.
        /// </summary>
        public static System.Collections.Generic.List<FileInfo> DirectorySearchByExtension(string sDir, string fileExtension)
        {
            System.Collections.Generic.List<FileInfo> matchedFiles = new System.Collections.Generic.List<FileInfo>();

            var allMatchedFiles = new DirectoryInfo(sDir)
                .GetFiles("*." + fileExtension, SearchOption.AllDirectories)
                .Where(f => f.Extension == "." + fileExtension)
                .ToList();

            foreach (var match in allMatchedFiles)
            {
                matchedFiles.Add(match);
            }

            return matchedFiles;
        }

        public static void WriteStringToFile(string text, string path)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Writes str with StreamWriter's default UTF-8 encoding and rewinds the stream so the
        /// caller reads from the start. The writer is not disposed, because disposing it would
        /// close the stream.
        /// </summary>
        public static Stream ToStream(string str) 
        {
            MemoryStream stream = new MemoryStream();

            StreamWriter writer = new StreamWriter(stream);
            writer.Write(str);
            writer.Flush();

            stream.Position = 0;            

            return stream;
        }

        /// <summary>
        /// Only these nine characters are rejected. An empty name returns true.
        /// </summary>
        public static bool validateFileName(string filename)
        {
            if(filename.Contains("<") ||
                filename.Contains(">") ||
                filename.Contains("\"") ||
                filename.Contains("/") ||
                filename.Contains("|") ||
                filename.Contains("?") ||
                filename.Contains("*") ||
                filename.Contains(":") ||
                filename.Contains(@"\"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows an error box and returns when no editor is set, the editor file is missing or the
        /// target file is missing. A relative editorPath is first resolved against basePath.
        /// </summary>
        public static void editFile(string editorPath, string filename, string basePath)
        {
            if(editorPath ==  null || editorPath.Length == 0)
            {
                MessageBox.Show("You don't have an editor set, make sure you set on under the RocketLauncherUI tab", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                if(FileUtils.isRelativePath(editorPath))
                {
                    editorPath = FileUtils.getFullPathFromRelative(basePath, editorPath);
                }

                if(File.Exists(editorPath)) //Try first if it's a relative path
                {
                    if(File.Exists(filename)) //Check that the file actually exists
                    {
                        // The editor runs with its own folder as working directory. The filename
                        // is quoted so a path with spaces arrives as one argument, and the method
                        // does not wait for the editor to exit.
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = editorPath,
                            Arguments = "\"" + filename + "\"",
                            WorkingDirectory = Path.GetDirectoryName(editorPath)

                        });
                    }
                    else
                    {
                        MessageBox.Show("File " + filename + " could not be found.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else
                {
                    MessageBox.Show("Couldn't find your editor executable at " + editorPath + ", make sure you set a valid path for it under the RocketLauncherUI tab", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
    }
}
