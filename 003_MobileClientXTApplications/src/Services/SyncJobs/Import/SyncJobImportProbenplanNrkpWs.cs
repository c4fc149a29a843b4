namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;

    using LogManager = NLog.LogManager;
    using Logger = NLog.Logger;

    using MobileClientXT.Applications.Services.ImportProcessors;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.External.Generated;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Domain.Sync;
    using MobileClientXT.Foundation;
    using MobileClientXT.Persistence.Repositories;
    using MobileClientXT.RemoteServices.EventArguments;
    using MobileClientXT.RemoteServices.UnifiedExportService;

    /// <summary>
    ///     Stellt einen Importauftrag für Nrkp-Probenpläne zur Verfügung.
    /// </summary>
    public class SyncJobImportProbenplanNrkpWs : AbstractWsImportSyncJob
    {
        /// <summary>
        /// One logger is shared by all instances of this job.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     Stellt den Synchronisationsauftrag zum Importieren von Nrkp-Probenplänen bereit.
        /// </summary>
        /// <param name="container">Hostingumgebung in welcher der Synchronisationsauftrag geladen wurde.</param>
        /// <param name="settings">Servereinstellung.</param>
        /// <param name="userSettings">Benutzereinstellung.</param>
        /// <param name="userToken">Revisions- und authentifizierungsdaten des Benutzers.</param>
        public SyncJobImportProbenplanNrkpWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // The processor is created once per job instance, and DoSyncJob uses it for every
            // entity the import delivers.
            this.importProcessorProbenplan = new ImportProcessorProbenplan(container);
            this.msgImportPPlanWS = this.I18N.Loc("SyncJob_Import_PPPWSNrkp");
            this.msgImportPPlanWSProgress = this.I18N.Loc("SyncJob_Import_Progress_PPPWSNrkp");

            // This is resolved from the same MEF container that hosts the job. Composition fails
            // if no INrkpProbenplanPositionRepository export is available.
            this.probenplanPositionRepository = container.GetExportedValue<INrkpProbenplanPositionRepository>();

            this.SyncJobInfo.Name = this.I18N.Loc("SyncName_Import_PPPWSNrkp");
            this.SyncJobInfo.SyncDescriptorType = MobileClientXT.Applications.ViewTypes.SyncDescriptorType.sttNrkpProbenplan;
            this.SyncJobInfo.IconFileName = "probenplan_receive.png";

            // Jobs are ordered by ExecutionOrder. This import is order 3, so it runs after the
            // export jobs with orders 1 and 2.
            this.ExecutionOrder = 3;
        }

        /// <summary>
        ///     Führt den Synchronisationsauftrag für das Importieren von Probenplaninformationen durch.
        /// </summary>
        /// <param name="b">Der BackgroundWorker welcher die jeweilige Synchronisierung im Hintergrund durchführt.</param>
        /// <param name="lastSync">Zeitstempel der letzten Synchronisation.</param>
        /// <returns>Liefert das Ergebnis der Ausführung.</returns>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, System.DateTime lastSync)
        {
            // The counter and worker are reset on every run, because the same instance can be
            // executed more than once. The handler uses both while the import is running.
            this.count = 0;
            this.worker = b;

            // At most 20 deserialized items are grouped into one transaction by the base import.
            this.MaxItemsPerTransaction = 20;

            // This list collects every position written during this run. After the import,
            // DeleteAll receives it as the set of rows to keep. It must be a fresh list each run,
            // or rows from an earlier run would also be kept.
            this.excludeList = new List<ProbenplanPositionBase>();

            // The interface identifier, base element name and version all come from the licence's
            // Fachbereich settings. If this Fachbereich has no NRKP definition, the import is
            // skipped rather than failed.
            ServerInterfaceDefinition unifiedImportServiceDefinitionNrkp = this.licenseService.GetLicenseInfo().GetFachbereichSettings().GetDefaultNrkpProbenplanServerExportDefintion();

            // This result is returned unchanged when no definition exists. In that case the job
            // reports whatever state a fresh WsSyncJobResult has.
            var syncResult = new WsSyncJobResult();
            if (unifiedImportServiceDefinitionNrkp != null)
            {
                // EntityDeserializedHandler is called once for each deserialized
                // probenplanNrkpType. It writes that entity and records it in excludeList.
                syncResult = this.DoWebServiceImport<probenplanNrkpType>(
                    b,
                    lastSync,
                    unifiedImportServiceDefinitionNrkp.InterfaceIdentifier,
                    unifiedImportServiceDefinitionNrkp.BaseElementName,
                    unifiedImportServiceDefinitionNrkp.Version,
                    this.EntityDeserializedHandler,
                    this.importProcessorProbenplan,
                    this.msgImportPPlanWS);
            }
            else
            {
                // A missing definition is only logged at debug level and does not abort the job.
                logger.Debug("DefaultNrkpProbenplanServerExportDefintion ist in diesem Fachbereich nicht gesetzt");
            }

            // This runs only when the import was done and succeeded; after a failed import
            // excludeList may be only partly filled, so nothing is deleted.
            if (unifiedImportServiceDefinitionNrkp != null && syncResult.IsSuccessful)
                this.probenplanPositionRepository.DeleteAll(this.excludeList);

            logger.Info("{0} Nrkp Probenplan entries were processed", this.count);

            return syncResult;
        }

        /// <summary>
        /// This is called for each entity the web service import deserializes. Count and progress
        /// therefore reflect every received entity, including ones for which ImportEntity returns
        /// null.
        /// </summary>
        private void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            ProbenplanPositionBase dbEntityResult = this.importProcessorProbenplan.ImportEntity(e.Entity as probenplanBaseType);

            // Adding each imported position here protects it from the DeleteAll that runs after
            // the import.
            this.excludeList.Add(dbEntityResult);

            this.count++;
            this.PropagateProgessInfo(this.worker, this.msgImportPPlanWSProgress, this.count);
        }

        /// <summary>
        /// Prüft Vorbedingungen für Synchronisationsaufträge.
        /// </summary>
        /// <param name="configurationService">Lizenzdaten.</param>
        /// <param name="currentFachbereich">Aktuell eingestellte Fachbereich der App (Aufgrund von Weiche verwendet).</param>
        /// <returns>True wenn die Synchonrisationsaufträge gestattet sind.</returns>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // The job runs only when NRKP sampling plans are enabled in the configuration and the
            // app is in the mfEfsa Fachbereich. Both conditions must hold.
            return configurationService.IsNrkpProbenplanEnabled() && currentFachbereich == FbGlobal.MobilFachbereich.LM;
        }

        private int count;

        private BackgroundWorker worker;

        private List<ProbenplanPositionBase> excludeList;

        private readonly string msgImportPPlanWS;
        private readonly string msgImportPPlanWSProgress;

        private readonly ImportProcessorProbenplan importProcessorProbenplan;

        private readonly IProbenplanBaseRepository probenplanPositionRepository;
    }
}
