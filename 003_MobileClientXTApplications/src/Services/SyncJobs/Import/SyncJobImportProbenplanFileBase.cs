/*
 * Shared base for the Probenplan file import jobs. The constructor creates the import processor
 * and sets the display text, descriptor type and icon. Each subclass assigns
 * ProbenplanPositionRepository and resets count and excludeList before a run. DoImportInternal
 * loads one file, imports every entry chosen by the subclass's selector, collects the imported
 * entities in excludeList and reports progress. The subclass then uses excludeList to decide which
 * stored entries to delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public abstract class SyncJobImportProbenplanFileBase : AbstractFileImportSyncJob
    {
        #region Private Members

        protected ImportProcessorProbenplan ImportProcessorProbenplan;
        /// <summary>
        /// Running total of processed entries across all files of one run, failed entries included;
        /// used as the progress value.
        /// </summary>
        protected int count;
        /// <summary>
        /// Entities imported in the current run. The subclass must create the list before
        /// DoImportInternal is called, because this class only adds to it.
        /// </summary>
        protected List<ProbenplanPositionBase> excludeList;
        /// <summary>
        /// Not set here; each subclass assigns its own repository in its constructor, which runs
        /// after this one.
        /// </summary>
        protected IProbenplanBaseRepository ProbenplanPositionRepository;
        protected string msgImportPPlanFile;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructors

        protected SyncJobImportProbenplanFileBase(
            CompositionContainer container,
            SyncSettings settings,
            UserSettings userSettings,
            UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            ImportProcessorProbenplan = new ImportProcessorProbenplan(container);

            msgImportPPlanFile = I18N.Loc("SyncJob_Import_Progress_PPPFile");

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_PPPFile");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttProbenplan;
            SyncJobInfo.IconFileName = "probenplan_receive.png";

            ExecutionOrder = 3; //muss am Anfang ausgeführt werden, da Probenplan-Referenzen zu anderen Stammdaten haben kann, diese aber z.B. noch nicht importiert sind!!!
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns false if any entry fails to import. A file that cannot be loaded yields a null
        /// container, and the method then returns false after importing nothing.
        /// </summary>
        protected bool DoImportInternal(string importFile, BackgroundWorker b, int fileCount, Action transactionBatchHandler, Func<EntityContainerProbenPlan, List<probenplanBaseType>> listSelectorFunc)
        {
            bool succeded = true;

            logger.Info("Starting to import Probenplan entries from file {0}", importFile);

            // The whole file is deserialized at once, before any entry is imported.
            EntityContainerProbenPlan entityContainer = AdvancedSerializationService<EntityContainerProbenPlan>.LoadFromFile(importFile);
            if (entityContainer != null)
            {
                int importedEntities = 0;

                // The caller's selector decides which list of the container is imported, such as
                // the LM, FM, Hyg or Nrkp entries.
                foreach (probenplanBaseType probenplan in listSelectorFunc(entityContainer))
                {
                    ProbenplanPositionBase entity = ImportProcessorProbenplan.ImportEntity(probenplan);

                    // A failed entry is left out of excludeList and fails the run, so the job
                    // deletes no stored entry afterwards.
                    if (entity == null)
                        succeded = false;
                    else
                        excludeList.Add(entity);
                        
                    // The caller's batch handler is called once per entry, whether or not the
                    // entry imported.
                    transactionBatchHandler();

                    count++;
                    // Per-file counter used only for the log line below, while count keeps growing
                    // across files.
                    importedEntities++;
                    // Progress shows the file name without its directory plus the run-wide count.
                    // For example, the third entry of a run, read from dir/plan.xml, reports
                    // msgImportPPlanFile followed by " 'plan.xml' ..." with count 3.
                    PropagateProgessInfo(b, msgImportPPlanFile + " '" + Path.GetFileName(importFile) + "' ...", count);
                }

                logger.Info("{0} Probenplan entries were processed", importedEntities);
            }
            else
                succeded = false;

            return succeded;
        }

        #endregion
    }
}
