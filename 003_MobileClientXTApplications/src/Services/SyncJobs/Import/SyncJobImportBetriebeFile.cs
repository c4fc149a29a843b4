using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    /// <summary>
    /// Imports businesses from exchange files (the business container the business file export
    /// writes); each business is handed to the business import processor.
    /// </summary>
    public class SyncJobImportBetriebeFile : AbstractFileImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ImportProcessorBetriebe importProcessorBetriebe;
        /// <summary>
        /// Running total over every file of a run, as shown in the progress.
        /// </summary>
        private int count;
        private readonly string msgImportBetriebFile;
        private readonly string msgImportBetriebFileProgress;

        public SyncJobImportBetriebeFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorBetriebe = new ImportProcessorBetriebe(container);

            msgImportBetriebFile = I18N.Loc("SyncJob_Import_BetriebFile");
            msgImportBetriebFileProgress = I18N.Loc("SyncJob_Import_Progress_BetriebFile");

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_BetriebFile");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttBetriebe;
            SyncJobInfo.IconFileName = "betrieb_receive.png";
            SyncJobInfo.IsCountVisible = true;

            // Runs after the catalogs the businesses refer to and before the sampling plans, which
            // refer to the businesses.
            ExecutionOrder = 2;
        }

        #region Betriebe Import

        private bool DoImport(string importFile, BackgroundWorker b, int fileCount, Action transactionBatchHandler)
        {
            logger.Info("Starting to import Betriebe from file {0}", importFile);

            EntityContainerBetriebe entityCollection = AdvancedSerializationService<EntityContainerBetriebe>.LoadFromFile(importFile);
            int processedCount = 0;
            foreach (var betrieb in entityCollection.data)
            {
                importProcessorBetriebe.ImportEntity(betrieb);
                transactionBatchHandler();

                count++;
                processedCount++;
                PropagateProgessInfo(b, msgImportBetriebFileProgress + " '" + Path.GetFileName(importFile) + "' ...", count);
            }

            logger.Info("{0} Betriebe were processed", processedCount);
            return true;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            count = 0;

            // Only files holding businesses pass; those of the other file imports stay for them.
            ImportOrderOptimizerTimestamp importOptimizer = new ImportOrderOptimizerTimestamp();
            importOptimizer.SignatureCheckXpath = "//entityContainer/data/betrieb";
            importOptimizer.TimestampXpath = "//entityContainer/meta/timestamp";

            return DoFileImport(b, lastSync, DoImport, importOptimizer, msgImportBetriebFile, importProcessorBetriebe);
        }

        /// <summary>
        /// Like the business exports, this job runs in every Fachbereich.
        /// </summary>
        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return true;
        }

        #endregion
    }
}
