#region Using directives

using System.Collections.Generic;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;

#endregion

namespace MobileClientXT.RemoteServices.PushServices
{
    /// <summary>
    /// Interface jedes AbgleichXY.Serviceinformers. Das AbgleichXY.Service-Interface muss von diesem Interface erben.
    /// </summary>
    public interface IPushServiceInfo
    {

        /// <summary>
        /// Liefert das dem Service zugrundeliegende Schnittstellenzertifikat.
        /// </summary>
        /// <returns></returns>
        ServerInterfaceDefinition GetServerInterfaceDefinition();

    }

    /// <summary>
    /// Verwaltung der vorhandenen PushServices.
    /// </summary>
    public interface IPushServiceManager
    {

        /// <summary>
        /// Definitions of the managed push services. The shown push invokers throw
        /// ServiceInvokerNotAvailableException from GetServerInterfaceDefinition when
        /// FbGlobal.Current has no matching service.
        /// </summary>
        List<ServerInterfaceDefinition> GetAllServerInterfaceDefinitions();

    }
}
