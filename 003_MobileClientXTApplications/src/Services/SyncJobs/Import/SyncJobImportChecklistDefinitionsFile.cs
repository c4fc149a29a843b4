/*
 * Imports checklist definitions from files. DoSyncJob resets the running count, configures an
 * ImportOrderOptimizerTimestamp with XPath expressions for the checklist definitions and the meta
 * timestamp, and passes DoImport to the inherited DoFileImport. DoImport loads one file and hands
 * each definition to ImportProcessorChecklistDefinitions. Transaction handling is turned off for
 * this job.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Xml.Schema;

using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;

using MobileClientXT.Foundation;

using NLog;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportChecklistDefinitionsFile : AbstractFileImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Definitions imported across all files of a run, shown in progress reports; reset in
        /// DoSyncJob.
        /// </summary>
        private int count;
        private readonly ImportProcessorChecklistDefinitions importProcessorChecklistDefinitions;

        private readonly string msgImportCheckListDefinitionsFile;

        public SyncJobImportChecklistDefinitionsFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorChecklistDefinitions = new ImportProcessorChecklistDefinitions(container);
            EnableTransactionHandling = false;
            msgImportCheckListDefinitionsFile = I18N.Loc("SyncJob_Import_Progress_Checklistdef");

            this.SyncJobInfo.Name = I18N.Loc("SyncName_Import_ChecklistDefinitions");
            this.SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttChecklistDefinitions;
            this.SyncJobInfo.IconFileName = "checklist_receive.png";

            this.ExecutionOrder = 5;
        }

        #region Doing the import for every file

        /// <summary>
        /// success starts as true and is never changed, so every file is reported as imported,
        /// including one that fails to load, which only skips the loop.
        /// </summary>
        private bool DoImport(string importFile, BackgroundWorker b, int fileCount, Action transactionBatchHandler)
        {
            bool success = true;

            logger.Info("Starting to import checklist-definitions from file {0}", importFile); // nlog logging

            var container = AdvancedSerializationService<EntityContainerChecklistDefinitionen>.LoadFromFile(importFile);
            if (container != null)
            {
                int counter = 0;
                foreach (var item in container.checklisteDefinition)
                {
                        importProcessorChecklistDefinitions.ImportEntity(item);
                        count++;
                        // counter counts this file alone for the log line, while count keeps
                        // running across files.
                        counter++;

                        // 0 is passed for both the total and the task index, so only the running
                        // count and the file name change between reports.
                        PropagateProgessInfo(b, msgImportCheckListDefinitionsFile + " '" + Path.GetFileName(importFile) + "' ...", count, 0, 0);
                }

                logger.Info("{0} checklist-definition were processed", counter); // nlog logging
            }
            return success;
        }

        #endregion

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            count = 0;
            var importOptimizer = new ImportOrderOptimizerTimestamp();

            // The first XPath selects checklisteDefinition elements under entityContainer, and the
            // second selects the timestamp under entityContainer/meta.
            importOptimizer.SignatureCheckXpath = "//entityContainer/checklisteDefinition";
            importOptimizer.TimestampXpath = "//entityContainer/meta/timestamp";

            return DoFileImport(b, lastSync, DoImport, importOptimizer, "", importProcessorChecklistDefinitions);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Runnable only when the license enables the BegehungErfassung process step.
            return configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.BegehungErfassung);
        }
    }
}
