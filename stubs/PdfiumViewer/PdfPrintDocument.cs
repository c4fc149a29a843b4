// Plain stand-in for PdfiumViewer's print support, written for this project: where a page goes on the sheet
// (CalculatePrintRectangle), and a print document that prints through .NET's PrintDocument one sheet per PDF page
// (or per page of the range the printer settings ask for), each with the page's blank Render image in that
// rectangle, a page wider than high on a landscape sheet, as there is no pdfium renderer in this build.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace PdfiumViewer
{
    public enum PdfPrintMode
    {
        Shrink,
        DefaultScale,
        UserDefinedScale
    }

    public class PdfPrintDocument : PrintDocument
    {
        private readonly PdfDocument document;
        private readonly PdfPrintMode printMode;
        private readonly float scale;
        private int currentPage;
        private int lastPage;

        public PdfPrintDocument(PdfDocument document, PdfPrintMode printMode, float scale)
        {
            this.document = document;
            this.printMode = printMode;
            this.scale = scale;
        }

        /// <summary>
        /// The rectangle (in 1/100 inch, like pageBounds) a page of pageSize (in points) takes on the sheet, at the
        /// top left of the printable area: at its own size (DefaultScale), times scale (UserDefinedScale) or made
        /// smaller to fit the printable area when it is larger (Shrink).
        /// </summary>
        public static Rectangle CalculatePrintRectangle(SizeF pageSize, Rectangle pageBounds, RectangleF printableArea, PdfPrintMode printMode, float scale)
        {
            var width = pageSize.Width * 100f / 72f;
            var height = pageSize.Height * 100f / 72f;
            var factor = 1f;
            if (printMode == PdfPrintMode.UserDefinedScale)
            {
                factor = scale;
            }
            else if (printMode == PdfPrintMode.Shrink)
            {
                factor = Math.Min(1f, Math.Min(printableArea.Width / width, printableArea.Height / height));
            }

            return new Rectangle((int)printableArea.Left, (int)printableArea.Top, (int)(width * factor), (int)(height * factor));
        }

        /// <summary>All pages, or FromPage to ToPage (1-based) when the settings ask for some pages.</summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            var somePages = PrinterSettings.PrintRange == PrintRange.SomePages;
            currentPage = somePages ? PrinterSettings.FromPage - 1 : 0;
            lastPage = somePages ? PrinterSettings.ToPage - 1 : document.PageCount - 1;
            base.OnBeginPrint(e);
        }

        /// <summary>A page wider than high goes on a landscape sheet, as the print preview shows it.</summary>
        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            var pageSize = document.PageSizes[currentPage];
            e.PageSettings.Landscape = pageSize.Width > pageSize.Height;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            var rectangle = CalculatePrintRectangle(document.PageSizes[currentPage], e.PageBounds, e.PageSettings.PrintableArea, printMode, scale);
            using (var image = document.Render(currentPage, (int)(rectangle.Width * e.Graphics.DpiX / 100), (int)(rectangle.Height * e.Graphics.DpiY / 100), e.Graphics.DpiX, e.Graphics.DpiY, true))
            {
                e.Graphics.DrawImage(image, rectangle);
            }

            currentPage++;
            e.HasMorePages = currentPage <= lastPage;
            base.OnPrintPage(e);
        }
    }
}
