/*
 * Push service for the WeitereTaetigkeit interface, version 1.1, shared by LM and FM through the
 * stacked case labels. Any other Fachbereich throws ServiceInvokerNotAvailableException.
 */
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushWeitereTaetigkeit : WsDataPushService
    {
        public ServiceInvokerPushWeitereTaetigkeit(string serverAddress) : base(serverAddress) { }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            switch (FbGlobal.Current)
            {
                // Je nach Fachbereich eine andere Definition
                case FbGlobal.MobilFachbereich.LM:
                case FbGlobal.MobilFachbereich.FM:
                    return new ServerInterfaceDefinition("WeitereTaetigkeit", "1.1", "Abgleich d. weiteren Tätigkeiten");

                default:
                    // Because the definition is read at the start of every push, this exception
                    // also stops the push in the base class.
                    throw new ServiceInvokerNotAvailableException(FbGlobal.Current, this);
            }
        }
    }
}
