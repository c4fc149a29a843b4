/*
 * Pushes Weitere-Taetigkeit records to the server's web service in any Fachbereich. DoSyncJob
 * builds a fresh ExportProcessorWeitereTaetigkeit and a ServiceInvokerPushWeitereTaetigkeit aimed
 * at settings.ServerAddress. It hands them to DoWebServiceExport together with the repository and
 * a localized progress message.
 */
using System;
using System.ComponentModel;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Services;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.RemoteServices.PushServices;
using MobileClientXT.RemoteServices.UnifiedExportService;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    public class SyncJobExportWeitereTaetigkeitWs : AbstractWsExportSyncJob
    {
        private readonly IWeitereTaetigkeitRepository weitereTaetigkeitRepository;

        private readonly string msgExportWeitereTaetigkeitWS;

        private readonly string msgInfoName;

        public SyncJobExportWeitereTaetigkeitWs(CompositionContainer container, SyncSettings settings,
            UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            weitereTaetigkeitRepository = container.GetExportedValue<IWeitereTaetigkeitRepository>();
            msgExportWeitereTaetigkeitWS = I18N.Loc("SyncJob_WeitereTaetigkeitWS");
            msgInfoName = I18N.Loc("SyncName_WeitereTaetigkeitWS");

            SyncJobInfo.Name = msgInfoName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttWeitereTaetigkeiten;
            // Uses the same icon and size as the file variant.
            SyncJobInfo.IconFileName = "wt_send.png";
            SyncJobInfo.IconWidth = 42;
            SyncJobInfo.IconHeight = 42;

            // ExecutionOrder 7 is the highest among the web-service exports here; the file variant
            // uses 5.
            ExecutionOrder = 7;
        }


        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // The id property is left at DoWebServiceExport's default, unlike the Betrieb export,
            // which passes "ExternalId".
            return DoWebServiceExport(new ExportProcessorWeitereTaetigkeit(container), b, weitereTaetigkeitRepository,
                        new ServiceInvokerPushWeitereTaetigkeit(settings.ServerAddress), msgExportWeitereTaetigkeitWS);
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, MobileClientXT.Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Gated only by the Weitere-Taetigkeit setting; the Fachbereich argument is not used.
            return configurationService.IsWeitereTaetigkeitEnabled();
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
