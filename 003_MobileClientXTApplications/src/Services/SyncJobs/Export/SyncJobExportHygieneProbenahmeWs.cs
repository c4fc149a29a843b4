/*
 * Pushes Hygiene-Probenahme records to the server's web service, but only in the LM Fachbereich.
 * The constructor reads FbGlobal.Current and fills the repository and the localized texts only for
 * LM. DoSyncJob checks the Fachbereich again. It then either runs DoWebServiceExport with a
 * ServiceInvokerPushHygieneProbenahmen aimed at settings.ServerAddress or returns a fault result.
 * CanRunSyncJob requires LM and an enabled Hygiene-Probenahme setting.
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
    public class SyncJobExportHygieneProbenahmeWs : AbstractWsExportSyncJob
    {
        private readonly IHygProbenahmeRepository hygProbenahmeRepository;

        private readonly string msgExportProbenahmeWs;

        private readonly string msgInfoItemName;

        public SyncJobExportHygieneProbenahmeWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // For any Fachbereich other than LM no case matches, so the repository and both texts
            // stay null and SyncJobInfo.Name below is set to null.
            FbGlobal.MobilFachbereich fbGlobal = FbGlobal.Current;

            switch (fbGlobal)
            {
                case FbGlobal.MobilFachbereich.LM:
                    msgExportProbenahmeWs = I18N.Loc("SyncJob_HygProbenahmeWS");
                    msgInfoItemName = I18N.Loc("SyncName_HygProbenahmeWS");
                    hygProbenahmeRepository   = container.GetExportedValue<IHygProbenahmeRepository>();
                    break;
            }

            SyncJobInfo.Name = msgInfoItemName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttHygProbenahmen;

            // ExecutionOrder 4, the same value as the NRKP web-service export.
            ExecutionOrder = 4;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            #region precheck

            // The Fachbereich is read again at run time, so the repository, which is null outside
            // LM, is never handed to the export.
            FbGlobal.MobilFachbereich fbGlobal = FbGlobal.Current;

            switch (fbGlobal)
            {
                case FbGlobal.MobilFachbereich.LM:

                    // The export processor is created fresh on each run and shares its type with
                    // the NRKP Probenahme jobs.
                    return DoWebServiceExport(new ExportProcessorProbenahme(container), b, hygProbenahmeRepository, 
                        new ServiceInvokerPushHygieneProbenahmen(settings.ServerAddress), msgExportProbenahmeWs);

                default:  
                    // Any other Fachbereich gets a web-service result that carries only a fault
                    // message, and nothing is sent.
                    return new WsSyncJobResult { CustomFaultMessage = "Service not available (20151030140221)" };
            }
            #endregion
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Both conditions must hold: Hygiene-Probenahme is enabled in the configuration, and
            // the passed Fachbereich is LM.
            return configurationService.IsHygProbenahmeEnabled() && currentFachbereich == FbGlobal.MobilFachbereich.LM;
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
