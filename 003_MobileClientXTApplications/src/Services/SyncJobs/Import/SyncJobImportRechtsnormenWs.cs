/*
 * Imports the legal-norm catalogue from the server in four web-service passes, run in a fixed
 * order: norm headers, norm texts, violation entries and reference entries. DoSyncJob reads all
 * four interface definitions from the licence's Fachbereich settings first, then starts each pass
 * only if the one before it succeeded, so the first failure ends the job and its result is
 * returned. Each pass raises one deserialisation event per entity, and a matching handler passes
 * that entity to the shared ImportProcessorRechtsnormen. The count and worker fields are set at
 * the start of DoSyncJob and read by every handler.
 */
namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;

    using MobileClientXT.Applications.Services.ImportProcessors;
    using MobileClientXT.Domain.External.Generated;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Domain.Sync;
    using MobileClientXT.Foundation;
    using MobileClientXT.RemoteServices.EventArguments;
    
    /// <summary>
    /// Runs at ExecutionOrder 6. One processor instance and one progress message serve all four
    /// passes.
    /// </summary>
    public class SyncJobImportRechtsnormenWs : AbstractWsImportSyncJob
    {
        public SyncJobImportRechtsnormenWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // Created once here and shared by all four passes and their handlers.
            importProcessorRechtsnormen = new ImportProcessorRechtsnormen(container);
            this.msgImportRechtsnormenWS = "Import Rechtsnormen";
            this.msgImportRechtsnormenWSProgress = "Rechtsnormeneinträge werden verarbeitet";

            this.SyncJobInfo.Name = "Import Rechtsnormen";
            this.SyncJobInfo.SyncDescriptorType = MobileClientXT.Applications.ViewTypes.SyncDescriptorType.sttRechtsnormen;
            this.SyncJobInfo.IconFileName = "rechtsnormen_s.png";
            this.SyncJobInfo.IsCountVisible = true;

            this.ExecutionOrder = 6;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, System.DateTime lastSync)
        {
            // The job instance keeps its fields between runs, so without this reset a second run
            // would continue counting from the previous total.
            this.count = 0;
            // The handlers only receive the event arguments, so the worker is stored here for
            // their progress calls.
            this.worker = b;

            SyncJobResult result = new WsSyncJobResult();

            // All four definitions are read before any import starts, each through its own call
            // chain on the licence service.
            var unifiedImportServiceDefintionRechtnormen = this.licenseService.GetLicenseInfo().GetFachbereichSettings().
                GetRechtsnormenDownloadDefinition();
            
            var unifiedImportServiceDefintionRechtnormenTexte = this.licenseService.GetLicenseInfo().GetFachbereichSettings().
                GetRechtsnormenTexteDownloadDefinition();

            var unifiedImportServiceDefintionRechtnormenTexteVerstoss = this.licenseService.GetLicenseInfo().GetFachbereichSettings().
                GetRechtsnormenTexteVerstossDownloadDefinition();

            var unifiedImportServiceDefintionRechtnormenTexteVerweis = this.licenseService.GetLicenseInfo().GetFachbereichSettings().
                GetRechtsnormenTexteVerweisDownloadDefinition();
            
            // First pass, the norm headers. Its result decides whether the other passes run at
            // all.
            result = this.DoWebServiceImport<katalogRechtsnormKopfType>(
                    b,
                    lastSync, 
                    unifiedImportServiceDefintionRechtnormen.InterfaceIdentifier, 
                    unifiedImportServiceDefintionRechtnormen.BaseElementName, 
                    unifiedImportServiceDefintionRechtnormen.Version, 
                    this.RechtnormDeserializedHandler, 
                    importProcessorRechtsnormen, 
                    this.msgImportRechtsnormenWS);

            // Texts are imported only after the headers succeeded, and each later pass is guarded
            // the same way. A failed pass skips every pass after it, and its failure result is
            // what DoSyncJob returns.
            if (result.IsSuccessful)
            {
                result = this.DoWebServiceImport<katalogRechtsnormTexteType>(
                    b,
                    lastSync,
                    unifiedImportServiceDefintionRechtnormenTexte.InterfaceIdentifier,
                    unifiedImportServiceDefintionRechtnormenTexte.BaseElementName,
                    unifiedImportServiceDefintionRechtnormenTexte.Version,
                    this.RechtnormTextDeserializedHandler,
                    importProcessorRechtsnormen,
                    this.msgImportRechtsnormenWS);
            }

            if (result.IsSuccessful)
            {
                // Unlike the first two calls, this call and the next also pass the running count,
                // which by now holds the number of header and text entities already handled.
                result = this.DoWebServiceImport<rechtsnormVerstossEintragType>(
                    b,
                    lastSync,
                    unifiedImportServiceDefintionRechtnormenTexteVerstoss.InterfaceIdentifier,
                    unifiedImportServiceDefintionRechtnormenTexteVerstoss.BaseElementName,
                    unifiedImportServiceDefintionRechtnormenTexteVerstoss.Version,
                    this.RechtnormTextVerstossDeserializedHandler,
                    importProcessorRechtsnormen,
                    this.msgImportRechtsnormenWS,
                    this.count);
            }

            if (result.IsSuccessful)
            {
                result = this.DoWebServiceImport<rechtsnormVerweisEintragType>(
                    b,
                    lastSync,
                    unifiedImportServiceDefintionRechtnormenTexteVerweis.InterfaceIdentifier,
                    unifiedImportServiceDefintionRechtnormenTexteVerweis.BaseElementName,
                    unifiedImportServiceDefintionRechtnormenTexteVerweis.Version,
                    this.RechtnormTextVerweisDeserializedHandler,
                    importProcessorRechtsnormen,
                    this.msgImportRechtsnormenWS,
                    this.count);
            }

            // Holds the result of the last pass that ran, so it reports success only when all four
            // passes succeeded.
            return result;
        }


        /// <summary>
        /// The count is not reset between passes, so progress keeps rising across all four.
        /// Example: 120 headers and 80 texts leave count at 200, and the first violation entry then
        /// reports 201.
        /// </summary>
        private void RechtnormDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            this.importProcessorRechtsnormen.ImportRechtsnorm(e.Entity as katalogRechtsnormKopfType);
            this.count++;
            this.PropagateProgessInfo(this.worker,  this.msgImportRechtsnormenWSProgress, this.count);
        }

        private void RechtnormTextDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            this.importProcessorRechtsnormen.ImportRechtsnormText(e.Entity as katalogRechtsnormTexteType);
            this.count++;
            this.PropagateProgessInfo(this.worker, this.msgImportRechtsnormenWSProgress, this.count);
        }

        private void RechtnormTextVerstossDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            this.importProcessorRechtsnormen.ImportRechtsnormTextVerstoss(e.Entity as rechtsnormVerstossEintragType);
            this.count++;
            this.PropagateProgessInfo(this.worker, this.msgImportRechtsnormenWSProgress, this.count);
        }

        private void RechtnormTextVerweisDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            this.importProcessorRechtsnormen.ImportRechtsnormTextVerweis(e.Entity as rechtsnormVerweisEintragType);
            this.count++;
            this.PropagateProgessInfo(this.worker, this.msgImportRechtsnormenWSProgress, this.count);
        }

        /// <summary>
        /// Prüft Vorbedingungen für Synchronisationsaufträge.
        /// </summary>
        /// <param name="configurationService">Lizenzdaten.</param>
        /// <param name="currentFachbereich">Aktuell eingestellte Fachbereich der App (Aufgrund von Weiche verwendet).</param>
        /// <returns>True wenn die Synchonrisationsaufträge gestattet sind.</returns>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Only the licence flag decides. The Fachbereich argument is not used.
            return configurationService.GetLicenseInfo().RechtsnormenEnabled;
        }

        /// <summary>
        /// Running number of entities handled in the current DoSyncJob call, summed over all four
        /// passes.
        /// </summary>
        private int count;

        private BackgroundWorker worker;

        private readonly string msgImportRechtsnormenWS;
        private readonly string msgImportRechtsnormenWSProgress;

        private ImportProcessorRechtsnormen importProcessorRechtsnormen;
    }
}
