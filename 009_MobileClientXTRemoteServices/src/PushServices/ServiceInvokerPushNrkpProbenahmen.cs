/*
 * Push service for the NrkpProbenahme interface, version 1.0. Only the LM Fachbereich gets a
 * definition. Any other Fachbereich throws ServiceInvokerNotAvailableException, so the base class
 * push fails as well.
 */
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushNrkpProbenahmen : WsDataPushService
    {
        public ServiceInvokerPushNrkpProbenahmen(string serverAddress) : base(serverAddress)
        {
        }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    return new ServerInterfaceDefinition("NrkpProbenahme", "1.0", "Abgleich d. NRKP Probenahmen");

                default:
                    throw new ServiceInvokerNotAvailableException(FbGlobal.Current, this);
            }
        }
    }
}
