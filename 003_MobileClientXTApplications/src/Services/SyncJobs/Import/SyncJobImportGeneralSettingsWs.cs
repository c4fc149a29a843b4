/*
 * Imports the general settings from a web service. DoSyncJob stores the worker, reads the
 * interface identifier, base element name and version from the license's default general-settings
 * export definition, and lets the base class DoWebServiceImport fetch generalSettingsType entities
 * with EntityDeserializedHandler as the callback for each deserialized entity. The handler feeds
 * the entity to the ImportProcessorGeneralSettings created in the constructor, the same instance
 * passed to DoWebServiceImport, and reports progress through the stored worker. After the import,
 * any warnings collected by that processor are copied onto the result.
 */
using MobileClientXT.RemoteServices;

using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Sync;
using NLog;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.External.Generated;
using System.Linq;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.Extensions;
using MobileClientXT.Persistence.Services;
using MobileClientXT.RemoteServices.EventArguments;
using GeneralSettingsWsXT = MobileClientXT.Domain.External.Generated.generalSettingsType;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportGeneralSettingsWs : AbstractWsImportSyncJob
    {
        /// <summary>
        ///     Logger fuer diese Klasse
        /// </summary>
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly string _msgImportgSettingsWSProgress;
        private BackgroundWorker Worker;
        private readonly ImportProcessorGeneralSettings _importProcessorGeneralSettings;

        public SyncJobImportGeneralSettingsWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
            _importProcessorGeneralSettings = new ImportProcessorGeneralSettings(container);

            _msgImportgSettingsWSProgress = I18N.Loc("SyncJob_Import_Progress_GSWS");

            EnableTransactionHandling = false;

            SyncJobInfo.Name = I18N.Loc("SyncName_Import_GSWS");
            SyncJobInfo.SyncDescriptorType = ViewTypes.SyncDescriptorType.sttGeneralSettings;
            SyncJobInfo.IconFileName = "generalSettings_receive.png";
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            // The event handler's signature carries no worker, so it is kept in a field; it has to
            // be set before DoWebServiceImport runs because the handler reads it.
            Worker = b;

            // GetLicenseInfo() and GetDefaultGeneralSettingsServerExportDefintion() are called
            // once per argument, three times in all.
            WsSyncJobResult syncJobResult = DoWebServiceImport<generalSettingsType>(b, lastSync,
                                                                    licenseService.GetLicenseInfo().GetDefaultGeneralSettingsServerExportDefintion().InterfaceIdentifier,
                                                                    licenseService.GetLicenseInfo().GetDefaultGeneralSettingsServerExportDefintion().BaseElementName,
                                                                    licenseService.GetLicenseInfo().GetDefaultGeneralSettingsServerExportDefintion().Version,
                                                                    EntityDeserializedHandler, _importProcessorGeneralSettings);

            // Null or empty warnings leave WarningMessage as DoWebServiceImport returned it; two
            // warnings "A" and "B" become "A\nB".
            if (_importProcessorGeneralSettings.ImporterWarnings != null && _importProcessorGeneralSettings.ImporterWarnings.Count > 0)
            {
                syncJobResult.WarningMessage = string.Join("\n", _importProcessorGeneralSettings.ImporterWarnings);
            }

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
            // GeneralSettingsWsXT aliases generalSettingsType, the type argument given to
            // DoWebServiceImport; the as cast yields null for an entity of any other type.
            _importProcessorGeneralSettings.ImportEntity(e.Entity as GeneralSettingsWsXT);
            // No count is kept in this job, so every entity reports the fixed progress value 1.
            PropagateProgessInfo(Worker, _msgImportgSettingsWSProgress, 1);
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich)
        {
            return false;
        }
    }
}
