/*
 * Base for push services that send data to the unified import web service. Each instance owns a
 * GenericServiceInvoker aimed at the soapws/unifiedImportService/ path of the address it was built
 * with. A subclass supplies its interface definition. PushDataToWs takes the identifier and
 * version from that definition and hands over to InternalPushDataToWs. That method configures the
 * invoker, wraps the payload, calls unifiedImportRequest and extracts the import results from the
 * response. GetFault exposes the invoker's fault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using NLog;
using MobileClientXT.RemoteServices.UnifiedImportService;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Sync;

namespace MobileClientXT.RemoteServices.PushServices
{
    public abstract class WsDataPushService : IPushServiceInfo
    {
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected readonly GenericServiceInvoker<IUnifiedImportService, unifiedImportResponseType> ServiceInvoker;

        protected WsDataPushService(string serverAddress)
        {
            ServiceInvoker = new GenericServiceInvoker<IUnifiedImportService, unifiedImportResponseType>(serverAddress, "soapws/unifiedImportService/");
        }

        public abstract ServerInterfaceDefinition GetServerInterfaceDefinition();

        /// <summary>
        /// Pushed die gegebenen Nutzdaten im Payload-Element zum Webservice für die im Descriptor-Objekt definierten Import-Mappings<para />
        /// Verwendet die Standard-Default-Import-Definition
        /// </summary>
        public virtual List<importResultType> PushDataToWs(SyncSettings settings, UsernameToken usernameToken, Tuple<metaType, object> payload)
        {
            // GetServerInterfaceDefinition is called here, so a subclass that throws for the
            // current Fachbereich fails before anything is sent.
            return InternalPushDataToWs(settings, usernameToken, payload, GetServerInterfaceDefinition().InterfaceIdentifier, GetServerInterfaceDefinition().Version);  
        }

        /// <summary>
        /// Pushed die gegebenen Nutzdaten im Payload-Element zum Webservice für die per import-defintion und import-version bezeichneten Import-Definitionen
        /// </summary>
        public virtual List<importResultType> InternalPushDataToWs(SyncSettings settings, UsernameToken usernameToken, Tuple<metaType, object> payload, string importIdentifer, string importVersion) {
            Logger.Info("Sending data for import-definition [{0},{1}] to {2}", importIdentifer, importVersion, settings.ServerAddress);

            ServiceInvoker.Configure(settings, usernameToken);
            // Message logging is switched off for every push, whatever value an earlier caller
            // set.
            ServiceInvoker.EnableMessageLogging = false;
            var unifiedPayloadInstance = new UnifiedImportPayload();
            // The payload tuple of metadata and data object is wrapped in a UnifiedImportPayload,
            // the form unifiedImportRequest takes.
            unifiedPayloadInstance.SetPayload(payload);

            var result = ServiceInvoker.InvokeService(
                invocationTarget => invocationTarget.unifiedImportRequest("MOBIL", importIdentifer, importVersion, unifiedPayloadInstance)
            );

            return UnifiedImportService.UnifiedImportService.ExtractImportResponse(result);
        }

        /// <summary>
        /// Passes on the Fault of the same invoker that InternalPushDataToWs uses.
        /// </summary>
        public Domain.Sync.WSFault GetFault()
        {
            return ServiceInvoker.Fault;
        }
    }
}
