using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    /// <summary>
    /// Sends the sampling records of the current Fachbereich (LM or FM) to the server web service,
    /// the server twin of SyncJobExportProbenahmeFile.
    /// </summary>
    public class SyncJobExportProbenahmeWs : AbstractWsExportSyncJob
    {
        private readonly ILmProbenahmeRepository lmProbenahmeRepository;

        private readonly IFmProbenahmeRepository fmProbenahmeRepository;

        private readonly string msgExportProbenahmeWs;

        private readonly string msgInfoItemName;

        public SyncJobExportProbenahmeWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // Only the repository and the messages of the active Fachbereich are set; DoSyncJob
            // switches on the same FbGlobal.Current.
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    lmProbenahmeRepository = container.GetExportedValue<ILmProbenahmeRepository>();
                    msgExportProbenahmeWs = I18N.Loc("SyncJob_LmProbenahmeWS");
                    msgInfoItemName = I18N.Loc("SyncName_LmProbenahmeWS");
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    fmProbenahmeRepository = container.GetExportedValue<IFmProbenahmeRepository>();
                    msgExportProbenahmeWs = I18N.Loc("SyncJob_FmProbenahmeWS");
                    msgInfoItemName = I18N.Loc("SyncName_FmProbenahmeWS");
                    break;
            }

            SyncJobInfo.Name = msgInfoItemName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttProbenahmen;
            SyncJobInfo.IconFileName = "probe_send.png";

            // Runs at order 4 with the Hygiene and Nrkp web service exports.
            ExecutionOrder = 4;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    return DoWebServiceExport(new ExportProcessorProbenahme(container), b, lmProbenahmeRepository,
                        new ServiceInvokerPushProbenahmen(settings.ServerAddress), msgExportProbenahmeWs);

                case FbGlobal.MobilFachbereich.FM:
                    return DoWebServiceExport(new ExportProcessorProbenahme(container), b, fmProbenahmeRepository,
                        new ServiceInvokerPushProbenahmen(settings.ServerAddress), msgExportProbenahmeWs);

                default:
                    // For any other Fachbereich the job returns a web service result carrying a
                    // fault message instead of exporting.
                    return new WsSyncJobResult { CustomFaultMessage = "Service not available" };
            }
        }

        /// <summary>
        /// As the file export: sampling is licensed and the Fachbereich is not Fbg.
        /// </summary>
        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return configurationService.IsProbenahmeEnabled() && currentFachbereich != FbGlobal.MobilFachbereich.Fbg;
        }
    }
}
