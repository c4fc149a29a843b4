/*
 * Streams entities of one type from the unified export service into the local store through a
 * caller-supplied deserialization handler. Before the call it builds the server parameters: last
 * sync date, client version, license data and optional test parameters. Transient faults lead to
 * retries. On success it records the sync time for the entity, and the import processor is
 * finalized with the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.RemoteServices.UnifiedExportService;
using NLog;

using MobileClientXT.RemoteServices.EventArguments;

namespace MobileClientXT.Applications.Services.SyncJobs
{
    public abstract class AbstractWsImportSyncJob: AbstractImportSyncJob
    {
        public const string UNIFIED_IMPORT_PI_NAME = "unifiedImportRequest";
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected AbstractWsImportSyncJob(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
        }

        public WsSyncJobResult DoWebServiceImport<TEntity>(BackgroundWorker b, DateTime lastSync, string entityIdentifier, 
            string entityBaseElementName, string entityVersion,
            UnifiedExportService.EntityDeserializedHandler deserializationHandler, 
            AbstractImportProcessor importProcessor, 
            string message = null, int count = 0, List<Tuple<string, string>> serverParams = null, Action<int> retryHandler = null, 
            int currentTaskIndex = 0, int totalTasks = 0) where TEntity : class
        {

            if (importProcessor != null)
            {
                // Preparation runs before any request; finalization runs at the end with the
                // result, whether the run succeeded or not.
                importProcessor.PrepareProcessor();
            }

            WsSyncJobResult ret = new WsSyncJobResult();
            TransactionCounter = 0;
            PropagateProgessInfo(b, serviceRequest, count);
            
            UnifiedExportService usvc = new UnifiedExportService(settings);

            PropagateProgessInfo(b, message, count, totalTasks, currentTaskIndex);
            
            // Both handlers are attached for this run only and detached again before returning.
            // The transaction handler calls ManageTransaction once per entity, giving a commit
            // every 50 entities by default.
            usvc.EntityDeserializedEvent += deserializationHandler;
            if (EnableTransactionHandling)
            {
                usvc.EntityDeserializedEvent += EntityDeserializedTransactionHandler;
            }
            // Copies the caller's parameter list so the added entries do not change it.
            List<Tuple<string, string>> myServerParams = serverParams != null ? new List<Tuple<string, string>>(serverParams) : new List<Tuple<string, string>>();
            // When lastSync equals the initial sync date, the request covers everything from then;
            // otherwise it uses the last sync date stored for this entity.
            DateTime syncTime = licenseService.GetInitialSyncDate().Equals(lastSync) ? lastSync : licenseService.GetLastSyncDate(entityIdentifier);
            myServerParams.Add(new Tuple<string, string>("LAST_SYNC", string.Format("{0:dd.MM.yyyy HH:mm:ss}", syncTime)));

            // Only major and minor are formatted, so version 3.2.1 is sent as "3.2".
            myServerParams.Add(new Tuple<string, string>("CLIENT_VERSION", string.Format("{0}.{1}", CommonUtils.GetApplicationVersion().Major, CommonUtils.GetApplicationVersion().Minor, CommonUtils.GetApplicationVersion().Build)));
            
            if (licenseService.GetLicenseInfo().GetFachbereichSettings() != null)
            {
                myServerParams.Add(new Tuple<string, string>("FACHBEREICH_ID", licenseService.GetLicenseInfo().GetFachbereichSettings().GetId()));

                if (licenseService.GetLicenseInfo().GetFachbereichSettings().LicensedProcessBundles != null)
                {
                    myServerParams.Add(new Tuple<string, string>("LICENSED_PROCESS_BUNDLES",
                        licenseService.GetLicenseInfo().ConcatLicensedProcessBundle(";")));
                }
            }
            if (CommonUtils.CommandLine_RemotingTestParams != null)
            {
                myServerParams.AddRange(CommonUtils.CommandLine_RemotingTestParams);
            }

            if (EnableTransactionHandling)
            {
                // Each streaming call runs in one transaction, which is committed even when the
                // call ended with a fault.
                transactionManager.BeginTransaction();
            }
            usvc.InvokeEntityStreaming<TEntity>(userToken, entityIdentifier, entityVersion, entityBaseElementName, myServerParams);
            if (EnableTransactionHandling)
            {
                transactionManager.CommitTransaction();
            }

            var retryNum = 0;
            // Only security, send, connection and timeout faults are retried, waiting
            // WaitTimeBeforeRetry seconds each time. With RetryCount 3, there are up to four calls
            // in all. Any other fault ends the run at once.
            while ((retryNum < settings.RetryCount) && (usvc.Fault == WSFault.Security || usvc.Fault == WSFault.UnableToSendRequest || usvc.Fault == WSFault.ServerConnectionFailed || usvc.Fault == WSFault.TimeoutOccured))  //Repeat ws-call 
            {
                WaitSeconds(settings.WaitTimeBeforeRetry, b, currentTaskIndex, totalTasks);
                retryNum++;
                if (retryHandler != null)
                {
                    retryHandler.Invoke(retryNum);
                }
                logger.Info("Retry Receive Syncjob (retry count {0})", retryNum);
                PropagateProgessInfo(b, message, 0, totalTasks, currentTaskIndex);
                if (EnableTransactionHandling)
                {
                    transactionManager.BeginTransaction();
                }
                usvc.InvokeEntityStreaming<TEntity>(userToken, entityIdentifier, entityVersion, entityBaseElementName, myServerParams);
                if (EnableTransactionHandling)
                {
                    transactionManager.CommitTransaction();
                }

            }
            if (EnableTransactionHandling)
            {
                usvc.EntityDeserializedEvent -= EntityDeserializedTransactionHandler;
            }
            usvc.EntityDeserializedEvent -= deserializationHandler;

            if (usvc.Fault == WSFault.NoFault)
            {
                ret.ExecutionTime = DateTime.Now;
            }

            ret.WSFault = usvc.Fault;
            ret.IsSuccessful = (usvc.Fault == WSFault.NoFault);

            // Stored as the entity's last sync date only on success, so a failed run asks for the
            // same range again next time.
            ret.ExecutionTime = DateTime.Now;
            if (ret.IsSuccessful)
            {
                licenseService.SetLastSyncDate(ret.ExecutionTime, entityIdentifier);
            }
            if (importProcessor != null)
            {
                importProcessor.FinalizeProcessor(ret);
            }

            return ret;
        }

        /// <summary>
        /// Called per deserialized entity to advance the intermediate-commit counter.
        /// </summary>
        private void EntityDeserializedTransactionHandler(object sender, EntityDeserializedEventArgs e)
        {
            ManageTransaction();
        }
    }
}
