/*
 * Push service for the Betriebe interface, version 1.8. Unlike the base path, it expects the
 * payload's second item to be a single betriebType. It wraps that item in a one-element list
 * before sending and keeps the metadata item unchanged.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushBetriebe : WsDataPushService
    {
        public ServiceInvokerPushBetriebe(string serverAddress) : base(serverAddress) { }
        
        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            return new ServerInterfaceDefinition("Betriebe", "1.8", "Abgleich d. Betriebe");
        }

        /// <summary>
        /// Verwendet die individuelle unified-import-definition
        /// </summary>
        public override List<importResultType> PushDataToWs(SyncSettings settings, Domain.Sync.UsernameToken usernameToken, Tuple<metaType, object> payload) {
            // The cast throws InvalidCastException when the item is not a betriebType. A null item
            // stays null inside the list.
            var importPayload = new Tuple<metaType, object>(payload.Item1, new List<betriebType> { (betriebType)payload.Item2 });
            return InternalPushDataToWs(settings, usernameToken, importPayload, GetServerInterfaceDefinition().InterfaceIdentifier, GetServerInterfaceDefinition().Version);  
        }

    }
}
