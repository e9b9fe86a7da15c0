using Microsoft.Win32;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// Read-only registry helpers. Keys are paths below the given root (LOCALMACHINE or
    /// CURRENTUSER); a missing key or value gives null.
    /// </summary>
    public static class RegistryUtil
    {
        public static RegistryKey LOCALMACHINE
        {
            get { return Registry.LocalMachine; }
        }

        public static RegistryKey CURRENTUSER
        {
            get { return Registry.CurrentUser; }
        }

        /// <summary>
        /// Names of the subkeys of key, or null when key does not exist.
        /// </summary>
        public static string[] GetSubKeyNames(string key, RegistryKey root)
        {
            using (RegistryKey regKey = root.OpenSubKey(key, false))
            {
                if (regKey == null)
                    return null;

                return regKey.GetSubKeyNames();
            }
        }

        /// <summary>
        /// The value called name under key, as a string, or null when the key or the value does
        /// not exist.
        /// </summary>
        public static string ReadKeyValue(string key, string name, RegistryKey root)
        {
            using (RegistryKey regKey = root.OpenSubKey(key, false))
            {
                if (regKey == null)
                    return null;

                object value = regKey.GetValue(name);
                return (value == null) ? null : value.ToString();
            }
        }
    }
}
