/*
 * Push service for text modules whose identifier depends on the current Fachbereich. LM uses
 * Textbausteine 1.2, FM uses FmTextbausteine 1.2 and TAM uses TamTextbausteine 1.1. Any other
 * Fachbereich throws ServiceInvokerNotAvailableException.
 */
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushTextbausteine : WsDataPushService
    {
        public ServiceInvokerPushTextbausteine(string serverAddress) : base(serverAddress) { }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            // FbGlobal.Current is read on every call, so a push uses the definition of the
            // Fachbereich that is active at that moment.
            switch (FbGlobal.Current) {
                // Je nach Fachbereich eine andere Definition
                case FbGlobal.MobilFachbereich.LM:
                    return new ServerInterfaceDefinition("Textbausteine", "1.2", "Abgleich d. Textbausteine");

                case FbGlobal.MobilFachbereich.FM:
                    return new ServerInterfaceDefinition("FmTextbausteine", "1.2", "Abgleich d. Textbausteine");

                case FbGlobal.MobilFachbereich.TAM:
                    return new ServerInterfaceDefinition("TamTextbausteine", "1.1", "Abgleich d. Textbausteine");

                default:
                    throw new ServiceInvokerNotAvailableException(FbGlobal.Current, this);
            }
        }
    }
}
