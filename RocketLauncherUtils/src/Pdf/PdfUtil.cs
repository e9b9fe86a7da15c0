/*
 * Renders PDF pages to PNG images through Ghostscript and, for PDFs laid out as two-page spreads,
 * stitches page pairs into one image per spread. getPageLayoutMode reads the PDF viewer
 * preferences into a PdfPreferences, which can be passed to getPdfPageCount to count spreads and
 * to generatePngFromPdf to render them. generatePngFromPdf maps the requested range to PDF pages,
 * may cap the height and enable the crop box, lets Ghostscript write numbered files, renames them
 * to real page numbers and then combines pairs with combineImages.
 */
using RocketLauncher.Utils.GhostScript.Settings;
using iTextSharp.text.pdf;
using RocketLauncher.Utils.GhostScript;
using RocketLauncher.Utils.Util;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace RocketLauncher.Utils.Pdf
{
    public class PdfUtil
    {
        /// <summary>
        /// In two-page mode firstPage and lastPage count spreads, not PDF pages. Results are
        /// written to outputPath as page&lt;N&gt;.png, where N is the page, or the spread in
        /// two-page mode. A maximumHeight of 0 means no height cap.
        /// </summary>
        public static void generatePngFromPdf(string inputPath, string outputPath, int dpiResolution, int maximumHeight = 0, int firstPage = 1, int lastPage = 0, PdfPreferences pdfPrefs = null)
        {
            long ticksStart = DateTime.Now.Ticks;

            LogUtil.log("Starting to generate Png files from " + inputPath + " [dpi=" + dpiResolution + ",firstPage=" + firstPage + ",lastPage=" + lastPage + "]", true);

            LogUtil.log("Creating Settings", true);

            int gsFirstPageInput = firstPage;
            int gsLastPageInput = lastPage;

            string filePrefix = "page";

            string outputNamePrefix = filePrefix;
            string outputNameSuffix = "%d";

            bool makeCombo = false;

            // Without a cover, spread n covers pages 2n-1 and 2n. With coverUp, spread 1 is page 1
            // alone and spread n covers pages 2n-2 and 2n-1; e.g. coverUp spreads 2 to 3 render
            // pages 2 to 5.
            if (pdfPrefs != null && pdfPrefs.twoPageMode)
            {
                makeCombo = true;

                if (firstPage != 1)
                {
                    gsFirstPageInput = pdfPrefs.coverUp ? (((firstPage * 2) - 2)) : ((firstPage * 2) - 1);
                }
                // With coverUp, lastPage 1 is just page 1, so it is left as is. A last spread
                // running past the end is pulled back by one page: 7 pages, no cover, lastPage 4
                // gives 8, which becomes 7.
                if (!pdfPrefs.coverUp || lastPage != 1)
                {
                    gsLastPageInput = pdfPrefs.coverUp ? ((lastPage * 2) - 1) : (lastPage * 2);

                    int pdfOriginalPageCount = PdfUtil.getPdfPageCount(inputPath);

                    if (pdfOriginalPageCount < gsLastPageInput)
                    {
                        gsLastPageInput--;
                    }
                }

                // Temporary TMP_ files with four-digit numbers, such as TMP_page0001.png, keep the
                // raw renders apart from the final page<N>.png names the stitching writes.
                outputNamePrefix = "TMP_" + outputNamePrefix;
                outputNameSuffix = "%04d";
            }

            // Ghostscript replaces %d with its own output counter, which starts at 1 whatever the
            // first page is; the renaming step below corrects the numbers.
            String tmpOutputFileName = outputPath + @"\" + outputNamePrefix + outputNameSuffix + ".png";

            // A single page gets its real page number directly in the name.
            if (gsFirstPageInput == gsLastPageInput)
                tmpOutputFileName = outputPath + @"\" + outputNamePrefix + gsFirstPageInput + ".png";

            var settings = new GhostscriptSettings();
            settings.Device = GhostscriptDevices.png16m;
            settings.Page.Start = gsFirstPageInput;
            settings.Page.End = gsLastPageInput;

            Size resolution = new Size();
            resolution.Width = dpiResolution;
            resolution.Height = dpiResolution;
            settings.Resolution = resolution;

            // Page 1's rotated size serves as the paper size for both the crop box check and the
            // height cap.
            if (maximumHeight>0)
            {
                int maxHeightInInches = maximumHeight * 72 / dpiResolution;

                PdfReader pdfReader = new PdfReader(inputPath);
                iTextSharp.text.Rectangle pageRect = pdfReader.GetPageSizeWithRotation(1);

                float paperPageHeight = pageRect.GetTop(0) - pageRect.GetBottom(0);
                float paperPageWidth = pageRect.GetRight(0) - pageRect.GetLeft(0);

                try
                {
                    iTextSharp.text.Rectangle cropBox = pdfReader.GetCropBox(gsFirstPageInput);
                    if (cropBox != null)
                    {
                        float cropHeight = cropBox.GetTop(0) - cropBox.GetBottom(0);
                        float cropWidth = cropBox.GetRight(0) - cropBox.GetLeft(0);

                        // The crop box dimensions are swapped when its orientation differs from
                        // the paper's, so height is compared with height. Only a crop box more
                        // than about 10% smaller than the page in either direction switches
                        // Ghostscript to it.
                        if (cropHeight > cropWidth)
                        {
                            if(paperPageHeight < paperPageWidth)
                            {
                                float tmp = cropHeight;
                                cropHeight = cropWidth;
                                cropWidth = tmp;
                            }
                        }
                        else
                        {
                            if (paperPageHeight > paperPageWidth)
                            {
                                float tmp = cropHeight;
                                cropHeight = cropWidth;
                                cropWidth = tmp;
                            }
                        }

                        if(cropHeight * 1.1 < paperPageHeight || cropWidth * 1.1 < paperPageWidth)
                        {
                            settings.useCropBox = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    LogUtil.log("Couldn't read cropbox from PDF - " + e.Message, true);
                }

                // PDF sizes are in points (1/72 inch), so this gives the page height in pixels at
                // dpiResolution: a 792 pt page at 150 dpi gives 1650 px.
                float startHeightInInches = paperPageHeight * dpiResolution / 72;

                // Only pages taller than maximumHeight pixels get a manual size, and the width
                // keeps the page ratio: a 612 x 792 pt page capped at 1500 px gets a width of
                // 1159.
                if (startHeightInInches > maximumHeight)
                {                    
                    float ratio = paperPageHeight / paperPageWidth;
                    int startWidthInPixel = (int)((float)maximumHeight / ratio);
                    int startHeightInPixel = (int)((float)maxHeightInInches / ratio);

                    Size manual = new Size();
                    manual.Width = startWidthInPixel;
                    manual.Height = maximumHeight;

                    settings.Size.Manual = manual;
                }
            }

            LogUtil.log("Settings Creation Finished", true);

            LogUtil.log("Generating Output...", true);
            GhostscriptWrapper.GenerateOutput(inputPath, tmpOutputFileName, settings);
            LogUtil.log("Output Generation Finished", true);

            // Renaming is needed when the first rendered page is not 1, either in two-page mode or
            // when more than one page was rendered, because Ghostscript numbered the files from 1.
            if (gsFirstPageInput != 1 && makeCombo != false || (gsFirstPageInput != 1 && gsFirstPageInput != gsLastPageInput))
            {
                LogUtil.log("Correcting File Names...", true);

                // In page order: by name, page10.png would come before page2.png.
                string[] fileEntries = Directory.GetFiles(outputPath, outputNamePrefix + "*.png").OrderBy(f => f.Length).ThenBy(f => f, StringComparer.Ordinal).ToArray();
                // Going from the last file down keeps a rename from deleting a file that has not
                // been moved yet. Pages 3 to 5 come out as page1 to page3, and page3 moves to
                // page5 before page1 moves to page3.
                for (int i = fileEntries.Length - 1; i >= 0; i--)
                {
                    string newNumberStr = "" + (gsFirstPageInput + i);

                    // In two-page mode the new number is padded to four digits like the
                    // Ghostscript names, so 12 becomes 0012.
                    if (makeCombo)
                    {
                        while (newNumberStr.Length < 4) newNumberStr = "0" + newNumberStr;
                    }

                    string currentFilePath = fileEntries[i];
                    string newFilePath = outputPath + @"\" + outputNamePrefix + newNumberStr + ".png";

                    // An existing file with the target name, e.g. from an earlier run, is removed
                    // first because File.Move throws when the destination exists.
                    if (File.Exists(newFilePath))
                    {
                        File.Delete(newFilePath);
                    }

                    File.Move(currentFilePath, newFilePath);
                }

                LogUtil.log("File Names Corrected", true);
            }

            if (makeCombo)
            {
                LogUtil.log("Stitching Images Together...", true);

                string[] fileEntries = Directory.GetFiles(outputPath, outputNamePrefix + "*.png");
                // i walks the temp files while page counts spreads from firstPage. Each pass
                // writes one page<N>.png from two images, or from one for the cover or an odd last
                // page. E.g. coverUp with pages 1 to 5: 0001 alone is spread 1, 0002+0003 spread
                // 2, 0004+0005 spread 3.
                for (int i = 0, page = firstPage; i < fileEntries.Length; page++)
                {
                    string imgPath1 = fileEntries[i];
                    string imgPath2 = fileEntries.Length > i + 1 ? fileEntries[i + 1] : null;

                    // The cover stays alone only when the render starts at PDF page 1.
                    if (i == 0 && gsFirstPageInput == 1 && pdfPrefs.coverUp)
                    {
                        imgPath2 = null;
                    }

                    string outputPath2 = outputPath + @"\" + filePrefix + page + ".png";

                    if (imgPath2 != null)
                    {
                        combineImages(imgPath1, imgPath2, outputPath2);

                        File.Delete(imgPath1);
                        File.Delete(imgPath2);

                        i += 2;
                    }
                    else
                    {
                        if (File.Exists(outputPath2))
                        {
                            File.Delete(outputPath2);
                        }

                        File.Move(imgPath1, outputPath2);

                        i += 1;
                    }
                }

                LogUtil.log("Stitching Finished", true);
            }

            long ticksEnd = DateTime.Now.Ticks;
            // Ticks are 100 ns each, so dividing by 10,000,000 gives whole seconds.
            long ticksInSeconds = (ticksEnd - ticksStart) / 10000000;
        }

        /// <summary>
        /// Places the second image to the right of the first, on a canvas as wide as both and as
        /// tall as the taller one, using the first image's DPI; a shorter image leaves the area
        /// below it unpainted.
        /// </summary>
        private static void combineImages(string filePath1, string filePath2, string newFilePath)
        {
            Image img1 = Image.FromFile(filePath1);
            Image img2 = Image.FromFile(filePath2);

            Bitmap finalImage = new Bitmap(img1.Width + img2.Width, Math.Max(img1.Height, img2.Height), PixelFormat.Format24bppRgb);
            finalImage.SetResolution(img1.HorizontalResolution, img1.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(finalImage))
            {
                graphics.CompositingMode = CompositingMode.SourceOver;

                graphics.DrawImage(img1, 0, 0);
                graphics.DrawImage(img2, img1.Width, 0);
            }

            // Image.FromFile keeps the file locked until disposed, so this has to happen before
            // the caller deletes the source files.
            img1.Dispose();
            img2.Dispose();

            finalImage.Save(newFilePath, ImageFormat.Png);
            finalImage.Dispose();
        }

        /// <summary>
        /// Without two-page mode this is the PDF page count; with it, the number of spreads. The
        /// cover counts as one and the remaining pages round up in pairs, so 7 pages give 4 spreads
        /// with or without coverUp.
        /// </summary>
        public static int getPdfPageCount(string inputPath, PdfPreferences pdfPrefs = null)
        {
            LogUtil.log("Counting number of pages for " + inputPath, true);

            PdfReader pdfReader = new PdfReader(inputPath);
            int numberOfPages = pdfReader.NumberOfPages;

            if (pdfPrefs!=null && pdfPrefs.twoPageMode)
            {
                int newValue = 0;

                if(pdfPrefs.coverUp)
                {
                    numberOfPages--;
                }

                newValue = numberOfPages / 2;

                if(numberOfPages % 2 != 0)
                {
                    newValue++;
                }

                if(pdfPrefs.coverUp)
                {
                    newValue++;
                }

                numberOfPages = newValue;
            }

            LogUtil.log(numberOfPages + " Pages Found", true);

            return numberOfPages;
        }

        public static PdfPreferences getPageLayoutMode(string inputPath)
        {
            PdfReader pdfReader = new PdfReader(inputPath);

            int pageLayout = pdfReader.SimpleViewerPreferences;

            // Any two-column or two-page layout turns on twoPageMode. Only the Right variants,
            // where odd pages sit on the right and page 1 stands alone, set coverUp.
            bool twoPageRight = (pageLayout & PdfWriter.PageLayoutTwoColumnLeft) != 0 || (pageLayout & PdfWriter.PageLayoutTwoColumnRight) != 0 || (pageLayout & PdfWriter.PageLayoutTwoPageLeft) != 0 || (pageLayout & PdfWriter.PageLayoutTwoPageRight) != 0;
            bool towPageRightCoverUp = (pageLayout & PdfWriter.PageLayoutTwoColumnRight) != 0 || (pageLayout & PdfWriter.PageLayoutTwoPageRight) != 0;

            PdfPreferences pdfPrefs = new PdfPreferences();
            pdfPrefs.twoPageMode = twoPageRight;
            pdfPrefs.coverUp = towPageRightCoverUp;

            return pdfPrefs;
        }
    }
}
