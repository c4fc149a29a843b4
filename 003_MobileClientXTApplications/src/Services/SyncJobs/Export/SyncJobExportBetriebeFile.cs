/*
 * Writes Betrieb records as XML export files. The job hands DoFileExport its export processor, the
 * Betrieb repository, the file-name prefix "BETRIEB", a localized progress message and a callback.
 * The callback takes the metadata and entity that the processor built, together with a target file
 * name, wraps them in an EntityContainerBetriebe and saves it. Each saved file carries a
 * "unifiedImportRequest" processing instruction whose parameters come from the Betrieb push
 * invoker, so the file itself states how it is to be imported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;
using MobileClientXT.RemoteServices.UnifiedExportService;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    public class SyncJobExportBetriebeFile : AbstractFileExportSyncJob
    {
        /// <summary>
        /// Created once in the constructor and reused on every run, unlike the web-service Betrieb
        /// job, which builds a new processor each time.
        /// </summary>
        private ExportProcessorBetriebe exportProcessorBetriebe; 

        /// <summary>
        /// Localized text that DoFileExport receives as its progress message.
        /// </summary>
        private readonly string msgImportFileBetrieb;

        private readonly IBetriebRepository betriebRepository;

        public SyncJobExportBetriebeFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            betriebRepository = container.GetExportedValue<IBetriebRepository>();
            exportProcessorBetriebe = new ExportProcessorBetriebe(container);
            msgImportFileBetrieb = I18N.Loc("SyncJob_BetriebFile");

            SyncJobInfo.Name = I18N.Loc("SyncName_BetriebFile");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttBetriebeExport;
            SyncJobInfo.IconFileName = "betrieb_send.png";

            // 0 is the lowest ExecutionOrder among these jobs; the web-service Betrieb job uses 2.
            ExecutionOrder = 0;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // The lambda gets the processor's result, whose first item is the metadata and whose
            // second is the entity, plus the file name to write.
            return DoFileExport(exportProcessorBetriebe, b, betriebRepository, (result, filename) =>
             {
                 var fileName = filename;
                 var externalExport = new EntityContainerBetriebe
                 {
                     meta = result.Item1,
                     data = new List<betriebType> { result.Item2 as betriebType}

                 };

                 AdvancedSerializationService<EntityContainerBetriebe>.SaveToFile(fileName, externalExport, (writer) =>
                 {
                     // No server address is given, because the invoker is used here only for
                     // GetImportProcessingInstructionParams.
                     writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushBetriebe(null)));
                 });

             }, "BETRIEB", msgImportFileBetrieb);
        }
        /// <summary>
        /// There is no configuration or Fachbereich check, so this job can always run.
        /// </summary>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, MobileClientXT.Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            return true;
        }
    }
}
