/*
 * Risk assessment result push whose server interface definition is shared by LM and FM; for every
 * other FbGlobal.Current value, requesting the definition throws.
 */
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;

namespace MobileClientXT.RemoteServices.PushServices
{
    /// <summary>
    /// Import of risk assessment results. LM and FM share one definition.
    /// </summary>
    public class ServiceInvokerPushRiskAssessmentResult : WsDataPushService
    {
        public ServiceInvokerPushRiskAssessmentResult(string serverAddress) : base(serverAddress) { }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                case FbGlobal.MobilFachbereich.FM:
                    return new ServerInterfaceDefinition("Risikobeurteilung", "1.0", "Abgleich d. Risikobeurteilungen");

                default:
                    // Callers learn as soon as they ask for the definition that this push is
                    // unavailable for the current FbGlobal value.
                    throw new ServiceInvokerNotAvailableException(FbGlobal.Current, this);
            }
        }
    }
}
