/*
 * Push service for the HygProbenahme interface, version 1.0. Only the LM Fachbereich gets a
 * definition. Any other Fachbereich throws ServiceInvokerNotAvailableException, which also makes
 * every push through the base class fail.
 */
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushHygieneProbenahmen : WsDataPushService
    {
        public ServiceInvokerPushHygieneProbenahmen(string serverAddress) : base(serverAddress)
        {
        }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    return new ServerInterfaceDefinition("HygProbenahme", "1.0",
                        "Abgleich d. Hygiene Probenahmen");

                default:
                    throw new ServiceInvokerNotAvailableException(FbGlobal.Current, this);
            }
        }
    }
}
