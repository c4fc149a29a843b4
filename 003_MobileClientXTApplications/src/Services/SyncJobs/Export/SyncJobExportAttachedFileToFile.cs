/*
 * Exports attached files to files rather than sending them over the web service. DoSyncJob hands
 * the shared file export in the base class an export processor, the attached-file repository and a
 * save callback. The callback writes each exported result as an EntityContainerDateiUpload XML
 * file. The job uses the same display name, descriptor type and icon as the web-service variant,
 * but CanRunSyncJob reports it as not runnable.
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
using static MobileClientXT.Foundation.FbGlobal;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    public class SyncJobExportAttachedFileToFile : AbstractFileExportSyncJob
    {
        #region Private Members

        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly ExportProcessorAttachedFile exportProcessorAttachedFile;
        private readonly string msgExportAttachedFile;

        #endregion

        #region Constructors

        public SyncJobExportAttachedFileToFile(
            CompositionContainer container,
            SyncSettings settings,
            UserSettings userSettings,
            UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // The repository comes from the composition container, and the processor is built from
            // the same container.
            attachedFileRepository = container.GetExportedValue<IAttachedFileRepository>();
            exportProcessorAttachedFile = new ExportProcessorAttachedFile(container);

            msgExportAttachedFile = I18N.Loc("SyncJob_AttachedFilesToFile");

            SyncJobInfo.Name = I18N.Loc("SyncName_DateiUpload");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttAttachedFiles;
            SyncJobInfo.IconFileName = "attachedFile_send_receive.png";

            ExecutionOrder = 7; //Dateien können Bezug zum Fragebögen und Zertifikaten haben und sollen deshalb als letztes verschickt werden!!!
        }

        #endregion

        #region Public Methods

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Save callback for DoFileExport. For one exported item it receives the metadata and
            // payload pair, plus the target file name chosen by the base class.
            Action<Tuple<metaType, object>, string> actionSave = delegate(Tuple<metaType, object> result, string filename)
            {
                string targetfile = filename;

                // The payload is cast with 'as', so a second tuple item that is not an
                // uploadDateiType leaves dateiUploadInstance null instead of throwing.
                EntityContainerDateiUpload ec = new EntityContainerDateiUpload { meta = result.Item1, dateiUploadInstance = (result.Item2 as uploadDateiType) };

                AdvancedSerializationService<EntityContainerDateiUpload>.SaveToFile(
                    targetfile,
                    ec,
                    writer =>
                        {
                            // Adds a unifiedImportRequest processing instruction whose parameters
                            // come from an attached-file push invoker. That invoker is built with
                            // a null address, and the (string) cast fixes which constructor
                            // receives the null.
                            writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushAttachedFile((string)null)));
                        });
            };

            // DoFileExport does all the export work; this method supplies only the attached-file
            // specific processor, repository, callback and texts.
            return DoFileExport(exportProcessorAttachedFile, b, attachedFileRepository, actionSave, "ATTACHED-FILE", msgExportAttachedFile);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // Returns false for every configuration and Fachbereich, so the job reports itself as
            // not runnable.
            return false;
        }

        #endregion
    }
}
