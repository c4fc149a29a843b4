/*
 * Push service for the ClientStatistics interface, version 1.1. It returns this definition for
 * every Fachbereich and uses the base class's push path unchanged.
 */
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushClientStatistics : WsDataPushService
    {
        public ServiceInvokerPushClientStatistics(string serverAddress) : base(serverAddress) { }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            return new ServerInterfaceDefinition("ClientStatistics", "1.1", "Mobilstatistiken");
        }
    }
}
