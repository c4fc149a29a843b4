// Plain stand-in for DevExpress XtraPrinting, written for this project: the document of a report (its blank pages)
// and its export options. ExportToPdf writes the pages as blank PDF pages with the options' document info (PDFsharp);
// LoadDocument and ExportToImage throw NotSupportedException.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Pdf;

namespace DevExpress.XtraPrinting
{
    /// <summary>A blank page of the document; its size is in points.</summary>
    public class Page
    {
        internal Page(double width, double height)
        {
            Width = width;
            Height = height;
        }

        internal double Width { get; private set; }

        internal double Height { get; private set; }
    }

    public class PrintingSystemBase
    {
        public PrintingSystemBase()
        {
            Pages = new List<Page>();
        }

        /// <summary>The pages of the document, made by XtraReport.CreateDocument.</summary>
        internal IList<Page> Pages { get; private set; }

        public void LoadDocument(Stream stream)
        {
            throw NotAvailable.Renderer();
        }

        public void ExportToImage(Stream stream, ImageExportOptions options)
        {
            throw NotAvailable.Renderer();
        }

        /// <summary>
        /// Writes the pages as blank PDF pages, with the title, author, keywords and application (as creator) of the
        /// options.
        /// </summary>
        public void ExportToPdf(Stream stream, PdfExportOptions options)
        {
            using (var document = new PdfDocument())
            {
                document.Info.Title = options.DocumentOptions.Title;
                document.Info.Author = options.DocumentOptions.Author;
                document.Info.Keywords = options.DocumentOptions.Keywords;
                document.Info.Creator = options.DocumentOptions.Application;
                foreach (var page in Pages)
                {
                    var pdfPage = document.AddPage();
                    pdfPage.Width = page.Width;
                    pdfPage.Height = page.Height;
                }
                document.Save(stream, false);
            }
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
