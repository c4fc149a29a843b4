/*
 * Exception for a push service that has no definition for a Fachbereich. The message names the
 * invoker's full type name and that Fachbereich.
 */
using System;
using MobileClientXT.Foundation;

namespace MobileClientXT.RemoteServices.PushServices {
    public class ServiceInvokerNotAvailableException : Exception {
        public ServiceInvokerNotAvailableException(FbGlobal.MobilFachbereich fachbereich, object invoker) : base(String.Format("ServiceInvoker {0} is not available for {1}", invoker.GetType().FullName, fachbereich.ToString())) { }
    }
}
