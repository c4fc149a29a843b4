namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    using System.ComponentModel;
    using System.ComponentModel.Composition.Hosting;

    using MobileClientXT.Applications.Services.ExportProcessors;
    using MobileClientXT.Domain.Settings;
    using MobileClientXT.Domain.Sync;
    using MobileClientXT.Foundation;
    using MobileClientXT.Persistence.Repositories;
    using MobileClientXT.RemoteServices.PushServices;

    /// <summary>
    ///     Stellt einen Exportauftrag für Betriebsbegehungen zur Verfügung.
    /// </summary>
    public class SyncJobExportBetriebsBesuchFile : AbstractFileExportSyncJob
    {
        /// <summary>
        /// Stellt den Synchronisationsauftrag bereit.
        /// </summary>
        /// <param name="container">Container des Datenverkehrs.</param>
        /// <param name="settings">Servereinstellung</param>
        /// <param name="userSettings">Benuzereinstellung</param>
        /// <param name="userToken">Revisions- und authentifizerungsdaten des Benutzers</param>
        public SyncJobExportBetriebsBesuchFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // The processor and repository are resolved once and reused on every run.
            this.exportProcessorBetriebsBesuch = new ExportProcessorBetriebsBesuch(container);
            this.betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
            this.msgExportFile = this.I18N.Loc("SyncJob_BetriebsBesuchFile");

            this.SyncJobInfo.Name = this.I18N.Loc("SyncName_BetriebsBesuchFile");
            this.SyncJobInfo.SyncDescriptorType = MobileClientXT.Applications.ViewTypes.SyncDescriptorType.sttBetriebsBesuch;
            this.SyncJobInfo.IconFileName = "betriebsbesuch_send.png";
            // Unlike the other jobs, this one sets an explicit 35x35 icon size.
            this.SyncJobInfo.IconHeight = 35;
            this.SyncJobInfo.IconWidth = 35;

            // Order 1 makes this export the first of the numbered jobs, ahead of the hygiene
            // export (2) and the imports (3 and 6).
            this.ExecutionOrder = 1;
        }
        
        /// <summary>
        ///     Führt den Synchronisationsauftrag für den Export von Betriebsbegehungen als Datei durch.
        /// </summary>
        /// <param name="b">Der BackgroundWorker welcher die jeweilige Synchronisierung im hintergrund durchführt.</param>
        /// <param name="lastSync">Zeitstempel der letzten Synchronisation.</param>
        /// <returns>Liefert das Ergebnis der Ausführung.</returns>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, System.DateTime lastSync)
        {
            // DoFileExport supplies the exported data and the target file name for each exported
            // entity. The callback wraps them in a container and writes the XML file. Export files
            // are named with the prefix "BETRIEBS-BESUCH".
            return this.DoFileExport(this.exportProcessorBetriebsBesuch, b, this.betriebsBesuchRepository, (result, filename) =>
            {
                string file = filename;

                var entityContainer = new MobileClientXT.Domain.External.EntityContainerBetriebsBesuch();
                entityContainer.meta = result.Item1; 
                // The "as" cast yields null if the processor returns something other than a
                // betriebsbesuchType. The container is then saved without an instance.
                entityContainer.betriebsbesuchInstance = result.Item2 as MobileClientXT.Domain.External.Generated.betriebsbesuchType;
                
                AdvancedSerializationService<MobileClientXT.Domain.External.EntityContainerBetriebsBesuch>.SaveToFile(file, entityContainer,
                    delegate(System.Xml.XmlWriter writer)
                    {
                        // The processing instruction is built from the push invoker for site
                        // visits. It embeds the import request parameters in the file so it can be
                        // uploaded later.
                        writer.WriteProcessingInstruction("unifiedImportRequest", this.GetImportProcessingInstructionParams(new ServiceInvokerPushBetriebsBesuch(null)));
                    });
            }, "BETRIEBS-BESUCH", this.msgExportFile);
        }
        
        /// <summary>
        /// Prüft Vorbedingungen für Synchronisationsaufträge.
        /// </summary>
        /// <param name="configurationService">Lizenzdaten.</param>
        /// <param name="currentFachbereich">Aktuell eingestellte Fachbereich der App (Aufgrund von Weiche verwendet).</param>
        /// <returns>True wenn die Synchonrisationsaufträge gestattet sind.</returns>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // This export has no licence or Fachbereich precondition.
            return true;
        }

        #region Lokilasierungstext

        private readonly string msgExportFile;

        #endregion

        private readonly ExportProcessorBetriebsBesuch exportProcessorBetriebsBesuch;

        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;
    }
}
