// Plain stand-in for DevExpress XtraPrinting, written for this project: the document of a report and its export
// options. LoadDocument, ExportToImage and ExportToPdf throw NotSupportedException.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DevExpress.XtraPrinting
{
    public class Page
    {
    }

    public class PrintingSystemBase
    {
        public void LoadDocument(Stream stream)
        {
            throw NotAvailable.Renderer();
        }

        public void ExportToImage(Stream stream, ImageExportOptions options)
        {
            throw NotAvailable.Renderer();
        }

        public void ExportToPdf(Stream stream, PdfExportOptions options)
        {
            throw NotAvailable.Renderer();
        }
    }

    public enum PdfJpegImageQuality
    {
        Medium
    }

    public class PdfDocumentOptions
    {
        public string Author { get; set; }

        public string Keywords { get; set; }

        public string Application { get; set; }

        public string Title { get; set; }
    }

    public class PdfExportOptions
    {
        public PdfExportOptions()
        {
            DocumentOptions = new PdfDocumentOptions();
        }

        public bool Compressed { get; set; }

        public PdfJpegImageQuality ImageQuality { get; set; }

        public PdfDocumentOptions DocumentOptions { get; private set; }
    }

    public enum ImageExportMode
    {
        SingleFilePageByPage
    }

    public class ImageExportOptions
    {
        public ImageExportOptions(ImageFormat format)
        {
        }

        public ImageExportMode ExportMode { get; set; }

        public Color PageBorderColor { get; set; }

        public int Resolution { get; set; }

        public string PageRange { get; set; }
    }
}
