/*
 * Imports checklist definitions from the server's web service, but only when no Kontrolle on the
 * device is still in an editable state. DoSyncJob resets a shared counter, stores the
 * BackgroundWorker in a field and asks the license for the Fachbereich's default
 * checklist-definition interface, then runs DoWebServiceImport with it. Each deserialized entity
 * arrives in EntityDeserializedHandler, which imports it through
 * ImportProcessorChecklistDefinitions, updates the counter and reports progress on the stored
 * worker. AllowImportChecklist picks the Kontrolle repository for the current Fachbereich and
 * blocks the import when any of its states is a valid edit state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.RemoteServices.EventArguments;
using MobileClientXT.RemoteServices.UnifiedExportService;
using MobileClientXT.UI.Shared.Services;
using NLog;
using System.Linq;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportChecklistDefinitionsWs : AbstractWsImportSyncJob
    {
        /// <summary>
        /// Counts the definitions handled in the current run, not counting deleted ones; DoSyncJob
        /// resets it and the handler raises it.
        /// </summary>
        private int count;
        /// <summary>
        /// Kept in a field so the event handler, which receives only sender and event args, can
        /// report progress to the running worker.
        /// </summary>
        private BackgroundWorker worker;
        private readonly ImportProcessorChecklistDefinitions importProcessorChecklistDefinitions;
        private readonly string msgImportCheckListDefinitionsFile;
        private readonly string msgImportCheckListDefinitionsProgress;
        private readonly ILmKontrolleRepository lmKontrolleRepository;
        private readonly IFmKontrolleRepository fmKontrolleRepository;
        private readonly ITamKontrolleRepository tamKontrolleRepository;

        public SyncJobImportChecklistDefinitionsWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorChecklistDefinitions = new ImportProcessorChecklistDefinitions(container);
            EnableTransactionHandling = false;
            msgImportCheckListDefinitionsFile = I18N.Loc("SyncJob_Import_Progress_Checklistdef");
            // Uses the same resource key as the message above, so the import text and the progress
            // text are identical.
            msgImportCheckListDefinitionsProgress = I18N.Loc("SyncJob_Import_Progress_Checklistdef");
            SyncJobInfo.Name = I18N.Loc("SyncName_Import_ChecklistDefinitions");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttChecklistDefinitions;
            SyncJobInfo.IconFileName = "checklist_receive.png";
            ExecutionOrder = 5;
            lmKontrolleRepository = container.GetExportedValue<ILmKontrolleRepository>();
            fmKontrolleRepository = container.GetExportedValue<IFmKontrolleRepository>();
            tamKontrolleRepository = container.GetExportedValue<ITamKontrolleRepository>();
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Both fields must be set before the import starts, because the handler reads them
            // while DoWebServiceImport runs.
            count = 0;
            worker = b;
            var result = new WsSyncJobResult();
            if (AllowImportChecklist())
            {
                // The interface identifier, base element name and version for the import all come
                // from the license's Fachbereich settings.
                var serverInterface = licenseService.GetLicenseInfo().GetFachbereichSettings().GetDefaultChecklistDefinitionServerExportDefintion();
                if (serverInterface != null)
                {
                    result = DoWebServiceImport<checklisteDefinitionType>(b, lastSync, serverInterface.InterfaceIdentifier, serverInterface.BaseElementName, serverInterface.Version, EntityDeserializedHandler,
                    importProcessorChecklistDefinitions, msgImportCheckListDefinitionsFile);
                }
                else
                {
                    // Without an interface definition no import runs, and the fresh
                    // WsSyncJobResult is returned unchanged.
                    logger.Debug("DefaultChecklistDefinitionServerExportDefintion ist in diesem Fachbereich nicht gesetzt");
                }
            }
            else
            {
                // A postponed import counts as success, so pending Kontrollen do not make the sync
                // fail.
                result.IsSuccessful = true;
                logger.Info("Es sind unsynchronisierte Kontrollen vorhanden! Checklisten werden zu einem späteren Zeitpunkt abgeglichen.");
            }
            // Logs 0 when the import was skipped or no definition arrived.
            logger.Info("{0} Checklistedefinitions were processed", count);
            return result;
        }

        private void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            var contentElement = e.Entity as checklisteDefinitionType;
            // Entities of any other type are skipped without counting or progress.
            if (contentElement == null)
                return;
            importProcessorChecklistDefinitions.ImportEntity(contentElement);
            // Deleted definitions are still imported, but the decrement cancels the increment
            // below, so they leave the count unchanged. For example, three entities with the
            // second one deleted give counts 1, 1, 2, and progress is still reported for each.
            if (contentElement.deleted == true)
            {
                count--;
            }
            count++;
            PropagateProgessInfo(worker, msgImportCheckListDefinitionsProgress, count);
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, MobileClientXT.Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Runs only if the license enables the checklist-definitions process step.
            return configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.ChecklistenDefinitionen);
        }

        /// <summary>
        /// Es darf kein Import durchgeführt werden,
        /// wenn sich noch nicht übertragene Kontrollen
        /// im Gerät befinden. Davon ausgenommen sind alle
        /// Kontrollen, die im Status ENDGUELTIG sind.
        /// </summary>
        private bool AllowImportChecklist()
        {
            // Starts empty, so a Fachbereich without a case below yields no states and allows the
            // import.
            var katalog = new List<MutableState>();
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    katalog = this.lmKontrolleRepository.ListMutableStates();
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    katalog = this.fmKontrolleRepository.ListMutableStates();
                    break;
                case FbGlobal.MobilFachbereich.TAM:
                    katalog = this.tamKontrolleRepository.ListMutableStates();
                    break;
            }
            // Returns false as soon as one listed state equals any of
            // Transferable.GetValidEditStates(). A single Kontrolle in such a state blocks the
            // whole import, while a list holding only other states, or an empty list, allows it.
            return !katalog.Any(s => Transferable.GetValidEditStates().Any(s2 => s == s2));
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
