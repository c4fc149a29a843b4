/*
 * Base for import jobs. It holds the counter and flags that control how a long import is split
 * into several committed transactions.
 */
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.RemoteServices.EventArguments;
using MobileClientXT.RemoteServices.UnifiedExportService;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs
{
    public abstract class AbstractImportSyncJob : AbstractSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected int TransactionCounter;

        protected bool EnableTransactionOnImport;
        protected bool EnableTransactionHandling = true;

        protected int MaxItemsPerTransaction;

        protected AbstractImportSyncJob(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
            MaxItemsPerTransaction = 50;
            EnableTransactionOnImport = true;
        }

        /// <summary>
        /// Called once per imported item inside an open transaction. With the default of 50, the
        /// 50th, 100th and later calls commit and open a fresh transaction. With
        /// EnableTransactionOnImport off, it only counts.
        /// </summary>
        protected void ManageTransaction()
        {
            TransactionCounter++;
            if (EnableTransactionOnImport && (TransactionCounter % MaxItemsPerTransaction == 0))
            {
                transactionManager.CommitTransaction();
                transactionManager.BeginTransaction();
            }
        }
    }
}
