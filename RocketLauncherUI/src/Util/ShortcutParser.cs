/*
 * Turns a shortcut file into an MsiShortcut. ParseShortcut picks the route by extension: a .url is
 * read as text through readUrl, and anything else goes through the shell link COM object. For
 * those, getAdvertisedTarget is asked first, and a non-null answer replaces the path the shell
 * link reports; start folder, arguments and description always come from the shell link. Any
 * exception on the way is logged and becomes a null result, so callers only need a null check.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using log4net;
using RocketLauncher.UI.Entity;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Reads what a .lnk or .url shortcut starts. Shortcuts made by Windows Installer
    /// ("advertised" ones) point at a product component, not at a file, so their target is looked
    /// up through msi.dll; plain ones are read through the shell's IShellLink.
    /// </summary>
    public static class ShortcutParser
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private const int MAX_PATH = 260;
        private const int MaxFeatureLength = 38;
        private const int MaxGuidLength = 38;

        private const uint ERROR_SUCCESS = 0;

        // MsiGetComponentPath results for a component installed locally or run from source.
        private const int INSTALLSTATE_LOCAL = 3;
        private const int INSTALLSTATE_SOURCE = 4;

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiGetShortcutTarget(string targetFile, StringBuilder productCode, StringBuilder featureID, StringBuilder componentCode);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiGetComponentPath(string productCode, string componentCode, StringBuilder componentPath, ref int componentPathBufferSize);

        /// <summary>
        /// Has no members of its own: creating it with new makes COM create the object for this
        /// Guid, which is then cast to IShellLinkW and IPersistFile.
        /// </summary>
        [ComImport]
        [Guid("00021401-0000-0000-C000-000000000046")]
        private class ShellLink
        {
        }

        /// <summary>
        /// The methods must stay in the order of the native interface, unused setters included,
        /// because each call goes to the slot at its position; removing or moving one shifts every
        /// later call.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("000214F9-0000-0000-C000-000000000046")]
        private interface IShellLinkW
        {
            void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath, IntPtr pfd, uint fFlags);
            void GetIDList(out IntPtr ppidl);
            void SetIDList(IntPtr pidl);
            void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMaxName);
            void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
            void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
            void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
            void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
            void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
            void GetHotkey(out short pwHotkey);
            void SetHotkey(short wHotkey);
            void GetShowCmd(out int piShowCmd);
            void SetShowCmd(int iShowCmd);
            void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cchIconPath, out int piIcon);
            void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
            void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, uint dwReserved);
            void Resolve(IntPtr hwnd, uint fFlags);
            void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
        }

        /// <summary>
        /// Returns the shortcut's target, start folder, arguments and description, named after the
        /// shortcut file without its extension. For a .url the target is the URL. Returns null
        /// when the shortcut cannot be read.
        /// </summary>
        public static MsiShortcut ParseShortcut(string file)
        {
            try
            {
                MsiShortcut shortcut;
                if (Path.GetExtension(file).Equals(".url", StringComparison.OrdinalIgnoreCase))
                {
                    shortcut = new MsiShortcut(file, readUrl(file));
                }
                else
                {
                    // Load must run before any getter, since the getters read what was loaded;
                    // mode 0 opens the file for reading only.
                    IShellLinkW link = (IShellLinkW)new ShellLink();
                    ((IPersistFile)link).Load(file, 0);

                    StringBuilder sb = new StringBuilder(MAX_PATH);
                    link.GetPath(sb, sb.Capacity, IntPtr.Zero, 0);
                    // For an advertised shortcut the path from the shell link is not the installed
                    // file, so the MSI answer wins when there is one.
                    string target = getAdvertisedTarget(file) ?? sb.ToString();

                    // An empty target becomes null, as the three fields below do, so callers see
                    // null for anything the shortcut leaves unset.
                    shortcut = new MsiShortcut(file, target.Length == 0 ? null : target);

                    // A new buffer is made for each field, so no text from the previous getter is
                    // left in it; arguments and description get 1024 characters.
                    sb = new StringBuilder(MAX_PATH);
                    link.GetWorkingDirectory(sb, sb.Capacity);
                    shortcut.workingFolder = sb.Length == 0 ? null : sb.ToString();

                    sb = new StringBuilder(1024);
                    link.GetArguments(sb, sb.Capacity);
                    shortcut.arguments = sb.Length == 0 ? null : sb.ToString();

                    sb = new StringBuilder(1024);
                    link.GetDescription(sb, sb.Capacity);
                    shortcut.description = sb.Length == 0 ? null : sb.ToString();
                }

                // The name is set after both branches, so both kinds get it the same way; for
                // example Games\Pac.lnk gives Pac.
                shortcut.name = Path.GetFileNameWithoutExtension(file);
                return shortcut;
            }
            catch (Exception ex)
            {
                logger.Error("Couldn't read shortcut " + file, ex);
                return null;
            }
        }

        /// <summary>
        /// The installed file an advertised shortcut starts, or null for a plain shortcut.
        /// </summary>
        private static string getAdvertisedTarget(string file)
        {
            // Each buffer is one character longer than the longest value, leaving room for the
            // terminating null, because MsiGetShortcutTarget takes no buffer sizes.
            StringBuilder product = new StringBuilder(MaxGuidLength + 1);
            StringBuilder feature = new StringBuilder(MaxFeatureLength + 1);
            StringBuilder component = new StringBuilder(MaxGuidLength + 1);

            // Any other result, which includes a plain shortcut, makes ParseShortcut keep the
            // shell link path.
            if (MsiGetShortcutTarget(file, product, feature, component) != ERROR_SUCCESS)
                return null;

            // pathLength goes in as the buffer size in characters and is passed by ref, so msi.dll
            // can write back to it.
            int pathLength = MAX_PATH;
            StringBuilder path = new StringBuilder(pathLength);
            int state = MsiGetComponentPath(product.ToString(), component.ToString(), path, ref pathLength);
            // Any other install state gives null, so the shell link path is used instead.
            if (state == INSTALLSTATE_LOCAL || state == INSTALLSTATE_SOURCE)
                return path.ToString();

            return null;
        }

        /// <summary>
        /// The URL= line of the [InternetShortcut] section of a .url file, or null.
        /// </summary>
        private static string readUrl(string file)
        {
            // The whole file is read, and the first line starting with URL= in any case wins;
            // Substring(4) drops those four characters, so "URL= abc " gives "abc".
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.StartsWith("URL=", StringComparison.OrdinalIgnoreCase))
                    return line.Substring(4).Trim();
            }
            // Without such a line the MsiShortcut gets a null target.
            return null;
        }
    }
}
