/*
 * Checks RomUtil's CUE and GDI sheet readers against track files written beside the sheets in the
 * temporary folder. The tests fix the numeric codes each check returns for valid sheets, missing
 * tracks, missing sheets and malformed lines.
 */
using RocketLauncher.Utils.Rom;
using System.IO;
using Xunit;

namespace RocketLauncher.Tests.Utils
{
    public class RomTests : TempDir
    {
        [Fact]
        public void ValidatesCueSheet()
        {
            Write("a.bin", "x");
            Write("b.wav", "x");
            string cue = Write("game.cue", "FILE \"a.bin\" BINARY\n  TRACK 01 MODE1/2352\nFILE \"b.wav\" WAVE\n");

            // 1 means every FILE entry exists. listCUEFiles joins the quoted names with '|', and
            // its second argument picks one name by 1-based position.
            Assert.Equal(1, RomUtil.validateCUE(cue));
            Assert.Equal("a.bin|b.wav", RomUtil.listCUEFiles(cue));
            Assert.Equal("b.wav", RomUtil.listCUEFiles(cue, 2));
            // The extension list is '|'-separated and matched regardless of case: WAV finds b.wav,
            // giving 1, while iso alone finds nothing, giving 0.
            Assert.Equal(1, RomUtil.findCUETracksByExtension(cue, "iso|WAV"));
            Assert.Equal(0, RomUtil.findCUETracksByExtension(cue, "iso"));
        }

        [Fact]
        public void ReportsBadCueSheets()
        {
            string missingTrack = Write("missing.cue", "FILE \"none.bin\" BINARY\n");
            string unquoted = Write("unquoted.cue", "FILE a.bin BINARY\n");
            string noFile = Write("nofile.cue", "REM nothing\n");

            // A missing track gives 0 and a missing sheet 2. An unquoted name makes listCUEFiles
            // give ERROR, and a sheet with no FILE line gives 3 from the extension search.
            Assert.Equal(0, RomUtil.validateCUE(missingTrack));
            Assert.Equal(2, RomUtil.validateCUE(Path.Combine(Dir, "none.cue")));
            Assert.Equal("ERROR", RomUtil.listCUEFiles(unquoted));
            Assert.Equal(3, RomUtil.findCUETracksByExtension(noFile, "bin"));
            Assert.Equal(2, RomUtil.findCUETracksByExtension(Path.Combine(Dir, "none.cue"), "bin"));
        }

        [Fact]
        public void ValidatesGdiTracksAndQuotes()
        {
            Write("track01.bin", "x");
            Write("track 02.raw", "x");
            string plain = Write("plain.gdi", "1\n1 0 4 2352 track01.bin 0\n");
            string quoted = Write("quoted.gdi", "2\n1 0 4 2352 track01.bin 0\n2 600 0 2352 \"track 02.raw\" 0\n");
            string missing = Write("missing.gdi", "1\n1 0 4 2352 none.bin 0\n");

            Assert.Equal(1, RomUtil.validateGDI(plain, false));
            // With false, a quoted track name gives 3; with true, the same sheet is accepted. A
            // missing track and a missing sheet give 0 and 2, as for CUE.
            Assert.Equal(3, RomUtil.validateGDI(quoted, false));
            Assert.Equal(1, RomUtil.validateGDI(quoted, true));
            Assert.Equal(0, RomUtil.validateGDI(missing, true));
            Assert.Equal(2, RomUtil.validateGDI(Path.Combine(Dir, "none.gdi"), true));
        }
    }
}
