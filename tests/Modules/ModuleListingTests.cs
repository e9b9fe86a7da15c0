/*
 * Writes two modules under Dir/Modules and loads them through the ModuleLister singleton: EmuA has
 * a full header, a notes box and an ISD, and EmuB has a faulty header and no ISD. Each test first
 * calls List, which fills modA and modB. The tests check the parsed header fields and error texts,
 * the ISD deserialized into the INISCHEMA classes, and how CRC tags are written and later checked
 * against a changed body and ISD.
 */
using System.IO;
using System.Linq;
using System.Xml;
using RocketLauncher.Tests.Utils;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Ini;
using RocketLauncher.UI.Util;
using RocketLauncher.Utils.Module;
using Xunit;

namespace RocketLauncher.Tests.Modules
{
    // IsdValidator.validateInis reads BaseWindow.RLUIini, so it can't run under Mono; the ISD is
    // checked here through the loader and the lookups the editor uses.
    public class ModuleListingTests : TempDir
    {
        private const string Body = "StartModule()\nMidiPort := 1\nBezelStart()\nRun(\"emu.exe\")\nMultiGame:\nReturn\nExitModule()\nCloseProcess:\nReturn\n";

        /// <summary>
        /// Defines one Module-type file whose Settings section holds Exe (FilePath, not nullable,
        /// maxLength 9, extension exe) and Mode (two values, one described), and one System-type
        /// file limited to SysB.
        /// </summary>
        private const string Isd = "<INISCHEMA><INIFILES>"
            + "<INIFILE name=\"%ModuleName%\"><INITYPE>Module</INITYPE><SECTIONS><SECTION name=\"Settings\" required=\"true\"><SECTIONTYPE>Global</SECTIONTYPE>"
            + "<KEYS><KEY name=\"Exe\" nullable=\"false\" maxLength=\"9\"><KEYTYPE>FilePath</KEYTYPE><FILEEXTENSIONS><FILEEXTENSION>exe</FILEEXTENSION></FILEEXTENSIONS></KEY>"
            + "<KEY name=\"Mode\"><KEYTYPE>String</KEYTYPE><VALUES><VALUE description=\"Full\">F</VALUE><VALUE>W</VALUE></VALUES></KEY></KEYS></SECTION></SECTIONS></INIFILE>"
            + "<INIFILE name=\"%SystemName%\"><INITYPE>System</INITYPE><SYSTEMS><SYSTEM>SysB</SYSTEM></SYSTEMS><SECTIONS/></INIFILE>"
            + "</INIFILES></INISCHEMA>";

        /// <summary>
        /// Error and notes text end each line with Environment.NewLine, so the expected strings are
        /// built with it.
        /// </summary>
        private static readonly string NL = System.Environment.NewLine;
        private Module modA, modB;

        private string ModA { get { return Path.Combine(Dir, "Modules", "EmuA", "EmuA.ahk"); } }

        private void List()
        {
            Write("Modules/EmuA/EmuA.ahk", "MEmu = Emu A\nMEmuV = v1.2\nMURL = http://a|http://b\nMAuthor = Someone\nMVersion = 2.0\nMSystem = \"SysA\", \"SysB\"\n"
                + ";----------------------------------------\n; Press F1 to start\n;----------------------------------------\n" + Body);
            Write("Modules/EmuA/EmuA.isd", Isd);
            // MSystem uses := and MCRC is a fixed value not computed from the body; both are
            // expected to be reported as errors.
            Write("Modules/EmuB/EmuB.ahk", "mId = 7\nMCRC = 1234\nMSystem := \"SysC\"\nStartModule()\nExitModule()\n");
            var list = ModuleLister.getInstance().getModuleListing(Path.Combine(Dir, "Modules"), false, true, true, false, new AuditResult());
            Assert.Equal(2, list.Count);
            modA = list.Single(m => m.name == "EmuA.ahk");
            modB = list.Single(m => m.name == "EmuB.ahk");
        }

