/*
 * Writes debug log lines either straight to a file or into an in-memory list, depending on a
 * static mode string, and keeps all of its state in static fields shared by every caller in the
 * process. The mode starts disabled, so setLogMode must run before log has any effect. In memory
 * mode the buffered lines reach the file only through writeLogData, or leave as one string through
 * readLogData; both empty the buffer and reset the elapsed-time baseline. File appends are
 * serialized through a named mutex, and any failure while logging is recorded in a separate fatal
 * log file and rethrown as a LoggerException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;

namespace RocketLauncher.Utils.Util
{
    public class LogUtil
    {
        /// <summary>
        /// Modes are compared as strings with CompareTo; a value other than these three counts as
        /// enabled in isEnabled, yet log writes nothing for it and only advances lastLogTimestamp.
        /// </summary>
        public static readonly string LOG_DISABLED = "0";
        public static readonly string LOG_FILE     = "1";
        public static readonly string LOG_MEMORY   = "2";

        /// <summary>
        /// Tag built into the format of each timestamped line; setLogThread changes it for every
        /// later line.
        /// </summary>
        public static readonly string LOG_THREAD_RL = "RL";
        public static readonly string LOG_THREAD_MD = "MD";

        private static string logMode = LOG_DISABLED;
        private static List<string> log_entries = new List<string>();
        private static string LOG_FILENAME = "RocketLauncher.DLL.log";
        private static string FATAL_LOG_FILENAME = "RocketLauncher_Fatal.DLL.log";
        private static bool fatalLogEnabled = true;

        /// <summary>
        /// DateTime.MinValue marks that there is no previous entry, so the next timed line shows
        /// +0.
        /// </summary>
        private static DateTime lastLogTimestamp = DateTime.MinValue;
        private static string logThread = LOG_THREAD_RL;

        private static string LOG_MUTEX = @"Global\RL_LOG_MUTEX";
        /// <summary>
        /// Created unowned when the type loads, under a Global-namespace name, so other processes
        /// opening the same name share this lock.
        /// </summary>
        private static Mutex mut = new Mutex(false, LOG_MUTEX);

        /// <summary>
        /// Values are [0, 1, 2] for [Disabled, File, Memory]
        /// </summary>
        public static void setLogMode(string newlogMode, int newFile)
        {
            // An existing log file is emptied only when newFile is 1, and otherwise appended to;
            // the file is created here even when the new mode is disabled or memory.
            if (!File.Exists(LOG_FILENAME) || newFile == 1)
            {
                File.Create(LOG_FILENAME).Close();
            }
            logMode = newlogMode;
        }

        public static void setLogThread(string threadName)
        {
            logThread = threadName;
        }

        public static bool isEnabled()
        {
            return !(logMode.CompareTo(LOG_DISABLED) == 0);
        }

        public static void log(string message, bool appendDateTime)
        {
            bool grabbed = false;
            try
            {
                if (isEnabled())
                {
                    DateTime currTime = DateTime.Now;
                    long elapsedMilliseconds = 0;
                    if (lastLogTimestamp != DateTime.MinValue)
                    {
                        // Example: previous entry at 10:00:00.000 and now 10:00:01.250 gives 1250,
                        // printed as "+1250" in the six-wide left-aligned column of the format.
                        elapsedMilliseconds = (long)(currTime - lastLogTimestamp).TotalMilliseconds;
                    }
                    string format = "{0:HH:mm:ss:fff} | " + logThread + " |   DEBUG   | {1,-6} | {2}";

                    if (logMode.CompareTo(LOG_FILE) == 0)
                    {
                        // grabbed is set before the file opens, so finally releases the mutex only
                        // when it was taken here; memory mode takes only the lock on log_entries.
                        grabbed = grabMutex();
                        using (StreamWriter writer = File.AppendText(LOG_FILENAME))
                        {
                            if (appendDateTime)
                            {
                                writer.WriteLine(format, currTime, "+" + elapsedMilliseconds, message);
                            }
                            else
                            {
                                writer.WriteLine("\t" + message);
                            }
                        }
                    }
                    else if (logMode.CompareTo(LOG_MEMORY) == 0)
                    {
                        lock (log_entries)
                        {
                            if (appendDateTime)
                            {
                                log_entries.Add(String.Format(format, currTime, "+" + elapsedMilliseconds, message));
                            }
                            else
                            {
                                log_entries.Add("\t" + message);
                            }
                        }
                    }
                    // Updated even for untimed lines, so the next timed line measures its delta
                    // from the untimed one.
                    lastLogTimestamp = currTime;
                }
            }
            catch (Exception e)
            {
                //Something went very wrong. Whatever it was, we better crash
                LoggerException logException = new LoggerException(e.Message, e);
                // logFatal ignores its own errors, so the rethrow below always runs.
                logFatal(logException);
                throw logException;
            }
            finally
            {
                if (grabbed)
                {
                    mut.ReleaseMutex();
                }
            }
        }

        private static bool grabMutex()
        {
            bool ret = false;
            try
            {
                // WaitOne with no timeout blocks until this thread owns the mutex.
                ret = mut.WaitOne();
                if (!ret)
                {
                    throw new TimeoutException("Timeout waiting for exclusive access");
                }
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex is still acquired by this thread, so it counts as grabbed and
                // is released in log's finally.
                ret = true;
            }
            return ret;
        }

        public static void logFatal(LoggerException exception)
        {
            if (fatalLogEnabled)
            {
                try
                {
                    // An existing fatal log is deleted and then recreated by AppendText, so only
                    // the latest fatal error is kept.
                    if (!File.Exists(FATAL_LOG_FILENAME))
                    {
                        File.Create(FATAL_LOG_FILENAME).Close();
                    }
                    else
                    {
                        File.Delete(FATAL_LOG_FILENAME);
                    }

                    using (StreamWriter writer = File.AppendText(FATAL_LOG_FILENAME))
                    {
                        writer.WriteLine(exception.Message);
                        writer.WriteLine(exception.InnerException.StackTrace);
                    }
                }
                catch (Exception) {/* Ignore */}
            }
        }

        public static void setLogFilename(string filename)
        {
            // The file is created in advance only in file mode, for a name that differs
            // case-insensitively from the current one and does not yet exist; the new name is used
            // in every case.
            if (logMode.CompareTo(LOG_FILE) == 0 &&
                !filename.Equals(LOG_FILENAME, StringComparison.InvariantCultureIgnoreCase) &&
                    !File.Exists(filename))
            {
                File.Create(filename).Close();
            }

            LOG_FILENAME = filename;
        }

        public static void writeLogData()
        {
            if (isEnabled())
            {    
                lock (log_entries)
                {  
                    foreach (string entry in log_entries)
                    {   
                        // The file is opened and closed once per buffered entry.
                        using (StreamWriter writer = File.AppendText(LOG_FILENAME))  
                        {   
                            writer.WriteLine(entry);  
                        }
                    }
                    log_entries.Clear();
                    lastLogTimestamp = DateTime.MinValue;    
                }  
            }
        }

        public static string readLogData()
        {
            string str = "";
            if (isEnabled())
            {
                lock (log_entries)
                {
                    foreach (string entry in log_entries)
                    {
                        // Example: entries "a" and "b" give "a||b||", and the trim below leaves
                        // "a||b".
                        str += entry + "||";
                    }
                    log_entries.Clear();
                    lastLogTimestamp = DateTime.MinValue;
                }
                // An empty buffer returns "" with nothing to trim.
                if (str.Length > 0)
                {
                    str = str.Substring(0, str.Length - 2);
                }
            }
            return str;
        }
    }
}
