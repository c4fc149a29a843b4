/*
 * Pushes attached files to the server over the web service. DoSyncJob passes the attached-file
 * export processor and repository, plus a push invoker bound to the configured server address, to
 * DoWebServiceExport in the base class, which does the export. The job reports itself as runnable
 * for every configuration.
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
    public class SyncJobExportAttachedFileWs : AbstractWsExportSyncJob
    {
        #region Private Members

        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly ExportProcessorAttachedFile exportProcessorAttachedFile;
        private readonly string msgExportAttachedFile;

        #endregion

        #region Constructors

        public SyncJobExportAttachedFileWs(
            CompositionContainer container,
            SyncSettings settings,
            UserSettings userSettings,
            UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
            // A new processor per job instance, built from the same container that supplied the
            // repository.
            exportProcessorAttachedFile = new ExportProcessorAttachedFile(container);

            msgExportAttachedFile = I18N.Loc("SyncJob_AttachedFilesWS");

            SyncJobInfo.Name = I18N.Loc("SyncName_DateiUpload");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttAttachedFiles;
            SyncJobInfo.IconFileName = "attachedFile_send_receive.png";

            ExecutionOrder = 9; //Dateien können Bezug zum Fragebögen und Zertifikaten haben und sollen deshalb als letztes verschickt werden!!!
        }

        #endregion

        #region Public Methods

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // A new invoker is created on every run, so each run uses the current value of
            // settings.ServerAddress.
            return DoWebServiceExport(exportProcessorAttachedFile, b, attachedFileRepository, new ServiceInvokerPushAttachedFile(settings.ServerAddress), msgExportAttachedFile);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // Runnable regardless of configuration or Fachbereich, unlike the Probenplan import
            // jobs, which check both.
            return true;
        }

        #endregion
    }
}
