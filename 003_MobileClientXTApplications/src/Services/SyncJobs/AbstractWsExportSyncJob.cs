/*
 * Sends pending records to a web service one at a time and checks each answer against the record.
 * The first connection fault ends the run. A mismatched or negative answer only fails that record.
 * Record states are set both in the loop and in HandleWebServiceResponse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MobileClientXT.Applications.Services.ExportProcessors;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation;
using NLog;
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.RemoteServices.PushServices;

namespace MobileClientXT.Applications.Services.SyncJobs
{
    public abstract class AbstractWsExportSyncJob : AbstractExportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected AbstractWsExportSyncJob(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
        }
        /// <summary>
        /// Sends each record that is ready for transmission (see
        /// Transferable.GetValidTransimissionStates, Modified for a Betrieb and Edited for a text block
        /// edited in the client, narrowed by the processor's filter) to the
        /// server, one push per record. The server's answer must name the record (by
        /// transferableIdPropertyName, default Id, see HandleWebServiceResponse); the record is then
        /// set TRANSMITTED and onSuccess and TransferableSuccessfullExportedHandler are called.
        /// A connection fault stops the job and is returned as its WSFault.
        /// </summary>
        protected SyncJobResult DoWebServiceExport<TTransferableType>(AbstractExportProcessor exportProcessor, BackgroundWorker b,
            IDomainTypeWithStateRepository<TTransferableType> repository, WsDataPushService pushService, string message,
            Action<Transferable> onSuccess = null, string transferableIdPropertyName = null) where TTransferableType : Transferable
        {
            WsSyncJobResult ret = new WsSyncJobResult { WSFault = WSFault.NoFault, IsSuccessful = true };
            var transferables = exportProcessor.FilterTransferables(repository.ListByState(Transferable.GetValidTransimissionStates().Concat(new[] { MutableState.Modified, MutableState.Edited }).ToArray())).ToList();
            int count = 0;
            foreach (var transferable in transferables)
            {
                PropagateProgessInfo(b, message, ++count);
                // The fault is read from the push service after each push, so it reflects only
                // this record's request.
                var response = pushService.PushDataToWs(settings, userToken, exportProcessor.BuildRequestValuesForTransferable(transferable, userSettings));
                var fault = pushService.GetFault();
                if (fault != WSFault.NoFault)
                {
                    logger.Error("Export of {0} {1} failed: {2}", typeof(TTransferableType).Name, transferable.Id, fault);
                    repository.SetState(transferable, MutableState.TRANSMISSION_FAILED, errSending + " " + fault);
                    ret.WSFault = fault;
                    ret.IsSuccessful = false;
                    // Records after the faulted one are not touched in this run and keep their
                    // current state.
                    break;
                }
                // On a false answer, HandleWebServiceResponse has already marked the record
                // failed; the loop continues with the next one.
                if (HandleWebServiceResponse(transferable, response, repository, transferableIdPropertyName))
                {
                    repository.SetState(transferable, MutableState.TRANSMITTED);
                    if (onSuccess != null)
                    {
                        onSuccess(transferable);
                    }
                    if (TransferableSuccessfullExportedHandler != null)
                    {
                        TransferableSuccessfullExportedHandler(transferable);
                    }
                }
                else
                {
                    ret.IsSuccessful = false;
                }
            }
            // Set on both success and failure.
            ret.ExecutionTime = DateTime.Now;
            return ret;
        }

        /// <summary>
        /// Only the first answer entry counts. If its id matches the record's id property, ignoring
        /// case (e.g. "ab12" and "AB12"), a success status returns true and leaves the state to the
        /// caller. A matching id with any other status marks the record failed with the server
        /// message. A mismatching id, or a null or empty answer, marks it failed with the generic
        /// second error text.
        /// </summary>
        public bool HandleWebServiceResponse<TTransferableType>(TTransferableType transferable, List<importResultType> response, IDomainTypeWithStateRepository<TTransferableType> repo, string transferableIdPropertyName) where TTransferableType : Transferable
        {
            var isSuccessfullyExported = false;
            // An empty or null property name falls back to the record's Id property.
            var idPropertyName = string.IsNullOrEmpty(transferableIdPropertyName) ? "Id" : transferableIdPropertyName;
            if (response != null && response.Count > 0 && !string.IsNullOrEmpty(response[0].id) && response[0].id.Equals((string)CommonUtils.GetProperty(transferable, idPropertyName), System.StringComparison.OrdinalIgnoreCase))
            {
                if (response[0].status == importResultTypeStatus.success)
                {
                    isSuccessfullyExported = true;
                }
                else
                {
                    logger.Error(string.Format("Gesendet: '{0}' Meldung: {1}", idPropertyName, response[0].message));
                    repo.SetState(transferable, MutableState.TRANSMISSION_FAILED, errSending + " " + response[0].message);
                }
            }
            else if (response != null && response.Count > 0)
            {
                logger.Error(string.Format("Gesendet: '{0}', response[0].id: {1} =? {2} ", idPropertyName,
                    response[0].id, CommonUtils.GetProperty(transferable, idPropertyName)));
                repo.SetState(transferable, MutableState.TRANSMISSION_FAILED, errSending2);
            }
            else
            {
                logger.Error(string.Format("Gesendet: '{0}', response {1} ", idPropertyName, response == null ? "null" : "count=0"));
                repo.SetState(transferable, MutableState.TRANSMISSION_FAILED, errSending2);
            }
            return isSuccessfullyExported;
        }

    }
}
