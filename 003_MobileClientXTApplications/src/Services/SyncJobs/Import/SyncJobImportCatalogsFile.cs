/*
 * Imports catalog entries from catalog files into local storage. DoSyncJob resets the per-run
 * counters and cleans the Kpa tables through the catalog repository. It then hands DoImport to the
 * inherited DoFileImport, together with an ImportOrderOptimizerCatalog built from the licensed
 * default catalog definitions. DoImport reads one file, finds its catalog by meta alias in
 * taskDict, and feeds each entry to ImportProcessorCatalogs through a generic ImportEntity call
 * closed over that catalog's LocalType. The counters live in fields so that progress can be
 * reported across files and summed in the final message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;

using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Domain.Catalogs;

using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

using MobileClientXT.Foundation;
using static MobileClientXT.Foundation.FbGlobal;

using MobileClientXT.RemoteServices.EventArguments;
using MobileClientXT.RemoteServices.UnifiedExportService;

using NLog;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportCatalogsFile : AbstractFileImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private ImportProcessorCatalogs importProcessorCatalogs;

        /// <summary>
        /// Maps each licensed default catalog definition by its InterfaceIdentifier so that
        /// DoImport can resolve a file's meta alias; it is filled once in the constructor.
        /// </summary>
        private Dictionary<string, ServerInterfaceDefinition> taskDict;
        /// <summary>
        /// Counts the recognized catalog files in the current run and is passed as the task number
        /// in progress reports.
        /// </summary>
        private int taskIndex;

        /// <summary>
        /// Entries imported from the current file; reset whenever a file with a known alias starts.
        /// </summary>
        private int count;

        /// <summary>
        /// Entries imported over all files of a run, reported in the finish message of DoSyncJob.
        /// </summary>
        private int totalCount;

        private List<ServerInterfaceDefinition> defaultCatalogServerExportDefintions;

        private readonly string msgImportCatalogsFileFinish;
        private readonly string msgImportCatalogsFileProgress;

        private ICatalogEntryRepository catalogEntryRepository;

        public SyncJobImportCatalogsFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorCatalogs = new ImportProcessorCatalogs(container);
            taskDict = new Dictionary<string, ServerInterfaceDefinition>();

            defaultCatalogServerExportDefintions = container.GetExportedValue<IConfigurationService>().GetLicenseInfo().GetFachbereichSettings().GetDefaultCatalogServerExportDefintions();

            catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();

            // Dictionary.Add throws ArgumentException if two default definitions share an
            // InterfaceIdentifier, so the identifiers must be unique for the job to be
            // constructed.
            defaultCatalogServerExportDefintions.ForEach(item => taskDict.Add(item.InterfaceIdentifier, item));

            msgImportCatalogsFileFinish = I18N.Loc("SyncJob_Import_Finish_CatalogFile");
            msgImportCatalogsFileProgress = I18N.Loc("SyncJob_Import_Progress_CatalogFile");

            this.SyncJobInfo.Name = I18N.Loc("SyncName_Import_CatalogFile");
            this.SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttCatalogs;
            this.SyncJobInfo.IconFileName = "books_small.png";

            this.ExecutionOrder = 0;
        }

        #region Doing the import for every file

        /// <summary>
        /// Returns true only when the file loads, its katalog, data, data.Items and meta are all
        /// present, and meta.alias is non-empty and matches a key in taskDict; every other case is
        /// logged as an error and returns false without importing anything.
        /// </summary>
        private bool DoImport(string importFile, BackgroundWorker b, int fileCount, Action transactionBatchHandler)
        {
            bool success = false;

            var container = AdvancedSerializationService<EntityContainerCatalog>.LoadFromFile(importFile);

            if (container != null && container.katalog != null && container.katalog.data != null && container.katalog.data.Items != null && container.katalog.meta != null && !string.IsNullOrEmpty(container.katalog.meta.alias))
            {
                if (taskDict.TryGetValue(container.katalog.meta.alias, out ServerInterfaceDefinition sid))
                {
                    // Example: a run with files for aliases A and B moves taskIndex to 1 and then
                    // 2; count restarts at 0 for each file while totalCount keeps growing, so 10
                    // and 5 entries give 15.
                    taskIndex++;
                    count = 0;

                    logger.Info("Processing catalog data for {0} - {1}", sid.InterfaceIdentifier, sid.Description); // nlog logging

                    PropagateProgessInfo(b, msgImportCatalogsFileProgress + " '" + sid.Description + "'", count, fileCount, taskIndex);

                    // The processor's cache is prepared for this catalog's local type before any
                    // entry of the file is imported.
                    importProcessorCatalogs.InitializeCache(sid.LocalType);

                    foreach (basisEintragType item in container.katalog.data.Items)
                    {
                        // ImportEntity is generic and its target type is only known at run time
                        // from sid.LocalType, so the method is closed over that type with
                        // reflection and invoked on the shared processor instance.
                        MethodInfo mi = typeof(ImportProcessorCatalogs).GetMethod("ImportEntity");
                        var catalogEntryImporter = mi.MakeGenericMethod(sid.LocalType);
                        catalogEntryImporter.Invoke(importProcessorCatalogs, new object[] {item});

                        // Called once after every imported entry; DoSyncJob sets
                        // MaxItemsPerTransaction to 250 before the run begins.
                        transactionBatchHandler();
                        count++;
                        totalCount++;

                        PropagateProgessInfo(b, msgImportCatalogsFileProgress + " '" + sid.Description + "'", count, fileCount, taskIndex);
                    }

                    // The repository cache is cleared only after a file has been fully imported;
                    // files that fail the checks above leave it untouched.
                    catalogEntryRepository.ClearCache();
                    success = true;
                }
                else
                {
                    logger.Error("Unknown catalog provided with identifier '{0}', file: {1}.", container.katalog.meta.alias, importFile);
                }
            }
            else
            {
                logger.Error("Catalog '{0}' failed to load successfully.", importFile);
            }
            return success;
        }

        #endregion

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // The counters are fields reused across runs, so they are reset before each import
            // starts.
            taskIndex = 0;
            count = 0;
            totalCount = 0;
            MaxItemsPerTransaction = 250;

            ImportOrderOptimizerCatalog importOptimizer = new ImportOrderOptimizerCatalog();
            importOptimizer.CatalogWorklist = defaultCatalogServerExportDefintions;

            // The Kpa tables are cleaned before any file is read.
            catalogEntryRepository.CleanKpaTables();

            var result = DoFileImport(b, lastSync, DoImport, importOptimizer, "", importProcessorCatalogs);
            // The final report uses the last progress info's TotalTasks both as the task total and
            // as the current task, or 0 for both when no progress was reported.
            PropagateProgessInfo(b, msgImportCatalogsFileFinish, totalCount, lastProgessInfo != null ? lastProgessInfo.TotalTasks : 0, lastProgessInfo != null ? lastProgessInfo.TotalTasks : 0);

            return result;
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // The job is reported as runnable regardless of configuration or MobilFachbereich.
            return true;
        }
    }
}
