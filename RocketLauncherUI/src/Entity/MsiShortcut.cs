/*
 * Holds the details of one shortcut: the .lnk path, the target executable, and an optional name,
 * arguments, working folder and description.
 */
namespace RocketLauncher.UI.Entity
{
    public class MsiShortcut
    {
        public string lnkPath
        {
            get;
            set;
        }

        public string exePath
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string arguments
        {
            get;
            set;
        }

        public string workingFolder
        {
            get;
            set;
        }

        public string description
        {
            get;
            set;
        }

        /// <summary>
        /// Only the two paths are set here; the other properties stay null until assigned.
        /// </summary>
        public MsiShortcut(string lnkPath, string exePath)
        {
            this.lnkPath = lnkPath;
            this.exePath = exePath;
        }
    }
}
