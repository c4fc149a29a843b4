// Plain stand-in for PdfiumViewer's print support, written for this project: where a page goes on the sheet
// (CalculatePrintRectangle), and a print document whose Print() fails with NotSupportedException, as there is no
// pdfium renderer in this build.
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

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            throw new NotSupportedException("PdfiumViewer (pdfium) is not part of this build: PDF documents cannot be printed.");
        }
    }
}
