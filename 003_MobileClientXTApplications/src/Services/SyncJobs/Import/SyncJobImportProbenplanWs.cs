/*
 * Imports Probenplan positions from a web service for the LM or FM department and then deletes the
 * stored positions this run did not deliver. The constructor picks the department's position
 * repository, and DoSyncJob chooses the matching generated type, probenplanLmType or
 * probenplanFmType, for DoWebServiceImport. Each deserialized entity reaches
 * EntityDeserializedHandler, which imports it through the shared ImportProcessorProbenplan, adds
 * the returned position to excludeList and counts it. Count, Worker and excludeList are per-run
 * state that DoSyncJob resets before the import and reads afterwards, so the handler depends on
 * DoSyncJob having set them first.
 */
using MobileClientXT.RemoteServices;

using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation.Extensions;
using MobileClientXT.Persistence.Repositories;
using NLog;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.EventArguments;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportProbenplanWs : AbstractWsImportSyncJob
    {
        /// <summary>
        ///     Logger fuer diese Klasse
        /// </summary>
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private int Count = 0;
        private BackgroundWorker Worker;
        /// <summary>
        /// Positions imported in the current run; DoSyncJob hands them to DeleteAll as the ones to
        /// keep.
        /// </summary>
        private List<ProbenplanPositionBase> excludeList;
        private readonly string _msgImportPPlanWS;
        private readonly string _msgImportPPlanWSProgress;
        private readonly ImportProcessorProbenplan _importProcessorProbenplan;
        private readonly IProbenplanBaseRepository probenplanPositionRepository;

        public SyncJobImportProbenplanWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
            _importProcessorProbenplan = new ImportProcessorProbenplan(container);

            _msgImportPPlanWS = I18N.Loc("SyncJob_Import_PPPWS");
            _msgImportPPlanWSProgress = I18N.Loc("SyncJob_Import_Progress_PPPWS");

            // Only LM and FM get a repository; for any other department it stays null, and
            // DoSyncJob then skips DeleteAll.
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    probenplanPositionRepository = container.GetExportedValue<ILmProbenplanPositionRepository>();
                    break;
                case FbGlobal.MobilFachbereich.FM:
                    probenplanPositionRepository = container.GetExportedValue<IFmProbenplanPositionRepository>();
                    break;
            }

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_PPPWS");
            SyncJobInfo.SyncDescriptorType = ViewTypes.SyncDescriptorType.sttProbenplan;
            SyncJobInfo.IconFileName = "probenplan_receive.png";
            ExecutionOrder = 3;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Resetting here keeps an earlier call's state out of this run: an old excludeList
            // would spare positions the server no longer sends, and Count would start above 0.
            Count = 0;
            Worker = b;
            MaxItemsPerTransaction = 20;
            excludeList = new List<ProbenplanPositionBase>();

            // Holen des Such- und Importparameters
            ServerInterfaceDefinition siDefinition = licenseService.GetLicenseInfo().GetFachbereichSettings().GetDefaultProbenplanServerExportDefintion();

            WsSyncJobResult syncJobResult = new WsSyncJobResult();
            // Without a definition no request is made and the new WsSyncJobResult is returned as
            // created; with a definition but a department other than LM or FM the same happens.
            if (siDefinition != null)
            {
                if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM)
                {
                    // The LM and FM branches differ only in the type argument; both use the one
                    // EntityDeserializedHandler, which casts each entity to probenplanBaseType.
                    syncJobResult = DoWebServiceImport<probenplanLmType>(b, lastSync,
                                                                                   siDefinition.InterfaceIdentifier,
                                                                                   siDefinition.BaseElementName,
                                                                                   siDefinition.Version,
                                                                                   EntityDeserializedHandler, _importProcessorProbenplan,
                                                                                   _msgImportPPlanWS);
                }
                else if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
                {
                    syncJobResult = DoWebServiceImport<probenplanFmType>(b, lastSync,
                                                                                   siDefinition.InterfaceIdentifier,
                                                                                   siDefinition.BaseElementName,
                                                                                   siDefinition.Version,
                                                                                   EntityDeserializedHandler, _importProcessorProbenplan,
                                                                                   _msgImportPPlanWS);
                }
            }
            else
            {
                Logger.Debug("DefaultProbenplanServerExportDefintion ist in diesem Fachbereich nicht gesetzt");
            }

            // Every position missing from excludeList is deleted. Without a definition or without a
            // repository for the department, or after a failed import, nothing is deleted; an
            // empty response leaves excludeList empty and all stored positions are removed.
            if (siDefinition != null && probenplanPositionRepository != null && syncJobResult.IsSuccessful)
            {
                probenplanPositionRepository.DeleteAll(excludeList);
            }

            Logger.Info("{0} Probenplan entries were processed", Count);

            return syncJobResult;
        }

        /// <summary>
        /// Handler for EntityDeserialized Event
        /// </summary>
        /// <remarks>Befüllen der Waage Datenbank und UI Information des Fortscritts</remarks>
        /// <param name="sender">der auslösende Webdienst</param>
        /// <param name="e">Enthält das neu erstellte Entity</param>
        private void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            // The position returned by ImportEntity is what gets kept, so DeleteAll compares
            // stored positions against these returned objects rather than the raw web service
            // entities.
            ProbenplanPositionBase probenplan = _importProcessorProbenplan.ImportEntity(e.Entity as probenplanBaseType);

            excludeList.Add(probenplan);
            Count++;

            // Count is the running total, so the third entity reports 3.
            PropagateProgessInfo(Worker, _msgImportPPlanWSProgress, Count);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Only the configuration decides; the department argument is not consulted.
            return configurationService.IsProbenplanEnabled();
        }
    }
}
