#region Using directives

using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;

#endregion

namespace MobileClientXT.RemoteServices.PushServices
{

    /// <summary>
    /// Die Klasse ServiceInvokerPushKontrolle ist die Anwendung des generischen Invokers für die
    /// LM-Kontrollen
    /// </summary>
    public class ServiceInvokerPushKontrolle : WsDataPushService
    {

        #region Constructors/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceInvokerPushKontrolle"/> class.
        /// </summary>
        /// <param name="serverAddress"></param>
        public ServiceInvokerPushKontrolle(string serverAddress)
            : base(serverAddress)
        {
        }

        #endregion

        #region IPushService Members

        /// <summary>
        /// Liefert alle Endpunkt-Informationen die den domänenspezifischen Service betreffen.
        /// </summary>
        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            // The result depends on the process-wide FbGlobal.Current, not on this instance, so
            // the same invoker reports another interface once the Fachbereich changes. Each
            // Fachbereich has its own version, so changing one leaves the others untouched.
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    return new ServerInterfaceDefinition("LmKontrolle", "1.9", "Abgleich d. LmKontrolle");

                case FbGlobal.MobilFachbereich.FM:
                    return new ServerInterfaceDefinition("FmKontrolle", "1.4", "Abgleich d. FmKontrolle");

                case FbGlobal.MobilFachbereich.TAM:
                    return new ServerInterfaceDefinition("TamKontrolle", "1.2", "Abgleich d. TamKontrolle");

                // Every Fachbereich other than LM, FM and TAM throws instead of returning null.
                default:
                    throw new ServiceInvokerNotAvailableException(FbGlobal.Current, this);
            }
        }

        #endregion

    }

}