        [Fact]
        public void ListsModulesWithTheirHeaders()
        {
            List();

            Assert.Equal(new[] { "Emu A", "v1.2", "http://a|http://b", "Someone", "2.0", "", "" },
                new[] { modA.emu, modA.emuV, modA.emuURL, modA.author, modA.mversion, modA.mcrc, modA.errors });
            Assert.Equal(new[] { "SysA", "SysB" }, modA.supported_systems);
            Assert.True(modA.supportsSystem("sysb") && modA.supportsSystem("GLOBAL") && !modA.supportsSystem("SysC"));
            Assert.True(modA.bezelSupport && modA.multigameSupport && !modB.bezelSupport);
            // The count follows the two INIFILE elements of the ISD; EmuB has no ISD and gives 0.
            Assert.Equal(new[] { 2, 0 }, new[] { modA.iniFileCount, modB.iniFileCount });
            Assert.Equal("Press F1 to start" + NL, modA.getModuleNotes());

            // EmuB: an MSystem with :=, no CloseProcess label and a CRC that doesn't match its body.
            Assert.Equal("7", modB.id);
            // Because of the := assignment, no systems are read.
            Assert.Empty(modB.supported_systems);
            Assert.Equal(new[] { "MSystem header is wrongly defined, should use = and not :=", "CloseProcess Label not found", "Invalid CRC, module might have been tampered" },
                modB.errors.Split(new[] { NL }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void LoadsTheIsdIntoTheSchemaItsCallersRead()
        {
            List();
            IsdValidator validator = new IsdValidator(modA);

            Assert.True(validator.IsdExists());
            Assert.False(new IsdValidator(modB).IsdExists());
            INISCHEMAINIFILE global = validator.getIniFileForSystem("GLOBAL");
            INISCHEMAINIFILESECTION section = global.SECTIONS.Single();
            Assert.Equal(new object[] { "%ModuleName%", INISCHEMAINIFILEINITYPE.Module, "Settings", true, INISCHEMAINIFILESECTIONSECTIONTYPE.Global },
                new object[] { global.name, global.INITYPE, section.name, section.required, section.SECTIONTYPE });

            INISCHEMAINIFILESECTIONKEY exe = section.KEYS[0], mode = section.KEYS[1];
            // nullableSpecified is true because the attribute is present. An absent minLength
            // stays null, maxLength stays the string "9", and each FILEEXTENSIONS item arrives as
            // an XmlNode array.
            Assert.Equal(new object[] { INISCHEMAINIFILESECTIONKEYKEYTYPE.FilePath, true, false, null, "9", "exe" },
                new object[] { exe.KEYTYPE, exe.nullableSpecified, exe.nullable, exe.minLength, exe.maxLength, ((XmlNode[])exe.FILEEXTENSIONS[0])[0].Value });
            // Each value is paired with its description; W has none, so null.
            Assert.Equal(new[] { "F", "Full", "W", null }, mode.VALUES.Cast<VALUE>().SelectMany(v => new[] { v.Value, v.description }));
            // None of these attributes are given, so the Specified flags and required stay false.
            Assert.False(mode.nullableSpecified || mode.PATHTYPESpecified || mode.required);

            Assert.Equal("%SystemName%", validator.getIniFileForSystem("SysB").name);

            // Unclosed elements make the ISD unreadable; reloading records the format error.
            Write("Modules/EmuA/EmuA.isd", "<INISCHEMA><INIFILES>");
            ModuleLister.getInstance().LoadModule(modA, false, false);
            Assert.Equal("Invalid ISD file content format" + NL, modA.errors);
        }

        [Fact]
        public void UpdateCrcWritesTagsThatTheLibraryAccepts()
        {
            List();
            ModuleUtil mu = new ModuleUtil();

            // The fresh EmuA, which has no CRC tags, gives 2. After LoadModule with true rewrites
            // the header, it gives 1.
            Assert.Equal(2, mu.checkModuleCRC(ModA, "", true));
            ModuleLister.getInstance().LoadModule(modA, true, false);
            string newId = modA.id;
            Assert.Equal(1, mu.checkModuleCRC(ModA, "", true));
            // The rewrite touches the header only: a body line that starts like a tag stays.
            Assert.Contains("MidiPort := 1", File.ReadAllText(ModA));

            ModuleLister.getInstance().LoadModule(modA, false, false);
            // Reloaded, the module has no errors: mcrc equals the CRC computed from the body, icrc
            // equals the ISD's CRC, and the id written by the update is kept.
            Assert.Equal(new[] { "", modA.realcrc, mu.calculateModuleCRC(Path.ChangeExtension(ModA, "isd"), false), newId },
                new[] { modA.errors, modA.mcrc, modA.icrc, modA.id });
            Assert.NotEqual("", modA.id);

            File.AppendAllText(ModA, "Sleep(1)\n");
            // Both the body and the ISD now differ from the stored CRCs. The module error is
            // listed before the ISD error.
            Write("Modules/EmuA/EmuA.isd", Isd.Replace("Full", "Fullscreen"));
            Assert.Equal(0, mu.checkModuleCRC(ModA, "", true));
            ModuleLister.getInstance().LoadModule(modA, false, false);
            Assert.Equal("Invalid CRC, module might have been tampered" + NL + "Invalid ISD CRC, ISD file might have been tampered" + NL, modA.errors);
        }
    }
}
