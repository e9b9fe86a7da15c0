/*
 * Drives the static LogUtil through its memory, file and disabled modes. It checks the line
 * layout, the thread tag, and that a failed file write throws LoggerException. Every test restores
 * the default state in a finally block, so a failing assertion cannot leave logging switched on
 * for the next test.
 */
using RocketLauncher.Utils.Util;
using System.IO;
using Xunit;

namespace RocketLauncher.Tests.Utils
{
    public class LogTests : TempDir
    {
        // LogUtil's state is static: each test puts back the default file name and disables logging.
        private static void Reset()
        {
            LogUtil.setLogThread(LogUtil.LOG_THREAD_RL);
            LogUtil.setLogFilename("RocketLauncher.DLL.log");
            LogUtil.setLogMode(LogUtil.LOG_DISABLED, 0);
        }

        [Fact]
        public void KeepsLogInMemoryUntilRead()
        {
            try
            {
                LogUtil.setLogMode(LogUtil.LOG_MEMORY, 0);
                // Reading once empties anything left in the memory buffer by earlier tests.
                LogUtil.readLogData();
                LogUtil.log("first", true);
                LogUtil.log("second", false);

                // The entry holds the time with milliseconds, the RL thread tag, the level and a
                // +0 elapsed field. The false flag appends second to the same entry after "||" and
                // a tab, and reading clears the buffer.
                Assert.Matches(@"^\d\d:\d\d:\d\d:\d{3} \| RL \|   DEBUG   \| \+0     \| first\|\|\tsecond$", LogUtil.readLogData());
                Assert.Equal("", LogUtil.readLogData());
            }
            finally
            {
                Reset();
            }
        }

        [Fact]
        public void WritesLogFile()
        {
            string logFile = Path.Combine(Dir, "dll.log");
            try
            {
                LogUtil.setLogMode(LogUtil.LOG_FILE, 0);
                LogUtil.setLogFilename(logFile);
                LogUtil.setLogThread(LogUtil.LOG_THREAD_MD);
                LogUtil.log("to file", true);
                // Logging is switched off before the second call, so the file must end with
                // exactly one line.
                LogUtil.setLogMode(LogUtil.LOG_DISABLED, 0);
                LogUtil.log("not logged", true);
            }
            finally
            {
                Reset();
            }

            string[] lines = File.ReadAllLines(logFile);
            Assert.Single(lines);
            // The tag now reads MD; the elapsed field is checked only as digits.
            Assert.Matches(@"\| MD \|   DEBUG   \| \+\d+ +\| to file$", lines[0]);
        }

        [Fact]
        public void FailingWriteThrowsLoggerException()
        {
            string logFile = Path.Combine(Dir, "dll.log");
            try
            {
                LogUtil.setLogMode(LogUtil.LOG_FILE, 0);
                LogUtil.setLogFilename(logFile);
                File.Delete(logFile);
                // A folder now stands at the log file's path, so the write cannot open a file
                // there.
                Directory.CreateDirectory(logFile);

                Assert.Throws<LoggerException>(() => LogUtil.log("lost", true));
            }
            finally
            {
                Reset();
            }
        }
    }
}
