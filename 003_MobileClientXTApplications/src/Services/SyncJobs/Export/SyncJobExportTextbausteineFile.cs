using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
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
    /// Writes text blocks to export files, in the container the text block file import reads.
    /// CanRunSyncJob allows it only when text blocks are enabled and the current area is not
    /// CHEMIKALIEN, as for the text block file import.
    /// </summary>
    public class SyncJobExportTextbausteineFile : AbstractFileExportSyncJob
    {
        private readonly ITextBausteinRepository textBausteinRepository;

        private readonly string msgExportTextbausteineFile;

        public SyncJobExportTextbausteineFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            textBausteinRepository = container.GetExportedValue<ITextBausteinRepository>();
            msgExportTextbausteineFile = I18N.Loc("SyncJob_TextbausteineFile");

            SyncJobInfo.Name = I18N.Loc("SyncName_TextbausteineFile");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttTextbausteineExport;
            SyncJobInfo.IconFileName = "textblock_send.png";

            // Runs at order 6, after the activities and before the attached files.
            ExecutionOrder = 6;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // The callback writes one file per text block, holding that one text block.
            return DoFileExport(new ExportProcessorTextbausteine(container), b, textBausteinRepository, (result, filename) =>
            {
                var externalExport = new EntityContainerTextbausteine
                {
                    meta = result.Item1,
                    textBausteineInstance = new List<textbausteinXTType> { result.Item2 as textbausteinXTType }
                };

                AdvancedSerializationService<EntityContainerTextbausteine>.SaveToFile(filename, externalExport, (writer) =>
                {
                    // The push invoker is built with a null address because it only supplies the
                    // import parameters for the processing instruction.
                    writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushTextbausteine(null)));
                });

            }, "TEXTBAUSTEIN", msgExportTextbausteineFile);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return TextBlockService.IsTextBlockEnabled && (currentFachbereich != FbGlobal.MobilFachbereich.CHEMIKALIEN);
        }
    }
}
