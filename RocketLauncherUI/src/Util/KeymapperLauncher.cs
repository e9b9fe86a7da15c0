using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using log4net;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.ExtensionMethods;
using RocketLauncher.UI.Forms;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Opens a profile in the keymapper program of its type (vJoy, WinIPAC, UltraMap), the way
    /// KeymapperPanel runs Xpadder and JoyToKey: the executable comes from RocketLauncher.ini, a
    /// relative path is resolved against the RocketLauncher folder, and the profile is passed
    /// quoted as the only argument.
    /// </summary>
    public class KeymapperLauncher
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Nothing happens when the type has no executable set or the path does not resolve to an
        /// existing file. With closeRunning, running instances of the program are killed first,
        /// so only the new profile is loaded.
        /// </summary>
        public void launchKeymapper(KeymapperData.KeymapperTypes type, string profilePath, bool closeRunning)
        {
            string executablePath = null;
            if (type == KeymapperData.KeymapperTypes.VJOY_TYPE)
                executablePath = BaseWindow.generalRLini.vjoyPath;
            else if (type == KeymapperData.KeymapperTypes.WINIPAC_TYPE)
                executablePath = BaseWindow.generalRLini.winipacPath;
            else if (type == KeymapperData.KeymapperTypes.ULTRAMAP_TYPE)
                executablePath = BaseWindow.generalRLini.ultramapPath;

            if (executablePath != null && executablePath.Length > 0)
            {
                if (FileUtils.isRelativePath(executablePath)) executablePath = FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, executablePath);
                if (File.Exists(executablePath))
                {
                    try
                    {
                        if (closeRunning)
                        {
                            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(executablePath)))
                            {
                                process.Kill();
                            }
                        }

                        logger.Debug("Launching " + executablePath + " with profile " + profilePath);
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = executablePath,
                            Arguments = "\"" + profilePath + "\"",
                            WorkingDirectory = Path.GetDirectoryName(executablePath)
                        });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error launching " + type.ToDescription() + " - " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }
    }
}
