namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;
    using System.Collections.Generic;

    using NLog;

    using MobileClientXT.Applications.Services.ExportProcessors;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.External.Generated;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Domain.Sync;
    using MobileClientXT.Foundation;
    using MobileClientXT.Persistence.Repositories;
    using MobileClientXT.RemoteServices.PushServices;

    /// <summary>
    ///     Stellt einen Exportauftrag für Hygiene-Probenahmen zur Verfügung.
    /// </summary>
    public class SyncJobExportHygieneProbenahmeFile : AbstractFileExportSyncJob
    {
        /// <summary>
        /// Stellt den Synchronisationsauftrag bereit.
        /// </summary>
        /// <param name="container">Container des Datenverkehrs.</param>
        /// <param name="settings">Servereinstellung</param>
        /// <param name="userSettings">Benuzereinstellung</param>
        /// <param name="userToken">Revisions- und authentifizerungsdaten des Benutzers</param>
        public SyncJobExportHygieneProbenahmeFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // The dependencies and texts are resolved only in the mfEfsa Fachbereich. In any other
            // Fachbereich, these fields stay null.
            FbGlobal.MobilFachbereich currentFachbereich = FbGlobal.Current;
            if (currentFachbereich == FbGlobal.MobilFachbereich.LM)
            {
                this.hygProbenahmeRepository = container.GetExportedValue<IHygProbenahmeRepository>();
                this.msgExportProbenahmeFile = this.I18N.Loc("SyncJob_HygProbenahmeFile");
                this.msgInfoItemName = this.I18N.Loc("SyncName_HygProbenahmeFile");
                this.expFileNamePrefix = "HYG-PROBENAHME";
            }

            // Outside mfEfsa, msgInfoItemName is unset at this point, so the job name is null.
            this.SyncJobInfo.Name = this.msgInfoItemName;
            this.SyncJobInfo.SyncDescriptorType = MobileClientXT.Applications.ViewTypes.SyncDescriptorType.sttHygProbenahmen;

            // Order 2 runs this job after the site visit export and before the NRKP import.
            this.ExecutionOrder = 2;
        }

        /// <summary>
        ///     Führt den Synchronisationsauftrag für den Export von Hygiene-Probenahmen als Datei durch.
        /// </summary>
        /// <param name="b">Der BackgroundWorker welcher die jeweilige Synchronisierung im hintergrund durchführt.</param>
        /// <param name="lastSync">Zeitstempel der letzten Synchronisation.</param>
        /// <returns>Liefert das Ergebnis der Ausführung.</returns>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, System.DateTime lastSync)
        {
            // The Fachbereich is checked again at run time because FbGlobal.Current is read anew
            // here. The repository and prefix are only set if the constructor also saw mfEfsa.
            FbGlobal.MobilFachbereich currentFachbereich = FbGlobal.Current;
            if (currentFachbereich == FbGlobal.MobilFachbereich.LM)
            {
                // A new ExportProcessorProbenahme is created for every run, unlike the site visit
                // export, which keeps one processor.
                return this.DoFileExport<HygProbenahme>(new ExportProcessorProbenahme(this.container), b, this.hygProbenahmeRepository, (result, filename) =>
                {
                    string file = filename;

                    var entityContainer = new MobileClientXT.Domain.External.EntityContainerProbenahme();
                    entityContainer.meta = result.Item1;
                    // Each file holds a list containing exactly one request, which is the single
                    // exported entity.
                    entityContainer.probenahmeHygInstance = new List<importHYGDataRequestType>() { result.Item2 as importHYGDataRequestType };

                    AdvancedSerializationService<MobileClientXT.Domain.External.EntityContainerProbenahme>.SaveToFile(file, entityContainer,
                        delegate(System.Xml.XmlWriter writer)
                        {
                            // The processing instruction comes from the push invoker for hygiene
                            // samplings and describes how the file is to be imported on upload.
                            writer.WriteProcessingInstruction("unifiedImportRequest", this.GetImportProcessingInstructionParams(new ServiceInvokerPushHygieneProbenahmen(null)));
                        });
                }, this.expFileNamePrefix, this.msgExportProbenahmeFile);
            }
            else
            {
                // In any Fachbereich other than mfEfsa, the job returns a fatal result with this
                // fixed message and exports nothing.
                return new FatalErrorSyncJobResult { CustomFaultMessage = "Service not Available (20151030135629)" };
            }
        }
        
        /// <summary>
        /// Prüft Vorbedingungen für Synchronisationsaufträge.
        /// </summary>
        /// <param name="configurationService">Lizenzdaten.</param>
        /// <param name="currentFachbereich">Aktuell eingestellte Fachbereich der App (Aufgrund von Weiche verwendet).</param>
        /// <returns>True wenn die Synchonrisationsaufträge gestattet sind.</returns>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // The job runs only when hygiene sampling is enabled and the app is in the mfEfsa
            // Fachbereich. This matches the check in DoSyncJob.
            return configurationService.IsHygProbenahmeEnabled() && currentFachbereich == FbGlobal.MobilFachbereich.LM;
        }

        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly IHygProbenahmeRepository hygProbenahmeRepository;

        #region Lokilasierungstext

        private readonly string msgExportProbenahmeFile;
        private readonly string msgInfoItemName;

        private readonly string expFileNamePrefix;
        #endregion
    }
}
