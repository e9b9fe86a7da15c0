using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using log4net;
using System.Reflection;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// Wrapper over the Windows profile-string functions. Nothing is cached here, and each call
    /// goes to the file at path.
    /// </summary>
    public class IniFile
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string path;

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileSection(string lpAppName, byte[] lpszReturnBuffer, int nSize, string lpFileName);

        public IniFile(string INIPath)
        {
            path = INIPath;
            logger.Debug("Loading INI File " + INIPath);
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            // /When this function is called with a a null value, it will delete the section, or the key if exists.
            // https://msdn.microsoft.com/en-us/library/windows/desktop/ms725379(v=vs.85).aspx
            bool fileExists = System.IO.File.Exists(path);
            // When the file does not exist, deletes (null key or value) are skipped so that no
            // file is created just to remove something. A write with both key and value creates
            // the file.
            if (fileExists || (Key != null && Value != null))
            {
                if (Value == null)
                {
                    // Value is null, so we should delete only the key if it exists otherwise a blank value will be written on the ini.
                    List<string> keys = GetKeys(Section);
                    // Removing the last remaining key drops the whole section, so no empty header
                    // is left behind. Key names are matched without regard to case.
                    if (keys.Count == 1 && keys.Contains(Key, StringComparer.InvariantCultureIgnoreCase))
                    {
                        // The only key is trying to be deleted, delete section.
                        WritePrivateProfileString(Section, null, null, path);
                    }
                    else
                    {
                        WritePrivateProfileString(Section, Key, Value, path);
                    }
                }
                else
                {
                    WritePrivateProfileString(Section, Key, Value, path);                    
                }
            }
        }

        public string IniReadValue(string Section, string Key)
        {
            // Values longer than 1999 characters are cut off by this buffer. A missing section or
            // key returns "".
            StringBuilder temp = new StringBuilder(2000);
            var i = GetPrivateProfileString(Section, Key, "", temp, 2000, path);
            return temp.ToString();
        }

        /// <summary>
        /// Writes only when the stored text differs. A null Value always compares as different, so
        /// it always reaches IniWriteValue as a delete.
        /// </summary>
        public void IniUpdateValue(string Section, string Key, string Value)
        {
            string actual = IniReadValue(Section, Key);
            if (actual.CompareTo(Value) != 0)
                IniWriteValue(Section, Key, Value);
        }

        public List<string> GetKeys(string section)
        {
            byte[] buffer = new byte[16384];
            var i = GetPrivateProfileSection(section, buffer, buffer.Length / sizeof(char), path);
            // CharSet.Unicode calls the wide version of the API, which fills the buffer with
            // UTF-16 text.
            string content = Encoding.Unicode.GetString(buffer); // No idea why this encoding vs Default works as it does, but it works for me.
            // The buffer holds "A=1\0B=\0\0" followed by zero padding. Trimming the NULs and
            // splitting gives "A=1" and "B=", which yield the keys A and B.
            string[] lines = content.Trim('\0').Split('\0');
            List<string> keys = new List<string>();
            foreach (var line in lines)
            {
                if (line.Contains("="))
                {
                    // Keep in mind that GetPrivateProfileSection drops ini comments (lines that start with ';' or '#') because
                    // there is no way to have the default windows ini parsing methods return them to us. This also handles
                    // blank values and lines that may not be formated correctly such as "Key="
                    keys.Add(line.Substring(0, line.IndexOf("=")));
                }
            }
            // Empty when the section is missing.
            return keys;
        }
    }
}
