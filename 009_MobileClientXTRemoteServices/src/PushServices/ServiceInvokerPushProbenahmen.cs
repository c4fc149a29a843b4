#region Using directives

using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;

#endregion

namespace MobileClientXT.RemoteServices.PushServices
{

    /// <summary>
    /// Die Klasse ServiceInvokerPushProbenahmen ist die Anwendung des generischen Invokers für die
    /// LM-Probenahmen
    /// </summary>
    public class ServiceInvokerPushProbenahmen : WsDataPushService
    {

        #region Constructors/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceInvokerPushProbenahmen"/> class.
        /// </summary>
        /// <param name="serverAddress"></param>
        public ServiceInvokerPushProbenahmen(string serverAddress)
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
            // As in the Kontrolle invoker, the interface name and version follow FbGlobal.Current
            // at call time.
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    return new ServerInterfaceDefinition("LmProbenahme", "1.9", "Abgleich d. LmProbenahmen");

                case FbGlobal.MobilFachbereich.FM:
                    return new ServerInterfaceDefinition("FmProbenahme", "1.4", "Abgleich d. FmProbenahmen");

                // There is no TAM case here, so TAM throws ServiceInvokerNotAvailableException
                // along with every other unlisted Fachbereich.
                default:
                    throw new ServiceInvokerNotAvailableException(FbGlobal.Current, this);
            }
        }

        #endregion

    }

}
