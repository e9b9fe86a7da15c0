/*
 * Computes a CRC32 over the meaningful lines of a text file and checks it against a CRC value.
 * That value is either passed in or read from an MCRC = line in the file. Both public methods
 * delegate to the private overload, which reads the file once, picks the trimmed non-blank lines
 * to hash, encodes them as UTF-8 and returns upper-case hex. Modules hash only the body after
 * their StartModule() line, plus an appended mId line; other files hash from the first line after
 * their MCRC tag, or the whole file when a CRC is supplied.
 */
using RocketLauncher.Utils.Util;
using System;
using System.Text;
using System.IO;

namespace RocketLauncher.Utils.Module
{
    public class ModuleUtil
    {
        /// <summary>
        /// Returns -1 when the file is missing and 2 when there is nothing to compare against,
        /// meaning no CRC was passed and the file has no MCRC value. Otherwise it returns 1 on a
        /// match and 0 on a mismatch. For modules the passed crc is ignored and the file's own MCRC
        /// value is used.
        /// </summary>
        public int checkModuleCRC(string fileName, string crc, bool isModule)
        {
            string modCrc;
            String calcModCrc = calculateModuleCRC(fileName, crc, isModule, out modCrc);

            if (calcModCrc == null)
                return -1;

            if (modCrc.Length == 0)
            {
                return 2;
            }

            // The expected value is upper-cased, so a tag written as a995db still matches a
            // computed A995DB.
            return (calcModCrc.CompareTo(modCrc.ToUpper()) == 0) ? 1 : 0;

        }

        /// <summary>
        /// Returns the CRC that checkModuleCRC compares with the file's MCRC tag, as upper-case hex
        /// ("00000000" for no text), or null when the file doesn't exist. A module is taken after
        /// StartModule() plus its mId; any other file after its own MCRC line, or whole when it has
        /// none, as checkModuleCRC takes it when the caller passes the CRC.
        /// </summary>
        public string calculateModuleCRC(string fileName, bool isModule)
        {
            string modCrc;
            string calcModCrc = calculateModuleCRC(fileName, null, isModule, out modCrc);

            if (calcModCrc != null && !isModule && modCrc.Length == 0)
            {
                // Any non-empty CRC makes the whole file count, as a passed-in CRC does.
                calcModCrc = calculateModuleCRC(fileName, "0", isModule, out modCrc);
            }

            return calcModCrc;
        }

        private string calculateModuleCRC(string fileName, string crc, bool isModule, out string modCrc)
        {
            CRCTool tool = new CRCTool();
            tool.Init(CRCTool.CRCCode.CRC32);

            StringBuilder sb = new StringBuilder();

            // A CRC is read from the file when hashing a module or when none was passed. Otherwise
            // the passed value becomes modCrc and, being non-empty, makes the first non-blank line
            // start the hashed text.
            bool calcCRC = isModule || (crc == null) || (crc.Trim().Length == 0);
            bool addIdFromModuleHeader = true;
            string modId = "";
            modCrc = "";

            if(!calcCRC)
                modCrc = crc;
            
            bool startAppend = false;

            if (!File.Exists(fileName))
                return null;

            string[] lines = File.ReadAllLines(fileName);

            foreach (string line in lines)
            {
                string lineTrim = line.Trim();
                
                if(!startAppend && !String.IsNullOrEmpty(lineTrim)) 
                {
                    // MCRC and MID header lines are consumed here and never hashed; a later
                    // non-empty value overwrites an earlier one.
                    if(calcCRC && lineTrim.ToUpper().StartsWith("MCRC"))
                    {
                        int sep = lineTrim.IndexOf("=");

                        if (sep > 0)
                        {
                            string leftSide = lineTrim.Substring(0, sep).Trim();
                            string rightSide = lineTrim.Substring(sep + 1).Trim();

                            if (rightSide.Length > 0)
                            {
                                modCrc = rightSide;
                            }
                        }
                    }
                    else if(isModule && lineTrim.ToUpper().StartsWith("MID"))
                    {
                        int sep = lineTrim.IndexOf("=");

                        if (sep > 0)
                        {
                            string leftSide = lineTrim.Substring(0, sep).Trim();
                            string rightSide = lineTrim.Substring(sep + 1).Trim();

                            if (rightSide.Length > 0)
                            {
                                modId = rightSide;
                            }
                        }
                    }
                    else
                    {
                        // Lines before StartModule() that are not tags are dropped, and the
                        // StartModule() line itself is skipped by the continue.
                        if(isModule && (lineTrim.ToUpper().StartsWith("STARTMODULE()") || lineTrim.ToUpper().StartsWith("STARTMODULE%ZZ%()")))
                        {
                            startAppend = true;
                            continue;
                        }
                        // Once a non-module has a CRC, the first non-tag line starts the hashed
                        // text; without one nothing is ever appended and the result is 00000000.
                        if (!isModule && modCrc.Length > 0)
                        {
                            sb.AppendLine(lineTrim);
                            startAppend = true;
                        }
                    }
                }
                else if (!String.IsNullOrEmpty(lineTrim) && lineTrim.Length > 0)
                {
                    sb.AppendLine(lineTrim);
                }
            }

            if (isModule)
            {
                if (addIdFromModuleHeader)
                {
                    // Appended even when no mId line was found, as "mId = ", so the module id is
                    // part of the CRC.
                    sb.AppendLine("mId = " + modId);
                }
            }

            String calcModCrc = "00000000";
            String textToCheck = sb.ToString();

            if (textToCheck.Length > 0)
            {
                UTF8Encoding encoding = new UTF8Encoding();
                Byte[] utf8_bytes = encoding.GetBytes(textToCheck);
                ulong crcNum = tool.crctablefast(utf8_bytes);
                // X0 gives hex without zero padding, e.g. 0x00A995DB becomes A995DB.
                calcModCrc = crcNum.ToString("X0").ToUpper();
            }

            return calcModCrc;
        }
    }
}
