#region Using directives

using System.Xml.Schema;
using MobileClientXT.Domain.Sync;
using System;
using System.ServiceModel;
using MobileClientXT.RemoteServices.PushServices;

#endregion

namespace MobileClientXT.RemoteServices
{
    /// <summary>
    /// Delegate für den Handleminvoker
    /// </summary>
    public delegate TResponseType HandleInvocationDelegate<in TInterface, out TResponseType>(TInterface invocationTarget);
}
