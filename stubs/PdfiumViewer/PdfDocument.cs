// Plain stand-in for PdfiumViewer's PdfDocument, written for this project: page count and page sizes (in points)
// come from the file (read with PDFsharp); Render gives a blank white page, as there is no pdfium renderer, and the
// print document prints those blank pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using PdfSharp.Pdf.IO;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private PdfDocument(IList<SizeF> pageSizes)
        {
            PageSizes = pageSizes;
        }

        public IList<SizeF> PageSizes { get; private set; }

        public int PageCount
        {
            get { return PageSizes.Count; }
        }

        public static PdfDocument Load(string path)
        {
            var pageSizes = new List<SizeF>();
            using (var document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                foreach (var page in document.Pages)
                {
                    var width = (float)page.Width.Point;
                    var height = (float)page.Height.Point;
                    pageSizes.Add(page.Rotate % 180 == 0 ? new SizeF(width, height) : new SizeF(height, width));
                }
            }

            return new PdfDocument(pageSizes);
        }

        /// <summary>A blank white image of the requested size (no renderer in this build).</summary>
        public Image Render(int page, int width, int height, float dpiX, float dpiY, bool forPrinting)
        {
            var image = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            image.SetResolution(dpiX, dpiY);
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
            }

            return image;
        }

        public PrintDocument CreatePrintDocument(PdfPrintMode printMode, float scale)
        {
            return new PdfPrintDocument(this, printMode, scale);
        }

        public void Dispose()
        {
        }
    }
}
