/*
 * Exports NRKP-Probenahme records as XML files, only in the LM Fachbereich. For LM, the
 * constructor fills the repository, the localized texts and the file-name prefix
 * "NRKP-PROBENAHME". DoSyncJob checks the Fachbereich again and calls DoFileExport with an
 * ExportProcessorProbenahme, the repository, that prefix, the progress message and a callback. The
 * callback wraps each built request in an EntityContainerProbenahme and saves it. CanRunSyncJob
 * requires both LM and an enabled NRKP-Probenahme setting.
 */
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
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.PushServices;
using MobileClientXT.RemoteServices.UnifiedExportService;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Export
{
    public class SyncJobExportNrkpProbenahmeFile : AbstractFileExportSyncJob
    {
        private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;

        private readonly string msgExportProbenahmeFile;

        private readonly string msgInfoItemName;

        /// <summary>
        /// Passed to DoFileExport as the file-name prefix; it is set only for LM.
        /// </summary>
        private readonly string expFileNamePrefix;

        public SyncJobExportNrkpProbenahmeFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // Outside LM no case matches, so the repository, the texts and the prefix stay null
            // and SyncJobInfo.Name is set to null.
            FbGlobal.MobilFachbereich fbGlobal = FbGlobal.Current;

            switch (fbGlobal)
            {
                case FbGlobal.MobilFachbereich.LM:
                    nrkpProbenahmeRepository = container.GetExportedValue<INrkpProbenahmeRepository>();
                    msgExportProbenahmeFile = I18N.Loc("SyncJob_NrkpProbenahmeFile");
                    msgInfoItemName = I18N.Loc("SyncName_NrkpProbenahmeFile");
                    expFileNamePrefix = "NRKP-PROBENAHME";
                    break;
            }

            SyncJobInfo.Name = msgInfoItemName;
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttNrkpProbenahmen;

            // ExecutionOrder 2; the matching web-service job uses 4.
            ExecutionOrder = 2;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            #region precheck

            // Re-checks the Fachbereich at run time, so the export runs only where the constructor
            // has filled the fields.
            FbGlobal.MobilFachbereich fbGlobal = FbGlobal.Current;

            switch (fbGlobal)
            {
                case FbGlobal.MobilFachbereich.LM:
                    // The same ExportProcessorProbenahme type serves the Hygiene-Probenahme
                    // web-service job; here it works on the NRKP repository.
                    return DoFileExport(new ExportProcessorProbenahme(container), b, nrkpProbenahmeRepository, (result, filename) =>
                    {
                        // The lambda receives the processor's result, metadata first and request
                        // second, and the file name chosen by DoFileExport.
                        var fileName = filename;
                        var externalExport = new EntityContainerProbenahme
                        {
                            meta = result.Item1,
                            probenahmeNrkpInstance = new List<importNRKPDataRequestType> { result.Item2 as importNRKPDataRequestType }
                        };

                        AdvancedSerializationService<EntityContainerProbenahme>.SaveToFile(fileName, externalExport, (writer) =>
                        {
                            // The processing instruction stores the Nrkp push service's import
                            // parameters in the file. The invoker gets a null address because it
                            // only supplies those parameters here and sends nothing.
                            writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushNrkpProbenahmen(null)));
                        });

                    }, expFileNamePrefix, msgExportProbenahmeFile);

                default:
                    // The web-service jobs return a WsSyncJobResult here, but this file job
                    // reports a FatalErrorSyncJobResult outside LM.
                    return new FatalErrorSyncJobResult { CustomFaultMessage = "Service not Available (20151215120033)" };
            }
            #endregion
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Requires NRKP-Probenahme to be enabled and the passed Fachbereich to be LM.
            return configurationService.IsNrkpProbenahmeEnabled() && currentFachbereich == FbGlobal.MobilFachbereich.LM;
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
