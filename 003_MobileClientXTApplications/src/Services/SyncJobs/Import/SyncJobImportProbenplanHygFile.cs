/*
 * Imports the Hyg Probenplan from XML files. It reuses the Probenplan file base but brings the Hyg
 * repository, its own display name, the probenplanHyg element for both the signature check and the
 * entry selection, and the Hyg Probenplan setting in CanRunSyncJob. Each run resets the shared
 * state, imports the matching files in timestamp order and then deletes stored Hyg entries that
 * were not imported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using static MobileClientXT.Foundation.FbGlobal;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportProbenplanHygFile : SyncJobImportProbenplanFileBase
    {
        #region Constructors

        public SyncJobImportProbenplanHygFile(
            CompositionContainer container,
            SyncSettings settings,
            UserSettings userSettings,
            UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            ProbenplanPositionRepository = container.GetExportedValue<IHygProbenplanPositionRepository>();

            // Replaces the name set by the base constructor; the descriptor type and icon stay as
            // the base sets them.
            SyncJobInfo.Name = I18N.Loc("SyncName_Import_PPPFileHyg");
        }

        #endregion

        #region Public Methods

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            MaxItemsPerTransaction = 20; // prevents dbEntityValidationExceptions caused by obsolete outdated proben entries

            count = 0;
            // A fresh list per run, since it decides which stored Hyg entries survive the deletion
            // below.
            excludeList = new List<ProbenplanPositionBase>();
            SyncJobResult result = null;

            ImportOrderOptimizerTimestamp importOrderOptimizer = new ImportOrderOptimizerTimestamp();
            // A file matches this job only if its container reaches a probenplanHyg element.
            importOrderOptimizer.SignatureCheckXpath = "//entityContainer/probenplanHyg";
            importOrderOptimizer.TimestampXpath = "//entityContainer/meta/timestamp";

            // The selector reads the Hyg entries, which match the signature checked above.
            result = DoFileImport(b, lastSync, (s, worker, arg3, arg4) => DoImportInternal(s, worker, arg3, arg4, plan => plan.probenplanHyg.ToList<probenplanBaseType>()), importOrderOptimizer, "", ImportProcessorProbenplan);

            // Once every file of this run was imported without a failure, deletes every stored Hyg
            // entry that was not imported. Without a file, or after a failure, nothing is deleted.
            if (result.IsSuccessful && result.ExecutionTime.HasValue)
                ProbenplanPositionRepository.DeleteAll(excludeList);

            return result;
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // Needs the Hyg Probenplan setting and the LM Fachbereich, the same condition as the
            // Hyg web-service import.
            return configurationService.IsHygProbenplanEnabled() && currentFachbereich == MobilFachbereich.LM;
        }

        #endregion
    }
}
