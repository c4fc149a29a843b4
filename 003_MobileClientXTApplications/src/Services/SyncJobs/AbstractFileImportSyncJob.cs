/*
 * Imports every file in the import directory, in the order the optimizer returns, through the
 * supplied import function. Each file gets its own transaction when transaction handling is on.
 * After a file is processed it is archived or deleted. The import processor is prepared before the
 * run and finalized with the result afterwards, even when the directory is missing.
 */
using NLog;

using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using MobileClientXT.Applications.Services.ImportProcessors;
using MobileClientXT.Applications.Services.SyncJobs.ImportOrder;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Services.SyncJobs
{
    public abstract class AbstractFileImportSyncJob : AbstractImportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected AbstractFileImportSyncJob(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken)
            : base(container, settings, userSettings, userToken)
        {
        }

        /// <summary>
        /// importFunc receives the file path, the worker, the total file count and
        /// ManageTransaction, which it calls per imported item. A false result marks the run
        /// failed, but the file is still archived or deleted.
        /// </summary>
        public FileSyncJobResult DoFileImport(BackgroundWorker b, DateTime lastSync, Func<string, BackgroundWorker, int, Action, bool> importFunc, IImportOrderOptimizer importOrderOptimizer, string message, AbstractImportProcessor importProcessor)
        {
            if (importProcessor != null)
            {
                importProcessor.PrepareProcessor();
            }

            FileSyncJobResult ret = new FileSyncJobResult { FileSyncFault = FileSyncFault.Success};
            // Restarting the counter makes ManageTransaction's intermediate commits count from
            // this run.
            TransactionCounter = 0;

            if (Directory.Exists(settings.ImportDirectory))
            {
                ret.IsSuccessful = true;
                try
                {
                    var files = importOrderOptimizer.OptimizeFileImportOrder(settings.ImportDirectory);
                    if (files.Count > 0)
                    {
                        var archiveDirectory = CommonUtils.GetArchiveDirectory(settings.ImportDirectory);
                        // The archive directory is created up front, before the first file, so
                        // that moving files into it can succeed.
                        Directory.CreateDirectory(archiveDirectory);
                        foreach (var fileInfo in files)
                        {
                            if (EnableTransactionHandling)
                            {
                                transactionManager.BeginTransaction();
                            }
                            try
                            {
                                // The archive, delete and commit steps run only if the import
                                // function returns without throwing. A thrown exception rolls back
                                // and leaves the file in place, so it is picked up again next run.
                                if (!importFunc.Invoke(fileInfo.Item1, b, files.Count, this.ManageTransaction))
                                {
                                    ret.IsSuccessful = false;
                                }
                                if (settings.ArchiveFileAfterImport)
                                {
                                    CommonUtils.MoveFileToArchiveDirectory(archiveDirectory, fileInfo.Item1);
                                }
                                else
                                {
                                    File.Delete(fileInfo.Item1);
                                }
                                // Takes the file's timestamp from the optimizer, so after the loop
                                // it holds the timestamp of the last file that got this far. It
                                // stays unset when no file does.
                                ret.ExecutionTime = fileInfo.Item2;
                                if (EnableTransactionHandling)
                                {
                                    transactionManager.CommitTransaction();
                                }
                            }
                            catch (Exception e)
                            {
                                if (EnableTransactionHandling)
                                {
                                    transactionManager.RollbackTransaction();
                                }
                                ret.IsSuccessful = false;
                                logger.Error("Error while processing file {0}.", fileInfo);
                                logger.Error(e);
                            }
                        }
                    }
                    else
                    {
                        logger.Warn("No files were found in Import-Directory {0}.", settings.ImportDirectory);
                    }
                }
                catch (Exception e)
                {
                    ret.IsSuccessful = false;
                    ret.CustomFaultMessage = e.Message;
                    ret.FileSyncFault = FileSyncFault.UnknowError;
                    logger.Info("20150701142611");
                    logger.Error(e);
                }
            }
            else
            {
                // IsSuccessful is not set on this path.
                ret.CustomFaultMessage = errNoImportDir;
                ret.FileSyncFault = FileSyncFault.UnknowError;
                logger.Error("Import-Directory {0} doesn't exist.", settings.ImportDirectory);
            }

            if (importProcessor != null)
            {
                importProcessor.FinalizeProcessor(ret);
            }
            return ret;
        }
    }
}
