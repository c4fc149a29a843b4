/*
 * Describes the outcome of one sync job. A shared base holds the time of the run, a success flag
 * and messages, and each subclass decides through IsFault what counts as a fault.
 */
using System;

namespace MobileClientXT.Domain.Sync
{
    public abstract class SyncJobResult
    {
        public DateTime? ExecutionTime { get; set; }
        public bool IsSuccessful { get; set; }

        public string CustomFaultMessage { get; set; }
        public string WarningMessage { get; set; }

        /// <summary>
        /// Whether the job failed is decided by the subclass and is kept apart from IsSuccessful.
        /// </summary>
        public abstract Boolean IsFault();

        /// <summary>
        /// A new result starts as not successful with no execution time. The job has to set both
        /// itself.
        /// </summary>
        protected SyncJobResult()
        {
            IsSuccessful = false;
            ExecutionTime = null;
        }
    }

    public class FatalErrorSyncJobResult : SyncJobResult
    {
        /// <summary>
        /// A fatal error is a fault regardless of any other property.
        /// </summary>
        public override bool IsFault()
        {
            return true;
        }
    }

    public class FileSyncJobResult : SyncJobResult
    {
        public FileSyncJobResult()
        {
            FileSyncFault = FileSyncFault.Success;
        }

        public FileSyncFault FileSyncFault { get; set; }

        public override Boolean IsFault()
        {
            // Any FileSyncFault value other than Success counts as a fault. A new instance starts
            // at Success.
            return FileSyncFault.Success != FileSyncFault;
        }

    }

    public class WsSyncJobResult : SyncJobResult
    {
        public WsSyncJobResult()
        {
            WSFault = WSFault.NoFault;
        }

        public WSFault WSFault { get; set; }

        public override bool IsFault()
        {
            // Any WSFault other than NoFault is a fault. A new instance starts at NoFault.
            return WSFault.NoFault != WSFault;
        }
    }

    /// <summary>
    /// Inherits the web-service fault logic unchanged and differs only in its type.
    /// </summary>
    public class InterfaceErrorSyncJobResult : WsSyncJobResult
    {

    }
}
