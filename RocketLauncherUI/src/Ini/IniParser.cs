/*
 * Parses an INI file or stream into an in-memory table keyed by (section, key) and can write that
 * table back to disk. Parsing happens once, in the constructor. Section names are kept in file
 * order. Duplicate sections (compared without case) and duplicate keys are logged, and a warning
 * is added to the shared WarningBucket. The first value of a key wins. Lookups, edits and saves
 * all work on the table only. Saving rebuilds the whole file from it, so comments and the original
 * ordering are not kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using log4net;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    public class IniParser
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used as the Hashtable key. A struct's default equality compares both strings exactly, so
        /// "Emu_Path" and "emu_path" are different keys, and GetSetting must use the file's casing.
        /// </summary>
        private struct SectionPair
        {
            public String Section;
            public String Key;
        }

        private String iniFilePath;
        private Hashtable keyPairs = new Hashtable();
        /// <summary>
        /// Original-case names in file order. sectionsUpperCase runs in parallel so duplicates can
        /// be found without case. dupeSectionsUpperCase records sections already reported, so their
        /// repeated keys are not reported again.
        /// </summary>
        private ArrayList sections = new ArrayList();
        private ArrayList sectionsUpperCase = new ArrayList();
        private ArrayList dupeSectionsUpperCase = new ArrayList();

        public IniParser(String iniPath)
        {
            StreamReader iniFile = null;

            iniFilePath = iniPath;

            // A missing file leaves the parser empty rather than throwing.
            if (File.Exists(iniPath))
            {
                iniFile = new StreamReader(iniPath);
                initParser(iniFile);
            }
        }

        public IniParser(Stream iniStream)
        {
            StreamReader iniFile = new StreamReader(iniStream);
            initParser(iniFile);
        }

        private void addSections(String section)
        {
            sections.Add(section);
            sectionsUpperCase.Add(section.ToUpper());
        }

        private void initParser(StreamReader reader)
        {
            String line = null;
            String currentRoot = null;
            String[] keyPair = null;

            try
            {
                line = reader.ReadLine();
                while (line != null)
                {
                    // Because the whole line is trimmed, indented headers and comments are
                    // recognised. Keys and values are not trimmed on their own.
                    line = line.Trim();

                    if (line != "")
                    {
                        if (line.StartsWith("[") && line.EndsWith("]"))
                        {
                            // currentRoot is set even for a duplicate header. Keys under a
                            // repeated [MAME] merge into the first one. A differently cased [Mame]
                            // keeps its own keys under "Mame", but EnumSections does not return
                            // it.
                            currentRoot = line.Substring(1, line.Length - 2);

                            if (!sectionsUpperCase.Contains(currentRoot.ToUpper()))
                            {
                                addSections(currentRoot);
                            }
                            else
                            {
                                dupeSectionsUpperCase.Add(currentRoot.ToUpper());
                                String s_file_path = string.IsNullOrEmpty(iniFilePath) ? "" : "(" + iniFilePath + ")";
                                String s = "Section " + currentRoot + " is duplicated on the ini file " + s_file_path;
                                logger.Error(s);
                                WarningBucket.getInstance().addWarning(s);

                            }
                        }
                        else if (!(line.StartsWith("#") || line.StartsWith(";")))
                        {
                            // Splits at the first '=' only. "Params=a=b" gives key "Params" and
                            // value "a=b". "Key = V" gives "Key " and " V". A line without '='
                            // keeps a null value.
                            keyPair = line.Split(new char[] { '=' }, 2);

                            SectionPair sectionPair;
                            String value = null;

                            // Keys before any header are filed under the section "ROOT".
                            if (currentRoot == null)
                                currentRoot = "ROOT";

                            sectionPair.Section = currentRoot;
                            sectionPair.Key = keyPair[0];

                            if (keyPair.Length > 1)
                                value = keyPair[1];

                            // On a duplicate key the first value stays, and later ones are
                            // ignored.
                            if (!keyPairs.Contains(sectionPair))
                            {
                                keyPairs.Add(sectionPair, value);
                            }
                            else
                            {
                                // The warning is skipped for sections already reported as
                                // duplicated, since their repeated keys are expected.
                                if (!dupeSectionsUpperCase.Contains(currentRoot.ToUpper()))
                                {
                                    String s_file_path = string.IsNullOrEmpty(iniFilePath) ? "" : "(" + iniFilePath + ")";
                                    String s = "Section/Key pair " + sectionPair.Section + "/" + sectionPair.Key + " is duplicated on the ini file " + s_file_path;
                                    logger.Error(s);
                                    WarningBucket.getInstance().addWarning(s);

                                }
                            }
                        }
                    }

                    line = reader.ReadLine();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                throw ex;
            }
            finally
            {
                // Closing the reader also closes the stream given to the Stream constructor.
                if (reader != null)
                    reader.Close();
            }
        }

        public String GetSetting(String sectionName, String settingName)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName;
            sectionPair.Key = settingName;

            return (String)keyPairs[sectionPair];
        }


        public String[] EnumSection(String sectionName)
        {
            ArrayList tmpArray = new ArrayList();

            // Matches the section name exactly, with case. The order of the keys follows Hashtable
            // enumeration, not the file.
            foreach (SectionPair pair in keyPairs.Keys)
            {
                if (pair.Section == sectionName)
                    tmpArray.Add(pair.Key);
            }

            return (String[])tmpArray.ToArray(typeof(String));
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the internal list. It only reflects sections
        /// read from the file; AddSetting and DeleteSection leave it unchanged.
        /// </summary>
        public String[] EnumSections()
        {
            ArrayList tmpArray = new ArrayList();

            foreach (String s in sections)
                {
                    tmpArray.Add(s);
                }

            return (String[])tmpArray.ToArray(typeof(String));
        }

        public void AddSetting(String sectionName, String settingName, String settingValue)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName;
            sectionPair.Key = settingName;

            // An existing value is replaced. A null value is later saved as a bare key with no
            // '='.
            if (keyPairs.ContainsKey(sectionPair))
                keyPairs.Remove(sectionPair);

            keyPairs.Add(sectionPair, settingValue);
        }

        public void AddSetting(String sectionName, String settingName)
        {
            AddSetting(sectionName, settingName, null);
        }

        public void DeleteSetting(String sectionName, String settingName)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName;
            sectionPair.Key = settingName;

            if (keyPairs.ContainsKey(sectionPair))
                keyPairs.Remove(sectionPair);
        }

        public void DeleteSection(String sectionName)
        {
            // Matching pairs are collected first because a Hashtable cannot be modified while its
            // Keys are being enumerated.
            List<SectionPair> tmpArray = new List<SectionPair>();

            foreach (SectionPair pair in keyPairs.Keys)
            {
                if (pair.Section == sectionName)
                    tmpArray.Add(pair);
            }

            foreach (SectionPair pair in tmpArray)
            {
                if (keyPairs.ContainsKey(pair))
                    keyPairs.Remove(pair);
            }
        }

        public void SaveSettings(String newFilePath)
        {
            ArrayList sections = new ArrayList();
            String tmpValue = "";
            String strToSave = "";


            // Section order comes from Hashtable enumeration, so it can differ from the file.
            // Sections with no keys are not written, and keys read before any header get a [ROOT]
            // header.
            foreach (SectionPair sectionPair in keyPairs.Keys)
            {
                if (!sections.Contains(sectionPair.Section))
                    sections.Add(sectionPair.Section);
            }

            foreach (String section in sections)
            {
                strToSave += ("[" + section + "]\r\n");
                foreach (SectionPair sectionPair in keyPairs.Keys)
                {
                    if (sectionPair.Section == section)
                    {
                        tmpValue = (String)keyPairs[sectionPair];

                        // A null value writes the key alone, matching how a line without '=' was
                        // parsed.
                        if (tmpValue != null)
                            tmpValue = "=" + tmpValue;

                        strToSave += (sectionPair.Key + tmpValue + "\r\n");
                    }
                }
                strToSave += "\r\n";
            }

            try
            {
                TextWriter tw = new StreamWriter(newFilePath);
                tw.Write(strToSave);
                tw.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes back to the path given to the constructor. After the Stream constructor
        /// iniFilePath is null, so there is no path to write to.
        /// </summary>
        public void SaveSettings()
        {
            SaveSettings(iniFilePath);
        }
    }
}
