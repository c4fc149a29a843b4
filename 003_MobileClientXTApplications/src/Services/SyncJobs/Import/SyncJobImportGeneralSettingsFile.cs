/*
 * Imports the general settings from XML files on the local file system. DoSyncJob resets Count,
 * builds a timestamp-based ordering helper with two XPaths into the file layout, and hands
 * DoImport to the base class's DoFileImport as the callback that receives a file path. DoImport
 * deserializes the file into an EntityContainerGeneralSettings and passes its single
 * generalSettingsInstance to the ImportProcessorGeneralSettings created in the constructor, the
 * same instance also given to DoFileImport. CanRunSyncJob returns false for every configuration
 * and department.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportGeneralSettingsFile : AbstractFileImportSyncJob
    {
        /// <summary>
        ///     Logger fuer diese Klasse
        /// </summary>
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly string _msgImportgSettingsFileProgress;
        private int Count;
        private readonly ImportProcessorGeneralSettings _importProcessorGeneralSettings;

        public SyncJobImportGeneralSettingsFile(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
            _importProcessorGeneralSettings = new ImportProcessorGeneralSettings(container);

            _msgImportgSettingsFileProgress = I18N.Loc("SyncJob_Import_Progress_GSWS");

            EnableTransactionHandling = false;

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_GSWS");
            SyncJobInfo.SyncDescriptorType = ViewTypes.SyncDescriptorType.sttGeneralSettings;
            SyncJobInfo.IconFileName = "generalSettings_receive.png";
        }

        /// <summary>
        ///     Der Datenimport
        /// </summary>
        /// <returns>true bei Erfolg</returns>
        private bool DoImport(string importFile, BackgroundWorker b, int fileCount, System.Action transactionBatchHandler)
        {
            // result is never changed, so the method returns true even when LoadFromFile yields
            // null and nothing is imported.
            bool result = true;
            Logger.Info("Starting to import GeneralSettings entries from file {0}", importFile);
            EntityContainerGeneralSettings lmContainer;
            lmContainer = AdvancedSerializationService<EntityContainerGeneralSettings>.LoadFromFile(importFile);

            if (lmContainer != null)
            {
                _importProcessorGeneralSettings.ImportEntity(lmContainer.generalSettingsInstance);

                // For an importFile of C:\in\gs.xml the progress text is the localized prefix
                // followed by " 'gs.xml' ...", and Count is passed as the progress value.
                PropagateProgessInfo(b, _msgImportgSettingsFileProgress + " '" + Path.GetFileName(importFile) + "' ...", Count);

                Logger.Info("{0} GeneralSettings entry was processed", Count);
            }
            return result;
        }

        /// <summary>
        /// Methode für den Datei-Import
        /// </summary>
        /// <param name="b">der Workerthread</param>
        /// <param name="lastSync">Datum des letzten Synchronisationslaufes</param>
        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Count is only ever set to 1, matching the one generalSettingsInstance a container
            // holds, so both the progress report and the log line in DoImport show 1.
            Count = 1;

            // Both XPaths start at the entityContainer root: one selects the
            // generalSettingsInstance element, the other the timestamp under meta.
            var importOrderOptimizer = new ImportOrderOptimizerTimestamp() { SignatureCheckXpath = "//entityContainer/generalSettingsInstance", TimestampXpath = "//entityContainer/meta/timestamp" };

            SyncJobResult syncJobResult = DoFileImport(b, lastSync, DoImport, importOrderOptimizer, "", _importProcessorGeneralSettings);
            return syncJobResult;
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return false;
        }
    }
}
