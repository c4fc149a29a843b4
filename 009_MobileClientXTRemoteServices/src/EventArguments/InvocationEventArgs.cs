/*
 * Event data carrying the target a service call is made on, typed by the interface parameter. It
 * is set once in the constructor and exposed read-only.
 */
using System;

namespace MobileClientXT.RemoteServices.EventArguments
{
    public class InvocationEventArgs<TInterface> : EventArgs
    {
        private TInterface invocationTarget;

        public InvocationEventArgs(TInterface invocationTarget)
        {
            this.invocationTarget = invocationTarget;
        }

        // accessor
        public TInterface InvocationTarget
        {
            get { return invocationTarget; }
        }
    }
}
