/*
 * Exports Weitere-Taetigkeit records as XML files in any Fachbereich. The constructor fills the
 * repository, the localized texts, the file-name prefix "WEITERE_TAETIGKEIT" and the job's icon.
 * DoSyncJob calls DoFileExport with a new ExportProcessorWeitereTaetigkeit and a callback. The
 * callback puts each built instance into an EntityContainerWeitereTaetigkeit and saves it with a
 * "unifiedImportRequest" processing instruction. Only the Weitere-Taetigkeit setting decides
 * whether the job runs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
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
    public class SyncJobExportWeitereTaetigkeitFile : AbstractFileExportSyncJob
    {
        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;

        private readonly string msgExportWeitereTaetigkeitFile;

        private readonly string msgInfoItemName;

        /// <summary>
        /// Passed to DoFileExport as the file-name prefix.
        /// </summary>
        private readonly string expFileNamePrefix;

        public SyncJobExportWeitereTaetigkeitFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
            msgExportWeitereTaetigkeitFile = I18N.Loc("SyncJob_WeitereTaetigkeitFile");
            msgInfoItemName = I18N.Loc("SyncName_WeitereTaetigkeitFile");
            expFileNamePrefix = "WEITERE_TAETIGKEIT";

            SyncJobInfo.Name = msgInfoItemName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttWeitereTaetigkeiten;
            SyncJobInfo.IconFileName = "wt_send.png";
            // The icon is sized explicitly to 42 by 42, as in the web-service variant.
            SyncJobInfo.IconWidth = 42;
            SyncJobInfo.IconHeight = 42;

            // ExecutionOrder 5; the web-service variant uses 7.
            ExecutionOrder = 5;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Unlike the Probenahme jobs there is no Fachbereich check, and a new processor is
            // made on each run.
            return DoFileExport(new ExportProcessorWeitereTaetigkeit(container), b, weitereTaetigkeitRepository, (result, filename) =>
            {
                var fileName = filename;
                var externalExport = new EntityContainerWeitereTaetigkeit
                {
                    meta = result.Item1,
                    weitereTaetigkeitInstance = result.Item2 as weitereTaetigkeitType
                };

                AdvancedSerializationService<EntityContainerWeitereTaetigkeit>.SaveToFile(fileName, externalExport, (writer) =>
                {
                    // The invoker gets a null address because only its import parameters are used.
                    writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushWeitereTaetigkeit(null)));
                });

            }, expFileNamePrefix, msgExportWeitereTaetigkeitFile);
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, MobileClientXT.Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            // The current Fachbereich is ignored; only the configuration setting decides.
            return configurationService.IsWeitereTaetigkeitEnabled();
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
