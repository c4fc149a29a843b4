/*
 * Serves page counts, page sizes and page bitmaps from one already loaded PDF document; the source
 * argument is never consulted. GetPageBounds converts point sizes to WPF units and swaps them for
 * quarter-turn rotations. RenderPage rasterises a page at the screen dpi times the zoom factor.
 * The provider owns the document, and Dispose closes it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Media.Imaging;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services.Preview;
using MobileClientXT.Presentation.Services.Preview.Helper;
using PdfiumViewer;
using Size = System.Windows.Size;

namespace MobileClientXT.Presentation.Services.PdfPreview
{
    /// <summary>
    /// Page images of a loaded PDF document (PdfiumViewer); disposing it closes the document.
    /// </summary>
    public class PdfImageProvider : IPreviewImageProvider, IDisposable
    {
        private readonly PdfDocument document;
        private readonly bool withFrame;

        /// <param name="withFrame">true: each page gets a black frame with a grey drop shadow.</param>
        public PdfImageProvider(PdfDocument document, bool withFrame)
        {
            this.document = document;
            this.withFrame = withFrame;
        }

        public int CountPages(IPreviewImageSource source)
        {
            return document.PageCount;
        }

        /// <summary>
        /// Example: a 612 × 792 point page gives 816 × 1056 units, and with Rotate90 or Rotate270
        /// it gives 1056 × 816.
        /// </summary>
        public Size[] GetPageBounds(IPreviewImageSource source, ImageRotation rotation)
        {
            // PDF page sizes are in points (1/72 inch); WPF units are 1/96 inch.
            return document.PageSizes.Select(s => rotation == ImageRotation.Rotate90 || rotation == ImageRotation.Rotate270
                ? new Size(s.Height * 96 / 72, s.Width * 96 / 72)
                : new Size(s.Width * 96 / 72, s.Height * 96 / 72)).ToArray();
        }

        public BitmapSource RenderPage(IPreviewImageSource source, float zoomFactor, int pageIndex)
        {
            var dpi = DpiHelper.GetCurrentDpi();
            // pageIndex must be below CountPages; it indexes PageSizes directly without a range
            // check.
            var size = document.PageSizes[pageIndex];
            // Pixels = points / 72 × dpi × zoom. Example: a 595-point-wide page at 96 dpi and zoom
            // 1.5 is 1190 pixels wide.
            int width = (int)Math.Round(size.Width / 72f * dpi.HorizontalDpi * zoomFactor);
            int height = (int)Math.Round(size.Height / 72f * dpi.VerticalDpi * zoomFactor);
            using (var image = document.Render(pageIndex, width, height, dpi.HorizontalDpi * zoomFactor, dpi.VerticalDpi * zoomFactor, false))
            using (var bitmap = withFrame ? Reporting.XtraReportPreviewRenderer.ResizeImage(image, width + 8, height + 8) : new Bitmap(image))
            {
                // With withFrame the rendered image goes to ResizeImage with 8 extra pixels in
                // width and height; otherwise it is copied into a new Bitmap. The using blocks
                // dispose both images when this returns.
                return bitmap.ToBitmapSource();
            }
        }

        public void Dispose()
        {
            document.Dispose();
        }
    }
}
