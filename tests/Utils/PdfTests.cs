/*
 * Tests PdfUtil's page counting, layout reading and PNG rendering on small PDFs generated with
 * iTextSharp in the temporary folder. Each page is one point taller than the one before, so a
 * rendered PNG's pixel height shows which page it came from. The rendering tests use this to check
 * file numbering and scaling.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using RocketLauncher.Utils.Pdf;
using System;
using System.IO;
using Xunit;

namespace RocketLauncher.Tests.Utils
{
    public class PdfTests : TempDir
    {
        // A portrait PDF of the given number of pages, page 1 A6 (297 x 420 points), each further page a point higher.
        private string MakePdf(int pages, int viewerPreferences = 0)
        {
            string pdf = Path.Combine(Dir, "manual.pdf");
            using (FileStream fs = new FileStream(pdf, FileMode.Create))
            {
                // SetPageSize takes effect from the next page, so page 1 stays A6 and page i ends
                // up 419 + i points high.
                Document doc = new Document(PageSize.A6);
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                if (viewerPreferences != 0)
                {
                    writer.ViewerPreferences = viewerPreferences;
                }
                doc.Open();
                for (int i = 1; i <= pages; i++)
                {
                    doc.Add(new Paragraph("Page " + i));
                    // Page i + 1 is one point higher than page i, so a PNG's height tells its page.
                    doc.SetPageSize(new Rectangle(297, 420 + i));
                    doc.NewPage();
                }
                doc.Close();
            }
            return pdf;
        }

        // Width and height from the IHDR chunk of a PNG file.
        private static int[] PngSize(string png)
        {
            byte[] b = File.ReadAllBytes(png);
            // After the 8-byte signature and the chunk's length and type, bytes 16–19 and 20–23
            // hold the big-endian width and height.
            return new[] { (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23] };
        }

        [Fact]
        public void CountsPagesAndSpreads()
        {
            string pdf = MakePdf(4);

            Assert.Equal(4, PdfUtil.getPdfPageCount(pdf));
            // In two-page mode, 4 pages make 2 spreads. With the cover shown alone, the result is
            // the cover, pages 2–3 and page 4, so 3.
            Assert.Equal(2, PdfUtil.getPdfPageCount(pdf, new PdfPreferences(true, false)));
            Assert.Equal(3, PdfUtil.getPdfPageCount(pdf, new PdfPreferences(true, true)));
        }

        [Fact]
        public void ReadsTwoPageLayout()
        {
            PdfPreferences single = PdfUtil.getPageLayoutMode(MakePdf(1));
            Assert.False(single.twoPageMode);

            File.Delete(Path.Combine(Dir, "manual.pdf"));
            // A two-page-right layout must read back as two-page mode with the cover alone.
            PdfPreferences right = PdfUtil.getPageLayoutMode(MakePdf(1, PdfWriter.PageLayoutTwoPageRight));
            Assert.True(right.twoPageMode);
            Assert.True(right.coverUp);
        }

        [Fact]
        public void RendersPngPagesWithinMaximumHeight()
        {
            string pdf = MakePdf(3);

            // At 72 dpi one point is one pixel, so page 1 is 297 x 420. The arguments after dpi
            // are the maximum height (0 for none) and the first and last page, so only pages 1 and
            // 2 are written.
            PdfUtil.generatePngFromPdf(pdf, Dir, 72, 0, 1, 2);
            Assert.Equal(new[] { 297, 420 }, PngSize(Path.Combine(Dir, "page1.png")));
            Assert.True(File.Exists(Path.Combine(Dir, "page2.png")));
            Assert.False(File.Exists(Path.Combine(Dir, "page3.png")));

            // At 150 dpi page 3, 422 points high, would be about 879 pixels, so the 200 maximum
            // scales it down to exactly 200.
            PdfUtil.generatePngFromPdf(pdf, Dir, 150, 200, 3, 3);
            Assert.Equal(200, PngSize(Path.Combine(Dir, "page3.png"))[1]);
        }

        [Fact]
        public void NumbersPngFilesByPageFromALaterFirstPage()
        {
            string pdf = MakePdf(12);

            PdfUtil.generatePngFromPdf(pdf, Dir, 72, 0, 2, 12);

            // Only pages 2 to 12, eleven files, are written. Page N is named pageN.png and is 419
            // + N pixels high, so names follow page numbers, not the order of rendering.
            Assert.Equal(11, Directory.GetFiles(Dir, "page*.png").Length);
            for (int page = 2; page <= 12; page++)
            {
                Assert.Equal(419 + page, PngSize(Path.Combine(Dir, "page" + page + ".png"))[1]);
            }
        }

        [Fact]
        public void ShowsCoverPageAloneInTwoPageMode()
        {
            string pdf = MakePdf(4);

            // Page 1 must come out alone at its single-page size, and no TMP_ files may be left in
            // the folder.
            PdfUtil.generatePngFromPdf(pdf, Dir, 72, 0, 1, 1, new PdfPreferences(true, true));

            Assert.Equal(new[] { 297, 420 }, PngSize(Path.Combine(Dir, "page1.png")));
            Assert.Empty(Directory.GetFiles(Dir, "TMP_*"));
        }
    }
}
