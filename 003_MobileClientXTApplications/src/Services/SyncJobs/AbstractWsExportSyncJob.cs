using System.Collections.Generic;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation;
using NLog;
using System.ComponentModel.Composition.Hosting;

namespace MobileClientXT.Applications.Services.SyncJobs
{
    public abstract class AbstractWsExportSyncJob : AbstractExportSyncJob
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        protected AbstractWsExportSyncJob(CompositionContainer container, SyncSettings settings, UserSettings userSettings, UsernameToken userToken) : base(container, settings, userSettings, userToken)
        {
        }
        /// <summary>
        /// Only the first response entry counts. It must carry the id of the item, compared without
        /// case. Any mismatch or empty response marks the item as an error and returns false.
        /// </summary>
        public bool HandleWebServiceResponse<TTransferableType>(TTransferableType transferable, List<importResultType> response, IDomainTypeWithStateRepository<TTransferableType> repo, string transferableIdPropertyName) where TTransferableType : Transferable
        {
            var isSuccessfullyExported = false;
            // An empty property name falls back to "Id".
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
                    repo.SetState(transferable, MutableState.Error, errSending + " " + response[0].message);
                }
            }
            else if (response != null && response.Count > 0)
            {
                logger.Error(string.Format("Gesendet: '{0}', response[0].id: {1} =? {2} ", idPropertyName,
                    response[0].id, CommonUtils.GetProperty(transferable, idPropertyName)));
                repo.SetState(transferable, MutableState.Error, errSending2);
            }
            else
            {
                logger.Error(string.Format("Gesendet: '{0}', response {1} ", idPropertyName, response == null ? "null" : "count=0"));
                repo.SetState(transferable, MutableState.Error, errSending2);
            }
            return isSuccessfullyExported;
        }

    }
}
