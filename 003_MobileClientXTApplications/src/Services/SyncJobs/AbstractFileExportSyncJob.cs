using NLog;

using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;

namespace MobileClientXT.Applications.Services.SyncJobs
{

    /// <summary>
    /// Common base for exports that write files; it adds nothing beyond the export base and only
    /// passes the constructor arguments on.
    /// </summary>
    public abstract class AbstractFileExportSyncJob : AbstractExportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected AbstractFileExportSyncJob(CompositionContainer container, SyncSettings settings,
                                            UserSettings userSettings, UsernameToken userToken) : base(container,
                                                                                                       settings,
                                                                                                       userSettings,
                                                                                                       userToken)
        {
        }
    }

}
