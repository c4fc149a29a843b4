// Small working replacement for PdfSharp.Xps, written for this project: adds a PDF page per XPS page (same size)
// and draws the XPS page on it as an image rendered by WPF at 200 dpi. Runs on a WPF (STA) thread.
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    public class XpsConverter
    {
        private const double RenderDpi = 200;
        private readonly PdfDocument pdfDocument;
        private readonly XpsModel.XpsDocument xpsDocument;
        private XpsModel.FixedDocument fixedDocument;

        public XpsConverter(PdfDocument pdfDocument, XpsModel.XpsDocument xpsDocument)
        {
            this.pdfDocument = pdfDocument;
            this.xpsDocument = xpsDocument;
        }

        /// <summary>Adds a PDF page of the size of XPS page index (0-based).</summary>
        public PdfPage CreatePage(int index)
        {
            var size = GetFixedDocument().Paginator.GetPage(index).Size;
            var page = pdfDocument.AddPage();
            page.Width = XUnit.FromPoint(size.Width * 72 / 96);
            page.Height = XUnit.FromPoint(size.Height * 72 / 96);
            return page;
        }

        /// <summary>Draws XPS page index (0-based) over the whole of page.</summary>
        public void RenderPage(PdfPage page, int index)
        {
            var documentPage = GetFixedDocument().Paginator.GetPage(index);
            var size = documentPage.Size;
            var bitmap = new RenderTargetBitmap(
                (int)Math.Ceiling(size.Width * RenderDpi / 96), (int)Math.Ceiling(size.Height * RenderDpi / 96),
                RenderDpi, RenderDpi, PixelFormats.Pbgra32);
            var background = new DrawingVisual();
            using (var context = background.RenderOpen())
            {
                context.DrawRectangle(Brushes.White, null, new System.Windows.Rect(size));
            }

            bitmap.Render(background);
            bitmap.Render(documentPage.Visual);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            var png = new MemoryStream();
            encoder.Save(png);
            png.Position = 0;

            using (var image = XImage.FromStream(png))
            using (var graphics = XGraphics.FromPdfPage(page))
            {
                graphics.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
            }
        }

        private XpsModel.FixedDocument GetFixedDocument()
        {
            return fixedDocument ?? (fixedDocument = xpsDocument.GetDocument());
        }
    }
}
