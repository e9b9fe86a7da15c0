/*
 * Exercises three library calls, one per method: each method builds a new ZipHandler or
 * ModuleUtil, passes its arguments straight through, and logs the call with its arguments and the
 * returned value through LogUtil.log. The methods share no state and can be called in any order.
 */
using RocketLauncher.Utils.Module;
using RocketLauncher.Utils.Util;
using RocketLauncher.Utils.Zip;

namespace RocketLauncher.Utils.Tests
{
    /// <summary>
    /// Calls the library's jobs the way RocketLauncher does and logs each result.
    /// </summary>
    public class MainDriver
    {
        public void getZipExtractedSize(string zipFilePath)
        {
            ZipHandler zipHandler = new ZipHandler();
            ulong size = zipHandler.getZipExtractedSize(zipFilePath);
            LogUtil.log("getZipExtractedSize(" + zipFilePath + ") returned " + size, true);
        }

        public void getExtractionSize(string path, int mode)
        {
            ZipHandler zipHandler = new ZipHandler();
            // getExtractionSize returns a string rather than a number, so the result is logged
            // exactly as it comes back.
            string size = zipHandler.getExtractionSize(path, mode);
            LogUtil.log("getExtractionSize(" + path + ", " + mode + ") returned " + size, true);
        }

        public void checkModuleCRC(string fileName, string crc, bool isModule)
        {
            ModuleUtil modUtil = new ModuleUtil();
            int result = modUtil.checkModuleCRC(fileName, crc, isModule);
            LogUtil.log("checkModuleCRC(" + fileName + ", " + crc + ", " + isModule + ") returned " + result, true);
        }
    }
}
