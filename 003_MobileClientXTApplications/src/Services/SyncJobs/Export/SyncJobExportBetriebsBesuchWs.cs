/*
 * Sends BetriebsBesuch records to the server over the web service. The constructor resolves the
 * repository from the composition container, creates the export processor and sets the display
 * text, descriptor type, icon and a 35 by 35 icon size. DoSyncJob hands these, with a push invoker
 * for the configured server address, to DoWebServiceExport. The job is runnable for every
 * configuration.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using static MobileClientXT.Foundation.FbGlobal;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    public class SyncJobExportBetriebsBesuchWs : AbstractWsExportSyncJob
    {
        #region Private Members

        private readonly ExportProcessorBetriebsBesuch exportProcessorBetriebsBesuch;
        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;
        private readonly string msgExportWs;

        #endregion

        #region Constructors

        public SyncJobExportBetriebsBesuchWs(
            CompositionContainer container, 
            SyncSettings settings, 
            UserSettings userSettings, 
            UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            exportProcessorBetriebsBesuch = new ExportProcessorBetriebsBesuch(container);
            betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();

            msgExportWs = I18N.Loc("SyncJob_BetriebsBesuchWs");

            SyncJobInfo.Name = I18N.Loc("SyncName_BetriebsBesuchWs");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttBetriebsBesuch;
            SyncJobInfo.IconFileName = "betriebsbesuch_send.png";
            // Unlike the attached-file jobs, this job sets an explicit icon size.
            SyncJobInfo.IconHeight = 35;
            SyncJobInfo.IconWidth = 35;

            ExecutionOrder = 3;
        }

        #endregion

        #region Public Methods

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // The invoker is created on each run from settings.ServerAddress; the export, its
            // progress and its result all come from DoWebServiceExport.
            return DoWebServiceExport(exportProcessorBetriebsBesuch, b, betriebsBesuchRepository, new ServiceInvokerPushBetriebsBesuch(settings.ServerAddress), msgExportWs);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // There is no configuration or Fachbereich check, so the job can always run.
            return true;
        }

        #endregion
    }
}
