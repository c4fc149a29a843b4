/*
 * Adapts the static XtraReportPreviewRenderer to IPreviewImageProvider so the preview can count,
 * measure and render report pages. Counting and bounds pass straight through. Rendering asks the
 * renderer for pageIndex + 1 and turns its System.Drawing bitmap into a WPF BitmapSource, cropping
 * the frame unless withFrame is set.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services.Reporting;

namespace MobileClientXT.Presentation.Services.Preview
{
    /// <summary>
    /// Page images of a stored report document (<see cref="MemorySource"/>), rendered by the <see cref="XtraReportPreviewRenderer"/>.
    /// </summary>
    public class XtraReportPreviewImageProvider : IPreviewImageProvider
    {
        private readonly bool withFrame;

        /// <param name="withFrame">true: the renderer's page frame with drop shadow stays on the image.</param>
        public XtraReportPreviewImageProvider(bool withFrame)
        {
            this.withFrame = withFrame;
        }

        public int CountPages(IPreviewImageSource source)
        {
            return XtraReportPreviewRenderer.CountPages(source);
        }

        public Size[] GetPageBounds(IPreviewImageSource source, ImageRotation rotation)
        {
            return XtraReportPreviewRenderer.GetPageBounds(source, rotation);
        }

        public BitmapSource RenderPage(IPreviewImageSource source, float zoomFactor, int pageIndex)
        {
            // The renderer's bitmap is disposed once the BitmapSource copy exists; pageIndex 0
            // requests page 1.
            using (var bitmap = XtraReportPreviewRenderer.RenderPage(source, zoomFactor, pageIndex + 1))
            {
                if (withFrame)
                    return bitmap.ToBitmapSource();
                // Cuts 8 pixels off the right and bottom, where the frame shadow lies: a 608 x 808
                // render becomes 600 x 800.
                using (var page = bitmap.Clone(new System.Drawing.Rectangle(0, 0, bitmap.Width - 8, bitmap.Height - 8), bitmap.PixelFormat))
                {
                    return page.ToBitmapSource();
                }
            }
        }
    }
}
