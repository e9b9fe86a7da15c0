/*
 * Scans a directory for "ahk" module scripts and keeps one Module per file in an observable list
 * and in a dictionary keyed by upper-cased full path, behind a lazily created single instance.
 * listModules runs LoadModule on every cached module, which uses ParseModuleFile to read the
 * header lines before StartModule(), checksum the trimmed body plus an id line, check the
 * companion .isd file and collect error text. With updateCRC set, ParseModuleFile also rewrites
 * the script's MCRC, iCRC and mId lines. After loading, modules are grouped by id in
 * modules_by_id, and duplicates are reported both to the shared WarningBucket and in each affected
 * Module's errors.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Collections.Generic;
using RocketLauncher.UI.Entity;
using Module = RocketLauncher.UI.Entity.Module;
using System.Text;
using log4net;
using System.Collections.ObjectModel;
using RocketLauncher.UI.Ini;
using System.Linq;
using System.Reflection;
using RocketLauncher.Utils.Module;
using RocketLauncher.Utils.Util;

namespace RocketLauncher.UI.Util
{
    public class ModuleLister
    {
        static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created on first use by getInstance, with no locking.
        /// </summary>
        private static ModuleLister instance;
        /// <summary>
        /// Replaced by a new collection on each rebuild in getModuleListing.
        /// </summary>
        private ObservableCollection<Module> modules_list = new ObservableCollection<Module>();
        /// <summary>
        /// Keys are the trimmed, upper-cased full paths, the same form getModuleByFullPath looks
        /// up.
        /// </summary>
        private Dictionary<string, Module> modules_hashed = new Dictionary<string, Module>();
        /// <summary>
        /// Rebuilt by every listModules run: module id to all modules declaring it.
        /// </summary>
        private Dictionary<string, List<Module>> modules_by_id = new Dictionary<string, List<Module>>();

        /// <summary>
        /// Static, so every ParseModuleFile call shares it; the constructor sets it to CRC32.
        /// </summary>
        private static CRCTool compCRC = new CRCTool();

        private ModuleLister()
        {
            compCRC.Init(CRCTool.CRCCode.CRC32);
        }

        public static ModuleLister getInstance()
        {
            if (instance == null)
                instance = new ModuleLister();
            return instance;
        }

        /// <summary>
        /// This list only gets loaded once, then it keeps the same reference
        /// also, only the modules are populated, the data on the modules need to be
        /// processed later.
        /// </summary>
        public ObservableCollection<Module> getModuleListing(string modFullPath, bool updateCRC, bool refreshModules, bool populateFields, bool tagInvalidAsTest, AuditResult auditResult)
        {
            try
            {
                // Without refreshModules, a non-empty cached list is returned as is, even if
                // modFullPath differs from the last scan.
                if (refreshModules || modules_list.Count == 0)
                {
                    // A new instance is made, so callers holding the previous collection do not
                    // see the rescan.
                    modules_list = new ObservableCollection<Module>();
                    modules_hashed.Clear();

                    // If the directory is missing, the freshly emptied collection is returned.
                    if (Directory.Exists(modFullPath))
                    {

                        List<FileInfo> filesfound = FileUtils.DirectorySearchByExtension(modFullPath, "ahk");
                        foreach (FileInfo fi in filesfound)
                        {
                            // Only the name and path are set here; the other fields stay unset
                            // until LoadModule parses the file.
                            Module mod = new Module(fi.Name, fi.FullName, "", ""); //only using on overload
                            modules_list.Add(mod);
                            modules_hashed[fi.FullName.ToUpper().Trim()] = mod;
                        }

                        if (populateFields)
                        {
                            // Without populateFields, the modules stay unparsed until listModules
                            // is called.
                            listModules(updateCRC, auditResult, tagInvalidAsTest);
                        }
                    }
                }

                return modules_list;
            }
            catch (Exception e)
            {
                logger.Error("Error listing modules", e);
                throw e;
            }
        }

        /// <summary>
        /// Returns the cached module for the given full path
        /// </summary>
        public Module getModuleByFullPath(string fullPath)
        {
            // Normalised the same way as the keys. For example, " c:\mods\a.ahk " becomes
            // "C:\MODS\A.AHK"; a miss logs a warning and returns null.
            string fpu = fullPath.ToUpper().Trim();

            if (modules_hashed.ContainsKey(fpu))
            {
                return modules_hashed[fpu];
            }
            else
            {
                logger.Warn("Module at " + fullPath + " couldn't be find on the cache");
                return null;
            }
        }

        
        public void listModules(bool updateCRC, AuditResult auditResult, bool tagInvalidAsTest)
        {
            listModules(updateCRC, auditResult, modules_list, tagInvalidAsTest);
        }

        private void listModules(bool updateCRC, AuditResult auditResult, ObservableCollection<Module> modules_list, bool tagInvalidAsTest)
        {
            // Cleared first so the id grouping reflects only this run.
            modules_by_id.Clear();

            int max = modules_list.Count();
            if (auditResult != null) auditResult.totalnr = max;
            int current = 0;

            foreach (Module mod in modules_list)
            {
                current++;
                string gname = mod.name;
                // For example, module 3 of 12 gives 0.25 and a reported percentage of 25. An empty
                // list never enters the loop, so max is never zero here.
                decimal result = (decimal)current / max;
                int progress = (int)(result * 100);

                LoadModule(mod, updateCRC, tagInvalidAsTest);

                if (auditResult != null)
                {
                    auditResult.detail_message = "Found " + gname;
                    auditResult.realpercentage = result*100;
                }

            }

            // Id Check
            List<string> ids_added = new List<string>();
            // Earlier duplicate-id warnings are removed before re-checking. They are collected
            // first and removed in a second loop rather than while iterating the returned list.
            List<string> previous_warnings = WarningBucket.getInstance().getWarnings();
            List<string> to_remove = new List<string>();

            foreach (string p_warn in previous_warnings)
            {
                string warn = p_warn;
                // Matches the text built by the addWarning call below.
                if (warn.StartsWith("Module ID of ") && warn.EndsWith("is used in more than one module"))
                {
                    to_remove.Add(warn);
                }

            }

            foreach (string ftr in to_remove)
            {
                string rtm = ftr;
                WarningBucket.getInstance().removeWarning(rtm);
            }

            foreach (Module mod in modules_list)
            {
                string mid = mod.id;
                // Null or blank ids take no part in duplicate checks.
                if (mid != null && mid.Trim().Length > 0)
                {

                    

                    // The first module with an id is recorded, and each later one adds a warning;
                    // an id shared by three modules causes two addWarning calls.
                    if (ids_added.Contains(mid))
                    {
                        WarningBucket.getInstance().addWarning("Module ID of " + mid + " is used in more than one module");
                    }
                    else
                    {
                        ids_added.Add(mid);
                    }


                    if (modules_by_id.ContainsKey(mid))
                    {
                        modules_by_id[mid].Add(mod);
                    }
                    else
                    {
                        List<Module> lstmod = new List<Module>();
                        lstmod.Add(mod);
                        modules_by_id.Add(mid, lstmod);
                    }
                }

            }

            // Id Check
            foreach (string idfound in modules_by_id.Keys)
            {
                string mid = idfound;
                List<Module> lstmod = modules_by_id[mid];

                // Every module in a shared-id group, the first one included, gets the error line
                // appended to its existing errors.
                if (lstmod.Count > 1)
                {
                    foreach (Module mod in lstmod)
                    {
                        string errs = mod.errors + "Module has a duplicate ID\r\n";
                        mod.errors = errs;
                    }
                }

            }

        }

        /// <summary>
        /// Parses into locals and then copies them onto the module, marking it processed. The
        /// supported systems are replaced, not added to, and the stored MCRC is upper-cased.
        /// </summary>
        public void LoadModule(Module mod, bool updateCRC, bool tagInvalidAsTest)
        {
            string temp_mcrc = "";
            string temp_ver = "";
            string temp_errors = "";
            string temp_author = "";
            string temp_emu = "";
            string temp_emuv = "";
            string temp_emuurl = "";
            string temp_icrc = "";
            bool temp_testmodule = false;
            string temp_id = "";
            bool temp_bezelSupport = false;
            bool temp_multigameSupport = false;
            bool temp_notFound = false;
            int temp_iniFilesCount = 0;
            List<string> supported_systems = new List<string>();

            // real is the checksum computed from the file body, kept next to the declared MCRC.
            string real = ParseModuleFile(mod.filename, updateCRC, out temp_mcrc, out temp_author, out temp_emu, out temp_emuv, out temp_ver, out temp_emuurl, out temp_icrc,
                out temp_errors, out temp_testmodule, out temp_id, out temp_bezelSupport, out temp_multigameSupport, out temp_notFound, out temp_iniFilesCount, supported_systems, tagInvalidAsTest);

            mod.mcrc = temp_mcrc.ToUpper();
            mod.realcrc = real;
            mod.errors = temp_errors;
            mod.emu = temp_emu;
            mod.emuV = temp_emuv;
            mod.mversion = temp_ver;
            mod.author = temp_author;
            mod.emuURL = temp_emuurl;
            mod.icrc = temp_icrc;
            mod.testModule = temp_testmodule;
            mod.id = temp_id;
            mod.bezelSupport = temp_bezelSupport;
            mod.multigameSupport = temp_multigameSupport;
            mod.notFound = temp_notFound;
            mod.iniFileCount = temp_iniFilesCount;
            mod.processed = true;
            mod.supported_systems.Clear();
            foreach (string sys in supported_systems)
            {
                mod.addSupportedSystem(sys);
            }
            mod.updateSupportedSystemStrings();

        }

        private string ParseModuleFile(string fileName, bool updateCRC, out string mcrc, out string author, out string emu, out string emuversion, out string mversion,
            out string emuURL, out string icrc, out string errors, out bool testmod, out string id, out bool bezelSupport, out bool multigameSupport, out bool notfound, out int iniFileCount,
            List<string> supported_systems, bool tagInvalidAsTest)
        {
            // Always true, so an "mId = ..." line is always added to the checksummed text.
            bool failsafe = true;
            bool endOfStart = false;
            bool exitFound = false;
            bool closelabelfound = false;
            bool mcrcfound = false;
            bool mmidfound = false;
            bool icrcfound = false;
            System.Text.StringBuilder allcode = new System.Text.StringBuilder();
            System.Text.StringBuilder errorsFound = new System.Text.StringBuilder();
            System.Text.StringBuilder replaced = new System.Text.StringBuilder();
            mcrc = "";
            errors = "";
            author = "";
            emu = "";
            emuversion = "";
            mversion = "";
            emuURL = "";
            icrc = "";
            testmod = false;
            id = "";
            notfound = false;
            iniFileCount = 0;
            bezelSupport = false;
            multigameSupport = false;


            // For a missing file, only notfound is set; every other output keeps the defaults
            // above, the errors are empty and no checksum is computed.
            if (!File.Exists(fileName))
            {
                notfound = true;
                return "";
            }

            string[] lines = File.ReadAllLines(fileName);

            foreach (string line in lines)
            {
                string templine = line.Trim();

                // Header lines are read until a StartModule() line; every later non-empty line
                // belongs to the body.
                if (!endOfStart)
                {
                    //Check Header
                    if (!string.IsNullOrEmpty(templine))
                    {


                        // MCRC is tested first. The value is kept only when there is a key before
                        // '=' and something after it, but mcrcfound is set whenever the prefix
                        // matches.
                        if (templine.ToUpper().StartsWith(@"MCRC"))
                        {
                            mcrcfound = true;

                            int posSep = templine.IndexOf('=');
                            if (posSep > 0)
                            {
                                string part = templine.Substring(0, posSep).Trim();
                                string part2 = templine.Substring(posSep + 1).Trim();
                                if (part2.Length > 0)
                                {
                                    mcrc = part2;
                                }
                            }
                        }
                        else if (templine.ToUpper().StartsWith(@"MAUTHOR") || templine.ToUpper().StartsWith(@"MEMU") || templine.ToUpper().StartsWith(@"MEMUV") || templine.ToUpper().StartsWith(@"MVERSION") ||
                                templine.ToUpper().StartsWith(@"MURL") || templine.ToUpper().StartsWith(@"ICRC") || templine.ToUpper().StartsWith(@"MID"))
                        {

                            // posSep > 0 requires a key before '='. For example, "mAuthor =
                            // Someone" gives the value "Someone".
                            int posSep = templine.IndexOf('=');
                            if (posSep > 0)
                            {
                                string part = templine.Substring(0, posSep).Trim();
                                string part2 = templine.Substring(posSep + 1).Trim();
                                if (part2.Length > 0)
                                {
                                    // MEMUV is tested before MEMU because a MEMUV line also starts
                                    // with MEMU.
                                    if (templine.ToUpper().StartsWith(@"MAUTHOR"))
                                        author = part2;
                                    else if (templine.ToUpper().StartsWith(@"MEMUV"))
                                        emuversion = part2;
                                    else if (templine.ToUpper().StartsWith(@"MEMU"))
                                        emu = part2;
                                    else if (templine.ToUpper().StartsWith(@"MVERSION"))
                                        mversion = part2;
                                    else if (templine.ToUpper().StartsWith(@"MURL"))
                                        emuURL = part2;

                                }

                                // ICRC and MID are assigned, and their found flags set, even when
                                // the value after '=' is empty.
                                if (templine.ToUpper().StartsWith(@"ICRC"))
                                {
                                    icrc = part2;
                                    icrcfound = true;
                                }
                                else if (templine.ToUpper().StartsWith(@"MID"))
                                {
                                    id = part2;
                                    mmidfound = true;
                                }

                            }

                        }
                        else if (templine.ToUpper().StartsWith(@"MSYSTEM"))
                        {

                            // A line such as mSystem := "A" is reported as an error and its
                            // systems are not read.
                            int posSep = templine.IndexOf(@":=");
                            if (posSep > 0)
                            {
                                errorsFound.AppendLine("MSystem header is wrongly defined, should use = and not :=");
                            }
                            else
                            {
                                posSep = templine.IndexOf("=");
                                if (posSep > 0)
                                {
                                    string part = templine.Substring(0, posSep).Trim();
                                    string part2 = templine.Substring(posSep + 1).Trim();
                                    if (part2.Length > 0)
                                    {
                                        // For example, MSystem = "Sys A","Sys B" gives "Sys A" and
                                        // "Sys B". Every double quote becomes a space before
                                        // trimming.
                                        string[] systems = part2.Split(',');
                                        foreach (string system in systems)
                                        {
                                            string realsysname = system.Replace('"', ' ');

                                            supported_systems.Add(realsysname.Trim());

                                        }
                                    }
                                }
                                else
                                {
                                    errorsFound.AppendLine("MSystem header is wrongly defined");
                                }
                            }
                        }
                        else if (templine.ToUpper().StartsWith(@"STARTMODULE()") || templine.ToUpper().StartsWith(@"STARTMODULE%ZZ%()"))
                        {
                            // The StartModule() line itself is not added to the body text.
                            endOfStart = true;
                        }
                        else if (templine.ToUpper().StartsWith(@"MTEST"))
                        {
                            // The module is a test module when the value starts with TRUE in any
                            // case.
                            int posSep = templine.IndexOf('=');

                            if (posSep > 0)
                            {
                                string part = templine.Substring(0, posSep).Trim();
                                string part2 = templine.Substring(posSep + 1).Trim();
                                if (part2.Length > 0 && part2.ToUpper().Trim().StartsWith("TRUE"))
                                {
                                    testmod = true;
                                }
                            }

                        }

                    }

                }
                else
                {
                    if (!string.IsNullOrEmpty(templine) && templine.Length > 0)
                    {
                        // Lines are trimmed and blank lines skipped, so changes in indentation or
                        // spacing do not alter the checksum.
                        allcode.AppendLine(templine);

                        if (templine.ToUpper().StartsWith(@"EXITMODULE()") || templine.ToUpper().StartsWith(@"EXITMODULE%ZZ%()"))
                        {
                            exitFound = true;
                        }
                        else if (templine.ToUpper().StartsWith(@"CLOSEPROCESS:"))
                        {
                            closelabelfound = true;
                        }
                        else if (templine.ToUpper().StartsWith(@"BEZELSTART("))
                        {
                            bezelSupport = true;
                        }
                        else if (templine.ToUpper().StartsWith(@"MULTIGAME:"))
                        {
                            multigameSupport = true;
                        }

                    }
                }

            }

            // A missing StartModule() or ExitModule() marks the module as a test module when
            // tagInvalidAsTest is set, and otherwise adds an error; a missing CloseProcess label
            // always adds an error.
            if (!endOfStart)
            {
                if (tagInvalidAsTest)
                {
                    testmod = true;
                }
                else
                {
                    errorsFound.AppendLine("StartModule() not found");
                }
            }

            if (!exitFound)
            {
                if (tagInvalidAsTest)
                {
                    testmod = true;
                }
                else
                {
                    errorsFound.AppendLine("ExitModule() not found");
                }
            }

            if (!closelabelfound)
            {
                errorsFound.AppendLine("CloseProcess Label not found");
            }



            // Read the ISD to calculate the CRC
            string isd_crc = "";
            // The ISD path is the script's directory and base name with ".isd"; for example,
            // "Mods\Foo.ahk" pairs with "Mods\Foo.isd".
            FileInfo fi = new FileInfo(fileName);
            string fname = fi.Name;
            fname = fname.Substring(0, fname.Length - fi.Extension.Length);

            string isd_file_name = fi.DirectoryName + "\\" + fname + ".isd";
            if (File.Exists(isd_file_name))
            {
                ModuleUtil mu = new ModuleUtil();
                isd_crc = mu.calculateModuleCRC(isd_file_name, false);

                ISDLoader isdl = new ISDLoader();

                INISCHEMA schema = isdl.loadISDFile(isd_file_name, false);

                // An ISD that fails to load clears isd_crc, so any declared iCRC then fails the
                // check below.
                if (schema == null)
                {
                    errorsFound.AppendLine("Invalid ISD file content format");
                    isd_crc = "";
                }
                else
                {
                    iniFileCount = schema.INIFILES.Count();
                }
            }
            else
            {
                // A missing ISD is reported only when the module declares an iCRC and no update
                // was requested.
                if (icrc.Length > 0 && (!updateCRC))
                    errorsFound.AppendLine("ISD file not found");
            }

            // The default when the body is empty; in that case no checksum, rewrite or id line is
            // produced.
            string real = "00000000";

            if (allcode.ToString().Length > 0)
            {
                // Tick count used as a fresh id when one has to be generated.
                string addstr = "" + DateTime.Now.Ticks;

                if (failsafe)
                {
                    // The id is part of the checksummed text. When an update will generate an id,
                    // the same addstr is hashed here and written as mId below, so rereading the
                    // rewritten file gives the same checksum.
                    string id2use = id.Trim();
                    if (updateCRC && !testmod && id2use.Length==0)
                    {
                        id2use = addstr;
                    }
                    allcode.AppendLine("mId = " + id2use);
                }

                UTF8Encoding encoding = new UTF8Encoding();
                byte[] bytes = encoding.GetBytes(allcode.ToString());
                ulong crcvalu = compCRC.crctablefast(bytes);
                // Hex with no zero padding, so a small value can have fewer than eight digits.
                real = crcvalu.ToString("X0").ToUpper();

                // Rewrites happen only with updateCRC set on a module not tagged as a test module,
                // and only when the MCRC or iCRC differs or the id is blank.
                if (updateCRC && !testmod)
                {
                    bool mcrcchanged = real.CompareTo(mcrc.ToUpper()) != 0;
                    bool icrcchanged = isd_crc.CompareTo(icrc.ToUpper()) != 0;
                    bool idchanged = id.Trim().Length == 0;

                    if (mcrcchanged || icrcchanged || idchanged)
                    {
                        // Header keys missing from the file are emitted first, above the original
                        // lines.
                        if (!mmidfound && idchanged)
                        {
                            replaced.AppendLine("mId = " + addstr);
                        }
                        if (!mcrcfound && mcrcchanged)
                        {
                            replaced.AppendLine("MCRC = " + real);
                        }
                        if (!icrcfound && icrcchanged)
                        {
                            replaced.AppendLine("iCRC = " + isd_crc);
                        }
                        bool startModuleSeen = false;
                        foreach (string line in lines)
                        {
                            string templine = line.Trim();
                            // bodyLine is read before startModuleSeen changes, so the
                            // StartModule() line goes through the header branches and is copied
                            // unchanged.
                            bool bodyLine = startModuleSeen;
                            if (templine.ToUpper().StartsWith(@"STARTMODULE()") || templine.ToUpper().StartsWith(@"STARTMODULE%ZZ%()"))
                                startModuleSeen = true;

                            if (bodyLine)
                            {
                                // Body lines are copied untrimmed, exactly as read.
                                replaced.AppendLine(line);
                            }
                            else if (!string.IsNullOrEmpty(templine) && templine.ToUpper().StartsWith(@"MCRC") && mcrcchanged)
                            {
                                replaced.AppendLine("MCRC = " + real);
                            }
                            else if (!string.IsNullOrEmpty(templine) && templine.ToUpper().StartsWith(@"ICRC") && icrcchanged)
                            {
                                replaced.AppendLine("iCRC = " + isd_crc);
                            }
                            else if (!string.IsNullOrEmpty(templine) && templine.ToUpper().StartsWith(@"MID") && idchanged)
                            {
                                replaced.AppendLine("mId = " + addstr);
                            }

                            else
                                replaced.AppendLine(line);
                        }
                        // The outputs take the new values, so the verification below reports no
                        // mismatch after a rewrite.
                        mcrc = real;
                        icrc = isd_crc;
                        if (idchanged)
                            id = addstr;

                        // Replaces the whole file with the rebuilt text, with line endings from
                        // AppendLine.
                        File.WriteAllText(fileName, replaced.ToString());
                        System.Threading.Thread.Sleep(50);
                    }
                }
            }

            // The check runs only when an MCRC is declared. For example, a declared iCRC with no
            // ISD file leaves isd_crc as "", which differs and adds the ISD error.
            if (mcrc.Length != 0)
            {
                if (real.CompareTo(mcrc.ToUpper()) != 0)
                {
                    errorsFound.AppendLine("Invalid CRC, module might have been tampered");
                }

                if (isd_crc.ToUpper().CompareTo(icrc.ToUpper()) != 0)
                {
                    errorsFound.AppendLine("Invalid ISD CRC, ISD file might have been tampered");
                }
            }

            // One error per line, in the order found.
            errors = errorsFound.ToString();
            return real;
        }

    }
}
