/*
 * Checks the file helpers: reading a byte range in several output modes, detecting and stripping
 * byte order marks, telling relative from absolute paths, resolving a relative path against a
 * base, and StandardHash's hash check. Each test writes its input under the per-test folder from
 * TempDir.
 */
using RocketLauncher.Utils.Security;
using RocketLauncher.Utils.Util;
using System.IO;
using System.Text;
using Xunit;

namespace RocketLauncher.Tests.Utils
{
    public class FileUtilsTests : TempDir
    {
        [Fact]
        public void ReadsFileDataInEachMode()
        {
            string file = Write("data.bin", "RL!");

            // The bytes of RL! are 0x52 0x4C 0x21, giving 524C21. Offset 1 and length 2 take L!,
            // shown as base64 TCE= or as text, and the mode name matches regardless of case. An
            // unknown mode and a missing file both give ERROR.
            Assert.Equal("524C21", FileUtils.readFileData(file, 0, 3, "hex"));
            Assert.Equal("TCE=", FileUtils.readFileData(file, 1, 2, "BASE64"));
            Assert.Equal("L!", FileUtils.readFileData(file, 1, 2, "UTF8"));
            Assert.Equal("ERROR", FileUtils.readFileData(file, 0, 3, "BIN"));
            Assert.Equal("ERROR", FileUtils.readFileData(Path.Combine(Dir, "none.bin"), 0, 3, "HEX"));
        }

        [Fact]
        public void FindsAndRemovesBOM()
        {
            string utf8 = Path.Combine(Dir, "utf8.ini");
            File.WriteAllText(utf8, "[a]", new UTF8Encoding(true));
            string utf32 = Path.Combine(Dir, "utf32.ini");
            File.WriteAllText(utf32, "[a]", new UTF32Encoding(false, true));
            string header;

            // The UTF-32 LE mark FF FE 00 00 begins with the two bytes of the UTF-16 LE mark, yet
            // it must be reported as UTF-32; header receives the mark as hex.
            Assert.Equal("UTF-32", FileUtils.getFileEncoding(utf32, out header));
            Assert.Equal("FFFE0000", header);
            Assert.Equal("UTF-8", FileUtils.getFileEncoding(utf8, out header));
            Assert.Equal("EFBBBF", header);
            // removeBOM gives 1 after stripping a mark, 0 when none is present and -1 for a
            // missing file.
            Assert.Equal(1, FileUtils.removeBOM(utf8));
            Assert.Equal("[a]", File.ReadAllText(utf8, Encoding.ASCII));
            Assert.Equal(0, FileUtils.removeBOM(utf8));
            Assert.Equal(-1, FileUtils.removeBOM(Path.Combine(Dir, "none.ini")));

            // An empty UTF-16 LE file holds only its two-byte mark.
            string utf16 = Path.Combine(Dir, "utf16.ini");
            File.WriteAllBytes(utf16, new byte[] { 0xFF, 0xFE });
            Assert.Equal(1, FileUtils.removeBOM(utf16));
            Assert.Empty(File.ReadAllBytes(utf16));
        }

        [Fact]
        public void TellsRelativeFromAbsolutePaths()
        {
            Assert.False(FileUtils.isRelativePath(@"C:\Games"));
            Assert.False(FileUtils.isRelativePath(@"\\server\share"));
            // A bare drive letter counts as relative, as does a parent path; a drive-rooted path
            // and a UNC share do not.
            Assert.True(FileUtils.isRelativePath(@"C:"));
            Assert.True(FileUtils.isRelativePath(@"..\Emu"));
        }

        [Fact]
        public void ResolvesRelativePathAgainstBase()
        {
            Assert.Equal(Path.Combine(Dir, "Emu"), FileUtils.getFullPathFromRelative(Path.Combine(Dir, "RL"), @"..\Emu"));
            // An absolute input comes back as it is, while RL joined with ..\Emu collapses to Emu
            // under the base.
            Assert.Equal(@"C:\Other", FileUtils.getFullPathFromRelative(Dir, @"C:\Other"));
        }

        [Fact]
        public void VerifiesSaltedHash()
        {
            // The hash is made with a null salt argument. VerifyHash must accept the same text and
            // algorithm, and reject a change of letter case or of algorithm.
            string hash = StandardHash.ComputeHash("secret", "SHA256", null);

            Assert.True(StandardHash.VerifyHash("secret", "SHA256", hash));
            Assert.False(StandardHash.VerifyHash("Secret", "SHA256", hash));
            Assert.False(StandardHash.VerifyHash("secret", "MD5", hash));
        }
    }
}
