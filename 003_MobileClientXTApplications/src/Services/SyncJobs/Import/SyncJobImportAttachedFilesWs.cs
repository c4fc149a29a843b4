using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.EventArguments;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    /// <summary>
    /// Imports the documents (binary data) from the server web service; each document is handed
    /// to the attached file import processor as it arrives.
    /// </summary>
    public class SyncJobImportAttachedFilesWs : AbstractWsImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ImportProcessorAttachedFiles importProcessorAttachedFiles;
        private readonly string msgImportBinaryProgress;

        private int count;
        private BackgroundWorker worker;

        public SyncJobImportAttachedFilesWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorAttachedFiles = new ImportProcessorAttachedFiles(container);

            msgImportBinaryProgress = I18N.Loc("SyncJob_Import_Progress_Binary");

            // The processor stores a document's content on a connection of its own, which does not
            // see a record stored inside a running import transaction: each step takes effect on its own.
            EnableTransactionHandling = false;

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_Binary");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttBinaryDocuments;
            SyncJobInfo.IconFileName = "attachedFile_send_receive.png";
            SyncJobInfo.IsCountVisible = true;

            // Runs after the businesses, whose activities the documents can belong to.
            ExecutionOrder = 7;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            count = 0;
            worker = b;

            ServerInterfaceDefinition siDefinition = licenseService.GetLicenseInfo().GetFachbereichSettings().GetDefaultVademekumDokumenteServerExportDefintion();
            WsSyncJobResult result = DoWebServiceImport<dokumentType>(b, lastSync, siDefinition.InterfaceIdentifier, siDefinition.BaseElementName,
                siDefinition.Version, EntityDeserializedHandler, importProcessorAttachedFiles, msgImportBinaryProgress);

            logger.Info("{0} documents were processed", count);
            return result;
        }

        private void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            importProcessorAttachedFiles.ImportEntity(e.Entity as dokumentType);
            count++;
            PropagateProgessInfo(worker, msgImportBinaryProgress, count);
        }

        /// <summary>
        /// Like the attached file export, this job runs in every Fachbereich.
        /// </summary>
        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return true;
        }
    }
}
