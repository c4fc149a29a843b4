/*
 * Fetches plugins from a web service and imports them. DoSyncJob stores the BackgroundWorker,
 * resets the count, and calls the inherited DoWebServiceImport for pluginsType. It passes the
 * interface identifier, base element name and version of the license's default plugin export
 * definition. Each deserialized entity then reaches EntityDeserializedHandler, which passes it to
 * ImportProcessorPlugins and reports progress. Transaction handling is disabled.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Xml.Schema;

using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;

using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;

using NLog;
using MobileClientXT.RemoteServices.EventArguments;
using MobileClientXT.RemoteServices.UnifiedExportService;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.Applications.Services.SyncJobs.Import
{
    public class SyncJobImportPluginsWs : AbstractWsImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly string msgImportProgress;

        /// <summary>
        /// Stored so that the event handler can report progress on the worker passed to DoSyncJob.
        /// </summary>
        private BackgroundWorker worker;

        private readonly ImportProcessorPlugins importProcessorPlugins;

        /// <summary>
        /// Sum of the values returned by ImportEntity, not a plain count of received entities;
        /// reset at the start of each DoSyncJob.
        /// </summary>
        private int count;

        public SyncJobImportPluginsWs(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
            importProcessorPlugins = new ImportProcessorPlugins(container);

            msgImportProgress = I18N.Loc("SyncJob_Import_Progress_Plugins_WS");

            this.SyncJobInfo.Name = I18N.Loc("SyncName_Import_Plugins_WS");
            this.SyncJobInfo.SyncDescriptorType = SyncDescriptorType.sttPlugins;
            this.SyncJobInfo.IconFileName = "plugin_receive.png";

            this.EnableTransactionHandling = false;
            this.ExecutionOrder = 1;
        }

        public override SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync)
        {
            this.worker = b;
            this.count = 0;

            var result = this.DoWebServiceImport<pluginsType>(b, lastSync,
                this.licenseService.GetLicenseInfo().GetDefaultPluginsExportDefintion().InterfaceIdentifier,
                this.licenseService.GetLicenseInfo().GetDefaultPluginsExportDefintion().BaseElementName,
                this.licenseService.GetLicenseInfo().GetDefaultPluginsExportDefintion().Version,
                new UnifiedExportService.EntityDeserializedHandler(this.EntityDeserializedHandler),
                this.importProcessorPlugins);

            logger.Info("{0} Plugins were processed", this.count); // nlog logging

            return result;
        }

        public override bool CanRunSyncJob(IConfigurationService configurationService, Foundation.FbGlobal.MobilFachbereich currentFachbereich)
        {
            // Returns false for every configuration and MobilFachbereich.
            return false;
        }

        private void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e)
        {
            // An entity that is not a pluginsType reaches ImportEntity as null through the as
            // cast.
            this.count += this.importProcessorPlugins.ImportEntity(e.Entity as pluginsType);

            // 0 is passed for the total and the task index, so only the running count changes
            // between reports.
            this.PropagateProgessInfo(this.worker, this.msgImportProgress, this.count, 0, 0);
        } 
    }
}
