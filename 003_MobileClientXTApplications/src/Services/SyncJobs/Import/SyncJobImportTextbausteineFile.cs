/*
 * Imports text blocks from export files as one file-based sync job. DoSyncJob sets the batch size
 * and a timestamp-based import order optimizer, then hands DoImport to the base class's
 * DoFileImport as the per-file callback. DoImport deserializes each file into an entity container,
 * passes every text block to the import processor and calls the supplied batch handler after each
 * one. A running count drives the progress text reported through the BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Windows;
using MobileClientXT.Applications.Loc;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Foundation;

using System.ComponentModel;
using NLog;
using MobileClientXT.Persistence;
using MobileClientXT.Domain.External;
using MobileClientXT.ExtensionInterface.Shared;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportTextbausteineFile : AbstractFileImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private ImportProcessorTextbausteine importProcessorTextbausteine;
        /// <summary>
        /// Incremented for every imported entity in DoImport and not reset there, so it totals
        /// entries over all files this instance has processed, unlike the per-file processedCount.
        /// </summary>
        private int count = 0;
        private readonly string msgImportTextbausteinFile;
        private readonly string msgImportTextbausteinFileProgress;
        private List<TextBaustein> excludeList;

        /// <summary>
        /// Resolves the job's localized texts once, at construction, and registers the job as a
        /// text block descriptor whose count is visible.
        /// </summary>
        public SyncJobImportTextbausteineFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorTextbausteine = new ImportProcessorTextbausteine(container);

            msgImportTextbausteinFile = I18N.Loc("SyncJob_Import_TextbausteinFile");
            msgImportTextbausteinFileProgress = I18N.Loc("SyncJob_Import_Progress_TextbausteinFile");

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_TextbausteinFile");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttTextbausteine;

            SyncJobInfo.IsCountVisible = true;
            SyncJobInfo.IconFileName = "textblock_receive.png";
            ExecutionOrder = 1;
        }

        #region Textblock Import

        private bool DoImport(string importFile, BackgroundWorker b, int fileCount, Action transactionBatchHandler)
        {
            // Set to false when the file's container cannot be loaded.
            bool result = true;

            logger.Info("Starting to import Textblocks from file {0}", importFile);

            // A null container means the file could not be deserialized; DoImport then returns
            // false and imports no entity from that file.
            EntityContainerTextbausteine entityCollection = AdvancedSerializationService<EntityContainerTextbausteine>.LoadFromFile(importFile);
            if (entityCollection != null)
            {
                int processedCount = 0;

                foreach (var t in entityCollection.textBausteineInstance)
                {
                    importProcessorTextbausteine.ImportEntity(t);
                    // Called after every single entity rather than once per file, so batching is
                    // left to the handler the caller supplies.
                    transactionBatchHandler();

                    count++;
                    processedCount++;

                    // Progress shows the cumulative count: after 30 entries of a first file and 5
                    // of a second, it reports 35.
                    PropagateProgessInfo(b, msgImportTextbausteinFileProgress + " '" + Path.GetFileName(importFile) + "' ...", count, 0, 0);
                }

                logger.Info("{0} Textblock entries were processed", processedCount);
            }
            else
            {
                logger.Error("Entitycontainer for Textblocks could not be loaded.");
                result = false;
            }

            // Also runs after a failed load, and then logs the total carried over from earlier
            // files.
            logger.Info("Anzahl der importierten Textbausteine: " + count);
            return result;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Set at the start of each run, before DoFileImport invokes DoImport.
            MaxItemsPerTransaction = 50;

            excludeList = new List<TextBaustein>();

            ImportOrderOptimizerTimestamp importOptimizer = new ImportOrderOptimizerTimestamp();
            // XPath locations the optimizer reads from each file: the text block elements as a
            // signature and the meta timestamp.
            importOptimizer.SignatureCheckXpath = "//entityContainer/textBausteineInstance";
            importOptimizer.TimestampXpath = "//entityContainer/meta/timestamp";
            SyncJobResult result = DoFileImport(b, lastSync, DoImport, importOptimizer, "", importProcessorTextbausteine);

            return result;
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Both conditions must hold: text blocks are enabled and the current Fachbereich is
            // not CHEMIKALIEN.
            return TextBlockService.IsTextBlockEnabled && (currentFachbereich != FbGlobal.MobilFachbereich.CHEMIKALIEN);
        }

        #endregion

    }
}
