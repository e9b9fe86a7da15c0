/*
 * Brings an existing ini file in line with a default ini that is read from a stream. Sections and
 * keys that the defaults lack are removed from the file, and keys that the defaults have but the
 * file lacks are written with their default values. Both sides are read through IniLoader for
 * listing and lookup, while every change goes through IniFile on the file path. Names are compared
 * case-insensitively by upper-casing both sides. When the file does not exist, nothing is changed
 * and the default stream is never read.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace RocketLauncher.UI.Ini
{
    public class IniFixer
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// ignoreSectionNames is compared with the upper-cased section name, so its entries must be
        /// upper case to protect a section. With "CUSTOM" in the list, a [Custom] section missing
        /// from the defaults is kept; with "Custom" it is removed. IniLoader's parser reads the
        /// default stream to the end and closes it.
        /// </summary>
        public void fixIniFile(string iniFileToFix, Stream defaultIniStream, List<string> ignoreSectionNames = null)
        {
            logger.Debug("Fixing ini File '" + iniFileToFix + "'");

            int totalSectionsDeleted = 0;
            int totalKeysDeleted = 0;
            int totalKeysAdded = 0;

            if (File.Exists(iniFileToFix))
            {
                logger.Debug("ini File '" + iniFileToFix + "' exists");
                //load defaults
                IniLoader iniDefault = new IniLoader(defaultIniStream);

                //load current file
                IniLoader iniCurrent = new IniLoader(iniFileToFix);
                // iniCurrent is a snapshot taken before any write, and all edits go through
                // iniCurrentFile. Later key listings from iniCurrent therefore still show the file
                // as it was before the deletions.
                IniFile iniCurrentFile = new IniFile(iniFileToFix);

                List<string> defaultSections = iniDefault.ListSections();
                List<string> currentSections = iniCurrent.ListSections();

                List<string> defaultSectionsUpper = new List<string>();
                foreach (string section in defaultSections)
                {
                    defaultSectionsUpper.Add(section.ToUpper());
                }

                //compare all sections
                foreach (string section in currentSections)
                {
                    //Delete sections that don't exist anymore on the default ini
                    if (!defaultSectionsUpper.Contains(section.ToUpper()))
                    {
                        // The section is written with a null key and value, and the call is
                        // counted as a section deletion. Its keys are not added to
                        // totalKeysDeleted.
                        if (ignoreSectionNames == null || !ignoreSectionNames.Contains(section.ToUpper()))
                        {
                            iniCurrentFile.IniWriteValue(section, null, null);
                            totalSectionsDeleted++;
                            logger.Debug("Deleted section '" + section + "'");
                        }
                    }
                    else
                    {
                        // Keys are compared only for sections found on both sides; a section the
                        // defaults lack was handled as a whole above.
                        List<string> defaultKeys = iniDefault.ListKeys(section);
                        List<string> currentKeys = iniCurrent.ListKeys(section);

                        List<string> defaultKeysUpper = new List<string>();
                        foreach (string key in defaultKeys)
                        {
                            defaultKeysUpper.Add(key.ToUpper());
                        }

                        foreach (string key in currentKeys)
                        {
                            //Delete keys that don't exist anymore on the default ini
                            if (!defaultKeysUpper.Contains(key.ToUpper()))
                            {
                                iniCurrentFile.IniWriteValue(section, key, null);
                                totalKeysDeleted++;
                                logger.Debug("Deleted key '" + key + "' on section '" + section + "'");
                            }

                        }
                    }
                }

                //Add Missing values
                foreach (string section in defaultSections)
                {

                    // For a section that exists only in the defaults, ListKeys on the current
                    // loader returns an empty list, so every default key of that section is added.
                    List<string> defaultKeys = iniDefault.ListKeys(section);
                    List<string> currentKeys = iniCurrent.ListKeys(section);

                    List<string> currentKeysUpper = new List<string>();
                    foreach (string key in currentKeys)
                    {
                        currentKeysUpper.Add(key.ToUpper());
                    }

                    foreach (string key in defaultKeys)
                    {
                        if (!currentKeysUpper.Contains(key.ToUpper()))
                        {
                            // The key came from the default listing, so the null fallback is never
                            // used. A default line without '=' yields an empty value.
                            String tempvalue = iniDefault.GetIniValue(section, key, null);
                            iniCurrentFile.IniWriteValue(section, key, tempvalue);
                            logger.Debug("Added value '" + tempvalue + "' for key '" + key + "' on section '" + section + "'");
                            totalKeysAdded++;
                        }
                    }
                }


                logger.Debug("ini File '" + iniFileToFix + "' fixed (" + totalSectionsDeleted + " Sections Deleted / " + totalKeysDeleted + " Keys Deleted / " + totalKeysAdded + " Keys Added)");
            }
            else
            {
                logger.Debug("ini File '" + iniFileToFix + "' doesn't exist");
            }
        }
    }
}
