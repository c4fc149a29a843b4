/*
 * Sends Betrieb records to the server through the Betrieb push web service. DoSyncJob delegates to
 * DoWebServiceExport and passes a fresh export processor, the Betrieb repository, a push invoker
 * aimed at settings.ServerAddress and a localized progress message.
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
    public class SyncJobExportBetriebeWs :AbstractWsExportSyncJob
    {
        private readonly string msgImportBetriebWS;
        private readonly IBetriebRepository betriebRepository;

        public SyncJobExportBetriebeWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            betriebRepository = container.GetExportedValue<IBetriebRepository>();

            msgImportBetriebWS = I18N.Loc("SyncJob_BetriebWS");


            SyncJobInfo.Name = I18N.Loc("SyncName_BetriebWS");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttBetriebeExport;
            SyncJobInfo.IconFileName = "betrieb_send.png";
            

            // ExecutionOrder 2, above the 0 of the file-based Betrieb export.
            ExecutionOrder = 2;

        }


        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // This is the only export here that sets transferableIdPropertyName, passing
            // "ExternalId"; the other web-service jobs leave DoWebServiceExport's default.
            return DoWebServiceExport(new ExportProcessorBetriebe(container), b, betriebRepository,
                new ServiceInvokerPushBetriebe(settings.ServerAddress), msgImportBetriebWS, transferableIdPropertyName: "ExternalId");
        }

        /// <summary>
        /// Runs regardless of configuration or Fachbereich.
        /// </summary>
        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, MobileClientXT.Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            return true;
        }

    }
}
