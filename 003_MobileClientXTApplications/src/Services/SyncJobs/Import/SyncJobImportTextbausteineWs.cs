/*
 * Imports Textbausteine from a web service. DoSyncJob reads the department's default Textbausteine
 * export definition from the license, builds a one-entry name/value list from the license's
 * SyncLegacyTextbausteine flag, and calls DoWebServiceImport for textbausteinXTType entities with
 * EntityDeserializedHandler as the callback. The handler imports each entity through the
 * ImportProcessorTextbausteine made in the constructor, the instance also passed to
 * DoWebServiceImport, and reports the running count through the worker stored at the start of the
 * run. Whether the job runs at all depends only on TextBlockService.IsTextBlockEnabled.
 */
using MobileClientXT.RemoteServices;

using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Sync;
using NLog;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.EventArguments;
using TextbausteinXT = MobileClientXT.Domain.External.Generated.textbausteinXTType;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportTextbausteineWs : AbstractWsImportSyncJob
    {
        /// <summary>
        ///     Logger fuer diese Klasse
        /// </summary>
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private int Count;
        private BackgroundWorker Worker;

        private readonly ImportProcessorTextbausteine _importProcessorTextbausteine;
        private readonly string _msgImportTextbausteineWS;
        private readonly string _msgImportTextbausteineWSProgress;

        /// <summary>
        /// set of processed COM / TEXT combinations. needed to prevent duplicate entries for these combinations
        /// </summary>
        private readonly HashSet<string> alreadyProcessedEntries = new HashSet<string>();

        public SyncJobImportTextbausteineWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
            // Unlike the general-settings jobs, EnableTransactionHandling is not changed here, so
            // it keeps whatever the base class sets.
            _importProcessorTextbausteine = new ImportProcessorTextbausteine(container);

            _msgImportTextbausteineWS = I18N.Loc("SyncJob_Import_TextBausteinWS");
            _msgImportTextbausteineWSProgress = I18N.Loc("SyncJob_Import_Progress_TextBausteine");

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_TextBausteinWS");
            SyncJobInfo.SyncDescriptorType = ViewTypes.SyncDescriptorType.sttTextbausteine;
            SyncJobInfo.IconFileName = "textblock_receive.png";
            SyncJobInfo.IsCountVisible = true;
            ExecutionOrder = 1;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // Count and Worker are set before the import because the handler reads both; Count
            // starts from 0 on every run.
            Count = 0;
            Worker = b;

            // Holen des Such- und Importparameters
            ServerInterfaceDefinition siDefinition = licenseService.GetLicenseInfo().GetFachbereichSettings().GetDefaultTextBausteineServerExportDefintion();

            // A single name/value pair: SYNC_LEGACY_TEXTBAUSTEINE is "1" when the license's
            // SyncLegacyTextbausteine flag is set and "0" otherwise.
            var testvars = new List<Tuple<string, string>>
                      {
                          new Tuple<string, string>("SYNC_LEGACY_TEXTBAUSTEINE",
                                                    this.licenseService.GetLicenseInfo().SyncLegacyTextbausteine ? "1" : "0")
                      };

            WsSyncJobResult syncJobResult = new WsSyncJobResult();
            // Without a definition no request is made, a new WsSyncJobResult is returned as
            // created, and the log line reports Count as 0.
            if (siDefinition != null)
            {
                // Unlike the other web service jobs, this call also passes 0 and testvars after
                // the message text.
                syncJobResult = DoWebServiceImport<textbausteinXTType>(b, lastSync,
                                                                                siDefinition.InterfaceIdentifier,
                                                                                siDefinition.BaseElementName,
                                                                                siDefinition.Version,
                                                                                EntityDeserializedHandler, _importProcessorTextbausteine,
                                                                                _msgImportTextbausteineWS, 0, testvars);
            }
            else
            {
                Logger.Debug("DefaultTextBausteineServerExportDefintion ist in diesem Fachbereich nicht gesetzt");
            }

            Logger.Info("{0} Textbaustein entries were processed", Count);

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
            // TextbausteinXT aliases textbausteinXTType, the type argument of the import; the as
            // cast yields null for an entity of any other type.
            _importProcessorTextbausteine.ImportEntity(e.Entity as TextbausteinXT);
            Count++;
            // Progress carries the running total, so after 10 entities it reports 10.
            PropagateProgessInfo(Worker, _msgImportTextbausteineWSProgress, Count);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Both arguments are ignored; the static TextBlockService flag alone decides.
            return TextBlockService.IsTextBlockEnabled;
        }
    }
}
