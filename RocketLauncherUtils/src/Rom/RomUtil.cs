/*
 * Checks CUE and GDI disc image index files by parsing the track file names they list, to confirm
 * the tracks exist, list them or match their extensions. Relative track paths are resolved against
 * the index file's folder through FileUtils. The methods return codes instead of throwing: 1 for
 * success, 0 for a bad or missing track or an unparsable line, 2 when the index file itself is
 * missing, and 3 for a case specific to each method.
 */
using RocketLauncher.Utils.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace RocketLauncher.Utils.Rom
{
    public class RomUtil
    {
        /// <summary>
        /// Returns 1 only when the sheet has at least one FILE line and every track it names
        /// exists, since the loop stops at the first bad or missing one. Otherwise it returns 0, or
        /// 2 if the sheet is missing.
        /// </summary>
        public static int validateCUE(string cueFilePath)
        {
            int result = 0;

            if (File.Exists(cueFilePath))
            {
                FileInfo fi = new FileInfo(cueFilePath);
                string cueFileDir = fi.DirectoryName;
                bool fileExists = false;

                StreamReader sr = new StreamReader(cueFilePath);
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    string lineTrim = line.Trim();
                    
                    if(!String.IsNullOrEmpty(lineTrim) && lineTrim.Length > 0) 
                    {
                        if (lineTrim.StartsWith("FILE ", StringComparison.OrdinalIgnoreCase))
                        {
                            string trackFilePath = null;

                            // first lets try to get value within ""
                            int posFirst = lineTrim.IndexOf("\"");
                            // A quoted name runs from the first quote to the last quote on the
                            // line.
                            int posLast = lineTrim.LastIndexOf("\"");

                            if (posFirst > 0 && posLast > posFirst)
                            {
                                trackFilePath = lineTrim.Substring(posFirst + 1, posLast - posFirst - 1);
                            }
                            else
                            {
                                // Interval beetween POS 4 and SPACE
                                posFirst = 4;
                                // An unquoted name sits between the space after FILE and the next
                                // space: "FILE track01.bin BINARY" gives track01.bin. A line with
                                // no second space is rejected.
                                posLast = lineTrim.IndexOf(" ", (posFirst + 1));

                                if (posFirst > 0 && posLast > posFirst)
                                {
                                    trackFilePath = lineTrim.Substring(posFirst + 1, posLast - posFirst - 1);
                                }
                                else
                                {
                                    fileExists = false;
                                    LogUtil.log("Cue-Sheet line '" + lineTrim + "' isn't valid", true);
                                    break;
                                }
                            }

                            if (trackFilePath != null)
                            {

                                if (FileUtils.isRelativePath(trackFilePath))
                                {
                                    string trackFullPath = FileUtils.getFullPathFromRelative(cueFileDir, trackFilePath);
                                    if (trackFullPath == null)
                                    {
                                        fileExists = false;
                                    }
                                    else
                                    {
                                        fileExists = File.Exists(trackFullPath);
                                    }
                                }
                                else
                                {
                                    fileExists = File.Exists(trackFilePath);
                                }

                                if (!fileExists)
                                {
                                    LogUtil.log("File '" + trackFilePath + "' doesn't exist", true);
                                    break;
                                }
                            }
                        }
                    }
                }

                sr.Close();

                if (fileExists)
                {
                    result = 1;
                }
            }
            else
            {
                result = 2;
            }

            return result;
        }

        /// <summary>
        /// Skips the first line and reads every other non-blank line as a track entry. Returns 1
        /// when each parsed track exists and 0 when one is missing, a quote is unbalanced or no
        /// entry parsed. Returns 3 when a quoted path appears and acceptDoubleQuotes is false, and
        /// 2 when the file is missing.
        /// </summary>
        public static int validateGDI(string gdiFilePath, bool acceptDoubleQuotes)
        {
            int result = 0;

            if (File.Exists(gdiFilePath))
            {
                FileInfo fi = new FileInfo(gdiFilePath);
                string gdiFileDir = fi.DirectoryName;
                bool fileExists = false;

                StreamReader sr = new StreamReader(gdiFilePath);
                String line;
                bool firstLine = true;
                while ((line = sr.ReadLine()) != null)
                {
                    string lineTrim = line.Trim();

                    if (!firstLine && lineTrim.Length > 0)
                    {
                        // Interval beetween POS 4 and LAST POS SPACE
                        int posFirst = IndexOfOccurence(lineTrim, " ", 4);
                        // The path lies between the fourth space and the last one: "1 0 4 2352
                        // track01.bin 0" has them at 10 and 22, giving track01.bin. A quoted path
                        // may contain spaces, since only the last space ends it; lines where these
                        // spaces aren't found are skipped.
                        int posLast = lineTrim.LastIndexOf(" ");

                        if (posFirst > 0 && posLast > posFirst)
                        {
                            string trackFilePath = lineTrim.Substring(posFirst + 1, posLast - posFirst - 1).Trim();

                            // A quoted path is accepted only when the quotes wrap it entirely, and
                            // they are removed before the existence check.
                            if (trackFilePath.IndexOf("\"") >= 0)
                            {
                                if (!acceptDoubleQuotes)
                                {
                                    result = 3;
                                    fileExists = false;
                                    break;
                                }
                                else if (trackFilePath.StartsWith("\"") && trackFilePath.EndsWith("\""))
                                {
                                    trackFilePath = trackFilePath.Substring(1, trackFilePath.Length - 2);
                                }
                                else
                                {
                                    result = 0;
                                    fileExists = false;
                                    break;
                                }
                            }

                            if (FileUtils.isRelativePath(trackFilePath))
                            {
                                string trackFullPath = FileUtils.getFullPathFromRelative(gdiFileDir, trackFilePath);
                                if (trackFullPath == null)
                                {
                                    fileExists = false;
                                }
                                else
                                {
                                    fileExists = File.Exists(trackFullPath);
                                }
                            }
                            else
                            {
                                fileExists = File.Exists(trackFilePath);
                            }

                            if (!fileExists)
                            {
                                break;
                            }
                        }
                    }

                    firstLine = false;
                }

                sr.Close();

                if (fileExists)
                {
                    result = 1;
                }
            }
            else
            {
                result = 2;
            }

            return result;
        }

        /// <summary>
        /// Returns the quoted FILE names joined by |, or just the cueIndex-th one (counting from 1)
        /// when cueIndex is above 0. E.g. a.bin and b.bin give "a.bin|b.bin", or "b.bin" for
        /// cueIndex 2. A FILE line without quotes yields ERROR; a missing sheet or no match yields
        /// an empty string.
        /// </summary>
        public static String listCUEFiles(string cueFilePath, int cueIndex=0)
        {
            String result = "";

            if (File.Exists(cueFilePath))
            {
                StreamReader sr = new StreamReader(cueFilePath);
                String line;
                int tmpCount = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    string lineTrim = line.Trim();

                    if (lineTrim.Length > 0 && lineTrim.StartsWith("FILE ", StringComparison.OrdinalIgnoreCase))
                    {
                        // first lets try to get value within ""
                        int posFirst = lineTrim.IndexOf("\"");
                        int posLast = lineTrim.LastIndexOf("\"");

                        if (posFirst > 0 && posLast > posFirst)
                        {
                            tmpCount ++;
                            string trackFilePath = lineTrim.Substring(posFirst + 1, posLast - posFirst - 1);
                            if (cueIndex == 0 || cueIndex == tmpCount)
                            {

                                result += trackFilePath + "|";
                                if (cueIndex > 0)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            result = "ERROR";
                            break;
                        }
                    }
                }
                sr.Close();
            }

            if(result.Length > 0 && result != "ERROR")
            {
                // Removes the trailing | left after the last appended name.
                result = result.Substring(0, result.Length-1);
            }

            return result;
        }

        /// <summary>
        /// file_extensions is a |-separated list without dots, so "bin|iso" becomes .BIN and .ISO,
        /// compared case-insensitively. Returns 1 at the first quoted FILE track with a listed
        /// extension and 0 when none match or an unquoted FILE line is reached first. Returns 3
        /// when the sheet has no FILE lines and 2 when it is missing.
        /// </summary>
        public static int findCUETracksByExtension(string cueFilePath, string file_extensions)
        {
            List<string> extensions = new List<string>();
            string[] exts = file_extensions.Split('|');
            foreach (string ext in exts)
            {
                extensions.Add("." + ext.ToUpper().Trim());
            }

            int result = 0;

            if (File.Exists(cueFilePath))
            {
                StreamReader sr = new StreamReader(cueFilePath);
                String line;
                bool foundFileDef = false;

                while ((line = sr.ReadLine()) != null)
                {
                    string lineTrim = line.Trim();

                    if (lineTrim.Length > 0 && lineTrim.StartsWith("FILE ", StringComparison.OrdinalIgnoreCase))
                    {
                        foundFileDef = true;

                        // first lets try to get value within ""
                        int posFirst = lineTrim.IndexOf("\"");
                        int posLast = lineTrim.LastIndexOf("\"");

                        if (posFirst > 0 && posLast > posFirst)
                        {
                            string trackFilePath = lineTrim.Substring(posFirst + 1, posLast - posFirst - 1);

                            string cueFileExtension = Path.GetExtension(trackFilePath).ToUpper().Trim();

                            if (extensions.Contains(cueFileExtension))
                            {
                                result = 1;
                                break;
                            }
                        }
                        else
                        {
                            result = 0;
                            break;
                        }
                    }
                }
                sr.Close();
                if (!foundFileDef)
                {
                    result = 3;
                }
            }
            else
            {
                result = 2;
            }

            return result;
        }


        /// <summary>
        /// Returns the index of the occurence-th match, or -1 if there are fewer matches. The
        /// search starts at position 1, so a match at index 0 is not counted.
        /// </summary>
        static int IndexOfOccurence(string s, string match, int occurence)
        {
            int i = 1;
            int index = 0;
            while (i <= occurence && (index = s.IndexOf(match, index + 1)) != -1)
            {
                if (i == occurence)
                    return index;
                i++;
            }
            return -1;
        }


    }
}
