/*
 * Downloads catalog data from a web service one licensed default catalog definition after another,
 * and imports each received entity. DoSyncJob first removes certain FreierAuftragCatalogEntry rows
 * through CleanUpAuftraege and cleans the Kpa tables. Then, for every remaining work item, it
 * closes the inherited generic DoWebServiceImport over the item's SourceSchemaType and calls it
 * with EntityDeserializedHandler as the callback. The handler reads currentWorkItem, worker and
 * the counters from fields, so DoSyncJob must set them before each call. The loop stops at the
 * first item whose result is not successful.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;

using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External.Generated;

using MobileClientXT.Persistence;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

using MobileClientXT.Foundation;
using static MobileClientXT.Foundation.FbGlobal;

using MobileClientXT.RemoteServices.EventArguments;
using MobileClientXT.RemoteServices.UnifiedExportService;

using NLog;

using System.Collections;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportCatalogsWs : AbstractWsImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly string msgImportCatalogsWS;
        private readonly string msgImportCatalogsWSProgress;
        private readonly string msgImportCatalogsWSFinish;

        private readonly ImportProcessorCatalogs importerProcessorCatalogs;

        private ICatalogEntryRepository catalogEntryRepository;
        private IFmKontrolleRepository fmKontrolleRepository;

        /// <summary>
        /// taskIndex is the 1-based position in defaultCatalogServerExportDefintions of the next
        /// item to fetch; it is set only in the constructor and advanced only after a successful
        /// item.
        /// </summary>
        private int taskIndex;
        private int count;
        private int totalCount;

        /// <summary>
        /// Kept so that EntityDeserializedHandler, which only receives sender and event args, can
        /// report progress on the worker.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// The definition currently being fetched; EntityDeserializedHandler uses its LocalType and
        /// Description.
        /// </summary>
        private ServerInterfaceDefinition currentWorkItem;

        private readonly List<ServerInterfaceDefinition> defaultCatalogServerExportDefintions;

        public SyncJobImportCatalogsWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importerProcessorCatalogs = new ImportProcessorCatalogs(container);
            fmKontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();

            defaultCatalogServerExportDefintions = this.container.GetExportedValue<IConfigurationService>().GetLicenseInfo().GetFachbereichSettings().GetDefaultCatalogServerExportDefintions();

            msgImportCatalogsWS = I18N.Loc("SyncJob_Import_Start_CatalogWS");
            msgImportCatalogsWSProgress = I18N.Loc("SyncJob_Import_Progress_CatalogWS");
            msgImportCatalogsWSFinish = I18N.Loc("SyncJob_Import_Finish_CatalogWS");

            catalogEntryRepository = container.GetExportedValue<ICatalogEntryRepository>();

            totalCount = 0;
            taskIndex = 1;

            this.SyncJobInfo.Name = I18N.Loc("SyncName_Import_CatalogWS");
            this.SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttCatalogs;
            this.SyncJobInfo.IconFileName = "books_small.png";

            this.ExecutionOrder = 0;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Starts as successful so that an empty work list still yields a successful result.
            WsSyncJobResult result = new WsSyncJobResult { IsSuccessful = true };

            worker = b;

            // Captured before any download and stored as ExecutionTime on success, so the recorded
            // time marks the start of the import.
            var currentTime = DateTime.Now;

            MaxItemsPerTransaction = 250;

            var additionalParameters = new List<Tuple<string, string>>();
            var fachbereichSettings = licenseService.GetLicenseInfo().GetFachbereichSettings();
            if (fachbereichSettings != null)
            {
                // Sent as an extra parameter with the value 1 or 0; it is omitted when no
                // MobilFachbereich settings are returned.
                additionalParameters.Add(new Tuple<string, string>("IS_KONTROLLPUNKTASSISTENT_ENABLED", fachbereichSettings.IsKontrollpunktAssistentEnabled ? "1" : "0"));
            }

            CleanUpAuftraege();

            PropagateProgessInfo(b, msgImportCatalogsWS, 0, defaultCatalogServerExportDefintions.Count, taskIndex);

            // Example: with taskIndex 1 nothing is skipped; if an earlier run on this instance
            // broke at the third item, taskIndex stays 3 and the first two definitions are skipped
            // here.
            var workList = defaultCatalogServerExportDefintions.Skip(taskIndex - 1);

            catalogEntryRepository.CleanKpaTables();
            
            foreach (var workItem in workList)
            {
                // The processor's cache is reset for each catalog's local type before its entities
                // arrive.
                this.importerProcessorCatalogs.InitializeCache(workItem.LocalType);

                currentWorkItem = workItem;
                count = 0;

                // DoWebServiceImport is generic over the source schema type, which is only known
                // at run time from the work item, so it is closed and invoked through reflection.
                MethodInfo mi = typeof(SyncJobImportCatalogsWs).GetMethod("DoWebServiceImport");
                var catalogWebServiceImport = mi.MakeGenericMethod(workItem.SourceSchemaType);
                // The Action<int> in the argument list sets count back to 0 whenever it is
                // invoked; taskIndex and the definition count are passed for progress reporting.
                result = catalogWebServiceImport.Invoke(this, new object[] { 
                    b,
                    lastSync,
                    workItem.InterfaceIdentifier,
                    workItem.BaseElementName,
                    workItem.Version,
                    new UnifiedExportService.EntityDeserializedHandler(EntityDeserializedHandler),
                    this.importerProcessorCatalogs,
                    msgImportCatalogsWSProgress + " '" + currentWorkItem.Description + "'",
                    0,
                    additionalParameters,
                    new Action<int>((i) => { count = 0; }),
                    taskIndex, 
                    defaultCatalogServerExportDefintions.Count
                } )
                as WsSyncJobResult;

                logger.Info("Got {0} elements of {1} - Job successful: {2}", count, currentWorkItem.Description, result.IsSuccessful); // nlog logging

                // On failure taskIndex is not advanced, so it still points at the failed
                // definition.
                if (!result.IsSuccessful)
                    break;

                taskIndex++;
            }


            if (result.IsSuccessful)
            {
                catalogEntryRepository.ClearCache();
                result.ExecutionTime = currentTime;
                // taskIndex - 1 is the position of the last completed item; with four definitions
                // and a start at 1, taskIndex ends at 5 and 4 is reported.
                PropagateProgessInfo(worker, msgImportCatalogsWSFinish, totalCount, defaultCatalogServerExportDefintions.Count, taskIndex - 1);
                logger.Info("Got {0} catalog elements", totalCount);
            }


            return result;
        }

        /// <summary>
        /// Runs only when FbGlobal.Current is FM. Collects the AuftragId of every FmKontrolle in a
        /// valid edit state and deletes each FreierAuftragCatalogEntry whose Code is not contained
        /// in any of those ids; null ids never match.
        /// </summary>
        private void CleanUpAuftraege()
        { 
            if(FbGlobal.Current != MobilFachbereich.FM) { return; }
            logger.Info("Entferne freie Aufträge");
            var invalidAuftragIds = fmKontrolleRepository.ListByState(Transferable.GetValidEditStates()).Select(k => k.AuftragId).ToList();

            IList<FreierAuftragCatalogEntry> allFreeAuftrage = catalogEntryRepository.ListAll<FreierAuftragCatalogEntry>();
            foreach (var auftrag in allFreeAuftrage) {
                if (!invalidAuftragIds.Any(uai => uai != null && uai.Contains(auftrag.Code)))
                {
                    catalogEntryRepository.Delete(auftrag);
                }
            }
        }

        /// <summary>
        /// Called for each deserialized entity: imports it through ImportEntity closed over
        /// currentWorkItem.LocalType, then increments the per-item and run-wide counters and
        /// reports progress.
        /// </summary>
        private void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            MethodInfo mi = typeof(ImportProcessorCatalogs).GetMethod("ImportEntity");
            var catalogEntryImporter = mi.MakeGenericMethod(currentWorkItem.LocalType);
            catalogEntryImporter.Invoke(importerProcessorCatalogs, new object[] { e.Entity });


            count++;
            totalCount++;

            PropagateProgessInfo(worker, msgImportCatalogsWSProgress + " '" + currentWorkItem.Description + "'", count, defaultCatalogServerExportDefintions.Count, taskIndex);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // Reported as runnable regardless of configuration or MobilFachbereich.
            return true;
        }
    }
}
