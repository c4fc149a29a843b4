using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    /// <summary>
    /// Sends text blocks to the server web service while text blocks are enabled.
    /// </summary>
    public class SyncJobExportTextbausteineWs : AbstractWsExportSyncJob
    {
        private readonly ITextBausteinRepository textBausteinRepository;

        private readonly string msgExportTextbausteineWS;

        public SyncJobExportTextbausteineWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            textBausteinRepository = container.GetExportedValue<ITextBausteinRepository>();
            msgExportTextbausteineWS = I18N.Loc("SyncJob_TextbausteineWS");

            SyncJobInfo.Name = I18N.Loc("SyncName_TextbausteineWS");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttTextbausteineExport;
            SyncJobInfo.IconFileName = "textblock_send.png";

            // Runs at order 8, after the activities and before the attached files.
            ExecutionOrder = 8;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            return DoWebServiceExport(new ExportProcessorTextbausteine(container), b, textBausteinRepository,
                new ServiceInvokerPushTextbausteine(settings.ServerAddress), msgExportTextbausteineWS);
        }

        /// <summary>
        /// Runs only while text blocks are enabled, as the text block import from the server.
        /// </summary>
        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return TextBlockService.IsTextBlockEnabled;
        }
    }
}
