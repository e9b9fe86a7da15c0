/*
 * Runs a fixed series of utility calls from Main as a manual check, using hard-coded Windows paths
 * and discarding the results. It logs to memory first and switches to file logging partway. It
 * then calls Windows settings, path helpers, module CRC, display, file encoding, PDF, service
 * status, zip and CRC helpers in turn. Each call depends on its file, display or service existing
 * on the machine that runs it.
 */
using RocketLauncher.Utils.GhostScript;
using RocketLauncher.Utils.Module;
using RocketLauncher.Utils.Pdf;
using RocketLauncher.Utils.Util;
using RocketLauncher.Utils.Zip;

namespace RocketLauncher.Utils.Tests
{
    public class MainTests
    {
        static void Main(string[] args)
        {
            LogUtil.setLogMode(LogUtil.LOG_MEMORY, 0);

            LogUtil.log("testing 1 2 3", true);
            MainDriver test = new MainDriver();

            WinUtil.getWindowsUILanguage();
            WinUtil.getFormatsLocale();
            WinUtil.getTextEncoding();
            WinUtil.getSystemLocale();

            FileUtils.getRelativePathFromFull("H:\\FrontEnds\\LaunchBox", "H:\\Games\\MAME\\1on1gov.7z", 1);

            ModuleUtil modUtil = new ModuleUtil();
            // As a module check, the passed CRC is ignored and the file's MCRC tag is used; a
            // missing file returns -1.
            modUtil.checkModuleCRC("K:\\RocketLauncher\\Lib\\Bezel.ahk", "A995DB",true);

            FileUtils.getFullPathFromRelative("M:\\RocketLauncher", ".\\Profiles");
            FileUtils.getRelativePathFromFull("M:\\RocketLauncher", "M:\\RocketLauncher\\Profiles\\XXX.exe", 1);
        

            LogUtil.setLogMode(LogUtil.LOG_FILE, 1);
            LogUtil.log("Testing", true);

            DisplayUtil.getDisplaySettings("\\\\.\\DISPLAY1");
            DisplayUtil.getDisplayScalingPercentage("\\\\.\\DISPLAY1");

            string testFile = "F:\\Projectos\\Personal\\Visual Studio\\RocketLauncher\\_Tests_\\Demul.ini";
            string enc = "";
            FileUtils.getFileEncoding(testFile, out enc);

            // PDF Tests
            string pdfFile = "E:\\ng\\HL_Test\\HyperSpin\\HyperLaunch\\Media\\Manuals\\Casio PV-1000\\Amidar (Japan)\\Yoshi.pdf";
            // Both flags are false, so the PDF is counted and rendered page by page, not in
            // spreads.
            PdfPreferences prefs = new PdfPreferences(false, false);
            PdfUtil.getPdfPageCount(pdfFile,prefs);

            WindowsServiceUtil.getServiceStatus("Winmgmt");

            string outputPath = "E:\\ng\\HL_Test\\HyperSpin\\HyperLaunch\\Media\\Manuals\\Casio PV-1000\\Amidar (Japan)";
            // Renders pages 1 to 7 at 150 dpi, capped at 1500 px high, as page1.png to page7.png;
            // no renaming occurs because the range starts at 1.
            PdfUtil.generatePngFromPdf(pdfFile, outputPath, 150, 1500, 1, 7, prefs);

            // Zip Tests
            string file = "F:\\Projectos\\Personal\\Visual Studio\\SevenZipSharp\\SevenZip\\test\\rar5test.rar";
            test.getZipExtractedSize(file);
            test.getExtractionSize("E:\\ng\\HL_Test\\HyperSpin\\Games\\Microsoft Windows 3.x\\Games\\3DUP", 0);

            ZipExtractor zipExtractor = new ZipExtractor();

            string testFile2 = "F:\\Projectos\\Personal\\Visual Studio\\TestProjects\\TestProjects\\HyperEmu\\test\\HyperLaunch\\Lib\\Fade Animations.ahk";
            string crc = "";
            bool module = false;
            test.checkModuleCRC(testFile2, crc, module);
        }
    } 
}
