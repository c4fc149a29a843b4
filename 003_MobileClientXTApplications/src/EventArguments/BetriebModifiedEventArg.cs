/*
 * Passes the modified Betrieb to event handlers; the constructor stores it as given, without a
 * null check, and it is exposed read-only.
 */
using MobileClientXT.Domain;
using System;

namespace MobileClientXT.Applications.EventArguments {

    #region class: BetriebModifiedEventArg

    public class BetriebModifiedEventArg : EventArgs {
        private Betrieb modifiedBetrieb;

        public BetriebModifiedEventArg(Betrieb betrieb) {
            modifiedBetrieb = betrieb;
        }

        public Betrieb ModifiedBetrieb {
            get { return this.modifiedBetrieb; }
        }
    } // class BetriebModifiedEventArg

    #endregion // class BetriebModifiedEventArg

} // namespace MobileClientXT.Applications.EventArguments
