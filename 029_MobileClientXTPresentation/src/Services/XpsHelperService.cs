/*
 * Converts between in-memory visuals, XPS packages and PDF files. Visuals are serialized into an
 * XPS byte array, and optional barcode placements are appended to it as an extra XML zip entry.
 * That byte array then feeds two paths: loading into a displayable fixed document sequence through
 * a temp file, or conversion to PDF. The PDF path first renders the XPS into an intermediate PDF,
 * then redraws each page onto A4 pages of a new document that carries author, title and protection
 * settings. Stored barcode placements are drawn as vector barcodes on the pages they name, and the
 * result can be zipped into a stream container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml.Serialization;
using Ionic.Zip;
using MobileClientXT.Domain.Sys;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using NLog;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Xps;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Applications.Services;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using DevExpress.XtraPrinting.BarCode;


namespace MobileClientXT.Presentation.Services
{
    [Export(typeof(IXpsHelperService))]    
    public class XpsHelperService : IXpsHelperService
    {
        #region Constants

        /// <summary>
        /// Entry name under which barcode placements travel inside the XPS zip; the writer and the
        /// reader both use it, so they must stay in step.
        /// </summary>
        private const string DEFAULT_BARCODE_PLACEMENT_FILE_NAME = "barcodeplacement.xml";

        #endregion

        #region Fields

        private readonly IConfigurationService configurationService;
        static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructors

        [ImportingConstructor]
        public XpsHelperService(IConfigurationService configurationService)
        {
            this.configurationService = configurationService;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A fresh GUID per call gives every cached copy its own file name, so parallel loads never
        /// overwrite each other.
        /// </summary>
        private string GetCachedDocumentFilename()
        {
            return Path.Combine(CommonUtils.GetDocumentCacheDirectory(true), $"cachedDoc{Guid.NewGuid().ToString() }.xps");
        }
        
        #endregion
        
        #region IXpsHelperService Members        

        /// <summary>
        /// Works entirely in memory. The XPS package is written and closed first, and only then is
        /// it reopened as a plain zip to append the placement entry, because an XPS package is a
        /// ZIP container.
        /// </summary>
        public byte[] CreateXpsBinaryFromVisuals(IList<Visual> visuals, VectorBarcodePlacements vectorBarcodes = null)
        {
            var ms = new MemoryStream();

            // Create a Package object, without using a file
            Package package = Package.Open(ms, FileMode.Create);
            // A visuals collator writes every visual as its own page within one batch.
            XpsDocument xpsDoc = new XpsDocument(package);
            XpsDocumentWriter xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDoc);

            SerializerWriterCollator sw = xpsDocumentWriter.CreateVisualsCollator();
            sw.BeginBatchWrite();

            foreach (Visual v in visuals)
            {
                sw.Write(v);
            }

            sw.EndBatchWrite();

            // Closing the document and package flushes the zip structure into ms; reading ms
            // before this point would give an incomplete archive.
            xpsDoc.Close();
            package.Close();

            //
            // Embedded Vector Barcodes are stored via ZipEntry into the Xps
            // 
            if (vectorBarcodes != null)
            {
                // The placements become XML in a separate stream, which is rewound so the zip
                // entry reads it from the start.
                XmlSerializer ser = new XmlSerializer(typeof (VectorBarcodePlacements));
                MemoryStream stm = new MemoryStream();
                ser.Serialize(stm, vectorBarcodes);
                stm.Position = 0;

                ms.Position = 0;
                using (ZipFile z = ZipFile.Read(ms))
                {
                    z.AddEntry(DEFAULT_BARCODE_PLACEMENT_FILE_NAME, stm);

                    // The augmented archive is saved into a new stream, which replaces ms; without
                    // a placement object, the untouched package bytes are returned.
                    ms = new MemoryStream();
                    z.Save(ms);
                }
            }
            return ms.ToArray();
        }

        /// <summary>
        /// The bytes are written to a uniquely named cache file because the XPS document is opened
        /// from a path here.
        /// </summary>
        public object ConvertBinaryXpsToDocumentSequence(byte[] data)
        {
            string filename = GetCachedDocumentFilename();
            FileStream fileStream = new FileStream(filename, FileMode.Create);
            fileStream.Write(data, 0, data.Length);
            fileStream.Close();

            XpsDocument document = new XpsDocument(filename, FileAccess.Read);
            FixedDocumentSequence fixedDocSeq = document.GetFixedDocumentSequence();
            DocumentPaginator paginator = fixedDocSeq.DocumentPaginator;

            // Every page is fetched and laid out while the document is still open. This way the
            // returned sequence already holds realized pages after document.Close runs.
            for (int i = 0; i < paginator.PageCount; i++)
            {
                FixedPage fp = paginator.GetPage(i).Visual as FixedPage;
                fp.UpdateLayout();
            }

            document.Close();

            return fixedDocSeq;
        }

        /// <summary>
        /// Returns null when conversion or zipping fails; otherwise returns a container whose
        /// stream holds a zip with one PDF entry. The page callback passed in does nothing.
        /// </summary>
        public StreamContainer CreateAndCompressPDFDocument(byte[] data, string name, string title = null )
        {
            StreamContainer extractedContainer = null;

            string filename = Path.Combine(CommonUtils.GetDocumentCacheDirectory(true),
                                  CommonUtils.GenerateGUID( ) + ".pdf");

            // Convert the Document
            if (
                ConvertXpsToPdf(data, filename,
                                p =>
                                    {
                                    },title))

            {
                // The PDF Document should be in the document cache dir
                // The full path of the document is in variable 'filename'
                // Now take the document and pack it into the ZipStream
                using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    var resultContainer = new StreamContainer();
                    // The entry name is the caller's name plus ".pdf", made file-name safe. For
                    // example, "Order 7" becomes the entry "Order 7.pdf" if it has no unsafe
                    // characters.
                    resultContainer.Name = CommonUtils.EnsureSafeFileName($"{name}.pdf", false);

                    // A count above zero from the zip helper counts as success; zero leaves
                    // extractedContainer null.
                    if (CommonUtils.CreateZipFromStream(new List<Tuple<string, Stream>>
                                                             {
                                                                 new Tuple<string, Stream>(resultContainer.Name, stream)
                                                             },
                                                        resultContainer.Stream) > 0)
                    {
                        extractedContainer = resultContainer;

                        logger.Info("PDF Document {0} successfully added to Zip Stream. Temp File name was {1}",
                                    resultContainer.Name, filename);
                    }
                    else
                    {
                        logger.Error("PDF Document {0} couldn't be added to Zip Stream. Temp File name was {1}",
                                    resultContainer.Name, filename);
                    }
                }

                // The temp PDF is removed after zipping, and a failed delete is only logged so it
                // does not undo the result.
                try
                {
                    File.Delete(filename);
                }
                catch (Exception ex)
                {
                    logger.Error("Could not delete temp file", ex);
                }
            }

            return extractedContainer;
        }

        /// <summary>
        /// Returns null when the XPS has no placement entry, for example when it was built without
        /// a placement object.
        /// </summary>
        private VectorBarcodePlacements ExtractVectorBarcodePlacementsFromXps(byte[] xpsData)
        {
            VectorBarcodePlacements pl = null;
            using (ZipFile zip = ZipFile.Read(new MemoryStream(xpsData)))
            {
                // Only the first matching entry is deserialized if several exist.
                var entries =zip.SelectEntries(DEFAULT_BARCODE_PLACEMENT_FILE_NAME);

                if ((entries != null)
                    && (entries.Count > 0))
                {
                    ZipEntry e = entries.FirstOrDefault();
                    var s = new MemoryStream();
                    e.Extract(s);
                    s.Position = 0;

                    var ser = new XmlSerializer(typeof (VectorBarcodePlacements));
                    pl = (VectorBarcodePlacements) ser.Deserialize(s);
                }
            }

            return pl;
        }
        
        /// <summary>
        /// Placements match on PageNumber against the 1-based page index passed in, so a placement
        /// for page 1 lands on the first output page.
        /// </summary>
        private void AddVectorBarcodeToPage(XGraphics graph, VectorBarcodePlacements vectorBarcodes, int page)
        {
            if (vectorBarcodes != null)
            {
                foreach (
                    VectorBarcodePlacement vectorBarcodePlacement in
                        vectorBarcodes.Placements.Where(pl => pl.PageNumber == page))
                {
                    // Code128 uses character set A; QR uses byte compaction with error level Q.
                    // Any other type keeps the barcode control's default symbology.
                    XRBarCode barcode = new XRBarCode();
                    if (vectorBarcodePlacement.VectorBarcodeType == VectorBarcodeType.vbtCode128)
                    {
                        barcode.Symbology = new Code128Generator();
                        ((Code128Generator)barcode.Symbology).CharacterSet = Code128Charset.CharsetA;
                    }
                    if (vectorBarcodePlacement.VectorBarcodeType == VectorBarcodeType.vbtQrCode)
                    {
                        barcode.Symbology = new QRCodeGenerator();
                        ((QRCodeGenerator)barcode.Symbology).CompactionMode = QRCodeCompactionMode.Byte;
                        ((QRCodeGenerator) barcode.Symbology).ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.Q;
                    }

                    // Width and height are cast to int, so fractional sizes are truncated (40.9
                    // becomes 40), while the placement rectangle below keeps the exact values.
                    barcode.Width = (int)vectorBarcodePlacement.Width;
                    barcode.Height = (int)vectorBarcodePlacement.Height;

                    barcode.Top = 0;
                    barcode.Left = 0;
                    barcode.AutoModule = true;
                    barcode.ShowText = false;
                    barcode.Text = vectorBarcodePlacement.BarcodeData;

                    // The barcode is rendered as a single-page report sized exactly to the barcode
                    // with zero margins, so the exported PDF page contains just the barcode.
                    XtraReport report = new XtraReport();
                    report.PaperKind = PaperKind.Custom;
                    report.PageWidth = (int)vectorBarcodePlacement.Width;
                    report.PageHeight = (int)vectorBarcodePlacement.Height;
                    report.Margins =new System.Drawing.Printing.Margins(0, 0, 0, 0);

                    DetailBand detailBand = new DetailBand();
                    detailBand.Controls.Add(barcode);
                    
                    report.Bands.Add(detailBand);
                    report.CreateDocument();

                    MemoryStream m=new MemoryStream();
                    report.ExportToPdf(m);
                    report.Dispose();
                    m.Position = 0;

                    // The exported PDF page is imported as a form, which keeps the barcode as
                    // vector graphics rather than a bitmap.
                    XPdfForm bp = XPdfForm.FromStream(m);
                    bp.PageNumber = 1;
                    // The barcode is stretched into the placement rectangle at the stored left and
                    // top position on the target page.
                    XRect a = new XRect(vectorBarcodePlacement.Left, vectorBarcodePlacement.Top, vectorBarcodePlacement.Width, vectorBarcodePlacement.Height);
                    
                    graph.DrawImage(bp,a);

               }
            }
        }

        /// <summary>
        /// Returns false and logs the error if any step inside the try fails; the document is
        /// closed in all cases.
        /// </summary>
        public bool ConvertXpsToPdf(byte[] data, Stream targetStream, Action<PdfPage> pdfPagePostProcessing, string title = null, bool a5Etikett=false)
        {
            bool result = false;

            var doc = new PdfDocument();

            #region Set document info

            // The author is set only when the configured account has personal data.
            var account = configurationService.GetFbUserSettings().Account;
            if (account != null &&
                account.Personal != null)
            {
                doc.Info.Author = account.Personal.CompleteName;
            }

            doc.Info.Creator = "GALSANIA Mobil XT";
            doc.Info.CreationDate = DateTime.Now;
            doc.Info.ModificationDate = DateTime.Now;
            doc.Info.Title = title;

            // Set security
            PdfService.SetPdfProtection(doc, configurationService.IsEncryption(), null);

            #endregion

            // Placements are read from the original XPS bytes before conversion, because the
            // intermediate PDF does not carry them.
            VectorBarcodePlacements pl = ExtractVectorBarcodePlacementsFromXps(data);
            try
            {
                XPdfForm image =
                    XPdfForm.FromStream(ConvertXpsToPdfDocument(data, pdfPagePostProcessing));

                // Form pages are 1-based, so the loop runs from 1 through PageCount inclusive.
                for (int i = 1; i < image.PageCount + 1; i++)
                {
                    image.PageNumber = i;
                    var page = doc.Pages.Add();
                    page.Size = PdfSharp.PageSize.A4;
                    XGraphics graph;
                    // In normal mode, orientation follows the source page's aspect (an 800 by 600
                    // source gives landscape), and the page is scaled to fill A4.
                    if (!a5Etikett)
                    {
                        page.Orientation = image.Size.Height > image.Size.Width ? PdfSharp.PageOrientation.Portrait : PdfSharp.PageOrientation.Landscape;   
                        graph = XGraphics.FromPdfPage(page);
                        var pageRect = new XRect(0, 0, (double) page.Width, (double) page.Height);
                        graph.DrawImage(image, pageRect);
                    }
                    else
                    {
                        // For the A5 label layout, orientation is inverted and the same page is
                        // drawn twice side by side. A portrait source gives landscape A4, about
                        // 842 by 595 points, so each copy gets a 421-point-wide half.
                        page.Orientation = image.Size.Height > image.Size.Width ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;   
                        graph = XGraphics.FromPdfPage(page);
                        var leftHalf = new XRect(0, 0, (double) page.Width/2, (double) page.Height);
                        graph.DrawImage(image, leftHalf);

                        var rightHalf = new XRect((double)page.Width / 2, 0, (double)page.Width / 2, (double)page.Height);
                        graph.DrawImage(image, rightHalf);
                    }
                    // Barcodes are drawn with the page's graphics after the page image, so they
                    // sit on top of it.
                    AddVectorBarcodeToPage(graph, pl, i);
                }

                doc.Save(targetStream, false);
                result = true;
            }
            catch (Exception ex)
            {
                logger.Info("20150701142403");
                logger.Error(ex);
            }
            finally
            {
                doc.Close();
            }

            return result;
        }

        /// <summary>
        /// Returns null if the XPS has no fixed document. The optional callback can alter each page
        /// after rendering and before the page is closed.
        /// </summary>
        private static MemoryStream ConvertXpsToPdfDocument(byte[] xpsData, Action<PdfPage> pdfPagePostProcessing = null)
        {
            MemoryStream result = null;
            PdfSharp.Xps.XpsModel.XpsDocument xpsDocument = null;
            try
            {
                xpsDocument = PdfSharp.Xps.XpsModel.XpsDocument.Open(new MemoryStream(xpsData));
                PdfSharp.Xps.XpsModel.FixedDocument document = xpsDocument.GetDocument();
                PdfDocument pdfDocument = new PdfDocument();
                XpsConverter xpsConverter = new XpsConverter(pdfDocument, xpsDocument);


                if (document != null)
                {
                    for (int index = 0; index < document.PageCount; index++)
                    {
                        PdfPage pp = xpsConverter.CreatePage(index);
                        xpsConverter.RenderPage(pp, index);
                        if (pdfPagePostProcessing != null)
                        {
                            pdfPagePostProcessing(pp);
                        }
                        // Each page is closed once rendered and post-processed; the whole document
                        // is then saved to a new stream.
                        pp.Close();
                    }

                    result = new MemoryStream();
                    pdfDocument.Save(result, false);
                    pdfDocument.Close();
                }
            }
            finally
            {
                if (xpsDocument != null)
                {
                    xpsDocument.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Writes to a file path; exceptions from creating the file are logged and reported as
        /// false. The default full-page layout is used here.
        /// </summary>
        public bool ConvertXpsToPdf(byte[] data, string targetFilename, Action<PdfPage> pdfPagePostProcessing, string title = null)        
        {
            try
            {
                using (var targetStream = new FileStream(targetFilename, FileMode.Create))
                {
                    // The using block disposes the file stream even when the inner conversion
                    // returns false.
                    return ConvertXpsToPdf(data, targetStream, pdfPagePostProcessing, title);
                }
            }
            catch (Exception ex)
            {
                logger.Info("20150701142412");
                logger.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// Draws the bitmap into the given rectangle on an existing page.
        /// </summary>
        public void DrawImageToPdf(PdfPage page, System.Windows.Media.Imaging.BitmapSource bmpSource, double x, double y, double width, double height)
        {
            var graph = XGraphics.FromPdfPage(page);
            // PDFsharp 6 (GDI build) has no XImage.FromBitmapSource: the bitmap goes in as PNG.
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bmpSource));
            var stream = new System.IO.MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            var image = XImage.FromStream(stream);
            graph.DrawImage(image, x, y, width, height);
        }

        #endregion
}
}
