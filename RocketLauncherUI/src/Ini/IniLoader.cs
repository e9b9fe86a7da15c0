/*
 * Parses ini text from a file path or a stream into an in-memory map of sections to key/value
 * pairs, with lookups that ignore case. Both constructors hand a StreamReader to initParser, which
 * closes it when done, and refresh reparses the stored path. Duplicated sections and keys are
 * logged and reported to the warning bucket, and the first value of a repeated key is kept. Reads
 * and listings query only the map, and SetIniValue changes only the map, never the source.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace RocketLauncher.UI.Ini
{
    public class IniLoader
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string iniFilePath;
        /// <summary>
        /// Outer keys are section names and inner keys are setting names. Both dictionaries use a
        /// case-insensitive comparer, so "[General]" and "[GENERAL]" name the same section.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> ini_data = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Holds the names of sections seen more than once. The parser checks it so that keys
        /// repeated inside an already reported duplicate section raise no second warning.
        /// </summary>
        private List<string> dupeSections = new List<string>();

        /// <summary>
        /// If the file is missing, nothing is parsed and the loader stays empty. The path is still
        /// kept, so refresh can load the file later.
        /// </summary>
        public IniLoader(string iniPath)
        {
            StreamReader reader = null;
            iniFilePath = iniPath;
            if (File.Exists(iniPath))
            {
                reader = new StreamReader(iniPath);
                initParser(reader);
            }
        }

        /// <summary>
        /// No path is stored, so refresh throws on a loader built this way. The stream is closed
        /// together with the reader after parsing.
        /// </summary>
        public IniLoader(Stream iniStream)
        {
            StreamReader reader = new StreamReader(iniStream);

            initParser(reader);
        }

        /// <summary>
        /// Both collections are cleared before reparsing, so stale sections and duplicate marks do
        /// not survive. If the file has disappeared, the old data is left as it was.
        /// </summary>
        public void refresh()
        {

            if (iniFilePath == null)
            {
                throw new Exception("Ini File Path isn't set");
            }

            if (File.Exists(iniFilePath))
            {
                //Clear current data
                ini_data.Clear();
                dupeSections.Clear();
                //Reload data
                StreamReader reader = new StreamReader(iniFilePath);
                initParser(reader);
            }
        }

        private void initParser(StreamReader reader)
        {
            string line = null;
            string section = null;
            Dictionary<string, string> iniSection = null;

            try
            {
                line = reader.ReadLine();

                for (; line != null; line = reader.ReadLine())
                {
                    line = line.Trim();

                    if (line != "")
                    {
                        if (line.StartsWith("[") && line.EndsWith("]"))
                        {
                            // The name between the brackets is not trimmed: "[ Main ]" gives "
                            // Main ", and "[]" gives an empty name.
                            section = line.Substring(1, line.Length - 2);
                            if (!ini_data.ContainsKey(section))
                            {
                                iniSection = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                                ini_data.Add(section, iniSection);
                            }
                            else
                            {
                                // The repeated header does not start a fresh dictionary, so its
                                // keys merge into the first one and collide as duplicates there.
                                dupeSections.Add(section);
                                // Keys of the repeated section join the first one of that name.
                                iniSection = ini_data[section];
                                String filetext = (iniFilePath != null && iniFilePath.Length > 0) ? "(" + iniFilePath + ")" : "";
                                String text = "Section " + section + " is duplicated on the ini file " + filetext;
                                logger.Error(text);
                                Util.WarningBucket.getInstance().addWarning(text);
                            }
                        }
                        else if (line.StartsWith("#") || line.StartsWith(";"))
                        {
                            // This is a comment line.
                            continue;
                        }
                        else
                        {
                            // This might be a valid setting.
                            string[] keyPair = line.Split(new char[] { '=' }, 2);

                            // Settings that appear before any section header go into a section
                            // named ROOT. This branch runs at most once per parse because section
                            // is no longer null afterwards, so a later [ROOT] header is treated as
                            // a duplicate and merged.
                            if (section == null)
                            {
                                //This is an ini without a section so we'll use ROOT
                                section = "ROOT";
                                iniSection = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                                ini_data.Add(section, iniSection);

                            }

                            string value = "";
                            // Split keeps at most two parts, cut at the first '=', and neither
                            // part is trimmed. "Size = 10" gives key "Size " and value " 10",
                            // "a=b=c" gives key "a" and value "b=c", and "flag" gives key "flag"
                            // with an empty value.
                            string key = keyPair[0];
                            if (keyPair.Length > 1) value = keyPair[1];

                            if (!iniSection.ContainsKey(key))
                            {
                                iniSection.Add(key, value);
                            }
                            else
                            {
                                // On a repeated key the first value stays.
                                if (!dupeSections.Contains(section))
                                {
                                    String filetext = (iniFilePath != null && iniFilePath.Length > 0) ? "(" + iniFilePath + ")" : "";
                                    String text = "Section/Key pair " + section + "/" + key + " is duplicated on the ini file " + filetext;
                                    logger.Error(text);
                                    Util.WarningBucket.getInstance().addWarning(text);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message, e);
                throw e;
            }
            finally
            {
                // Closing the StreamReader also closes the file or stream beneath it. This runs
                // whether parsing succeeded or threw.
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Returns defaultValue when the section or the key is absent; both lookups ignore case.
        /// </summary>
        public string GetIniValue(string section, string key, string defaultValue = null)
        {
            string returnvalue = defaultValue;

            if (ini_data.ContainsKey(section))
            {
                // get a reference
                Dictionary<string, string> _section = ini_data[section];
                if (_section.ContainsKey(key))
                {
                    returnvalue = _section[key];
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Creates the section when it is missing and overwrites an existing key. Nothing is
        /// written back to the file or stream.
        /// </summary>
        public void SetIniValue(string section, string key, string value)
        {
            Dictionary<string, string> _section;
            if (ini_data.ContainsKey(section))
            {
                // get a ref to the existing dictionary
                _section = ini_data[section];
                if (_section.ContainsKey(key))
                {
                    _section[key] = value;
                }
                else
                {
                    _section.Add(key, value);
                }
            }
            else
            {
                // Create a new dictionary
                _section = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                _section.Add(key, value);
                ini_data.Add(section, _section);
            }
        }

        public List<string> ListSections()
        {
            // ToList returns a new list, so callers can change it without touching the loader.
            return ini_data.Keys.ToList();
        }

        public List<String> ListKeys(string section) {
            List<String> returnValue = new List<string>();
            // An unknown section gives an empty list rather than null. IniFixer relies on this for
            // sections present on only one side.
            if (ini_data.ContainsKey(section))
            {
                returnValue = ini_data[section].Keys.ToList();
            }

            return returnValue;
        }

    }
}
