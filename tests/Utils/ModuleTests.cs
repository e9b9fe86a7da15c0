/*
 * Checks ModuleUtil's CRC checks on module scripts, library scripts and schema files. The expected
 * values are computed here with DotNetZip's CRC32, and the expected text shows which lines each
 * CRC covers. The tests also fix the return codes for a match, a mismatch, a file without a CRC
 * and a missing file.
 */
using RocketLauncher.Utils.Module;
using System;
using System.IO;
using System.Text;
using Xunit;

namespace RocketLauncher.Tests.Utils
{
    public class ModuleTests : TempDir
    {
        private static readonly string NL = Environment.NewLine;

        // CRC32 by DotNetZip, a reference independent of the library's own CRCTool.
        private static string Crc(string text)
        {
            byte[] bytes = new UTF8Encoding().GetBytes(text);
            // The CRC is written as upper-case hex without leading zeros.
            return ((uint)new Ionic.Crc.CRC32().GetCrc32(new MemoryStream(bytes))).ToString("X");
        }

        private string Module(string mcrcLine)
        {
            return Write("Emu.ahk", mcrcLine + "\nmId = 42\n; header\nStartModule()\n  Run(\"emu.exe\")  \n\nExitModule()\n");
        }

        [Fact]
        public void ChecksModuleCRCOverBodyAndId()
        {
            // This is the module body after StartModule(), each line trimmed and the blank line
            // dropped, followed by the mId line, each ended by the platform newline.
            string body = "Run(\"emu.exe\")" + NL + "ExitModule()" + NL + "mId = 42" + NL;
            // The CRC is stored in lower case while calculateModuleCRC returns upper case, so the
            // check must ignore case. With an empty or null given CRC, the value in the file is
            // checked.
            string good = Module("MCRC = " + Crc(body).ToLower());
            ModuleUtil mu = new ModuleUtil();

            Assert.Equal(1, mu.checkModuleCRC(good, "", true));
            Assert.Equal(Crc(body), mu.calculateModuleCRC(good, true));
            Assert.Equal(0, mu.checkModuleCRC(Module("MCRC = 1234ABCD"), null, true));
        }

        [Fact]
        public void ChecksLibraryCRCAfterHeaderOrAgainstGivenCRC()
        {
            // For a library, the CRC covers the lines after the MCRC line.
            string libCrc = Crc("foo()" + NL + "{" + NL + "}" + NL);
            string lib = Write("Lib.ahk", "; Library\nMCRC = " + libCrc + "\nfoo()\n{\n}\n");
            string isd = Write("Emu.isd", "<INISCHEMA>\n  <x/>\n</INISCHEMA>\n");
            string isdCrc = Crc("<INISCHEMA>" + NL + "<x/>" + NL + "</INISCHEMA>" + NL);
            ModuleUtil mu = new ModuleUtil();

            Assert.Equal(libCrc, mu.calculateModuleCRC(lib, false));
            Assert.Equal(1, mu.checkModuleCRC(lib, "", false));
            Assert.Equal(isdCrc, mu.calculateModuleCRC(isd, false));
            // The schema has no MCRC line, so the CRC to check against is passed in; its lines are
            // trimmed before hashing.
            Assert.Equal(1, mu.checkModuleCRC(isd, isdCrc, false));
        }

        [Fact]
        public void ReportsMissingCRCOrFile()
        {
            ModuleUtil mu = new ModuleUtil();

            // A file without a CRC gives 2. A missing file gives -1, and calculateModuleCRC gives
            // null for it.
            Assert.Equal(2, mu.checkModuleCRC(Module("; no crc"), "", true));
            Assert.Equal(2, mu.checkModuleCRC(Write("Lib.ahk", "foo()\n"), "", false));
            Assert.Equal(-1, mu.checkModuleCRC(Path.Combine(Dir, "none.ahk"), "", true));
            Assert.Null(mu.calculateModuleCRC(Path.Combine(Dir, "none.ahk"), false));
        }
    }
}
