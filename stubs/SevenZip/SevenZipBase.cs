// STAND-IN for the SevenZipSharp library (namespace SevenZip), which no package registry here serves.
// It holds only the members that RocketLauncher.Utils.Zip.ZipHandler and ZipExtractor call, and
// hands the real work (listing and extracting 7z, rar and zip archives) to SharpCompress.
// The real library drives the native 7z.dll; this stand-in needs no native library.
namespace SevenZip
{
    /// <summary>
    /// Base of the extractor and the compressor. The library path is shared by every instance.
    /// </summary>
    public abstract class SevenZipBase
    {
        private static string libraryPath;

        /// <summary>
        /// Sets the path of 7z.dll. SharpCompress needs no native library, so the path is only kept.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
            SevenZipBase.libraryPath = libraryPath;
        }
    }

    /// <summary>
    /// Compressor: only its inherited SetLibraryPath is used.
    /// </summary>
    public class SevenZipCompressor : SevenZipBase
    {
    }
}
