/*
 * Base of every sync job. It keeps the sync and user settings and the user token, and resolves the
 * shared transaction manager and configuration service from the container. It also loads the
 * localized messages its subclasses use, and reports progress through a BackgroundWorker.
 * Subclasses implement DoSyncJob and CanRunSyncJob and call PropagateProgessInfo and WaitSeconds
 * while they run.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Threading;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Foundation;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs
{
    public abstract class AbstractSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected readonly I18N I18N = new I18N("MobileClientXT.Applications:Loc.SyncJobsRes");

        protected CompositionContainer container;

        protected SyncSettings settings;
        protected UserSettings userSettings;
        protected UsernameToken userToken;
        /// <summary>
        /// Starts as inactive and pending; this object is what GetSyncJobInfo hands out.
        /// </summary>
        protected SyncDescriptorViewType SyncJobInfo;
        protected SyncDescriptorViewType lastProgessInfo;

        protected readonly ITransactionManager transactionManager;
        /// <summary>
        /// Despite its name, this is the configuration service, used by imports for sync dates and
        /// license data.
        /// </summary>
        protected readonly IConfigurationService licenseService;

        protected readonly string waitMessageLoc;

        protected readonly string errNoImportDir;
        protected readonly string errSending2;
        protected readonly string errNoExportDir;
        protected readonly string errSending;
        protected readonly string serviceRequest;

        public int ExecutionOrder { get; set; }

        /// <summary>
        /// Gibt Informationen (meist die letzten extrahierten Werte der Syncjobs) zurück
        /// </summary>
        /// <returns><see cref="SyncDescriptorViewType"/></returns>
        public SyncDescriptorViewType GetSyncJobInfo()
        {
            return SyncJobInfo;
        }

        /// <summary>
        /// Aktualisiert den UsernameToken im SyncJob
        /// </summary>
        public void SetUsernameToken(UsernameToken userToken)
        {
            this.userToken = userToken;
        }

        /// <summary>
        /// Entry point of a job; it runs on the given worker, and lastSync is the caller's last
        /// synchronization time.
        /// </summary>
        public abstract SyncJobResult DoSyncJob(BackgroundWorker b, DateTime lastSync);

        protected AbstractSyncJob(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
        {
            this.container = container;
            // MEF's GetExportedValue throws if the container has no single export of the type, so
            // construction fails without these services.
            transactionManager = container.GetExportedValue<ITransactionManager>();
            licenseService = container.GetExportedValue<IConfigurationService>();

            this.userToken = userToken;

            this.settings = settings;
            this.userSettings = userSettings;

            SyncJobInfo = new SyncDescriptorViewType { IsActive = false, IsSuccesful = false, IsJobCompleted = false, Activity = I18N.Loc("Activity_Ausstehend")};

            waitMessageLoc = I18N.Loc("AbstractSync_Wait");

            errNoImportDir = I18N.Loc("AbstractSync_NoImportDirectory");
            errSending2 = I18N.Loc("AbstractSync_ErrorSending2");
            errNoExportDir = I18N.Loc("AbstractSync_NoExportDirectory");
            errSending = I18N.Loc("AbstractSync_ErrorSending");
            serviceRequest = I18N.Loc("AbstractSync_ServiceRequest");
        }

        public abstract bool CanRunSyncJob(IConfigurationService configurationService, FbGlobal.MobilFachbereich currentFachbereich);

        protected void PropagateProgessInfo(BackgroundWorker b, string activity, int count, int totalTasks = 0, int currentTaskIndex = 0)
        {
            // Each call makes a new descriptor; the percentage is always 0, and all information
            // travels in the user state.
            lastProgessInfo = new SyncDescriptorViewType { Activity = activity, Count = count, TotalTasks = totalTasks, CurrentTaskIndex = currentTaskIndex};
            b.ReportProgress(0, lastProgessInfo);
        }
        public void WaitSeconds(int seconds, BackgroundWorker b, int currentTaskIndex = 0, int totalTasks = 0)
        {
            // Counts down, one second per step: seconds 3 reports "…3", "…2", "…1". Zero or less
            // returns at once. The calling thread is blocked throughout.
            for (int sec = 1; sec < seconds + 1; sec++)//Wait n sec. before retry
            {
                PropagateProgessInfo(b, waitMessageLoc + " " + (seconds - sec + 1), 0, totalTasks, currentTaskIndex);
                Thread.Sleep(1000);//Wait 1 Seconds
            }
        }
    }
}
