/*
 * The LmKontrolle repository combines the activity and state repositories. It adds listing by
 * Betrieb with Verstoss, Verstoss catalog entries as strings for a Kontrollbereich catalog id, and
 * a list of MutableState values.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;

    public interface ILmKontrolleRepository: IBasicTaetigkeitRepository<LmKontrolle>, IDomainTypeWithStateRepository<LmKontrolle>
    {
        IList<LmKontrolle> ListByBetriebMitVerstoss(Betrieb betrieb);

        IList<string> GetTop10VerstossCatEntriesForKontrollBereich(string kontrollBereichCatId);

        List<MutableState> ListMutableStates();
    }

}
