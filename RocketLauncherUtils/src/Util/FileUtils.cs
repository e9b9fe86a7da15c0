using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace RocketLauncher.Utils.Util
{
    /// <summary>
    /// Contains methods that work with files and paths
    /// </summary>
    public class FileUtils
    {

        private const String UTF_32_BE = "0000FEFF";
        private const String UTF_32_LE = "FFFE0000";
        private const String UTF_7_A = "2B2F7638";
        private const String UTF_7_B = "2B2F7639";
        private const String UTF_7_C = "2B2F762B";
        private const String UTF_7_D = "2B2F762F";
        private const String UTF_7_E = "2B2F76382D";
        private const String UTF_EBCDIC = "DD736673";
        private const String GB_18030 = "84319533";
        private const String UTF_8 = "EFBBBF";
        private const String UTF_1 = "F7644C";
        private const String SCSU = "0EFEFF";
        private const String BOCU_1 = "FBEE28";
        private const String UTF_16_BE = "FEFF";
        private const String UTF_16_LE = "FFFE";

        

        /// <summary>
        /// Reads a part of a file and returns the contents encoded according to the given mode
        /// </summary>
        /// <param name="filePath">the absolute path of the file to encode</param>
        /// <returns>the encoded string representing the file data (HEX, BASE64, UTF8 or ASCII), or ERROR</returns>
        public static String readFileData(String filePath, int startOffset, int bytesToRead, String mode)
        {
            byte[] byteData = readBytes(filePath, startOffset, bytesToRead);
            if (byteData == null) {
                return "ERROR";
            }

            string returnData = "";
            // Every mode is compared without regard to case. A mode that is not recognised returns
            // "ERROR", the same as a failed read.
            if (mode.Equals("HEX", StringComparison.InvariantCultureIgnoreCase)) {
                returnData = BitConverter.ToString(byteData);
                // BitConverter separates bytes with dashes, e.g. "EF-BB-BF" becomes "EFBBBF".
                returnData = returnData.Replace("-", string.Empty);

            } else if (mode.Equals("BASE64", StringComparison.InvariantCultureIgnoreCase)) {
                returnData = System.Convert.ToBase64String(byteData);

            } else if (mode.Equals("UTF8", StringComparison.InvariantCultureIgnoreCase)) {
                returnData = System.Text.Encoding.UTF8.GetString(byteData);

            } else if (mode.Equals("ASCII", StringComparison.InvariantCultureIgnoreCase)) {
                returnData = System.Text.Encoding.ASCII.GetString(byteData);
            } else {
                returnData = "ERROR";
            }
            return returnData;
        }

        private static byte[] readBytes(String filePath, int startOffset, int bytesToRead) {
            FileInfo src = new FileInfo(filePath);
            // FileStream opened with only a FileMode asks for read-write access, so a read-only
            // file is refused here and gives null.
            if (src.Exists && !src.IsReadOnly) {
                //READ file:
                byte[] byteData = new byte[bytesToRead];
                using (BinaryReader reader = new BinaryReader(new FileStream(filePath, FileMode.Open))) {
                    reader.BaseStream.Seek(startOffset, System.IO.SeekOrigin.Begin);
                    // The buffer always has the requested length. Bytes past the end of the file,
                    // or after a short read, stay zero.
                    reader.Read(byteData, 0, bytesToRead);
                }
                return byteData;
            } else {
                LogUtil.log("readBytes Error : File " + filePath + (!src.Exists ? " doesn't exist" : " is ReadOnly") , true);
                return null;
            }
        }

        /// <summary>
        /// Gets the unicode encoding of a file and fills out the header parameter
        /// </summary>
        /// <param name="filePath">The path of the file</param>
        /// <param name="header">OUT parameter, contains the byte encoding of the BOM in HEX</param>
        /// <returns>the type of BOM for this file</returns>
        public static String getFileEncoding(String filePath, out String header)
        {
            // Four bytes are read, so the hex string has eight characters.
            header = readFileData(filePath, 0, 4, "HEX");
            if (header.Equals("ERROR")) {
                return "ERROR";
            }

            //make sure the string has 8 characters
            while (header.Length < 8) {
                header = "0" + header;
            }
            // Longer marks are tested first. FFFE0000 also starts with FFFE, so testing UTF-16
            // first would mislabel UTF-32 LE.
            if (header.ToUpper().Equals(UTF_32_BE) || (header.ToUpper().Equals(UTF_32_LE) && new FileInfo(filePath).Length >= 4)) {
                return "UTF-32";
            }

            if (header.ToUpper().Equals(UTF_7_A))
            {
                // 2B2F7638 can be followed by 2D, which forms a five-byte mark. The header is
                // widened to ten hex characters only in that case, so that removeBOM strips all
                // five bytes.
                string header7 = readFileData(filePath, 0, 5, "HEX");
                while (header7.Length < 10) {
                    header7 = "0" + header7;
                }
                if (header7.ToUpper().Equals(UTF_7_E)) {
                    header = header7;
                }
                return "UTF-7";
            }
            if (header.ToUpper().Equals(UTF_7_B) || header.ToUpper().Equals(UTF_7_C) || header.ToUpper().Equals(UTF_7_D)) {
                return "UTF-7";
            }

            if (header.ToUpper().Equals(UTF_EBCDIC)) {
                return "UTF-EBCDIC";
            }

            if (header.ToUpper().Equals(GB_18030)) {
                return "GB-18030";
            }


            //keep only the first three bytes
            header = header.Substring(0, 6);
            if (header.ToUpper().Equals(UTF_8)) {
                return "UTF-8";
            }
            if (header.ToUpper().Equals(UTF_1)) {
                return "UTF-1";
            }
            if (header.ToUpper().Equals(SCSU)) {
                return "SCSU";
            }
            if (header.ToUpper().Equals(BOCU_1)) {
                return "BOCU-1";
            }

            //keep only the first two bytes
            header = header.Substring(0, 4);

            if (header.ToUpper().Equals(UTF_16_BE) || header.ToUpper().Equals(UTF_16_LE)) {
                return "UTF-16";
            }

            // With no mark found, the header is cleared and the empty encoding tells removeBOM
            // there is nothing to strip.
            header = "";
            return "";
        }


        /// <summary>
        /// Checks the file encoding and deletes the Bom from it if detected
        /// </summary>
        /// <param name="filePath">Path of the file to check and delete BOM from</param>
        /// <returns>0 if no BOM, -1 if the file can't be read, 1 if the BOM was removed</returns>
        public static int removeBOM(String filePath)
        {
            int returnInt = 0;
            String header = "";
            String encoding = getFileEncoding(filePath, out header);
            if (encoding.Length > 0) {
                if (encoding.Equals("ERROR")) {
                    return -1;
                }
                // The header holds two hex characters per byte, e.g. "EFBBBF" removes 3 bytes.
                trimFile(filePath, header.Length / 2);
                returnInt = 1;
            }
            return returnInt;
        }


        private static void trimFile(String sourceName, int startByte)
        {
            // The whole file is loaded into memory and rewritten in place without its first
            // startByte bytes.
            byte[] data = System.IO.File.ReadAllBytes(sourceName);
            byte[] newdata = new byte[data.Length - startByte];
            System.Buffer.BlockCopy(data, startByte, newdata, 0, newdata.Length);
            System.IO.File.WriteAllBytes(sourceName, newdata);
        }

        /// <summary>
        /// Tells if a path is absolute or relative
        /// </summary>
        /// <param name="path">The path to check</param>
        /// <returns>true is relative path, false if absolute path</returns>
        public static bool isRelativePath(String path)
        {
            // Paths are absolute only if they are UNC (\\) or have a drive colon and at least one
            // more character. "C:" and "\dir" count as relative.
            if (path.StartsWith(@"\\") || path.Length > 2 && path.Substring(1, 1).CompareTo(":") == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to convert a relative path to absolute, given a base path
        /// </summary>
        /// <param name="basePath">The base path of the relative path</param>
        /// <param name="relativePath">The relative path</param>
        /// <returns>The absolut path for the relative path</returns>
        public static String getFullPathFromRelative(String basePath, String relativePath)
        {
            LogUtil.log("Converting path to absolute...", true);
            if (!isRelativePath(relativePath))
            {
                return relativePath;
            }

            // Path.Combine returns the second path alone when it is rooted, so a leading backslash
            // would drop basePath.
            if (relativePath.StartsWith(@"\"))
            {
                relativePath = relativePath.Substring(1, relativePath.Length - 1);
            }
            LogUtil.log("Relative path after processing is " + relativePath, true);
            String fullPath = Path.Combine(basePath, relativePath);
            try
            {
                // Resolves "." and "..", e.g. C:\Games\RL with ..\Emu gives C:\Games\Emu. Any
                // exception makes the method return null.
                fullPath = Path.GetFullPath(fullPath);
                LogUtil.log("Absolute path is " + fullPath, true);
                if (fullPath != null && fullPath.EndsWith(@"\"))
                {
                    // Results never end in a backslash, e.g. "C:\" becomes "C:".
                    fullPath = fullPath.Substring(0, fullPath.Length-1);
                    LogUtil.log("Trailing backslash removed : " + fullPath, true);
                }
            }
            catch (Exception e)
            {
                LogUtil.log("Exception thrown when calculating absolute path : " + e.Message, true);
                fullPath = null;
            }
            return fullPath;
        }

        /// <summary>
        /// Converts an absolute to a relative path, given a base path
        /// </summary>
        /// <param name="basePath">the base path to consider for the full path</param>
        /// <param name="absolutePath">the absolute path</param>
        /// <param name="forcedotatbeginning">0 no force, 1 force</param>
        /// <returns></returns>
        public static String getRelativePathFromFull(String basePath, String absolutePath, int forcedotatbeginning)
        {
            String newpath = null;

            string fullPath = basePath==null?"":basePath.Trim();
            string otherPath = absolutePath==null?"":absolutePath.Trim();

            // Roots are compared without case. If either path is empty or the roots differ,
            // absolutePath is returned unchanged.
            if (fullPath.Length > 0 && otherPath.Length > 0 
                && Path.GetPathRoot(fullPath.ToUpper()).Equals(Path.GetPathRoot(otherPath.ToUpper()))) {

                char[] PathSep = {'\\'};

                if (!fullPath.EndsWith(@"\")) { 
                    fullPath  +=  @"\\"; 
                }  
      
                //base path
                string basepath = Path.GetDirectoryName(fullPath) == null ? Path.GetPathRoot(fullPath.ToUpper()) : Path.GetDirectoryName(fullPath);
                //absolute path
                string abspath = Path.GetDirectoryName(otherPath) == null ? Path.GetPathRoot(otherPath.ToUpper()) : Path.GetDirectoryName(otherPath);
                string filename = Path.GetFileName(otherPath) == null ? "" : Path.GetFileName(otherPath);
                //arrays of directories
                string[] baseDirs = basepath.Split(PathSep);
                string[] absPathDirs = abspath.Split(PathSep);

                int bdLen = baseDirs.Length;
                int miLen = absPathDirs.Length;

                //find index to start parsing subdirs from
                int startIndex = 0;
                // Counts the leading directories both paths share, compared without case.
                while (miLen > 0 && startIndex < miLen) {
                    if (startIndex >= bdLen || !baseDirs[startIndex].ToUpper().Equals(absPathDirs[startIndex].ToUpper())) {
                        break;
                    }
                    startIndex++;
                }
        
                string strTemp = "";
                int strindex;
                //Build up string
                for (strindex = startIndex; strindex < miLen; strindex++) {
                    // Stops at the first empty segment, such as the one left by a trailing
                    // separator.
                    if (absPathDirs[strindex].Length <= 0) {
                        break;
                    }
                    strTemp = strTemp + absPathDirs[strindex] + "\\";
                }
        
                //calculate dir depth of base path and ensure that the absolute path has
                // at least this depth
                int nDepthDiff = Math.Abs(bdLen - startIndex);
                // E.g. base {"C:","Games","RL"} and target {"C:","Games","Emu"} share 2 entries,
                // which gives one "..\" and "..\Emu\". No ".." is added when the base ends in an
                // empty segment.
                if (nDepthDiff > 0 && baseDirs[bdLen-1].Length > 0) {
                    while (nDepthDiff > 0) {
                        nDepthDiff--;
                        strTemp = @"..\" + strTemp;
                    }
                }

                newpath = strTemp + filename;
            }
            if (newpath == null) {
                newpath = absolutePath;
            }

            if (newpath != null && newpath.EndsWith(@"\")) {
                newpath = newpath.Substring(0, newpath.Length - 1);
            }

            string diffString = absolutePath;
            if (absolutePath != null && absolutePath.EndsWith(@"\")) {
                diffString = absolutePath.Substring(0, absolutePath.Length - 1);
            }

            // Prefixes ".\", e.g. "Emu\a.exe" becomes ".\Emu\a.exe". This is skipped for paths
            // already starting with "." or "\\", and for paths that were not made relative.
            if (forcedotatbeginning == 1 && newpath != null && !newpath.StartsWith(".") && !newpath.StartsWith(@"\\") && newpath.ToUpper().CompareTo(diffString.ToUpper()) != 0) {
                newpath = @".\" + newpath;
            }

            return newpath;
        }

        /// <summary>
        /// Returns the short path version of a path ex : Rocket Launcher -> ROCKET~1
        /// </summary>
        /// <param name="path">The path to convert</param>
        /// <returns>the short version of the path</returns>
        public static string GetShortPath(string path)
        {
            // 260 characters is the buffer size passed to GetShortPathName.
            StringBuilder shortPath = new StringBuilder(260);
            Kernel32Api.GetShortPathName(path, shortPath, shortPath.Capacity);
            return shortPath.ToString();
        }
        
        /// <summary>
        /// Splits a path into filename, directory, extension and 
        /// filename without extension
        /// </summary>
        /// <param name="path">The path to be split</param>
        /// <returns>An array of Strings <filename, dir, ext, filenameWithoutExtension, rootDrive></returns>
        public static String[] splitPath(String path)
        {
            LogUtil.log("Splitting path...", true);
            path = path.Replace("/", @"\");
            if (path.EndsWith(@"\"))
            {
                // A trailing separator is removed so that the last folder is reported as the file
                // name, e.g. "C:\Games\RL\" gives "RL" and "C:\Games".
                path = path.Remove(path.Length - 1);
            }
            String fileName = Path.GetFileName(path);
            String dir = Path.GetDirectoryName(path);
            String ext = Path.GetExtension(path);
            String fileNameWithoutExt = Path.GetFileNameWithoutExtension(path);
            String rootDrive = Path.GetPathRoot(path);
            if (ext != null && ext.StartsWith("."))
            {
                ext = ext.Remove(0, 1);
            }
            if (rootDrive != null && rootDrive.Length > 0) {
                // Only the drive letter is kept, e.g. "C:\" gives "C". Any root starting with a
                // backslash, such as UNC, becomes "\". A relative path gives an empty root.
                rootDrive = rootDrive.StartsWith(@"\") ? @"\" : rootDrive.Substring(0, 1);
            }
            String[] returnArray = new String[]{ fileName, dir, ext, fileNameWithoutExt, rootDrive };
            LogUtil.log("Will return : " + fileName + "|" + dir + "|" + ext + "|" + fileNameWithoutExt + "|" + rootDrive, true);
            return returnArray;
        }
        
        
    }
}
