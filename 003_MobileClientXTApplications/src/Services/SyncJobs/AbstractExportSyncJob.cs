/*
 * Base for export jobs. It adds a callback that derived jobs invoke after each record is exported
 * and builds the processing-instruction parameters for a push target.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.RemoteServices.PushServices;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs
{
    public abstract class AbstractExportSyncJob : AbstractSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public Action<Transferable> TransferableSuccessfullExportedHandler { get; set; }
        protected AbstractExportSyncJob(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
        }

        /// <summary>
        /// Gives e.g. context="MOBIL" importIdentifier="X" importVersion="2", with identifier and
        /// version taken from the target's server interface definition.
        /// </summary>
        public string GetImportProcessingInstructionParams(IPushServiceInfo targetInfo)
        {
            return String.Format("context=\"{0}\" importIdentifier=\"{1}\" importVersion=\"{2}\"", "MOBIL",
                                    targetInfo.GetServerInterfaceDefinition().InterfaceIdentifier,
                                    targetInfo.GetServerInterfaceDefinition().Version);
        }
    }
}
