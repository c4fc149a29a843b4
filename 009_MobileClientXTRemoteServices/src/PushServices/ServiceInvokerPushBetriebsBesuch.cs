/*
 * Push service for the Betriebsbesuch interface, version 1.2. It returns this definition for every
 * Fachbereich and uses the base class's push path unchanged.
 */
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushBetriebsBesuch : WsDataPushService
    {
        public ServiceInvokerPushBetriebsBesuch(string serverAddress) : base(serverAddress) { }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            return new ServerInterfaceDefinition("Betriebsbesuch", "1.2", "Abgleich d. Betriebsbesuchsangaben");
        }
    }
}
