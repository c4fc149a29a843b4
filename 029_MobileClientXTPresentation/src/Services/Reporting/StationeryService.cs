namespace MobileClientXT.Presentation.Services.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Linq.Dynamic.Core;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;

    using DevExpress.XtraReports.UI;

    using MobileClientXT.Applications.Services;
    using MobileClientXT.Applications.Services.Plugins;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Plugins;
    using MobileClientXT.Domain.Reports;
    using MobileClientXT.Foundation;

    using NLog;

    /// <summary>
    ///   Implements the interface for the <see cref="StationeryService" />
    /// </summary>
    internal class StationeryService : IStationeryService
    {
        /// <summary>
        ///   The name of the stationery manifest file in the xps file
        /// </summary>
        private const string STATIONERY_MANIFEST_FILENAME = "stationery-manifest.xml";

        /// <summary>
        ///   Indicates the logging instance
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///   Stores the plugin manager. (Not thread safe.)
        /// </summary>
        private readonly IPluginManager pluginManager;

        /// <summary>
        ///   Indicates the stationery cache
        /// </summary>
        private readonly Dictionary<string, LoadedStationary> stationeryCache;

        /// <summary>
        ///   Indicates the currenlty stationeryInfo
        /// </summary>
        private StationeryInfo stationery;

        /// <summary>
        ///   Stores the loading stationery task
        /// </summary>
        private Task<MemoryStream> initStationeryTask;

        /// <summary>
        ///   Initializes a new instance of the <see cref="StationeryService" /> class.
        /// </summary>
        /// <param name="pluginManager">The plugin manager</param>
        public StationeryService(IPluginManager pluginManager)
        {
            // initialize working sets
            this.stationeryCache = new Dictionary<string, LoadedStationary>();

            // in dependency injection we need to get the plugin manager because the real one is not known at this time
            this.pluginManager = pluginManager;
        }

        /// <summary>
        /// Loads the stationery of a plugin
        /// </summary>
        /// <param name="pi">The plugin instance</param>
        /// <returns>Null if the stationery could not be loaded; else the stationery and the id</returns>
        private LoadedStationary LoadStationery(PluginInstance pi)
        {
            // Stays null when the bundle has no manifest or loading throws, so the caller skips
            // the plugin instead of caching it.
            LoadedStationary retVal = null;
            try
            {
                // read manifest file
                var files = pi.Files;
                // The manifest name is matched exactly and case-sensitively, and only the first
                // entry with that name is used.
                var manifestFile =
                    files.FirstOrDefault(val => string.Equals(val.Item1, STATIONERY_MANIFEST_FILENAME));
                if (manifestFile != null)
                {
                    var stationer = AdvancedSerializationService<StationeryInfo>.Deserialize(manifestFile.Item2.ToArray());
                    var stream = pi.ContentStream;

                    // This fills in, in place, any margin the manifest leaves out with the margin
                    // from the Word document, so the cached StationeryInfo holds the complete set.
                    this.GetStationeryMargins(stream, stationer.Margins);
                    // Reading the margins moves the stream, so it is rewound before the stream is
                    // cached and later read again.
                    stream.Position = 0;

                    retVal = new LoadedStationary
                    {
                        Data = stream,
                        Id = pi.PluginManifest.Id,
                        StationeryInfo = stationer
                    };
                }
            }
            catch (Exception ex)
            {
                // A bad bundle is only logged, so one broken plugin does not stop the others from
                // registering.
                logger.Error(
                        "Could not load stationery from plugin '{0}' cause: {1}", pi.PluginFile, ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Registers all available stationery documents
        /// </summary>
        public void RegisterStationeryDocuments()
        {
            // clear working sets
            this.stationeryCache.Clear();

            foreach (var pi in this.pluginManager.FindPermittedPluginByType(PluginType.ptStationery))
            {
                // When two plugins share an id, the first permitted one wins and the later ones
                // are never loaded.
                if (!this.stationeryCache.ContainsKey(pi.PluginManifest.Id))
                {
                    // load stationery and cache it
                    var loadedStationery = LoadStationery(pi);
                    if (loadedStationery != null)
                    {
                        this.stationeryCache.Add(loadedStationery.Id, loadedStationery);
                    }
                }
            }
        }

        /// <summary>
        /// Renders a stationery
        /// </summary>
        /// <param name="stationeryId">The stationery id</param>
        /// <param name="data">The data</param>
        /// <returns>the defined margins of the xps stationery</returns>
        public ReportMargins RenderStationery(string stationeryId, object data)
        {
            if (string.IsNullOrEmpty(stationeryId))
            {
                // The pending task and the current stationery are both reset, so a later
                // AssignStationery returns the report unchanged.
                this.initStationeryTask = null;
                this.stationery = null;
                return null;
            }

            LoadedStationary loadedStationary;
            this.stationeryCache.TryGetValue(stationeryId, out loadedStationary);
            if (loadedStationary == null)
            {
                this.initStationeryTask = null;
                this.stationery = null;
                return null;
            }

            // This is set at once, before the background work finishes; AssignStationery waits for
            // the task later, in GetStationeryPdf.
            this.stationery = loadedStationary.StationeryInfo;
            // The chain runs data mapping, then filling the Word template, then the Word-to-PDF
            // export. Each step runs on the thread pool, and an exception in an earlier step
            // surfaces through task.Result in the next one.
            Task<Tuple<StationeryInfo, Dictionary<string, string>>> createSeplacementTextTask =
                new Task<Tuple<StationeryInfo, Dictionary<string, string>>>(
                    (param) =>
                    {
                        var stationeryInfo = param as StationeryInfo;
                        return new Tuple<StationeryInfo, Dictionary<string, string>>(
                            stationeryInfo, CreateReplaceDictionary(stationeryInfo, data));
                    }, this.stationery);

            Task<MemoryStream> docxStream = createSeplacementTextTask.ContinueWith(task =>
            {
                return RenderDocumentOpenXML(loadedStationary.Data, task.Result.Item2);
            });
            this.initStationeryTask = docxStream.ContinueWith(task => CreateStationeryPdfInterOp(task.Result));
                
            // Only the first task is started by hand; the continuations start on their own when
            // the task before them completes.
            createSeplacementTextTask.Start();

            // Returned at once, without waiting for rendering, so the caller can apply the margins
            // to the report while the PDF is still being produced.
            return loadedStationary.StationeryInfo.Margins;
        }

        /// <summary>
        ///   Assigns the stationery to a pdf report document
        /// </summary>
        /// <param name="pdfReport">The original pdf report</param>
        /// <param name="margins">A optional margins overrides the margins of the stationery</param>
        /// <returns>The report</returns>
        public byte[] AssignStationery(byte[] pdfReport, ReportMargins margins = null)
        {
            // This blocks until the background rendering has finished.
            Stream stationeryPdf = this.GetStationeryPdf();
            if (this.stationery == null || stationeryPdf == null)
            {
                return pdfReport;
            }

            var usedMargins = margins ?? this.stationery.Margins;
            usedMargins = ConvertMargins2PdfUnit(usedMargins);
            // In PDF points; a missing left margin means the report is drawn flush at the left
            // edge.
            double leftMargin = usedMargins.LeftMargin ?? 0;
            var resultPdf = PdfService.OpenDocument(pdfReport, PdfSharp.Pdf.IO.PdfDocumentOpenMode.ReadOnly);
            var combinedPdfDoc = new PdfSharp.Pdf.PdfDocument();

            var pageCount = resultPdf.PageCount;
            var stationeryPdfForm = PdfSharp.Drawing.XPdfForm.FromStream(stationeryPdf);
            var reportPdfForm = PdfSharp.Drawing.XPdfForm.FromStream(new MemoryStream(pdfReport));
            for (int index = 0; index < pageCount; index++)
            {
                var page = combinedPdfDoc.Pages.Add();
                // Every output page is forced to A4, whatever the size of the report or stationery
                // pages.
                page.Size = PdfSharp.PageSize.A4;

                // Set subpage for larger stationeries
                var stationeryPdfRect = new PdfSharp.Drawing.XRect(0, 0, (double)page.Width, (double)page.Height);
                var stationeryGraphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
                    
                // PDFsharp page numbers start at 1, while the index helper works from 0.
                stationeryPdfForm.PageNumber =
                    GetStationeryPageIndex(index, pageCount, stationeryPdfForm.PageCount) + 1;
                // The stationery is drawn first and the report on top of it, so the report must
                // have a transparent background (see SetMargins).
                stationeryGraphics.DrawImage(stationeryPdfForm, stationeryPdfRect);

                // Set report position
                var orgPage = resultPdf.Pages[index];
                var pdfRect = new PdfSharp.Drawing.XRect(
                    leftMargin, 0, (double)orgPage.Width, (double)orgPage.Height);
                reportPdfForm.PageNumber = index + 1;
                stationeryGraphics.DrawImage(reportPdfForm, pdfRect);

                stationeryGraphics.Dispose();
            }
            
            using (var ms = new MemoryStream())
            {
                combinedPdfDoc.Save(ms, false);
                combinedPdfDoc.Close();
                byte[] bytes = ms.ToArray();
                return bytes;
            }
        }

        /// <summary>
        /// Assigns the stationery to a report
        /// </summary>
        /// <param name="report">The report</param>
        /// <param name="margins">A optional margins overrides the margins of the stationery</param>
        public void SetMargins(XtraReport report, ReportMargins margins = null)
        {
            // Nothing is done when there is neither stationery nor an override; an override alone
            // is still applied.
            if (report == null || (this.stationery == null && margins == null)) return;

            var usedMargins = margins ?? this.stationery.Margins;

            // change unit of margin dependent to the reportunit
            usedMargins = ConvertMargins2ReportUnit(report.ReportUnit, usedMargins);

            // Transparenter Hintergrund ist notwendig für das Druckformular
            report.BeginUpdate();
            // Without a transparent page colour the report would hide the stationery drawn
            // underneath it.
            report.PageColor = System.Drawing.Color.Transparent;

            // Seitenränder von Header und Footer müssen im Designer gesetzt werden
            if (usedMargins.HeaderMargin != null)
            {
                // A PageHeaderBand is added when none exists. The label holding
                // a single space keeps the new band from being empty.
                if (report.Bands[BandKind.PageHeader] == null)
                {
                    PageHeaderBand hdr;
                    report.Bands.Add(hdr = new PageHeaderBand { Name = "AHeaderName", Controls = { new XRLabel { Text = " " } } });
                }
                report.Bands[BandKind.PageHeader].HeightF = usedMargins.HeaderMargin.Value;
            }
            if (usedMargins.FooterMargin != null)
            {
                // A ReportFooterBand is added when none exists, and its single-space label keeps
                // the band from being empty.
                if (report.Bands[BandKind.ReportFooter] == null)
                {
                    ReportFooterBand ftr;
                    report.Bands.Add(ftr = new ReportFooterBand { Name = "AFooterName", Controls = { new XRLabel { Text = " " } } });
                }
                report.Bands[BandKind.ReportFooter].HeightF = usedMargins.FooterMargin.Value;
            }
            // Top and bottom margins are applied only when the report already has those bands; no
            // margin band is created here.
            if (usedMargins.TopMargin != null && report.Bands[BandKind.TopMargin] != null)
            {
                report.Bands[BandKind.TopMargin].HeightF = usedMargins.TopMargin.Value;
            }
            if (usedMargins.BottomMargin != null && report.Bands[BandKind.BottomMargin] != null)
            {
                report.Bands[BandKind.BottomMargin].HeightF = usedMargins.BottomMargin.Value;
            }

            report.EndUpdate();
            var left = usedMargins.LeftMargin ?? 0;
            var right = usedMargins.RightMargin ?? 0;

            /* PaperKind is temporarily changed to 'Custom' by calling a SetPageKind procedure,
             * which regenerates the report's PageSize based on the specified PageWidth, 
             * PageHeight and PageKind properties.
             * http://documentation.devexpress.com/CoreLibraries/DevExpress.XtraReports.UI.XtraReportBase.PageWidth.
             * http://documentation.devexpress.com/#CoreWindowsAndWebForms/CustomDocument13610
            */
            var width = report.PageSize.Width - (int)(left + right);
            // The page kind must become Custom before PageWidth is set, or the width would be
            // recalculated from the standard paper size.
            report.PaperKind = PaperKind.Custom;
            // For example, on an A4 report in hundredths of an inch (827 wide) with left and right
            // margins of 98 and 78, the new width is 827 - 176 = 651.
            report.PageWidth = (int)width;
        }

        /// <summary>
        /// Determines the matched stationery by type
        /// </summary>
        /// <param name="documentClass">The report type</param>
        /// <returns>Null if no match could made else the first matched stationery index</returns>
        public string GetStationeryIdByReportType(AttachedDocumentClass documentClass)
        {
            // The first cached stationery listing the document class wins; the order follows the
            // dictionary, which is not sorted by any key.
            var first = stationeryCache.Values.FirstOrDefault(si => si.StationeryInfo.AssignedReportTypes != null && si.StationeryInfo.AssignedReportTypes.Any(t => t == documentClass));
            if (first != null)
            {
                return first.Id;
            }

            return null;
        }

        /// <summary>
        /// Gets the pdf bytes stream
        /// </summary>
        /// <returns>Pdf stream</returns>
        private Stream GetStationeryPdf()
        {
            // A faulted task yields no stationery. Wait would throw on a faulted task, so that
            // check comes first.
            if (this.initStationeryTask != null && !this.initStationeryTask.IsFaulted)
            {
                try
                {
                    this.initStationeryTask.Wait();
                }
                catch (AggregateException ex)
                {
                    logger.Error("Could not render stationery: {0}", ex.Message);
                    return null;
                }
                if (this.initStationeryTask.Result != null && this.initStationeryTask.Result.CanSeek)
                {
                    // The same stream is reused on every call, so it is rewound before each read.
                    this.initStationeryTask.Result.Position = 0;
                }

                return this.initStationeryTask.Result;
            }

            return null;
        }

        /// <summary>
        ///   - Gets the measurements of the stationery bundle <see cref="StationeryInfo" />
        ///   and calculates the page margins in meter, if not in manifest
        /// </summary>
        /// <param name="docxStream">Contain the stream of stationery</param>
        /// <param name="manifestMargins">Indicates the margins</param>
        private void GetStationeryMargins(MemoryStream docxStream, ReportMargins manifestMargins)
        {
            // With no margins in the manifest nothing is filled in, and the report margins stay
            // unchanged.
            if (manifestMargins == null)
            {
                return;
            }

            // Word returns six margins in twips, in the order header, footer, top, bottom, left,
            // right, matching Item1 to Item6.
            var wordMargins = OpenXMLFormFiller.GetWordMargins(docxStream.ToArray());

            if (manifestMargins.HeaderMargin == null)
            {
                manifestMargins.HeaderMargin = WordUnit2Millimeter(wordMargins.Item1);
            }

            if (manifestMargins.FooterMargin == null)
            {
                manifestMargins.FooterMargin = WordUnit2Millimeter(wordMargins.Item2);
            }

            if (manifestMargins.TopMargin == null)
            {
                manifestMargins.TopMargin = WordUnit2Millimeter(wordMargins.Item3);
            }

            if (manifestMargins.BottomMargin == null)
            {
                manifestMargins.BottomMargin = WordUnit2Millimeter(wordMargins.Item4);
            }

            if (manifestMargins.LeftMargin == null)
            {
                manifestMargins.LeftMargin = WordUnit2Millimeter(wordMargins.Item5);
            }

            if (manifestMargins.RightMargin == null)
            {
                manifestMargins.RightMargin = WordUnit2Millimeter(wordMargins.Item6);
            }
        }

        /// <summary>
        ///   Gets the replacement dictionary for the docx stream
        /// </summary>
        /// <param name="stationeryInfo">Stationery informations</param>
        /// <param name="data">The report data</param>
        /// <returns>The dictionary with replacements for mapping </returns>
        private Dictionary<string, string> CreateReplaceDictionary(StationeryInfo stationeryInfo, object data)
        {
            IDictionary<string,string> replaceDictionary = null;

            // With no mapping, or with a failed one, an empty dictionary comes back and the
            // template is filled with no replacements.
            if (!string.IsNullOrEmpty(stationeryInfo.LinqMapping))
            {
                /* NOTE: Prepare data to work with
                * https://msdn.microsoft.com/en-us/library/bb384038(v=vs.110).aspx
                */
                var type = typeof(List<>).MakeGenericType(data.GetType());
                // The single data object is wrapped in a typed list, so the dynamic LINQ Select
                // string can be run against it.
                System.Collections.IList list = Activator.CreateInstance(type) as System.Collections.IList;
                list.Add(data);

                try
                {
                    System.Collections.IEnumerable dataResult = list.AsQueryable().Select(stationeryInfo.LinqMapping);
                    foreach (var item in dataResult)
                    {
                        /* NOTE: As soon as new "IQueryable" data has to be
                         * mapped, the replacement dictionary has to be altered
                         * to fill the IClassTransformer.
                         */
                        replaceDictionary = ObjectToDictionaryHelper.ToDictionary<string>(item, true);
                        // Only the first projected item is used; the list holds exactly one
                        // element.
                        break;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Could not execute LINQ Select Statement: {0} , {1}", stationeryInfo.LinqMapping, ex);
                }
            }

            if (replaceDictionary == null)
            {
                return new Dictionary<string, string>();
            }
            else
            {
                // A copy is returned, so the caller gets a concrete Dictionary even when
                // ToDictionary returns some other IDictionary.
                return new Dictionary<string, string>(replaceDictionary);
            }
        }

        /// <summary>
        /// Renders the stationery bundle with the report data 
        /// </summary>
        /// <param name="docxFile">The complete stationery docx file</param>
        /// <param name="replaceDictionary">The replace dictionary</param>
        /// <returns>The docx file with assigned data (for InterOp)</returns>
        private static MemoryStream RenderDocumentOpenXML(MemoryStream docxFile, Dictionary<string, string> replaceDictionary)
        {
            var ms = new MemoryStream();
            // The cached template bytes are copied, not changed, so the same stationery can be
            // rendered again with other data.
            var resultWordBytes = OpenXMLFormFiller.GetWordReport(docxFile.ToArray(), null, replaceDictionary);

            ms.Write(resultWordBytes, 0, resultWordBytes.Length);
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Create the pdf stationery with the InterOp libraries
        /// </summary>
        /// <param name="docxStream">The docx stream</param>
        /// <returns>The pdf with the stationery</returns>
        private static MemoryStream CreateStationeryPdfInterOp(Stream docxStream)
        {
            if (docxStream != null && docxStream.CanSeek)
            {
                docxStream.Position = 0;
            }

            // Word opens and exports only files on disk, so the document passes through temporary
            // files.
            var tempFileName = System.IO.Path.GetTempFileName();

            // This temporary stream exist only because we don't want to delete the original resulting stream
            using (var tempStream = new FileStream(tempFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                docxStream.CopyTo(tempStream);
            }

            string pdfTempFile = null;
            try
            {
                // The Word application is created from its COM class id, which needs a local Word
                // installation.
                var appType = Type.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"));
                var application = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(appType);
                var wordDocuments = application.Documents;
                var document = wordDocuments.Open(tempFileName);
                pdfTempFile = System.IO.Path.GetTempFileName();
                document.ExportAsFixedFormat(
                        pdfTempFile,
                        Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF);
                ((Microsoft.Office.Interop.Word._Document)document).Close();

                ((Microsoft.Office.Interop.Word._Application)application).Quit();

                var memoryStream = new MemoryStream();
                using (var inputStream = File.OpenRead(pdfTempFile))
                {
                    inputStream.CopyTo(memoryStream);
                }
                memoryStream.Position = 0;

                return memoryStream;
            }
            catch (Exception ex)
            {
                // On any failure a one-page PDF showing the error text is returned instead, so the
                // report still carries a visible sign of the problem.
                logger.Error("Ausnahme beim Erstellen des PDFs mittels InterOp: {0}", ex.Message);

                var stationeryPdfError = new PdfSharp.Pdf.PdfDocument();
                var pageError = stationeryPdfError.AddPage();
                var gfxError = PdfSharp.Drawing.XGraphics.FromPdfPage(pageError);
                var font = new PdfSharp.Drawing.XFont("Verdana", 20, PdfSharp.Drawing.XFontStyleEx.Bold);
                gfxError.DrawString("Interop Error " + ex.Message, font, PdfSharp.Drawing.XBrushes.Black,
                    new PdfSharp.Drawing.XRect(0, 0, (double)pageError.Width, (double)pageError.Height),
                    PdfSharp.Drawing.XStringFormats.Center);

                var error = new MemoryStream();
                // After saving, the position is left at the end; GetStationeryPdf rewinds the
                // stream before it is used.
                stationeryPdfError.Save(error, false);
                return error;
            }
            finally
            {
                try
                {
                    File.Delete(tempFileName);
                    if (pdfTempFile != null)
                    {
                        File.Delete(pdfTempFile);
                    }
                }
                catch (IOException ex)
                {
                    logger.Warn("Could not delete temporary file: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Gets the correct index of the stationery pdf
        /// </summary>
        /// <param name="page">Current page</param>
        /// <param name="resultPageCount">Current page count</param>
        /// <param name="stationeryPageCount">Stationery pdf page count</param>
        /// <returns>The stationery index</returns>
        private int GetStationeryPageIndex(int page, int resultPageCount, int stationeryPageCount)
        {
            // cover is always from first index
            if (page == 0 || stationeryPageCount == 1)
            {
                // Page 0 always takes the cover, and a one-page stationery is used for every page.
                return 0;
            }

            // All pages are used
            if (resultPageCount == stationeryPageCount)
            {
                return page;
            }

            // We are on the last page
            if (page == resultPageCount - 1)
            {
                // The last report page always takes the last stationery page, for example a
                // closing sheet.
                return stationeryPageCount - 1;
            }

            // Only cover(0) and letter sheet(1)
            if (stationeryPageCount == 2)
            {
                return 1;
            }

            // use the logic above
            if (stationeryPageCount > 2 && page < stationeryPageCount - 1)
            {
                // Example: with 4 stationery pages and a 6-page report, pages 0 to 5 map to 0, 1,
                // 2, 2, 2, 3.
                return page;
            }

            return stationeryPageCount - 2;
        }

        /// <summary>
        /// Helper for one way conversion of DXA-Units to Millimeter
        /// </summary>
        /// <param name="wordUnitValue">Twips (or DXA) unit value</param>
        /// <returns>Rounded millimeter value</returns>
        private static float? WordUnit2Millimeter(float? wordUnitValue)
        {
            // One twip is 1/1440 inch, about 0.017639 mm. For example, 1134 twips gives 20.0 mm,
            // rounded to a whole mm.
            return wordUnitValue.HasValue
                        ? (float)Math.Round(wordUnitValue.Value * 0.017638888f, 0, MidpointRounding.AwayFromZero)
                        : (float?)null;
        }

        /// <summary>
        /// Converts <code>ReportMargins</code> from mm into <code>XtraReport</code> format.
        /// </summary>
        /// <param name="unit">Report's measurement unit.</param>
        /// <param name="docxMargins">Input report margins.</param>
        /// <returns>Converted report margins.</returns>
        private ReportMargins ConvertMargins2ReportUnit(ReportUnit unit, ReportMargins docxMargins)
        {
            // Top and the later margins are read from docxMargins rather than the copy; both hold
            // the same values at this point.
            var retVal = new ReportMargins(docxMargins);
            retVal.HeaderMargin = Millimeter2ReportUnit(unit, retVal.HeaderMargin);
            retVal.FooterMargin = Millimeter2ReportUnit(unit, retVal.FooterMargin);
            retVal.TopMargin = Millimeter2ReportUnit(unit, docxMargins.TopMargin);
            retVal.BottomMargin = Millimeter2ReportUnit(unit, docxMargins.BottomMargin);
            retVal.LeftMargin = Millimeter2ReportUnit(unit, docxMargins.LeftMargin);
            retVal.RightMargin = Millimeter2ReportUnit(unit, docxMargins.RightMargin);
            return retVal;
        }

        /// <summary>
        /// Converts measurement unit from <code>Millimeter</code> to <code>ReportUnit</code>.
        /// </summary>
        /// <param name="unit">Source measuerment unit.</param>
        /// <param name="millimeter">Value in mm.</param>
        /// <returns>Converted value.</returns>
        private static float? Millimeter2ReportUnit(ReportUnit unit, float? millimeter)
        {
            if (millimeter == null) return null;
            double factor = 1d;
            // The factor is units per millimetre; any unit not listed keeps factor 1 and so stays
            // in mm.
            switch (unit)
            {
                case ReportUnit.HundredthsOfAnInch:
                    factor = 3.9370079331436747d;
                    break;
                case ReportUnit.Pixels:
                    factor = 3.7795276158179276d;
                    break;
                case ReportUnit.TenthsOfAMillimeter:
                    factor = 10d;
                    break;
            };
            // Flooring always rounds down. For example, 25 mm in hundredths of an inch gives 98.4,
            // stored as 98.
            return (float)Math.Floor(((float)millimeter) * factor);
        }

        /// <summary>
        /// Converts <code>ReportMargins</code> from mm into PDF points.
        /// </summary>
        /// <param name="docxMargins">Input report margins.</param>
        /// <returns>Converted report margins.</returns>
        private ReportMargins ConvertMargins2PdfUnit(ReportMargins docxMargins)
        {
            var retVal = new ReportMargins(docxMargins);
            retVal.HeaderMargin = Millimeter2PdfUnit(retVal.HeaderMargin);
            retVal.FooterMargin = Millimeter2PdfUnit(retVal.FooterMargin);
            retVal.TopMargin = Millimeter2PdfUnit(docxMargins.TopMargin);
            retVal.BottomMargin = Millimeter2PdfUnit(docxMargins.BottomMargin);
            retVal.LeftMargin = Millimeter2PdfUnit(docxMargins.LeftMargin);
            retVal.RightMargin = Millimeter2PdfUnit(docxMargins.RightMargin);
            return retVal;
        }

        /// <summary>
        /// Converts measurement unit from <code>Millimeter</code> to <code>PdfUnit</code>.
        /// </summary>
        /// <param name="millimeter">Value in mm.</param>
        /// <returns>Converted value.</returns>
        private static float? Millimeter2PdfUnit(float? millimeter)
        {
            if (millimeter == null) return null;
            // A point is 1/72 inch, giving 72/25.4 points per mm. For example, 20 mm gives 56.69,
            // floored to 56 points.
            double factor = 2.834645711863446d;
            return (float)Math.Floor(((float)millimeter) * factor);
        }
    }
}
