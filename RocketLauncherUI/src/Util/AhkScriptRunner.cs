using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using log4net;
using RocketLauncher.UI.Ahk;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Runs an AutoHotkey script inside this process through AutoHotkey.dll (AhkPrototype). The
    /// dll is loaded from the folder FileUtils.findDllFolder gives for it, so the
    /// DllImport("AutoHotkey.dll") calls of AhkPrototype bind to that copy.
    /// </summary>
    public class AhkScriptRunner
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public const string Ahk_Dll_Name = "AutoHotkey.dll";

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FreeLibraryNative(IntPtr hModule);

        private string scriptPath;
        private IntPtr dllHandle = IntPtr.Zero;

        /// <summary>
        /// A bare file name such as "KeyCapture.ahk" names a script in the application folder.
        /// </summary>
        public AhkScriptRunner(string script)
        {
            scriptPath = Path.IsPathRooted(script) ? script : Path.Combine(FileUtils.getApplicationDirectory(), script);
        }

        /// <summary>
        /// Starts the script in AutoHotkey.dll and returns the handle ahkdll gives back. In
        /// background mode ahkdll is called from a worker thread so the caller goes on at once,
        /// and 0 is returned. Running again replaces the script the dll was running.
        /// </summary>
        public int runScript(bool background)
        {
            if (dllHandle == IntPtr.Zero)
            {
                string dllPath = FileUtils.findDllFolder(Ahk_Dll_Name) + "\\" + Ahk_Dll_Name;
                // If this fails, the ahkdll call below reports the missing dll.
                dllHandle = LoadLibrary(dllPath);
            }

            logger.Debug("Running AHK script " + scriptPath);
            if (background)
            {
                Thread runner = new Thread(() => AhkPrototype.ahkdll(scriptPath, "", ""));
                runner.IsBackground = true;
                runner.Start();
                return 0;
            }

            return AhkPrototype.ahkdll(scriptPath, "", "");
        }

        /// <summary>
        /// Unloads the AutoHotkey.dll loaded by runScript. Returns false when nothing was loaded
        /// or Windows refused.
        /// </summary>
        public bool FreeLibrary()
        {
            if (dllHandle == IntPtr.Zero)
            {
                return false;
            }

            bool freed = FreeLibraryNative(dllHandle);
            dllHandle = IntPtr.Zero;
            return freed;
        }
    }
}
