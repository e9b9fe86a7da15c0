using System.Diagnostics;
using System.IO;
using log4net;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Runs an AutoHotkey script in its own process: AhkLauncher.exe, which sits beside
    /// AutoHotkey.dll, is started with the script path (and an optional parameter for the script),
    /// and stopAhkScript ends that process.
    /// </summary>
    public class AhkScriptLauncher
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private string scriptPath;
        private Process scriptProcess;

        public AhkScriptLauncher(string scriptPath)
        {
            this.scriptPath = scriptPath;
        }

        /// <summary>
        /// Starts the script. A null param starts it with the script path as the only argument.
        /// </summary>
        public void launchAhkScript(string param)
        {
            string launcher = FileUtils.findDllFolder(AhkScriptRunner.Ahk_Dll_Name) + "\\AhkLauncher.exe";
            string arguments = "\"" + scriptPath + "\"" + (param == null ? "" : " \"" + param + "\"");

            logger.Debug("Launching " + launcher + " " + arguments);
            scriptProcess = Process.Start(new ProcessStartInfo
            {
                FileName = launcher,
                Arguments = arguments,
                WorkingDirectory = Path.GetDirectoryName(launcher)
            });
        }

        /// <summary>
        /// Ends the process started by launchAhkScript, if it is still running.
        /// </summary>
        public void stopAhkScript()
        {
            if (scriptProcess != null)
            {
                if (!scriptProcess.HasExited)
                {
                    logger.Debug("Stopping AHK script " + scriptPath);
                    scriptProcess.Kill();
                }
                scriptProcess.Dispose();
                scriptProcess = null;
            }
        }
    }
}
