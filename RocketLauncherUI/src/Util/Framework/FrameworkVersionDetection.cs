using Microsoft.Win32;

namespace RocketLauncher.UI.Util.Framework
{
    /// <summary>
    /// Finds out which .NET Framework versions are installed, from the setup keys the framework
    /// installers write in the registry.
    /// </summary>
    public static class FrameworkVersionDetection
    {
        private const string Netfx20RegKeyName = "Software\\Microsoft\\NET Framework Setup\\NDP\\v2.0.50727";
        private const string NetfxStandardRegValueName = "Install";

        /// <summary>
        /// True when the setup key of the version has Install = 1. .NET 3.0 and 3.5 run on the 2.0
        /// runtime and write the 2.0 key as well.
        /// </summary>
        public static bool IsInstalled(FrameworkVersion frameworkVersion)
        {
            string keyName = null;
            switch (frameworkVersion)
            {
                case FrameworkVersion.Fx20:
                    keyName = Netfx20RegKeyName;
                    break;
            }

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, false))
            {
                if (key == null)
                    return false;

                return Equals(key.GetValue(NetfxStandardRegValueName), 1);
            }
        }
    }
}
