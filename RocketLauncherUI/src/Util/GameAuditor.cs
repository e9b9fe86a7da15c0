using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using log4net;
using RocketLauncher.UI.Entity;
using RocketLauncher.UI.Forms;
using RocketLauncher.UI.Ini;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Looks for the roms of one system in its rom paths (Emulators.ini, Roms section). A rom is a
    /// file, in a rom path or any folder below it, named after the game and with one of the rom
    /// extensions of the game's emulator: its alternate emulator from Games.ini, otherwise the
    /// system's default emulator. Emulators are taken from the system's Emulators.ini, then from
    /// Global Emulators.ini.
    /// </summary>
    public class GameAuditor
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string systemName;
        private ObservableCollection<GameXml> games;
        private EmulatorIni emulatorIni;
        private GlobalEmulatorIni globalEmulatorIni;

        /// <summary>
        /// games may be null when only the rom files are listed.
        /// </summary>
        public GameAuditor(string systemName, ObservableCollection<GameXml> games)
        {
            this.systemName = systemName;
            this.games = games;
            // Own ini objects, so an audit on a worker thread doesn't touch the ones the window
            // shows.
            emulatorIni = new EmulatorIni(BaseWindow.settings_folder);
            emulatorIni.systemname = systemName;
            globalEmulatorIni = new GlobalEmulatorIni(BaseWindow.settings_folder);
        }

        /// <summary>
        /// Sets found ("Yes" or "No"), rompath and fileSize on every game and reports progress in
        /// result. systemIndex and systemCount place this system in a run over several systems, so
        /// the percentage grows from systemIndex/systemCount to (systemIndex+1)/systemCount; one
        /// system alone is audited as 0 of 1.
        /// </summary>
        public void auditSystem(AuditResult result, int systemIndex, int systemCount)
        {
            logger.Debug("Auditing roms of " + systemName);
            Dictionary<string, List<FileInfo>> romFiles = new Dictionary<string, List<FileInfo>>(StringComparer.InvariantCultureIgnoreCase);
            foreach (FileInfo file in listRomFiles())
            {
                string rom = Path.GetFileNameWithoutExtension(file.Name);
                if (!romFiles.ContainsKey(rom)) romFiles.Add(rom, new List<FileInfo>());
                romFiles[rom].Add(file);
            }

            Emulator defaultEmulator = getDefaultEmulator();
            GameIni gameIni = new GameIni(BaseWindow.settings_folder);
            gameIni.systemname = systemName;

            int total = games.Count;
            int found = 0;
            result.totalnr = total;
            result.nrfound = 0;
            for (int i = 0; i < total; i++)
            {
                GameXml game = games[i];
                result.detail_message = "Checking " + game.name;

                Emulator emulator = defaultEmulator;
                Game alternate = gameIni.getGame(game.name);
                if (alternate != null && alternate.emulator != null && alternate.emulator.Trim().Length > 0)
                    emulator = findEmulator(alternate.emulator);

                FileInfo romFile = null;
                if (emulator != null && romFiles.ContainsKey(game.name))
                {
                    List<string> extensions = getExtensions(emulator);
                    // The first match in rom path order wins.
                    romFile = romFiles[game.name].FirstOrDefault(f => extensions.Contains(f.Extension.TrimStart('.'), StringComparer.InvariantCultureIgnoreCase));
                }

                if (romFile != null)
                {
                    game.found = "Yes";
                    game.rompath = romFile.FullName;
                    game.fileSize = romFile.Length;
                    found++;
                }
                else
                {
                    game.found = "No";
                    game.rompath = "";
                    game.fileSize = 0;
                }

                result.nrfound = found;
                result.realpercentage = (systemIndex + (decimal)(i + 1) / total) / systemCount * 100;
            }
        }

        /// <summary>
        /// Full paths of the files in the rom paths, and the folders below them, that have a rom
        /// extension of the default emulator, in rom path order. With issueWarnings the user is
        /// told when there is no default emulator or a rom path doesn't exist.
        /// </summary>
        public List<string> listFilesFromRomPathWithValidExtensions(bool issueWarnings)
        {
            List<string> files = new List<string>();
            Emulator defaultEmulator = getDefaultEmulator();
            if (defaultEmulator == null)
            {
                if (issueWarnings)
                    MessageBox.Show("No default emulator is set for " + systemName + ", so no rom extensions are known", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return files;
            }

            List<string> extensions = getExtensions(defaultEmulator);
            foreach (string romPath in getRomPaths())
            {
                if (!Directory.Exists(romPath))
                {
                    if (issueWarnings)
                        MessageBox.Show("Rom path " + romPath + " doesn't exist", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    continue;
                }
                foreach (FileInfo file in new DirectoryInfo(romPath).GetFiles("*", SearchOption.AllDirectories))
                {
                    if (extensions.Contains(file.Extension.TrimStart('.'), StringComparer.InvariantCultureIgnoreCase) && !files.Contains(file.FullName))
                        files.Add(file.FullName);
                }
            }
            return files;
        }

        /// <summary>
        /// Every file of the existing rom paths and the folders below them.
        /// </summary>
        private List<FileInfo> listRomFiles()
        {
            List<FileInfo> files = new List<FileInfo>();
            foreach (string romPath in getRomPaths())
            {
                if (Directory.Exists(romPath))
                    files.AddRange(new DirectoryInfo(romPath).GetFiles("*", SearchOption.AllDirectories));
            }
            return files;
        }

        /// <summary>
        /// Relative rom paths are resolved against the RocketLauncher folder, as RomPath validates
        /// them. Empty entries are left out.
        /// </summary>
        private List<string> getRomPaths()
        {
            List<string> romPaths = new List<string>();
            foreach (string path in emulatorIni.rom_paths)
            {
                if (path.Trim().Length == 0) continue;
                romPaths.Add(FileUtils.isRelativePath(path) ? FileUtils.getFullPathFromRelative(BaseWindow.RLUIini.rlfolder, path) : path);
            }
            return romPaths;
        }

        private Emulator getDefaultEmulator()
        {
            string name = emulatorIni.defaultemulator;
            return (name != null && name.Trim().Length > 0) ? findEmulator(name) : null;
        }

        /// <summary>
        /// The system's own emulator comes before a global one of the same name. Null when neither
        /// exists.
        /// </summary>
        private Emulator findEmulator(string name)
        {
            Emulator emulator = emulatorIni.GetEmulator(name);
            if (emulator == null) emulator = globalEmulatorIni.GetEmulator(name);
            return emulator;
        }

        /// <summary>
        /// Rom_Extension is split on "|", e.g. "zip|7z" gives zip and 7z.
        /// </summary>
        private List<string> getExtensions(Emulator emulator)
        {
            List<string> extensions = new List<string>();
            if (emulator.rom_extensions != null)
            {
                foreach (string ext in emulator.rom_extensions.Split('|'))
                {
                    if (ext.Trim().Length > 0) extensions.Add(ext.Trim());
                }
            }
            return extensions;
        }
    }
}
