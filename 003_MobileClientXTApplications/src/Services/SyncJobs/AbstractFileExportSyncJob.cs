using NLog;

using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;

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

        /// <summary>
        /// Writes one file per record that is ready for transmission (see
        /// Transferable.GetValidTransimissionStates, Modified for a Betrieb and Edited for a text block
        /// edited in the client, narrowed by the processor's filter) into the
        /// export directory. The file name is the prefix, the record id and the local time, e.g.
        /// BETRIEB-&lt;id&gt;-050315140709.xml; saveAction receives the processor's result and that
        /// name and writes the file. A written record is set TRANSMITTED, a failed one
        /// TRANSMISSION_FAILED with the error text. Without an export directory nothing is written
        /// and the job fails.
        /// </summary>
        protected SyncJobResult DoFileExport<TTransferableType>(AbstractExportProcessor exportProcessor, BackgroundWorker b,
            IDomainTypeWithStateRepository<TTransferableType> repository, Action<Tuple<metaType, object>, string> saveAction,
            string fileNamePrefix = null, string message = null) where TTransferableType : Transferable
        {
            FileSyncJobResult ret = new FileSyncJobResult { FileSyncFault = FileSyncFault.Success, IsSuccessful = true };
            if (string.IsNullOrEmpty(settings.ExportDirectory) || !Directory.Exists(settings.ExportDirectory))
            {
                ret.IsSuccessful = false;
                ret.CustomFaultMessage = errNoExportDir;
                ret.FileSyncFault = FileSyncFault.UnknowError;
                logger.Error("Export-Directory {0} doesn't exist.", settings.ExportDirectory);
                return ret;
            }

            var transferables = exportProcessor.FilterTransferables(repository.ListByState(Transferable.GetValidTransimissionStates().Concat(new[] { MutableState.Modified, MutableState.Edited }).ToArray())).ToList();
            string prefix = fileNamePrefix ?? typeof(TTransferableType).Name.ToUpperInvariant();
            int count = 0;
            foreach (var transferable in transferables)
            {
                PropagateProgessInfo(b, message, ++count);
                try
                {
                    var result = exportProcessor.BuildRequestValuesForTransferable(transferable, userSettings);
                    string filename = Path.Combine(settings.ExportDirectory, string.Format("{0}-{1}-{2:ddMMyyHHmmss}.xml", prefix, transferable.Id, DateTime.Now));
                    saveAction(result, filename);
                    repository.SetState(transferable, MutableState.TRANSMITTED);
                    if (TransferableSuccessfullExportedHandler != null)
                    {
                        TransferableSuccessfullExportedHandler(transferable);
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, "Export of {0} {1} failed.", prefix, transferable.Id);
                    repository.SetState(transferable, MutableState.TRANSMISSION_FAILED, errSending + " " + e.Message);
                    ret.IsSuccessful = false;
                    ret.FileSyncFault = FileSyncFault.UnknowError;
                }
            }
            ret.ExecutionTime = DateTime.Now;
            return ret;
        }
    }

}
