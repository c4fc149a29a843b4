/*
 * Imports the Hyg Probenplan from the server's web service. DoSyncJob reads the server interface
 * definition from the license's Fachbereich settings and passes its identifier, base element name
 * and version to DoWebServiceImport. Each deserialized entity arrives through
 * EntityDeserializedHandler, which imports it and adds it to excludeList. The worker, count and
 * excludeList fields carry this state between DoSyncJob and the handler, so they are set before
 * the import starts. After a successful import, stored Hyg entries not received in the run are
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using static MobileClientXT.Foundation.FbGlobal;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.RemoteServices.EventArguments;
using MobileClientXT.RemoteServices.UnifiedExportService;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportProbenplanHygWs : AbstractWsImportSyncJob
    {
        #region Private Members

        private int count;
        /// <summary>
        /// Kept so the event handler, which only receives sender and event args, can report
        /// progress to the worker passed to DoSyncJob.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Entities imported in the current run; the deletion after the run keeps these.
        /// </summary>
        private List<ProbenplanPositionBase> excludeList;

        private readonly string msgImportPPlanWS;
        private readonly string msgImportPPlanWSProgress;
        private readonly ImportProcessorProbenplan importProcessorProbenplan;
        private readonly IProbenplanBaseRepository probenplanPositionRepository;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructors

        public SyncJobImportProbenplanHygWs(
            CompositionContainer container,
            SyncSettings settings,
            UserSettings userSettings,
            UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorProbenplan = new ImportProcessorProbenplan(container);

            msgImportPPlanWS = I18N.Loc("SyncJob_Import_PPPWSHyg");
            msgImportPPlanWSProgress = I18N.Loc("SyncJob_Import_Progress_PPPWSHyg");

            probenplanPositionRepository = container.GetExportedValue<IHygProbenplanPositionRepository>();

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_PPPWSHyg");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttHygProbenplan;
            SyncJobInfo.IconFileName = "probenplan_receive.png";

            ExecutionOrder = 3; //muss am Anfang ausgeführt werden, da Probenplan-Referenzen zu anderen Stammdaten haben kann, diese aber z.B. noch nicht importiert sind!!!
        }

        #endregion

        #region Public Methods

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            count = 0;
            // Stored before the import starts so EntityDeserializedHandler can use it.
            worker = b;
            MaxItemsPerTransaction = 20; //prevents dbEntityValidationExceptions caused by obsolete outdated proben entries
            excludeList = new List<ProbenplanPositionBase>();

            // When this is null, the import is skipped and only a debug message is logged.
            ServerInterfaceDefinition serverInterfaceDefinitionLM = licenseService.GetLicenseInfo().GetFachbereichSettings().GetDefaultHygProbenplanServerExportDefinition();
            
            // Result returned unchanged when no definition exists.
            var syncResult = new WsSyncJobResult();

            if (serverInterfaceDefinitionLM != null)
            {
                // Each received probenplanHygType raises EntityDeserializedHandler; the trailing 0
                // is passed unchanged to the base method.
                syncResult = DoWebServiceImport<probenplanHygType>(b, lastSync, serverInterfaceDefinitionLM.InterfaceIdentifier, serverInterfaceDefinitionLM.BaseElementName, serverInterfaceDefinitionLM.Version,
                     EntityDeserializedHandler, importProcessorProbenplan, msgImportPPlanWS, 0);
            }else
            {
                logger.Debug("DefaultHygProbenplanServerExportDefintion ist in diesem Fachbereich nicht gesetzt");
            }

            // Runs only when the import was done and succeeded. Every stored entry not in the
            // excludeList is deleted.
            if (serverInterfaceDefinitionLM != null && syncResult.IsSuccessful)
                probenplanPositionRepository.DeleteAll(excludeList);
            // count is the number of entities passed to the handler, and it stays 0 when no
            // definition was found.
            logger.Info("{0} Hyg Probenplan entries were processed", count);
            return syncResult;
        }

        #endregion

        #region Private Methods

        private void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            // The event's entity is cast with 'as', so an entity of another type reaches
            // ImportEntity as null.
            ProbenplanPositionBase entity = importProcessorProbenplan.ImportEntity(e.Entity as probenplanBaseType);
            // Every entity the processor returns is added, so the DeleteAll call after the run
            // keeps it.
            excludeList.Add(entity);
            count++;
            // Progress shows the fixed message with the running count, for example 5 after the
            // fifth entity.
            PropagateProgessInfo(worker, msgImportPPlanWSProgress, count);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, MobilFachbereich currentFachbereich)
        {
            // Same condition as the Hyg file import: Hyg Probenplan enabled and the LM
            // Fachbereich.
            return configurationService.IsHygProbenplanEnabled() && currentFachbereich == MobilFachbereich.LM;
        }

        #endregion
    }
}
