/*
 * Holds the two flags PdfUtil reads: twoPageMode renders spreads of two pages as one image, and
 * coverUp keeps page 1 alone as a cover.
 */
using iTextSharp.text.pdf;

namespace RocketLauncher.Utils.Pdf
{
    public class PdfPreferences
    {
        public PdfPreferences()
        {
        }
        public PdfPreferences(bool twoPageMode, bool coverUp)
        {
            this.twoPageMode = twoPageMode;
            this.coverUp = coverUp;
        }

        public bool twoPageMode { get; set; }
        public bool coverUp { get; set; }
    }
}
