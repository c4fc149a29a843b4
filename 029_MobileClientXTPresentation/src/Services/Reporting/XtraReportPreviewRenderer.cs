/*
 * Renders a report document, held as bytes in memory, into bitmaps for preview. Each public method
 * loads the bytes from the MemorySource into a new XtraReport, uses it and then disposes it, so no
 * report is kept between calls. Pages are exported one at a time as images at 300 DPI.
 * GetPageBounds scales the pixel sizes by 0.32 to get a display size. RenderPage also applies the
 * zoom factor and the screen DPI, then draws a framed image through ResizeImage.
 */
namespace MobileClientXT.Presentation.Services.Reporting;
using System;
using System.Windows;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using Preview.Helper;
using Presentation.Services.Preview;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Preview;

public class XtraReportPreviewRenderer
    {
        /// <summary>
        /// Converts 300 DPI export pixels to preview size: 300 × 0.32 = 96, so at zoom 1 a page is
        /// shown at 96 pixels per inch.
        /// </summary>
        const float DEFAULT_SCALE = 0.32f;
        const int DEFAULT_RENDER_DPI = 300;

        /// <summary>
        /// Gets the page bounds of a document.
        /// </summary>
        /// <param name="source">The document source.</param>
        /// <param name="rotation">The image rotation.</param>
        /// <returns>An array of page sizes.</returns>
        public static System.Windows.Size[] GetPageBounds(IPreviewImageSource source, ImageRotation rotation)
        {
            // load the document
            var rep = LoadReportPreviewFormat(source as MemorySource);

            // get the page infos
            var infos = new System.Windows.Size[rep.Pages.Count];
            // The bounds come from actually rendering each page, so the cost grows with the page
            // count. InternalRender takes one-based page numbers, hence i + 1.
            for (var i = 0; i < infos.Length; i++)
            {
                var img = InternalRender(rep, i + 1);

                // Example: an A4 page exported at 300 DPI is about 2480 × 3508 pixels, which gives
                // a size of about 793.6 × 1122.6.
                infos[i] = new System.Windows.Size(img.Width * DEFAULT_SCALE, img.Height * DEFAULT_SCALE);
                img.Dispose();
            }

            // dispose all
            rep.Dispose();

            return infos;
        }

        public static int CountPages(IPreviewImageSource previewImageSource)
        {
            var rep = LoadReportPreviewFormat(previewImageSource as MemorySource);
            var count = rep.Pages.Count;
            
            rep.Dispose();

            return count;
        }

        // Loads a BYTE format report (in memory!)
        private static XtraReport LoadReportPreviewFormat(MemorySource source)
        {
            var rep = new XtraReport();

            var stream = new MemoryStream(source.Bytes) { Position = 0 };

            // LoadDocument reads the stream before the stream is disposed below.
            rep.PrintingSystem.LoadDocument(stream);

            stream.Dispose();

            return rep;
        }

        /// <summary>
        /// Exports one page, chosen by a one-based page number in PageRange, into a memory stream
        /// and returns it as a standalone Bitmap.
        /// </summary>
        private static System.Drawing.Image InternalRender(XtraReport rep, int page)
        {
            var stream = new MemoryStream();

            rep.PrintingSystem.ExportToImage(stream, new ImageExportOptions(ImageFormat.MemoryBmp)
            {
                ExportMode = ImageExportMode.SingleFilePageByPage,
                PageBorderColor = System.Drawing.Color.White,
                Resolution = DEFAULT_RENDER_DPI,
                PageRange = page.ToString()
            });

            stream.Position = 0;
            System.Drawing.Image image;
            // The image is copied into a new Bitmap because an image created by Image.FromStream
            // depends on its stream staying open. With the copy, both the loaded image and the
            // stream can be disposed.
            using (var loaded = System.Drawing.Image.FromStream(stream))
                image = new Bitmap(loaded);
            stream.Dispose();

            return image;
        }
        
        /// <summary>
        /// pageIndex is passed straight to InternalRender, which treats it as a one-based page
        /// number.
        /// </summary>
        public static Bitmap RenderPage(IPreviewImageSource previewImageSource, float zoomFactor, int pageIndex)
        {
            var rep = LoadReportPreviewFormat(previewImageSource as MemorySource);
            // render the page
            var output = InternalRender(rep, pageIndex);

            var dpi = DpiHelper.GetCurrentDpi();

            // Target size = export size × zoom × 0.32 × screen DPI / 96. For example, a
            // 2480-pixel-wide page at zoom 1 on a 144 DPI screen gives 2480 × 0.32 × 1.5 ≈ 1190
            // pixels. The vertical DPI is used for both width and height.
            var image = ResizeImage(
                output,
                System.Convert.ToInt32(Math.Round(output.Width * zoomFactor * DEFAULT_SCALE * (dpi.VerticalDpi / 96f))),
                System.Convert.ToInt32(Math.Round(output.Height * zoomFactor * DEFAULT_SCALE * (dpi.VerticalDpi / 96f))));

            // dispose all
            rep.Dispose();
            output.Dispose();

            return image;
        }
        
        
        /// <summary>
        /// Draws the image onto a white canvas of the given size. It leaves 8 pixels at the right
        /// and bottom for a thin black border and a dark gray shadow. It then tags the bitmap with
        /// the screen DPI.
        /// </summary>
        public static Bitmap ResizeImage(System.Drawing.Image image, int width, int height)
        {
            var destImage = new Bitmap(width, height);

            var dpi = DpiHelper.GetCurrentDpi();

            using (var graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), 0, 0, destImage.Width, destImage.Height);

                // The page is fitted into width − 8 by height − 8, so its aspect ratio can change
                // slightly.
                graphics.DrawImage(image, 0, 0, destImage.Width - 8, destImage.Height - 8);

#region Rahmen
                // The border outlines the page area. The two gray strips, 7 pixels thick and
                // starting 6 pixels in, form a shadow along the bottom and right edges.
                graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Brushes.Black, 1), 0, 0, destImage.Width - 7, destImage.Height - 7);
                graphics.FillRectangle(System.Drawing.Brushes.DarkGray, 6, destImage.Height - 7, destImage.Width - 6, 7);
                graphics.FillRectangle(System.Drawing.Brushes.DarkGray, destImage.Width - 7, 6, 7, destImage.Height - 7);
#endregion            
            }

            // Giving the bitmap the screen DPI lets WPF map one bitmap pixel to one screen pixel
            // instead of rescaling the image.
            destImage.SetResolution(dpi.HorizontalDpi, dpi.VerticalDpi);

            return destImage;
        }
    }
