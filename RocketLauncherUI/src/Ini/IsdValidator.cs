/*
 * Checks a module's INI files against the schema of the ISD file that sits next to the module
 * file, and answers questions about which systems that schema covers. The constructor derives the
 * ISD path from the module's file name and loads the schema once into a field that every other
 * method reads, so an absent ISD file leaves it null. The lookup methods walk the schema's INI and
 * section nodes and turn the %SYSTEMNAME% placeholder into system names, taken from the module's
 * supported systems or from the node's own list. validateInis opens each matching INI file from
 * disk, checks its sections, keys and values, and collects readable error messages rather than
 * stopping at the first bad entry. The name "GLOBAL" stands for no particular system, both in the
 * lookup by system and in validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RocketLauncher.UI.Entity;
using System.IO;
using System.Xml;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// Class that deals with ISD files
    /// </summary>
    public class IsdValidator
    {
        /// <summary>
        /// Module whose file name locates the ISD and whose supported systems expand %SYSTEMNAME%
        /// in the lookups and in validation.
        /// </summary>
        private Module module;
        /// <summary>
        /// Parsed ISD content. It is null when no ISD file was found at construction; IsdExists
        /// reports this, and most lookups then return null or an empty list.
        /// </summary>
        private INISCHEMA schema;

        // Path to the ISD file
        public string isdPath { get; private set; }

        /// <summary>
        /// Loader used once, in the constructor, to read the ISD file into schema.
        /// </summary>
        private ISDLoader loader = new ISDLoader();

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="module">Module associated with the ISD file if there is one</param>
        public IsdValidator(Module module)
        {
            this.module = module;

            // Creating ISD file path from the module
            FileInfo f = new FileInfo(module.filename);
            string directory = f.DirectoryName;
            // The ISD path is the module file's path with its last extension replaced by ".isd".
            // For example, "Mod\Foo.ahk" gives "Mod\Foo.isd" and "Foo.v2.ahk" gives "Foo.v2.isd".
            // The module must have a file name, since FileInfo throws on null.
            isdPath = directory + "\\" + f.Name.Substring(0, f.Name.Length - f.Extension.Length) + ".isd";

            // If the file exists, we loads it.
            if (File.Exists(isdPath))
            {
                // Loading happens only here, so later edits to the ISD file are not seen by this
                // instance. When the file is absent, schema stays null.
                schema = loader.loadISDFile(isdPath, true);
            }
        }

        /// <summary>
        /// Check if the ISD file exists
        /// </summary>
        /// <returns>Return True or False</returns>
        public bool IsdExists()
        {
            // True only when the ISD file existed at construction and the loader returned a
            // schema. getIniFileForSystem and validateInis read the schema without testing it, so
            // they need this to be true first.
            return schema != null;
        }

        /// <summary>
        /// Return the "general ini" part of the ISD file (i.e. the part that deals with inis that have ISD/InType of "Module".
        /// </summary>
        /// <returns>Returns the INISCHEMAINIFILE node or null if it is missing</returns>
        public INISCHEMAINIFILE getGeneralIni()
        {
            // Stays null when there is no schema or when no INI node qualifies.
            INISCHEMAINIFILE result = null;

            if (schema != null)
            {
                foreach (INISCHEMAINIFILE ini in schema.INIFILES)
                {
                    string iniName = ini.name;
                    string iniTypeStr = ini.INITYPE.ToString();
                    // Enum values are compared by their names. The first INI node typed Module or
                    // None wins, so when there are several such nodes, only the earliest in the
                    // ISD is returned.
                    if (iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.Module.ToString()) || iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.None.ToString()))
                    {
                        result = ini;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Check if an INI file node contains ROM specfici sections
        /// </summary>
        /// <param name="generalIni">Ini Node to check</param>
        /// <returns>Retruns True or False</returns>
        public bool hasRomSpecificSettings(INISCHEMAINIFILE generalIni)
        {
            bool result = false;

            // Only the schema is tested for null here. The passed node must itself be non-null,
            // such as the one getGeneralIni returns when the ISD has a module-level INI, or
            // iterating its sections throws.
            if (schema != null)
            {
                foreach (INISCHEMAINIFILESECTION section in generalIni.SECTIONS)
                {
                    string sectionName = section.name;
                    bool required = section.required;
                    string sectionType = section.SECTIONTYPE.ToString();
                    // Stops at the first section typed Rom. The section's name plays no part in
                    // the answer.
                    if (sectionType.Equals(INISCHEMAINIFILESECTIONSECTIONTYPE.Rom.ToString()))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Get a list of systems that have specific section parts in an ini node. If the System name can be every system, every supported system will be added to the result.
        /// </summary>
        /// <param name="generalIni">Ini Node to look into</param>
        /// <returns>Return a list of system names found</returns>
        public List<string> getSystemsWithSpecificSectionsInGeneralIni(INISCHEMAINIFILE generalIni)
        {
            // Collects system names in order of first appearance. Unlike
            // getSystemsWithSpecificInis, the result is not sorted.
            List<string> systemsFound = new List<string>();

            if (schema != null)
            {
                foreach (INISCHEMAINIFILESECTION section in generalIni.SECTIONS)
                {
                    string sectionName = section.name;
                    bool required = section.required;
                    string sectionType = section.SECTIONTYPE.ToString();
                    // Only sections typed System contribute; sections of the other types are
                    // ignored.
                    if (sectionType.Equals(INISCHEMAINIFILESECTIONSECTIONTYPE.System.ToString()))
                    {
                        // The placeholder is matched after trimming and upper-casing, so "
                        // %systemname% " also counts. It stands for every system the module
                        // supports: supported systems [A, B] with sections "%SYSTEMNAME%" and "C"
                        // give [A, B, C].
                        if (sectionName.Trim().ToUpper().CompareTo("%SYSTEMNAME%") == 0)
                        {
                            foreach (string s in this.module.supported_systems)
                            {
                                if (!systemsFound.Contains(s))
                                {
                                    systemsFound.Add(s);
                                }
                            }
                        }
                        else
                        {
                            // Literal section names are added as written, without trimming.
                            // Duplicates are found with the list's case-sensitive Contains, so "A"
                            // and "a" both end up in the result.
                            if (!systemsFound.Contains(sectionName))
                            {
                                systemsFound.Add(sectionName);
                            }
                        }
                    }
                }
            }

            // Empty when there is no schema or when the node has no System-typed section.
            return systemsFound;
        }

        /// <summary>
        /// Get a list of systems that have specific INIs
        /// </summary>
        /// <param name="currentSystem">Current system</param>
        /// <returns>Return a list of system names found</returns>
        public List<string> getSystemsWithSpecificInis(string currentSystem)
        {
            // Unlike the section-based lookup above, this one looks at whole INI nodes typed
            // System and returns a sorted list.
            List<string> systemsFound = new List<string>();

            if (schema != null)
            {
                foreach (INISCHEMAINIFILE ini in schema.INIFILES)
                {
                    string iniName = ini.name;
                    string iniTypeStr = ini.INITYPE.ToString();
                    if (iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.System.ToString()))
                    {
                        // A %SYSTEMNAME% INI node either names the systems it applies to in
                        // SYSTEMS or, when it has no list, applies to every supported system.
                        if (iniName.Trim().ToUpper().CompareTo("%SYSTEMNAME%") == 0)
                        {
                            if (ini.SYSTEMS != null && ini.SYSTEMS.Count() > 0)
                            {
                                foreach (string s in ini.SYSTEMS)
                                {
                                    // With a SYSTEMS list, only systems the module also supports
                                    // are kept. For example, SYSTEMS [A, X] with supported [A, B]
                                    // gives [A].
                                    if (this.module.supported_systems.Contains(s) && !systemsFound.Contains(s))
                                    {
                                        systemsFound.Add(s);
                                    }
                                }
                            }
                            else
                            {
                                // Without a list, every supported system is taken.
                                foreach (string s in this.module.supported_systems)
                                {
                                    if (!systemsFound.Contains(s))
                                    {
                                        systemsFound.Add(s);
                                    }
                                }

                                // The current system is added too, even if the module does not
                                // support it, unless it is null or exactly "GLOBAL". This
                                // comparison is case-sensitive, so "global" would be added. For
                                // example, supported [B, A] with currentSystem "C" gives [A, B, C]
                                // after the sort.
                                if (currentSystem != null && currentSystem.CompareTo("GLOBAL") != 0 && !systemsFound.Contains(currentSystem))
                                {
                                    systemsFound.Add(currentSystem);
                                }
                            }
                        }
                        else
                        {
                            // A node named after a concrete system adds that name as written,
                            // without checking it against the module's supported systems.
                            if (!systemsFound.Contains(iniName))
                            {
                                systemsFound.Add(iniName);
                            }
                        }
                    }
                }
            }

            // List<string>.Sort uses the default string comparer, which is culture-sensitive, so
            // mixed-case or accented names may not come out in ordinal order.
            systemsFound.Sort();

            return systemsFound;
        }

        /// <summary>
        /// Get the Ini node for a system name
        /// </summary>
        /// <param name="systemName">System name to look for</param>
        /// <returns>Return the INI node or null if it is missing</returns>
        public INISCHEMAINIFILE getIniFileForSystem(string systemName)
        {
            // "GLOBAL" in any case is turned into null, which selects the module-level INI instead
            // of a system one.
            if (systemName != null && systemName.ToUpper().CompareTo("GLOBAL") == 0) systemName = null;

            INISCHEMAINIFILE result = null;
            // schema is read here without a null test, so this method needs IsdExists to be true.
            foreach (INISCHEMAINIFILE ini in schema.INIFILES)
            {
                string iniName = ini.name;
                string iniTypeStr = ini.INITYPE.ToString();

                if (systemName == null)
                {
                    // With no system, the first INI node typed Module or None is returned, which
                    // is the same node getGeneralIni picks.
                    if (iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.Module.ToString()) || iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.None.ToString()))
                    {
                        result = ini;
                        break;
                    }
                }
                else
                {
                    // Only System-typed nodes can match a concrete system.
                    if (iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.System.ToString()) && systemName != null)
                    {
                        // The placeholder is compared trimmed and upper-cased, as in the lookups
                        // above.
                        if (iniName.Trim().ToUpper().CompareTo("%SYSTEMNAME%") == 0)
                        {
                            if (ini.SYSTEMS != null && ini.SYSTEMS.Count() > 0)
                            {
                                List<string> systems = new List<string>();
                                systems.AddRange(ini.SYSTEMS);

                                // A listed system name matches ignoring case and ends the search
                                // at once.
                                if (systems.Contains(systemName, StringComparer.InvariantCultureIgnoreCase))
                                {
                                    result = ini;
                                    break;
                                }
                                else
                                {
                                    // A %SYSTEMNAME% node whose list lacks the system is still
                                    // kept as a fallback, but the search goes on. A later
                                    // exact-name or listed match replaces it, and so does a later
                                    // %SYSTEMNAME% node. For example, nodes [A: %SYSTEMNAME%
                                    // listing X, B: named "Y"] give B for "y" and A for "Z".
                                    result = ini;
                                }
                            }
                            else
                            {
                                // A %SYSTEMNAME% node with no list applies to any system. It
                                // becomes the candidate without ending the search, so a node named
                                // after the system still wins if it comes later.
                                result = ini;
                            }
                        }
                        else if (iniName.Trim().ToUpper().CompareTo(systemName.Trim().ToUpper()) == 0)
                        {
                            // Both the node name and the system are trimmed and upper-cased before
                            // comparing, and a match ends the search.
                            result = ini;
                            break;
                        }
                    }
                }
            }

            // For a concrete system, the result is null only when no System-typed node is either
            // %SYSTEMNAME% or named after that system.
            return result;
        }

        /// <summary>
        /// Validate ini files
        /// </summary>
        /// <param name="systemName">System name to check</param>
        /// <param name="errors">List of errors found while validating (output)</param>
        /// <returns>Return True if everything passes validation</returns>
        public bool validateInis(string systemName, out List<string> errors)
        {
            // The list is created before any check, so a caller gets an empty, non-null list when
            // validation passes.
            errors = new List<string>();

            // As in getIniFileForSystem, "GLOBAL" in any case means no system. System-typed INI
            // nodes are then skipped below, and %SYSTEMNAME% sections expand to all supported
            // systems.
            if (systemName != null && systemName.ToUpper().CompareTo("GLOBAL") == 0) systemName = null;

            // INI files are looked up in the ISD file's folder, which is also the module's folder.
            FileInfo f = new FileInfo(isdPath);
            string directory = f.DirectoryName;

            INISCHEMAINIFILE[] iniList = schema.INIFILES;
            // The launcher folder from the UI settings is the default base for relative paths in
            // keys without BASEPATH. A relative setting is first resolved against the application
            // directory.
            string rlPath = BaseWindow.RLUIini.rlfolder;
            if (FileUtils.isRelativePath(rlPath))
            {
                rlPath = FileUtils.getFullPathFromRelative(FileUtils.getApplicationDirectory(), rlPath);
            }

            foreach (INISCHEMAINIFILE ini in iniList)
            {
                string iniName = ini.name;
                string iniTypeStr = ini.INITYPE.ToString();

                // INI nodes typed Module or None are validated for every call; System-typed ones
                // only when a concrete system was given.
                if (iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.Module.ToString())
                        || iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.None.ToString())
                        || (iniTypeStr.Equals(INISCHEMAINIFILEINITYPE.System.ToString()) && systemName != null))
                {
                    // Placeholder names are matched trimmed and upper-cased; any other name is
                    // used as written to build the file name.
                    if (iniName.Trim().ToUpper().CompareTo("%MODULENAME%") == 0)
                    {
                        // %MODULENAME% becomes the ISD file's base name, which the constructor
                        // took from the module file, so "Foo.isd" leads to a check of "Foo.ini".
                        iniName = f.Name.Substring(0, f.Name.Length - f.Extension.Length);
                    }
                    else if (iniName.Trim().ToUpper().CompareTo("%SYSTEMNAME%") == 0)
                    {
                        // %SYSTEMNAME% becomes the system name when SYSTEMS is empty or lists it
                        // (ignoring case). Otherwise the ini is not one of this system's and is
                        // skipped.
                        if (ini.SYSTEMS != null && ini.SYSTEMS.Count() > 0)
                        {
                            List<string> systems = new List<string>();
                            systems.AddRange(ini.SYSTEMS);

                            if (systems.Contains(systemName, StringComparer.InvariantCultureIgnoreCase))
                                iniName = systemName;
                            else
                                continue;
                        }
                        else
                        {
                            iniName = systemName;
                        }
                    }

                    bool iniRequired = ini.required;

                    // The INI path is the ISD folder plus the resolved name; for example, system
                    // "A" gives "A.ini" in that folder.
                    string iniPath = directory + "\\" + iniName + ".ini";
                    // A missing required INI adds one error and nothing more, while a missing
                    // optional INI is skipped without any message.
                    if (iniRequired && !File.Exists(iniPath))
                    {
                        errors.Add("Ini File " + iniName + ".ini is missing");
                    }
                    else if (File.Exists(iniPath))
                    {
                        INISCHEMAINIFILESECTION[] sections = ini.SECTIONS;

                        // Ini parser used to get section and keys list faster
                        IniParser iniParser = new IniParser(iniPath);

                        // File of the INI to get the right values for each key
                        IniFile iniFileObj = new IniFile(iniPath);

                        // Section names from the file are trimmed and upper-cased once, so the
                        // section lookups below ignore case and surrounding spaces.
                        string[] iniSectionsArray = iniParser.EnumSections();
                        List<string> iniSectionsList = new List<string>();
                        foreach (string sn in iniSectionsArray)
                        {
                            iniSectionsList.Add(sn.ToUpper().Trim());
                        }

                        // These flags are set only for %ROMNAME% sections further down.
                        bool hasIndeterminate = false;
                        bool hasOneAtLeast = false;

                        foreach (INISCHEMAINIFILESECTION section in sections)
                        {
                            string sectionName = section.name;
                            bool sectionRequired = section.required;
                            string sectionType = section.SECTIONTYPE.ToString();

                            List<string> sectionsToProcess = new List<string>();

                            // A %SYSTEMNAME% section is checked once per system: for every
                            // supported system when no system was given, or for the given system
                            // only. For example, supported [A, B] with no system means sections
                            // "A" and "B" are both looked for.
                            if (sectionName.Trim().ToUpper().CompareTo("%SYSTEMNAME%") == 0)
                            {
                                if (systemName == null)
                                {
                                    foreach (string sys in module.supported_systems)
                                    {
                                        sectionsToProcess.Add(sys);
                                    }
                                }
                                else
                                {
                                    sectionsToProcess.Add(systemName);
                                }
                            }
                            else
                            {
                                sectionsToProcess.Add(sectionName);
                            }

                            foreach (string sectionNameToProcess in sectionsToProcess)
                            {
                                // The section's declared group names, rebuilt for each expanded
                                // section name.
                                List<string> groups = new List<string>();
                                if (section.GROUPS != null && section.GROUPS.Count() > 0)
                                {
                                    foreach (INISCHEMAINIFILESECTIONGROUP group in section.GROUPS)
                                    {
                                        groups.Add(group.name);
                                    }
                                }

                                // Each key's group must be one the section declares, compared
                                // exactly. This test runs for every expanded section name, even
                                // when the section is absent from the file, so one bad key can add
                                // the same message once per system.
                                foreach (INISCHEMAINIFILESECTIONKEY key in section.KEYS)
                                {
                                    string keyGroup = key.group != null ? key.group.ToString() : null;

                                    if (keyGroup != null && !groups.Contains(keyGroup))
                                    {
                                        errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + " is referencing an invalid group : " + keyGroup);
                                    }
                                }

                                // Sections named %ROMNAME% hold per-ROM settings and are not
                                // looked for in this file; they go to the else branch at the end.
                                if (sectionNameToProcess.Trim().ToUpper().CompareTo("%ROMNAME%") != 0)
                                {
                                    // Section names are compared trimmed and upper-cased. An
                                    // optional section that is absent is skipped with its keys.
                                    bool sectionFound = iniSectionsList.Contains(sectionNameToProcess.Trim().ToUpper());
                                    // A missing required section adds one error, and its keys are
                                    // not checked.
                                    if (sectionRequired && !sectionFound)
                                    {
                                        errors.Add("Ini File " + iniName + ".ini is missing a section named " + sectionNameToProcess);
                                    }
                                    else if (sectionFound)
                                    {
                                        INISCHEMAINIFILESECTIONKEY[] keys = section.KEYS;
                                        // The section's key names are read with IniFile and then
                                        // trimmed and upper-cased, like the section names, so the
                                        // required-key tests ignore case.
                                        List<string> iniSectionKeysArray = iniFileObj.GetKeys(sectionNameToProcess);
                                        List<string> iniSectionKeysList = new List<string>();
                                        foreach (string sn in iniSectionKeysArray)
                                        {
                                            iniSectionKeysList.Add(sn.ToUpper().Trim());
                                        }
                                        foreach (INISCHEMAINIFILESECTIONKEY key in keys)
                                        {
                                            string keyName = key.name;
                                            bool keyRequired = key.required;
                                            // Only an explicit nullable="false" forbids empty
                                            // values.
                                            bool keyNullable = key.nullableSpecified ? key.nullable : true;


                                            // minLength and maxLength serve two purposes. They are
                                            // numeric bounds for Integer and Decimal keys, and
                                            // character-count bounds for Binary, HexaDecimal and
                                            // the string-like types. An absent attribute becomes
                                            // int.MinValue or int.MaxValue, so that side has no
                                            // limit. Bounds beyond the int range are cut to it
                                            // (Long keys read them again as Int64). A non-integer
                                            // attribute throws, and the exception leaves
                                            // validateInis.
                                            int keyMinLength = key.minLength != null ? (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, Int64.Parse(key.minLength))) : int.MinValue;
                                            // For example, minLength "3" with no maxLength gives
                                            // the range 3 to int.MaxValue, and a maxLength of
                                            // "5000000000" is cut to 2147483647.
                                            int keyMaxLength = key.maxLength != null ? (int)Math.Min(int.MaxValue, Math.Max(int.MinValue, Int64.Parse(key.maxLength))) : int.MaxValue;

                                            string keyType = key.KEYTYPE.ToString();
                                            // Without PATHTYPE the path type is "Any". That
                                            // matches neither Absolute nor Relative below, so the
                                            // path's form is not checked.
                                            string keyPathType = key.PATHTYPESpecified ? key.PATHTYPE.ToString() : "Any";
                                            // When BASEPATH is given, it replaces the launcher
                                            // folder as the base for relative paths.
                                            string keyBasePath = key.BASEPATH != null ? key.BASEPATH.ToString() : rlPath;

                                            object[] possibleValues = key.VALUES;
                                            List<string> possibleValuesList = new List<string>();
                                            string possibleValuesStr = "";

                                            if (possibleValues != null)
                                            {
                                                // Allowed values are gathered in ISD order. Each
                                                // entry is cast to VALUE, and the cast throws for
                                                // anything else.
                                                foreach (VALUE value in possibleValues)
                                                {
                                                    string possibleValue = value.Value;
                                                    possibleValuesList.Add(possibleValue);
                                                    possibleValuesStr += possibleValue + " / ";
                                                }
                                            }

                                            if (possibleValuesList.Count > 0)
                                            {
                                                // Cutting two characters from "a / b / " leaves "a /
                                                // b " for the error message.
                                                possibleValuesStr = possibleValuesStr.Substring(0, possibleValuesStr.Length - 2);
                                            }

                                            object[] fileExtensions = key.FILEEXTENSIONS;
                                            List<string> fileExtensionsList = new List<string>();
                                            string fileExtensionsStr = "";

                                            if (fileExtensions != null)
                                            {
                                                // Each extension entry is read as an XmlNode array,
                                                // and the first node's Value is the extension text,
                                                // such as "exe".
                                                foreach (XmlNode[] fileExtension in fileExtensions)
                                                {
                                                    string fileExt = fileExtension[0].Value;
                                                    fileExtensionsList.Add(fileExt);
                                                    fileExtensionsStr += fileExt + " / ";
                                                }
                                            }

                                            if (fileExtensionsList.Count > 0)
                                            {
                                                fileExtensionsStr = fileExtensionsStr.Substring(0, fileExtensionsStr.Length - 2);
                                            }

                                            // Key names are compared trimmed and upper-cased. A
                                            // missing optional key is skipped; a present key is
                                            // checked whether or not it is required.
                                            if (keyRequired && !iniSectionKeysList.Contains(keyName.Trim().ToUpper()))
                                            {
                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + " is missing a key named " + keyName);
                                            }
                                            else if (iniSectionKeysList.Contains(keyName.Trim().ToUpper()))
                                            {
                                                // The value is read using the key name as spelled in
                                                // the schema.
                                                string value = iniFileObj.IniReadValue(sectionNameToProcess, keyName);

                                                // An empty value on a non-nullable key stops further
                                                // checks for that key. An empty value on a nullable
                                                // key still goes through the allowed-value and type
                                                // checks, so an empty Integer value fails as "must
                                                // be an integer".
                                                if (!keyNullable && value.Length == 0)
                                                {
                                                    errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", key " + keyName + " cannot be empty");
                                                }
                                                else
                                                {
                                                    // Allowed values match exactly, with case and spaces
                                                    // significant. A value that matches still goes
                                                    // through the type checks below.
                                                    if (possibleValuesList.Count > 0 && !possibleValuesList.Contains(value))
                                                    {
                                                        errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", key " + keyName + " must be one of : " + possibleValuesStr);
                                                    }
                                                    else
                                                    {
                                                        // Specific check depending on Key type defined in the ISD file

                                                        if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Boolean.ToString()) == 0)
                                                        {
                                                            // Boolean

                                                            if (value.Trim().CompareTo("true") != 0 && value.Trim().CompareTo("false") != 0)
                                                            {
                                                                // Only lowercase "true" or "false" pass, after
                                                                // trimming; "True" or "1" produce this error.
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be true or false");
                                                            }
                                                        }
                                                        else if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Integer.ToString()) == 0)
                                                        {
                                                            // Integer

                                                            int valueInt = 0;
                                                            // TryParse uses the current culture and rejects
                                                            // values outside the int range, so "3000000000"
                                                            // reports "must be an integer" rather than a range
                                                            // error.
                                                            bool success = Int32.TryParse(value, out valueInt);
                                                            if (!success)
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be an integer");
                                                            }
                                                            else if (valueInt < keyMinLength || valueInt > keyMaxLength)
                                                            {
                                                                // For example, minLength "1", maxLength "10" and
                                                                // value "12" give "between 1 and 10". With neither
                                                                // bound set, any parsable int passes.
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName
                                                                        + " must be an integer between " + keyMinLength + " and " + keyMaxLength);
                                                            }
                                                        }
                                                        else if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Long.ToString()) == 0)
                                                        {
                                                            // Long

                                                            Int64 valueLong = 0;
                                                            // Long keys read the bounds again as Int64 without
                                                            // the int clamp, so a bound like "5000000000" is
                                                            // kept in full here.
                                                            Int64 minLength = key.minLength != null ? Int64.Parse(key.minLength) : Int64.MinValue;
                                                            Int64 maxLength = key.maxLength != null ? Int64.Parse(key.maxLength) : Int64.MaxValue;
                                                            bool success = Int64.TryParse(value, out valueLong);
                                                            if (!success)
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be a long");
                                                            }
                                                            else if (valueLong < minLength || valueLong > maxLength)
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName
                                                                        + " must be a long between " + minLength + " and " + maxLength);
                                                            }
                                                        }
                                                        else if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Decimal.ToString()) == 0)
                                                        {
                                                            // Decimal

                                                            decimal valueDecimal = (decimal)0;
                                                            // The value is parsed with the current culture, so
                                                            // the decimal separator depends on the machine's
                                                            // settings. It is then compared with the int-clamped
                                                            // bounds; for example, "2.5" passes bounds 1 to 3.
                                                            bool success = decimal.TryParse(value, out valueDecimal);
                                                            if (!success)
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be a decimal");
                                                            }
                                                            else if (valueDecimal < keyMinLength || valueDecimal > keyMaxLength)
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName
                                                                        + " must be an decimal between " + keyMinLength + " and " + keyMaxLength);
                                                            }
                                                        }
                                                        else if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.Binary.ToString()) == 0)
                                                        {
                                                            // Binary

                                                            bool error = false;
                                                            // Every character must be 0 or 1. An empty value
                                                            // passes this loop and is judged only by the length
                                                            // bounds.
                                                            for (int i = 0; i < value.Length; i++)
                                                            {
                                                                string str = value.Substring(i, 1);
                                                                if (str.CompareTo("0") != 0 && str.CompareTo("1") != 0)
                                                                {
                                                                    error = true;
                                                                    break;
                                                                }
                                                            }

                                                            if (error)
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be binary");
                                                            }
                                                            else if (value.Length < keyMinLength || value.Length > keyMaxLength)
                                                            {
                                                                // The bounds here count digits; for example,
                                                                // minLength "8" rejects "101".
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName
                                                                        + " must be a binary with a length between " + keyMinLength + " and " + keyMaxLength);
                                                            }
                                                        }
                                                        else if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.HexaDecimal.ToString()) == 0)
                                                        {
                                                            // HexaDecimal

                                                            Int64 valueInt = 0;
                                                            // HexNumber accepts the digits 0-9, A-F and a-f with
                                                            // no "0x" prefix, and allows leading and trailing
                                                            // spaces. A value too large for 64 bits is reported
                                                            // as not hexadecimal.
                                                            bool success = Int64.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out valueInt);
                                                            if (!success)
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be hexadecimal");
                                                            }
                                                            else if (value.Length < keyMinLength || value.Length > keyMaxLength)
                                                            {
                                                                // The length test counts characters of the raw
                                                                // value, spaces included; for example, maxLength "4"
                                                                // rejects "1A2B3".
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName
                                                                        + " must be a hexadecimal with a length between " + keyMinLength + " and " + keyMaxLength);
                                                            }
                                                        }
                                                        else if (
                                                            keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FilePath.ToString()) == 0
                                                            || keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.URI.ToString()) == 0
                                                            || keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeTarget.ToString()) == 0
                                                            )
                                                        {
                                                            // File path

                                                            string fileRealPath = value;
                                                            string fileExt = "";
                                                            // The extension is the text after the last dot, so
                                                            // "game.exe" gives "exe", the form FILEEXTENSION holds
                                                            // (the editor's file filter puts "*." before it). A dot
                                                            // at index 0 gives no extension. Case must match exactly.
                                                            int dotIndex = value.LastIndexOf('.');
                                                            if (dotIndex > 0)
                                                            {
                                                                fileExt = value.Substring(dotIndex + 1);
                                                            }

                                                            // URI keys whose value starts, ignoring case, with
                                                            // either of the two listed schemes get no path or
                                                            // extension checks.
                                                            if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.URI.ToString()) == 0 && (value.ToUpper().StartsWith("HTTP://") || value.ToUpper().StartsWith("STEAM://")))
                                                            {

                                                            }
                                                            else
                                                            {

                                                                // The path checks form one else-if chain, so at most
                                                                // one of them acts. An Absolute key with a relative
                                                                // value, or a Relative key with an absolute value,
                                                                // is an error. A Relative key with a relative value
                                                                // is only resolved. The extension test is reached
                                                                // only for path type Any, or for an Absolute key
                                                                // holding an absolute path.
                                                                if (keyPathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Absolute.ToString()) == 0 && FileUtils.isRelativePath(value))
                                                                {
                                                                    errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be an absolute file path");
                                                                }
                                                                else if (keyPathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0 && !FileUtils.isRelativePath(value))
                                                                {
                                                                    errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be a relative file path");
                                                                }
                                                                else if (keyPathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0 && FileUtils.isRelativePath(value))
                                                                {
                                                                    // The value is resolved against BASEPATH or the
                                                                    // launcher folder. This branch ends the chain, so
                                                                    // the extension list is not applied to relative
                                                                    // values.
                                                                    fileRealPath = FileUtils.getFullPathFromRelative(keyBasePath, value);
                                                                }
                                                                else if (fileExtensionsList.Count > 0 && !fileExtensionsList.Contains(fileExt))
                                                                {
                                                                    // Extensions match exactly: a list holding "exe"
                                                                    // rejects "GAME.EXE" and any value without a dot.
                                                                    errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName
                                                                            + " must be a relative file path with the following file extensions : " + fileExtensionsStr);
                                                                }
                                                            }
                                                        }
                                                        else if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FolderPath.ToString()) == 0
                                                            || keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ExeStartIn.ToString()) == 0)
                                                        {
                                                            // Folder Path            

                                                            if (keyPathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Absolute.ToString()) == 0 && FileUtils.isRelativePath(value))
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be an absolute folder path");
                                                            }
                                                            else if (keyPathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0 && !FileUtils.isRelativePath(value))
                                                            {
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName + " must be a relative folder path");
                                                            }

                                                            // Folder keys follow the same absolute and relative
                                                            // rules as file keys but have no extension list. The
                                                            // two checks are separate ifs, but only one can hold
                                                            // for a given path type.
                                                            string fileRealPath = value;
                                                            if (keyPathType.CompareTo(INISCHEMAINIFILESECTIONKEYPATHTYPE.Relative.ToString()) == 0 && FileUtils.isRelativePath(value))
                                                            {
                                                                fileRealPath = FileUtils.getFullPathFromRelative(keyBasePath, value);
                                                            }
                                                        }
                                                        else if (keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.String.ToString()) == 0
                                                            || keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FileName.ToString()) == 0
                                                            || keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.FileNameNoExt.ToString()) == 0
                                                            || keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.WinTitle.ToString()) == 0
                                                            || keyType.CompareTo(INISCHEMAINIFILESECTIONKEYKEYTYPE.ProcessName.ToString()) == 0)
                                                        {
                                                            // String

                                                            if (value.Length < keyMinLength || value.Length > keyMaxLength)
                                                            {
                                                                // Length counts characters; for example, maxLength
                                                                // "8" rejects a nine-character value. Key types not
                                                                // named in this chain get no check beyond the empty
                                                                // and allowed-value tests.
                                                                errors.Add("Ini File " + iniName + ".ini / section " + sectionNameToProcess + ", value for the key " + keyName
                                                                        + " must be a string with a length between " + keyMinLength + " and " + keyMaxLength);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // If the section name is the indeterminate value
                                    hasOneAtLeast = sectionRequired ? true : hasIndeterminate;
                                    // A %ROMNAME% section adds no errors of its own and only sets
                                    // these flags.
                                    hasIndeterminate = true;
                                }
                            }
                        }
                    }
                }
            }

            // Returns true only when no check above added a message. An exception from parsing the
            // bounds or from file access leaves the method instead.
            return errors.Count == 0;
        }
    }
}
