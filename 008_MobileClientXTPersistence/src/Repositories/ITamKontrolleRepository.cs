/*
 * The TamKontrolle repository combines the activity and state repositories. It adds listings by
 * Betrieb with Verstoss and by associated BetriebsPersonal or BetriebsAbteilung, plus a list of
 * MutableState values.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;

    public interface ITamKontrolleRepository: IBasicTaetigkeitRepository<TamKontrolle>, IDomainTypeWithStateRepository<TamKontrolle>
    {
        IList<TamKontrolle> ListByBetriebMitVerstoss(Betrieb betrieb);

        IList<TamKontrolle> ListByAssociatedPersonal(BetriebsPersonal personal);

        IList<TamKontrolle> ListByAssociatedAbteilung(BetriebsAbteilung abteilung);

        List<MutableState> ListMutableStates();
    }
}
