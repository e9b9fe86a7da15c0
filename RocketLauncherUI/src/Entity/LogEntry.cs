/*
 * Represents one parsed log line for display in a grid and for HTML export. The constructor stores
 * the message twice: logData is what the grid shows and may later be shortened by updateLogData,
 * while fullLogData stays whole for exportToHTML. A static table gives each level name a numeric
 * rank for logLevelIndex. threadImage and levelImage choose icon paths from the thread and level
 * text.
 */
using System;
using System.Collections.Generic;

namespace RocketLauncher.UI.Entity
{
    public class LogEntry
    {
        // Used to quickly determine the level index used instead of text which is for display
        private static Dictionary<string, int> levels_hash;

        #region Public Properties

        public int logLine
        {
            get;
            set;
        }

        public string timestamp
        {
            get;
            set;
        }

        public string logThread
        {
            get;
            set;
        }

        public string logLevel
        {
            get;
            set;
        }

        public string ellapsedTime
        {
            get;
            set;
        }

        public string logData
        {
            get;
            set;
        }

        public string fullLogData
        {
            get;
            set;
        }

        public int logLevelIndex
        {
            get
            {
                // Worked out again on every read from the current logLevel; any level missing from
                // the table gives 0.
                return getLogLevelIndex(this.logLevel);
            }
        }

        public string threadImage
        {
            get
            {
                // Only the thread codes RL and MD, in any case, have icons; any other thread gets
                // an empty path. logThread must not be null.
                if (logThread.Equals("RL", StringComparison.OrdinalIgnoreCase))
                    return @"..\forms\resources\png\RocketLauncher_24x24.png";
                else if (logThread.Equals("MD", StringComparison.OrdinalIgnoreCase))
                    return @"..\forms\resources\png\InstalledModules.png";
                return "";
            }
            private set
            { }
        }

        public string levelImage
        {
            get
            {
                // Any level that is not blank becomes a file name in the log icon folder, so
                // "ERROR" gives ...\log\ERROR.png. A null or blank level gives null.
                if (logLevel != null && logLevel.Trim().Length > 0)
                    return @"..\forms\resources\png\log\" + this.logLevel + ".png";
                else if (string.Equals(logLevel, "MD", StringComparison.OrdinalIgnoreCase))
                    return @"..\forms\resources\png\InstalledModules.png";
                return null;
            }
            private set
            { }
        }

        #endregion


        static LogEntry()
        {
            // Keys are stored in upper case and getLogLevelIndex upper-cases its argument, so
            // lookups ignore case. The ranks rise with severity, from 1 for TRACE_DLL to 6 for
            // ERROR.
            levels_hash = new Dictionary<string, int>();

            // 0 = NONE
            levels_hash.Add("TRACE_DLL".ToUpper(), 1);
            levels_hash.Add("TRACE".ToUpper(), 2);
            levels_hash.Add("DEBUG".ToUpper(), 3);
            levels_hash.Add("INFO".ToUpper(), 4);
            levels_hash.Add("WARNING".ToUpper(), 5);
            levels_hash.Add("ERROR".ToUpper(), 6);
        }

        #region Constructor

        public LogEntry(int logLine, string timestamp, string logThread, string logLevel, string ellapsedTime, string logData)
        {
            this.logLine = logLine;
            this.timestamp = timestamp;
            this.logThread = logThread;
            this.logLevel = logLevel;
            this.ellapsedTime = ellapsedTime;
            this.logData = logData;
            // fullLogData starts as the same text so that the whole message survives any
            // shortening by updateLogData.
            this.fullLogData = logData;
        }

        #endregion

        public void updateLogData()
        {
            // Splits only on Environment.NewLine, so lines separated by a bare "\n" count as a
            // single line.
            string[] logData_split_lines = logData.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            // Limit the logData we put into the data grid.  If we are too long the grid crashes
            if (logData_split_lines.Length > 15)
            {
                logData = "";
                // Keeps the first 15 lines, each followed by a newline, and then adds a
                // "[More...]" marker; for example, a 40-line message becomes 15 lines plus the
                // marker. Messages of 15 lines or fewer are left as they are.
                for (int i = 0; i < 15; i++)
                {
                    var line = logData_split_lines[i];
                    logData += line + Environment.NewLine;
                }
                logData += "[More...]";
            }
        }

        #region Public Static Methods

        public static int getLogLevelIndex(string logLevel)
        {
            // Upper-casing the argument matches the stored keys, so "warning" gives 5. An unknown
            // name gives 0, and a null name throws.
            if (levels_hash.ContainsKey(logLevel.ToUpper()))
            {
                return levels_hash[logLevel.ToUpper()];
            }

            return 0;
        }

        public string exportToHTML()
        {
            string html = "";

            // Line breaks become <br> and tabs become &emsp;, so the layout survives inside the
            // table cell.
            string fullLogDataNew = fullLogData.Replace(Environment.NewLine, "<br>");
            fullLogDataNew = fullLogDataNew.Replace("\t", "&emsp;");
            fullLogDataNew = fullLogDataNew.Replace(Convert.ToChar(169).ToString(), "&copy;"); // COPYRIGHT Symbol

            // Builds one table row with five cells: timestamp, thread, level, elapsed time, and
            // the converted full message. The inline mouse handlers change the row background
            // while the pointer is over it and set it back on leaving.
            html = "<tr align=\"center\" valign=\"top\" "
                    + "onmouseover=\"this.style.backgroundColor='#ffff66';\" "
                    + "onmouseout=\"this.style.backgroundColor='#d4e3e5';\">"
                    + "<td>" + this.timestamp + "</td>"
                    + "<td>" + this.logThread + "</td>"
                    + "<td>" + this.logLevel + "</td>"
                    + "<td>" + this.ellapsedTime + "</td>"
                    + "<td align=\"left\">" + fullLogDataNew + "</td>"
                    + "</tr>";

            return html;
        }

        #endregion
    }
}
