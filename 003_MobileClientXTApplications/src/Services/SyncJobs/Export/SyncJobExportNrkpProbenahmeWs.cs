/*
 * Pushes NRKP-Probenahme records to the server's web service, only in the LM Fachbereich. The
 * constructor fills the repository and the localized texts for LM alone. DoSyncJob re-checks the
 * Fachbereich and calls DoWebServiceExport with an ExportProcessorProbenahme, the NRKP repository
 * and a ServiceInvokerPushNrkpProbenahmen aimed at settings.ServerAddress. CanRunSyncJob combines
 * the LM check with the NRKP-Probenahme setting. The job matches the Hygiene-Probenahme
 * web-service job except for the repository, invoker and texts.
 */
using System;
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
    public class SyncJobExportNrkpProbenahmeWs : AbstractWsExportSyncJob
    {
        private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;

        private readonly string msgExportProbenahmeWs;

        private readonly string msgInfoItemName;

        public SyncJobExportNrkpProbenahmeWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // Other Fachbereiche have no case, so the fields stay null, including
            // SyncJobInfo.Name.
            FbGlobal.MobilFachbereich fbGlobal = FbGlobal.Current;

            switch (fbGlobal)
            {
                case FbGlobal.MobilFachbereich.LM:
                    msgExportProbenahmeWs = I18N.Loc("SyncJob_NrkpProbenahmeWS");
                    msgInfoItemName = I18N.Loc("SyncName_NrkpProbenahmeWS");
                    nrkpProbenahmeRepository = container.GetExportedValue<INrkpProbenahmeRepository>();
                    break;
            }

            SyncJobInfo.Name = msgInfoItemName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttNrkpProbenahmen;

            // ExecutionOrder 4, above the 2 of the NRKP file export.
            ExecutionOrder = 4;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            #region precheck

            // Re-checked so that the null fields outside LM never reach DoWebServiceExport.
            FbGlobal.MobilFachbereich fbGlobal = FbGlobal.Current;

            switch (fbGlobal)
            {
                case FbGlobal.MobilFachbereich.LM:

                    return DoWebServiceExport(new ExportProcessorProbenahme(container), b, nrkpProbenahmeRepository,
                        new ServiceInvokerPushNrkpProbenahmen(settings.ServerAddress), msgExportProbenahmeWs);

                default:
                    // Outside LM nothing is sent, and only a fault message is returned.
                    return new WsSyncJobResult { CustomFaultMessage = "Service not available (20151215115511)" };
            }
            #endregion
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Uses the same gate as the NRKP file export: the setting must be enabled and the
            // Fachbereich must be LM.
            return configurationService.IsNrkpProbenahmeEnabled() && currentFachbereich == FbGlobal.MobilFachbereich.LM;
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
