/*
 * Imports the Nrkp Probenplan from XML files, built on the Probenplan file base. The constructor
 * switches to the Nrkp repository and display name. DoSyncJob resets the shared run state and
 * imports only files whose container reaches a probenplanNrkp element, in ascending meta timestamp
 * order, with a selector for the Nrkp entries. It then deletes stored Nrkp entries that were not
 * imported. CanRunSyncJob needs the Nrkp Probenplan setting and the LM Fachbereich.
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
using MobileClientXT.RemoteServices.EventArguments;
using MobileClientXT.RemoteServices.UnifiedExportService;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportProbenplanNrkpFile : SyncJobImportProbenplanFileBase
    {
        #region Constructors

        public SyncJobImportProbenplanNrkpFile(
            CompositionContainer container,
            SyncSettings settings,
            UserSettings userSettings,
            UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            // Set after the base constructor, which leaves the repository unassigned.
            ProbenplanPositionRepository = container.GetExportedValue<INrkpProbenplanPositionRepository>();

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_PPPFileNrkp");
        }

        #endregion

        #region Public Methods

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            MaxItemsPerTransaction = 20; // prevents dbEntityValidationExceptions caused by obsolete outdated proben entries

            count = 0;
            // A new list each run; it collects the entities that DeleteAll below must keep.
            excludeList = new List<ProbenplanPositionBase>();
            SyncJobResult result = null;

            // A new optimizer per run; both paths must be set before DoFileImport uses it.
            ImportOrderOptimizerTimestamp importOrderOptimizer = new ImportOrderOptimizerTimestamp();
            importOrderOptimizer.SignatureCheckXpath = "//entityContainer/probenplanNrkp";
            importOrderOptimizer.TimestampXpath = "//entityContainer/meta/timestamp";

            // The selector reads plan.probenplanNrkp, the same element that the signature path
            // checks.
            result = DoFileImport(b, lastSync, (s, worker, arg3, arg4) => DoImportInternal(s, worker, arg3, arg4, plan => plan.probenplanNrkp.ToList<probenplanBaseType>()), importOrderOptimizer, "", ImportProcessorProbenplan);

            // Once every file of this run was imported without a failure, deletes every stored
            // Nrkp entry that was not imported. Without a file, or after a failure, nothing is
            // deleted.
            if (result.IsSuccessful && result.ExecutionTime.HasValue)
                ProbenplanPositionRepository.DeleteAll(excludeList);

            return result;
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // Needs the Nrkp Probenplan setting and the LM Fachbereich.
            return configurationService.IsNrkpProbenplanEnabled() && currentFachbereich == MobilFachbereich.LM;
        }

        #endregion
    }
}
