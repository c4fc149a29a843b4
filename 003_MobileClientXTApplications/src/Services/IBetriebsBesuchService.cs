/*
 * Creates a BetriebsBesuch for a Betrieb and Account, adds a TaetigkeitBase to a matching
 * BetriebsBesuch and returns it, and removes the associations of a TaetigkeitBase.
 */
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Services
{
    public interface IBetriebsBesuchService
    {
        BetriebsBesuch AddTaetigkeitToMatchingBetriebsBesuch(Betrieb betrieb, TaetigkeitBase taetigkeitBase);
        void RemoveAssociationsForTaetigkeit(TaetigkeitBase taetigkeitBase);
        BetriebsBesuch CreateNew(Betrieb betrieb, Account account);
    }
}
