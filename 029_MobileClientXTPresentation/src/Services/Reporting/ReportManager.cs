/*
 * Loads licensed report definitions from plugins and from report archives in a directory into a
 * cache keyed by identifier, then renders a cached report with supplied data into PDF bytes,
 * either synchronously or on a background worker that raises RenderingCompleted. RegisterReports
 * must run first: it clears the cache, fills it from the plugin cache and then the directory, and
 * only then sets the flag the render methods check. When a stationery id resolves, its margins are
 * applied before the document is built and the stationery is merged onto the PDF afterwards. Every
 * rendered PDF finally passes through PdfService.SetPdfProtection with the configured encryption
 * setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Services.Plugins;
using MobileClientXT.Applications.Services.Reporting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Plugins;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Presentation.Services.Reporting
{
    /// <summary>
    /// Exported through MEF as IReportManager and built through the importing constructor below.
    /// </summary>
    [Export(typeof(IReportManager))]
    public class ReportManager : IReportManager
    {
        protected const string DICTIONARY = "Client:Loc.ReportManagerRes";
        /// <summary>
        /// Entry name looked up in every archive and plugin with an ordinal, case-sensitive
        /// comparison.
        /// </summary>
        private const string REPORT_MANIFEST_FILENAME = "report-manifest.xml";
        /// <summary>
        /// One worker is shared by all asynchronous renders, so RenderReportAsync drops a request
        /// while a previous one is still running.
        /// </summary>
        private BackgroundWorker reportRunner;
        // State
        private readonly IConfigurationService configurationService;
        private readonly IStationeryService stationeryService;

        /// <summary>
        /// Handlers are wired once, in the constructor; DoWork builds the PDF and the completed
        /// handler forwards the result as an event.
        /// </summary>
        private void InitializeReportRunner()
        {
            reportRunner = new BackgroundWorker();
            reportRunner.DoWork += ReportRunnerDoWork;
            reportRunner.RunWorkerCompleted += ReportRunnerRunWorkerCompleted;
        }      

        /// <summary>
        /// The single data object is wrapped in a one-element list, so the report binds to exactly
        /// one record.
        /// </summary>
        private void AttachDatasource(XtraReport report, object data)
        {
            var dataList = new List<object> {data};
            report.DataSource = dataList;
        }

        /// <summary>
        /// Metadata: the author is the account holder's full name when personal data exists,
        /// otherwise the application name. The keywords are the application name, the title and the
        /// current time in sortable format, for example "GALSANIA Mobil XT, Invoice,
        /// 2014-03-05T10:00:00".
        /// </summary>
        private byte[] ConvertReportResultToPdf(XtraReport report, string title)
        {
            var memoryStream = new MemoryStream();
            // Compression and medium JPEG quality apply to every exported PDF, both synchronous
            // and asynchronous.
            var pdfOptions = new PdfExportOptions {Compressed = true, ImageQuality = PdfJpegImageQuality.Medium};
            // The account settings are read on each conversion, so a change to the personal data
            // shows up in the next PDF's author field.
            var account = configurationService.GetFbUserSettings().Account;
            if (account != null && account.Personal != null)
            {
                pdfOptions.DocumentOptions.Author = account.Personal.CompleteName;
            }
            else
            {
                pdfOptions.DocumentOptions.Author = "GALSANIA Mobil XT";
            }
            pdfOptions.DocumentOptions.Keywords = string.Format("{2}, {0}, {1:s}", title, DateTime.Now, "GALSANIA Mobil XT");
            pdfOptions.DocumentOptions.Application = "GALSANIA Mobil XT";
            pdfOptions.DocumentOptions.Title = title;
            // Produces A PDF_Document with ReportingEngine
            report.PrintingSystem.ExportToPdf(memoryStream, pdfOptions);
            // ToArray returns the bytes the export wrote into the stream.
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Without forceReload the cached definition object is returned, so every caller shares one
        /// instance. With it, the archive named by FileName is reopened, the entry matching
        /// ReportFileName is found ignoring case under the current culture, and a fresh instance is
        /// loaded. If no such entry exists, the cached instance is returned instead.
        /// </summary>
        private XtraReport ProvideReport(LoadedReport loadedReport, bool forceReload)
        {
            var reportDefintion = loadedReport.ReportDefintion;
            if(forceReload)
            {
                using (var reportFileContainer = new FileStream(loadedReport.FileName, FileMode.Open, FileAccess.Read))
                {
                    var entries = CommonUtils.LoadEntriesFromZip(reportFileContainer);
                    Tuple<string, MemoryStream> zipEntry = entries.FirstOrDefault(zipinfo => string.Equals(zipinfo.Item1, loadedReport.ReportInfo.ReportFileName, StringComparison.CurrentCultureIgnoreCase));
                    
                    if (zipEntry != null && zipEntry.Item2 != null)
                    {
                        reportDefintion = LoadReport(zipEntry.Item2, zipEntry.Item1);
                    }
                }
            }
            return reportDefintion;
        }

        // export report as pdf
        public ReportRenderResult RenderReport(string identifier, string title, object data)
        {
            // Stays null when the identifier is empty, reports are not yet registered, the
            // identifier is not cached, or rendering throws.
            ReportRenderResult retVal = null;
            if (!string.IsNullOrEmpty(identifier) && reportsLoaded)
            {
                LoadedReport loadedReport = null;
                reportCache.TryGetValue(identifier, out loadedReport);
                if (loadedReport != null)
                {
                    // stationary
                    var stationId = ProvidStationaryId(loadedReport.ReportInfo);
                    // Stationery is rendered from the data first; the returned margins drive both
                    // the layout and the later merge.
                    var reportMargins = (stationId != null) ? stationeryService.RenderStationery(stationId, data) : null;
                    var stationeryEnabled = (stationId != null) ? true : false;

                    // A fresh instance is forced for the command-line flag, stationery, checklist
                    // support or FormbaseElectronic documents. Otherwise the cached instance is
                    // reused, and the data source and margins set below land on that shared
                    // object.
                    var localReport = ProvideReport(loadedReport, CommonUtils.CommandLineForceReportReloading ||
                         stationeryEnabled || loadedReport.ReportInfo.ChecklistSupport >0 || 
                         loadedReport.ReportInfo.DocumentClass  == AttachedDocumentClass.FormbaseElectronic);

                    // Loading and binding happen outside the try, so an error opening the archive
                    // here reaches the caller instead of being logged.
                    AttachDatasource(localReport, data);
                    try
                    {
                        if (stationeryEnabled)
                        {
                             stationeryService.SetMargins(localReport, reportMargins);
                        }

                        // CreateDocument builds the pages and must precede the export; margins are
                        // set before it so the layout uses them.
                        localReport.CreateDocument();
                        var pdfResult = ConvertReportResultToPdf(localReport,title);

                        if (stationeryEnabled)
                        {
                            // The stationery is merged onto the finished PDF bytes using the same
                            // margins that shaped the layout.
                            pdfResult = stationeryService.AssignStationery(pdfResult, reportMargins);
                        }

                        // Protection is applied last, so it covers the merged stationery as well.
                        retVal = new ReportRenderResult
                        {
                            PdfRenderResult = PdfService.SetPdfProtection(pdfResult, configurationService.IsEncryption())
                        };
                    }
                    catch(Exception e)
                    {
                        // A fixed marker line is logged ahead of the exception; the caller then
                        // gets null.
                        logger.Info("20150701142334");
                        logger.Error(e);
                        retVal = null;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Resolves stationery, loads and binds the report on the calling thread, then hands it to
        /// the worker. The request is silently dropped when the identifier is empty or unknown,
        /// reports are not registered, or the worker is busy, and no event is raised then.
        /// </summary>
        public void RenderReportAsync(string identifier, string title, object data)
        {
            if (!string.IsNullOrEmpty(identifier) && reportsLoaded)
            {
                LoadedReport loadedReport = null;
                reportCache.TryGetValue(identifier, out loadedReport);
                if (loadedReport != null && !reportRunner.IsBusy)
                {
                    // stationary
                    var stationId = ProvidStationaryId(loadedReport.ReportInfo);
                    var reportMargins = (stationId != null) ? stationeryService.RenderStationery(stationId, data) : null;

                    var report = ProvideReport(loadedReport, CommonUtils.CommandLineForceReportReloading ||
                        stationId != null || loadedReport.ReportInfo.ChecklistSupport > 0 ||
                        loadedReport.ReportInfo.DocumentClass == AttachedDocumentClass.FormbaseElectronic);

                    AttachDatasource(report,data);
                    // The tuple order (report, title, margins) must match the unpacking in
                    // ReportRunnerDoWork.
                    reportRunner.RunWorkerAsync(new Tuple<XtraReport,string,ReportMargins>(report,title,reportMargins));
                }
             }
        }

        /// <summary>
        /// Runs on the worker thread. It exports with an empty title, so the keywords come out as,
        /// for example, "GALSANIA Mobil XT, , 2014-03-05T10:00:00". Any exception is logged and
        /// leaves Result null, which suppresses the completion event.
        /// </summary>
        private void ReportRunnerDoWork(object sender, DoWorkEventArgs e)
        {
            var data = e.Argument as Tuple<XtraReport,string, ReportMargins>;

            // Stationery is applied here only when margins are non-null, whereas the synchronous
            // path tests the stationery id.
            var stationeryEnabled = (data.Item3 != null) ? true : false;
            try
            {
                if (stationeryEnabled)
                {
                    stationeryService.SetMargins(data.Item1, data.Item3);
                }

                data.Item1.CreateDocument();
                var outBytesResult = ConvertReportResultToPdf(data.Item1,"");

                if (stationeryEnabled)
                {
                    outBytesResult = stationeryService.AssignStationery(outBytesResult, data.Item3);
                }
                
                var retVal = new ReportRenderResult
                {
                    PdfRenderResult = PdfService.SetPdfProtection(outBytesResult, configurationService.IsEncryption())
                };

                e.Result = retVal;
             }
            catch (Exception exception)
            {
                logger.Error(exception);
                e.Result = null;
            }
        }

        /// <summary>
        /// An explicit StationeryId on the report wins. Without one, a report that does not support
        /// stationery gets null, and otherwise the service is asked for an id by document class,
        /// and its answer is returned as is.
        /// </summary>
        private string ProvidStationaryId(ReportInfo ri)
        {
            var stationeryId = ri.StationeryId;

            if (stationeryId == null)
            {
                if (!ri.SupportsStationery)
                {
                    return null;
                }
                else
                {
                    stationeryId = stationeryService.GetStationeryIdByReportType(ri.DocumentClass);
                }
            }
            return stationeryId;
        }

        /// <summary>
        /// A null result, which is how failures arrive from DoWork, raises no event, so subscribers
        /// hear only of successful renders.
        /// </summary>
        private void ReportRunnerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result-Check
            if (e.Result != null)
            {
                // The cast with as would pass null to the event if Result held another type;
                // DoWork only ever stores a ReportRenderResult.
                var result = e.Result as ReportRenderResult;
                // Raise Event
                RaiseRenderingCompleted(new RenderResultEventArgs(result));
            }
        }

        public event EventHandler<RenderResultEventArgs> RenderingCompleted;

        protected virtual void RaiseRenderingCompleted(RenderResultEventArgs e)
        {
            // Copying the delegate to a local keeps an unsubscribe between the check and the call
            // from causing a null invocation.
            var handler = RenderingCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        
        [ImportingConstructor]
        public ReportManager(IConfigurationService configurationService, IPluginManager pluginManager)
        {
            // The cache and worker are created before the services are stored; the stationery
            // service is built from the same plugin manager.
            reportCache = new Dictionary<string, LoadedReport>();
            InitializeReportRunner();
            this.configurationService = configurationService;
            this.pluginManager = pluginManager;
            stationeryService = new StationeryService(pluginManager);
        }

        #region Load and register Reports

        /// <summary>
        /// Only the top directory is searched, .rep files first and then .zip files; both are
        /// opened as zip archives below.
        /// </summary>
        private List<string> GetPotentialReportFileNames(string reportDirectory)
        {
            var retVal = new List<string>();
            retVal.AddRange(Directory.GetFiles(reportDirectory, "*.rep", SearchOption.TopDirectoryOnly));
            retVal.AddRange(Directory.GetFiles(reportDirectory, "*.zip", SearchOption.TopDirectoryOnly));
            return retVal;
        }

        /// <summary>
        /// Each candidate must contain the manifest, and its identifier must be licensed. Its
        /// definition entry must exist, and the identifier must not be cached yet, so plugin
        /// reports loaded earlier win. Its major and minor version must equal the application's: an
        /// application at 3.2 accepts a report at 3.2.7 but ignores one at 3.1.0. Failures are per
        /// file, so one bad archive does not stop the scan.
        /// </summary>
        private void FindReportsInDirectory(string reportDirectory, IEnumerable<string> licensedReportIds)
        {
            var reportDirectoryVersion = CommonUtils.GetApplicationVersion();
            var foundReportsRegardingVersion = 0;
            if (reportDirectory != null && Directory.Exists(reportDirectory))
            {
                var notLicensedReport = 0;

                foreach (var file in GetPotentialReportFileNames(reportDirectory))
                {
                    try
                    {
                        using (var reportFileContainer = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            var entries = CommonUtils.LoadEntriesFromZip(reportFileContainer);

                            if (entries != null)
                            {
                                var manifestStream = entries.FirstOrDefault(val => string.Equals(val.Item1, REPORT_MANIFEST_FILENAME));
                                if (manifestStream != null)
                                {
                                    var reportInfo = AdvancedSerializationService<ReportInfo>.Deserialize(manifestStream.Item2.ToArray());

                                    if (licensedReportIds != null && licensedReportIds.Any(id => string.Equals(id, reportInfo.Identifier)))
                                    {
                                        // First throws when no entry matches, which the per-file
                                        // catch logs as an error rather than the warning below.
                                        var docReportDefinition = entries.First(val => string.Equals(val.Item1, reportInfo.ReportFileName));

                                        if (docReportDefinition != null && !reportCache.ContainsKey(reportInfo.Identifier))
                                        {
                                            if (reportDirectoryVersion.Major == reportInfo.Version.Major && reportDirectoryVersion.Minor == reportInfo.Version.Minor)
                                            {
                                                var report = new LoadedReport
                                                {
                                                    ReportInfo = reportInfo,
                                                    ReportDefintion = LoadReport(docReportDefinition.Item2,reportInfo.ReportFileName),
                                                    FileName = file
                                                };
                                                reportCache.Add(reportInfo.Identifier, report);
                                                foundReportsRegardingVersion++;
                                                logger.Debug("Adding report {0} ({1}) with Key: \"{2}\" to report cache", file, reportInfo.Version.ToString(), reportInfo.Identifier);
                                            }
                                            else
                                            {
                                                logger.Warn("Report ignored: Cause {0} with Version {1} is not compatible with current application version {2}", file, reportInfo.Version.ToString(), reportDirectoryVersion.ToString());
                                            }
                                        }
                                        else
                                        {
                                            logger.Warn("Report ignored: report definition {0} could not be found or report already loaded", reportInfo.ReportFileName);
                                        }
                                    }
                                    else
                                    {
                                        notLicensedReport++;
                                    }
                                }
                                else
                                {
                                    logger.Warn("Report ignored: Could not find Manifest file in {0}", file);
                                }
                            }
                            else
                            {
                                logger.Warn("Report ignored: Container is empty {0}", file);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error("Could not add report {0} cause: {1}", file, e.Message);
                    }

                }
                // Logged after every scan, even when the count is zero.
                logger.Warn("{0} not licensed reports were ignored", notLicensedReport);
            }

            // Also logged when the directory is null or missing, with a count of zero.
            logger.Info("{0} reports loaded from directory {1}", foundReportsRegardingVersion, reportDirectory);
        }

        private void FindReportsInPluginCache(IEnumerable<string> licensedReportIds)
        {
            // Distinct keeps a repeated licensed id from adding the same cache key twice.
            foreach (var licensedReportId in licensedReportIds.Distinct())
            {
                var pluginInstance = pluginManager.FindPermittedPluginInstanceById(licensedReportId);
                // Only permitted plugins of report type are used; other plugin types with a
                // licensed id are skipped without a log entry.
                if (pluginInstance != null && pluginInstance.PluginManifest.PluginType == PluginType.ptReport)
                {
                    var manifestStreamInfo = pluginInstance.Files.FirstOrDefault(fi => string.Equals(fi.Item1, REPORT_MANIFEST_FILENAME));
                    if (manifestStreamInfo != null)
                    {
                        try
                        {
                            var reportInfo = AdvancedSerializationService<ReportInfo>.Deserialize(manifestStreamInfo.Item2.ToArray());

                            // No version check applies here, unlike directory reports, and
                            // MatchingPluginFound makes ListReports expose the plugin file name.
                            var report = new LoadedReport
                                {
                                    MatchingPluginFound = true,
                                    ReportInfo = reportInfo,
                                    ReportDefintion = LoadReport(pluginInstance.ContentStream, reportInfo.ReportFileName),
                                    FileName = pluginInstance.PluginFile
                                };

                            // Keyed by the licensed id, not by the manifest's Identifier, which is
                            // what directory reports use.
                            reportCache.Add(licensedReportId, report);
                        }
                        catch (Exception e)
                        {
                            logger.Error("Could not load report: {0} -> Grund: {1}.", pluginInstance.PluginFile, e.ToString());
                        }
                    }
                    else
                    {
                        logger.Warn("Could not find report-manifest.xml in {0}.", pluginInstance.PluginFile);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the cache from scratch; during the rebuild render calls return null or do
        /// nothing.
        /// </summary>
        public void RegisterReports()
        {
            reportCache.Clear();
            reportsLoaded = false;
            // Without subject-area settings the cache stays empty, but reports still count as
            // loaded.
            if (configurationService.GetLicenseInfo().GetFachbereichSettings() != null)
            {
                var licensedReportIds = configurationService.GetLicenseInfo().GetFachbereichSettings().GetAllLicensedReportIds();
                // The plugin cache is searched before the directory, so a plugin report shadows a
                // directory archive with the same identifier.
                FindReportsInPluginCache(licensedReportIds);
                FindReportsInDirectory(CommonUtils.GetReportDirectory(), licensedReportIds);
                stationeryService.RegisterStationeryDocuments();
            }
            // Set even when nothing was found, so ReportsLoaded reports that registration ran, not
            // that any report exists.
            reportsLoaded = true;
        }

        /// <summary>
        /// Picks the loader by extension: ".xmlrep" in any case loads the XML layout; any other
        /// extension, or none, loads the native layout.
        /// </summary>
        private XtraReport LoadReport(MemoryStream stream, string reportDefintionFileName)
     {
            var retVal = new XtraReport();
            var fileExtension = Path.GetExtension(reportDefintionFileName);
            //Report file is either Devexpress native format or in xml-format
            if (fileExtension != null && fileExtension.Equals(".xmlrep", StringComparison.CurrentCultureIgnoreCase))
            {
                // Xml- file format
                retVal.LoadLayoutFromXml(stream);
            }
            else
            {
                // Devexpress-file format
                retVal.LoadLayout(stream);
            }
            return retVal;
        }
        /// <summary>
        /// Returns the cached manifest info or null; unlike the render methods it does not check
        /// whether registration has finished.
        /// </summary>
        public ReportInfo ReportExists(string identifier)
        {
            ReportInfo retVal = null;
            if (!String.IsNullOrEmpty(identifier))
            {
                LoadedReport loadedReport = null;
                reportCache.TryGetValue(identifier, out loadedReport);
                if (loadedReport != null)
                {
                    retVal = loadedReport.ReportInfo;
                }
            }
            return retVal;
        }
        #region State

        private bool reportsLoaded = false;
        private readonly IPluginManager pluginManager;

        /// <summary>
        /// Keys use the default case-sensitive string comparison, so identifiers must match
        /// exactly.
        /// </summary>
        private Dictionary<string, LoadedReport> reportCache;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Are reports initially loaded?
        /// </summary>
        /// <returns>True if reports are initially loaded, {false} otherwise.</returns>
        public bool ReportsLoaded()
        {
            return reportsLoaded;
        }

        /// <summary>
        /// Retrieves the report information of the loaded reports.
        /// </summary>
        /// <returns>List of report information.</returns>
        public IList<Tuple<ReportInfo,string>> ListReports()
        {
            // The file name is returned only for plugin-backed reports; directory reports are
            // paired with null.
            return reportCache.Values.Select(info => new Tuple<ReportInfo, string>(info.ReportInfo,info.MatchingPluginFound ? info.FileName : null)).ToList();
        }
        #endregion
        #endregion
    }

}
