using log4net;
using Trinet.Core.IO.Ntfs;

namespace RocketLauncher.UI.Util
{
    /// <summary>
    /// NTFS alternate data stream helpers.
    /// </summary>
    public static class AdsUtil
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Removes the Zone.Identifier stream Windows adds to downloaded files, so the file is no
        /// longer treated as coming from the internet (blocked). Nothing happens when the file or
        /// the stream does not exist.
        /// </summary>
        public static void deleteADSInfo(string file)
        {
            if (FileSystem.DeleteAlternateDataStream(file, "Zone.Identifier"))
            {
                logger.Debug("Removed Zone.Identifier from " + file);
            }
        }
    }
}
