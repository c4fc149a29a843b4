using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.EventArguments;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    /// <summary>
    /// Imports the businesses from the server web service, each handed to the business import
    /// processor as it arrives, and then the business favourites, which replace the local ones.
    /// </summary>
    public class SyncJobImportBetriebeWs : AbstractWsImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ImportProcessorBetriebe importProcessorBetriebe;
        private readonly string msgImportBetriebeWS;
        private readonly string msgImportBetriebsdatenProgress;
        private readonly string msgImportBetriebsfavoritenProgress;

        private int count;
        private BackgroundWorker worker;
        private List<betriebsfavoritEintragType> betriebsFavoriten;

        public SyncJobImportBetriebeWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorBetriebe = new ImportProcessorBetriebe(container);

            msgImportBetriebeWS = I18N.Loc("SyncJob_Import_BetriebWS");
            msgImportBetriebsdatenProgress = I18N.Loc("SyncJob_Import_Progress_Betriebsdaten");
            msgImportBetriebsfavoritenProgress = I18N.Loc("SyncJob_Import_Progress_Betriebsfavoriten");

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_BetriebWS");
            SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttBetriebe;
            SyncJobInfo.IconFileName = "betrieb_receive.png";
            SyncJobInfo.IsCountVisible = true;

            // Runs after the catalogs the businesses refer to and before the sampling plans, which
            // refer to the businesses.
            ExecutionOrder = 2;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            count = 0;
            worker = b;
            var fachbereichSettings = licenseService.GetLicenseInfo().GetFachbereichSettings();

            ServerInterfaceDefinition betriebeDefinition = fachbereichSettings.GetDefaultBetriebeServerExportDefintion();
            WsSyncJobResult result = DoWebServiceImport<betriebType>(b, lastSync, betriebeDefinition.InterfaceIdentifier, betriebeDefinition.BaseElementName,
                betriebeDefinition.Version, BetriebDeserializedHandler, importProcessorBetriebe, msgImportBetriebeWS);
            logger.Info("{0} Betriebe were processed", count);

            // The favourites name businesses, so they are fetched only after the businesses came
            // in; a failed fetch leaves the local favourites as they are.
            if (!result.IsSuccessful)
            {
                return result;
            }

            betriebsFavoriten = new List<betriebsfavoritEintragType>();
            ServerInterfaceDefinition favoritenDefinition = fachbereichSettings.GetDefaultBetriebsFavoritenServerExportDefintion();
            result = DoWebServiceImport<betriebsfavoritEintragType>(b, lastSync, favoritenDefinition.InterfaceIdentifier, favoritenDefinition.BaseElementName,
                favoritenDefinition.Version, BetriebsFavoritDeserializedHandler, null, msgImportBetriebsfavoritenProgress, retryHandler: i => betriebsFavoriten.Clear());
            if (result.IsSuccessful)
            {
                importProcessorBetriebe.ProcessBetriebsFavoriten(betriebsFavoriten);
            }
            logger.Info("{0} Betriebsfavoriten were received", betriebsFavoriten.Count);

            return result;
        }

        private void BetriebDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            importProcessorBetriebe.ImportEntity(e.Entity as betriebType);
            count++;
            PropagateProgessInfo(worker, msgImportBetriebsdatenProgress, count);
        }

        /// <summary>
        /// Collects the favourites; they replace the local ones as a whole once all have come in.
        /// </summary>
        private void BetriebsFavoritDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            betriebsFavoriten.Add(e.Entity as betriebsfavoritEintragType);
            PropagateProgessInfo(worker, msgImportBetriebsfavoritenProgress, betriebsFavoriten.Count);
        }

        /// <summary>
        /// Like the business exports, this job runs in every Fachbereich.
        /// </summary>
        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return true;
        }
    }
}
