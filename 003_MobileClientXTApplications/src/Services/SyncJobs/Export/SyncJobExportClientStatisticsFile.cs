/*
 * Writes a single client statistics XML file into the configured export directory on each run.
 * ExportProcessorClientStatistics builds the statistics from the user settings alone, with no
 * repository or record list. The result is wrapped in an EntityContainerClientStatistics and saved
 * with a "unifiedImportRequest" processing instruction taken from the client statistics push
 * invoker.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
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
    /// <summary>
    /// Writes one client statistics file per run.
    /// </summary>
    public class SyncJobExportClientStatisticsFile : AbstractFileExportSyncJob
    {
        private readonly ExportProcessorClientStatistics exportProcessorClientStatistics;

        /// <summary>
        /// Supplies the GUID that makes each export file name unique.
        /// </summary>
        private readonly IGuidService guidService;

        public SyncJobExportClientStatisticsFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            exportProcessorClientStatistics = new ExportProcessorClientStatistics(container);
            guidService = container.GetExportedValue<IGuidService>();

            // A fixed name that is not localized, unlike the other jobs, which use I18N.Loc.
            SyncJobInfo.Name = @"ClientStatisticsFile";
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttStatistics;

            // 100 is the highest ExecutionOrder among these jobs.
            ExecutionOrder = 100;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // If the export directory does not exist, nothing is written, yet the job still
            // reports success below.
            if (Directory.Exists(settings.ExportDirectory))
            {
                // The name is "CLIENTSTATISTICS-", the normalized GUID, "-", the local time as
                // two-digit day, month, year, hour (24-hour), minute and second, and ".xml".
                string filename = Path.Combine(settings.ExportDirectory, string.Format("{0}-{1}-{2:ddMMyyHHmmss}.xml", @"CLIENTSTATISTICS", guidService.GenerateNormalizedGuid(), DateTime.Now));
                // A null transferable is passed, so the metadata and the statistics instance are
                // built from userSettings.
                var result = exportProcessorClientStatistics.BuildRequestValuesForTransferable(null, userSettings);

                var externalExport = new EntityContainerClientStatistics
                {
                    meta = result.Item1,
                    clientStatisticsInstance = result.Item2 as clientStatisticsType
                };

                // The invoker gets a null address because only its import parameters are written
                // into the file.
                AdvancedSerializationService<EntityContainerClientStatistics>.SaveToFile(filename, externalExport, (writer) =>
                {
                    writer.WriteProcessingInstruction("unifiedImportRequest", GetImportProcessingInstructionParams(new ServiceInvokerPushClientStatistics(null)));
                }); 
            }

            // Every run that reaches this line reports success, whether or not a file was written.
            return new FileSyncJobResult { IsSuccessful = true };
        }

        public override bool CanRunSyncJob(MobileClientXT.Persistence.Services.IConfigurationService configurationService, MobileClientXT.Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            return true;
        }
    }
}
