/*
 * Exercises ZipHandler's archive inspection on a zip built with DotNetZip and on a 7z made by the
 * 7z command-line tool. It also covers the folder size and progress strings and ZipExtractor's
 * background extraction. The zip stores names with '/', yet every path comes back with '\'. The 7z
 * test starts the tool by name, so it must be found on the path.
 */
using Ionic.Zip;
using RocketLauncher.Utils.Zip;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace RocketLauncher.Tests.Utils
{
    public class ZipTests : TempDir
    {
        // Game\ (folder), Game\a.exe (3 bytes), Game\readme.txt (5 bytes)
        private string MakeZip(params string[] extraEntries)
        {
            string zip = Path.Combine(Dir, "game.zip");
            using (ZipFile z = new ZipFile())
            {
                z.AddDirectoryByName("Game");
                z.AddEntry("Game/a.exe", Encoding.ASCII.GetBytes("abc"));
                z.AddEntry("Game/readme.txt", Encoding.ASCII.GetBytes("hello"));
                foreach (string entry in extraEntries)
                {
                    z.AddEntry(entry, Encoding.ASCII.GetBytes("x"));
                }
                z.Save(zip);
            }
            return zip;
        }

        [Fact]
        public void InspectsZip()
        {
            string zip = MakeZip();
            ZipHandler zh = new ZipHandler();

            // The Game folder entry is not counted, leaving two files of 3 + 5 = 8 bytes, and the
            // single top folder is reported as the root.
            Assert.Equal(2, zh.getZipFileCount(zip));
            Assert.Equal((ulong)8, zh.getZipExtractedSize(zip));
            Assert.Equal("Game", zh.getZipRootFolder(zip));
            // Names and extensions are '|'-separated lists matched regardless of case;
            // findFileInZip takes names first, then extensions.
            Assert.Equal(@"Game\a.exe", zh.findByExtension(zip, "iso|EXE"));
            Assert.Equal(@"Game\readme.txt", zh.findFileInZip(zip, "nothing|README", "bin|txt"));
            // Game\readme.txt is 15 characters, the longest entry path.
            Assert.Equal(@"Game\readme.txt".Length, zh.getLongestPathSize(zip));
            // Each entry is written as path|compression method, and entries are joined with '/'.
            Assert.Equal(@"Game\a.exe|Deflate/Game\readme.txt|Deflate", zh.getZipFileList(zip));
            Assert.Equal(0, zh.checkInvalidCharacters(zip));
        }

        [Fact]
        public void ExtraTopLevelFileOrBadNameIsSeen()
        {
            string zip = MakeZip("b?.txt");
            ZipHandler zh = new ZipHandler();

            // The top-level b?.txt leaves no single root, so the root is empty, and '?' is
            // reported as an invalid character.
            Assert.Equal("", zh.getZipRootFolder(zip));
            Assert.Equal(1, zh.checkInvalidCharacters(zip));
            Assert.Equal("", zh.findFileInZip(zip, "a", "*"));
            // The first of two matching entries is found.
            Assert.Equal(@"Game\readme.txt", zh.findByExtension(zip, "txt"));
        }

        [Fact]
        public void InspectsSevenZip()
        {
            Write(@"src/Game/a.exe", "abc");
            Write(@"src/Game/readme.txt", "hello");
            string archive = Path.Combine(Dir, "game.7z");
            // The archive is built from src so its entries start at Game. Output is read to the
            // end before waiting, so the child cannot stall on a full pipe.
            Process p = Process.Start(new ProcessStartInfo("7z", "a -t7z \"" + archive + "\" Game") { WorkingDirectory = Path.Combine(Dir, "src"), UseShellExecute = false, RedirectStandardOutput = true });
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            ZipHandler zh = new ZipHandler();

            Assert.Equal((ulong)8, zh.getZipExtractedSize(archive));
            Assert.Equal("Game", zh.getZipRootFolder(archive));
            Assert.Equal(@"Game\readme.txt", zh.findFileInZip(archive, "readme", "txt"));
        }

        [Fact]
        public void ReportsExtractionProgressOfFolder()
        {
            Write("out/a.bin", "abc");
            Write("out/sub/b.bin", "hello");
            string outDir = Path.Combine(Dir, "out");
            ZipHandler zh = new ZipHandler();

            // The size counts bytes under the folder, subfolder included, and is followed by
            // b.bin; progress is 8 of the 16 expected bytes, so 50. A missing folder gives "0|",
            // and an expected total of 0 throws.
            Assert.Equal("8|b.bin", zh.getExtractionSize(outDir, 0));
            Assert.Equal("50|b.bin", zh.getExtractionProgress(outDir, 16, 0));
            Assert.Equal("0|", zh.getExtractionSize(Path.Combine(Dir, "missing"), 0));
            Assert.Throws<DivideByZeroException>(() => zh.getExtractionProgress(outDir, 0, 0));
        }

        [Fact]
        public void ExtractsInBackground()
        {
            string zip = MakeZip();
            string target = Path.Combine(Dir, "target");
            ZipExtractor extractor = new ZipExtractor();

            // extract returns before the work is done; the loop polls up to 100 times at 100 ms,
            // about ten seconds.
            extractor.extract(zip, target);
            for (int i = 0; i < 100 && !extractor.isExtractionFinished(); i++)
            {
                Thread.Sleep(100);
            }

            Assert.True(extractor.isExtractionFinished());
            Assert.Equal("hello", File.ReadAllText(Path.Combine(target, "Game", "readme.txt")));
            // After finishing, currentExtractingFile still names the last entry extracted.
            Assert.Equal(@"Game\readme.txt", extractor.currentExtractingFile);
        }
    }
}
